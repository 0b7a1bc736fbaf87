using Csrs.Common.StructuralObjects;
using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's FrameTableModel, as a model of Root. (FrameTableModel.cs belongs to another version of the program: it rests
    /// on LogError, FrameSpacing.EndFrameNo, FrameSpacing.StartFrameNo, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class FrameTableModel : BaseItem
    {
        /// <summary>
        /// The frame spacing ranges of the frame table.
        /// </summary>
        public ObservableCollectionExtention<FrameSpacing> FSCollection { get; set; }

        /// <summary>
        /// The frame locations of the frame table.
        /// </summary>
        public ObservableCollectionExtention<FrameLocation> FLCollection { get; set; }
    }
}
