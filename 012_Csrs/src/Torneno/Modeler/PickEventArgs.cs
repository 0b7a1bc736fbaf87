/*
 * Bundles a mouse event and a key event into one pick record; the class and both properties are
 * visible only inside this assembly.
 */
using System.Windows.Forms;

namespace Csrs.Modeler
{
    internal class PickEventArgs
    {
        #region Constructors
        public PickEventArgs()
        {
        }



        #endregion



        #region Internal Properties
        internal MouseEventArgs MouseEvent { get; set; }



        internal KeyEventArgs ControlKey { get; set; }
        #endregion

    }

}
