/*
 * Static (0), Dynamic (1) or Total (2) pressure component, each localized by name.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum PressureComponent
    {
        [Localize("Static")]
        Static,
        [Localize("Dynamic")]
        Dynamic,
        [Localize("Total")]
        Total
    }
}
