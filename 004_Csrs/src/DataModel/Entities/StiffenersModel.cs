/*
 * Holds the dimensions and settings of one stiffener profile as named data attributes that the
 * BaseItem base class registers and initializes. The constructor registers each attribute with a
 * key, the shared ValidateData callback, a display label and, for lengths and angles, a unit of mm
 * or deg. It then runs two default-value passes and an attribute pass. Each property hands out the
 * attribute object itself, so callers read and write values through it, and assigning a property
 * swaps the whole object. Validation of a key goes through ValidateObject, which runs the
 * resources validator on this model before the base check.
 */
using System;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.CommonEntities;
namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// This class holds the stiffener specific data
    /// Holds both custom as well as library stiffener data
    /// </summary>
    [Serializable]
    public partial class StiffenersModel : BaseItem
    {
        /// <summary>
        /// Plain flag, not a registered attribute, so neither ValidateData nor the default passes
        /// in the constructor touch it; it starts false.
        /// </summary>
        private bool m_IsUsedInMultistiffener = false;
        /// <summary>
        /// Each attribute declared from here to m_stiffWebDirection is created in the constructor:
        /// the NDataAttribute ones through RegisterNewNullProperty and the DataAttribute ones
        /// through RegisterNewProperty.
        /// </summary>
        private NDataAttribute<double> m_theta;
        private DataAttribute<int> m_stiffProfID;
        private DataAttribute<ResourceType> m_resourceType;
        private DataAttribute<StiffenerProfileType> m_profileType;
        private DataAttribute<EnumCountry> m_country;
        private DataAttribute<string> m_countryID;
        private DataAttribute<string> m_description;
        private NDataAttribute<double> m_r1;
        private NDataAttribute<double> m_r2;
        private NDataAttribute<double> m_r3;
        private NDataAttribute<double> m_tw;
        private NDataAttribute<double> m_dw;
        private NDataAttribute<double> m_tf;
        private NDataAttribute<double> m_bf;
        private DataAttribute<double> m_c;
        private NDataAttribute<double> m_alpha;
        private DataAttribute<double> m_beta;
        private DataAttribute<double> m_s;
        private DataAttribute<double> m_h;
        private DataAttribute<double> m_tuw;
        private DataAttribute<double> m_tlw;
        private NDataAttribute<double> m_b1f;
        private DataAttribute<string> m_type;
        /// <summary>
        /// Registered under its own key "Unit" with mm, separate from C, which the summary on C
        /// says can also stand for the unit.
        /// </summary>
        private DataAttribute<double> m_unit;
        private DataAttribute<double> m_tlb;

        private DataAttribute<OrientationType> m_stiffOrientation;
        private DataAttribute<bool> m_stiffWebDirection;
        private DataAttribute<bool> m_stiffFlangeDirection;

        /// <summary>
        /// Public field that callers can use directly or through IsUsedInModeling; both reach the
        /// same storage, and it is not a registered attribute.
        /// </summary>
        public bool m_isUsedInModeling = false;

        /// <summary>
        /// Stiffener shear center input coordinates
        /// </summary>
        private DataAttribute<double?> m_yShearCenter;
        /// <summary>
        /// Unlike the dimension attributes, this field and m_zShearCenter get no registration call
        /// in the constructor, so they hold null until a caller assigns an attribute through the
        /// setter.
        /// </summary>
        public DataAttribute<double?> YShearCenter
        {
            get
            {
                return this.m_yShearCenter;
            }
            set
            {
                this.m_yShearCenter = value;
            }
        }

        /// <summary>
        /// Stiffener shear center input coordinates
        /// </summary>
        private DataAttribute<double?> m_zShearCenter;
        /// <summary>
        /// Same storage rules as YShearCenter: the getter returns null on a new model until an
        /// attribute has been assigned.
        /// </summary>
        public DataAttribute<double?> ZShearCenter
        {
            get
            {
                return this.m_zShearCenter;
            }
            set
            {
                this.m_zShearCenter = value;
            }
        }
        //Attachment point coordinates
        private NDataAttribute<double> m_attachmentPointX;
        private NDataAttribute<double> m_attachmentPointY;

        //This property is used in multistiffener stiffener count column
        //indicates how many web stiffeners are added in a preset
        public int m_WebStiffenerCount = 0;


        /// <summary>
        /// Reads and writes the plain flag; setting it raises no change notification.
        /// </summary>
        public bool IsUsedInMultistiffener
        {
            get { return this.m_IsUsedInMultistiffener; }
            set { this.m_IsUsedInMultistiffener = value; }
        }
        /// <summary>
        /// Like the other attribute properties, the getter returns the attribute object registered
        /// in the constructor and the setter replaces that object rather than the value inside it.
        /// </summary>
        public NDataAttribute<double> Theta
        {
            get
            {
                return this.m_theta;
            }
            set
            {
                this.m_theta = value;
            }
        }
        /// <summary>
        /// Wraps the public m_WebStiffenerCount field, so a value written to either the field or
        /// the property is seen by both; it starts at 0.
        /// </summary>
        public int WebStiffenerCount
        {
            get { return this.m_WebStiffenerCount; }
            set { this.m_WebStiffenerCount = value; }
        }
        /// <summary>
        /// Setting this flag raises no notification, the same as the other plain flags.
        /// </summary>
        public bool IsUsedInModeling
        {
            get
            {
                return this.m_isUsedInModeling;
            }

            set
            {
                this.m_isUsedInModeling = value;
            }
        }
        public DataAttribute<int> StiffProfID
        {
            get
            {
                return this.m_stiffProfID;
            }
            set
            {
                this.m_stiffProfID = value;
            }
        }
        public DataAttribute<ResourceType> ResourceType
        {
            get
            {
                return this.m_resourceType;
            }
            set
            {
                this.m_resourceType = value;
            }
        }
        /// <summary>
        /// The constructor sets this attribute to StiffenerProfileType.NotSelected between its two
        /// default-value passes.
        /// </summary>
        public DataAttribute<StiffenerProfileType> ProfileType
        {
            get
            {
                return this.m_profileType;
            }
            set
            {
                this.m_profileType = value;
            }
        }
        public DataAttribute<EnumCountry> Country
        {
            get
            {
                return this.m_country;
            }
            set
            {
                this.m_country = value;
            }
        }
        /// <summary>
        /// Country holds the EnumCountry value and CountryID a separate string; nothing in this
        /// class keeps the two in step.
        /// </summary>
        public DataAttribute<string> CountryID
        {
            get
            {
                return this.m_countryID;
            }
            set
            {
                this.m_countryID = value;
            }
        }
        public DataAttribute<string> Description
        {
            get
            {
                return this.m_description;
            }
            set
            {
                this.m_description = value;
            }
        }
        public NDataAttribute<double> R1
        {
            get
            {
                return this.m_r1;
            }
            set
            {
                this.m_r1 = value;
            }
        }
        public NDataAttribute<double> R2
        {
            get
            {
                return this.m_r2;
            }
            set
            {
                this.m_r2 = value;
            }
        }
        /// <summary>
        /// One of only three setters here, with DW and TF, that call NotifyPropertyChanged, so
        /// swapping R3's attribute notifies listeners while swapping R1 or R2 does not.
        /// </summary>
        public NDataAttribute<double> R3
        {
            get
            {
                return this.m_r3;
            }
            set
            {
                this.m_r3 = value;
                NotifyPropertyChanged("R3");
            }
        }
        public NDataAttribute<double> TW
        {
            get
            {
                return this.m_tw;
            }
            set
            {
                this.m_tw = value;
            }
        }
        public NDataAttribute<double> DW
        {
            get
            {
                return this.m_dw;
            }
            set
            {
                this.m_dw = value;
                // The name passed is the property name, which is also the key m_dw was registered
                // under in the constructor.
                NotifyPropertyChanged("DW");
            }
        }
        public NDataAttribute<double> TF
        {
            get
            {
                return this.m_tf;
            }
            set
            {
                this.m_tf = value;
                // TF notifies under its own property name, the same key used when m_tf was
                // registered.
                NotifyPropertyChanged("TF");
            }
        }
        public NDataAttribute<double> BF
        {
            get
            {
                return this.m_bf;
            }
            set
            {
                this.m_bf = value;
            }
        }

        /// <summary>
        ///  Is sometimes used as (c) and sometimes representing the "unit" (u))
        /// </summary>
        public DataAttribute<double> C
        {
            get
            {
                return this.m_c;
            }
            set
            {
                this.m_c = value;
            }
        }
        /// <summary>
        /// Alpha uses NDataAttribute and Beta uses DataAttribute, though both are registered with
        /// the unit deg.
        /// </summary>
        public NDataAttribute<double> Alpha
        {
            get
            {
                return this.m_alpha;
            }
            set
            {
                this.m_alpha = value;
            }
        }
        public DataAttribute<double> Beta
        {
            get
            {
                return this.m_beta;
            }
            set
            {
                this.m_beta = value;
            }
        }
        public DataAttribute<double> S
        {
            get
            {
                return this.m_s;
            }
            set
            {
                this.m_s = value;
            }
        }
        public DataAttribute<double> H
        {
            get
            {
                return this.m_h;
            }
            set
            {
                this.m_h = value;
            }
        }
        public DataAttribute<double> TUW
        {
            get
            {
                return this.m_tuw;
            }
            set
            {
                this.m_tuw = value;
            }
        }
        public DataAttribute<double> TLW
        {
            get
            {
                return this.m_tlw;
            }
            set
            {
                this.m_tlw = value;
            }
        }
        public NDataAttribute<double> B1F
        {
            get
            {
                return this.m_b1f;
            }
            set
            {
                this.m_b1f = value;
            }
        }
        public DataAttribute<string> Type
        {
            get
            {
                return this.m_type;
            }
            set
            {
                this.m_type = value;
            }
        }
        public DataAttribute<double> Unit
        {
            get
            {
                return this.m_unit;
            }
            set
            {
                this.m_unit = value;
            }
        }
        public DataAttribute<double> TLB
        {
            get
            {
                return this.m_tlb;
            }
            set
            {
                this.m_tlb = value;
            }
        }

        /// <summary>
        /// Orientation and the two direction flags are registered with only key, validator and
        /// label, without the extra flag or a unit.
        /// </summary>
        public DataAttribute<OrientationType> StiffenerOrientation
        {
            get
            {
                return this.m_stiffOrientation;
            }
            set
            {
                this.m_stiffOrientation = value;
            }
        }

        /// <summary>
        /// Each direction is a single bool attribute, so only two states can be stored.
        /// </summary>
        public DataAttribute<bool> StiffenerFlangeDir
        {
            get
            {
                return this.m_stiffFlangeDirection;
            }
            set
            {
                this.m_stiffFlangeDirection = value;
            }
        }

        public DataAttribute<bool> StiffenerWebDir
        {
            get
            {
                return this.m_stiffWebDirection;
            }
            set
            {
                this.m_stiffWebDirection = value;
            }
        }

        public NDataAttribute<double> AttachmentPointX
        {
            get
            {
                return this.m_attachmentPointX;
            }
            set
            {
                this.m_attachmentPointX = value;
            }
        }
        public NDataAttribute<double> AttachmentPointY
        {
            get
            {
                return this.m_attachmentPointY;
            }
            set
            {
                this.m_attachmentPointY = value;
            }
        }
        /// <summary>
        /// Every registration passes ValidateData as the callback and uses a key equal to the
        /// property name. Registration comes before the default passes, so all attributes already
        /// exist when those passes run.
        /// </summary>
        public StiffenersModel()
        {
            this.m_stiffProfID = RegisterNewProperty<int>("StiffProfID", ValidateData);
            this.m_resourceType = RegisterNewProperty<ResourceType>("ResourceType", ValidateData, "Resource Type");
            this.m_profileType = RegisterNewProperty<StiffenerProfileType>("ProfileType", ValidateData, "Profile Type", true);
            this.m_country = RegisterNewProperty<EnumCountry>("Country", ValidateData, "Country", true);
            this.m_countryID = RegisterNewProperty<string>("CountryID", ValidateData, "CountryID");
            this.m_description = RegisterNewProperty<string>("Description", ValidateData, "Description", true);
            this.m_r1 = RegisterNewNullProperty<double>("R1", ValidateData, "R1", true, "mm");
            this.m_r2 = RegisterNewNullProperty<double>("R2", ValidateData, "R2", true, "mm");
            this.m_r3 = RegisterNewNullProperty<double>("R3", ValidateData, "R3", true, "mm");
            // TW is registered through an overload that takes the label and then the unit, without
            // the true flag that most length attributes pass.
            this.m_tw = RegisterNewNullProperty<double>("TW", ValidateData, "Gross web thickness, tw-gr", "mm");
            this.m_dw = RegisterNewNullProperty<double>("DW", ValidateData, "DW", true, "mm");
            this.m_tf = RegisterNewNullProperty<double>("TF", ValidateData, "Distance from upper edge of web to the top of the flange, de", true, "mm");
            this.m_bf = RegisterNewNullProperty<double>("BF", ValidateData, "BF", true, "mm");
            // C, S, H, TUW, TLW, TLB and Unit are DataAttribute doubles in mm, while R1 to R3, TW,
            // DW, TF, BF and B1F use NDataAttribute.
            this.m_c = RegisterNewProperty<double>("C", ValidateData, "C", true, "mm");
            this.m_alpha = RegisterNewNullProperty<double>("Alpha", ValidateData, "Alpha", true, "deg");
            this.m_beta = RegisterNewProperty<double>("Beta", ValidateData, "Beta", true, "deg");
            this.m_s = RegisterNewProperty<double>("S", ValidateData, "S", true, "mm");
            this.m_h = RegisterNewProperty<double>("H", ValidateData, "H", true, "mm");
            this.m_tuw = RegisterNewProperty<double>("TUW", ValidateData, "TUW", true, "mm");
            this.m_tlw = RegisterNewProperty<double>("TLW", ValidateData, "TLW", true, "mm");
            this.m_b1f = RegisterNewNullProperty<double>("B1F", ValidateData, "B1F", true, "mm");
            this.m_attachmentPointX = RegisterNewNullProperty<double>("AttachmentPointX", ValidateData, "AttachmentPointX", true, "mm");
            this.m_attachmentPointY = RegisterNewNullProperty<double>("AttachmentPointY", ValidateData, "AttachmentPointY", true, "mm");
            // Theta is an NDataAttribute registered in degrees, like Alpha.
            this.m_theta = RegisterNewNullProperty<double>("Theta", ValidateData, "Theta", true, "deg");
            this.m_type = RegisterNewProperty<string>("Type", ValidateData, "Type", true);
            this.m_tlb = RegisterNewProperty<double>("TLB", ValidateData, "TLB", true, "mm");
            this.m_unit = RegisterNewProperty<double>("Unit", ValidateData, "Unit", true, "mm");
            this.m_stiffOrientation = RegisterNewProperty<OrientationType>("StiffenerOrientation", ValidateData, "Stiffener Orientation");
            this.m_stiffFlangeDirection = RegisterNewProperty<bool>("StiffenerFlangeDir", ValidateData, "Stiffener Flange Direction");
            this.m_stiffWebDirection = RegisterNewProperty<bool>("StiffenerWebDir", ValidateData, "Stiffener Web Direction");
            // m_Bfout is declared below the constructor, but as an instance field it exists before
            // the constructor body runs, so assigning it here is valid.
            this.m_Bfout = RegisterNewNullProperty<double>("Bfout", ValidateData, "Bfout", true, "mm");

            // Default values are set in two passes, true then false, with the profile type set to
            // NotSelected in between. That value is therefore in place before the second pass and
            // the attribute initialization run.
            InitializeDefaultValues(true);
            m_profileType.SetValue(StiffenerProfileType.NotSelected);
            InitializeDefaultValues(false);
            InitializeDefaultAttributes();

        }
        private NDataAttribute<double> m_Bfout;
        /// <summary>
        /// Follows the same pattern as the other attribute properties: the setter swaps the whole
        /// attribute and raises no notification.
        /// </summary>
        public NDataAttribute<double> Bfout
        {
            get
            {
                return this.m_Bfout;
            }
            set
            {
                this.m_Bfout = value;
            }
        }

        /// <summary>
        /// Runs the resource validation of this model, then the base validation of the same key.
        /// The result comes only from the base call; the validator's return value is discarded.
        /// </summary>
        protected override bool ValidateObject(string key, Csrs.Common.Validation.CsrsValidationError ErrorInfo)
        {
            // A new validator is created on every call, so no validator state carries from one key
            // to the next.
            var validator = new Csrs.DataModelEntities.Model.Resources.Validation.ResourcesValidator();
            // The argument array holds the key first and this model second, and Validate receives
            // both as a single object array.
            var argList = new object[] { key, this };
            validator.Validate(argList);
            // ErrorInfo is passed only to the base call, not to the resources validator.
            return base.ValidateObject(key, ErrorInfo);
        }
    }
}
