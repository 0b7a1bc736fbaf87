using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// BHDInformationDHOT as the built parts use it (a bulkhead information row of double hull oil tankers). (BHDInformationDHOT.cs belongs to another version of the program: it rests on
    /// Root.BulkHeadDHOT, BulkHeadType.GetDescription, IDataAttribute.GetAttribute known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class BHDInformationDHOT : BaseItem
    {
    }
}
