using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// CargoTank as the built parts use it (a cargo tank). (CargoTank.cs belongs to another version of the program: it rests on
    /// CargoTankValidator, CargoTank._validator known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class CargoTank : BaseItem
    {
    }
}
