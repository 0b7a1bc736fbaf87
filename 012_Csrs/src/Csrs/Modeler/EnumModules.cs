/*
 * Lists two modules: longitudinal modeling and longitudinal assessment, in that order.
 */
namespace Csrs.Modeler
{
    public enum EnumModules
    {
        LongitudinalModeling,
        LongitudinalAssessment
    };
}
