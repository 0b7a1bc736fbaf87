using Infragistics.Windows.DataPresenter;

namespace Torneno.CustomControls
{
    /// <summary>
    /// A subclass of Field that adds nothing of its own.
    /// </summary>
    public class TornenoField : Field
    {
        public TornenoField() : base()
        {
        }
    }
}
