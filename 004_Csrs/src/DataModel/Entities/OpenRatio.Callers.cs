using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// OpenRatio as IntermediateCompartmentInformation uses it (the element type of its open ratio list). (OpenRatio.cs belongs to another
    /// version of the program: it rests on CompartmentInfoObject, UtilityMethods, RLTernary, STCErrorCodes, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class OpenRatio : BaseItem
    {
    }
}
