using System;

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
    }
}
