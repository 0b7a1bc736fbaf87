/*
 * Models one load pattern: a set of registered, validatable data attributes (identifier, loading
 * conditions, definition flags), plus draught, GM and Kr child objects and tank and hold lists
 * that are linked to this pattern through SetParent when assigned. The constructor registers each
 * attribute with the base item and only then adds the validation dependency group, because that
 * step reads a registered attribute's name. Validation flows through the ValidateObject override
 * into the base class, while RemoveAllErrors clears this item's broken rules, two shared error
 * keys and the rules of the three child objects. A static helper turns an enum into value and
 * label pairs, and AreAllEmptyTanks reports whether nothing is loaded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Interfaces;
using Csrs.Common.ValidationRules;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using System.ComponentModel;
using Newtonsoft.Json;
namespace Csrs.DataModelEntities.Model
{
    public partial class LoadPattern : BaseItem
    {
        #region declaration

        private DataAttribute<int> m_ID;
        private DataAttribute<string> m_LoadPatternID;       
        private DataAttribute<OTLoadingCondtn> m_OTLoadCondition;       
        private DataAttribute<BCLoadingCondtn> m_BCLoadCondition;        
        private DataAttribute<bool> m_isDefinedPattern;
        private DataAttribute<bool> m_isSysDefinedPattern;
        private LDCSDraught m_Draught;        
        private GmLoadModel m_GM;        
        private LoadControlKr m_Kr;                
        private DataAttribute<string> m_SelLoadCondition;
        /// <summary>
        /// The constructor does not create the tank and hold lists, so they stay null until they
        /// are assigned through their properties.
        /// </summary>
        private ObservableCollectionExtention<LDCSCargoTanks> m_lstCargoTanks;
        private ObservableCollectionExtention<LDCSBallastTanks> m_lstBallastTanks;        
        private ObservableCollectionExtention<LDCSCargoHolds> m_lstCargoHolds;
        private DataAttribute<bool> m_IsRuleDefined;
        private DataAttribute<bool> m_IsLMP;
        /// <summary>
        /// Plain flags rather than registered attributes; m_IsPatternUpdated backs the
        /// IsPatternChanged property.
        /// </summary>
        private bool m_IsPatternSaved;
        private bool m_IsPatternUpdated;
        /// <summary>
        /// Appended to the LoadPatternID value to form a shared error key, for example "LP1" gives
        /// "LP1Scantling"; RemoveAllErrors clears that key.
        /// </summary>
        public const string Scantling_Err_Suffix = "Scantling";
        
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name only when a handler is attached; setters call
        /// it after storing the new value, so handlers read the updated field.
        /// </summary>
        void OnPropertyChanged(string prop)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(prop));
            }
        }
       #endregion

        #region constructors

        /// <summary>
        /// The explicit constructor.
        /// Register all properties.
        /// Register all validation rules.
        /// Load all localized strings.
        /// </summary>
        public LoadPattern()
        {
            

            // Loads the LoadCaseControl resources from the Csrs.Resources assembly at run time;
            // only the LoadPatternID label is read from it, under the key LoadPatternName.
            var resManager = new ResourceManager("Csrs.Resources.LoadCaseControl", System.Reflection.Assembly.Load("Csrs.Resources"));
            // Register a property as a property that should be validated, set a validation function,
            // a localized label, visible etc. 

            m_LoadPatternID = RegisterNewProperty<string>("LoadPatternID", this.ValidateData, resManager.GetString("LoadPatternName"), true, null, EnumInputType.Input);
            // The remaining attributes are registered by name only, with no validation function,
            // label or input type.
            m_ID = RegisterNewProperty<int>("ID");
            m_OTLoadCondition = RegisterNewProperty<OTLoadingCondtn>("OTLoadCondition");
            m_BCLoadCondition = RegisterNewProperty<BCLoadingCondtn>("BCLoadCondition");
            m_isDefinedPattern = RegisterNewProperty<bool>("IsDefinedPattern");
            m_IsRuleDefined = RegisterNewProperty<bool>("IsRuleDefined");
            m_IsLMP = RegisterNewProperty<bool>("IsLMP");
            m_SelLoadCondition = RegisterNewProperty<string>("SelLoadCondition");
            m_isDefinedPattern = RegisterNewProperty<bool>("IsDefinedPattern");
            m_isSysDefinedPattern = RegisterNewProperty<bool>("IsSysDefinedPattern");


            // Must follow registration, since it reads m_LoadPatternID.Name, and m_LoadPatternID
            // is null until it is registered above.
            AddValidationRules();

            

        }
        #endregion

        #region properties

        /// <summary>
        /// Gets or sets the property ID
        /// </summary>
        public DataAttribute<int> ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }

        /// <summary>
        /// Shared error key built from the numeric ID rather than the pattern name, for example ID
        /// 7 gives "7_EmptyTanks".
        /// </summary>
        public string Empty_Tanks_Err_Suffix
        {
            get
            {
                return m_ID.Value.ToString() + "_EmptyTanks";
            }
        }
        /// <summary>
        /// Gets or sets the property LoadPatternID
        /// </summary>
        public DataAttribute<string> LoadPatternID
        {
            get { return m_LoadPatternID; }
            set
            {
                m_LoadPatternID = value;
                OnPropertyChanged("LoadPatternID");
            }
        }

        /// <summary>
        /// Gets or sets the property OTLoadCondition
        /// </summary>
        public DataAttribute<OTLoadingCondtn> OTLoadCondition
        {
            get { return m_OTLoadCondition; }
            set
            {
                m_OTLoadCondition = value;
                OnPropertyChanged("OTLoadCondition");
            }
        }

        /// <summary>
        /// Gets or sets the property BCLoadCondition
        /// </summary>
        public DataAttribute<BCLoadingCondtn> BCLoadCondition
        {
            get { return m_BCLoadCondition; }
            set
            {
                m_BCLoadCondition = value;
                OnPropertyChanged("BCLoadCondition");
            }
        }
        
        /// <summary>
        /// Gets or sets the property IsDefinedPattern
        /// </summary>
        public DataAttribute<bool> IsDefinedPattern
        {
            get { return m_isDefinedPattern; }
            set
            {
                m_isDefinedPattern = value;
                OnPropertyChanged("IsDefinedPattern");
            }
        }

        public DataAttribute<bool> IsSysDefinedPattern
        {
            get { return m_isSysDefinedPattern; }
            set
            {
                m_isSysDefinedPattern = value;
                OnPropertyChanged("IsSysDefinedPattern");
            }
        }
        
        public LDCSDraught Draught
        {
            get { return m_Draught; }
            set
            {
                m_Draught = value;

                //Establish UpongLoad Case relationship back to UpongDrSummary
                SetParent(m_Draught);

                // Notification comes after SetParent, so handlers already see the child linked to
                // this pattern.
                OnPropertyChanged("Draught");
            }
        }

        public GmLoadModel GM
        {
            get { return m_GM; }
            set
            {
                m_GM = value;

                //Establish UpongLoad Case relationship back to UpongDrSummary
                SetParent(m_GM);

                OnPropertyChanged("GM");
            }
        }             

        public LoadControlKr Kr
        {
            get { return m_Kr; }
            set
            {
                m_Kr = value;

                //Establish UpongLoad Case relationship back to UpongDrSummary
                SetParent(m_Kr);

                OnPropertyChanged("Kr");
            }
        }  

        // Vessel LDCSCargoTanks for fetching Tank Status
        public ObservableCollectionExtention<LDCSCargoTanks> LstCargoTanks
        {
            get { return m_lstCargoTanks; }
            set
            {
                m_lstCargoTanks = value;
                // The collection setters attach the new list through SetParent but raise no
                // PropertyChanged, unlike the scalar setters.
                SetParent(value);
            }

        }

        // Vessel LDCSBallastTanks for fetching Tank Status
        public ObservableCollectionExtention<LDCSBallastTanks> LstBallastTanks
        {
            get { return m_lstBallastTanks; }
            set
            {
                m_lstBallastTanks = value;
                SetParent(value);
            }
        }

        public ObservableCollectionExtention<LDCSCargoHolds> LstCargoHolds
        {
            get { return m_lstCargoHolds; }
            set
            {
                m_lstCargoHolds = value;
                SetParent(value);
            }
        }

        #region Properties to check whether data is saved yet

        /// <summary>
        /// Gets or sets the property isRuleDefined
        /// </summary>
        public DataAttribute<bool> IsRuleDefined
        {
            get { return m_IsRuleDefined; }
            set
            {
                m_IsRuleDefined = value;
                OnPropertyChanged("IsRuleDefined");
            }
        }

      

        public DataAttribute<bool> IsLMP
        {
            get { return m_IsLMP; }
            set
            {
                m_IsLMP = value;
                OnPropertyChanged("IsLMP");
            }
        }


        /// <summary>
        /// Set from outside; within the shown class only this setter and the IsPatternChanged
        /// setter change these flags.
        /// </summary>
        public bool IsPatternSaved
        {
            get { return m_IsPatternSaved; }
            set
            {
                m_IsPatternSaved = value;
                OnPropertyChanged("IsPatternSaved");
            }
        }

        /// <summary>
        /// Flag when Vessel Item is changed
        /// </summary>
        public bool IsPatternChanged
        {
            get { return m_IsPatternUpdated; }
            set
            {
                m_IsPatternUpdated = value;
                OnPropertyChanged("IsPatternChanged");
            }
        }

        #endregion
        /// <summary>
        /// Left out of JSON because it is derived from ID, for example ID 7 gives "7", so it needs
        /// no stored value of its own.
        /// </summary>
        [JsonIgnore]
        public override string UniqueID
        {
            get
            {
                return m_ID.Value.ToString();
            }
        }


        public DataAttribute<string> SelLoadCondition
        {
            get { return m_SelLoadCondition; }
            set
            {
                m_SelLoadCondition = value;
                OnPropertyChanged("SelLoadCondition");
            }
        }

        public List<KeyValuePair<OTLoadingCondtn, String>> LoadingCondition
        {
            get
            {
                // Builds a fresh list on every read, pairing each OTLoadingCondtn value with its
                // localized description.
                return GetValuesForComboBoxBasedonCondition<OTLoadingCondtn>();
            }
        }

        /// <summary>
        /// Return the values to
        /// </summary>
        public static List<KeyValuePair<T, String>> GetValuesForComboBoxBasedonCondition<T>()
        {
            List<KeyValuePair<T, String>> possibleValues = null;
            if (possibleValues == null)
            {
                possibleValues = new List<KeyValuePair<T, string>>();
                // Enum.GetValues throws ArgumentException unless T is an enum type, so T must be
                // an enum; values come in ascending order of their underlying numbers.
                foreach (T type in Enum.GetValues(typeof(T)))
                {
                    string displayValue = string.Empty;

                    // Finds the public static field that declares this enum member, so that its
                    // attributes can be read.
                    var field = type.GetType().GetField(type.ToString());
                    var attributes = field.GetCustomAttributes(typeof(LocalizeAttribute), false) as LocalizeAttribute[];
                    // Uses the Description of the first LocalizeAttribute on the member as the
                    // display text.
                    displayValue = attributes.FirstOrDefault().Description;

                    KeyValuePair<T, string> keyValue = new KeyValuePair<T, string>(type, displayValue);
                    possibleValues.Add(keyValue);
                }


            }
            return possibleValues;
        }

        #endregion

        #region validation

        /// <summary>
        /// Clears this item's rules first, then the two shared keys (the scantling key from the
        /// pattern name and the empty-tanks key from the ID), and finally the broken rules of
        /// Draught, GM and Kr, so those three must be assigned before this is called.
        /// </summary>
        public void RemoveAllErrors()
        {
            this.ClearAllBrokenRules();
            var key = this.LoadPatternID.Value + Scantling_Err_Suffix;
            this.ClearSharedError(key);
            this.ClearSharedError(Empty_Tanks_Err_Suffix);
            this.Draught.ClearAllBrokenRules();
            this.GM.ClearAllBrokenRules();
            this.Kr.ClearAllBrokenRules();
        }

        /// <summary>
        /// Add validation rules.
        /// </summary>
        private void AddValidationRules()
        {
            // Registers LoadPatternID with the base class as a group of dependents that has this
            // single member.
            AddGroupOfDependents(new string[] { this.m_LoadPatternID.Name });
        }

        /// <summary>
        /// Runs the local property check on the attribute named by key, which may rewrite key and
        /// ErrorInfo through ref, then hands the possibly updated values to the base validation and
        /// returns its result.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            ValidateProperty(ref key, GetProperty(key), ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }

        private void ValidateProperty(ref string key, IDataAttribute _attribute, ref CsrsValidationError ErrorInfo)
        {
        }             

        #endregion      
                   
        #region To have obvious changes to UI/GUI when no loadcases specified with any loads

        /// <summary>
        /// Chooses the set to test by whether cargo holds exist: with holds, every ballast tank
        /// must be unfilled and every hold's mass content None; without holds, every cargo and
        /// ballast tank must be unfilled. All returns true for an empty list, so a pattern with
        /// empty lists counts as having all tanks empty.
        /// </summary>
        internal bool AreAllEmptyTanks()
        {
            if (this.LstCargoHolds != null)
            {
                return this.LstBallastTanks.All(t => !t.IsFilled.Value) && this.LstCargoHolds.All(h => h.MassContent.Value.Equals(CargoMassHoldDD.None));
            }
            else return this.LstCargoTanks.All(t => !t.IsFilled.Value) && this.LstBallastTanks.All(t => !t.IsFilled.Value);
        }
        #endregion

        
     
    }
}
