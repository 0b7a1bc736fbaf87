using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's FramePropertyModel, as a model of Root. (FramePropertyModel.cs belongs to another version of the program: it rests
    /// on ModelService, FramePropertyDataModel.FrameNumber, ProjectModel.GetShipType, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class FramePropertyModel : BaseItem
    {
    }
}
