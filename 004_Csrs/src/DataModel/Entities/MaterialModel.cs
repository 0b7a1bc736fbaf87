/*
 * Holds one material's design data as registered data attributes, each tied to a key, the shared
 * ValidateData callback, a display label and an input type. The constructor registers every
 * attribute and then adds a grouped validation rule, so attributes must exist before the rules
 * that reference them are built. On each validation pass, ValidateObject first asks a
 * ResourcesValidator about the key and, for library materials, may build a ProjectLibrary error
 * before handing the key to the base validation. Several read-only properties expose the same
 * attributes under other names, and Accept passes the model to a rule calculator.
 */
using System;
using Microsoft.Practices.Unity;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Base;
using Csrs.Common.ValidationRules;
using Csrs.DataModelEntities.Model.Resources.Validation;
using Csrs.DataModel.Entities;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Material entity whose values live in DataAttribute and NDataAttribute wrappers rather than
    /// plain fields, so validation and input-type metadata travel with each value.
    /// </summary>
    public class MaterialModel : BaseItem
    {
        public MaterialModel()
        {
            //Resource Data
            m_materialType = RegisterNewProperty<ResourceType>("MaterialType", ValidateData, "MaterialType", false, null, EnumInputType.SuggestedOutput);
            // Type and ID use the overload with false and null arguments and are marked
            // SuggestedOutput rather than Input.
            m_materialID = RegisterNewProperty<int>("MaterialID", ValidateData, "MaterialID", false, null, EnumInputType.SuggestedOutput);
            m_materialName = RegisterNewProperty<String>("MaterialName", ValidateData, "Material Grade", "", EnumInputType.Input);
            // The four strength and stiffness inputs are registered with RegisterNewNullProperty,
            // which yields NDataAttribute wrappers, each with an empty unit string.
            m_yieldStrength = RegisterNewNullProperty<double>("YieldStrength", ValidateData, "Yield Strength", "", EnumInputType.Input);
            m_tensileStrength = RegisterNewNullProperty<double>("TensileStrength", ValidateData, "Tensile Strength", "", EnumInputType.Input);
            m_materialFactor = RegisterNewNullProperty<double>("MaterialFactor", ValidateData, "Material factor, k", "", EnumInputType.Input);
            m_youngsModulus = RegisterNewNullProperty<double>("YoungsModulus", ValidateData, "Young's modulus, E", "", EnumInputType.Input);
            //StiffenerCalculations
            m_taueH = RegisterNewProperty<double>("TaueH", ValidateData, "Specified shear yield stress, Tau_eH", "N/mm2", EnumInputType.SuggestedOutput);

            // Density, Poisson ratio, Unit and Reh are registered like the type and ID, as
            // SuggestedOutput with false and null arguments.
            m_density = RegisterNewProperty<double>("Density", ValidateData, "Density", false, null, EnumInputType.SuggestedOutput);
            m_poisonRatio = RegisterNewProperty<double>("PoisonRatio", ValidateData, "PoisonRatio", false, null, EnumInputType.SuggestedOutput);
            m_unit = RegisterNewProperty<double>("Unit", ValidateData, "Unit", false, null, EnumInputType.SuggestedOutput);
            m_reh = RegisterNewProperty<double>("Reh", ValidateData, "Specified minimum yield stress, R_eH", "N/mm2", EnumInputType.SuggestedOutput);

            // Must run after all registrations, because the rules capture the attribute fields and
            // would get null references if called earlier.
            AddValidationRules();
        }

        #region Market Model Mapping Properties
        public bool m_isUsedInModeling;
        public bool IsUsedInModeling
        {
            get { return m_isUsedInModeling; }
            set { m_isUsedInModeling = value; }
        }

        DataAttribute<double> m_density;
        public DataAttribute<double> Density
        {
            get { return m_density; }
            set { m_density = value; }
        }

        DataAttribute<double> m_poisonRatio;
        public DataAttribute<double> PoisonRatio
        {
            get { return m_poisonRatio; }
            set { m_poisonRatio = value; }
        }

        DataAttribute<double> m_unit;
        public DataAttribute<double> Unit
        {
            get { return m_unit; }
            set { m_unit = value; }
        }

        #endregion

        #region Material Design Data

        DataAttribute<ResourceType> m_materialType;
        public DataAttribute<ResourceType> MaterialType
        {
            get { return m_materialType; }
            set
            {
                m_materialType = value;
            }
        }
        DataAttribute<int> m_materialID;

        public DataAttribute<int> MaterialID
        {
            get { return m_materialID; }
            set
            {
                m_materialID = value;
            }
        }
        DataAttribute<String> m_materialName;

        public DataAttribute<String> MaterialName
        {
            get { return m_materialName; }
            set
            {
                m_materialName = value;
            }
        }
        /// <summary>
        /// Yield strength is read through several names below: YieldStrength, YieldStress, SigmaY,
        /// Yield and ReH().
        /// </summary>
        NDataAttribute<double> m_yieldStrength;
        /// <summary>The grade (the material's name) and its yield stress, as the output trees name them.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<String> Grade => MaterialName;
        /// <summary>
        /// JsonIgnore keeps these aliases out of JSON, so each value is written once under its own
        /// property name.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> YieldStress => YieldStrength;
        public NDataAttribute<double> YieldStrength
        {
            get { return m_yieldStrength; }
            set
            {
                m_yieldStrength = value;
            }
        }
        NDataAttribute<double> m_tensileStrength;

        public NDataAttribute<double> TensileStrength
        {
            get { return m_tensileStrength; }
            set
            {
                m_tensileStrength = value;
            }
        }
        NDataAttribute<double> m_materialFactor;

        public NDataAttribute<double> MaterialFactor
        {
            get { return m_materialFactor; }
            set
            {
                m_materialFactor = value;
            }
        }
        NDataAttribute<double> m_youngsModulus;

        public NDataAttribute<double> YoungsModulus
        {
            get { return m_youngsModulus; }
            set
            {
                m_youngsModulus = value;
            }
        }

        DataAttribute<double> m_reh;
        public DataAttribute<double> Reh
        {
            get { return m_reh; }
            set
            {
                m_reh = value;
            }
        }
        DataAttribute<double> m_taueH;

        /// <summary>The yield stress ReH and shear yield stress Tau_eH under the names the LCB scantling reads.</summary>
        public NDataAttribute<double> SigmaY => YieldStrength;
        /// <summary>
        /// TauY returns the same attribute object as TaueH, so a value set through either is seen
        /// through both.
        /// </summary>
        public DataAttribute<double> TauY => TaueH;
        public DataAttribute<double> TaueH
        {
            get { return m_taueH; }
            set
            {
                m_taueH = value;
            }
        }
        #endregion

        /// <summary>
        /// Double dispatch: CalculateOn(this) lets the calculator pick its overload for
        /// MaterialModel.
        /// </summary>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.CalculateOn(this);
        }

        /// <summary>
        /// Puts five rules under one OrCondition on this item: a NonNumeric check on the name and
        /// ZeroNumeric checks on tensile strength, Young's modulus, yield strength and material
        /// factor.
        /// </summary>
        private void AddValidationRules()
        {
            ValidationRulesGroup.OrCondition(this,
                          new CsrsValidationRule(ValidateLogic.NonNumeric, m_materialName),
                          new CsrsValidationRule(ValidateLogic.ZeroNumeric, m_tensileStrength),
                          new CsrsValidationRule(ValidateLogic.ZeroNumeric, m_youngsModulus),
                          new CsrsValidationRule(ValidateLogic.ZeroNumeric, m_yieldStrength),
                          new CsrsValidationRule(ValidateLogic.ZeroNumeric, m_materialFactor)
                          );
        }

        /// <summary>
        /// Library check runs on every key, then the base validation applies the rules to the
        /// same key.
        /// </summary>
        protected override bool ValidateObject(string key, Common.Validation.CsrsValidationError ErrorInfo)
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            
            #region Temporary Material Name  info
            // The validator is created and registered with this item on every call, because the
            // local starts out null each time.
            ResourcesValidator validator = null;
            if(validator == null)
            {
                validator = new ResourcesValidator();
                this.RegisterValidator(validator);
            }
            // The validator receives the key and this model packed into an object array and
            // returns a string; a null or empty result means no library error is built.
            object[] data = { key, this };
            var materialName = validator.Validate(data);             
            
            if (!(string.IsNullOrEmpty(materialName)))
            {
                // An error is built only when the returned string differs from "N0000", compared
                // case-insensitively, and the material type is LibraryResource.
                if (string.Compare(materialName, "N0000", true) != 0 && this.m_materialType.Value == ResourceType.LibraryResource)
                {
                    // Only these five input keys get an error, whose text is the attribute
                    // followed by " :", plus the returned string, source "ProjectLibrary", type
                    // Error and category DataEntry. Other keys, such as Density, leave ErrorInfo
                    // as passed in.
                    if (key == "MaterialName")
                    {
                        ErrorInfo = new Common.Validation.CsrsValidationError(key, this.m_materialName + " :", materialName, "ProjectLibrary", false, Common.CommonEntities.Enumeration.EnumErrorType.Error, Common.CommonEntities.Enumeration.EnumErrorCategory.DataEntry);
                    }
                    if (key == "YieldStrength")
                    {
                        ErrorInfo = new Common.Validation.CsrsValidationError(key, this.m_yieldStrength + " :", materialName, "ProjectLibrary", false, Common.CommonEntities.Enumeration.EnumErrorType.Error, Common.CommonEntities.Enumeration.EnumErrorCategory.DataEntry);
                    }
                    if (key == "TensileStrength")
                    {
                        ErrorInfo = new Common.Validation.CsrsValidationError(key, this.m_tensileStrength + " :", materialName, "ProjectLibrary", false, Common.CommonEntities.Enumeration.EnumErrorType.Error, Common.CommonEntities.Enumeration.EnumErrorCategory.DataEntry);
                    }
                    if (key == "MaterialFactor")
                    {
                        ErrorInfo = new Common.Validation.CsrsValidationError(key, this.m_materialFactor + " :", materialName, "ProjectLibrary", false, Common.CommonEntities.Enumeration.EnumErrorType.Error, Common.CommonEntities.Enumeration.EnumErrorCategory.DataEntry);
                    }
                    if (key == "YoungsModulus")
                    {
                        ErrorInfo = new Common.Validation.CsrsValidationError(key, this.m_youngsModulus + " :", materialName, "ProjectLibrary", false, Common.CommonEntities.Enumeration.EnumErrorType.Error, Common.CommonEntities.Enumeration.EnumErrorCategory.DataEntry);
                    }
                }                
            }

            #endregion

            // The base validation receives ErrorInfo, replaced by the new error object when one of
            // the five keys matched.
            return base.ValidateObject(key, ErrorInfo);
        }
        

        /// <summary>
        /// Both Yield and ReH() read YieldStrength, not the separate Reh attribute.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double Yield => YieldStrength.Value;
        public double ReH() => YieldStrength.Value;
    }
}
