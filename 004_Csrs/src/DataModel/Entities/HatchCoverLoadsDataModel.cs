using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root model of the hatch cover loads screen: the load case sent to Patran and whether the hatch covers were detected.
    /// </summary>
    [Serializable]
    public class HatchCoverLoadsDataModel : BaseItem
    {
        public int LoadCase { get; set; }

        public bool IsHCDetected { get; set; }

        /// <summary>The FE model the hatch cover loads belong to.</summary>
        public int FHCModelID { get; set; }

        /// <summary>The hatch cover loads of each FE model.</summary>
        public ObservableCollection<HatchCoverLoadsDataModel> HatchCoverLoadsModels { get; set; } = new ObservableCollection<HatchCoverLoadsDataModel>();
    }
}
