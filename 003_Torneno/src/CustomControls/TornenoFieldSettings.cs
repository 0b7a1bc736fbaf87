/*
 * Project-named FieldSettings subclass whose only member is a base-calling constructor.
 */
using Infragistics.Windows.DataPresenter;
using System.Windows;

namespace Csrs.CustomControls
{
    public class CsrsFieldSettings : FieldSettings

    {
        public CsrsFieldSettings() : base()
        { }
    }
}
