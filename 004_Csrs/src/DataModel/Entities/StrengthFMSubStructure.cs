using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Sub-structure of the strength fine-mesh screening.
    /// </summary>
    [Serializable]
    public class StrengthFMSubStructure : BaseItem
    {
    }
}
