/*
 * Holds an integer ID and seven measurements as attribute objects: the constructor runs Initilize,
 * which creates each one through the BaseItem registration helpers with ValidateData and a display
 * label, and the properties then hand out those same objects. Only the ID uses the non-nullable
 * form; the six double measurements and the radius use the nullable one.
 */
using Csrs.Common.Base;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    public class CorrDataModel : BaseItem
    {
        /// <summary>
        /// Registered with RegisterNewProperty, so it is the only non-nullable attribute in this
        /// class.
        /// </summary>
        private DataAttribute<int> m_InteranalID;
        private NDataAttribute<double> m_a1;
        private NDataAttribute<double> m_a2;
        private NDataAttribute<double> m_e1;
        private NDataAttribute<double> m_e2;
        private NDataAttribute<double> m_c;
        private NDataAttribute<double> m_d;
        /// <summary>
        /// Radius is the one measurement stored as int rather than double, though its label also
        /// gives millimetres.
        /// </summary>
        private NDataAttribute<int> m_radius;

        public CorrDataModel() : base()
        {
            // Must run here: every field stays null until Initilize assigns it, so a property read
            // before this call would return null.
            Initilize();
        }

        /// <summary>
        /// Get or set Internal id.
        /// </summary>
        public DataAttribute<int> ID
        {
            get => m_InteranalID;
            // Assigning replaces only the field reference; the new object does not go through the
            // registration in Initilize.
            set => m_InteranalID = value;
        }

        /// <summary>
        /// Get or set "a1".
        /// </summary>
        public NDataAttribute<double> DimensionA1
        {
            get => m_a1;
            set => m_a1 = value;
        }

        /// <summary>
        /// Get or set "a2".
        /// </summary>
        public NDataAttribute<double> DimensionA2
        {
            get => m_a2;
            set => m_a2 = value;
        }
        /// <summary>
        /// Get or set "e1".
        /// </summary>
        public NDataAttribute<double> OffsetE1
        {
            get => m_e1;
            set => m_e1 = value;
        }
        /// <summary>
        /// Get or set "e2".
        /// </summary>
        public NDataAttribute<double> OffsetE2
        {
            get => m_e2;
            set => m_e2 = value;
        }
        /// <summary>
        /// Get or set "c".
        /// </summary>
        public NDataAttribute<double> DimensionC
        {
            get => m_c;
            set => m_c = value;
        }
        /// <summary>
        /// Get or set "d".
        /// </summary>
        public NDataAttribute<double> DimensionD
        {
            get => m_d;
            set => m_d = value;
        }
        /// <summary>
        /// Get or set Radius.
        /// </summary>
        public NDataAttribute<int> Radius
        {
            get => m_radius;
            set => m_radius = value;
        }

        /// <summary>
        /// Create DataAttribute's
        /// </summary>
        private void Initilize()
        {
            m_InteranalID = RegisterNewProperty<int>(nameof(ID), ValidateData, "ID");
            // Each measurement is keyed by nameof its property, so renaming a property keeps the
            // key in step, and its label carries the unit in millimetres.
            m_a1 = RegisterNewNullProperty<double>(nameof(DimensionA1), ValidateData, "a1(mm)");
            m_a2 = RegisterNewNullProperty<double>(nameof(DimensionA2), ValidateData, "a2(mm)");
            m_e1 = RegisterNewNullProperty<double>(nameof(OffsetE1), ValidateData, "e1(mm)");
            m_e2 = RegisterNewNullProperty<double>(nameof(OffsetE2), ValidateData, "e2(mm)");
            m_c = RegisterNewNullProperty<double>(nameof(DimensionC), ValidateData, "c(mm)");
            m_d = RegisterNewNullProperty<double>(nameof(DimensionD), ValidateData, "d(mm)");
            m_radius = RegisterNewNullProperty<int>(nameof(Radius), ValidateData, "Radius(mm)");
        }
    }
}
