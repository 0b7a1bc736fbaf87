/*
 * Models an opening definition as a set of registered data attributes (configuration, id strings,
 * heights, lengths, D1 and D2, reinforcement refs and more), plus node and copy collections and
 * plain text fields read from a panel attribute file. The constructor registers the attributes,
 * then adds mandatory-check rules, then hooks change handlers; both later steps read the attribute
 * objects the first one creates. The handlers keep derived state in step: editing an id string
 * re-parses its integer list, changing the configuration or a reinforcement ref picks the preview
 * image name, Type2 resets both refs to 0, and a SequentialOpening other than 1 clears
 * DistanceBWO.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// OpeningDefinitionDataItem
    /// </summary>
    public class OpeningDefinitionDataItem : BaseItem
    {
        #region Fields

        /// <summary>
        /// Null until assigned; the constructor creates neither this nor m_CopyCollection, unlike
        /// the two id lists.
        /// </summary>
        private ObservableCollection<NodeItem> m_NodeCollection;
        /// <summary>
        /// Each DataAttribute field stays null until RegisterProperties assigns it, so nothing may
        /// read the attributes before that call.
        /// </summary>
        private DataAttribute<OpeningConfiguration> m_OpeningConfiguration;
        private DataAttribute<string> m_OpeningIdString;
        /// <summary>
        /// Created here so the parse methods can Clear the list with no null check; its setter can
        /// still replace it.
        /// </summary>
        private List<int> m_OpeningIds = new List<int>();
        /// <summary>
        /// Starts as the blank image name and changes only when EvaluateImageSelection runs after a
        /// configuration or ref change.
        /// </summary>
        private string m_ImageName = ImageTypeEnum.Blank.ToString();
        private DataAttribute<string> m_PanelIdString;
        private List<int> m_PanelIds = new List<int>();
        private DataAttribute<double?> m_WebHeight;
        private DataAttribute<double?> m_EffectiveWebHeight;
        private DataAttribute<double?> m_OpeningHeight;
        private DataAttribute<double?> m_OpeningLength;
        private DataAttribute<double?> m_D1;
        private DataAttribute<double?> m_D2;
        private DataAttribute<int> m_P1Ref;
        private DataAttribute<int> m_P2Ref;
        private DataAttribute<int> m_OpeningModeled;
        private DataAttribute<int> m_SequentialOpening;
        private DataAttribute<double?> m_DistanceBWO;
        private DataAttribute<int> m_ModelId;
        private DataAttribute<int?> m_NextId;
        private ObservableCollection<CopyItem> m_CopyCollection;

        #endregion Fields

        #region Constructors

        /// <summary>
        /// Constructor
        /// </summary>
        public OpeningDefinitionDataItem()
        {
            // Must run first: the validation rules read each attribute's PropertyName and the
            // handlers subscribe to each attribute, and both would meet null fields before
            // registration.
            RegisterProperties();
            AddValidationRules();
            // Handlers attach to the attribute objects that exist now; an attribute put in later
            // through its property setter has no handler on it.
            RegisterEvents();
        }

        #endregion Constructors

        #region Methods

        /// <summary>
        /// Subscribes to each attribute's own PropertyChanged, not the item's; the sender and args
        /// are ignored, and each handler re-reads the current values.
        /// </summary>
        private void RegisterEvents()
        {
            OpeningIdString.PropertyChanged +=
                (sender, args) =>
                {
                    // Rebuilds OpeningIds from scratch on every change, e.g. "3,5," gives [3, 5].
                    ParseOpeningIds();
                };
            PanelIdString.PropertyChanged +=
                (sender, args) =>
                {
                    ParsePanelIds();
                };
            OpeningConfiguration.PropertyChanged +=
                (sender, args) =>
                {
                    // The image is chosen before the refs are reset; for Type2 the image branch
                    // ignores the refs, so any re-evaluation the resets trigger through the P1Ref
                    // and P2Ref handlers still lands on Image5.
                    EvaluateImageSelection();
                    EvaluateP1P2Status();
                };
            // Only the image depends on the refs; a ref change never alters OpeningConfiguration.
            P1Ref.PropertyChanged +=
                (sender, args) =>
                {
                    EvaluateImageSelection();
                };
            P2Ref.PropertyChanged +=
                (sender, args) =>
                {
                    EvaluateImageSelection();
                };
            SequentialOpening.PropertyChanged +=
                (sender, args) =>
                {
                    // Any value other than 1, 0 included, clears DistanceBWO; setting it back to 1
                    // does not restore the earlier distance.
                    if (SequentialOpening.Value != 1 )
                    {
                        DistanceBWO.Value = null;
                    }
                };
        }

        /// <summary>
        /// For Type2 both refs become 0; for any other configuration the refs keep their values.
        /// </summary>
        private void EvaluateP1P2Status()
        {
            if (OpeningConfiguration.Value == DataModel.Entities.OpeningConfiguration.Type2)
            {
                P1Ref.Value = 0;
                P2Ref.Value = 0;
            }
        }

        /// <summary>
        /// Each configuration check is a separate if, and at most one of them matches a given
        /// value; a configuration other than None, Type2 or Default leaves ImageName as it was.
        /// </summary>
        private void EvaluateImageSelection()
        {
            if (OpeningConfiguration.Value == DataModel.Entities.OpeningConfiguration.None)
            {
                // For None the image follows the two refs as a two-by-two table: both 0 gives
                // Image3, only P2 above 0 gives Image4, only P1 above 0 gives Image2, both above 0
                // gives Image1. A negative ref matches none of these, e.g. P1 = -1 and P2 = 0, so
                // the previous image stays.
                if (P1Ref.Value == 0 && P2Ref.Value == 0)
                {
                    ImageName = ImageTypeEnum.Image3.ToString();
                }
                if (P1Ref.Value == 0 && P2Ref.Value > 0)
                {
                    ImageName = ImageTypeEnum.Image4.ToString();
                }
                if (P1Ref.Value > 0 && P2Ref.Value == 0)
                {
                    ImageName = ImageTypeEnum.Image2.ToString();
                }
                if (P1Ref.Value > 0 && P2Ref.Value > 0)
                {
                    ImageName = ImageTypeEnum.Image1.ToString();
                }
            }

            if (OpeningConfiguration.Value == DataModel.Entities.OpeningConfiguration.Type2)
            {
                ImageName = ImageTypeEnum.Image5.ToString();
            }

            if (OpeningConfiguration.Value == DataModel.Entities.OpeningConfiguration.Default)
            {
                ImageName = ImageTypeEnum.Blank.ToString();
            }
        }

        /// <summary>
        /// Splits on commas and skips empty pieces, so "4,,7," gives [4, 7] and a null string gives
        /// an empty list. A non-numeric piece makes int.Parse throw out of the change handler,
        /// after the pieces before it have already been added.
        /// </summary>
        private void ParsePanelIds()
        {
            // The list is emptied in place, not replaced, so a caller holding the PanelIds
            // reference sees the new contents, but no PanelIds change notice is raised.
            PanelIds.Clear();
            if (PanelIdString.Value != null)
            {
                PanelIdString.Value.Split(',').ToList().ForEach(a =>
                {
                    if (a != string.Empty)
                    {
                        PanelIds.Add(int.Parse(a));
                    }
                });
            }
        }

        /// <summary>
        /// Same parsing as ParsePanelIds, applied to OpeningIdString and OpeningIds.
        /// </summary>
        private void ParseOpeningIds()
        {
            OpeningIds.Clear();
            if (OpeningIdString.Value != null)
            {
                OpeningIdString.Value.Split(',').ToList().ForEach(a =>
                {
                    if (a != string.Empty)
                    {
                        OpeningIds.Add(int.Parse(a));
                    }
                });
            }
        }

        private void AddValidationRules()
        {
            // Hands the listed attributes' PropertyName values to the base class's mandatory
            // check; PanelIdString is not among them.
            AddMandatoryCheckRules(new string[] {
                OpeningConfiguration.PropertyName,
                OpeningIdString.PropertyName,
                WebHeight.PropertyName,
                EffectiveWebHeight.PropertyName,
                OpeningHeight.PropertyName,
                OpeningLength.PropertyName,
                D1.PropertyName,
                D2.PropertyName,
                P1Ref.PropertyName,
                P2Ref.PropertyName,
                OpeningModeled.PropertyName,
                SequentialOpening.PropertyName,
                DistanceBWO.PropertyName,
                ModelId.PropertyName,
                NextId.PropertyName
            });
        }

        /// <summary>
        /// RegisterProperties
        /// </summary>
        private void RegisterProperties()
        {
            // Each call creates one attribute through the base class and stores it in its backing
            // field; every attribute here shares the ValidateData callback, no unit and the Symbol
            // input type.
            m_ModelId = RegisterNewProperty<int>(
                propName: "ModelId",
                validate: ValidateData,
                displayName: "ModelId",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );

            // The configuration's value drives both the image choice and the ref reset in the
            // handlers above.
            m_OpeningConfiguration = RegisterNewProperty<OpeningConfiguration>(
                propName: "OpeningConfiguration",
                validate: ValidateData,
                displayName: "Opening Configuration",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );

            m_OpeningIdString = RegisterNewProperty<string>(
                propName: "OpeningIdString",
                validate: ValidateData,
                displayName: "Opening Id",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );

            m_PanelIdString = RegisterNewProperty<string>(
                propName: "PanelIdString",
                validate: ValidateData,
                displayName: "Panel Id",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );

            m_WebHeight = RegisterNewProperty<double?>(
                propName: "WebHeight",
                validate: ValidateData,
                displayName: "Web Height",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );

            m_EffectiveWebHeight = RegisterNewProperty<double?>(
                propName: "EffectiveWebHeight",
                validate: ValidateData,
                displayName: "Effective Web Height",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );

            m_OpeningHeight = RegisterNewProperty<double?>(
                propName: "OpeningHeight",
                validate: ValidateData,
                displayName: "Opening Height",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );

            m_OpeningLength = RegisterNewProperty<double?>(
                propName: "OpeningLength",
                validate: ValidateData,
                displayName: "Opening Length",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );

            m_D1 = RegisterNewProperty<double?>(
                propName: "D1",
                validate: ValidateData,
                displayName: "D1",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );

            m_D2 = RegisterNewProperty<double?>(
                propName: "D2",
                validate: ValidateData,
                displayName: "D2",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );

            // P1Ref and P2Ref are integers that EvaluateImageSelection reads as 0 or above 0, and
            // that Type2 resets to 0.
            m_P1Ref = RegisterNewProperty<int>(
                propName: "P1Ref",
                validate: ValidateData,
                displayName: "P1 Reinforced",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );

            m_P2Ref = RegisterNewProperty<int>(
                propName: "P2Ref",
                validate: ValidateData,
                displayName: "P2 Reinforced",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );

            m_OpeningModeled = RegisterNewProperty<int>(
                propName: "OpeningModeled",
                validate: ValidateData,
                displayName: "OpeningModeled",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );

            // Its handler compares the value with 1 and clears DistanceBWO for anything else.
            m_SequentialOpening = RegisterNewProperty<int>(
                propName: "SequentialOpening",
                validate: ValidateData,
                displayName: "Sequential Opening",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );

            m_DistanceBWO = RegisterNewProperty<double?>(
                propName: "DistanceBWO",
                validate: ValidateData,
                displayName: "DistanceBWO",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );

            // NextId is the only nullable integer among the registered attributes.
            m_NextId = RegisterNewProperty<int?>(
                propName: "NextId",
                validate: ValidateData,
                displayName: "NextId",
                isMandatory: true,
                unit: null,
                inputType: EnumInputType.Symbol
            );
        }

        #endregion Methods

        #region Properties

        /// <summary>
        /// ImageName
        /// </summary>
        [DataMember]
        public string ImageName
        {
            get
            {
                return m_ImageName;
            }

            set
            {
                m_ImageName = value;
                // Lets a bound preview pick up each new name EvaluateImageSelection sets.
                OnPropertyChanged("ImageName");
            }
        }

        /// <summary>
        /// OpeningIds
        /// </summary>
        public List<int> OpeningIds
        {
            get
            {
                return m_OpeningIds;
            }

            set
            {
                // Replacing the list here notifies, while the parse methods change the list in
                // place without notifying.
                m_OpeningIds = value;
                OnPropertyChanged("OpeningIds");
            }
        }

        /// <summary>
        /// PanelIds
        /// </summary>
        public List<int> PanelIds
        {
            get
            {
                return m_PanelIds;
            }

            set
            {
                m_PanelIds = value;
                OnPropertyChanged("PanelIds");
            }
        }

        /// <summary>
        /// NextId
        /// </summary>
        [DataMember]
        public DataAttribute<int?> NextId
        {
            get
            {
                return m_NextId;
            }

            set
            {
                m_NextId = value;
                OnPropertyChanged("NextId");
            }
        }

        /// <summary>
        /// CopyCollection
        /// </summary>
        [DataMember]
        public ObservableCollection<CopyItem> CopyCollection
        {
            get
            {
                // May be null; nothing in this class creates the collection.
                return m_CopyCollection;
            }

            set
            {
                m_CopyCollection = value;
                OnPropertyChanged("CopyCollection");
            }
        }

        /// <summary>
        /// ModelId
        /// </summary>
        [DataMember]
        public DataAttribute<int> ModelId
        {
            get
            {
                return m_ModelId;
            }

            set
            {
                m_ModelId = value;
                OnPropertyChanged("ModelId");
            }
        }

        /// <summary>
        /// NodeCollection
        /// </summary>
        [DataMember]
        public ObservableCollection<NodeItem> NodeCollection
        {
            get
            {
                return m_NodeCollection;
            }

            set
            {
                m_NodeCollection = value;
                OnPropertyChanged("NodeCollection");
                // Notifies first, then passes the new collection to the base class's SetParent;
                // the CopyCollection setter makes no such call.
                base.SetParent(value);
            }
        }

        /// <summary>
        /// OpeningConfiguration
        /// </summary>
        [DataMember]
        public DataAttribute<OpeningConfiguration> OpeningConfiguration
        {
            get
            {
                return m_OpeningConfiguration;
            }

            set
            {
                // Replacing the attribute notifies, but the handlers from RegisterEvents stay on
                // the old object, so image selection and the ref reset no longer follow the new
                // one.
                m_OpeningConfiguration = value;
                OnPropertyChanged("OpeningConfiguration");
            }
        }

        /// <summary>
        /// PanelIdString
        /// </summary>
        [DataMember]
        public DataAttribute<string> PanelIdString
        {
            get
            {
                return m_PanelIdString;
            }

            set
            {
                m_PanelIdString = value;
                OnPropertyChanged("PanelID");
            }
        }

        /// <summary>
        /// OpeningIdString
        /// </summary>
        [DataMember]
        public DataAttribute<string> OpeningIdString
        {
            get
            {
                return m_OpeningIdString;
            }

            set
            {
                m_OpeningIdString = value;
                OnPropertyChanged("OpeningIdString");
            }
        }

        /// <summary>
        /// WebHeight
        /// </summary>
        [DataMember]
        public DataAttribute<double?> WebHeight
        {
            get
            {
                return m_WebHeight;
            }

            set
            {
                m_WebHeight = value;
                OnPropertyChanged("WebHeight");
            }
        }

        /// <summary>
        /// EffectiveWebHeight
        /// </summary>
        [DataMember]
        public DataAttribute<double?> EffectiveWebHeight
        {
            get
            {
                return m_EffectiveWebHeight;
            }

            set
            {
                m_EffectiveWebHeight = value;
                OnPropertyChanged("EffectiveWebHeight");
            }
        }

        /// <summary>
        /// OpeningHeight
        /// </summary>
        [DataMember]
        public DataAttribute<double?> OpeningHeight
        {
            get
            {
                return m_OpeningHeight;
            }

            set
            {
                m_OpeningHeight = value;
                OnPropertyChanged("OpeningHeight");
            }
        }

        /// <summary>
        /// OpeningLength
        /// </summary>
        [DataMember]
        public DataAttribute<double?> OpeningLength
        {
            get
            {
                return m_OpeningLength;
            }

            set
            {
                m_OpeningLength = value;
                OnPropertyChanged("OpeningLength");
            }
        }

        /// <summary>
        /// D1
        /// </summary>
        [DataMember]
        public DataAttribute<double?> D1
        {
            get
            {
                return m_D1;
            }

            set
            {
                m_D1 = value;
                OnPropertyChanged("D1");
            }
        }

        /// <summary>
        /// D2
        /// </summary>
        [DataMember]
        public DataAttribute<double?> D2
        {
            get
            {
                return m_D2;
            }

            set
            {
                m_D2 = value;
                OnPropertyChanged("D2");
            }
        }

        /// <summary>
        /// P1Ref
        /// </summary>
        [DataMember]
        public DataAttribute<int> P1Ref
        {
            get
            {
                return m_P1Ref;
            }

            set
            {
                m_P1Ref = value;
                OnPropertyChanged("P1Ref");
            }
        }

        /// <summary>
        /// P2Ref
        /// </summary>
        [DataMember]
        public DataAttribute<int> P2Ref
        {
            get
            {
                return m_P2Ref;
            }

            set
            {
                m_P2Ref = value;
                OnPropertyChanged("P2Ref");
            }
        }

        /// <summary>
        /// OpeningModeled
        /// </summary>
        [DataMember]
        public DataAttribute<int> OpeningModeled
        {
            get
            {
                return m_OpeningModeled;
            }

            set
            {
                m_OpeningModeled = value;
                OnPropertyChanged("OpeningModeled");
            }
        }

        /// <summary>
        /// SequentialOpening
        /// </summary>
        [DataMember]
        public DataAttribute<int> SequentialOpening
        {
            get
            {
                return m_SequentialOpening;
            }

            set
            {
                m_SequentialOpening = value;
                OnPropertyChanged("SequentialOpening");
            }
        }

        /// <summary>
        /// DistanceBWO
        /// </summary>
        [DataMember]
        public DataAttribute<double?> DistanceBWO
        {
            get
            {
                return m_DistanceBWO;
            }

            set
            {
                m_DistanceBWO = value;
                OnPropertyChanged("DistanceBWO");
            }
        }


        #region Attribute file fields
        // The opening's fields as the panel attribute file gives them (text as read, checked
        // before the opening is built), and the ids the build returns.
        public string AssessMethod { get; set; }
        /// <summary>
        /// Every field read from the attribute file is kept as raw text, so numbers such as
        /// OpeningWidth are neither parsed nor checked in this class.
        /// </summary>
        public string DefinitionVersion { get; set; }
        public string DeletePanelGeometry { get; set; }
        public string End1Boundary { get; set; }
        public string End1Plate { get; set; }
        public string End2Boundary { get; set; }
        public string End2Plate { get; set; }
        public string EndSniped { get; set; }
        public string Filleted { get; set; }
        public string MaterialType { get; set; }
        public string OpeningWidth { get; set; }
        public string PanelBoundaryFlangeHeight { get; set; }
        public string PanelBoundaryFlangeThickness { get; set; }
        public string PanelBoundaryStiffenerProfile { get; set; }
        public string PanelBoundaryStiffenerSide { get; set; }
        public string PanelBoundaryStiffenerSpacing { get; set; }
        public string PanelBoundaryWebPlateHeight { get; set; }
        public string PanelBoundaryWebPlateThickness { get; set; }
        public string PanelIdInComplex { get; set; }
        public string PanelType { get; set; }
        public string ProfileBoundaryFlangeHeight { get; set; }
        public string ProfileBoundaryFlangeThickness { get; set; }
        public string ProfileBoundaryStiffenerProfile { get; set; }
        public string ProfileBoundaryStiffenerSide { get; set; }
        public string ProfileBoundaryStiffenerSpacing { get; set; }
        public string ProfileBoundaryWebPlateHeight { get; set; }
        public string ProfileBoundaryWebPlateThickness { get; set; }
        public string ProfileOrthogonalGird1Edge { get; set; }
        public string ProfileOrthogonalGird1Edge_A { get; set; }
        public string ProfileOrthogonalGird1Edge_B { get; set; }
        public string ProfileOrthogonalGird1Edge_CutoutHeight { get; set; }
        public string ProfileOrthogonalGird1Edge_CutoutWidth { get; set; }
        public string ProfileOrthogonalGird1Edge_ElementLength { get; set; }
        public string ProfileOrthogonalGird1Edge_Radius { get; set; }
        public string ProfileOrthogonalGird2Edge { get; set; }
        public string ProfileOrthogonalGird2Edge_A { get; set; }
        public string ProfileOrthogonalGird2Edge_B { get; set; }
        public string ProfileOrthogonalGird2Edge_CutoutHeight { get; set; }
        public string ProfileOrthogonalGird2Edge_CutoutWidth { get; set; }
        public string ProfileOrthogonalGird2Edge_ElementLength { get; set; }
        public string ProfileOrthogonalGird2Edge_Radius { get; set; }
        public string ProfileOrthogonalGirdTotElemLenInFrame { get; set; }
        public string Radiussed { get; set; }
        public string WebFlangeConfiguration { get; set; }
        /// <summary>
        /// Starts empty rather than null, so callers can add spacings at once.
        /// </summary>
        public List<string> OrthogonalGirthFrameSpacingList { get; set; } = new List<string>();
        /// <summary>The element and node numbers the engine gave the opening panel.</summary>
        public string ElemIdInComplex { get; set; }
        /// <summary>
        /// Text like ElemIdInComplex, while the three ids after it are integers that read 0 until
        /// set.
        /// </summary>
        public string NodeIdInComplex { get; set; }
        public int NoelAllS { get; set; }
        public int OpeningStuctureId { get; set; }
        public int OpeningDbId { get; set; }
        #endregion

        #region Opening definition screen
        /// <summary>Whether the opening passed the checks when it was last applied.</summary>
        public DataAttribute<bool> IsValidationSuccessful { get; set; } = new DataAttribute<bool>(false);
        /// <summary>The web thickness and the model's direction the engine works D1 and D2 out with.</summary>
        public DataAttribute<double?> WebThickness { get; set; } = new DataAttribute<double?>(null);
        /// <summary>
        /// Starts at 0 while WebThickness starts null, so a new item has a direction but no
        /// thickness.
        /// </summary>
        public DataAttribute<int?> ModelDirection { get; set; } = new DataAttribute<int?>(0);
        /// <summary>The corner radius of the opening the preview draws; none when not given.</summary>
        public double? CornerRadius { get; set; }
        #endregion

        #endregion Properties
    }
}
