using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.HelperUtil;
using Csrs.Common.CommonEntities.Enumeration;
using ModelType = Csrs.Common.CommonEntities.Enumeration.ModelType;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Media;
using System.Text.RegularExpressions;
using System.Windows;

using System;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// One finite-element model in the model tree. It holds identity, type, state, child models,
    /// frame and compartment ids, geometric limits and mesh sizes. It validates name, id and type
    /// when it is first set up.
    /// </summary>
    [Serializable]
    public partial class FEDataModel : BaseItem
    {
        #region Private Members
        /// <summary>
        /// This is resolved from the container under the key "Root" on every access, so each use
        /// sees whatever object is registered at that moment.
        /// </summary>
        private Root m_Root
        {
            get
            {
                return CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            }
        }
        private DateTime m_lastUpdateTS;
        private DataAttribute<int> m_ModelId;
        private DataAttribute<int> m_GlobalModelId;
        private FEDataModel m_SelectedGlobalModel;
        private DataAttribute<string> m_ModelName;
        private DataAttribute<ConventionType> m_Convention;
        private DataAttribute<bool> m_IsActivated;
        private DataAttribute<bool> m_IsNodeEnabled;
        private DataAttribute<Nullable<bool>> m_IsCarryoverLoads;
        
        private ObservableCollection<FEDataModel> m_Children;
        private List<int> m_FrameIds;
        private List<int> m_CompartmentIds;

        private ModelGroupData m_GroupDataInfo;

        private RuleEngineStatus m_TankVolumeStatus;

        private DataAttribute<FEDataModelState> m_ModelState;
        private DataAttribute<Nullable<int>> m_ParentId;
        private DataAttribute<FaceType> m_FaceType;
        private DataAttribute<ModelType> m_FEModelType;

        /// <summary>
        /// Backing store for NewModelId, shared across all models.
        /// </summary>
        private static int m_NewModelId;

        private bool m_IsExpanded;

        #endregion

        #region Constructors

        public FEDataModel()
            : base()
        {
            // New models appear expanded in tree views.
            m_IsExpanded = true;
            m_IsActivated = RegisterNewProperty<bool>("IsActivated", ValidateData, AppStrings.PropertyKeyValueAttributes.ModelActivated);
            m_IsNodeEnabled = RegisterNewProperty<bool>("IsNodeEnabled", ValidateData, AppStrings.PropertyKeyValueAttributes.ModelNodeEnabled, false);

            m_ParentId = RegisterNewProperty<Nullable<int>>("ParentId", ValidateData, "Parent Model Id", true);
            m_ModelState = RegisterNewProperty<FEDataModelState>("ModelState", ValidateData, "Model State", true);


            mXMin = RegisterNewProperty<float>("XMin", ValidateData, AppStrings.PropertyKeyValueAttributes.XMin);
            mXMax = RegisterNewProperty<float>("XMax", ValidateData, AppStrings.PropertyKeyValueAttributes.XMax);
            mYMin = RegisterNewProperty<float>("YMin", ValidateData, AppStrings.PropertyKeyValueAttributes.YMin);
            mYMax = RegisterNewProperty<float>("YMax", ValidateData, AppStrings.PropertyKeyValueAttributes.YMax);
            mZMin = RegisterNewProperty<float>("ZMin", ValidateData, AppStrings.PropertyKeyValueAttributes.ZMin);
            mZMax = RegisterNewProperty<float>("ZMax", ValidateData, AppStrings.PropertyKeyValueAttributes.ZMax);

            m_MinimumMeshSize = RegisterNewProperty<float>("MinimumMeshSize", ValidateData, AppStrings.PropertyKeyValueAttributes.MinimumMeshSize, false);
            m_MinimumMeshSize_UD = RegisterNewProperty<float>("MinimumMeshSize_UD", ValidateData, AppStrings.PropertyKeyValueAttributes.MinimumMeshSize_UD, false);

            mXMinBound = RegisterNewProperty<float>("XMinBound", ValidateData, AppStrings.PropertyKeyValueAttributes.XMinBound);
            mXMaxBound = RegisterNewProperty<float>("XMaxBound", ValidateData, AppStrings.PropertyKeyValueAttributes.XMaxBound);
            mYMinBound = RegisterNewProperty<float>("YMinBound", ValidateData, AppStrings.PropertyKeyValueAttributes.YMinBound);
            mYMaxBound = RegisterNewProperty<float>("YMaxBound", ValidateData, AppStrings.PropertyKeyValueAttributes.YMaxBound);
            mZMinBound = RegisterNewProperty<float>("ZMinBound", ValidateData, AppStrings.PropertyKeyValueAttributes.ZMinBound);
            mZMaxBound = RegisterNewProperty<float>("ZMaxBound", ValidateData, AppStrings.PropertyKeyValueAttributes.ZMaxBound);

            m_ModelId = RegisterNewProperty<int>("ModelId", ValidateData, AppStrings.PropertyKeyValueAttributes.ModleIdTitle);
            m_ModelName = RegisterNewProperty<string>("ModelName", ValidateData, AppStrings.PropertyKeyValueAttributes.ModelNameTitle);
            m_FEModelType = RegisterNewProperty<ModelType>("FEModelType", ValidateData, AppStrings.PropertyKeyValueAttributes.ModelTypeTitle);
            // The model's folder (relative to the project folder), its file name and its carry-over
            // choice, which adding a model sets.
            ModelFolder = RegisterNewProperty<string>("ModelFolder", ValidateData, "Model folder");
            ModelFileName = RegisterNewProperty<string>("ModelFileName", ValidateData, "Model file name");
            m_IsCarryoverLoads = RegisterNewProperty<Nullable<bool>>("IsCarryoverLoads", ValidateData, "Carryover loads");

            FrameIds = new List<int>();
            CompartmentIds = new List<int>();
            // Must run after ModelName, ModelId and FEModelType are registered above, because it
            // reads their property names from those fields.
            AddValidationRules();
            GroupDataInfo = new ModelGroupData();

            // A new model starts as not hatch coaming rather than unknown, although the property
            // is nullable.
            this.m_IsHatchcoaming = false;

            // The node starts enabled, even though the attribute was registered with false as its
            // last argument.
            this.IsNodeEnable.Value = true;

            // Runs after both mesh attributes are registered. The user-defined minimum starts at
            // 80% of the minimum mesh size: 50 gives 40.
            this.MinimumMeshSize_UD.Value = MinimumMeshSize.Value * 0.8f;

            // All six bounds start at zero, so a new model has a degenerate box until real limits
            // are assigned.
            XMinBound.Value = 0;
            YMinBound.Value = 0;
            ZMinBound.Value = 0;
            XMaxBound.Value = 0;
            YMaxBound.Value = 0;
            ZMaxBound.Value = 0;
        }
        #endregion

        public RuleEngineStatus TankVolumeStatus
        {
            get { return this.m_TankVolumeStatus; }
            set
            {
                this.m_TankVolumeStatus = value;
                this.OnPropertyChanged("TankVolumeStatus");
            }
        }

        /// <summary>
        /// The activated model of the open project, the one the report screens work on; null when
        /// none is activated.
        /// </summary>
        public static FEDataModel Instance
        {
            get
            {
                Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                return root.FEModel.FEDataModels?.Flatten(m => m.Children).FirstOrDefault(m => m.IsActivated.Value);
            }
        }

        /// <summary>
        /// The model's group tree (its GroupDataInfo's items) under the name the fatigue screen
        /// reads it by.
        /// </summary>
        [JsonIgnore]
        public ObservableCollection<GroupNodeModel> EntityTree
        {
            get { return GroupDataInfo.Nodes; }
        }

        /// <summary>Other names (the tank detection's) of the model's id and group tree; its set and project ids.</summary>
        [JsonIgnore]
        public DataAttribute<int> ModelID => ModelId;
        [JsonIgnore]
        public ModelGroupData GroupsTree => GroupDataInfo;
        public DataAttribute<int> ModelSetID { get; set; } = new DataAttribute<int>();
        public DataAttribute<int> ProjectID { get; set; } = new DataAttribute<int>();

        /// <summary>The ship type of the open project.</summary>
        [JsonIgnore]
        public ShipType ShipType
        {
            get { return Csrs.Common.AppContext.Current.ShipType; }
        }

        /// <summary>The model's ID, under which its load cases are kept.</summary>
        [JsonIgnore]
        public int LoadCase
        {
            get { return ModelId.Value; }
        }

        /// <summary>The class notation the model is assessed for.</summary>
        [JsonIgnore]
        public EnumClassNotation ClassNotation { get; set; }

        /// <summary>
        /// This is shared by all instances and can be set only from inside this class.
        /// </summary>
        public static int NewModelId
        {
            get { return m_NewModelId; }
            private set { m_NewModelId = value; }
        }

        #region Public Methods
        public override DateTime LastUpdateTS
        {
            get { return m_lastUpdateTS; }
            set
            {
                // The assigned value is never stored. A setter call stamps the current time, but
                // only when the stored stamp is earlier than now and IsNAModel() is false;
                // otherwise the call has no effect.
                if (DateTime.Compare(this.m_lastUpdateTS, DateTime.Now) < 0)
                    if (!IsNAModel())
                    {
                        this.m_lastUpdateTS = DateTime.Now;
                    }
            }
        }

        public bool IsGroupsImnported { get; set; }

        public bool IsGlobalModel
        {
            get
            {
                // Any type other than LOCAL_MODEL counts as global, including NA_MODEL.
                return !(FEModelType.Value == Csrs.Common.CommonEntities.Enumeration.ModelType.LOCAL_MODEL);
            }
        }

        /// <summary>
        /// Tree expansion is view state, so it is left out of the JSON.
        /// </summary>
        [JsonIgnoreAttribute]
        public bool IsExpanded
        {
            get { return m_IsExpanded; }
            set { m_IsExpanded = value; }
        }

        public DataAttribute<int> ModelId { get => m_ModelId; set => m_ModelId = value; }

        /// <summary>
        /// The frame numbers of the watertight frames of the FE model, aft to fore.
        /// </summary>
        public List<int> FEFrameNumbersWatertight { get; set; } = new List<int>();

        public DataAttribute<int> GlobalModelId { get => m_GlobalModelId; set => m_GlobalModelId = value; }

        public FEDataModel SelectedGlobalModel { get => m_SelectedGlobalModel; set => m_SelectedGlobalModel = value; }

        public DataAttribute<string> ModelName { get => m_ModelName; set => m_ModelName = value; }

        // The names the FE screens give the model's id, name and parent model.
        public DataAttribute<int> DataModelID { get => m_ModelId; }
        public DataAttribute<string> DataModelName { get => m_ModelName; }
        public BaseItem ParentModel { get => Parent; }

        /// <summary>Whether the tree shows the model's type after its name.</summary>
        public bool ShowModelType { get; set; }

        /// <summary>Whether loads are applied to the model, and whether it has its transverse
        /// dimensions (null until known); the FE model can be imported again only without loads.</summary>
        public bool? HasLoad { get; set; }
        public bool? HasTransDim { get; set; }

        /// <summary>
        /// The model's folder: ModelFolder under the open project's folder.
        /// </summary>
        /// <summary>The folder name of the model's assessment results (Assessment.h5) below the result folder.</summary>
        public string csrsAssessmentIdentifier => ModelName?.Value;

        public string GetDataModelFolder()
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // ModelFolder is kept relative to the project folder with its leading separator (005
            // ModelManager writes the model folder less the project folder), so it is joined
            // without it: a rooted second part would make Path.Combine drop the project folder.
            return System.IO.Path.Combine(root.ProjectModel.ProjectFolder.Value ?? string.Empty, (ModelFolder?.Value ?? string.Empty).TrimStart('\\', '/'));
        }

        public DataAttribute<ModelType> FEModelType { get => m_FEModelType; set => m_FEModelType = value; }

        public DataAttribute<bool> IsActivated { get => m_IsActivated; set => m_IsActivated = value; }
        public DataAttribute<bool> IsNodeEnable { get => m_IsNodeEnabled; set => m_IsNodeEnabled = value; }

        public DataAttribute<ConventionType> Convention { get => m_Convention; set => m_Convention = value; }
        public DataAttribute<Nullable<int>> ParentId { get => m_ParentId; set => m_ParentId = value; }

        public ObservableCollection<FEDataModel> Children
        {
            get => m_Children;
            set
            {
                m_Children = value;
                // Replacing the collection also re-parents it to this model, so change tracking
                // reaches the new children.
                this.SetParent(value);
            }
        }

        public DataAttribute<string> ModelFolder { get; set; }
        public List<int> FrameIds
        {
            get => m_FrameIds;
            set
            {
                // Only replacing the list raises a change. Adding to or removing from the existing
                // list raises none.
                m_FrameIds = value;
                this.OnPropertyChanged("FrameIds");
            }
        }
        public List<int> CompartmentIds
        {
            get => m_CompartmentIds;
            set
            {
                // Only replacing the list raises a change. Adding to or removing from the existing
                // list raises none.
                m_CompartmentIds = value;
                this.OnPropertyChanged("CompartmentIds");
            }
        }

        private DataAttribute<float> mXMin;
        public DataAttribute<float> XMin
        {
            get => mXMin;
            set
            {
                mXMin = value;
                this.OnPropertyChanged("XMin");
            }
        }

        private DataAttribute<float> mXMax;
        public DataAttribute<float> XMax
        {
            get => mXMax;
            set
            {
                mXMax = value;
                this.OnPropertyChanged("XMax");
            }
        }

        private DataAttribute<float> mYMin;
        public DataAttribute<float> YMin
        {
            get => mYMin;
            set
            {
                mYMin = value;
                this.OnPropertyChanged("YMin");
            }
        }

        private DataAttribute<float> mYMax;
        public DataAttribute<float> YMax
        {
            get => mYMax;
            set
            {
                mYMax = value;
                this.OnPropertyChanged("YMax");
            }
        }

        private DataAttribute<float> mZMin;
        public DataAttribute<float> ZMin
        {
            get => mZMin;
            set
            {
                mZMin = value;
                this.OnPropertyChanged("ZMin");
            }
        }

        private DataAttribute<float> mZMax;
        public DataAttribute<float> ZMax
        {
            get => mZMax;
            set
            {
                mZMax = value;
                this.OnPropertyChanged("ZMax");
            }
        }
        public DataAttribute<string> ModelFileName { get; set; }

        /// <summary>The lowest and highest ship draft the model's tank detection covers.</summary>
        public DataAttribute<double> MinDraft { get; set; } = new DataAttribute<double>(0);
        public DataAttribute<double> MaxDraft { get; set; } = new DataAttribute<double>(0);

        public DataAttribute<Nullable<bool>> IsCarryoverLoads { get => m_IsCarryoverLoads; set => m_IsCarryoverLoads = value; }

        public ModelGroupData GroupDataInfo
        {
            get => m_GroupDataInfo;
            set
            {
                m_GroupDataInfo = value;
                this.OnPropertyChanged("GroupDataInfo");
                // Same re-parenting as for Children, applied to the new group data.
                this.SetParent(value);
            }
        }

        public DataAttribute<FEDataModelState> ModelState { get => m_ModelState; set => m_ModelState = value; }

        private int m_maxPropertyId;
        public int MaxPropertyId { get => m_maxPropertyId; set => m_maxPropertyId = value; }

        private int m_MaxNodeId;
        public int MaxNodeId { get => m_MaxNodeId; set => m_MaxNodeId = value; }

        private DataAttribute<float> mXMinBound;
        public DataAttribute<float> XMinBound
        {
            get => mXMinBound;
            set
            {
                mXMinBound = value;
                this.OnPropertyChanged("XMinBound");
            }
        }

        private DataAttribute<float> mXMaxBound;
        public DataAttribute<float> XMaxBound
        {
            get => mXMaxBound;
            set
            {
                mXMaxBound = value;
                this.OnPropertyChanged("XMaxBound");
            }
        }

        private DataAttribute<float> mYMinBound;
        public DataAttribute<float> YMinBound
        {
            get => mYMinBound;
            set
            {
                mYMinBound = value;
                this.OnPropertyChanged("YMinBound");
            }
        }

        private DataAttribute<float> mYMaxBound;
        public DataAttribute<float> YMaxBound
        {
            get => mYMaxBound;
            set
            {
                mYMaxBound = value;
                this.OnPropertyChanged("YMaxBound");
            }
        }

        private DataAttribute<float> mZMinBound;
        public DataAttribute<float> ZMinBound
        {
            get => mZMinBound;
            set
            {
                mZMinBound = value;
                this.OnPropertyChanged("ZMinBound");
            }
        }

        private DataAttribute<float> mZMaxBound;
        public DataAttribute<float> ZMaxBound
        {
            get => mZMaxBound;
            set
            {
                mZMaxBound = value;
                this.OnPropertyChanged("ZMaxBound");
            }
        }

        
        #region Meshing
        private DataAttribute<float> m_MinimumMeshSize;
        public DataAttribute<float> MinimumMeshSize
        {
            get => m_MinimumMeshSize;
            set
            {
                m_MinimumMeshSize = value;
                this.OnPropertyChanged("MinimumMeshSize");
                // Listeners on MinimumMeshSize_UD are also notified, because its displayed value
                // is tied to this one. The UD value itself is not recomputed here.
                this.OnPropertyChanged("MinimumMeshSize_UD");
            }
        }

        private DataAttribute<float> m_MinimumMeshSize_UD;
        public DataAttribute<float> MinimumMeshSize_UD
        {
            get => m_MinimumMeshSize_UD;
            set
            {
                m_MinimumMeshSize_UD = value;
                this.OnPropertyChanged("MinimumMeshSize_UD");
            }
        }

        private Nullable<bool> m_IsHatchcoaming;
        public Nullable<bool> IsHatchcoaming
        {
            get { return m_IsHatchcoaming; }
            set { m_IsHatchcoaming = value; }
        }

        public bool IsElementMappingDone { get; set; }

        // The names the element mapping screen gives the meshing values: the local model's mesh
        // size, the user's element length (80 % of it by default), the longest element the
        // mapping takes, and whether the mapping is done.
        public DataAttribute<float> LocalModelLength { get => m_MinimumMeshSize; }
        public DataAttribute<float> EditElementLength { get => m_MinimumMeshSize_UD; }
        public float MaximumElementLength { get => m_MinimumMeshSize.Value; }
        public bool IsEditElementSelected { get => IsElementMappingDone; }
        public bool LocalmodelMapping { get => IsElementMappingDone; set => IsElementMappingDone = value; }

        /// <summary>The cone angle of a model cut by a cone (zero for a model cut by planes, whose bounds Patran gives).</summary>
        public double ConeAngle { get; set; }

        // The force (F) and moment (M) extents of a local model along X, Y and Z, as the local
        // FE model screen sets them: each a minimum and how it was entered.
        public FEExtent XFExt { get; } = new FEExtent();
        public FEExtent YFExt { get; } = new FEExtent();
        public FEExtent ZFExt { get; } = new FEExtent();
        public FEExtent XMExt { get; } = new FEExtent();
        public FEExtent YMExt { get; } = new FEExtent();
        public FEExtent ZMExt { get; } = new FEExtent();

        #endregion

        #endregion

        #region Validations
        /// <summary>
        /// This method takes care to add property validation rules to this instance.
        /// </summary>
        private void AddValidationRules()
        {
            // These three properties are validated as soon as the instance is initialised, so a
            // new blank model starts with errors on name and type.
            Array.ForEach(new string[]
            {
                this.m_ModelName.GetPropertyName(),
                this.m_ModelId.GetPropertyName(),
                this.m_FEModelType.GetPropertyName()
            }, name => ValidateData(name, null));
        }

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // Each check runs only when key names that property, so one call reports for a single
            // property. For the name, the order is: empty first, then duplicates anywhere in the
            // model tree, then Name_Uniqe(). The first match wins.
            if (string.Compare(key, this.m_ModelName.GetPropertyName()) == 0)
            {
                if (string.IsNullOrEmpty(this.m_ModelName.Value))
                {
                    ErrorInfo = new CsrsValidationError(m_ModelName.GetPropertyName(), m_ModelName.GetPropertyName(), CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0007"), "AddModel", false);
                }
                else if (FindName(m_Root.FEModel.FEDataModels))
                {
                    ErrorInfo = new CsrsValidationError(m_ModelName.GetPropertyName(), m_ModelName.GetPropertyName(), CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0002"), "AddModel", false);
                }
                else if (!Name_Uniqe())
                {
                    ErrorInfo = new CsrsValidationError(m_ModelName.GetPropertyName(), m_ModelName.GetPropertyName(), CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0003"), "AddModel", false);
                }

            }

            if (string.Compare(key, this.m_FEModelType.GetPropertyName()) == 0)
            {
                // NA_MODEL is treated as "no type chosen", so it is rejected here. Every other
                // ModelType passes.
                if (this.m_FEModelType.Value == Csrs.Common.CommonEntities.Enumeration.ModelType.NA_MODEL)
                {
                    ErrorInfo = new CsrsValidationError(m_FEModelType.GetPropertyName(), m_FEModelType.GetPropertyName(), CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0004"), "AddModel", false);
                }
            }

            if (string.Compare(key, this.m_ModelId.GetPropertyName()) == 0)
            {
                // This tests the attribute object for null, not its value, so a ModelId of 0
                // passes.
                if (this.m_ModelId == null)
                {
                    ErrorInfo = new CsrsValidationError(m_ModelId.GetPropertyName(), m_ModelId.GetPropertyName(), CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0005"), "AddModel", false);
                }
            }

            // The base class runs its own checks after these, for every key.
            return base.ValidateObject(key, ErrorInfo);
        }

       

        private bool IsModelNameValid()
        {
            // Allows letters, digits, space, dot, underscore and hyphen. The + quantifier means an
            // empty name fails. For example, "Hold 2_fwd.v1" matches and "Hold#2" does not.
            string pattern = @"^[a-z A-Z 0-9._-]+$";

            return Regex.IsMatch(this.m_ModelName.Value, pattern);
        }

        /// <summary>
        /// True when no other model of the tree, under any parent, holds this model's name.
        /// </summary>
        private bool Name_Uniqe()
        {
            var models = new Stack<FEDataModel>(m_Root.FEModel.FEDataModels ?? new ObservableCollection<FEDataModel>());
            while (models.Count > 0)
            {
                FEDataModel model = models.Pop();
                if (model != this && model.ModelName.Value == this.m_ModelName.Value)
                {
                    return false;
                }
                foreach (FEDataModel child in model.Children ?? new ObservableCollection<FEDataModel>())
                {
                    models.Push(child);
                }
            }
            return true;
        }

        /// <summary>
        /// A model of type NA_MODEL: no type has been chosen for it.
        /// </summary>
        private bool IsNAModel()
        {
            return this.m_FEModelType.Value == Csrs.Common.CommonEntities.Enumeration.ModelType.NA_MODEL;
        }

        /// <summary>
        /// Returns true if any sibling list, at any depth, holds two or more models with the same
        /// ModelName value. For example, two children both named "Hold1" under one parent give
        /// true. The same name under different parents is not caught here. Models with null names
        /// group together and count as duplicates of each other. Every Children collection reached
        /// must be non-null.
        /// </summary>
        private bool FindName(ObservableCollection<FEDataModel> feModels)
        {
            bool retVal = feModels.GroupBy(model => model.ModelName.Value)
            .Where(g => g.Count() > 1)
            .Select(g => g.Key).Count() > 0;

            // A duplicate at this level ends the search before descending into children.
            if (retVal)
            {
                return retVal;
            }

            foreach (FEDataModel feModel in feModels)
            {
                if (FindName(feModel.Children))
                {
                    retVal = true;
                    break;
                }
            }

            return retVal;
        }

        #endregion

        /// <summary>
        /// The model's extent as the load case control reads it (Full, Half, Half_Symmetry, OneFourth,
        /// ThreeFourth, MultiModel), and for a multi-model its partial model: the first sub-model.
        /// </summary>
        public DataAttribute<string> FEMTypes { get; set; } = new DataAttribute<string>(string.Empty);
        [Newtonsoft.Json.JsonIgnore]
        public FEDataModel feData_PartialModel => Children.FirstOrDefault();
    }

    /// <summary>
    /// One extent of a local FE model: its minimum and how it was entered.
    /// </summary>
    [Serializable]
    public class FEExtent
    {
        public float Min { get; set; }

        public EnumInputType Type { get; set; }
    }
}
