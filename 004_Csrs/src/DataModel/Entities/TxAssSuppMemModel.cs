using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Supporting member (deck transverse, vertical web, cross tie) of a transverse assessment.
    /// </summary>
    [Serializable]
    public class TxAssSuppMemModel : BaseItem
    {
    }
}
