using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Intermediate results of a longitudinal corrugated bulkhead for one load case.
    /// </summary>
    [Serializable]
    public class LCBIntermLoadCase : BaseItem
    {
    }
}
