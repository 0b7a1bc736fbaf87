namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Material of a fine-mesh screening structure's plate: the FE model's own, mild steel or a
    /// higher tensile steel (HT27 ... HT40, by yield stress).
    /// </summary>
    public enum FEMMaterial
    {
        MAT_FEM,
        MAT_MILD,
        MAT_HT27,
        MAT_HT32,
        MAT_HT34,
        MAT_HT36,
        MAT_HT40
    }
}
