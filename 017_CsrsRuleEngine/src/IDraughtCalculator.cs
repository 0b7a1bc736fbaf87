/*
 * Single-operation contract: Calculate acts on a Draught entity and returns nothing.
 */
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
     public interface IDraughtCalculator
    {
        void Calculate(Draught draught);
    }
}
