/*
 * Supplies small formula bodies for cargo density and cargo mass. Each returns zero, passes one
 * input through unchanged, or adds two inputs. The density methods in CargoLoadFormulas have the
 * same parameter list and return type as RhoCDelegate, and the mass methods have the same shape as
 * MDelegate, so any of them can be assigned to those delegate types. Apart from the input they
 * return, the methods ignore their arguments, and none of them keep state.
 */
using System;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Base;

namespace Csrs.RuleEngine
{
    public partial class InternalLoadsFormula_July2012
    {
        /// <summary>
        /// Returns a DataAttribute&lt;double&gt; from a content type and seven doubles; no method
        /// in CargoLoadFormulas has this signature.
        /// </summary>
        private delegate Csrs.Common.Base.DataAttribute<double> PlsDelegate(
            ContentType contentType, double fcd, double density, double ztop, double z, double ppv, double hair,
            double pdrop);

        /// <summary>
        /// Unlike PlsDelegate, this returns a plain double and takes an int count as its last
        /// argument.
        /// </summary>
        private delegate double ZstDelegate(
            ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount);

        /// <summary>
        /// Each mass method below takes (mh, mhd) and returns a double, which is the shape this
        /// delegate requires.
        /// </summary>
        private delegate double MDelegate(double mh, double mhd);

        /// <summary>
        /// Each density method below has exactly this parameter order: rhocu, mh, vfull, mfull,
        /// mhd.
        /// </summary>
        private delegate Csrs.Common.Base.DataAttribute<double> RhoCDelegate(
            double rhocu, double mh, double vfull, double mfull, double mhd);

        private sealed partial class CargoLoadFormulas
        {
            /// <summary>
            /// Ignores all five inputs and returns 0 wrapped by DataAttributeFactory.Create, so the
            /// result carries no dependence on rhocu or the masses and volume.
            /// </summary>
            internal DataAttribute<double> ZeroDensityA(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(0d);
            }

            /// <summary>
            /// Returns rhocu unchanged as a DataAttribute, so rhocu = 1.025 gives 1.025 whatever
            /// the values of mh, vfull, mfull and mhd.
            /// </summary>
            internal DataAttribute<double> RhoCuDensityA(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(rhocu);
            }

            /// <summary>
            /// Same body as RhoCuDensityA, so swapping one for the other changes nothing in the
            /// computed value.
            /// </summary>
            internal DataAttribute<double> RhoCuDensityB(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(rhocu);
            }

            /// <summary>
            /// Like ZeroDensityA, this returns a wrapped 0 and reads none of its arguments.
            /// </summary>
            internal DataAttribute<double> ZeroDensityB(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(0d);
            }

            internal DataAttribute<double> ZeroDensityC(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(0d);
            }

            internal DataAttribute<double> ZeroDensityD(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(0d);
            }

            internal DataAttribute<double> ZeroDensityE(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(0d);
            }

            internal DataAttribute<double> ZeroDensityF(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(0d);
            }

            /// <summary>
            /// Same result as the other RhoCu variants: rhocu is passed through with no scaling.
            /// </summary>
            internal DataAttribute<double> RhoCuDensityC(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(rhocu);
            }

            internal DataAttribute<double> ZeroDensityG(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(0d);
            }

            internal DataAttribute<double> ZeroDensityH(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(0d);
            }

            internal DataAttribute<double> RhoCuDensityD(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(rhocu);
            }

            internal DataAttribute<double> ZeroDensityI(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(0d);
            }

            /// <summary>
            /// Returns rhocu directly; a NaN or negative rhocu is passed on without any check.
            /// </summary>
            internal DataAttribute<double> RhoCuDensityE(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(rhocu);
            }

            internal DataAttribute<double> ZeroDensityJ(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(0d);
            }

            internal DataAttribute<double> ZeroDensityK(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                // Last of the zero-density variants; like the others, it creates a new attribute
                // holding 0 on each call.
                return DataAttributeFactory.Create(0d);
            }

            /// <summary>
            /// Returns 0 for any (mh, mhd) pair and does not wrap the value, because the mass
            /// delegate returns a plain double.
            /// </summary>
            internal double ZeroMassA(double mh, double mhd)
            {
                return 0d;
            }

            /// <summary>
            /// Passes mh through, so mh = 200, mhd = 50 gives 200; mhd is ignored.
            /// </summary>
            internal double MhMassA(double mh, double mhd)
            {
                return mh;
            }

            internal double MhMassB(double mh, double mhd)
            {
                return mh;
            }

            internal double ZeroMassB(double mh, double mhd)
            {
                return 0d;
            }

            internal double ZeroMassC(double mh, double mhd)
            {
                return 0d;
            }

            /// <summary>
            /// Adds a tenth of mh to mhd: mh = 200, mhd = 50 gives 50 + 0.1 × 200 = 70. No clamping
            /// is applied, so a negative or NaN input carries straight into the result under
            /// ordinary double arithmetic.
            /// </summary>
            internal double MhdPlusTenthMh(double mh, double mhd)
            {
                return mhd + 0.1 * mh;
            }

            internal double ZeroMassD(double mh, double mhd)
            {
                return 0d;
            }

            internal double ZeroMassE(double mh, double mhd)
            {
                return 0d;
            }

            internal double ZeroMassF(double mh, double mhd)
            {
                return 0d;
            }

            internal double MhMassC(double mh, double mhd)
            {
                return mh;
            }

            internal double MhMassD(double mh, double mhd)
            {
                return mh;
            }

            internal double ZeroMassG(double mh, double mhd)
            {
                return 0d;
            }

            internal double ZeroMassH(double mh, double mhd)
            {
                return 0d;
            }

            /// <summary>
            /// Same formula as MhdPlusTenthMh, giving 70 again for mh = 200, mhd = 50.
            /// </summary>
            internal double MhdPlusTenthMhB(double mh, double mhd)
            {
                return mhd + 0.1 * mh;
            }

            internal double ZeroMassI(double mh, double mhd)
            {
                return 0d;
            }

            internal double ZeroMassJ(double mh, double mhd)
            {
                return 0d;
            }

            /// <summary>
            /// Returns mh unchanged, like MhMassA through MhMassD.
            /// </summary>
            internal double MhMassE(double mh, double mhd)
            {
                return mh;
            }

            internal double MhMassF(double mh, double mhd)
            {
                return mh;
            }

            internal double MhMassG(double mh, double mhd)
            {
                return mh;
            }

            internal double MhMassH(double mh, double mhd)
            {
                return mh;
            }

            internal double ZeroMassK(double mh, double mhd)
            {
                return 0d;
            }

            /// <summary>
            /// Returns mhd alone, so mh = 200, mhd = 50 gives 50. The same inputs give 70 in
            /// MhdPlusTenthMh and 200 in the MhMass variants.
            /// </summary>
            internal double MhdMass(double mh, double mhd)
            {
                return mhd;
            }

            internal double ZeroMassL(double mh, double mhd)
            {
                return 0d;
            }

            /// <summary>
            /// Like every ZeroMass variant, this returns 0 for any (mh, mhd) pair.
            /// </summary>
            internal double ZeroMassM(double mh, double mhd)
            {
                return 0d;
            }
        }
    }
}
