/*
 * Dimension kinds with fixed values 0 to 5; None is 4, not 0.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum DimensionType
    {
        Horizontal = 0,

        Verical = 1,

        Aligned = 2,

        Anguler = 3,

        None = 4,
        // Members the modeler reads.
        InsertRectDataTable = 5
    }
}
