using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// A frame-wise target bending moment of a hull girder target: the rule engine's value (the
    /// default) and the value kept, with a marker that shows it differs from its default.
    /// Written from its callers (the hull girder target screen).
    /// </summary>
    public class BendingMoment : BaseItem
    {
        private double m_Value;

        public int FrameNumber { get; set; }
        public int TargetId { get; set; }
        public double Value_Default { get; set; }

        public double Value
        {
            get { return m_Value; }
            set
            {
                m_Value = value;
                IsAdjustmentVisible = value != Value_Default;
                OnPropertyChanged("Value");
            }
        }

        public bool IsAdjustmentVisible { get; set; }
    }
}
