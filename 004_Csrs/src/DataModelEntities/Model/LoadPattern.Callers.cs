using Csrs.Common.Base;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// What GmLoadModel and LoadControlKr read of their pattern and LoadPattern.cs lacks: whether the pattern is used in the FE analysis
    /// (an LM of -1 is then an error).
    /// </summary>
    public partial class LoadPattern
    {
        private DataAttribute<bool> m_IsFEM = new DataAttribute<bool>(false);

        public DataAttribute<bool> IsFEM
        {
            get { return m_IsFEM; }
            set { m_IsFEM = value; }
        }

        // The pattern particulars and hydrodynamic loads ModelManager.GetLoadPatternsByAnalysisType copies.
        public DataAttribute<double> Trim { get; set; } = new DataAttribute<double>();
        public DataAttribute<string> Set { get; set; } = new DataAttribute<string>();
        public DataAttribute<string> Description { get; set; } = new DataAttribute<string>();
        public DataAttribute<double> Deadweight { get; set; } = new DataAttribute<double>();
        public HDBendingMomentData HDBendingMoment { get; set; } = new HDBendingMomentData();
        public HDShearForceData HDShearForce { get; set; } = new HDShearForceData();
        public OtherHydrodynamicForcesData OtherHydrodynamicForces { get; set; } = new OtherHydrodynamicForcesData();
        public System.Collections.Generic.List<string> AssignedShipStateList { get; set; } = new System.Collections.Generic.List<string>();
    }
}
