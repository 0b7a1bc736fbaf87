using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Stiffener of a transverse assessment (transverse web or corrugated bulkhead).
    /// </summary>
    [Serializable]
    public class TxAssStiffenerModel : BaseItem
    {
    }
}
