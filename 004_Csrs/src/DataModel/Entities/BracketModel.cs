/*
 * Holds the dimensions of one bracket resource as registered data attributes: an enum resource
 * type and profile type, an integer ID, a description, and nullable millimetre values for heights,
 * toe heights, radii and plate and flange sizes. The constructor registers every attribute through
 * the base item, then groups the shape dimensions as dependents. Validation goes through
 * ValidateObject, which runs a ResourcesValidator on the key and this object, then hands the final
 * answer to the base class.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModelEntities.Model.Resources.Validation;
using Csrs.Interfaces;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Rule is listed as a known type so that data-contract serialization can handle Rule instances
    /// reached from this object.
    /// </summary>
    [Serializable]
    [KnownType(typeof(Csrs.Common.ValidationRules.Rule))]
    public class BracketModel : BaseItem
    {
        #region Properties
       
        /// <summary>
        /// Each backing field stays null until the constructor assigns it from the registration
        /// call; the setters replace the registered attribute object itself, not its value.
        /// </summary>
        private DataAttribute<ResourceType> m_resourceType;

        public DataAttribute<ResourceType> ResourceType
        {
            get { return m_resourceType; }
            set { m_resourceType = value; }
        }

        private DataAttribute<BracketProfileType> m_bracketType;

        public DataAttribute<BracketProfileType> BracketType
        {
            get { return m_bracketType; }
            set { m_bracketType = value; }
        }
        private DataAttribute<int> m_bracketID;

        public DataAttribute<int> BracketID
        {
            get { return m_bracketID; }
            set { m_bracketID = value; }
        }

        private DataAttribute<string> m_description;

        public DataAttribute<string> Description
        {
            get { return m_description; }
            set { m_description = value; }
        }


        /// <summary>
        /// D1 to D6 are nullable doubles, so a height may be left without a value; all six are
        /// registered as millimetre values shown as "Bracket Height".
        /// </summary>
        private NDataAttribute<double> m_d1;

        public NDataAttribute<double> D1
        {
            get { return m_d1; }
            set { m_d1 = value; }
        }

        private NDataAttribute<double> m_d2;

        public NDataAttribute<double> D2
        {
            get { return m_d2; }
            set { m_d2 = value; }
        }

        private NDataAttribute<double> m_d3;

        public NDataAttribute<double> D3
        {
            get { return m_d3; }
            set { m_d3 = value; }
        }
        private NDataAttribute<double> m_d4;

        public NDataAttribute<double> D4
        {
            get { return m_d4; }
            set { m_d4 = value; }
        }
        private NDataAttribute<double> m_d5;

        public NDataAttribute<double> D5
        {
            get { return m_d5; }
            set { m_d5 = value; }
        }
        private NDataAttribute<double> m_d6;

        public NDataAttribute<double> D6
        {
            get { return m_d6; }
            set { m_d6 = value; }
        }


        /// <summary>
        /// The two toe heights, like D1 to D6 and the radii, belong to the dependent group set up
        /// in AddValidations.
        /// </summary>
        private NDataAttribute<double> m_toeHeightF1;

        public NDataAttribute<double> ToeHeightF1
        {
            get { return m_toeHeightF1; }
            set { m_toeHeightF1 = value; }
        }

        private NDataAttribute<double> m_toeHeightF2;

        public NDataAttribute<double> ToeHeightF2
        {
            get { return m_toeHeightF2; }
            set { m_toeHeightF2 = value; }
        }

        /// <summary>
        /// R1, R2 and R are the three radii; R is registered under the plain key "R", which is also
        /// the string listed in the dependent group.
        /// </summary>
        private NDataAttribute<double> m_r1;

        public NDataAttribute<double> R1
        {
            get { return m_r1; }
            set { m_r1 = value; }
        }
        private NDataAttribute<double> m_r2;

        public NDataAttribute<double> R2
        {
            get { return m_r2; }
            set { m_r2 = value; }
        }
        private NDataAttribute<double> m_r;

        public NDataAttribute<double> R
        {
            get { return m_r; }
            set { m_r = value; }
        }
        // Plate and flange values of the bracket the resource view draws (ResourceViewport.SetBracketData).
        public NDataAttribute<double> WebHeight { get; set; }
        public NDataAttribute<double> TopFlangeLength { get; set; }
        public NDataAttribute<double> BottomFlangeLength { get; set; }
        public NDataAttribute<double> TopPlateGrade { get; set; }
        public NDataAttribute<double> TopPlateLength { get; set; }
        public NDataAttribute<double> BottomPlateLength { get; set; }
        public NDataAttribute<double> TopPlateThickness { get; set; }
        public NDataAttribute<double> BottomPlateThickness { get; set; }
        public NDataAttribute<double> TopFlangeTaper { get; set; }
        public NDataAttribute<double> BottomFlangeTaper { get; set; }
        public NDataAttribute<double> BracketThickness { get; set; }
        /// <summary>
        /// Returns the same attribute object as BracketType, so a value set through either name is
        /// seen through the other, and replacing BracketType also changes what this returns.
        /// </summary>
        public DataAttribute<BracketProfileType> BracketProfile => BracketType;
        #endregion

        /// <summary>
        /// Registration happens in the constructor body, after the base constructor, so every
        /// attribute property is non-null once construction finishes unless a caller later sets it
        /// to null.
        /// </summary>
        public BracketModel()
            : base()
        {


            // The first argument is the key the attribute is registered and validated under, and
            // it matches the property name; the third is the display text. ResourceType and
            // BracketID pass false for the boolean, unlike the other attributes here.
            m_resourceType = RegisterNewProperty<ResourceType>("ResourceType", ValidateData, "ResourceType", false, null, EnumInputType.UserInput);

            m_bracketType = RegisterNewProperty<BracketProfileType>("BracketType", ValidateData, "Bracket Profile Type", true, null, EnumInputType.UserInput);
            m_bracketID = RegisterNewProperty<int>("BracketID", ValidateData, "BracketID", false, null, EnumInputType.UserInput);
            m_description = RegisterNewProperty<string>("Description", ValidateData, "Description", true, null, EnumInputType.UserInput);
            m_d1 = RegisterNewNullProperty<double>("D1", ValidateData, "Bracket Height, D1", true, "mm", EnumInputType.UserInput);
            m_d2 = RegisterNewNullProperty<double>("D2", ValidateData, "Bracket Height, D2", true, "mm", EnumInputType.UserInput);
            m_d3 = RegisterNewNullProperty<double>("D3", ValidateData, "Bracket Height, D3", true, "mm", EnumInputType.UserInput);
            m_d4 = RegisterNewNullProperty<double>("D4", ValidateData, "Bracket Height, D4", true, "mm", EnumInputType.UserInput);
            m_d5 = RegisterNewNullProperty<double>("D5", ValidateData, "Bracket Height, D5", true, "mm", EnumInputType.UserInput);
            m_d6 = RegisterNewNullProperty<double>("D6", ValidateData, "Bracket Height, D6", true, "mm", EnumInputType.UserInput);
            m_toeHeightF1 = RegisterNewNullProperty<double>("ToeHeightF1", ValidateData, "Toe Height, F1", true, "mm", EnumInputType.UserInput);
            m_toeHeightF2 = RegisterNewNullProperty<double>("ToeHeightF2", ValidateData, "Toe Height, F2", true, "mm", EnumInputType.UserInput);
            m_r1 = RegisterNewNullProperty<double>("R1", ValidateData, "Bracket Radius, R1", true, "mm", EnumInputType.UserInput);
            m_r2 = RegisterNewNullProperty<double>("R2", ValidateData, "Bracket Radius, R2", true, "mm", EnumInputType.UserInput);
            m_r = RegisterNewNullProperty<double>("R", ValidateData, "Bracket Radius, R", true, "mm", EnumInputType.UserInput);
            // The plate and flange attributes are created here and assigned through their
            // auto-property setters; none of them is part of the dependent group.
            WebHeight = RegisterNewNullProperty<double>("WebHeight", ValidateData, "Bracket web height", true, "mm", EnumInputType.UserInput);
            TopFlangeLength = RegisterNewNullProperty<double>("TopFlangeLength", ValidateData, "Top flange length", true, "mm", EnumInputType.UserInput);
            BottomFlangeLength = RegisterNewNullProperty<double>("BottomFlangeLength", ValidateData, "Bottom flange length", true, "mm", EnumInputType.UserInput);
            TopPlateGrade = RegisterNewNullProperty<double>("TopPlateGrade", ValidateData, "Top plate type", true, "mm", EnumInputType.UserInput);
            TopPlateLength = RegisterNewNullProperty<double>("TopPlateLength", ValidateData, "Top plate length", true, "mm", EnumInputType.UserInput);
            BottomPlateLength = RegisterNewNullProperty<double>("BottomPlateLength", ValidateData, "Bottom plate length", true, "mm", EnumInputType.UserInput);
            TopPlateThickness = RegisterNewNullProperty<double>("TopPlateThickness", ValidateData, "Top plate thickness", true, "mm", EnumInputType.UserInput);
            BottomPlateThickness = RegisterNewNullProperty<double>("BottomPlateThickness", ValidateData, "Bottom plate thickness", true, "mm", EnumInputType.UserInput);
            TopFlangeTaper = RegisterNewNullProperty<double>("TopFlangeTaper", ValidateData, "Top flange taper", true, "mm", EnumInputType.UserInput);
            BottomFlangeTaper = RegisterNewNullProperty<double>("BottomFlangeTaper", ValidateData, "Bottom flange taper", true, "mm", EnumInputType.UserInput);
            BracketThickness = RegisterNewNullProperty<double>("BracketThickness", ValidateData, "Bracket thickness", true, "mm", EnumInputType.UserInput);
            // Called last because the dependent group refers to attributes by the keys registered
            // above.
            AddValidations();
        }
        private void AddValidations()
        {
            // Eleven keys are grouped: both toe heights, D1 to D6 and the three radii. The group
            // is built from key strings rather than attribute objects, so renaming a registration
            // key needs the same change here.
            AddGroupOfDependents(new List<string> { "ToeHeightF1", "ToeHeightF2", "D1", "D2", "R1", "R2", "D3", "D4", "D5", "R", "D6" }.ToArray());
            
        }

        /// <summary>
        /// key names the attribute being checked; ErrorInfo is handed on unchanged to the base
        /// validation.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            ResourcesValidator validator = null;
            if (validator == null)
            {
                // A new validator is made on each call and stored in the inherited Validator
                // property before use.
                validator = new ResourcesValidator();
                Validator = validator;
            }
            // The validator receives its input as an object array holding the key first and this
            // model second.
            var arrys = new object[] { key, this };
            // The returned result is not used; only the base validation decides the return value.
            var invalidData = validator.Validate(arrys);
            return base.ValidateObject(key, ErrorInfo);                        
        }
    }
}
