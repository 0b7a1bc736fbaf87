using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Details of a longitudinal corrugated bulkhead shown with its intermediate results.
    /// </summary>
    [Serializable]
    public class LCBDetailWindow
    {
    }
}
