using System;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Common.CommonEntities.Enumeration;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// This class represents the model for Frame Location Information
    /// </summary>
    public class FrameLocation : BaseItem
    {
        private DataAttribute<int> m_frameSpacingId;
        private DataAttribute<int> m_frameLocid;
        private DataAttribute<int> m_frameNumber;
        private NDataAttribute<double> m_frameNumberDouble;
        private DataAttribute<double> m_distFromAP;
        private DataAttribute<double> m_distFromAE;
        private DataAttribute<double> m_ruleLength;
        private DataAttribute<string> m_textID;
        private DataAttribute<double> m_xl;
        private DataAttribute<int> m_byType;
        private bool m_Isselected;
        private DateTime m_lastUpdateTS;

        /// <summary>
        /// Constructor
        /// </summary>
        public FrameLocation()
            : base()
        {
            // Sets the model type before registering properties so that registration sees the
            // right type.
            this.ModelType = EnumModelType.FrameLocationInformation;
            this.m_frameSpacingId = RegisterNewProperty<int>("FrameSpacingID", base.ValidateData, null, false, null, EnumInputType.Normal);
            this.m_frameLocid = RegisterNewProperty<int>("FrameLocationID", base.ValidateData, null, false, null, EnumInputType.Normal);
            this.m_frameNumber = RegisterNewProperty<int>("FrameNumber", base.ValidateData, "Frame Number", false, null, EnumInputType.Normal);
            this.m_ruleLength = RegisterNewProperty<double>("RuleLength", ValidateData, "Rule Length", false, null, EnumInputType.Normal);
            // Both distances are registered in metres, while frame spacing is registered in
            // millimetres.
            this.m_distFromAP = RegisterNewProperty<double>("DistanceFromAP", ValidateData, "Distance From AP", "m", EnumInputType.Normal);
            this.m_distFromAE = RegisterNewProperty<double>("DistanceFromAE", ValidateData, "Distance From AE", "m", EnumInputType.Normal);
            // Frame number as a nullable double, kept next to the integer frame number.
            this.m_frameNumberDouble = RegisterNewNullProperty<double>("FrameNumberDouble", ValidateData, null, false, null, EnumInputType.Normal);
            this.m_textID = RegisterNewProperty<string>("TextID", ValidateData, null, false, null, EnumInputType.Normal);
            this.m_xl = RegisterNewProperty<double>("XL", ValidateData, "X/L", false, null, EnumInputType.Normal);
            this.m_byType = RegisterNewProperty<int>("ByType", ValidateData, null, false, null, EnumInputType.Normal);
        }

        #region Public Properties

        public DataAttribute<int> FrameLocationID
        {
            get { return this.m_frameLocid; }
            set { this.m_frameLocid = value; }
        }

        public DataAttribute<int> FrameSpacingID
        {
            get { return this.m_frameSpacingId; }
            set { this.m_frameSpacingId = value; }
        }

        /// <summary>
        /// Setters in this class raise no change notification except for IsSelected.
        /// </summary>
        public DataAttribute<int> FrameNumber
        {
            get { return this.m_frameNumber; }
            set
            {
                this.m_frameNumber = value;
            }
        }

        public NDataAttribute<double> FrameNumberDouble
        {
            get { return m_frameNumberDouble; }
            set
            {
                m_frameNumberDouble = value;
            }
        }

        /// <summary>The frame's X (from the AP), as the compartment points compare theirs with it.</summary>
        [JsonIgnore]
        public DataAttribute<double> FrameLocationAdjusted => DistanceFromAP;
        /// <summary>The compartment grid's names: the frame's number and its longitudinal place.</summary>
        [Newtonsoft.Json.JsonIgnore] public int FrameID => FrameNumber.Value;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> X => DistanceFromAP;

        public DataAttribute<double> DistanceFromAP
        {
            get { return this.m_distFromAP; }
            set { this.m_distFromAP = value; }
        }

        public DataAttribute<double> DistanceFromAE
        {
            get { return this.m_distFromAE; }
            set { this.m_distFromAE = value; }
        }

        public DataAttribute<double> RuleLength
        {
            get { return this.m_ruleLength; }
            set { this.m_ruleLength = value; }
        }

        /// <summary>
        /// Distance from AE as a fraction of LPP.
        /// </summary>
        public DataAttribute<double> XL
        {
            get { return this.m_xl; }
            set { this.m_xl = value; }
        }

        /// <summary>
        /// Position of the location in the table, counted from 1 at the first frame.
        /// </summary>
        public DataAttribute<int> ByType
        {
            get { return this.m_byType; }
            set { this.m_byType = value; }
        }

        public DataAttribute<string> TextID
        {
            get { return this.m_textID; }
            set { this.m_textID = value; }
        }

        [JsonIgnore]
        public bool IsSelected
        {
            get { return this.m_Isselected; }
            set
            {
                this.m_Isselected = value;
                OnPropertyChanged(this, "IsSelected");
            }
        }

        /// <summary>
        /// Last Update Time stamp
        /// </summary>
        public override DateTime LastUpdateTS
        {
            get { return m_lastUpdateTS; }
            set
            {
                m_lastUpdateTS = value;
                // As in the other models, a stamp earlier than now is raised to the current time
                // unless the check is disabled.
                if ((DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0) &&
                    (!CsrsFrameworkHelper.DisableTSDateCheck()))
                {
                    m_lastUpdateTS = DateTime.Now;
                }
            }
        }

        #endregion


        /// <summary>Other names of the frame number and of its x location (distance from AP).</summary>
        [JsonIgnore]
        public int FrameNo => FrameNumber.Value;
        [JsonIgnore]
        public double XLocation => DistanceFromAP.Value;
        [Newtonsoft.Json.JsonIgnore] public double XCoordinate => XLocation;
        [JsonIgnore]
        public double LocationX => DistanceFromAP.Value;

        /// <summary>The bulkhead at this frame, where a compartment region ends; None for other frames.</summary>
        public BHDType BhdType { get; set; }

        /// <summary>The role the frame is marked with (deck or base frame of the compartments).</summary>
        public FingerPrintPosition FingerPrint { get; set; }
    
        /// <summary>The report charts' names: the frame's distance from the AP and its spacing range.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public double FrameLocationValue => DistanceFromAP.Value;
        [Newtonsoft.Json.JsonIgnore]
        public int FrameSpace2SF => FrameSpacingID.Value;
        // The forms the hull girder loads screen reads: the frame's position from the AP.
        [Newtonsoft.Json.JsonIgnore]
        public FrameLocation Location => this;
        /// <summary>The frame's number and its position from the AP (m), as the compartment screen matches and places frames.</summary>
        [Newtonsoft.Json.JsonIgnore] public int Frame_ID => FrameNumber.Value;
        public DataAttribute<double> GetFrameAchorageRealValue() => DistanceFromAP;
        [Newtonsoft.Json.JsonIgnore]
        public double FramePosition => DistanceFromAP.Value;

        /// <summary>The shear force view's names (BasicData) of the frame and its distance from the aft end.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int AddedFrameNo => FrameNumber.Value;
    }
}
