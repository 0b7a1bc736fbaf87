using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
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

        /// <summary>The tank detection screen's names: its tanks (TankDefinitions) and its state.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<TankDefinition> TankDetectionData
        {
            get
            {
                if (!(TankDefinitions is ObservableCollectionExtention<TankDefinition>))
                {
                    TankDefinitions = new ObservableCollectionExtention<TankDefinition>(TankDefinitions ?? new ObservableCollection<TankDefinition>());
                }
                return (ObservableCollectionExtention<TankDefinition>)TankDefinitions;
            }
            set { TankDefinitions = value; }
        }
        public bool IsTankVisible { get; set; }
        public bool IsPressDChecked { get; set; }
        /// <summary>The local model screen's names: its tanks (TankDetectionData), the screen shown (IsTankVisible) and the pressure display (IsPressDChecked).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<TankDefinition> CreatedTanks { get => TankDetectionData; set => TankDetectionData = value; }
        [Newtonsoft.Json.JsonIgnore]
        public bool IsTDEnabled { get => IsTankVisible; set => IsTankVisible = value; }
        [Newtonsoft.Json.JsonIgnore]
        public bool IsPDChecked { get => IsPressDChecked; set => IsPressDChecked = value; }
        public bool IsButtonChangeCommand { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public bool IsTankDetected => TankDefinitions.Any(t => t.IsDetected);
        public double ExternalWallBeamEndZValue { get; set; }

        /// <summary>Checks the tanks' reference points (their errors go to the error list).</summary>
        public void ValidateTankDetectionScreen()
        {
            foreach (TankDefinition tank in TankDefinitions)
            {
                foreach (var point in tank.RefPoints)
                {
                    point.ValidateData();
                }
            }
        }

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
        /// The transverse sections of the tanks, per FE model id.
        /// </summary>
        public Dictionary<int, DTSTankDataCollection> DTSTankData { get; set; } = new Dictionary<int, DTSTankDataCollection>();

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
    /// The transverse sections of the tanks of an FE model (Tanks) and the model they lie in (Material).
    /// </summary>
    [Serializable]
    public class DTSTankDataCollection : ObservableCollectionExtention<DTSTankData>
    {
        [Newtonsoft.Json.JsonIgnore]
        public DTSTankDataCollection Tanks => this;

        public DTSMaterial Material { get; set; } = new DTSMaterial();
    }

    /// <summary>
    /// The FE model the tanks' sections lie in: its file and its length (the span of the frames).
    /// </summary>
    [Serializable]
    public class DTSMaterial
    {
        public string FileName { get; set; }

        public double Length { get; set; }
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
