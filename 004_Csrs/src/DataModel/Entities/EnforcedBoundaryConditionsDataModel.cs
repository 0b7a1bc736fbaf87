using System;
using System.Linq;
using System.Collections.ObjectModel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Interfaces;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Settings for enforced boundary conditions: which bounding faces are constrained, whether
    /// nodal displacements are mapped, and the original-to-local node ID pairs.
    /// </summary>
    public class EnforcedBoundaryConditionsDataModel : BaseItem
    {
        #region"-----------------------------Instance Variables------------------------------"
        private System.DateTime m_LastUpdateTS;

        private bool m_IsMinXChecked;
        private bool m_IsMaxXChecked;
        private bool m_IsMinYChecked;
        private bool m_IsMaxYChecked;
        private bool m_IsMinZChecked;
        private bool m_IsMaxZChecked;
        private int m_modelId;
        private bool m_IsNodalDisplacementsMapped;
        #endregion
        //Default constructor
        public EnforcedBoundaryConditionsDataModel()
        {
            // All six faces start checked and displacements start unmapped, so a new model
            // constrains every face.
            m_IsMinXChecked = true;
            m_IsMaxXChecked = true;
            m_IsMinYChecked = true;
            m_IsMaxYChecked = true;
            m_IsMinZChecked = true;
            m_IsMaxZChecked = true;
            m_IsNodalDisplacementsMapped = false;
        }
        #region"------------------------------Public Propertys-------------------------------"
        // The names the enforced boundary conditions view model gives these members: the node
        // pairs, the FE model, whether the mapping was applied, and the six cutting-plane bounds.
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<BoundaryConditions> ObservableBoundaryConditions { get { return NodeIDList; } }
        public int FEDataModelID { get { return ModelId; } set { ModelId = value; } }
        public bool IsEBCAppliedSuccessfully { get { return IsNodalDisplacementsMapped; } set { IsNodalDisplacementsMapped = value; } }
        public bool CheckForMinusRow { get { return IsMinXChecked; } set { IsMinXChecked = value; } }
        public bool CheckForPlusRow { get { return IsMaxXChecked; } set { IsMaxXChecked = value; } }
        public bool CheckForRightRow { get { return IsMinYChecked; } set { IsMinYChecked = value; } }
        public bool CheckForLeftRow { get { return IsMaxYChecked; } set { IsMaxYChecked = value; } }
        public bool CheckForBottomRow { get { return IsMinZChecked; } set { IsMinZChecked = value; } }
        public bool CheckForTopRow { get { return IsMaxZChecked; } set { IsMaxZChecked = value; } }

        /// <summary>The analysis the nodes are mapped for (Full or Structure).</summary>
        public PressureAnalysisType AnalysisType { get; set; }

        /// <summary>
        /// Sets the Model ID
        /// </summary>
        public int ModelId
        {
            get
            {
                return m_modelId;
            }
            set { m_modelId = value; }
        }
        
        public System.Collections.ObjectModel.ObservableCollection<BoundaryConditions> NodeIDList
        {
            get
            {
                return m_NodeIDList;
            }

            set
            {
                // Replacing the list raises NodeIDList; adding or removing items raises only the
                // collection's own events.
                m_NodeIDList = value;
                this.OnPropertyChanged("NodeIDList");
            }
        }

        /// <summary>
        /// The number of the tab (CurrentTabItems) the settings belong to. Written from its caller
        /// (EnforcedBoundaryConditionsModel.IsValid).
        /// </summary>
        public int SubTabName { get; set; }

        public bool IsNodalDisplacementsMapped
        {
            get
            {
                return m_IsNodalDisplacementsMapped;
            }

            set
            {
                m_IsNodalDisplacementsMapped = value;
                this.OnPropertyChanged("IsNodalDisplacementsMapped");
            }
        }

        public bool IsMinXChecked
        {
            get
            {
                return m_IsMinXChecked;
            }

            set
            {
                m_IsMinXChecked = value;
                this.OnPropertyChanged("IsMinXChecked");
            }
        }

        public bool IsMinYChecked
        {
            get
            {
                return m_IsMinYChecked;
            }

            set
            {
                m_IsMinYChecked = value;
                this.OnPropertyChanged("IsMinYChecked");
            }
        }

        public bool IsMinZChecked
        {
            get
            {
                return m_IsMinZChecked;
            }

            set
            {
                m_IsMinZChecked = value;
                this.OnPropertyChanged("IsMinZChecked");
            }
        }

        public bool IsMaxXChecked
        {
            get
            {
                return m_IsMaxXChecked;
            }

            set
            {
                m_IsMaxXChecked = value;
                this.OnPropertyChanged("IsMaxXChecked");
            }
        }

        public bool IsMaxYChecked
        {
            get
            {
                return m_IsMaxYChecked;
            }

            set
            {
                m_IsMaxYChecked = value;
                this.OnPropertyChanged("IsMaxYChecked");
            }
        }

        public bool IsMaxZChecked
        {
            get
            {
                return m_IsMaxZChecked;
            }

            set
            {
                m_IsMaxZChecked = value;
                this.OnPropertyChanged("IsMaxZChecked");
            }
        }


        public override System.DateTime LastUpdateTS
        {
            get { return m_LastUpdateTS; }
            set
            {
                m_LastUpdateTS = value;
                // An unmodified model with a past timestamp is restamped with the current time; a
                // modified one keeps the value assigned.
                if (System.DateTime.Compare(m_LastUpdateTS, System.DateTime.Now) < 0 && !this.IsDirty)
                {
                    m_LastUpdateTS = System.DateTime.Now;
                }
            }
        }

        #endregion
        #region"------------------------------Overridden Functions---------------------------"
        /// <summary>
        /// This function returns the dependent model of the current model
        /// </summary>
        public override BaseItem GetDependentModel()
        {
            Root TRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return TRoot.EnforcedBoundaryConditionsModel;
        }
        /// <summary>
        /// This function checks if the Enforced Boundary Conditions model is Modified and free of validation errors
        /// </summary>
        public override bool IsValid()
        {
            // An unmodified section is never valid, even with no errors; a modified one is valid
            // only when it has no validation errors.
            if (this.IsDirty)
            {
                return !(this.GetValidationErrors().Count > 0);
            }
            return false;
        }

        /// <summary>
        /// This function does the validation to find out if the EBC model
        /// contains any Model level error
        /// </summary>
        /// <returns>True - if there are validation errors and model is being active
        /// False - otherwise</returns>
        public override bool HasModelError()
        {
            // Reports a model error only when the section is modified, is the section of the
            // activated FE model, and the error list holds a ValidationFailed entry from this type
            // for the enforced boundary conditions section; errors on an inactive section are not
            // reported.
            if (this.IsDirty && this.ModelId == ValidationSupportAPI.GetActivatedFEModel()?.ModelId.Value &&
                ValidationManager.ErrorList.Any(S => S.Model == (this.GetType()).Name &&
                                                  S.ErrorCategory == EnumErrorCategory.ValidationFailed &&
                                                  S.Source == EnforcedBoundaryConditionsSection))
            {
                return true;
            }
            return false;
        }
        #endregion
        /// <summary>
        /// The section the enforced boundary conditions view files its errors under.
        /// </summary>
        private const string EnforcedBoundaryConditionsSection = "Enforced Boundary Conditions";

        #region Node ID
        private System.Collections.ObjectModel.ObservableCollection<BoundaryConditions> m_NodeIDList = new System.Collections.ObjectModel.ObservableCollection<BoundaryConditions>();
        
        #endregion
    }
    /// <summary>
    /// One mapping from a node ID in the original model to its node ID in the local model.
    /// </summary>
    public class BoundaryConditions : BaseItem
    {
        private NDataAttribute<int> m_OrigModelNodeID;
        private NDataAttribute<int> m_LocalModelNodeID;

            public BoundaryConditions()
            {
                // Both IDs are nullable and registered with the extra true flag; both are given
                // validation rules below.
                m_OrigModelNodeID = this.RegisterNewNullProperty<int>("OrigModelNodeID", this.ValidateData, "Original Model NodeID", true);
                m_LocalModelNodeID = this.RegisterNewNullProperty<int>("LocalModelNodeID", this.ValidateData, "Local Model NodeID", true);
                AddValidationRules();
            }

            /// <summary>
            /// Gets or Sets the Original Model Node ID
            /// </summary>
            public NDataAttribute<int> OrigModelNodeID
            {
                get { return m_OrigModelNodeID; }
                set { m_OrigModelNodeID = value; }
            }

            /// <summary>
            /// Gets or Sets the Local Model Node ID
            /// </summary>
            /// <summary>The view model's name for OrigModelNodeID.</summary>
            public NDataAttribute<int> OriginalModelNodeID
            {
                get { return m_OrigModelNodeID; }
            }

            public NDataAttribute<int> LocalModelNodeID
            {
                get { return m_LocalModelNodeID; }
                set { m_LocalModelNodeID = value; }
            }
            #region Private functions

            /// <summary>
            /// This function adds the Validation rules to the Original Model ID and Local Model ID properties
            /// </summary>
            private void AddValidationRules()
            {
                RegisterValidatableList(new string[] { m_OrigModelNodeID.GetPropertyName(), m_LocalModelNodeID.GetPropertyName() });
            }



            #endregion
        
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            #region Manual Validations
            // The property is looked up by key, then the base validation decides the result.
            ValidateProperty(ref key, this.GetProperty(key), ref ErrorInfo);
            #endregion

            return base.ValidateObject(key, ErrorInfo);
        }

        /// <summary>
        /// This function reads the section index and the numeric value of the given property
        /// </summary>
        private void ValidateProperty(ref String key, Interfaces.IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            int SecIndex = CsrsManageDependency.GetWorkflowByView("FatigueAssessmentView").Value;
            int ModelValue;
            int.TryParse(Convert.ToString(prop.Value), out ModelValue);
        }
    }



}
