/*
 * Tab positions 0 to 8 in declared order, from SectionInfo to AllCheckGeometry.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum LongModelingTabOrder
    {
        SectionInfo = 0,

        Geometry,

        Strake,

        Stiffener,

        Compartment,

        EPP,

        SpacingSpan,

        InputValidation,

        AllCheckGeometry
    }
}
