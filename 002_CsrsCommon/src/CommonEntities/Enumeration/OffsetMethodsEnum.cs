/*
 * Offset methods 0 to 6: BaseLine and CenterLine are 0 and 1, and the explicit 2 to 6 follow
 * without gaps or repeats.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum OffsetMethodsEnum
    {
        [Localize("BaseLine")]
        BaseLine,
        [Localize("CenterLine")]
        CenterLine,
        // Members the modeler reads.
        [Localize("None")]
        Left = 2,
        [Localize("None")]
        HLD = 3,
        [Localize("None")]
        RubberBand = 4,
        [Localize("None")]
        Distance = 5,
        [Localize("None")]
        Normal = 6
    }
}
