using System;
using Csrs.Common.Base;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// A hydrodynamic load of a load pattern: whether it is user defined, calculated and included,
    /// its factor, name, description and remark.
    /// </summary>
    [Serializable]
    public class HydrodynamicLoadData : BaseItem
    {
        public DataAttribute<bool> IsUserDefined { get; set; } = new DataAttribute<bool>();
        public DataAttribute<bool> IsCalculated { get; set; } = new DataAttribute<bool>();
        public DataAttribute<bool> IsIncluded { get; set; } = new DataAttribute<bool>();
        public DataAttribute<double> Factor { get; set; } = new DataAttribute<double>();
        public DataAttribute<string> Name { get; set; } = new DataAttribute<string>();
        public DataAttribute<string> Description { get; set; } = new DataAttribute<string>();
        public DataAttribute<string> Remark { get; set; } = new DataAttribute<string>();
    }

    [Serializable]
    public class HDBendingMomentData : HydrodynamicLoadData
    {
    }

    [Serializable]
    public class HDShearForceData : HydrodynamicLoadData
    {
    }

    [Serializable]
    public class OtherHydrodynamicForcesData : HydrodynamicLoadData
    {
    }
}
