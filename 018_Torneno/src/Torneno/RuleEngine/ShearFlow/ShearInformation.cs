/*
 * Holds shear results for one segment: start and end coordinates, shear and DSF values, material,
 * thicknesses and related quantities. Every property reads and writes its own backing field with
 * no validation.
 */
namespace Csrs.RuleEngine.ShearFlow
{
    public class ShearInformation
    {
        /// <summary>
        /// Each end point is stored only by its Y and Z coordinates, with no X value.
        /// </summary>
        private double m_startY;
        public double StartY { get => m_startY; set => m_startY = value; }
        private double m_startZ;
        public double StartZ { get => m_startZ; set => m_startZ = value; }
        private double m_startShear;
        public double StartShear { get => m_startShear; set => m_startShear = value; }
        private double m_endY;
        public double EndY { get => m_endY; set => m_endY = value; }
        private double m_endZ;
        public double EndZ { get => m_endZ; set => m_endZ = value; }
        private double m_endShear;
        public double EndShear { get => m_endShear; set => m_endShear = value; }
        private string m_material;
        public string Material { get => m_material; set => m_material = value; }
        private double m_startDSF;
        public double StartDSF { get => m_startDSF; set => m_startDSF = value; }
        private double m_endDSF;
        public double EndDSF { get => m_endDSF; set => m_endDSF = value; }
        private double m_indeterminateShearFlow;
        public double IndeterminateShearFlow { get => m_indeterminateShearFlow; set => m_indeterminateShearFlow = value; }
        private bool m_isEppOnLBD;

        public bool IsEppOnLBD { get => m_isEppOnLBD; set => m_isEppOnLBD = value; }
        /// <summary>
        /// Net and gross thickness are stored separately, and nothing here keeps one below the
        /// other.
        /// </summary>
        private double m_netThickness;
        public double NetThickness { get => m_netThickness; set => m_netThickness = value; }
        private double m_eppLength;
        public double EppLength { get => m_eppLength; set => m_eppLength = value; }
        private double m_areaOfStfnrOnEppStrt;
        public double AreaOfStfnrOnEppStrt { get => m_areaOfStfnrOnEppStrt; set => m_areaOfStfnrOnEppStrt = value; }
        /// <summary>
        /// This value is not derived from StartShear or EndShear; callers must set it themselves.
        /// </summary>
        private double m_maxShearFlow;
        public double MaxShearFlow { get => m_maxShearFlow; set => m_maxShearFlow = value; }
        private double m_grossThickness;
        public double GrossThickness { get => m_grossThickness; set => m_grossThickness = value; }
        private double m_neutralAxisShearFlow;
        public double NeutralAxisShearFlow { get => m_neutralAxisShearFlow; set => m_neutralAxisShearFlow = value; }

        /// <summary>
        /// Only the neutral-axis shear flow is set explicitly. The other numeric fields already
        /// default to 0.0, IsEppOnLBD to false and Material to null, so this assignment changes
        /// nothing observable.
        /// </summary>
        public ShearInformation()
        {
            this.m_neutralAxisShearFlow = 0.0;
        }
    }

}
