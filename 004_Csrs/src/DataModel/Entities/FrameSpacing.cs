using System;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModelEntities.Model.BasicData.Validation;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Frame Spacing Information Structure
    /// </summary>
    public class FrameSpacing : Frame
    {
        private NDataAttribute<double> m_spacing;
        private DateTime m_lastUpdateTS;

        /// <summary>
        /// Constructor
        /// </summary>
        public FrameSpacing():base()
        {
            // Spacing is required, nullable and in millimetres.
            this.m_spacing = base.RegisterNewNullProperty<double>("Spacing", base.ValidateData, "Spacing", true, "mm", EnumInputType.Normal); //Actual Spacing of Frames
        }

        #region Public Properties
        /// <summary>
        /// Gets or Sets Spacing
        /// </summary>
        public NDataAttribute<double> Spacing
        {
            get { return m_spacing; }
            set 
            { 
                m_spacing = value;
                OnPropertyChanged(this, "Spacing");
            }
        }

        /// <summary>
        /// Gets or Sets Last Update Timestamp
        /// </summary>
        public override DateTime LastUpdateTS
        {
            // The field hides the base frame's stamp, so the two models keep separate values.
            get { return m_lastUpdateTS; }
            set
            { 
                m_lastUpdateTS = value;
                if ((DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0) &&
                    (!CsrsFrameworkHelper.DisableTSDateCheck()))
                {
                    m_lastUpdateTS = DateTime.Now;
                }
            }
        }
        #endregion

        #region ValidateObject
        /// <summary>
        /// Method to  Validate FrameSpacing properties
        /// </summary>
        /// <param name="key"></param>
        /// <param name="ErrorInfo"></param>
        /// <returns></returns>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            Root frameModels = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            FrameTableModel frameRuleModel = frameModels.BasicData.FrameRuleInfo;
            // With no rule frame table loaded there is nothing to check against, so every key
            // passes.
            if ((frameRuleModel.FSCollection == null) || frameRuleModel.FSCollection.Count == 0)
                return true;

            FrameRangeValidator frameRangeValidator = new FrameRangeValidator();
            RegisterValidator(frameRangeValidator);

            // Identity keys are never range-checked.
            if (key == "ID" || key == "RowID")
                return true;

            // Without a start frame no range can be formed, so other checks are skipped until one
            // is entered.
            if (this.StartFrame.Value == null)
                return true;

            int startFrame = (int)this.StartFrame.Value;
            if (string.CompareOrdinal(key, "EndFrame") == 0 ||
                string.CompareOrdinal(key, "Spacing") == 0 ||
                string.CompareOrdinal(key, "StartFrame") == 0)
            {
                // The validator receives the changed key, this row and the start frame already
                // cast to int.
                object[] args = { key, this, startFrame };
                string errorCode = frameRangeValidator.Validate(args);
                if (!string.IsNullOrEmpty(errorCode))
                {
                    // The code "N0000" is compared without regard to case and yields no error.
                    if (string.Compare(errorCode, "N0000", true) != 0)
                    {
                        // The error goes on the key the validator reports, which may differ from
                        // the key that was edited.
                        key = frameRangeValidator.Key;
                        // ErrorInfo is a by-value parameter, so the new error object only reaches
                        // the base call below, not the caller.
                        ErrorInfo = new CsrsValidationError(key, null, errorCode, this.GetType().Name, false, EnumErrorType.Error, EnumErrorCategory.Frame);
                    }
                }
            }

            return base.ValidateObject(key, ErrorInfo);
        }
        #endregion
    
        // The forms the hull girder loads screen's ruler reads: the range's first (reference) and
        // last frame, the position of its last frame, where it lies (aftmost, foremost) and its
        // extent along the ship.
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<int> ReferenceNo => StartFrame;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<int> FrameNo => EndFrame;
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double> ToFramePosition => new DataAttribute<double>(Region.Max);
        [Newtonsoft.Json.JsonIgnore]
        public (double Min, double Max) Region => (FrameTableModel.Instance?.FramePosition(StartFrame.Value) ?? 0, FrameTableModel.Instance?.FramePosition(EndFrame.Value) ?? 0);
        [Newtonsoft.Json.JsonIgnore]
        public FrameLocations Location
        {
            get
            {
                var ranges = FrameTableModel.Instance?.FSCollection;
                if (ranges == null || ranges.Count == 0) return FrameLocations.Mid;
                return ReferenceEquals(ranges[0], this) ? FrameLocations.A : ReferenceEquals(ranges[ranges.Count - 1], this) ? FrameLocations.F : FrameLocations.Mid;
            }
        }

        /// <summary>The shear force view's names (BasicData) of the row's first frame and its spacing.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public int? AddedFrameNo => StartFrame.Nvalue;
        [Newtonsoft.Json.JsonIgnore]
        public double? FrameLocationValue => Spacing.Nvalue;
        /// <summary>The bulkhead frame table's names of the range's first and last frames.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<int> FrameNumberFrom => StartFrame;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<int> FrameNumberTo => EndFrame;
    }

    /// <summary>Where a frame spacing range lies: aftmost (A), foremost (F), the extra ranges beyond them (FM aft, F2 forward) or between.</summary>
    public enum FrameLocations { A, F, FM, F2, Mid }
}
