using System;
using System.Collections.Generic;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// A tank shape: its id, name and the length of its x segment.
    /// </summary>
    [Serializable]
    public class ShapeDefinition : BaseItem
    {
        public int ID { get; set; }

        public string ShapeName { get; set; }

        /// <summary>The operator type (a tank's shape operation names its shape by it; 0 none).</summary>
        public int OperatorTypeIndex { get; set; }

        public double XSeg { get; set; }

        /// <summary>The shape's YZ points.</summary>
        public List<YZPoint> YZPointsCollection { get; set; }
    }

    /// <summary>
    /// One YZ point of a tank shape; DefinitionNumber is the ID of the shape it belongs to.
    /// </summary>
    [Serializable]
    public class YZPoint
    {
        public int DefinitionNumber { get; set; }
    }
}
