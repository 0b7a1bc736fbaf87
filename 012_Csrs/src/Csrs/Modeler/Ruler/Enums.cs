/*
 * Unit and mark-side choices for the ruler, in Ruler namespace.
 */
namespace Csrs.Modeler.Ruler
{
    public enum Unit
    {
        Cm,
        Inch,
    }

    public enum MarksLocation
    {
        Up,
        Down,
    }
}
