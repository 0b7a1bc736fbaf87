/*
 * Pairs a zone name with a material inside a section. Zone and MaterialID are registered data
 * attributes, while Material is a plain reference whose setter raises a change notice. Validation
 * looks up a message for each key and turns it into an error tagged with the parent section's id
 * and name. zoneLocation and Span wrap the zone text and the current material in a ZoneRef.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    public class MaterialZone : BaseItem
    {
        public MaterialZone()
        {
            m_zone = RegisterNewProperty<string>("Zone", ValidateData, "", false);
            m_materialID = RegisterNewProperty<int>("MaterialID", ValidateData, "", false);
            m_materialModel = null;
        }

        #region Properties
        private DataAttribute<string> m_zone = null;
        public DataAttribute<string> Zone
        {
            get { return m_zone; }
            set
            {
                m_zone = value;
            }
        }
        
        private MaterialModel m_materialModel = null;
        public MaterialModel Material
        {
            get
            {
                return m_materialModel;
            }
            set
            {
                m_materialModel = value;
                NotifyPropertyChanged("Material");
            }
        }

        private DataAttribute<int> m_materialID = null;
        public DataAttribute<int> MaterialID
        {
            get { return m_materialID; }
            set
            {
                m_materialID = value;
            }
        }
        
        public override string UniqueID
        {
            get
            {
                // Joins the Zone attribute's string form with the hash code of the MaterialID
                // attribute object, not its integer value.
                return Zone + "" + MaterialID.GetHashCode();
            }
        }
        #endregion



        protected override bool ValidateObject(string key, Common.Validation.CsrsValidationError ErrorInfo)
        {
            Validator = Validator ?? Parent?.Validator;
            string zoneMat = Validator.GetErrorMessage(key, this);
            // The looked-up text is either "code" or "code,field". A second part, when present,
            // replaces key as the reported field, so "E1,MaterialID" reports E1 on MaterialID,
            // while "E1" reports E1 on key.
            string errorMessageLookupValue = String.IsNullOrEmpty(zoneMat) ? zoneMat : zoneMat.Split(',')[0];
            string refField = zoneMat.Split(',').Count() == 2 ? zoneMat.Split(',')[1] : key;
            string changedFieldName = string.Empty;



            // An empty code, or N0000 in any letter case, builds no error here. Otherwise Parent
            // must be a SectionModel: its id gives the changed-field value "<SectionID>,0" and its
            // name goes into the error's title.
            if (!string.IsNullOrEmpty(errorMessageLookupValue) && string.Compare(errorMessageLookupValue, "N0000", true) != 0)
            {
                changedFieldName = ((this.Parent as SectionModel).SectionID.Value + "" + ",0");
                ErrorInfo = new Common.Validation.CsrsValidationError(
                    refField, "", errorMessageLookupValue, this.GetType().Name, "Longitudinal Modeling - " + (this.Parent as SectionModel).SectionName.Value, false,
                    Common.CommonEntities.Enumeration.EnumErrorType.VALIDATION, Common.CommonEntities.Enumeration.EnumErrorCategory.VALIDATION, null,
                    changedFieldName, null);
            }

            return base.ValidateObject(refField, ErrorInfo);
        }

        /// <summary>
        /// Add an dependent validation
        /// </summary>
        protected override void AddDependentValidations()
        {

            AddGroupOfDependents(new string[] { "MaterialID" });

        }

        // The zone's location ("Bottom", "Deck") and material as the ultimate strength reads them.
        public ZoneRef zoneLocation() => new ZoneRef(Zone.Value, Material);
        public ZoneRef Span() => new ZoneRef(Zone.Value, Material);

        public class ZoneRef
        {
            readonly string m_zone;
            readonly MaterialModel m_material;
            /// <summary>
            /// The ZoneRef keeps the material held at creation, so a later change to Material does
            /// not reach it. startPoint and material return the same instance, so a chain such as
            /// zoneLocation().material().as_MatedFromSrc() still ends at that material.
            /// </summary>
            public ZoneRef(string zone, MaterialModel material) { m_zone = zone; m_material = material; }
            public string zoneLocation() => m_zone;
            public ZoneRef startPoint() => this;
            public ZoneRef material() => this;
            public MaterialModel as_MatedFromSrc() => m_material;
        }
    }


}
