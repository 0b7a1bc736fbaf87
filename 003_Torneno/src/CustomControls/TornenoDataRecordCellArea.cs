using Infragistics.Windows.DataPresenter;
using System.Windows;

namespace Csrs.CustomControls
{
    /// <summary>
    /// A subclass of DataRecordCellArea that adds nothing of its own.
    /// </summary>
    public class CsrsDataRecordCellArea : DataRecordCellArea
    {
        /// <summary>
        /// Creates and returns a new CsrsDataRecordCellArea object.
        /// </summary>
        public CsrsDataRecordCellArea() : base()
        {
        }
    }
}
