/*
 * Lists three kinds of connecting curve; Line is 0, the default.
 */
namespace Csrs.Modeler
{
    public enum EConnectionType
    {
        Line,
        Arc,
        Spline
    }
}
