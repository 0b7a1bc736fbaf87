/*
 * Numbers yield result kinds 0 to 4, from yield factor to XY stress.
 */
namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum YieldResultType
    {
        YieldFactor = 0,
        VonMises = 1,
        XStress = 2,
        YStress = 3,
        XYStress = 4   
    }
}
