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

        /// <summary>The batch's names of the frame (component), the default, the moment and the target.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<int> ComponentID => new LinkedAttribute<int>(FrameNumber, v => FrameNumber = v);
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> DefaultBM => new LinkedAttribute<double>(Value_Default, v => Value_Default = v);
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> Moment => new LinkedAttribute<double>(Value, v => Value = v);
        [Newtonsoft.Json.JsonIgnore] public int HGTID { get => TargetId; set => TargetId = value; }
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> TargetBM => new LinkedAttribute<double>(Value, v => Value = v);
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> OriginalTargetBM => new LinkedAttribute<double>(Value_Default, v => Value_Default = v);
        [Newtonsoft.Json.JsonIgnore] public bool IsTargetBMModified { get => IsAdjustmentVisible; set => IsAdjustmentVisible = value; }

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

    /// <summary>An attribute whose value is an entity's own member (the batch re-run's names of entity values).</summary>
    public sealed class LinkedAttribute<T> : DataAttribute<T>
    {
        private readonly System.Action<T> m_set;

        public LinkedAttribute(T value, System.Action<T> set) : base(value) { m_set = set; }

        public override T Value { get => base.Value; set { base.Value = value; m_set(value); } }
    }
}
