/*
 * Freeboard types and other freeboard names, all implicit from TypeA (0) to Tropical (20); None is
 * 4, and only the first five carry display keys other than "None".
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum FreeboardType
    {
        /// <summary>
        /// The display keys are short codes ("A", "B", "B_60", "B_100"), unlike the member names.
        /// </summary>
        [Localize("A")]
        TypeA,
        [Localize("B")]
        TypeB,
        [Localize("B_60")]
        TypeB_60,
        [Localize("B_100")]
        TypeB_100,
        [Localize("None")]
        None,
        // Members the rule formulas use.
        [Localize("None")]
        WinterNorthAtlanticFreeboard,
        [Localize("None")]
        SummerFreeboard,
        [Localize("None")]
        WinterFreeboard,
        [Localize("None")]
        TropicalFreeboard,
        [Localize("None")]
        SouthDryCargoFreeboard,
        // Members FreeBoardTypeToIndex (022) lists.
        [Localize("None")]
        WNA,
        [Localize("None")]
        WNIA,
        [Localize("None")]
        T,
        [Localize("None")]
        SDC,
        [Localize("None")]
        SDCW,
        [Localize("None")]
        SDCML,
        [Localize("None")]
        SDCsR,
        // Members the rule engine's pressure formulas use; not offered in lists.
        [Localize("None")]
        Deep,
        [Localize("None")]
        Intermediate,
        [Localize("None")]
        Shelter,
        /// <summary>
        /// Tropical (20) is a different value from TropicalFreeboard (8).
        /// </summary>
        [Localize("None")]
        Tropical
    }
}
