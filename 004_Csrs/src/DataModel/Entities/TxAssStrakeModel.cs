using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Strake of a transverse assessment (transverse web or corrugated bulkhead).
    /// </summary>
    [Serializable]
    public class TxAssStrakeModel : BaseItem
    {
    }
}
