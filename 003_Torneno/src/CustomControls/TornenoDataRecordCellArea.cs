using Infragistics.Windows.DataPresenter;
using System.Windows;

namespace Torneno.CustomControls
{
    /// <summary>
    /// A subclass of DataRecordCellArea that adds nothing of its own.
    /// </summary>
    public class TornenoDataRecordCellArea : DataRecordCellArea
    {
        /// <summary>
        /// Creates and returns a new TornenoDataRecordCellArea object.
        /// </summary>
        public TornenoDataRecordCellArea() : base()
        {
        }
    }
}
