/*
 * A point with an ID and X, Y, Z coordinates. UpdateNode sets all three in one call with a bool
 * result, ToArray returns them as a double array, and GetClosestPoint returns a double for another
 * node.
 */
namespace Csrs.Modeler.Interfaces.Transverse
{
    public interface ITxNode
    {
        int ID { get; set; }

        double X { get; set; }

        double Y { get; set; }

        double Z { get; set; }

        bool UpdateNode(double x, double y, double z);

        double[] ToArray();

        double GetClosestPoint(ITxNode node);
    }
}
