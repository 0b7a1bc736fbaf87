using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's ProjectModel, as a model of Root. (ProjectModel.cs belongs to another version of the program: it rests
    /// on BaseController, ShipType.Commercial, ShipType.Naval, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class ProjectModel : BaseItem
    {
    }
}
