using System;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// This class contains frame information  such as start frame and end frame
    /// </summary>
    public class Frame : BaseItem
    {
        private DataAttribute<int> m_rowId;
        private DataAttribute<int> m_id;
        private NDataAttribute<int> m_startFrameNo;
        private NDataAttribute<int> m_endFrameNo;
        private bool m_Isselected;

        private DateTime m_lastUpdateTS;

        public Frame()
            : base()
        {
            // ID and RowID have no display name and are not required; start and end frame are
            // required and may hold no value.
            this.m_id = base.RegisterNewProperty<int>("ID", base.ValidateData, null, false, null, EnumInputType.Normal);
            this.m_rowId = base.RegisterNewProperty<int>("RowID", base.ValidateData, null, false, null, EnumInputType.Normal);
            this.m_startFrameNo = base.RegisterNewNullProperty<int>("StartFrame", base.ValidateData, "Start Frame", true, null, EnumInputType.Normal);
            this.m_endFrameNo = base.RegisterNewNullProperty<int>("EndFrame", base.ValidateData, "End Frame", true, null, EnumInputType.Normal);
        }

        /// <summary>
        /// Gets or Sets Row Id
        /// </summary>
        [JsonIgnore]
        public DataAttribute<int> RowID
        {
            // RowID is left out of JSON, so it is not restored on load and must be reassigned
            // afterwards.
            get { return m_rowId; }
            set { m_rowId = value; }
        }

        /// <summary>
        /// Gets or Sets ID
        /// </summary>
        public DataAttribute<int> ID
        {
            get { return m_id; }
            set { m_id = value; }
        }

        /// <summary>
        /// Gets or Sets Start frame number
        /// </summary>
        public NDataAttribute<int> StartFrame
        {
            get { return m_startFrameNo; }
            set
            {
                m_startFrameNo = value;
                OnPropertyChanged(this, "StartFrame");
            }
        }

        /// <summary>
        /// Gets or Sets End frame number
        /// </summary>
        public NDataAttribute<int> EndFrame
        {
            get { return m_endFrameNo; }
            set
            {
                m_endFrameNo = value;
                OnPropertyChanged(this, "EndFrame");
            }
        }

        /// <summary>The shear force view model's names (BasicData) of the first and last frame of a spacing row.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<int> From => StartFrame;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<int> To => EndFrame;

        /// <summary>
        /// Gets or Sets selected Frame
        /// </summary>
        [JsonIgnore]
        public bool IsSelected
        {
            // Selection is a view state only and is never written to JSON.
            get { return m_Isselected; }
            set
            {
                m_Isselected = value;
                OnPropertyChanged(this, "IsSelected");
            }
        }

        /// <summary>
        /// Gets or Sets Last update Time Stamp
        /// </summary>
        public override DateTime LastUpdateTS
        {
            get { return m_lastUpdateTS; }
            set
            {
                m_lastUpdateTS = value;
                // A past stamp becomes the current time unless the framework check is disabled.
                if ((DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0) &&
                    (!CsrsFrameworkHelper.DisableTSDateCheck()))
                {
                    m_lastUpdateTS = DateTime.Now;
                }
            }
        }
    }
}
