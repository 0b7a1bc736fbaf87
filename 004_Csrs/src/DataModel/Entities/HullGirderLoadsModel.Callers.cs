using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's HullGirderLoadsModel, as a model of Root. (HullGirderLoadsModel.cs belongs to another version of the program: it rests
    /// on GetShipId, GetValueBase, Root.ViewHoggingSagging, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class HullGirderLoadsModel : BaseItem
    {
    }
}
