using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Hull girder bending assessment of a section, visited by the hull girder bending calculator.
    /// </summary>
    [Serializable]
    public class HullGirderBM : BaseItem
    {
        public void Accept(ADataModelRuleCalculator calculator)
        {
            calculator.Calculate(this);
        }
    }
}
