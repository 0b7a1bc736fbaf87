using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// One panel buckling definition of the FE model.
    /// </summary>
    [Serializable]
    public class PanelBucklingDataItem : BaseItem
    {

                /// <summary>The FE model the panel buckling data belongs to.</summary>
                public int ModelId { get; set; }
        /// <summary>First frame of the evaluation range; null until set.</summary>
        public int? StartFrame { get; set; }

        /// <summary>Last frame of the evaluation range; null until set.</summary>
        public int? EndFrame { get; set; }

        /// <summary>Whether the text buckling files are exported; regenerating the panels turns it off.</summary>
        public bool IsExportTextBucklingActive { get; set; }
    }
}
