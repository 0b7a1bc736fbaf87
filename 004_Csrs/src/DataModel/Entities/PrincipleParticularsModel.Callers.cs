using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's PrincipleParticularsModel, as a model of Root. (PrincipleParticularsModel.cs belongs to another version of the program: it rests
    /// on CsrsFrameworkHelper.GetCurrentShip, ShipType.NonSelfPropelled, ShipType.SelfPropelled, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class PrincipleParticularsModel : BaseItem
    {
    }
}
