using Infragistics.Windows.DataPresenter;

namespace Torneno.CustomControls
{
    /// <summary>
    /// Derives the grid's label presenter with no added behaviour, giving it its own type.
    /// </summary>
    public class TornenoLabelPresenter : LabelPresenter
    {
        /// <summary>
        /// Constructor method.
        /// </summary>
        public TornenoLabelPresenter() : base()
        { }

    }
}
