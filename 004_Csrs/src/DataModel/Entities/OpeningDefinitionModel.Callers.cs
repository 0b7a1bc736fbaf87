using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's OpeningDefinitionModel, as a model of Root. (OpeningDefinitionModel.cs belongs to another version of the program: it rests
    /// on OpeningDefinitionModel.Root, CommonUtility, CheckItemIsValid, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class OpeningDefinitionModel : BaseItem
    {
    }
}
