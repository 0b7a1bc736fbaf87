using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Longitudinal corrugated bulkhead of a section.
    /// </summary>
    [Serializable]
    public class LCBModel : BaseItem
    {
    }
}
