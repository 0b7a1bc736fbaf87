using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's FatigueScreeningModel, as a model of Root. (FatigueScreeningModel.cs belongs to another version of the program: it rests
    /// on FatigueScrnElement.GetIndex, FatigueFMSubStructure.SubStructure, ErrorManager, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class FatigueScreeningModel : BaseItem
    {
    }
}
