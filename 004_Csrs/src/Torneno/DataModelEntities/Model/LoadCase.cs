using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.DataModelEntities.Model;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Interfaces;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// Load case record: identity, draught and stability values, pattern flags, and the still-water
    /// bending-moment and shear-force pattern objects.
    /// </summary>
    public partial class LoadCase : BaseItem 
    {

        #region Local Variable Declaration
        public LoadCase()
        {
            // Resource key passed to the label lookups so error and display text come from the
            // load-case control's resources.
            string programName = Csrs.Common.Resources.LoadCaseControlResources;

            m_loadCaseID = RegisterNewProperty<int>(nameof(LoadCaseID), null, null, false, null, EnumInputType.DataBox);
            m_LPID = RegisterNewProperty<int>(nameof(LPID), null, null, false, null, EnumInputType.DataBox);
            m_loadPatternID = RegisterNewProperty<string>(nameof(LoadPatternID), null, null, false, null, EnumInputType.DataBox);
            m_loadCondition = RegisterNewProperty<string>(nameof(LoadCondition), null, null, false, null, EnumInputType.DataBox);

            m_Draught = RegisterNewProperty<float>(nameof(Draught), null, null, false, null, EnumInputType.DataBox);
            m_GM = RegisterNewProperty<float>(nameof(GM), null, null, false, null, EnumInputType.DataBox);
            m_KR = RegisterNewProperty<float>(nameof(KR), null, null, false, null, EnumInputType.DataBox);

            m_isDefinedPattern = RegisterNewProperty<bool>(nameof(IsDefinedPattern), null, null, false, null, EnumInputType.DataBox);
            m_isSysDefinedPattern = RegisterNewProperty<bool>(nameof(IsSysDefinedPattern), null, null, false, null, EnumInputType.DataBox);

            // EDW is the only property here registered with a validator and a display label; the
            // other values are stored without per-field validation.
            m_EDW = RegisterNewProperty<string>(nameof(EDW), ValidateData, GetConfigurationValue("EDWLabel", programName), true, null, EnumInputType.DataBox);
        }
        private DataAttribute<int> m_loadCaseID;
        private DataAttribute<int> m_LPID;
        private DataAttribute<string> m_loadPatternID;
        private DataAttribute<string> m_loadCondition;
        private DataAttribute<string> m_EDW;

        private DataAttribute<float> m_Draught;
        private DataAttribute<float> m_GM;
        private DataAttribute<float> m_KR;
        /// <summary>
        /// SWBM and SWSF are plain object references, not registered attributes, so they must be
        /// assigned before RemoveAllErrors or any access through them.
        /// </summary>
        private ClsSWBM m_SWBM;
        private ClsSWSF m_SWSF;
        private DataAttribute<bool> m_isDefinedPattern;
        private DataAttribute<bool> m_isSysDefinedPattern;
        #endregion Local Variable Declaration
        public DataAttribute<int> LPID
        {
            get
            {
                return m_LPID;
            }
            set
            {
                m_LPID = value;
            }
        }

        public DataAttribute<int> LoadCaseID
        {
            get
            {
                return m_loadCaseID;
            }
            set
            {
                m_loadCaseID = value;
                OnPropertyChanged("LoadCaseID");
            }
        }

        /// <summary>
        /// The id of the load case (LoadCaseID), as the local loads report reads it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int LdId => LoadCaseID.Value;

        /// <summary>The id of the load case (LoadCaseID), as the strength fine-mesh screening reads it.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ID => LoadCaseID.Value;

        /// <summary>Whether the load case is picked in a load case list.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsChecked { get; set; }

        /// <summary>
        /// The number of the load case (LoadCaseID).
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int> Number
        {
            get { return LoadCaseID; }
        }

        /// <summary>
        /// The case is in use: its pattern is defined (IsDefinedPattern); its SWBM/SWSF
        /// adjustments are checked only then.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<bool> Activated
        {
            get { return IsDefinedPattern; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public bool IsCopyLoadCaseEnabled
        {
            get { return IsDefinedPattern.Value; }
        }

        /// <summary>
        /// Other names of the case's values, as the load case checks read them: its name (the
        /// loading condition), its hold case (the EDW), its number (LoadCaseID), the bending moment
        /// and shear force adjustments (SWBM, SWSF), and the analysis type of the load case control
        /// that holds it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> LoadCaseName
        {
            get { return LoadCondition; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> HoldCase
        {
            get { return EDW; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int> HoldID
        {
            get { return LoadCaseID; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ClsSWBM BendingMomentOH
        {
            get { return SWBM; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ClsSWSF ShearForceOH
        {
            get { return SWSF; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<LDCSAnalysisType> AnalysisType
        {
            get { return (Parent as LoadCaseControlModel)?.AnalysisType ?? new DataAttribute<LDCSAnalysisType>(LDCSAnalysisType.None); }
        }

        public DataAttribute<string> LoadPatternID
        {
            get
            {
                return m_loadPatternID;
            }
            set
            {
                m_loadPatternID = value;
                OnPropertyChanged("LoadPatternID");
            }
        }

        public DataAttribute<string> LoadCondition
        {
            get
            {
                return m_loadCondition;
            }
            set
            {
                m_loadCondition = value;
                OnPropertyChanged("LoadCondition");
            }
        }

        public DataAttribute<string> EDW
        {
            get
            {
                return m_EDW;
            }
            set
            {
                m_EDW = value;
                OnPropertyChanged("EDW");
            }
        }

        private bool m_IsLoadCaseSaved;
        public bool IsLoadCaseSaved
        {
            get
            {
                return m_IsLoadCaseSaved;
            }
            set
            {
                m_IsLoadCaseSaved = value;
                OnPropertyChanged("IsLoadCaseSaved");
            }
        }


        private bool m_IsLoadCaseUpdated;
        public bool IsLoadCaseUpdated
        {
            get
            {
                return m_IsLoadCaseUpdated;
            }
            set
            {
                m_IsLoadCaseUpdated = value;
                OnPropertyChanged("IsLoadCaseUpdated");
            }
        }
        #region LC
        public DataAttribute<float> Draught
        {
            get
            {
                return m_Draught;
            }
            set
            {
                m_Draught = value;
                OnPropertyChanged("Draught");
            }
        }

        public DataAttribute<float> GM
        {
            get
            {
                return m_GM;
            }
            set
            {
                m_GM = value;
                OnPropertyChanged("GM");
            }
        }

        public DataAttribute<float> KR
        {
            get
            {
                return m_KR;
            }
            set
            {
                m_KR = value;
                OnPropertyChanged("KR");
            }
        }

        #endregion LC
        #region Pattern
        public ClsSWBM SWBM
        {
            get
            {
                return m_SWBM;
            }
            set
            {
                m_SWBM = value;
                // The adjustment checks its case through its parent.
                SetParent(value);
                OnPropertyChanged("SWBM");
            }
        }

        public ClsSWSF SWSF
        {
            get
            {
                return m_SWSF;
            }
            set
            {
                m_SWSF = value;
                // The adjustment checks its case through its parent.
                SetParent(value);
                OnPropertyChanged("SWSF");
            }
        }

        #endregion Pattern
        #region Pattern Name

        public DataAttribute<bool> IsDefinedPattern
        {
            get
            {
                return m_isDefinedPattern;
            }
            set
            {
                m_isDefinedPattern = value;
                OnPropertyChanged("IsDefinedPattern");
            }
        }
        public DataAttribute<bool> IsSysDefinedPattern
        {
            get
            {
                return m_isSysDefinedPattern;
            }
            set
            {
                m_isSysDefinedPattern = value;
                OnPropertyChanged("IsSysDefinedPattern");
            }
        }
        #endregion
        /// <summary>
        /// Clears this case's broken rules plus those held on the SWBM and SWSF adjustments; throws if either pattern object is still null.
        /// </summary>
        public void RemoveAllErrors()
        {
            ClearAllBrokenRules();
            SWBM.ADJ.ClearError();
            SWSF.ADJ.ClearError();
        }

        public bool IsSelected
        {
            get
            {
                return m_IsSelected;
            }
            set
            {

                m_IsSelected = value;
                OnPropertyChanged("IsSelected");
            }

        }
        private bool m_IsSelected;

        /// <summary>The load case's number under the names the yielding screen reads (its id).</summary>
        public int LoadCaseNumber => LoadCaseID.Value;
        public int Id => LoadCaseID.Value;
        /// <summary>The load case's id, as the column buckling screen's load case list takes it.</summary>
        public DataAttribute<int> CaseType => LoadCaseID;

        [Newtonsoft.Json.JsonIgnoreAttribute]
        public override string UniqueID
        {
            get
            {
                // The identifier is the hash of the integer load case ID as text; for an int the
                // hash equals the value, so ID 12 gives "12". Nested SWBM identifiers build on
                // this.
                return this.LoadCaseID.Value.GetHashCode().ToString();
            }
        }

        /// <summary>
        /// Groups EDW as a dependent set for validation.
        /// </summary>
        private void AddValidationRules()
        {
            this.AddGroupOfDependents(new string[] { this.EDW.PropertyName });
        }

        /// <summary>
        /// Per-property checks run first so any error they write into ErrorInfo reaches the base
        /// validation.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            ValidateProperty(ref key, this.GetItem(key), ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }

        private void ValidateProperty(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {

        }



        // What ModelManager.GetLoadCasesbyAnalysisType copies of a load case besides its id and condition.
        public string name { get; set; }
        /// <summary>Whether pressures are calculated for the case ("Y", "N"; "NA" when unknown).</summary>
        public string pressureLoadCaseYN { get; set; }
        public int ActualCondition { get; set; }
        public int AbsCondition { get; set; }
        public int LoadCaseType { get; set; }
        public string LSType { get; set; }
        public int condition { get; set; }
        public Dictionary<string, float> lcfValueMap { get; set; } = new Dictionary<string, float>();
        public Dictionary<int, LdcsTankData> ldcsTankDataMap { get; set; } = new Dictionary<int, LdcsTankData>();
    }
}
