/*
 * Holds one point's X, Y and Z coordinates and its Vj value, each starting at 0.0. vDist is only a
 * second name for Vj and is skipped by Json.NET, so the value is written once, under Vj.
 */
using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class VjPoint
    {
        public VjPoint()
        {
            Vj = new DataAttribute<double>(0.0, "-");
            X = new DataAttribute<double>(0.0, "m");
            Y = new DataAttribute<double>(0.0, "m");
            Z = new DataAttribute<double>(0.0, "m");

        }
        public DataAttribute<double> Vj { get; set; }
        public DataAttribute<double> X { get; set; }
        public DataAttribute<double> Y { get; set; }
        public DataAttribute<double> Z { get; set; }
        /// <summary>The reference point step's name for Vj (InternalPressure.ReferencePoint).</summary>
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> vDist => Vj;
    }
}
