using Infragistics.Windows.DataPresenter;

namespace Torneno.CustomControls
{
    /// <summary>
    /// A subclass of FieldLayoutSettings that adds nothing of its own.
    /// </summary>
    public class TornenoFieldLayoutSettings : FieldLayoutSettings
    {
        public TornenoFieldLayoutSettings() : base()
        {
        }
    }
}
