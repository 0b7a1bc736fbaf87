using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Serializable like the scantling entity. Point3D and every DataAttribute payload, including
    /// the two enums, must also be serializable.
    /// </summary>
    [Serializable]
    public class IntermediatePressure
    {
        private DataAttribute<int> m_sectionId;
        private Point3D m_lcp;
        private DataAttribute<AssessmentType> m_assessement;
        private DataAttribute<StrakeTypes> m_memberType;
        private DataAttribute<bool> m_isOuterShell;
        /// <summary>
        /// A plain double, unlike the other members, so it carries no description or unit and is
        /// copied by value when the object is cloned.
        /// </summary>
        private double m_ePPandHorizontalPlaneAngle;
        private DataAttribute<bool> m_isDoubleSkin;

        /// <summary>
        /// Defaults: section 0, both flags false, angle 0.0. The two enum attributes come from the
        /// parameterless constructor, so their initial value is whatever that constructor sets.
        /// </summary>
        public IntermediatePressure()
        {
            m_assessement = new DataAttribute<AssessmentType>();
            m_lcp = new Point3D();
            m_sectionId = new DataAttribute<int>(0);
            m_memberType = new DataAttribute<StrakeTypes>();
            m_isOuterShell = new DataAttribute<bool>(false);
            m_ePPandHorizontalPlaneAngle = 0.0;
            m_isDoubleSkin = new DataAttribute<bool>(false);
        }

        public DataAttribute<AssessmentType> Assessement
        {
            get
            {
                return m_assessement;
            }

            set
            {
                m_assessement = value;
            }
        }

        /// <summary>The load point a calculator added to this pressure works at (Lcp).</summary>
        public Point3D CurrentLoadPoint { get => Lcp; set => Lcp = value; }

        /// <summary>Runs a pressure calculator on this load point (Accept).</summary>
        public void AddCalculator(ADataModelRuleCalculator calculator) => Accept(calculator);

        public Point3D Lcp
        {
            get
            {
                return m_lcp;
            }

            set
            {
                m_lcp = value;
            }
        }

        public DataAttribute<int> SectionId
        {
            get
            {
                return m_sectionId;
            }

            set
            {
                m_sectionId = value;
            }
        }

        public DataAttribute<StrakeTypes> MemberType
        {
            get
            {
                return m_memberType;
            }

            set
            {
                m_memberType = value;
            }
        }

        public DataAttribute<bool> IsOuterShell
        {
            get
            {
                return m_isOuterShell;
            }

            set
            {
                m_isOuterShell = value;
            }
        }

        /// <summary>
        /// The value is stored as given. Nothing here checks or converts its range or whether it is
        /// in degrees or radians.
        /// </summary>
        public double EPPandHorizontalPlaneAngle
        {
            get
            {
                return m_ePPandHorizontalPlaneAngle;
            }

            set
            {
                m_ePPandHorizontalPlaneAngle = value;
            }
        }

        public DataAttribute<bool> IsDoubleSkin
        {
            get
            {
                return m_isDoubleSkin;
            }

            set
            {
                m_isDoubleSkin = value;
            }
        }

        /// <summary>
        /// Visitor entry point: the calculator handles this instance through
        /// VisitIntermediatePressure. A null calculator throws NullReferenceException.
        /// </summary>
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.VisitIntermediatePressure(this);
        }

        /// <summary>
        /// Clones this object
        /// </summary>
        /// <returns>Returns the cloned object</returns>
        public IntermediatePressure Clone()
        {
            // Shallow copy. The angle is copied by value. Lcp and the attribute fields are shared
            // with the original if their types are classes, so changing their contents in place
            // affects both objects.
            return (IntermediatePressure)this.MemberwiseClone();
        }

        /// <summary>The load calculation point and the assessment, as the pressure calculations read them.</summary>
        public Point3D Location => Lcp;
        public AssessmentType Assessment => Assessement.Value;

        // The load point under the names the internal pressure rules (017 InternalPressure.PressureTable) give it.
        [Newtonsoft.Json.JsonIgnore] public Point3D LongRefPntVertex => Lcp;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<Point3D> LongitudinalReferenceId => new DataAttribute<Point3D>(Lcp);
        /// <summary>Set where a hold of a bulk carrier is to take the dry bulk cargo pressures.</summary>
        public bool IsDryBulk { get; set; }
        /// <summary>The section of the load point, by which the tank testing rules look up the hold's section.</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<int> CargoHoldNumber => SectionId;
        [Newtonsoft.Json.JsonIgnore] public Point3D LoadPoint => Lcp;
    }
}
