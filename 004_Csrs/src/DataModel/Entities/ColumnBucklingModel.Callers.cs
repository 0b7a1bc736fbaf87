using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's ColumnBucklingModel, as a model of Root. (ColumnBucklingModel.cs belongs to another version of the program: it rests
    /// on InvalidateValidator, Root.BucklingModel, Root.InitialSync, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class ColumnBucklingModel : BaseItem
    {
    }
}
