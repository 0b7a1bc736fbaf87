/*
 * Holds numeric inputs for the load-case symbols: float properties for single values and float
 * lists for indexed values. Each Set_ method only assigns one property, and each Get_ method only
 * returns one. No value is checked, clamped or derived, so zero or negative input is stored as
 * given.
 */
using System.Collections.Generic;

namespace Csrs.DataModelEntities.Model
{
    public class LDCSSymbolInputs
    {
        public float shipLength { get; set; }
        public float shipBreath { get; set; }
        public float tsc { get; set; }
        public float tbalh { get; set; }
        public float tbale { get; set; }
        public float tbal { get; set; }
        public float tbalhm { get; set; }
        public float mcd { get; set; }
        public float noMP { get; set; }
        /// <summary>
        /// The list properties have no initializer, so each stays null until a caller assigns it.
        /// </summary>
        public List<float> vMH { get; set; }
        public List<float> vMHD { get; set; }
        public List<float> vMBLKA { get; set; }
        public List<float> vMBLKF { get; set; }
        public List<float> vVH { get; set; }
        public List<float> vH { get; set; }
        public List<float> vVFull { get; set; }
        public List<float> vMFull { get; set; }

        /// <summary>The AP and FP locations, the scantling draught of the cargo tanks and the draught Tc.</summary>
        public float ap { get; set; }
        public float fp { get; set; }
        public float tscarr { get; set; }
        public float tc { get; set; }

        // The setters and getters the LDCS input derivation (009 LDCSDataIntegration) calls.
        public void Set_B(float value) => shipBreath = value;
        public void Set_L(float value) => shipLength = value;
        public void Set_AP(float value) => ap = value;
        public void Set_FP(float value) => fp = value;
        public void Set_Tscarr(float value) => tscarr = value;
        public void Set_Tsc(float value) => tsc = value;
        public void Set_Tc(float value) => tc = value;
        public void Set_MCD(float value) => mcd = value;
        /// <summary>
        /// Set_MPFLAG and GetMPFLAG keep the flag as a float in noMP.
        /// </summary>
        public void Set_MPFLAG(float value) => noMP = value;
        public float Get_B() => shipBreath;
        public float Get_L() => shipLength;
        public float Get_Tscarr() => tscarr;
        /// <summary>
        /// tbalh, tbalhm, tbale and tbal have getters but no Set_ method, so only their properties
        /// fill them; Get_CONST_TBALHD reads tbalh.
        /// </summary>
        public float Get_CONST_TBALHD() => tbalh;
        public float Get_CONST_TBALHM() => tbalhm;
        public float Get_CONST_TBALE() => tbale;
        public float Get_CONST_TBAL() => tbal;
        public float Get_MCD() => mcd;
        public float GetMPFLAG() => noMP;
    }
}
