namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// One row of a strength fine-mesh screening result: the element (by name) and the load case
    /// used, the material factor k, the stresses (x, y, shear, von Mises) and the screening factor
    /// with its permissible value.
    /// </summary>
    public class StrFMStructureOutput
    {
        public string SubStructureName { get; set; }
        public int UsedLoadCaseId { get; set; }
        public double FactorForMaterial { get; set; }
        public double Stress1 { get; set; }
        public double Stress2 { get; set; }
        public double ShearStress { get; set; }
        public double VonMisesStress { get; set; }
        public double GammaSC { get; set; }
        public double GammaSCperm { get; set; }
    }
}
