using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's RelativeDisplacementModel, as a model of Root. (RelativeDisplacementModel.cs belongs to another version of the program: it rests
    /// on Root.DisplacementsCollection, ValidateModel, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class RelativeDisplacementModel : BaseItem
    {
    }
}
