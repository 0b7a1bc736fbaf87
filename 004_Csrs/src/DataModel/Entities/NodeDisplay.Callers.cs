using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// NodeDisplay as the built parts use it (a row of a geometry's node table). (NodeDisplay.cs belongs to another version
    /// of the program: it rests on GeometryModel.GeometryId, TaskIDDeserializer, ModelManagerUtility, IModelingTask,
    /// GlobalErrorManager known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class NodeDisplay : BaseItem
    {
    }
}
