using System;
using Csrs.Common.Base;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// The Kr entry of a load pattern, as the built LoadPattern holds it. (LoadControlKr.cs belongs to another version of the program:
    /// it rests on R.Msg, Free, ErrManager, Nullify, AddRules, DataAttribute.Clamp, CsrsValidationError.GetError and LoadPattern.Name/AnalyticalLoadPattern/IsAnalyzed, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class LoadControlKr : BaseItem
    {
    }
}
