using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// CHRuleDefine as the built parts use it (a cargo hold rule definition). (CHRuleDefine.cs belongs to another version of the program: it rests on
    /// DataAttribute<string>.PersistenceValue, CargoTankModel.CreateCargoTankValidator, CsrsFrameworkHelper.CreateErrorInfoObject known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class CHRuleDefine : BaseItem
    {
    }
}
