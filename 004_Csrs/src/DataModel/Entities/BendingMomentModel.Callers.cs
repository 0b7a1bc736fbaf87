using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's BendingMomentModel, as a model of Root. (BendingMomentModel.cs belongs to another version of the program: it rests
    /// on CsrsAppProduct, DependentPropertyManager, ValidationDependencyGraph, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class BendingMomentModel : BaseItem
    {
    }
}
