using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's FEModel, as a model of Root. (FEModel.cs belongs to another version of the program: it rests
    /// on ModelService, addDependentValidation, addValidation, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class FEModel : BaseItem
    {
    }
}
