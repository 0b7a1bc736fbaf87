/*
 * Project-named FieldLayout subclass whose constructor only calls the base one.
 */
using Infragistics.Windows.DataPresenter;

namespace Csrs.CustomControls
{
    public class CsrsFieldLayout : FieldLayout
    {
        public CsrsFieldLayout() : base()
        {
        }
    }
}
