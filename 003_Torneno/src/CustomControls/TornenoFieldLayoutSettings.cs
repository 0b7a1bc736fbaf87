/*
 * Project-named FieldLayoutSettings subclass with no added members or behavior.
 */
using Infragistics.Windows.DataPresenter;

namespace Csrs.CustomControls
{
    public class CsrsFieldLayoutSettings : FieldLayoutSettings
    {
        public CsrsFieldLayoutSettings() : base()
        {
        }
    }
}
