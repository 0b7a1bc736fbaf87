using Csrs.Common.CommonEntities.CustomException;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Linq;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Common variables and formula for calculation of the principal particulars of Ships for a rule, this 
    /// class is created based on Chapter 3 - Control of Ships, Section 3.1 Principal Particulars Table 3.1 - Principal Particulars.
    /// </summary>
    public class PrincipalParticular
    {
        #region Constructor
        public PrincipalParticular()
        {
        }
        #endregion

        #region Common Functionalities
        /// <summary>
        /// Calculation procedure for the specified Formula.
        /// </summary>
        /// <param name="l">Rule Length, L, in metres, as listed in Rule Length Check.</param>
        /// <param name="b">Mouled Breadth, B, in metres.</param>
        /// <param name="tsc">Draught Sc, in metres.</param>
        /// <param name="mouldedDisplacement">Moulded Displacement,  metric tonnes.</param>
        /// <returns></returns>
        public double BlockCoefficient_Cb(double l, double b, double tsc, double mouldedDisplacement)
        {
            // Doubles do not throw on division by zero, so a zero l, b or tsc gives Infinity or
            // NaN rather than reaching the catch block.
            try
            {
                // The 1.025 factor converts volume in cubic metres to tonnes. For example, 50000 t
                // / (1.025 × 200 × 32 × 12 = 78720) gives a Cb of about 0.635.
                return (mouldedDisplacement) /
                             (1.025 * l * b * tsc);
            }
            catch (Exception ex)
            {
                throw new CustomException(ex);
            }
        }

        /// <summary>
        /// Calculation procedure for the specified Formula.
        /// </summary>
        /// <param name="l">Rule Length, L, in metres.</param>
        /// <param name="b">Moulded Breadth, B, in metres.</param>
        /// <param name="tsc">Draught Sc, in metres.</param>
        /// <param name="cb">Block Coefficient, Cb.</param>
        /// <returns></returns>
        public double MouldedDisplacement_Delta(double l, double b, double tsc, double cb)
        {
            try
            {
                // This is the inverse of BlockCoefficient_Cb, so feeding its result back there
                // returns the same cb.
                return (1.025 * (l * b * tsc)) * cb;
            }
            catch (Exception ex)
            {
                throw new CustomException(ex);
            }
        }

        /// <summary>
        /// Calculation procedure for the specified Formula.
        /// </summary>
        /// <param name="lwl">Water Line Length, LWL, in metres.</param>
        /// <param name="lpp">Length Between Perpendiculars, LPP, in metres.</param>
        /// <param name="rudder_stock">Does this ship have a rudder stock?</param>
        /// <param name="dfp">Distance Fwd of Fwd Perpendicular, DFP, in metres.</param>
        /// <returns></returns>
        public double RuleLength_L(double lwl, double lpp, bool rudder_stock, double dfp)
        {
            try
            {
                double l = 0d;

                // The rudder stock flag only selects the waterline factor, 0.97 with a rudder
                // stock and 0.98 without. The smaller of the factored LWL and DFP + LPP always
                // wins.
                if (rudder_stock)
                {
                    // For example, with LWL 200 and DFP + LPP = 2 + 195 = 197, the factored LWL of
                    // 194 is chosen.
                    l = Math.Min(((0.97 * lwl)), (dfp + lpp));
                }
                else {
                    l = Math.Min(((0.98 * lwl)), (dfp + lpp));
                }

                return l;
            }
            catch (Exception ex)
            {
                throw new CustomException(ex);
            }
        }

        /// <summary>
        /// Validation procedure for the specified length 'L'.
        /// </summary>
        /// <param name="l">Rule Length, L, in metres.</param>
        /// <param name="shipType">M - Mineral / C - Chemical</param>
        public string RuleLength_LCheck(double l, ShipType shipType)
        {
            try
            {
                // Mineral ships accept 50 to 400 m and every other ship type accepts 50 to 183 m.
                // Both bounds are inclusive, and an empty string means the value passes.
                if (shipType == ShipType.Mineral)
                {
                    if (l < 50 || l > 400)
                    {
                        return String.Format(@"L is: {0}m outside the rule requirements.", l);
                    }
                }
                else {
                    if (l < 50 || l > 183)
                    {
                        return String.Format(@"L is: {0}m outside the rule requirements.", l);
                    }

                }

                return String.Empty;
            }
            catch (Exception ex)
            {
                throw new CustomException(ex);
            }
        }

        /// <summary>
        /// Validation procedure for the specified length 'FBL'.
        /// </summary>
        /// <param name="l">Fore Body Length, FBL, in metres.</param>
        /// <param name="shipType">M - Mineral / C - Chemical</param>
        public string FBLength_LCheck(double l, ShipType shipType)
        {
            try
            {
                // These are the same limits as the rule length check, but the message names FBL.
                if (shipType == ShipType.Mineral)
                {
                    if (l < 50 || l > 400)
                    {
                        return String.Format(@"FBL is: {0}m outside the rule requirements.", l);
                    }
                }
                else
                {
                    if (l < 50 || l > 183)
                    {
                        return String.Format(@"FBL is: {0}m outside the rule requirements.", l);
                    }

                }

                return String.Empty;
            }
            catch (Exception ex)
            {
                throw new CustomException(ex);
            }
        }

        /// <summary>
        /// Checking of the Rule Length, L, to Mouled Breadth, B.
        /// </summary>
        /// <param name="l">Rule Length, L, in metres.</param>
        /// <param name="b">Moulded Breadth, B, in metres.</param>
        /// <returns></returns>
        public string RuleLengthMouldedBreadth_Check(double l, double b)
        {
            try
            {
                // A zero b gives Infinity, which passes because it is not below 5. The message
                // shows the raw ratio.
                var lToB = (l / b);
                if (lToB < 5) {
                    return String.Format("L/B (rule length to breadth ratio) is less than 5 {0} m.", lToB);
                }
                return String.Empty;
            }
            catch (Exception ex)
            {
                throw new CustomException(ex);
            }
        }

        /// <summary>
        /// Checking of the Mouled Breadth, B, to Moulded Depth, D.
        /// </summary>
        /// <param name="l">Mouled Breadth, B, in metres.</param>
        /// <param name="d">Moulded Depth, D, in metres.</param>
        /// <returns></returns>
        public string MouldedBreadthMouldedDepth_Check(double l, double d)
        {
            try
            {
                // The parameter named l holds the breadth here.
                var BToD = (l / d);
                if (BToD > 2.5)
                {
                    return String.Format("B/D (breadth to depth ratio) is greater than 2.5: {0}.", BToD);
                }

                return String.Empty;
            }
            catch (Exception ex)
            {
                throw new CustomException(ex);
            }
        }

        /// <summary>
        /// Checking of Cb values.
        /// </summary>
        /// <param name="cb">Block Coefficient, Cb.</param>
        /// <returns></returns>
        public string BlockCoefficient_CbCheck(double cb)
        {
            try
            {
                // Both limits are inclusive, so 0.65 and 0.87 themselves pass.
                if (cb < 0.65 || cb > 0.87)
                {
                    return String.Format("Cb is: {0} outside the rule requirements ({1} to {2}).", cb, 0.65, 0.87);
                }

                return String.Empty;
            }
            catch (Exception ex)
            {
                throw new CustomException(ex);
            }
        }

        /// <summary>
        /// Checking of Double Bottom height HDB
        /// </summary>
        /// <param name="b">Moulded Breadth, B, in metres.</param>
        /// <param name="heightDoubleBottom">Height of Double Bottom,HDB (m), in metres</param>
        /// <param name="shipType">M - Mineral / C - Chemical</param>
        /// <returns></returns>
        public string DoubleBottom_Check(double b, double heightDoubleBottom, ShipType shipType)
        {
            try
            {
                // Ship types other than Mineral and Chemical are not checked and always return an
                // empty string.
                if (shipType == ShipType.Mineral)
                {
                    // The required height is B/16 and is compared after rounding to 2 decimals.
                    // For example, B = 33 gives 2.0625, compared as 2.06, while the message shows
                    // the unrounded value.
                    double hdb = b / 16;
                    if (heightDoubleBottom < Math.Round(hdb, 2))
                    {
                        return String.Format(@"HDB is: {0}m below the rule requirements.", hdb);
                    }
                }
                else if (shipType == ShipType.Chemical)
                {
                    // For Chemical ships the limit is a fixed 1 m, and exactly 1 m passes.
                    if (heightDoubleBottom < 1)
                    {
                        return @"HDB is: 1m below the rule requirements.";
                    }
                }
                return String.Empty;
            }
            catch (Exception ex)
            {
                throw new CustomException(ex);
            }
        }

        /// <summary>
        /// Checking of Double Side Width WDS
        /// </summary>
        /// <param name="deadWeight">total deadweight of ship in heavy liquid, in metric tonnes</param>
        /// <param name="shipType">M - Mineral / C - Chemical</param>
        /// <param name="doubleSideWidth">The distance from the shell plating to the longitudinal bulkhead measured at deck level, WDS(m), in metres</param>
        /// <returns></returns>
        public string DoubleSideWidth_Check(double deadWeight, ShipType shipType, double doubleSideWidth)
        {
            try
            {
                if (shipType == ShipType.Mineral)
                {
                    // Below 500000 t the width must be strictly greater than 0.5 + DWT/4000000,
                    // for example 0.55 m at 200000 t. Above 500000 t it must be strictly greater
                    // than 2 m. Equality fails in every band.
                    if (!(((deadWeight < 200000) && (doubleSideWidth > 0.5 + (deadWeight / 4000000))) ||
                       ((deadWeight >= 200000 && deadWeight <= 500000) && (doubleSideWidth > 0.5 + (deadWeight / 4000000))) ||
                       ((deadWeight > 500000) && (doubleSideWidth > 2))))
                    {
                        return String.Format(@"WDS is: {0}m outside the rule requirements.", doubleSideWidth);
                    }
                }
                else if (shipType == ShipType.Chemical)
                {
                    // For Chemical ships the limit is a fixed 1 m, and exactly 1 m passes.
                    if (doubleSideWidth < 1)
                    {
                        return @"WDS is: 1m Below the rule requirements.";
                    }
                }

                return String.Empty;
            }
            catch (Exception ex)
            {
                throw new CustomException(ex);
            }
        }

        /// <summary>
        /// Distance between A > E and A > P
        /// </summary>
        /// <param name="l">Rule Length, L, in metres.</param>
        /// <param name="lpp">Length Between Perpendiculars, LPP, in metres.</param>
        /// <param name="dfp">Distance Fwd of Fwd Perpendicular, DFP, in metres.</param>
        /// <returns></returns>
        public double DistanceBetweenAEAP(double l, double lpp, double dfp)
        {
            try
            {
                // For example, l 200, lpp 195 and dfp 2 give 0.9 × 5 − 2 = 2.5.
                return 0.9 * (l - lpp) - dfp;
            }
            catch (Exception ex)
            {
                throw new CustomException(ex);
            }
        }

        /// <summary>
        /// Unladen Grab Mass
        /// </summary>
        /// <param name="l">Rule Length, L, in metres.</param>
        /// <param name="BCNotation">Class notation.</param>
        /// <returns></returns>
        public virtual double UnladenGrabMass(double l, EnumClassNotation BCNotation)
        {
            // The class notation does not affect the result. For example, L = 200 gives 0.4 + 0.2
            // + 0.08 = 0.68.
            return 0.4 + (l / 1000) + (0.000002 * Math.Pow(l, 2));
        }
       
        #endregion
    }
}
