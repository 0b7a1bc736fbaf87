using System;
using Csrs.Common.Base;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// The GM entry of a load pattern, as the built LoadPattern holds it. (GmLoadModel.cs belongs to another version of the program:
    /// it rests on ResourceUtil, App._rm, AddValidatedProperties, PropertyChangedBroadcast and LoadPattern.LoadCondition/IsFEM/Name, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class GmLoadModel : BaseItem
    {
    }
}
