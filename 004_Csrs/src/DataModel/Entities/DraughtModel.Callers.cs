using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's DraughtModel, as a model of Root. (DraughtModel.cs belongs to another version of the program: it rests
    /// on ObjectValidator, DependencyValidations, EnumErrorType, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class DraughtModel : BaseItem
    {
    }
}
