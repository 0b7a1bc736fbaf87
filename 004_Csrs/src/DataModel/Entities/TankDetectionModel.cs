using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root model of the tank detection: the tank definitions found in the FE models and the errors per model.
    /// </summary>
    [Serializable]
    public class TankDetectionModel : BaseItem
    {
        public TankDetectionModel()
        {
            TankDefinitions = new ObservableCollection<TankDefinition>();
            ErrorListCollection = new Dictionary<int, List<TankDefinition>>();
        }

        public ObservableCollection<TankDefinition> TankDefinitions { get; set; }

        /// <summary>
        /// Tank definitions in error, per FE model id.
        /// </summary>
        public Dictionary<int, List<TankDefinition>> ErrorListCollection { get; set; }

        /// <summary>
        /// Search groups, per FE model id.
        /// </summary>
        public Dictionary<int, ObservableCollection<SearchGroup>> SearchGroups { get; set; } = new Dictionary<int, ObservableCollection<SearchGroup>>();

        /// <summary>
        /// The tank detection model of the project's Root.
        /// </summary>
        public static TankDetectionModel Instance
        {
            get { return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").TankDetectionModel; }
        }

        public static ObservableCollection<TankDefinition> GetTankDefinitions()
        {
            return Instance.TankDefinitions;
        }
    }
}
