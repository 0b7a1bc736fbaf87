using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Sectional properties of a stiffener for the hull girder shear assessment.
    /// </summary>
    [Serializable]
    public class HGSStifnrSectionalProperties : BaseItem
    {
        // Written by the shear flow procedure (017 ShearFlowProcedure.CalcStiffenerProperties).
        public NDataAttribute<double> StiffenerXDistance { get; set; } = new NDataAttribute<double>();
        /// <summary>Gross area of the stiffener (m2).</summary>
        public NDataAttribute<double> StiffenerArea { get; set; } = new NDataAttribute<double>();
        /// <summary>Net area counted in the section (m2).</summary>
        public NDataAttribute<double> StiffenerTotalArea { get; set; } = new NDataAttribute<double>();
        /// <summary>Net area times the shear efficiency (m2).</summary>
        public NDataAttribute<double> SfEfficincyArea { get; set; } = new NDataAttribute<double>();
        /// <summary>Height of the stiffener (m).</summary>
        public NDataAttribute<double> StiffenerCentroid { get; set; } = new NDataAttribute<double>();
        /// <summary>First moment of the area about the base line (m3).</summary>
        public NDataAttribute<double> StiffenerSMDistance { get; set; } = new NDataAttribute<double>();
        /// <summary>Second moment of the area about the base line (m4).</summary>
        public NDataAttribute<double> StiffenerMIDistance { get; set; } = new NDataAttribute<double>();
    }
}
