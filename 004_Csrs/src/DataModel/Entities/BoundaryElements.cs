using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// One boundary element of a detected tank: its intact and damage extents and the extent
    /// reduction.
    /// </summary>
    [Serializable]
    public class BoundaryElements : BaseItem
    {
        public DataAttribute<int> IntactExtent { get; set; } = new DataAttribute<int>(0);

        public DataAttribute<int> DamageExtent { get; set; } = new DataAttribute<int>(0);

        public DataAttribute<int> ExtentReduction { get; set; } = new DataAttribute<int>(0);
    }
}
