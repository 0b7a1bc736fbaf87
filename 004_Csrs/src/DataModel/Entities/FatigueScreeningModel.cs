/*
 * Holds fatigue screening data: a model with a collection of FatigueScreening items, and
 * FatigueScrnElement rows that each carry a plate element ID. The model counts as valid whenever
 * it is modified, returns the root's fatigue assessment model as its dependent, and keeps its
 * last-update time from falling behind the clock while unmodified. Each screening element checks
 * its ID as a plate through the container's FEValidator and, under a FatigueFMSubStructure parent,
 * files or clears an input error in the error manager keyed by group, parent type, index and
 * component type.
 */
using System;
using System.Collections.ObjectModel;
using Csrs.Common.Base;
using System.ComponentModel;
using Csrs.Common;
using Csrs.Common.Interfaces;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Interfaces;
using Csrs.Common.CommonEntities.Enumeration;
using Microsoft.Practices.Unity;
namespace Csrs.DataModel.Entities
{
    public class FatigueScreeningModel : BaseItem
    {
        private System.DateTime m_lastUpdateTS;

        #region FatigueScreening
        private ObservableCollection<FatigueScreening> m_fatigueScreening;
        public FatigueScreeningModel()
        {
            // The first collection is set straight on the field, so SetParent is not called for
            // it; only collections assigned through FatScreening are.
            m_fatigueScreening = new ObservableCollection<FatigueScreening>();
        }

        public override System.DateTime LastUpdateTS
        {
            get { return m_lastUpdateTS; }
            set
            {
                m_lastUpdateTS = value;
                // A past time on an unmodified model is replaced by the current time; a future
                // time, or any time while dirty, is kept as given.
                if (System.DateTime.Compare(m_lastUpdateTS, System.DateTime.Now) < 0 && !this.IsDirty)
                {
                    m_lastUpdateTS = System.DateTime.Now;
                }
            }
        }

        public ObservableCollection<FatigueScreening> FatScreening
        {
            get
            {
                return m_fatigueScreening;
            }

            set
            {
                m_fatigueScreening = value;
                // SetParent runs after the field is set, handing the new collection to the base
                // item.
                SetParent(value);
            }
        }

        protected override void AddDependentValidations()
        {

        }

        public override BaseItem GetDependentModel()
        {
            // Root is looked up in the container by the name Root on each call.
            Root TRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return TRoot.FatigueAssessmentModel;
        }

        public override bool IsValid()
        {
            // Valid here means modified only; no validation errors are consulted.
            return this.IsDirty;
        }
        #endregion
    }

    public class FatigueScrnElement : BaseItem
    {
        private NDataAttribute<int> m_elementID;
        public FatigueScrnElement()
        {
            this.m_elementID = this.RegisterNewNullProperty<int>("ElementID", this.ValidateData, "ElementID");
            // The element ID is the only validatable property.
            this.RegisterValidatableList(new string[] { m_elementID.GetPropertyName() });
        }


        /// <summary >
        /// Gets or sets Element ID
        /// </summary>
        public NDataAttribute<int> ElementID
        {
            get { return m_elementID; }
            set { m_elementID = value; }
        }

        /// <summary>The batch re-run's name of ElementID.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<int> ElementId { get { return m_elementID; } }

        /// <summary>
        /// Validate the Object
        /// </summary>
        /// <summary>
        /// The kind of structural component the element is, as its errors carry it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int> ComponentType { get; set; } = new DataAttribute<int>(0);

        /// <summary>The kind of component (ComponentType) under the name the screening screen reads.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int ElementType
        {
            // Returns the component type's value, which is 0 until ComponentType is set otherwise.
            get { return ComponentType.Value; }
        }

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The plate check runs before the parent test, so an element without a
            // FatigueFMSubStructure parent still returns a result but files no error.
            Tuple<string, bool> IsValidElement = ValidateElement();
            FatigueFMSubStructure StructureType = this.GetParent() as FatigueFMSubStructure;
            if (StructureType != null)
            {
                // The key joins the incoming key, group name, parent type name, index and
                // component type; the error ID added and the one removed below both use the
                // property name plus this key.
                string strKey = key + StructureType.GroupName + this.GetParent().GetType().Name + this.GetIndex().ToString() + this.ComponentType.GetPropertyValue();

                #region Frame the error and set to Error Manager
                if (!IsValidElement.Item2)
                {
                    string sPropertyName = "Element ID ";
                    CsrsValidationError Error = new CsrsValidationError(this.m_elementID.GetPropertyName() + strKey, sPropertyName,
                        IsValidElement.Item1 + ": " + StructureType.GroupName,
                        "FatigueScreeningModel", "Fatigue Screening",
                        true, EnumErrorType.Error, EnumErrorCategory.Input, "",
                        "Fatigue Screening", "", ComponentType.GetPropertyValue());
                    ErrorManager.addError(Error);
                    m_elementID.OnPropertyChanged(IsValidElement.Item1);
                }
                else
                {
                    ErrorManager.RemoveError(this.m_elementID.GetPropertyName() + strKey);
                    this.m_elementID.ClearError();
                }

                #endregion
            }

            return IsValidElement.Item2;
        }
        /// <summary>
        /// Check if the Element is valid
        /// </summary>
        private Tuple<string, bool> ValidateElement()
        {
            string sMessage = string.Empty;
            bool bStatus = true;

            IFEValidator FEValidator = CsrsFrameworkHelper.Container.Resolve<IFEValidator>("FEValidator");
            // IsValidPlate on the container's FEValidator decides validity; on failure the message
            // gives a one-based row, so index 0 shows Row 1.
            if (!FEValidator.IsValidPlate(m_elementID.Value))
            {
                sMessage = "Please Enter a Valid Plate Element in at Row {0}";
                sMessage = string.Format(sMessage, this.GetIndex() + 1);
                bStatus = false;
            }
            return Tuple.Create(sMessage, bStatus);
        }
    }
}
