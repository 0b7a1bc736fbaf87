/*
 * Holds one set of hull girder bending moments in hogging and sagging, each a named and described
 * attribute in kNm: still water, wave and total values, the permissible still water moments, and
 * the minimum and mid values. The constructor creates every attribute, passing each one the shared
 * ValidateData validator, and the public properties hand out those same objects. The JsonIgnore
 * properties at the end are read-only views for charts. Each one either wraps a current value in a
 * new nullable attribute or returns an existing attribute under a second name, so serialization
 * writes each value once.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    public class TotalBMItem : BaseItem
    {
        /// <summary>
        /// The hog, sag and total moments and the two calculated permissible moments use
        /// NDataAttribute, which may hold no value; the chart views below test HasValue before they
        /// read Value.
        /// </summary>
        private NDataAttribute<double> m_mswHog;
        private NDataAttribute<double> m_mwvHog;
        private NDataAttribute<double> m_mTotalHog;
        private NDataAttribute<double> m_mswSag;
        private NDataAttribute<double> m_mwvSag;
        private NDataAttribute<double> m_mTotalSag;

        private NDataAttribute<double> m_mswHogCalculated;
        private NDataAttribute<double> m_mswSagCalculated;

        /// <summary>
        /// The minimum and mid moments use plain DataAttribute and are created below through
        /// RegisterNewProperty instead of the nullable variant.
        /// </summary>
        private DataAttribute<double> m_mswHogMin;
        private DataAttribute<double> m_mswSagMin;
        private DataAttribute<double> m_mwvHogMid;
        private DataAttribute<double> m_mwvSagMid;

        public TotalBMItem()
        {
            ModelType = EnumModelType.SDS;
            // Each call passes the property name string, the shared ValidateData validator, a
            // description and the unit, and each name string matches the public property that
            // exposes the field.
            m_mswHog = RegisterNewNullProperty<double>("MswHog", ValidateData, "Hogging Still water bending moment", "kNm", EnumInputType.OtherInput);
            m_mwvHog = RegisterNewNullProperty<double>("MwvHog", ValidateData, "Vertical wave bending moment in hogging condition, Mwv_h", "kNm", EnumInputType.OtherInput);
            m_mTotalHog = RegisterNewNullProperty<double>("MTotalHog", ValidateData, "Total Bending Moment Hogging", "kNm", EnumInputType.OtherInput);

            m_mswSag = RegisterNewNullProperty<double>("MswSag", ValidateData, "Sagging Still water bending moment", "kNm", EnumInputType.OtherInput);
            m_mwvSag = RegisterNewNullProperty<double>("MwvSag", ValidateData, "Vertical wave bending moment in sagging condition, Mwv_s", "kNm", EnumInputType.OtherInput);
            m_mTotalSag = RegisterNewNullProperty<double>("MTotalSag", ValidateData, "Total Bending Moment Sagging", "kNm", EnumInputType.OtherInput);

            m_mswHogCalculated = RegisterNewNullProperty<double>("MswHogCalculated", ValidateData, "Permissible bending moment in hogging conditions", "kNm", EnumInputType.OtherInput);
            m_mswSagCalculated = RegisterNewNullProperty<double>("MswSagCalculated", ValidateData, "Permissible bending moment in sagging conditions", "kNm", EnumInputType.OtherInput);

            m_mswHogMin = RegisterNewProperty<double>("MswHogMin", ValidateData, "Minimum still water bending moment in hogging condition", "kNm", EnumInputType.OtherInput);
            m_mswSagMin = RegisterNewProperty<double>("MswSagMin", ValidateData, "Minimum still water bending moment in sagging condition", "kNm", EnumInputType.OtherInput);
            m_mwvHogMid = RegisterNewProperty<double>("MwvHogMid", ValidateData, "Vertical wave bending moment in hogging condition, Mwv_h-mid", "kNm", EnumInputType.OtherInput);
            m_mwvSagMid = RegisterNewProperty<double>("MwvSagMid", ValidateData, "Vertical wave bending moment in sagging condition, Mwv_s-mid", "kNm", EnumInputType.OtherInput);
        }

        /// <summary>
        /// Setters swap the whole attribute object rather than its value, so a replacement keeps
        /// its own description and unit instead of the ones given in the constructor.
        /// </summary>
        public NDataAttribute<double> MswHog { get => m_mswHog; set => m_mswHog = value; }
        public NDataAttribute<double> MwvHog { get => m_mwvHog; set => m_mwvHog = value; }
        public NDataAttribute<double> MTotalHog { get => m_mTotalHog; set => m_mTotalHog = value; }
        public NDataAttribute<double> MswSag { get => m_mswSag; set => m_mswSag = value; }
        public NDataAttribute<double> MwvSag { get => m_mwvSag; set => m_mwvSag = value; }
        public NDataAttribute<double> MTotalSag { get => m_mTotalSag; set => m_mTotalSag = value; }
        public DataAttribute<double> MwvHogMid { get => m_mwvHogMid; set => m_mwvHogMid = value; }
        public DataAttribute<double> MwvSagMid { get => m_mwvSagMid; set => m_mwvSagMid = value; }
        public DataAttribute<double> MswHogMin { get => m_mswHogMin; set => m_mswHogMin = value; }
        public DataAttribute<double> MswSagMin { get => m_mswSagMin; set => m_mswSagMin = value; }
        public NDataAttribute<double> MswHogCalculated { get => m_mswHogCalculated; set => m_mswHogCalculated = value; }
        public NDataAttribute<double> MswSagCalculated { get => m_mswSagCalculated; set => m_mswSagCalculated = value; }
    
        // The report charts' names of the hogging and sagging moments (still water, wave, total), empty where not calculated.
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double?> Mswh => new DataAttribute<double?>(MswHog.HasValue ? MswHog.Value : (double?)null);
        /// <summary>
        /// Like Mswh above, every read builds a fresh DataAttribute&lt;double?&gt;: with MswHog
        /// empty the view holds null, and with MswHog at 1500 it holds 1500. Assigning to a view
        /// never changes the source attribute.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double?> Mwvh => new DataAttribute<double?>(MwvHog.HasValue ? MwvHog.Value : (double?)null);
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double?> MTotalH => new DataAttribute<double?>(MTotalHog.HasValue ? MTotalHog.Value : (double?)null);
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double?> Msws => new DataAttribute<double?>(MswSag.HasValue ? MswSag.Value : (double?)null);
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double?> Mwvs => new DataAttribute<double?>(MwvSag.HasValue ? MwvSag.Value : (double?)null);
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<double?> MTotalS => new DataAttribute<double?>(MTotalSag.HasValue ? MTotalSag.Value : (double?)null);
        /// <summary>
        /// MWaveHogging returns the MwvHog object itself rather than a copy, so a change made
        /// through either name shows up in the other.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> MWaveHogging => MwvHog;
}
}
