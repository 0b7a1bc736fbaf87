using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// OpenRatio as the built parts use it (an open-ratio row of a compartment; IntermediateCompartmentInformation holds a
    /// list of them). (OpenRatio.cs belongs to another version of the program: it rests on CompartmentInfoObject,
    /// UtilityMethods, RLTernary, STCErrorCodes known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class OpenRatio : BaseItem
    {
    }
}
