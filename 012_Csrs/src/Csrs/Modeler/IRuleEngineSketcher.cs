/*
 * Declares section loading, initialization from moulded breadth and depth, and memory clearing.
 */
namespace Csrs.Modeler
{
    public interface IRuleEngineSketcher
    {
        void LoadSection();
        void InitSketcher(double mouldedBreadth, double mouldedDepth);

        void ClearMemory();
    }
}
