using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// MaxSWBMForUS as BendingMomentValidator reads it (the fields of MaxSWBMForUS.cs). (MaxSWBMForUS.cs belongs to another version of the
    /// program: it rests on ConfigLoadCase, AddValidationRules, SwbmValidator, GetFrameValue, GetErrorCode, SetErrorInfoToCsrsValidationError,
    /// ValidateObjectHook, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class MaxSWBMForUS : BaseItem
    {
        private NDataAttribute<int> m_frameNo;
        private NDataAttribute<int> m_offset;
        private NDataAttribute<double> m_seagoingSag;

        public MaxSWBMForUS()
        {
            m_frameNo = RegisterNewNullProperty<int>("FrameNo", ValidateData, "Frame No", false, null, EnumInputType.TEXTBOX);
            m_offset = RegisterNewNullProperty<int>("Offset", ValidateData, "Offset", "mm", EnumInputType.TEXTBOX);
            m_seagoingSag = RegisterNewNullProperty<double>("SeagoingSag", ValidateData, "Seagoing Sag", "kNm", EnumInputType.TEXTBOX);
        }

        public NDataAttribute<int> FrameNo
        {
            get { return m_frameNo; }
            set { m_frameNo = value; }
        }

        public NDataAttribute<int> Offset
        {
            get { return m_offset; }
            set { m_offset = value; }
        }

        public NDataAttribute<double> SeagoingSag
        {
            get { return m_seagoingSag; }
            set { m_seagoingSag = value; }
        }
    }
}
