using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The rule steps StiffenerLocalScantling calls by name (CSR Pt 1 Ch 6 Sec 5 stiffeners, Ch 3 Sec 7
    /// profiles, Ch 10 Sec 4 sloshing). Calculate and CalculateLoadSetDependents name the class's own
    /// steps under other names; the formulas are those of StiffenersFormula_July2012.
    /// </summary>
    public partial class StiffenerLocalScantling
    {
        private ModelManager m_modelManager;

        /// <summary>The inputs and results of the current stiffener (the local scantling intermediate).</summary>
        private StiffenerScantlingInputs m_inputs;

        protected StiffenerScantlingInputs LScantlingInputs
        {
            get
            {
                if (m_inputs == null || m_inputs.Intermediate != LocalScantlingIntermediate)
                    m_inputs = new StiffenerScantlingInputs(LocalScantlingIntermediate);
                return m_inputs;
            }
        }

        private StiffenerModelQueries DataQueryAPI { get; } = new StiffenerModelQueries();

        private static void LogInfo(string message) => CsrsFrameworkHelper.Log(message, EnumCategory.Other, EnumPriority.Normal);

        // Calculate: the bracket/offset steps are the class's geometry steps (hstf, Dshr, Fshr, the
        // sloshing bending factor of the end connections, the sloshing coefficients).
        private static class CTCalculation
        {
            public static void BracketCc(StiffenerLocalScantling s, StiffenerProfileType profile, double dw, double tf) => s.CalcHstf(profile, dw, tf);
            public static void BracketSectionPropertiesOptimization(StiffenerLocalScantling s, StiffenerOrientationType orientation) => s.FbdgCalc(orientation);
            public static void BracketExtensiveDeckOptimization(StiffenerLocalScantling s, int? bottom, int? top) => s.FbdgSloshingCalc(bottom, top);
            public static void CalculateTp_tw_Optimization(StiffenerLocalScantling s, double bendingEfficiency) => s.GetLocalScantlingStiffenerCoefficients(bendingEfficiency);
        }

        private static class TPOFFCalculation
        {
            public static void StiffenerTP(StiffenerLocalScantling s, double hstf, double tp, double phiw) => s.CalcDshr(hstf, tp, phiw);
        }

        private static class Fr30Calculation
        {
            public static void Fr30(StiffenerLocalScantling s) => s.FshrCalc();
        }

        // CalculateLoadSetDependents: Ct of the load set, the alpha/beta/Cs-max coefficients of the
        // design load scenario and the imperfection factor Si of the member.
        private static class LoadSetCalculation
        {
            public static void LoadSetDependents(StiffenerLocalScantling s, LoadType loadType, EnumLoadSetId id) => s.CtCalc(loadType, id);
            public static void LoadsetMemberType(StiffenerLocalScantling s, EnumDesignLoadScenario scenario, StrakeTypes memberType, ShipType ship) => s.SiCalc(scenario, memberType, ship);
        }

        private static class TankDensityCalculation
        {
            public static void LoadsetTankDensity(StiffenerLocalScantling s, EnumDesignLoadScenario scenario, double bendingEfficiency) => s.GetLocalScantlingStiffenerCoefficients(scenario, bendingEfficiency);
        }

        private static class LocalScantlingCoefficientCalculation
        {
            public static double StiffenerCoefficient(int key, EnumDesignLoadScenario scenario, double bendingEfficiency) => StiffenersFormula_July2012.GetLocalScantlingStiffenerCoefficients(key, scenario, bendingEfficiency);
        }

        private static class ShearForceCalculation
        {
            public static NDataAttribute<double> Fshr() => new NDataAttribute<double>(StiffenersFormula_July2012.Fshr());
        }

        protected static class LateralForceFactorCalculation
        {
            public static NDataAttribute<double> Fbdg(StiffenerOrientationType orientation) => new NDataAttribute<double>(StiffenersFormula_July2012.Fbdg(orientation));

            /// <summary>Sloshing: f_bdg 8 for a stiffener sniped at an end (not held by a primary member), else 12.</summary>
            public static NDataAttribute<double> StiffenerIsPartofSecondaryMembers(bool notPartOfSecondary) => new NDataAttribute<double>(StiffenersFormula_July2012.FbdgSloshing(notPartOfSecondary));

            /// <summary>n_s: the number of the stiffener's ends held by a primary supporting member (id set, not -1).</summary>
            public static int StiffenerIsPartofSecondaryMembers(int? end1, int? end2) => (end1 != null && end1 != -1 ? 1 : 0) + (end2 != null && end2 != -1 ? 1 : 0);

            /// <summary>Plastic bending factor of a stiffener with n_s fixed ends, CSR Pt 1 Ch 10 Sec 1: f_bdg = 8 (1 + n_s / 2).</summary>
            public static double Fbdg(double ns) => 8 * (1 + ns / 2);
        }

        private static class CorrosionAdditionFactorCalculation
        {
            public static double Ct(LoadType loadType, EnumLoadSetId id) => StiffenersFormula_July2012.Ct(loadType, id);
        }

        private static class BetaCalculation
        {
            public static double GetBeta(LoadType loadType) => StiffenersFormula_July2012.StiffenerBeta(loadType);
            public static double StiffenerSloshingBeta(StrakeTypes memberType, List<EnumCompartmentRegion> region) => StiffenersFormula_July2012.SloshingBetaS(memberType, region);
        }

        private static class AlphaCalculation
        {
            public static double StiffenerSloshingAlpha(StrakeTypes memberType, List<EnumCompartmentRegion> region) => StiffenersFormula_July2012.SloshingAlphaS(memberType, region);
        }

        private static class CsMaxCalculation
        {
            public static double GetCsMax(LoadType loadType) => StiffenersFormula_July2012.StiffenerCsMax(loadType);
        }

        /// <summary>Si of the member, and the x of the tank's transverse bulkhead and web frames around it (sloshing, Pt 1 Ch 10 Sec 4).</summary>
        private static class ImperfectionScalingFactorCalculation
        {
            public static double Si(EnumDesignLoadScenario scenario, StrakeTypes memberType, ShipType ship) => StiffenersFormula_July2012.StiffenerSi(scenario, memberType, ship);
            public static double GetC_Prime_Hg(FrameSpaceCalculationInfo frames, SectionModel section, bool isShear) => frames.GetNearestBulkheadLocation(section, isShear);
            public static double GetC_Normal_Hg(FrameSpaceCalculationInfo frames, double bulkheadX, bool aft, FrameType frame) => frames.GetNearestWFLocationFromDistance(bulkheadX, aft, frame);
        }

        /// <summary>The y of the longitudinal bulkhead nearest the load point and of the girders beside it (sloshing breadth windows).</summary>
        private static class LCP_Aft__Fore_Position
        {
            public static double Calculate_LCP_AFT__Fore_Position(StiffenerLocalScantling s, int sectionId, double y) => ((IDataQueryAPI)s.m_modelManager).GetNearestBulkheadYForSloshing(sectionId, y);
        }

        private static class Vertical_Stiffener_Length_Calculation
        {
            public static double CalculateSX(StiffenerLocalScantling s, int sectionId, double bulkheadY) => ((IDataQueryAPI)s.m_modelManager).GetYOfFirstOutboardGirder(sectionId, bulkheadY);
        }

        private static class SlammingAdjustmentFactor
        {
            public static double Calculate_Slamming_Adjustment_Factor(StiffenerLocalScantling s, int sectionId, double bulkheadY) => ((IDataQueryAPI)s.m_modelManager).GetYOfFirstInwardGirder(sectionId, bulkheadY);
        }

        private static class SymmetricalMembersCalculation
        {
            public static double StiffenerCsCalculation(bool isStiffenerSide, double sigmaHg, double beta, double alpha, double reh, double csMax) => StiffenersFormula_July2012.Cs(isStiffenerSide, sigmaHg, beta, alpha, reh, csMax);
            public static double StiffenerCsCalculation(double sigmaHg, double reh, double alpha, double beta, double csMax) => StiffenersFormula_July2012.CsSloshing(sigmaHg, reh, alpha, beta, csMax);
        }

        protected static class WebThicknessCalculation
        {
            public static double StiffenerTw(double fshr, double p, double s, double lshr, double dshr, double si, double ct, double taueH, EnumLoadSetId id, double force) => StiffenersFormula_July2012.NetWebThickness_tw(fshr, p, s, lshr, dshr, si, ct, taueH, id, force);
            /// <summary>Impact web thickness, the Ct of impact being the Si the caller passes (1).</summary>
            public static double CalculateWebImpactThickness(double p, double s, double lshr, double dshr, double ct, double taueh) => StiffenersFormula_July2012.NetWebThickness_ImpactPressure_tw(p, s, lshr, dshr, ct, taueh);
            /// <summary>Web slenderness: t_w = h_w sqrt(ReH/235) / C_w (Pt 1 Ch 8 Sec 2 [3.1.1]).</summary>
            public static double CalculateSlenderness_tw(double cw, double hw, double reh) => StiffenersFormula_July2012.TwSlen(cw, hw, reh);
        }

        protected static class SectionModulusCalculation
        {
            public static double Z(double p, double s, double lbdg, double fbdg, double si, double cs, double reh, double k3, EnumLoadSetId id, double force) => StiffenersFormula_July2012.SectionModulus_Z(p, s, lbdg, fbdg, si, cs, reh, k3, id, force);
            public static double HatchCoaming_Z(double s, double l, double reh) => StiffenersFormula_July2012.SectionModulus_HatchCoaming_Z(s, l, reh);
            public static double SectionModulus_SX(double pslh, double s, double lbdg, double fbdg, double cs, double reh) => StiffenersFormula_July2012.SloshingSectionModulus_Z(pslh, s, lbdg, fbdg, cs, reh);
            public static double CalculateEffectiveNetPlasticModulus(double fw, double hw, double tw, double gamma, double af, double hfctr, double bfctr, double phiw) => PlasticSectionModulusFormula_July2012.EffectiveNetPlasticModulus_Zpl(fw, hw, tw, gamma, af, hfctr, bfctr, phiw);
            public static double CalculatePlasticBeta(StiffenerProfileType profile, bool symmetric, double tw, double fb, double l, double hw, double bf, double hfc) => PlasticSectionModulusFormula_July2012.Beta(profile, symmetric, tw, fb, l, hw, bf, hfc);

            /// <summary>Impact (Pt 1 Ch 10 Sec 1): required plastic section modulus Z_pl = f p s l_bdg^2 / (f_bdg ReH) (cm3, s in mm).</summary>
            public static double CalculateRequired_Plastic_modulus_Z(double p, double s, double lbdg, double fbdg, double factor, double reh) => Math.Abs(p) * s * lbdg * lbdg / (fbdg * factor * reh);

            /// <summary>The elastic section modulus of the plastic one for a stiffener fixed at both ends: Z = Z_pl / Cp, Cp = 1.16 the rule's ratio of plastic to elastic section modulus (2-1-5/6.3.2).</summary>
            public static double CalculateRequired_Z_Impact(double zPlastic, double fbdg) => zPlastic / 1.16;
        }

        private static class MinThicknessCalculation
        {
            /// <summary>Minimum net web thickness of stiffeners, Pt 1 Ch 6 Sec 1 [3.1.1] (Table 1): 3 + 0.015 L2 mm.</summary>
            public static double StiffenerMinThickness(BoundaryConditionType boundaryCondition, double l) => 3 + 0.015 * Math.Min(l, 300);
        }

        private static class HstfCalculation
        {
            public static NDataAttribute<double> CalculateHstf(StiffenerProfileType profile, double dw, double tf) => new NDataAttribute<double>(StiffenersFormula_July2012.HeightOfStiffener_hstf(profile, dw, tf));
        }

        private static class K3Calculation
        {
            public static double Calcutale_K3(int n2, double l, double lp) => StiffenersFormula_July2012.CalcK3(n2, l, lp);
        }

        private static class WebShearAreaCalculation
        {
            public static NDataAttribute<double> StiffenerDshr(double hstf, double tp, double phiw) => new NDataAttribute<double>(StiffenersFormula_July2012.Dshr(hstf, tp, phiw));
        }

        /// <summary>f_w of the effective net plastic modulus (Pt 1 Ch 3 Sec 7 [1.4.6]): 1.0 for flat bars, 0.75 for flanged profiles.</summary>
        private static class GeometricFactorCalculation
        {
            public static double StiffenerFw(StiffenerProfileType profile, int fixedEnds) => IsFlatBar(profile) ? 1.0 : 0.75;
        }

        private static class WebHeightCalculation
        {
            /// <summary>h_w: the stiffener height less the gross flange thickness (a flat bar's web is the whole height).</summary>
            public static double StiffenerHw(StiffenerProfileType profile, double hstf, double tfgrs, double stiffCorr, double plateCorr) => IsFlatBar(profile) ? hstf : hstf - tfgrs;
        }

        private static bool IsFlatBar(StiffenerProfileType profile) =>
            profile == StiffenerProfileType.FLAT || profile == StiffenerProfileType.FlatBar || profile == StiffenerProfileType.FB;

        internal static bool IsSymmetric(StiffenerProfileType profile) =>
            IsFlatBar(profile) || profile == StiffenerProfileType.BTEE || profile == StiffenerProfileType.T || profile == StiffenerProfileType.T_SYMMETRIC;

        private void CalcStiffenerBf_Optimized(StiffenerProfileType profile, int fixedEnds) => FwCalculation(profile, fixedEnds);

        /// <summary>The profile's flange dimensions (Pt 1 Ch 3 Sec 7 [1.4.6] symbols): h_fc, A_f, b_fc; the web height through HwCalculation.</summary>
        protected static class CrossSectionalAreaCalculation
        {
            public static void CalculateRequiredCrossSectionArea(StiffenerLocalScantling s, StiffenerProfileType profile, double hstf, double tf, double stiffCorr, double plateCorr) => s.HwCalculation(profile, hstf, tf, stiffCorr, plateCorr);
            /// <summary>h_fc: height of the flange's centroid above the attached plate, hstf - tf / 2 (0 for a flat bar).</summary>
            public static double CalculateOfferedCrossSectionAreaFlange(StiffenerProfileType profile, double hstf, double tf, double af) => IsFlatBar(profile) ? 0 : hstf - tf / 2;
            /// <summary>A_f: the flange area the design breadth carries (0 for a flat bar).</summary>
            public static double CalculateStiffnerFlangeArea(StiffenerProfileType profile, double hw, double af) => IsFlatBar(profile) ? 0 : af;
            /// <summary>b_fc: distance of the flange centroid from the web's mid-plane, (bf - tw) / 2 for a one-sided flange, 0 for symmetric ones.</summary>
            public static double CalculateStiffnerFlangeWidth(StiffenerProfileType profile, double flangeBreadth, double tw) => IsSymmetric(profile) ? 0 : (flangeBreadth - tw) / 2;
        }

        /// <summary>The equivalent angle of a bulb flat of web height h'w and thickness t'w: hw = h'w - h'w/9.2 + 2, tf = h'w/9.2 - 2,
        /// bf = alpha (t'w + h'w/6.7 - 2), alpha = 1.1 + (120 - h'w)^2/3000 up to h'w 120, else 1. Returns bf, tw, hw, tf, hw.</summary>
        protected static class StatisticsLibrary
        {
            public static double[] Calculate_Web_Height_Bulb_Optimization(double hw, double tw, double bf, double tf, double angle, double[] sectionProp)
            {
                double alpha = hw <= 120 ? 1.1 + Math.Pow(120 - hw, 2) / 3000 : 1.0;
                double hwEq = hw - hw / 9.2 + 2;
                return new[] { alpha * (tw + hw / 6.7 - 2), tw, hwEq, hw / 9.2 - 2, hwEq };
            }
        }

        /// <summary>Highest points (mm): of a compartment (its top) and of a section (its highest strake end).</summary>
        private static class CargoHoldHelper
        {
            public static double CalcualteHighestPoint(StiffenerLocalScantling s, int sectionId, int compartmentId)
            {
                CompartmentInformation compartment = CompartmentInformationModel.Instance?.CompartmentInformations?.FirstOrDefault(c => c.CompartmentID.Value == compartmentId);
                return compartment == null ? CalcualteHighestPoint(s, sectionId) : compartment.ZTop.Value * 1000;
            }

            public static double CalcualteHighestPoint(StiffenerLocalScantling s, int sectionId)
            {
                SectionModel section = s.DataQueryAPI.GetSection(sectionId);
                return section?.StrakeList == null || section.StrakeList.Count == 0 ? 0 : section.StrakeList.Max(k => Math.Max(k.StartZ.Value, k.EndZ.Value));
            }
        }

        /// <summary>The impact pressures of the table: bottom slamming (Pt 1 Ch 10 Sec 1) and bow impact (Pt 1 Ch 10 Sec 3), of the external pressure.</summary>
        private static class ImpactPressureCalculation
        {
            public static DataAttribute<double> Side_Impact_Mx(StiffenerLocalScantling s, CompartmentInformation compInfo, StrakeTypes strakeType, int sectionId, double x, double z) => s.Bottom_Slamming(compInfo, strakeType, sectionId, x, z);
            public static DataAttribute<double> Impact_Mw(StiffenerLocalScantling s, double x, double z, int sectionId, double alphawl, double betapl) => new DataAttribute<double>(s.Externalpressure.BowImpactPressure_Pfb(x, z, sectionId, alphawl, betapl));
            public static double Bottom_Slamming_Mw(StiffenerLocalScantling s, double x, CompartmentInformation compInfo, double tff, double tfe, StrakeTypes strakeType, int sectionId, double z, out DataAttribute<double> psl) =>
                s.Externalpressure.BtmSlammingPressure_Psl(x, compInfo, tff, tfe, strakeType, sectionId, z, out psl);
        }

        private static class SlendernessCoefficientCalculation
        {
            public static double Cw(StiffenerProfileType profile) => StiffenersFormula_July2012.Cw(profile);
            public static double Cf(StiffenerProfileType profile) => StiffenersFormula_July2012.Cf(profile);
            public static NDataAttribute<double> CalculateSlendernessCoefficent() => new NDataAttribute<double>(StiffenersFormula_July2012.CalcCSlendeness());
        }

        private static class BracketFlangeCalculation
        {
            public static double Calculate_bfout(StiffenerProfileType profile, double flangeBreadth, double b1f, double webThickness) => StiffenersFormula_July2012.CalcBfout(profile, flangeBreadth, b1f, webThickness);
        }

        private static class FlangeSlendernessCalculation
        {
            public static double SlendernessFlange_Twf(double cf, double bfout, double reh) => StiffenersFormula_July2012.TfSlen(cf, bfout, reh);
        }

        private static class MinYieldStressCalculation
        {
            public static double CalculateMinYieldStressCriteria(double rehP, double alpha, double beta, double sigmaHg, double zp, double z) => StiffenersFormula_July2012.MinYieldStressCriteria(rehP, alpha, beta, sigmaHg, zp, z);
        }

        /// <summary>Required moment of inertia (Pt 1 Ch 8 Sec 2 [3.1.3]): I = c l^2 A_eff ReH / 235, A_eff over the effective breadth 0.8 s.</summary>
        private static class MomentOfInertiaCalculation
        {
            [ThreadStatic] private static double s_spacing;
            public static void Initialize(double spacing) => s_spacing = spacing;
            public static double EffectiveBreadth => StiffenersFormula_July2012.CalcSeff(s_spacing);
            public static double CalculateEquipmentNumber(double l, double area, double reh, double c) => StiffenersFormula_July2012.CalcRequiredMI(l, area, reh, c);
        }

        private static class MaximumEffectiveBreadthCalculation
        {
            public static void CalculateMaximumEffectiveBreadth(StiffenerLocalScantling s) => s.m_stiffenerIntermediate.Seff.Value = MomentOfInertiaCalculation.EffectiveBreadth;
        }
    }

    /// <summary>
    /// The stiffener's scantling inputs and results; each is written through to the local scantling
    /// intermediate where it holds the same quantity.
    /// </summary>
    public class StiffenerScantlingInputs
    {
        private readonly Dictionary<string, ScantlingValue> m_values = new Dictionary<string, ScantlingValue>();

        public StiffenerScantlingInputs(IntermediateLocalScantling intermediate) { Intermediate = intermediate; }

        public IntermediateLocalScantling Intermediate { get; }

        public ScantlingValue Alpha { get => Get(Intermediate.Alpha); set => Set(Intermediate.Alpha, value); }
        public ScantlingValue Beta { get => Get(Intermediate.Beta); set => Set(Intermediate.Beta, value); }
        public ScantlingValue CsMax { get => Get(Intermediate.PerBendingStressCoeffMax); set => Set(Intermediate.PerBendingStressCoeffMax, value); }
        public ScantlingValue Cs { get => Get(Intermediate.PerBendingStressCoeff); set => Set(Intermediate.PerBendingStressCoeff, value); }
        public ScantlingValue AlphaSloshing { get => Get(Intermediate.SloshingAlpha); set => Set(Intermediate.SloshingAlpha, value); }
        public ScantlingValue BetaSloshing { get => Get(Intermediate.SloshingBeta); set => Set(Intermediate.SloshingBeta, value); }
        public ScantlingValue CsMaxSloshing { get => Get(Intermediate.PerBendingStressCoeffMaxSloshing); set => Set(Intermediate.PerBendingStressCoeffMaxSloshing, value); }
        public ScantlingValue CsSloshing { get => Get(Intermediate.PerBendingStressCoeffSloshing); set => Set(Intermediate.PerBendingStressCoeffSloshing, value); }
        public ScantlingValue Ct { get => Get(Intermediate.PerShearStressCoeff); set => Set(Intermediate.PerShearStressCoeff, value); }
        public ScantlingValue Si { get => Get(Intermediate.Si); set => Set(Intermediate.Si, value); }
        public ScantlingValue K3 { get => Get(Intermediate.K3); set => Set(Intermediate.K3, value); }
        public ScantlingValue Fw { get => Get(Intermediate.Fw); set => Set(Intermediate.Fw, value); }
        public ScantlingValue Hw { get => Get(Intermediate.Hw); set => Set(Intermediate.Hw, value); }
        public ScantlingValue Hfctr { get => Get(Intermediate.Hfctr); set => Set(Intermediate.Hfctr, value); }
        public ScantlingValue Bfctr { get => Get(Intermediate.Bfctr); set => Set(Intermediate.Bfctr, value); }
        public ScantlingValue tw { get => Get(Intermediate.NetThickness); set => Set(Intermediate.NetThickness, value); }
        public ScantlingValue Z { get => Get(Intermediate.SectionModulus); set => Set(Intermediate.SectionModulus, value); }
        public ScantlingValue SloshingSectionModulus { get => Get(Intermediate.SectionModulusSloshing); set => Set(Intermediate.SectionModulusSloshing, value); }
        public ScantlingValue MinThickness { get => Get(Intermediate.MinWebThickness); set => Set(Intermediate.MinWebThickness, value); }
        public ScantlingValue FlangeArea { get => Get(Intermediate.NetCrossSectionalAreaFlange); set => Set(Intermediate.NetCrossSectionalAreaFlange, value); }
        public ScantlingValue DesignBreadth { get => Get(Intermediate.NetFlangeBreadth); set => Set(Intermediate.NetFlangeBreadth, value); }
        public ScantlingValue DesignHeight { get => Get(null); set => Set(null, value); }
        public ScantlingValue Zp { get => Get(Intermediate.OfferedPlasticSectionModulus); set => Set(Intermediate.OfferedPlasticSectionModulus, value); }
        public ScantlingValue DerivedTw { get => Get(Intermediate.WebThicknessSlenderness); set => Set(Intermediate.WebThicknessSlenderness, value); }
        public ScantlingValue DerivedTwf { get => Get(Intermediate.FlangeThicknessSlenderness); set => Set(Intermediate.FlangeThicknessSlenderness, value); }
        public ScantlingValue ImpactWebThickness { get => Get(Intermediate.WebThicknessImpact); set => Set(Intermediate.WebThicknessImpact, value); }
        public ScantlingValue ZImpact { get => Get(Intermediate.ReqPlasticModulusImpact); set => Set(Intermediate.ReqPlasticModulusImpact, value); }
        public ScantlingValue EquipmentNumber { get => Get(Intermediate.MomentInertiaReq); set => Set(Intermediate.MomentInertiaReq, value); }
        public ScantlingValue MinYieldStressCriteria { get => Get(Intermediate.MinYieldStress); set => Set(Intermediate.MinYieldStress, value); }

        private ScantlingValue Get(DataAttribute<double> target, [CallerMemberName] string name = null)
        {
            if (!m_values.TryGetValue(name, out ScantlingValue value))
                m_values[name] = value = new ScantlingValue(target != null ? target.Value : 0.0) { Target = target };
            return value;
        }

        private void Set(DataAttribute<double> target, ScantlingValue value, [CallerMemberName] string name = null)
        {
            m_values[name] = value;
            value.Target = target;
            if (target != null)
                target.Value = value.Value;
        }
    }

    /// <summary>A scantling quantity that a rule step's result (a number) is assigned to.</summary>
    public class ScantlingValue : DataAttribute<double>
    {
        public ScantlingValue(double value) : base(value) { }

        /// <summary>The intermediate's attribute that holds the same quantity; a value set here is set there too.</summary>
        internal DataAttribute<double> Target { get; set; }

        public override double Value
        {
            get { return base.Value; }
            set { base.Value = value; if (Target != null) Target.Value = value; }
        }

        public static implicit operator ScantlingValue(double value) => new ScantlingValue(value);

        public void AddDataAttribute(Csrs.Interfaces.IDataAttribute input, string reference) => AddIntermediateCalc(input, reference);
    }

    /// <summary>The model queries the stiffener scantling reads (project, section, library, tanks, draughts).</summary>
    internal sealed class StiffenerModelQueries
    {
        public PrincipleParticularsModel GetShip() => PrincipleParticularsModel.Instance;
        public SectionModel GetSection(int sectionId) => ModelManager.GetSection(sectionId);
        public ProjectLibrary GetProjectLibrary() => ModelManager.GetProjectLibrary();
        public BulkheadFrameTableModel GetBulkHeadFrameTable() => ModelManager.GetBulkheadFrameTable();
        public CargoTankModel GetCargoTankModel() => ModelManager.GetCargoTankModel();
        public CargoTank GetCargoTank() => ModelManager.GetCargoTankModel()?.CTDHOTColl?.CargoTankColl?.FirstOrDefault();
        public TankInformation GetTankInformation() => ModelManager.GetCargoTankModel()?.CTDHOTColl?.TankInfoColl?.FirstOrDefault();
        public DraughtModel GetDraughtModel() => ModelManager.GetDraguhtModel();
    }

    /// <summary>The ballast draught and rule length the impact bands use (the project's principal particulars).</summary>
    internal sealed class StiffenerLocalHelperLookUp
    {
        public static StiffenerLocalHelperLookUp Instance => new StiffenerLocalHelperLookUp();
        public DataAttribute<double> tbal_for_tanker => PrincipleParticularsModel.Instance.BallastDraught;
        public DataAttribute<double> tbal_for_General_Cargo => PrincipleParticularsModel.Instance.BallastDraught;
        public DataAttribute<double> rule_length => PrincipleParticularsModel.Instance.RuleLength;
    }

    /// <summary>The container name the rule classes of a local calculation resolve under.</summary>
    public enum ExecutionContext { LOCAL }
}
