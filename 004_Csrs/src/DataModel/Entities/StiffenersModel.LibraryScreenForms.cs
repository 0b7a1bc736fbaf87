using Csrs.Common.Base;
namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The default passes of the constructor.
    /// </summary>
    public partial class StiffenersModel : Csrs.DataModelEntities.Model.Resources.IStiffenerRow
    {
        // The forms the stiffener library screen reads a library stiffener in: its number, its
        // own record and profile, its designation (the description), whether it was entered by
        // hand, how many multi-stiffeners use it, and the PMA or multi-stiffener it was made for.
        public int Id => StiffProfID.Value;
        public StiffenersModel Stiffener => this;
        public StiffenersModel Profile => this;
        public string Designation => Description.Value;
        public void GetDesignation(string designation) => Description.Value = designation;
        public Csrs.Common.CommonEntities.Enumeration.EnumInputType StiffenerType => Description.InputType;
        public bool IsManual => StiffenerType == Csrs.Common.CommonEntities.Enumeration.EnumInputType.Manual;
        public int ProfilesCount => WebStiffenerCount;
        public int ParentId { get; set; }
        /// <summary>The name of the PMA or multi-stiffener the stiffener was made for (empty for a library stiffener).</summary>
        public string StiffenerName { get; set; }
        public string GroupName => Description.Value;
        [Newtonsoft.Json.JsonIgnore]
        public string Name { get => Description.Value ?? string.Empty; set => Description.Value = value; }
        public DataAttribute<int> PID => StiffProfID;
        /// <summary>Whether the stiffener is selected in the library grid, and its rib spacing there.</summary>
        public bool IsSelected { get; set; }
        public double RibSpacing { get; set; }
        // The profile's dimensions under the names of the stiffener library screen's drawing.
        public NDataAttribute<double> WebHeight => DW;
        public NDataAttribute<double> WebThickness => TW;
        public NDataAttribute<double> FlangeWidth => BF;
        public NDataAttribute<double> FlangeThickness => TF;
        public NDataAttribute<double> Angle => Theta;
        public NDataAttribute<double> StiffenerWebMaterialThickness => TW;
        // A flat bar's height and thickness as the user-defined entry reads them, its country, the
        // panel bracket it is made for, and whether its changes are pushed on.
        public NDataAttribute<double> ProfileHeight => DW;
        public NDataAttribute<double> ProfileThickness => TW;
        public DataAttribute<Csrs.Common.CommonEntities.Enumeration.EnumCountry> EnumCountry => Country;
        public DataAttribute<string> PanelBracket { get; } = new DataAttribute<string>();
        public bool DataSynchronizeReq { get; set; } = true;
        // A user-defined row as the entry grid reads it: its profile type and country, the names of its
        // type and resource, and (for a web stiffener) its number and how many multi-stiffeners use it.
        public DataAttribute<Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType> StiffenerProfileTypeEnum => ProfileType;
        public DataAttribute<Csrs.Common.CommonEntities.Enumeration.EnumCountry> CountryOfOrigin => Country;
        public DataAttribute<string> ProfileTypeName { get; } = new DataAttribute<string>();
        public DataAttribute<string> ResourceTypeName { get; } = new DataAttribute<string>();
        public int ResourceID => StiffProfID.Value;
        /// <summary>A flat bar row of a multi-stiffener: its web profile (the description), and its resource key.</summary>
        public string WebProfile => Description.Value;
        public int ResourceKeyID { get; set; }
        /// <summary>A new empty flat bar row of a multi-stiffener.</summary>
        public static StiffenersModel GetNewStiffenerFlat() => new StiffenersModel();
        public int StiffenerCount { get => WebStiffenerCount; set => WebStiffenerCount = value; }
        public NDataAttribute<double> StiffenerFlangeMaterialThickness => TF;
        // The section properties the screen shows with the drawing.
        public NDataAttribute<double> Area { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> MomentOfInertia { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> SectionModulus { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> NeutralAxis { get; } = new NDataAttribute<double>();
        public DataAttribute<string> FlangeType { get; } = new DataAttribute<string>();
        // The library entry as the save-as of a multi-stiffener reads it: its name and catalogue (the
        // description and the country), its place in the library (its number) and its resource type.
        public StiffenersModel Info => this;
        public StiffenersModel PositionInfo => this;
        public string CatalogName { get => CountryID.Value; set => CountryID.Value = value; }
        public int SignPostDistance { get => StiffProfID.Value; set => StiffProfID.Value = value; }
        [Newtonsoft.Json.JsonIgnore]
        public ResourceInfoForm ResourceInfo => new ResourceInfoForm(this);
        // The forms the library's comparison of two stiffeners reads: the number, the profile type, the
        // designation, the web thickness and the spacing; the cutbacks, the bulb's base and radius and
        // the ISO form of a multi-stiffener's profile, its row number, field length and dimension set.
        public int StiffenerId => Id;
        // The entry's name, its kind ("MSTF", "MultiSection") and who made it ("USERDEF"), as the
        // multi-stiffener entry writes them.
        public DataAttribute<string> Filename => Description;
        public DataAttribute<string> ModifiedBy => Type;
        public DataAttribute<string> CreatedBy { get; } = new DataAttribute<string>();
        public int ID => Id;
        // The stiffener as a PMA or a multi-stiffener (none when it is neither), its profile type, and
        // the corrugation stiffener it is part of (a positive number: in use).
        public Csrs.DataModelEntities.Model.Resources.PMA PMA => this as Csrs.DataModelEntities.Model.Resources.PMA;
        public Csrs.DataModelEntities.Model.Resources.MultiStiffenerModel MS => this as Csrs.DataModelEntities.Model.Resources.MultiStiffenerModel;
        public Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType SelectedStiffenerType => ProfileType.Value;
        public StiffenersModel COR_Stiffener { get; set; }
        public Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType StiffenerProfileType => ProfileType.Value;
        public DataAttribute<string> PmaPNumber => Description;
        public double Thickness => TW.Value;
        public double Spacing => S.Value;
        public double CutbackA { get; set; }
        public double CutbackB { get; set; }
        public double BulbBase { get; set; }
        public double BulbRadius { get; set; }
        public string IsoFormK { get; set; }
        public int SerialNumber => StiffProfID.Value;
        public double FieldLength { get; set; }
        public int DimensionProfileConfigurationId { get; set; }
        /// <summary>Whether the stiffener was drawn in the bitmap editor (not yet a library profile).</summary>
        public bool IsBitmap { get; set; }
        /// <summary>Whether the entry is written back to the database it was read from.</summary>
        public bool PersistData { get; set; }

        public class ResourceInfoForm
        {
            private readonly StiffenersModel m_stiffener;

            public ResourceInfoForm(StiffenersModel stiffener)
            {
                m_stiffener = stiffener;
            }

            public Csrs.Common.CommonEntities.Enumeration.ResourceType ResourceType
            {
                get => m_stiffener.ResourceType.Value;
                set => m_stiffener.ResourceType.Value = value;
            }
        }

        /// <summary>
        /// Registration already leaves every attribute at its default (the default of its type;
        /// null for the nullable ones), and no other defaults are known for a new stiffener, so
        /// neither pass (before or after ProfileType is set) changes a value.
        /// </summary>
        private void InitializeDefaultValues(bool beforeProfileType)
        {
        }

        /// <summary>
        /// The attributes keep the unit and input type given at registration.
        /// </summary>
        private void InitializeDefaultAttributes()
        {
        }

        // The names the hull girder ultimate strength pieces (017) read a library profile under.
        [Newtonsoft.Json.JsonIgnore] public double WSWebHeight => WebHeight.Value;
        [Newtonsoft.Json.JsonIgnore] public double WSWebThick => WebThickness.Value;
        [Newtonsoft.Json.JsonIgnore] public double HWSFlangeWidth => WebHeight.Value;
        [Newtonsoft.Json.JsonIgnore] public double HWSFlangeThick => FlangeThickness.Value;
        [Newtonsoft.Json.JsonIgnore] public double WSFlangeThick => FlangeThickness.Value;
        [Newtonsoft.Json.JsonIgnore] public double EdgeRadius => BulbRadius;
        [Newtonsoft.Json.JsonIgnore] public string StiffenerID => Id.ToString();
        // The library profile as the stiffener local scantling reads it.
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType> StiffenerProfile => ProfileType;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> web_height => DW;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> web_thickness => TW;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> flange_length => BF;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> flange_thickness => TF;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> flangearea => TF;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> AngleofAttachment => Theta;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> DN_Std => B1F;
        // A multi-stiffener's longitudinal as its drawing reads it (MultistiffenerPropertiesInActualShape): width,
        // total height, the top and bottom flanges, whether its flange is on top, and its place on the plate.
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Width => BF;
        [Newtonsoft.Json.JsonIgnore] public double TotalHeight => DW.Value + TF.Value;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> TopflangeWidth => BF;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> TopflangeThickness => TF;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> BottomflangeWidth => B1F;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> BottomflangeThickness => TLB;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> TflangeWidth => BF;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> TflangeThickness => TF;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<bool> HasTop { get; } = new DataAttribute<bool>();
        [Newtonsoft.Json.JsonIgnore] public bool IsCustomShape => ProfileType.Value == Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType.Custom;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> PitchLength => AttachmentPointX;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> LateralSpacing => AttachmentPointY;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType> Stiffeners => ProfileType;
        // A user-defined bar's web height, and the largest spacing the rule check allowed it (none until checked).
        [Newtonsoft.Json.JsonIgnore] public double Height => DW.Value;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double?> URSStiffenerSMax { get; } = new DataAttribute<double?>();
        // A description table as the type choice (LoadBitmapForType) fills it: description, country, resource and
        // profile type names, and the section area the component choices show.
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> StiffenerDescription => Description;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<Csrs.Common.CommonEntities.Enumeration.EnumCountry> SelectedCountry => Country;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> StiffenerProfileTypeList => ResourceTypeName;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> StiffenerProfileTypeName => ProfileTypeName;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Weight => Area;
        // An end profile (CalculateStiffenerProperties): its end, cutout, top corner and fillet radii, the web height
        // at the notch, and the corner notches and bottom radius the radii do not hold.
        // A PMA saved under a new name (SaveAsPMAStiffener): its description, category and resource, its number, its
        // design text without the "#n" suffix, and whether it is a catalogue stiffener or one added to the project library.
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> StiffenerIInfo => Description;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> Category => Type;
        [Newtonsoft.Json.JsonIgnore] public ResourceInfoForm Resource => ResourceInfo;
        [Newtonsoft.Json.JsonIgnore] public StiffenersModel Units => this;
        [Newtonsoft.Json.JsonIgnore] public Csrs.Common.CommonEntities.Enumeration.EnumCountry UnitType { get => Country.Value; set => Country.Value = value; }
        [Newtonsoft.Json.JsonIgnore] public IdentityForm Identity => new IdentityForm(this);
        [Newtonsoft.Json.JsonIgnore] public StiffenersModel Geometry => this;
        [Newtonsoft.Json.JsonIgnore] public string tgf => (Description.Value ?? string.Empty).Split('#')[0];
        [Newtonsoft.Json.JsonIgnore] public bool IsLib => Country.Value != Csrs.Common.CommonEntities.Enumeration.EnumCountry.UserDefined;
        [Newtonsoft.Json.JsonIgnore] public bool IsAddToProjectLib { get; set; }
        [Newtonsoft.Json.JsonIgnore] public bool IsStiffenerModified { get; set; }

        public class IdentityForm
        {
            private readonly StiffenersModel m_stiffener;

            public IdentityForm(StiffenersModel stiffener)
            {
                m_stiffener = stiffener;
            }

            public int Id { get => m_stiffener.StiffProfID.Value; set => m_stiffener.StiffProfID.Value = value; }
        }

        // A stiffener added from the bitmap (AddStiffenerFromBitmap): its profile on the plate, resource, web length,
        // angle, web thickness, weld spacing and gauge, coating, neutral axis, its place name and the key of its dimensions.
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType> PlateAttachment => ProfileType;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<Csrs.Common.CommonEntities.Enumeration.ResourceType> ResourceTypeID => ResourceType;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Length => DW;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> StiffenerPosition => Theta;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Web_Th => TW;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> WeldSpacing => S;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> WeldGaugePortion => C;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> Coating_Breakdown { get; } = new DataAttribute<double>();
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Y_Bar => NeutralAxis;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> Location => Description;
        [Newtonsoft.Json.JsonIgnore] public string _id => ProfileType.Value + ":" + DW.Value + "x" + TW.Value + "+" + BF.Value + "x" + TF.Value;
        DataAttribute<int> Csrs.DataModelEntities.Model.Resources.IStiffenerRow.ID => StiffProfID;

        // A project library stiffener selected (ProjectLibraryItemSelected): its label, the side its flange is placed on,
        // and a multi-stiffener flat bar's height and thickness.
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> Label => Description;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<bool> StiffnerPlacementSide => StiffenerFlangeDir;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Height1 => DW;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Height2 => TW;

        // A stiffener entered or imported (AddDescription, the import): its height, web (flange) thickness, flange width and
        // thickness as the description names them (GenerateDescription: DW x TW + BF x TF), its profile, and its tab's lists.
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> InputHeight => DW;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> InputFlangeThickness => TW;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> InputFlangeWidth => BF;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> InputBulbHeight => TF;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType> InputStiffenerProfileType => ProfileType;
        [Newtonsoft.Json.JsonIgnore] public TabPropertiesForm TabProperties { get; } = new TabPropertiesForm();

        /// <summary>The titles and descriptions of the stiffener's input tab.</summary>
        public class TabPropertiesForm
        {
            public System.Collections.Generic.List<string> InputTabPropertyTitleList { get; set; } = new System.Collections.Generic.List<string>();
            public System.Collections.Generic.List<string> InputTabPropertyDescriptionList { get; set; } = new System.Collections.Generic.List<string>();
        }

        // A stiffener saved from the screen (SaveStiffners): its header (description), its own record, web height and
        // thickness, flange width and thickness, bottom flange, radii and angle, whether it is a PMA or carries an added
        // stiffener, and the key of its resource.
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<string> Header => Description;
        [Newtonsoft.Json.JsonIgnore] public StiffenersModel DB => this;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Hw => DW;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Tw => TW;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Bf => BF;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Tf => TF;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Tb => B1F;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Rf => R1;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Rd => R2;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> Phi => Theta;
        [Newtonsoft.Json.JsonIgnore] public bool IsPMA => this is Csrs.DataModelEntities.Model.Resources.PMA;
        [Newtonsoft.Json.JsonIgnore] public bool HaveAddStiffener { get; set; }
        [Newtonsoft.Json.JsonIgnore] public int ResourceKey => Id;

        // A multi-stiffener's design row as the grid's delete checks it: its top and bottom flanges and its spacing.
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> TopFlangeWidth => BF;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> TopFlangeThickness => TF;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> BottomFlangeWidth => B1F;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> BottomFlangeThickness => TLB;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> StiffenerSpacing => S;

        // A PMA's section (PmaPropertiesInActualShape): its profile, depth, the walls' thicknesses, corner radius, and
        // whether it is turned.
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType> StifProfileType => ProfileType;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> Depth => H;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> LeftThickness => TW;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> RightThickness => TW;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> TopThickness => TF;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> BottomThickness => TLB;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> CornerRadius => R1;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<bool> IsStiffenerRotated => StiffenerWebDir;

        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> EndRadius => R1;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> CutoutRadius => R2;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> TopCornerRadius => R3;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> FilletRadius => R2;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> HwThreeNotch => DW;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> TopCornerNotch { get; } = new NDataAttribute<double>();
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> BottomCornerRadius { get; } = new NDataAttribute<double>();
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> BottomCornerNotch { get; } = new NDataAttribute<double>();
    }
}
