/*
 * Holds one fatigue-assessment element row: its element ID, beam ID, position index and a
 * stress-read ID and value, each kept in attribute objects registered with the base item, with
 * only the element ID put in the validatable list. Several JSON-ignored properties expose the same
 * attributes under other names, and the nested ElementDetails and ElementNumber classes wrap them
 * so reads and writes go to this element's own ID. ValidateObject, an override of the base item's
 * check, looks at the parent hot spot definition and skips the FE check for one cruciform-flange
 * configuration. Otherwise it asks the container's FEValidator whether the ID is a valid
 * stiffener, then files or removes an input error keyed by group, parent type, index and component
 * type.
 */
using System;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using Csrs.DataModel.Entities.Enums;
using Microsoft.Practices.Unity;

namespace Csrs.DataModel.Entities
{
    public class FatigueElement : BaseItem
    {
        private NDataAttribute<int> m_elementID;
        private NDataAttribute<int> m_beamID;
        private int m_ElementIndex;
        private DataAttribute<string> m_StressReadElemID;
        private NDataAttribute<int> m_StressReadElementValue;

        public FatigueElement()
        {
            // -1 marks an element not yet given a position; Id reads and writes this same field.
            this.m_ElementIndex = -1;
            m_StressReadElemID = this.RegisterNewProperty<string>("StressReadElemID", this.ValidateData, "Stress Read ElemID");
            m_StressReadElementValue = this.RegisterNewNullProperty<int>("StressReadElementValue", this.ValidateData, "Stress Read ElemValue");
            this.m_elementID = this.RegisterNewNullProperty<int>("ElementID", this.ValidateData, "ElementID");
            this.m_beamID = this.RegisterNewNullProperty<int>("BeamID", this.ValidateData, "BeamID");

            // Only the element ID goes in the validatable list; beam ID and the stress-read pair
            // are registered but not listed here.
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
        /// <summary >
        /// Gets or sets Beam ID
        /// </summary>
        public NDataAttribute<int> BeamID
        {
            get { return m_beamID; }
            set { m_beamID = value; }
        }

        public int ElementIndex
        {
            get
            {
                return m_ElementIndex;
            }
            set { m_ElementIndex = value; }
        }

        public DataAttribute<string> StressReadElemID
        {
            get { return m_StressReadElemID; }
            set { m_StressReadElemID = value; }
        }

        public NDataAttribute<int> StressReadElementValue
        {
            get { return m_StressReadElementValue; }
            set { m_StressReadElementValue = value; }
        }

        /// <summary>
        /// The element ID under the names the fatigue assessment screen reads it by.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<int> ElementId
        {
            get { return m_elementID; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ElementNumber Element
        {
            // Each read builds a new wrapper around the same m_elementID attribute, so a value set
            // through Element changes this element's ID rather than a copy.
            get { return new ElementNumber(m_elementID); }
        }

        /// <summary>The element's ID as the first and last element the paste check compares with.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int _sElementIdF
        {
            get { return m_elementID.Value; }
        }

        /// <summary>
        /// Returns the integer value of the stress-read element value, not the element ID that
        /// _sElementIdF returns.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int _sElementIdL
        {
            get { return m_StressReadElementValue.Value; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ElementDetails Details
        {
            // Also a fresh wrapper on each read; ElementDetails works on Nvalue, so it can carry a
            // null ID where ElementNumber.Value gives a plain int.
            get { return new ElementDetails(this); }
        }

        /// <summary>The element's position in its hot spot's list (its ElementIndex).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int Id
        {
            get { return m_ElementIndex; }
            set { m_ElementIndex = value; }
        }

        /// <summary>The element's welding property: the stress ratio read for it and its number.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public FatigueElement WeldingProperty
        {
            // Returns the element itself, so callers reach StressRatio and the element ID through
            // this property.
            get { return this; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public int? StressRatio
        {
            // Nvalue keeps null when no stress-read value is set, unlike the Value read by
            // _sElementIdL.
            get { return m_StressReadElementValue.Nvalue; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public int StressRatioDiscretizationFactor
        {
            // Reads the element ID value, the same number _sElementIdF returns.
            get { return m_elementID.Value; }
        }

        /// <summary>The weld joint category chosen for the element, if any.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int?> WeldJointCategoryID { get; } = new DataAttribute<int?>(null);

        /// <summary>The hot spot the element belongs to.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public FatigueHotSpotDefinition Map { get; set; }

        /// <summary>An element as a nullable number with the key its Patran group is known by.</summary>
        public class ElementDetails
        {
            private readonly FatigueElement m_element;

            public ElementDetails(FatigueElement element)
            {
                m_element = element;
            }

            public int? ElementId
            {
                get { return m_element.ElementID.Nvalue; }
                set { m_element.ElementID.Nvalue = value; }
            }

            public string UniqueId
            {
                get { return m_element.ElementID.Nvalue.ToString(); }
            }
        }

        /// <summary>An element's number as a plain value.</summary>
        public class ElementNumber
        {
            private readonly NDataAttribute<int> m_id;

            public ElementNumber(NDataAttribute<int> id)
            {
                m_id = id;
            }

            public int ElementId
            {
                get { return m_id.Value; }
                set { m_id.Value = value; }
            }

            public int ID
            {
                get { return m_id.Value; }
                set { m_id.Value = value; }
            }

            public int Value
            {
                get { return m_id.Value; }
            }

            /// <summary>The number as entered; null while none is.</summary>
            public int? InputValue
            {
                get { return m_id.Nvalue; }
            }
        }

        /// <summary>
        /// Validate the Object
        /// </summary>
        /// <summary>
        /// The kind of structural component the element is, as its errors carry it.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int> ComponentType { get; set; } = new DataAttribute<int>(0);

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The parent must be a FatigueHotSpotDefinition both for the shortcut below and for
            // filing errors; any other parent, or none, leaves structureType null.
            FatigueHotSpotDefinition structureType = this.GetParent() as FatigueHotSpotDefinition;
            if ((structureType != null))
            {
                // A null joint type gives null through ?. and so never equals the text; the three
                // tests together pick one configuration where true is returned without the FE
                // check and without adding or removing any error.
                bool IsCruciform = structureType.JointType.Nvalue?.ToString() == "CruciformFlange";
                bool IsLateralConnection = structureType.StructureDetail.Nvalue == FatigueStructureDetails.RadiusedLowerHopperKnuckle;
                bool IsHotSpot3 = structureType.HotSpotLocation.Nvalue == FatigueHotSpotLocation.HotSpot3;

                if (IsCruciform && IsLateralConnection && IsHotSpot3)
                {
                    return true;
                }
            }

            // The FE check runs even without a parent, but then its result is only returned and
            // nothing goes to the error manager.
            Tuple<string, bool> IsValidElement = ValidateElement();
            if (structureType != null)
            {
                // The key joins the incoming key, group name, parent type name, list index and
                // component type, so two rows of the same group differ by index: rows at index 0
                // and 1 get different keys.
                string strKey = key + structureType.GroupName.Value + this.GetParent().GetType().Name + this.GetIndex().ToString() + this.ComponentType.GetPropertyValue();
                #region Frame the error and set to Error Manager
                if (!IsValidElement.Item2)
                {
                    string sPropertyName = "Element ID ";
                    // The error ID is the property name plus strKey, the same string RemoveError
                    // receives below, so a later valid pass removes exactly this error.
                    CsrsValidationError Error = new CsrsValidationError(this.m_elementID.GetPropertyName() + strKey, sPropertyName,
                        IsValidElement.Item1 + ": " + structureType.GroupName.Value,
                        "FatigueAssessmentModel", "Fatigue Assessment",
                        true, EnumErrorType.Error, EnumErrorCategory.Input, "",
                        "Fatigue Assessment", "", ComponentType.GetPropertyValue());
                    ErrorManager.addError(Error);
                    // Raises a property change on the ID attribute named with the message text.
                    m_elementID.OnPropertyChanged(IsValidElement.Item1);
                }
                else
                {
                    // The valid branch clears both the error-manager entry and the attribute's own
                    // error.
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

            // The validator is resolved from the container by the name FEValidator on every call;
            // whether the ID is a valid stiffener is decided there.
            IFEValidator FEValidator = CsrsFrameworkHelper.Container.Resolve<IFEValidator>("FEValidator");
            if (!FEValidator.IsValidStiffener(m_elementID.Value))
            {
                sMessage = "Please Enter a Valid Beam Element ID in at Row {0}";
                // GetIndex is zero-based while the message shows a one-based row: index 2 gives
                // Row 3.
                sMessage = string.Format(sMessage, this.GetIndex() + 1);
                bStatus = false;
            }
            return Tuple.Create(sMessage, bStatus);
        }
    }
}
