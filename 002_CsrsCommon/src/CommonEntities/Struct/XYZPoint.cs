/*
 * Serializable struct whose X, Y and Z are DataAttribute<double> auto-properties; the struct is
 * copied by value when assigned or passed.
 */
using System;
using Csrs.Common.Base;

namespace Csrs.Common.CommonEntities.Struct
{
    [Serializable]
    public struct XYZPoint
    {
        public DataAttribute<double> X { get; set; }
        public DataAttribute<double> Y { get; set; }
        public DataAttribute<double> Z { get; set; }
    }
}
