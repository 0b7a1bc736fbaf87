using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's ShearForceModel, as a model of Root. (ShearForceModel.cs belongs to another version of the program: it rests
    /// on FrameTableModel.Spacing, RegisterDependencyValidator, ResourceInstance, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class ShearForceModel : BaseItem
    {
    }
}
