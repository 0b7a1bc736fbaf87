using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Hull girder moment of inertia of a section, visited by the rule calculators.
    /// </summary>
    [Serializable]
    public class HullGirderMI : BaseItem
    {
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.Calculate(this);
        }
    }
}
