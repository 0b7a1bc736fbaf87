using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's SteelCoilModel, as a model of Root. (SteelCoilModel.cs belongs to another version of the program: it rests
    /// on Hold.CHLC, Hold.Realised_CHLC, ValidationResultManager, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class SteelCoilModel : BaseItem
    {
    }
}
