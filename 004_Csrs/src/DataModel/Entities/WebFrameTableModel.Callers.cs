using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's WebFrameTableModel, as a model of Root. (WebFrameTableModel.cs belongs to another version of the program: it rests
    /// on WebFrameSpacing.NumberOfFrameSpacingsBetween, CommonFunctions, CsrsFrameworkHelper.AddValidationError, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class WebFrameTableModel : BaseItem
    {
        /// <summary>
        /// The web frame spacing ranges of the table, by web frame type.
        /// </summary>
        public ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>> WebFSCollection { get; set; }

        public ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameLocation>> WebFLCollection { get; set; } = new ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameLocation>>();
    }
}
