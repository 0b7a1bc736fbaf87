using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// TankInformation as the built parts use it (a tank of the cargo tank information). (TankInformation.cs belongs to another version of the program: it rests on
    /// SetValue, NDataAttribute<double>.DefaultValidate, SetValidator known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class TankInformation : BaseItem
    {
    }
}
