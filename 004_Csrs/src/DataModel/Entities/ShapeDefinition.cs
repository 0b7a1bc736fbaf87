using System;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// A tank shape: its id, name and the length of its x segment.
    /// </summary>
    [Serializable]
    public class ShapeDefinition
    {
        public int ID { get; set; }

        public string ShapeName { get; set; }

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
