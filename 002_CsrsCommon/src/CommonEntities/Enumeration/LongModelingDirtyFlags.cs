/*
 * Not a [Flags] type: members are sequential 0 to 9, so EppRegen | RegionIdentifcation (1 | 2)
 * gives ParentRegen (3).
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum LongModelingDirtyFlags
    {
        CompartmentRegen,

        EppRegen,

        RegionIdentifcation,

        ParentRegen,

        CompartmentDirty,
        // Members the data-model entities use.
        eChildSpaceDataChanged,
        eSectionBasicDataChanged,
        eSectionDataAffected,
        eSectionGeomDataChanged,
        eSectionSplitStrakeDataChanged
    }
}
