using System;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.DataModel;
using Csrs.DataModelEntities.Model.BasicData.Validation;
using Newtonsoft.Json;
namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// A run of web frames between a start and end frame, with the number of frame spaces between
    /// web frames, checked against the model's frame tables.
    /// </summary>
    public class WebFrameSpacing : Frame
    {
        #region Prpoperites

        private DataAttribute<FrameType> m_frameType;
        private DataAttribute<EnumCompartmentRegion> m_region;
        #endregion
        private NDataAttribute<double> m_noOfFSBtwnWF;

        private string m_UniqueID = null;


        /// <summary>
        /// The base constructor must run first, because StartFrame and EndFrame come from Frame and
        /// are used when expanding properties below.
        /// </summary>
        public WebFrameSpacing()
            :
            base()
        {
            m_frameType = RegisterNewProperty<FrameType>("FrameType", this.ValidateData);
            // This is read just after registration, so Region is created only when the registered
            // FrameType already holds vpwtbhd; otherwise Region is null and callers must check for
            // that.
            if (m_frameType.Value == Csrs.Common.CommonEntities.Enumeration.FrameType.vpwtbhd)
            {
                m_region = RegisterNewProperty<EnumCompartmentRegion>("Region", this.ValidateData, "Region");
            }
            else
            {
                m_region = null;
            }
            m_noOfFSBtwnWF = RegisterNewNullProperty<double>("NoOfFSBtwnWF", this.ValidateData, "G00062");
            // Expanding 
            base.ExpandProperites(new string[] { this.StartFrame.PropertyName, this.EndFrame.PropertyName, m_noOfFSBtwnWF.PropertyName });
        }
        /// <summary>
        /// Get or Set the Frame type.{Web/Non webframe}
        /// </summary>
        public DataAttribute<FrameType> FrameType
        {
            get { return m_frameType; }
            set { m_frameType = value; }
        }
        /// <summary>
        /// Get or Set the region.
        /// </summary>
        public DataAttribute<EnumCompartmentRegion> Region
        {
            get { return m_region; }
            set { m_region = value; }
        }

        /// <summary>
        /// Get or Set the NofsbtwnWf
        /// </summary>
        public NDataAttribute<double> NoOfFSBtwnWF
        {
            get { return m_noOfFSBtwnWF; }
            set
            {
                // Copies only the nullable value into the existing attribute, so its registration
                // and validation hookup stay in place.
                m_noOfFSBtwnWF.Nvalue = value.NullableValue;
                NotifyPropertyChanged("NoOfFSBtwnWF");
            }
        }
        /// <summary>
        /// Get the unique ID for the frame.
        /// </summary>
        [JsonIgnore]
        public override string UniqueID
        {
            // Built from this object's unique id followed by the web frame table key whose list
            // holds this spacing. SingleOrDefault throws if more than one key holds it.
            get
            {
                Root modelRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                m_UniqueID = base.UniqueID + modelRoot.WebFrameTableModel.WebFSCollection.Where(p => p.Value.Contains(this)).SingleOrDefault().Key.ToString();
                return m_UniqueID;
            }
        }


        /// <summary>
        /// Only the three range keys get a range check; any other key goes straight to the base
        /// validation.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            Root modelRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            FrameTableModel FrameTableData = modelRoot.FrameTableModel;
            WebFrameTableModel WebFrameTableData = modelRoot.WebFrameTableModel;
            // The key of the table entry holding this spacing, used as the prefix in the error
            // text.
            FrameType WebFrameType = modelRoot.WebFrameTableModel.WebFSCollection.Where(p => p.Value.Contains(this)).SingleOrDefault().Key;

            FrameRangeValidator rangeValidator = new FrameRangeValidator();
            // The validator has to be loaded with this spacing's state before it can give an error
            // code.
            this.RegisterValidator(rangeValidator);

            if (null != this.ID)
            {
                object nodeID = this.ID.Value;
                if (string.CompareOrdinal(key, "EndFrame") == 0 || string.CompareOrdinal(key, "StartFrame") == 0 || string.CompareOrdinal(key, "NoOfFSBtwnWF") == 0)
                {
                    string sErrCdeRng = rangeValidator.Validate(new object[] { key, this, nodeID });
                    // An empty code or "N0000", compared ignoring case, means no range error.
                    if (!string.IsNullOrEmpty(sErrCdeRng) && string.Compare(sErrCdeRng, "N0000", true) != 0)
                    {
                        // The error is reported against the validator's StartFrame key, whichever
                        // range field caused it.
                        key = rangeValidator.Key;
                        ErrorInfo = new CsrsValidationError(key, WebFrameType.ToString() + ":", sErrCdeRng, this.GetType().Name);

                    }
                }
            }
            // Base validation always runs, with the range error passed along when one was found.
            return base.ValidateObject(key, ErrorInfo);
        }
        // Members the modeler reads.
        /// <summary>The web frame table's names: the row's aft (start) and fore (end) frames, and their cells.</summary>
        [JsonIgnore] public NDataAttribute<int> m_ftFrameAft => StartFrame;
        [JsonIgnore] public NDataAttribute<int> m_ftFrameFore => EndFrame;
        [JsonIgnore] public NDataAttribute<int>[] AftFrameAttributes => new[] { StartFrame };
        [JsonIgnore] public NDataAttribute<int>[] ForeFrameAttributes => new[] { EndFrame };
        /// <summary>The web frame table's names: the table the row belongs to, its web length (not mandatory) and its
        /// frame spacings between web frames.</summary>
        private DataAttribute<int?> m_webLength;
        [JsonIgnore] public WebFrameTableModel WebFrameTable { get; set; }
        [JsonIgnore] public DataAttribute<int?> WebLength => m_webLength ?? (m_webLength = RegisterNewProperty<int?>("WebLength", null, null, false));
        [JsonIgnore] public NDataAttribute<double> FrameSpacing => NoOfFSBtwnWF;
        /// <summary>Where a row starts in its zone by default (the end frame of the row before it), where it starts, how that
        /// was given, and the web frame it stands for.</summary>
        [JsonIgnore] public double DefaultPosition { get; set; }
        [JsonIgnore] public double ActualPosition { get; set; }
        [JsonIgnore] public EnumInputType Input { get; set; }
        [JsonIgnore] public object WebFrame { get; set; }

        /// <summary>The row joins the web frame table.</summary>
        public void SetParentEntity(WebFrameTableModel table) => WebFrameTable = table;

        /// <summary>How many web spacings the row repeats (its loop count), and the options the vessel and the required
        /// deadweight give for it.</summary>
        [JsonIgnore] public WebLoopOption WebSpacingLoopCount { get; } = new WebLoopOption();
        [JsonIgnore] public WebLoopOption WebLoopOptionVessel { get; } = new WebLoopOption();
        [JsonIgnore] public WebLoopOption WebLoopReguiredDWT { get; } = new WebLoopOption();
        public NDataAttribute<double> SpacingPercentage { get; } = new NDataAttribute<double>();
        public NDataAttribute<double> RefInnerHullPC { get; } = new NDataAttribute<double>();

        /// <summary>The web frame table's other names of the row: its number (RowID) and its range (start and end frames);
        /// and the number of the row whose profile a row inserted beside it takes.</summary>
        [JsonIgnore] public DataAttribute<int> RowIndex => RowID;
        [JsonIgnore] public NDataAttribute<int> StartRange => StartFrame;
        [JsonIgnore] public NDataAttribute<int> EndRange => EndFrame;
        [JsonIgnore] public DataAttribute<int> ProfileCheckCommand { get; } = new DataAttribute<int>();
        /// <summary>The defaults step's names: the row's id and number, its spacing (frame spaces between web frames, also as
        /// its spacing on the drawing, and read as its frame count: null while not given), and the table it belongs to.</summary>
        [JsonIgnore] public DataAttribute<int> Id => ID;
        [JsonIgnore] public DataAttribute<int> FrameNumber => RowID;
        [JsonIgnore] public NDataAttribute<double> SpacingOnSDS => NoOfFSBtwnWF;
        [JsonIgnore] public DataAttribute<double?> FrameCount => new DataAttribute<double?>(NoOfFSBtwnWF.Nvalue);
        [JsonIgnore] public WebFrameTableModel freeboard { get => WebFrameTable; set => WebFrameTable = value; }

        /// <summary>A deleted row's number and profile flag: nobody listens to their changes any more.</summary>
        public static void RemoveEventForProfileFlag(DataAttribute<int> flag) => flag.RemoveSubscription();

        /// <summary>A deleted row's range: the error its range check gave goes.</summary>
        public static void RemoveRuleForStartandEndRange(NDataAttribute<int> range) => range.ClearError();
    }

    /// <summary>A loop count of a web frame spacing row: its number, how it was given, and who listens to its changes.</summary>
    public class WebLoopOption
    {
        private int m_number;

        public event EventHandler Changed;

        public int WebLoopOptionNumber
        {
            get { return m_number; }
            set { m_number = value; Changed?.Invoke(this, EventArgs.Empty); }
        }

        public EnumInputType NaMeta { get; set; }

        /// <summary>The most repetitions the option allows: its number.</summary>
        public int CalculateMaximumIterationAllowed() => m_number;

        public void RemoveSubscription() => Changed = null;
    }
}
