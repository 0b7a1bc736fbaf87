using Infragistics.Windows.DataPresenter;

namespace Torneno.CustomControls
{
    /// <summary>
    /// A subclass of FieldLayout that adds nothing of its own.
    /// </summary>
    public class TornenoFieldLayout : FieldLayout
    {
        public TornenoFieldLayout() : base()
        {
        }
    }
}
