using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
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

        /// <summary>
        /// The settings of the detection (the stations it runs between).
        /// </summary>
        public TankDetectionModelSettings TDSetting { get; set; } = new TankDetectionModelSettings();

        /// <summary>
        /// The x grid of the detection: the x locations (distance from AP) of the project's frames
        /// from the aft to the fore station of the settings (all frames where a station is not set).
        /// The callers pass false for the second argument; nothing tells what true asks for.
        /// </summary>
        public List<double> BuildXaxisGrid(TankDetectionModelSettings settings, bool unused)
        {
            IEnumerable<FrameLocation> frames = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").FrameLocations ?? Enumerable.Empty<FrameLocation>();
            var grid = new List<double>();
            foreach (double x in frames.Select(f => f.DistanceFromAP.Value))
            {
                if ((settings?.AftStation == null || x >= settings.AftStation) && (settings?.ForeStation == null || x <= settings.ForeStation))
                {
                    grid.Add(x);
                }
            }
            return grid;
        }
    }

    /// <summary>
    /// The settings of a tank detection: the aft and fore stations (x) it runs between.
    /// </summary>
    [Serializable]
    public class TankDetectionModelSettings
    {
        public double? AftStation { get; set; }

        public double? ForeStation { get; set; }
    }
}
