using Infragistics.Windows.DataPresenter;
using System.Windows;

namespace Torneno.CustomControls
{
    /// <summary>
    /// A subclass of FieldSettings that adds nothing of its own.
    /// </summary>
    public class TornenoFieldSettings : FieldSettings

    {
        public TornenoFieldSettings() : base()
        { }
    }
}
