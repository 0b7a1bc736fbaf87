/*
 * Models one column cross-section as a set of registered, nullable dimension attributes, and which
 * of them are required depends on the section type. The constructor registers a name, the type and
 * eleven double dimensions through the base item. It then runs a first validation and only after
 * that sets the type to Section1. ValidateObject overrides the base item's hook and reports any
 * required dimension that is unset or not positive. Computed properties are attached through
 * SectionProp, which makes this section their parent and links them back to it. Many JSON-ignored
 * aliases expose the section, its dimensions and its computed properties under other names.
 */
using System;
using System.IO.IsolatedStorage;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Text;

using Csrs.Common.Base;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;
using Csrs.Interfaces;
using Csrs.Common.CommonEntities.Enumeration;
using Newtonsoft.Json;
using Csrs.Common.CommonEntities.Enumeration.ColumnBuckling;
using System.Resources;
using Newtonsoft.Json.Linq;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// With IsReference set, Json.NET writes a section once with an id and writes later occurrences
    /// as references, so columns that share one section instance get one shared instance back on
    /// load.
    /// </summary>
    [Serializable]
    [JsonObject(IsReference = true)]
    public class ColumnSectionDefinition : BaseItem
    {
        /// <summary>
        /// These lists are public, mutable and static, so every section and every validation run
        /// share them. The dimension names must match the keys that RegisterProperties gives the
        /// attributes. Section1 needs eight dimensions.
        /// </summary>
        public static List<ColumnSectionDimensions> Section1_Dimensions = new List<ColumnSectionDimensions>() 
        {
            ColumnSectionDimensions.Dwt,ColumnSectionDimensions.Bf1,ColumnSectionDimensions.Bf2 ,ColumnSectionDimensions.Bf3,
            ColumnSectionDimensions.Tf1,ColumnSectionDimensions.Tf2,ColumnSectionDimensions.Tf3,ColumnSectionDimensions.Tw
            
        };
        /// <summary>
        /// Section2_Dimensions and Section4_Dimensions hold the same four dimensions;
        /// Section3_Dimensions differs only in having Bfu where they have Bf.
        /// </summary>
        public static List<ColumnSectionDimensions> Section2_Dimensions = new List<ColumnSectionDimensions>()
        {
            ColumnSectionDimensions.Dwt,ColumnSectionDimensions.Bf,ColumnSectionDimensions.Tf,ColumnSectionDimensions.Tw
        };
        public static List<ColumnSectionDimensions> Section3_Dimensions = new List<ColumnSectionDimensions>()
        {
            ColumnSectionDimensions.Dwt,ColumnSectionDimensions.Bfu,ColumnSectionDimensions.Tf,ColumnSectionDimensions.Tw
        };
        public static List<ColumnSectionDimensions> Section4_Dimensions = new List<ColumnSectionDimensions>()
        {
            ColumnSectionDimensions.Dwt,ColumnSectionDimensions.Bf,ColumnSectionDimensions.Tf,ColumnSectionDimensions.Tw
        };

        /// <summary>
        /// This is null until the SectionProp setter runs, because nothing in the constructor
        /// assigns it.
        /// </summary>
        private ColumnSectionProperties m_SectionProp = null;
        private NDataAttribute<ColumnSectionType> m_SectionType = null;
        /// <summary>
        /// Initializes a new instance of the <see cref="ColumnSectionDefinition"/> class.
        /// </summary>
        public ColumnSectionDefinition()
        {
            // Registration must come first: SectionType is null until RegisterProperties assigns
            // it, so setting its Value any earlier would throw.
            RegisterProperties();
            SectionType.Value = ColumnSectionType.Section1;
        }
        /// <summary>
        /// Gets or sets the unique identifier.
        /// </summary>
        /// <value>The unique identifier.</value>
        public DataAttribute<string> Name { get; set; }
        /// <summary>
        /// Gets or sets the section type.
        /// </summary>
        /// <value>The section type.</value>
        public NDataAttribute<ColumnSectionType> SectionType
        {
            get
            {
                return m_SectionType;
            }
            set
            {
                m_SectionType = value;
            }
        }
        public NDataAttribute<double> Dwt { get; set; }

        public NDataAttribute<double> Tw { get; set; }

        public NDataAttribute<double> Bf { get; set; }

        public NDataAttribute<double> Bfu { get; set; }

        public NDataAttribute<double> Bf1 { get; set; }

        public NDataAttribute<double> Bf2 { get; set; }

        public NDataAttribute<double> Bf3 { get; set; }

        public NDataAttribute<double> Tf { get; set; }

        public NDataAttribute<double> Tf1 { get; set; }

        public NDataAttribute<double> Tf2 { get; set; }

        public NDataAttribute<double> Tf3 { get; set; }

        public ColumnSectionProperties SectionProp
        {
            get
            {
                return m_SectionProp;
            }
            set
            {
                // The field is set before SetParent and before the back-link, so a null value
                // cannot complete: the back-link dereferences it after the field already holds
                // null.
                m_SectionProp = value;
                SetParent(value);
                m_SectionProp.Section = this;
            }
        }

        private void RegisterProperties()
        {
            // Labels are looked up in this resource under the same enum names that key the
            // attributes, so renaming a ColumnSectionDimensions member changes both the attribute
            // key and the label it needs.
            string resourcePath = "Csrs.Resources.ColumnBucklingLabels";

            // Name's label is a fixed string, not a resource lookup.
            Name = RegisterNewProperty<string>("Name", ValidateData, "Section Name", false, null, EnumInputType.Textbox);


            SectionType = RegisterNewNullProperty<ColumnSectionType>("SectionType", ValidateData, Csrs.Common.CsrsFrameworkHelper.GetResourceText("SectionType", resourcePath), false, null, EnumInputType.Textbox);
            Dwt = RegisterNewNullProperty<double>(ColumnSectionDimensions.Dwt.ToString(), ValidateData, Csrs.Common.CsrsFrameworkHelper.GetResourceText(ColumnSectionDimensions.Dwt.ToString(), resourcePath), false, null, EnumInputType.Textbox);
            Tw = RegisterNewNullProperty<double>(ColumnSectionDimensions.Tw.ToString(), ValidateData, Csrs.Common.CsrsFrameworkHelper.GetResourceText(ColumnSectionDimensions.Tw.ToString(), resourcePath), false, null, EnumInputType.Textbox);
            Bf = RegisterNewNullProperty<double>(ColumnSectionDimensions.Bf.ToString(), ValidateData, Csrs.Common.CsrsFrameworkHelper.GetResourceText(ColumnSectionDimensions.Bf.ToString(), resourcePath), false, null, EnumInputType.Textbox);
            Bfu = RegisterNewNullProperty<double>(ColumnSectionDimensions.Bfu.ToString(), ValidateData, Csrs.Common.CsrsFrameworkHelper.GetResourceText(ColumnSectionDimensions.Bfu.ToString(), resourcePath), false, null, EnumInputType.Textbox);
            Bf1 = RegisterNewNullProperty<double>(ColumnSectionDimensions.Bf1.ToString(), ValidateData, Csrs.Common.CsrsFrameworkHelper.GetResourceText(ColumnSectionDimensions.Bf1.ToString(), resourcePath), false, null, EnumInputType.Textbox);
            Bf2 = RegisterNewNullProperty<double>(ColumnSectionDimensions.Bf2.ToString(), ValidateData, Csrs.Common.CsrsFrameworkHelper.GetResourceText(ColumnSectionDimensions.Bf2.ToString(), resourcePath), false, null, EnumInputType.Textbox);
            Bf3 = RegisterNewNullProperty<double>(ColumnSectionDimensions.Bf3.ToString(), ValidateData, Csrs.Common.CsrsFrameworkHelper.GetResourceText(ColumnSectionDimensions.Bf3.ToString(), resourcePath), false, null, EnumInputType.Textbox);
            Tf = RegisterNewNullProperty<double>(ColumnSectionDimensions.Tf.ToString(), ValidateData, Csrs.Common.CsrsFrameworkHelper.GetResourceText(ColumnSectionDimensions.Tf.ToString(), resourcePath), false, null, EnumInputType.Textbox);
            Tf1 = RegisterNewNullProperty<double>(ColumnSectionDimensions.Tf1.ToString(), ValidateData, Csrs.Common.CsrsFrameworkHelper.GetResourceText(ColumnSectionDimensions.Tf1.ToString(), resourcePath), false, null, EnumInputType.Textbox);
            Tf2 = RegisterNewNullProperty<double>(ColumnSectionDimensions.Tf2.ToString(), ValidateData, Csrs.Common.CsrsFrameworkHelper.GetResourceText(ColumnSectionDimensions.Tf2.ToString(), resourcePath), false, null, EnumInputType.Textbox);
            Tf3 = RegisterNewNullProperty<double>(ColumnSectionDimensions.Tf3.ToString(), ValidateData, Csrs.Common.CsrsFrameworkHelper.GetResourceText(ColumnSectionDimensions.Tf3.ToString(), resourcePath), false, null, EnumInputType.Textbox);
            // This first validation runs while SectionType still holds whatever its registration
            // left, before the constructor sets Section1.
            ValidateData();
        }
        /// <summary>
        /// Gets a unique key to recognize the instance of the model.
        /// </summary>
        /// <returns></returns>
        [JsonIgnoreAttribute]
        public override string UniqueID
        {
            get
            {
                // The key is worked out from Name on each read and is not stored, so it follows
                // whatever Name.ToString returns at that moment.
                return Name.ToString();
            }
        }
        /// <summary>
        /// Adds the section dimension keys to validate.
        /// </summary>
        // The column buckling screen reads the section under these names: its type (as its cross
        // section's), its computed properties, whether they are computed, and the column using it.
        [JsonIgnore]
        public ColumnSectionDefinition CrossSection => this;
        [JsonIgnore]
        public ColumnSectionDefinition Shape => this;
        [JsonIgnore]
        public ColumnSectionDefinition SectionResult => this;
        [JsonIgnore]
        public ColumnSectionType? Type { get => SectionType.Nvalue; set => SectionType.Nvalue = value; }
        [JsonIgnore]
        public string SectionName => Name.Value;
        /// <summary>
        /// This is the only one of these flags that gets serialized; IsDefined is its JSON-ignored
        /// alias.
        /// </summary>
        public bool IsCalculated { get; set; }
        [JsonIgnore]
        public bool? IsDefined { get => IsCalculated; set => IsCalculated = value == true; }
        [JsonIgnore]
        public ColumnSectionProperties SectionProperties => SectionProp;
        [JsonIgnore]
        public ColumnSectionProperties SProp { get => SectionProp; set => SectionProp = value; }
        [JsonIgnore]
        public ColumnSectionProperties SectionCount => SectionProp;
        /// <summary>
        /// Length and Thickness return the Dwt and Tw attribute objects themselves, so writing
        /// through them changes those dimensions.
        /// </summary>
        [JsonIgnore]
        public NDataAttribute<double> Length => Dwt;
        [JsonIgnore]
        public NDataAttribute<double> Thickness => Tw;
        /// <summary>
        /// These aliases read through SectionProp, so they throw NullReferenceException while no
        /// properties are attached; Area maps to Apill.
        /// </summary>
        [JsonIgnore]
        public NDataAttribute<double> Area => SectionProp.Apill;
        [JsonIgnore]
        public NDataAttribute<double> MomentOfInertiaY => SectionProp.MomentOfInertiaY;
        [JsonIgnore]
        public NDataAttribute<double> MomentOfInertiaZ => SectionProp.MomentOfInertiaZ;
        [JsonIgnore]
        public NDataAttribute<double> RadiusOfGyrationY => SectionProp.RadiusOfGyrationY;
        [JsonIgnore]
        public NDataAttribute<double> RadiusOfGyrationZ => SectionProp.RadiusOfGyrationZ;
        [JsonIgnore]
        public NDataAttribute<double> ZshearToCenterline => SectionProp.ShearCentreZ;
        /// <summary>The column using the section (none when no column does).</summary>
        [JsonIgnore]
        public new ColumnDefinition Parent
        {
            get
            {
                ColumnBucklingModel model = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ColumnBucklingModel;
                return model.ColumnBucklingData.SelectMany(d => d.Columns).FirstOrDefault(c => c.Section == this);
            }
        }
        /// <summary>The dimensions the section's type needs (as its validation checks them).</summary>
        [JsonIgnore]
        public List<ColumnSectionDimensions> RequiredDimensions
        {
            get
            {
                // Section4 and Section5 share Section4_Dimensions. A matched type returns the
                // shared static list itself, so a caller that changes it changes it for every
                // section; a null or other type gets a fresh empty list each time.
                switch (SectionType.Nvalue)
                {
                    case ColumnSectionType.Section1: return Section1_Dimensions;
                    case ColumnSectionType.Section2: return Section2_Dimensions;
                    case ColumnSectionType.Section3: return Section3_Dimensions;
                    case ColumnSectionType.Section4:
                    case ColumnSectionType.Section5: return Section4_Dimensions;
                    default: return new List<ColumnSectionDimensions>();
                }
            }
        }
        [JsonIgnore]
        public bool IsDeleted { get; private set; }
        /// <summary>
        /// Marking is one-way: the setter is private and nothing here sets it back to false.
        /// </summary>
        public void MarkDeleted() => IsDeleted = true;
        public void ClearErrors() => ClearValidationErrors();
        /// <summary>The section's attributes (the undo of a change finds one by its name).</summary>
        [JsonIgnore]
        public new IEnumerable<IDataAttribute> Attributes => base.Attributes.Values;

        private void AddValidationRules()
        {
            var dimensions = Section1_Dimensions.Union(Section2_Dimensions).Union(Section3_Dimensions).Distinct();
            RegisterValidatableList(dimensions.Select(enu => enu.ToString()).ToArray());
        }
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The dimension check runs first and may replace ErrorInfo, so base validation
            // receives the new error instead of the one passed in.
            ValidateProperty(ref key, GetItem(key), ref ErrorInfo);
            return base.ValidateObject(key, ErrorInfo);
        }
        /// <summary>
        /// Both key and ErrorInfo are passed by reference, but only ErrorInfo is ever replaced.
        /// When the key is not a required dimension, or its value is set and positive, ErrorInfo
        /// comes back unchanged.
        /// </summary>
        private void ValidateProperty(ref string key, IDataAttribute prop, ref CsrsValidationError ErrorInfo)
        {
            List<ColumnSectionDimensions> dimensions = new List<ColumnSectionDimensions>();
            // With no section type set, no dimension is checked.
            switch (SectionType.Nvalue)
            {
                case ColumnSectionType.Section1:
                    dimensions = Section1_Dimensions; break;
                case ColumnSectionType.Section2:
                    dimensions = Section2_Dimensions; break;
                case ColumnSectionType.Section3:
                    dimensions = Section3_Dimensions; break;
                case ColumnSectionType.Section5:
                    dimensions = Section4_Dimensions; break;
            }
            // Keys are compared as enum names. For example, with Section2 the key "Bf" is checked
            // but "Bf1" is not, so an empty Bf1 raises no error.
            if (dimensions.Select(d => d.ToString()).Contains(key))
            {
                // A missing value and a non-positive one are treated alike: Bf = 0 or Bf = -5
                // fails, while Bf = 0.1 passes. The value is cast straight to double.
                if (!prop.HasValue || (double)prop.Value <= 0)
                {
                    // The message joins the dimension-name prefix, the attribute's Name, the text
                    // under GLC0006, and the section-name text formatted with this section's Name.
                    string strProperty = Csrs.Common.CsrsFrameworkHelper.GetResourceText("DimensionNameStag", "Csrs.Resources.ColumnBucklingLabels") + prop.Name + Csrs.Common.CsrsFrameworkHelper.GetErrorMessage("GLC0006") + string.Format(Csrs.Common.CsrsFrameworkHelper.GetResourceText("SectionNameStag", "Csrs.Resources.ColumnBucklingLabels"), Name);
                    // The error is filed under the ColumnBucklingModel model and the DataError
                    // category, keyed by the attribute's PropName.
                    ErrorInfo = new CsrsValidationError(prop.PropName, "", strProperty, "ColumnBucklingModel", false, EnumErrorType.Error, EnumErrorCategory.DataError, "", "");
                }
            }
        }
    }
}
