/*
 * Tab indexes: StiffenerLocation (0) and StiffenerProperty (1).
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum StiffenerTabs
    {
        StiffenerLocation = 0,

        StiffenerProperty
    }
}
