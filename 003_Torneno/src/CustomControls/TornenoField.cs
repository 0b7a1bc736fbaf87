/*
 * Gives the grid library's Field a project-named subclass with no added behavior.
 */
using Infragistics.Windows.DataPresenter;

namespace Csrs.CustomControls
{
    public class CsrsField : Field
    {
        public CsrsField() : base()
        {
        }
    }
}
