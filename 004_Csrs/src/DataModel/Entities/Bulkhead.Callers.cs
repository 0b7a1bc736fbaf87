using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Bulkhead as the built parts use it (a bulkhead of the bulkhead frame table). (Bulkhead.cs belongs to another version of the program: it rests on
    /// Root.MaterialTable, EnumMaterialType, BHFrameTablevalidator known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class Bulkhead : BaseItem
    {
    }
}
