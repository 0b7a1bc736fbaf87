using System;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Common
{
    /// <summary>The profile quantities the stiffener plastic section modulus reads (CSR Pt 1 Ch 3 Sec 7).</summary>
    public partial class CsrsFrameworkHelper
    {
        /// <summary>gamma = (1 + sqrt(3 + 12 beta)) / 4 of the effective net plastic modulus ([1.4.6]).</summary>
        public static double GetCalculatedGamma(double beta) => (1 + Math.Sqrt(3 + 12 * beta)) / 4;

        /// <summary>Design web height of an angle bar or a bulb (the bulb's equivalent angle's, as the caller has it).</summary>
        public static double GetDesignHeightBulb(StiffenerProfileType profile, double webHeight, double flangeBreadth) => webHeight;

        /// <summary>Design flange of an angle bar or a bulb's equivalent angle: its area A_f = bf tf (mm2).</summary>
        public static double GetDesignBreadthBulb(StiffenerProfileType profile, double flangeThickness, double flangeBreadth) => flangeBreadth * flangeThickness;
    }
}
