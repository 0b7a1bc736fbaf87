using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// A tank found by the tank detection: the compartment it stands for and the state of its end
    /// coordinates.
    /// </summary>
    [Serializable]
    public class TankDefinition : TankVolumeValues
    {
        public int TankID { get; set; }

        /// <summary>The transverse sections of the tank (TankData is its other name).</summary>
        public List<DTSTankData> DTSTankDataList { get; set; } = new List<DTSTankData>();
        [Newtonsoft.Json.JsonIgnore]
        public List<DTSTankData> TankData => DTSTankDataList;

        /// <summary>The tank's id as a key part (its reference points' keys start with it).</summary>
        public string UID
        {
            get { return TankID.ToString(); }
        }

        /// <summary>The volume values kept as the tank's defaults (the first calculated ones).</summary>
        public DataAttribute<double?> SetVFull { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> SetVHC { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> SetCOGX { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> SetCOGY { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> SetCOGZ { get; set; } = new DataAttribute<double?>();

        /// <summary>Whether the tank is listed read-only in the tank grids, and whether it is hidden from them.</summary>
        public bool ShowReadOnly { get; set; }
        public bool HideReadOnly { get; set; }

        /// <summary>The shape operations the tank is cut by.</summary>
        public List<TankShapeAssociation> TankAssociatedShapes { get; set; } = new List<TankShapeAssociation>();

        public int CompId { get => Compartment.CompartmentID.Value; set => Compartment.CompartmentID.Value = value; }

        /// <summary>Whether the tank is one of the project's compartments (its compartment id is set).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool HasLibraryId => CompId > 0;

        /// <summary>
        /// The compartment the tank stands for, as the tank detection reads it: its id (CompId), name
        /// (TankName), type (CompartmentType) and x range.
        /// </summary>
        public TankCompartment Compartment { get; set; } = new TankCompartment();

        /// <summary>The tank detection's values of the tank: selected for search, detected, its spaces and their reference points.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsTankDetected { get => IsDetected; set => IsDetected = value; }
        /// <summary>The engine's pressure and corrosion steps take a tank once its extents are known (detected): of a full model, and of a sub model.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsConversionTranformApplicable => IsDetected;
        [Newtonsoft.Json.JsonIgnore]
        public bool WithinSubModel => IsDetected;
        /// <summary>The batch re-run's tank detection's names: detected, the tank's id in the model, its search group, its
        /// reference points, its unique id, and the model's largest node and entity ids when its search was sent.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsTDCompleted => IsDetected;
        [Newtonsoft.Json.JsonIgnore]
        public int ModelTankId => TankID;
        [Newtonsoft.Json.JsonIgnore]
        public int TDGroupID => SearchGroupId;
        [Newtonsoft.Json.JsonIgnore]
        public Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModelEntities.Model.Stage2Model.FEModel.TDReferenceGridEntity> TDReferenceGridPointInfo => RefPoints;
        [Newtonsoft.Json.JsonIgnore]
        public string UniqueTankID => UID;
        public int MaxNodeID { get; set; }
        public int MaxEntityID { get; set; }
        public bool IsSelect { get; set; }
        public bool IsTankDetectionSet { get; set; }
        public DataAttribute<int?> NSpaces { get; set; } = new DataAttribute<int?>(1);
        public Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModelEntities.Model.Stage2Model.FEModel.TDReferenceGridEntity> RefPoints { get; set; } = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModelEntities.Model.Stage2Model.FEModel.TDReferenceGridEntity>();
        public DataAttribute<int?> SearchGroupID { get; set; } = new DataAttribute<int?>();
        public DataAttribute<string> SearchGroupName { get; set; } = new DataAttribute<string>();
        public DataAttribute<double?> CentreX { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> CentreY { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> CentreZ { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> RefXStart { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> RefXEnd { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> XMin { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> XMax { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> YMin { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> YMax { get; set; } = new DataAttribute<double?>();
        public DataAttribute<int?> ElementCount { get; set; } = new DataAttribute<int?>();
        public bool IsPlating { get; set; }
        public bool Is2DDimensionSet { get; set; }
        public bool IsAddRefPointVisible { get; set; }
        public bool HasReference { get; set; }
        /// <summary>
        /// The batch re-run's tank volume names: shown tanks (TankModuleEnable/IsTankComplete as ShowReadOnly/HideReadOnly),
        /// the tank's kind, its shape associations (DTSTankData), the values kept (levels) and those calculated.
        /// </summary>
        public bool TankModuleEnable { get => ShowReadOnly; set => ShowReadOnly = value; }
        public bool IsTankComplete { get => HideReadOnly; set => HideReadOnly = value; }
        public TankKind CommonTankDefinition => new TankKind(this);
        [Newtonsoft.Json.JsonIgnore]
        public List<TankShapeAssociation> DTSTankData => TankAssociatedShapes;
        public DataAttribute<double?> TankLevel => SetVFull;
        public DataAttribute<double?> TankPercentFull => SetVHC;
        public DataAttribute<double?> TankLCGLevel => SetCOGX;
        public DataAttribute<double?> TankTCGLevel => SetCOGY;
        public DataAttribute<double?> TankVCGLevel => SetCOGZ;
        public DataAttribute<double?> TankHeightBeryl => VFull;
        public DataAttribute<double?> PercentFullBeryl => VHC;
        public DataAttribute<double?> LCGBeryl => COGX;
        public DataAttribute<double?> TCGBeryl => COGY;
        public DataAttribute<double?> VCGBeryl => COGZ;

        /// <summary>A tank's category, limit type and type as the batch re-run's tank volume reads them.</summary>
        public sealed class TankKind
        {
            private readonly TankDefinition m_tank;
            public TankKind(TankDefinition tank) { m_tank = tank; }
            public TankKind TankCategory => this;
            public TankKind TankLimitType => this;
            public TankKind TankType => this;
            public CompartmentTankType CompartmentTankType => m_tank.CompartmentTankType;
            public Compartmenttype CompartmentType => m_tank.CompartmentType;
            public string Name => m_tank.TankType.Value.ToString();
        }
        /// <summary>The tank's reference points as the batch re-run's tank check names them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModelEntities.Model.Stage2Model.FEModel.TDReferenceGridEntity> ReferenceGridCollection => RefPoints;
        public bool IsReferenceVisible { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int> ModelID => m_modelID;
        private readonly DataAttribute<int> m_modelID = new DataAttribute<int>();

        /// <summary>
        /// Set once both end coordinates of the tank have been entered.
        /// </summary>
        public bool IsEndCoordsEntered { get; set; }

        /// <summary>
        /// Key of the errors raised for the bogie quantity of this tank.
        /// </summary>
        public string BogieQtyUniqueId { get; set; }

        /// <summary>
        /// Id of the compartment, frame or group the definition stands for in the group tree.
        /// </summary>
        public int BusinessObjectID { get; set; }

        /// <summary>
        /// The FE model the tank is defined in, and whether it is in use.
        /// </summary>
        public int ProjectID { get; set; }

        public bool IsTankActive { get; set; }

        /// <summary>
        /// The tank's name, and whether the tank was found in the FE model (the element attributes
        /// check asks for the selected tanks not detected yet).
        /// </summary>
        public string TankName { get => Compartment.TankName.Value; set => Compartment.TankName.Value = value; }

        public bool IsDetected { get; set; }
        /// <summary>A tank the detection no longer finds (the batch's hull girder targets leave it out).</summary>
        [Newtonsoft.Json.JsonIgnore] public bool IsDeleted => !IsDetected;

        /// <summary>
        /// The local model screen's names: ticked for search (IsSelect), detected (IsDetected), its
        /// reference points (RefPoints), its boundary elements (BoundaryElementsList: element id as
        /// IntactExtent, mode as DamageExtent) and the model that made it (ModelId); the density
        /// taken for the tank (the compartment's, MaterialObject, unless one is entered).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsTDChecked { get => IsSelect; set => IsSelect = value; }
        [Newtonsoft.Json.JsonIgnore]
        public bool IsTankDetectModeChecked { get => IsDetected; set => IsDetected = value; }
        [Newtonsoft.Json.JsonIgnore]
        public Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModelEntities.Model.Stage2Model.FEModel.TDReferenceGridEntity> Gridreference => RefPoints;
        [Newtonsoft.Json.JsonIgnore]
        public List<BoundaryElements> TankDefinitionpatran => BoundaryElementsList;
        [Newtonsoft.Json.JsonIgnore]
        public int CreatedBy => ModelId;
        public int? ActualDensity { get; set; }
        [Newtonsoft.Json.JsonIgnore]
        public TankMaterial MaterialObject => CompartmentInformation == null ? null : new TankMaterial { Density = CompartmentInformation.Density.Nvalue ?? 0 };

        /// <summary>
        /// The stage the definition was made in.
        /// </summary>
        public StageModelType Item { get; set; }

        public Compartmenttype CompartmentType { get => Compartment.CompartmentType.Value; set => Compartment.CompartmentType.Value = value; }

        public CompartmentTankType CompartmentTankType { get; set; }

        /// <summary>
        /// A new tank definition with the next free tank id of the project's tank detection model.
        /// </summary>
        public static TankDefinition Instance()
        {
            var definitions = TankDetectionModel.Instance.TankDefinitions;
            return new TankDefinition { TankID = definitions.Count == 0 ? 1 : definitions.Max(t => t.TankID) + 1 };
        }

        /// <summary>
        /// Clears the errors raised under the given key.
        /// </summary>
        public void RemoveTankDefinitionErrors(string uniqueId)
        {
            RemoveByTriggeringField(uniqueId);
        }

        /// <summary>The FE model the tank was detected in, and the points of its tank geometry.</summary>
        public int ModelId { get => m_modelID.Value; set => m_modelID.Value = value; }
        public List<Point3D> Commonds_Labels { get; set; } = new List<Point3D>();

        /// <summary>The tank's boundary elements and their number.</summary>
        public List<BoundaryElements> BoundaryElementsList { get; set; } = new List<BoundaryElements>();
        public DataAttribute<int> NoOfElements { get; set; } = new DataAttribute<int>(0);

        /// <summary>
        /// Ship drafts at which the tank was detected at its lower and upper end, the measured ones,
        /// and the range kept for the tank (min, max, average).
        /// </summary>
        public DataAttribute<double?> LowerTankDetectShipDraft { get; set; } = new DataAttribute<double?>(null);
        public DataAttribute<double?> UpperTankDetectShipDraft { get; set; } = new DataAttribute<double?>(null);
        public DataAttribute<double?> MeasuredMinDraft { get; set; } = new DataAttribute<double?>(null);
        public DataAttribute<double?> MeasuredMaxDraft { get; set; } = new DataAttribute<double?>(null);
        public DataAttribute<double?> MinDraft { get; set; } = new DataAttribute<double?>(null);
        public DataAttribute<double?> MaxDraft { get; set; } = new DataAttribute<double?>(null);
        public DataAttribute<double?> AverageDraft { get; set; } = new DataAttribute<double?>(null);

        /// <summary>The search group the tank was found in, its number of draft points and tank type.</summary>
        public int SearchGroupId { get => SearchGroupID.Value ?? 0; set => SearchGroupID.Value = value; }
        public SearchGroup SearchGroup { get; set; }
        public DataAttribute<int> DraftPoints { get; set; } = new DataAttribute<int>(0);
        public DataAttribute<CompartmentTankType> TankType { get; set; } = new DataAttribute<CompartmentTankType>(CompartmentTankType.Tank);

        /// <summary>How the detected range lies against the model's draft range, and whether it may be edited.</summary>
        public bool Lower2LowerTank { get; set; }
        public bool Upper2UpperTank { get; set; }
        public bool AbnormalPoint { get; set; }
        public bool NormalPoint { get; set; }
        public bool IsAbnormal { get; set; }
        public bool AllowEdit { get; set; }

        /// <summary>Whether the tank takes part in the model (disabled tanks mark no bulkhead).</summary>
        public bool Enabled { get; set; } = true;

        /// <summary>The tank's full capacity, its volume VH and height H (load case control, LdcsTV.csv).</summary>
        public DataAttribute<double?> FullCapacity { get; set; } = new DataAttribute<double?>(null);
        public DataAttribute<double?> VH { get; set; } = new DataAttribute<double?>(null);
        public DataAttribute<double?> H { get; set; } = new DataAttribute<double?>(null);

        /// <summary>The project's compartment of the tank (CompId); null when the project has none of that id.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public CompartmentInformation CompartmentInformation =>
            Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CompartmentInformationModel.CompInfoColl?.FirstOrDefault(c => c.CompartmentID.Value == CompId);

        /// <summary>The tank counts in the hull girder bending moment (it is active).</summary>
        public bool HasBMSelected() => IsTankActive;
    }

    /// <summary>The material of a tank's content: its density (t/m3).</summary>
    public class TankMaterial
    {
        public double Density { get; set; }
    }

    /// <summary>
    /// The compartment of a tank as the tank detection reads it: id, name, type and x range.
    /// </summary>
    [Serializable]
    public class TankCompartment
    {
        public DataAttribute<int> CompartmentID { get; set; } = new DataAttribute<int>();
        public DataAttribute<string> TankName { get; set; } = new DataAttribute<string>();
        public DataAttribute<Compartmenttype> CompartmentType { get; set; } = new DataAttribute<Compartmenttype>();
        public DataAttribute<double?> XStart { get; set; } = new DataAttribute<double?>();
        public DataAttribute<double?> XEnd { get; set; } = new DataAttribute<double?>();
    }
}
