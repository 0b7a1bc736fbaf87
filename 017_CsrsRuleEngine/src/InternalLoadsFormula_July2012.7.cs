using System;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Base;
using Singletons;

namespace Csrs.RuleEngine
{
    public partial class InternalLoadsFormula_July2012
    {
        private delegate Csrs.Common.Base.DataAttribute<double> PlsDelegate(
            ContentType contentType, double fcd, double density, double ztop, double z, double ppv, double hair,
            double pdrop);

        private delegate double ZstDelegate(
            ContentType contentType, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount);

        /// <summary>
        /// Signature shared by every mass method in CargoLoadFormulas. Unused parameters exist only
        /// to fit this shape.
        /// </summary>
        private delegate double MDelegate(double mh, double mhd);

        /// <summary>
        /// Signature shared by every density method in CargoLoadFormulas. The methods take all five
        /// inputs even when they return a constant or only rhocu, so any of them can be bound to
        /// this delegate.
        /// </summary>
        private delegate Csrs.Common.Base.DataAttribute<double> RhoCDelegate(
            double rhocu, double mh, double vfull, double mfull, double mhd);

        private sealed partial class CargoLoadFormulas
        {
            internal DataAttribute<double> FullHoldDensityChecked(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                // The result starts at 0 so the symbol records below have a target before the
                // computed value is assigned.
                DataAttribute<double> result = DataAttributeFactory.Create(0d);
                DataAttribute<double> massAttribute = SharedHolder031.Format(mfull, "Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull", "t");
                DataAttribute<double> volumeAttribute = SharedHolder031.Format(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                // Record the inputs against the result before assigning it, so the symbols and the
                // 1-4-6 reference travel with the value.
                SingletonHolder1075.Record(result, massAttribute, "1-4-6/Symbols", "");
                SingletonHolder1075.Record(result, volumeAttribute, "1-4-6/Symbols", "");
                // Floor at 1.0 so the density never drops below 1 t/m3. For example, Mfull 8000 t
                // over VFull 10000 m3 gives 0.8, which is raised to 1.0; Mfull 12000 t gives 1.2,
                // which is kept. If VFull is 0, the division gives Infinity or NaN rather than
                // throwing, and Math.Max passes NaN through.
                SingletonHolder1034.Assign(result, Math.Max(StaticHolder70.Describe(mfull / vfull, "Density of bulk cargo"), 1d));
                return result;
            }

            internal DataAttribute<double> FullHoldDensityLimited(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                DataAttribute<double> result = DataAttributeFactory.Create(0d);
                DataAttribute<double> massAttribute = SharedHolder031.Format(mfull, "Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull", "t");
                DataAttribute<double> volumeAttribute = SharedHolder031.Format(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                SingletonHolder1075.Record(result, massAttribute, "1-4-6/Symbols", "");
                SingletonHolder1075.Record(result, volumeAttribute, "1-4-6/Symbols", "");
                // Same floor and division rule as FullHoldDensityChecked. The two methods are
                // identical, so a change to one must be copied to the other.
                SingletonHolder1034.Assign(result, Math.Max(StaticHolder70.Describe(mfull / vfull, "Density of bulk cargo"), 1d));
                return result;
            }

            internal DataAttribute<double> ZeroDensityA(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                // A constant 0 density. The inputs are ignored, and nothing is recorded against
                // the result.
                return DataAttributeFactory.Create(0d);
            }

            internal DataAttribute<double> RhoCuDensityA(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                // Returns rhocu as given, with no floor or range check, unlike the Mfull-based
                // methods.
                return DataAttributeFactory.Create(rhocu);
            }

            internal DataAttribute<double> RhoCuDensityB(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(rhocu);
            }

            internal DataAttribute<double> ZeroDensityB(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(0d);
            }

            internal DataAttribute<double> ZeroDensityC(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(0d);
            }

            internal DataAttribute<double> MhdAdjustedDensity(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                DataAttribute<double> result = DataAttributeFactory.Create(0d);
                // Three symbols are recorded because all three values enter the formula below.
                DataAttribute<double> allowableMassAttribute = SharedHolder031.Format(mhd, "Maximum allowable cargo mass, MHD", "t");
                DataAttribute<double> homogeneousMassAttribute = SharedHolder031.Format(mh, "Cargo mass in a cargo hold that corresponds to the homogeneously loaded condition, MH", "t");
                DataAttribute<double> volumeAttribute = SharedHolder031.Format(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                SingletonHolder1075.Record(result, allowableMassAttribute, "1-4-6/Symbols", "");
                SingletonHolder1075.Record(result, homogeneousMassAttribute, "1-4-6/Symbols", "");
                SingletonHolder1075.Record(result, volumeAttribute, "1-4-6/Symbols", "");
                // There is no 1.0 floor here, unlike the Mfull methods. For example, MHD 9000 t,
                // MH 10000 t and VFull 10000 m3 give (9000 + 1000) / 10000 = 1.0.
                SingletonHolder1034.Assign(result, StaticHolder70.Describe((mhd + 0.1 * mh) / vfull, "Density of bulk cargo"));
                return result;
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

            internal DataAttribute<double> MhDensityA(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                DataAttribute<double> result = DataAttributeFactory.Create(0d);
                DataAttribute<double> homogeneousMassAttribute = SharedHolder031.Format(mh, "Cargo mass in a cargo hold that corresponds to the homogeneously loaded condition, MH", "t");
                DataAttribute<double> volumeAttribute = SharedHolder031.Format(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                SingletonHolder1075.Record(result, homogeneousMassAttribute, "1-4-6/Symbols", "");
                SingletonHolder1075.Record(result, volumeAttribute, "1-4-6/Symbols", "");
                // MH over VFull with no floor. For example, MH 10000 t over VFull 12500 m3 gives
                // 0.8, which is returned as is. A VFull of 0 gives Infinity or NaN.
                SingletonHolder1034.Assign(result, StaticHolder70.Describe(mh / vfull, "Density of bulk cargo"));
                return result;
            }

            internal DataAttribute<double> MhDensityB(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                DataAttribute<double> result = DataAttributeFactory.Create(0d);
                DataAttribute<double> homogeneousMassAttribute = SharedHolder031.Format(mh, "Cargo mass in a cargo hold that corresponds to the homogeneously loaded condition, MH", "t");
                DataAttribute<double> volumeAttribute = SharedHolder031.Format(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                SingletonHolder1075.Record(result, homogeneousMassAttribute, "1-4-6/Symbols", "");
                SingletonHolder1075.Record(result, volumeAttribute, "1-4-6/Symbols", "");
                // Same formula as MhDensityA, MH / VFull with no floor.
                SingletonHolder1034.Assign(result, StaticHolder70.Describe(mh / vfull, "Density of bulk cargo"));
                return result;
            }

            internal DataAttribute<double> MhDensityC(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                DataAttribute<double> result = DataAttributeFactory.Create(0d);
                DataAttribute<double> homogeneousMassAttribute = SharedHolder031.Format(mh, "Cargo mass in a cargo hold that corresponds to the homogeneously loaded condition, MH", "t");
                DataAttribute<double> volumeAttribute = SharedHolder031.Format(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                SingletonHolder1075.Record(result, homogeneousMassAttribute, "1-4-6/Symbols", "");
                SingletonHolder1075.Record(result, volumeAttribute, "1-4-6/Symbols", "");
                // Same formula as MhDensityA, MH / VFull with no floor.
                SingletonHolder1034.Assign(result, StaticHolder70.Describe(mh / vfull, "Density of bulk cargo"));
                return result;
            }

            internal DataAttribute<double> ZeroDensityI(double rhocu, double mh, double vfull, double mfull, double mhd)
            {
                return DataAttributeFactory.Create(0d);
            }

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
                return DataAttributeFactory.Create(0d);
            }

            internal double ZeroMassA(double mh, double mhd)
            {
                // A constant zero mass. Neither input is read.
                return 0d;
            }

            internal double MhMassA(double mh, double mhd)
            {
                // Returns MH as given, with no comparison against MHD.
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

            internal double MhdPlusTenthMh(double mh, double mhd)
            {
                // Mass counterpart of MhdAdjustedDensity. For example, MHD 9000 t and MH 10000 t
                // give 10000 t. Dividing this by VFull gives the density that method returns, so
                // the two must change together.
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

            internal double MhdPlusTenthMhB(double mh, double mhd)
            {
                // Duplicate of MhdPlusTenthMh, kept as a separate member so each loading case has
                // its own delegate target.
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
            /// The only mass method that returns MHD alone, without the 0.1 MH term.
            /// </summary>
            internal double MhdMass(double mh, double mhd)
            {
                return mhd;
            }

            internal double ZeroMassL(double mh, double mhd)
            {
                return 0d;
            }

            internal double ZeroMassM(double mh, double mhd)
            {
                return 0d;
            }
        }
    }
}
