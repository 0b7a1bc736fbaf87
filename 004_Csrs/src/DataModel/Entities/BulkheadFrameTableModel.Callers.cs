using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's BulkheadFrameTableModel, as a model of Root. (BulkheadFrameTableModel.cs belongs to another version of the program: it rests
    /// on BHDFrameTableDHOT.BulkheadDHOT, BHDFrameTableDHOT.DHOT, RuleRegistry, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class BulkheadFrameTableModel : BaseItem
    {
    }
}
