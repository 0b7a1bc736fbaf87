using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Longitudinal corrugated bulkhead of a section.
    /// </summary>
    [Serializable]
    public class LCBModel : BaseItem
    {
        /// <summary>
        /// Tank lengths between the transverse bulkheads (m): at the inner bottom (to the stools)
        /// and at the deck (bulkhead to bulkhead).
        /// </summary>
        public DataAttribute<double> LengthOfCargoTankLib { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> LengthOfCargoTankLdk { get; set; } = new DataAttribute<double>();

        /// <summary>
        /// Height of the corrugated part (m), the stools (m) and whether each stool is there.
        /// </summary>
        public DataAttribute<double> Lcg { get; set; } = new DataAttribute<double>();
        public DataAttribute<bool> IsLowerStoolConsidered { get; set; } = new DataAttribute<bool>();
        public DataAttribute<bool> IsUpperStoolConsidered { get; set; } = new DataAttribute<bool>();
        public DataAttribute<double> LowerStoolHeight { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> UpperStoolHeight { get; set; } = new DataAttribute<double>();

        /// <summary>
        /// Breadths (m) of the stools at the bottom and at the top, and the inner bottom breadth
        /// beside the lower stool.
        /// </summary>
        public DataAttribute<double> BsBot { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> BsTop { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> InnerBottomBreadth { get; set; } = new DataAttribute<double>();

        /// <summary>
        /// Corners of the corrugated part in the X-Z plane.
        /// </summary>
        public Point3D LeftLowerPoint { get; set; }
        public Point3D LeftUpperPoint { get; set; }
        public Point3D RightUpperPoint { get; set; }
        public Point3D RightLowerPoint { get; set; }

        /// <summary>
        /// Section moduli of the corrugation: at the lower end and mid-span (lowest strake), and
        /// at the upper end (middle strake), plain and with the attached stiffener.
        /// </summary>
        public DataAttribute<double> _LowerSM_Min_StiffenerSM { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> _MidSM_Min_StiffenerSM { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> _UpperSM_Min_StiffenerSM { get; set; } = new DataAttribute<double>();
        public DataAttribute<double> _UpperSM_Min_StiffenerSM_AttachedStiff { get; set; } = new DataAttribute<double>();
    }
}
