using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The steps the pressure rules of InternalPressure.PressureTable hand on to (CSR Pt 1 Ch 4 Sec 6), over
    /// the compartment SetupInternalPressure gave and the formulas of InternalLoadsFormula_July2012.
    /// </summary>
    public partial class InternalPressure
    {
        /// <summary>The model the pressure rules read the ship type and bulkhead frame table from.</summary>
        private readonly InternalModel intModel = new InternalModel();

        /// <summary>Z of the top of the tank's air pipe (m), h_a of the intermediate record.</summary>
        public DataAttribute<double> PressHand => new DataAttribute<double>(Compartment?.ZtopOfAirPipe.Value ?? 0, "Z coordinate of the top of the air pipe", "m");

        /// <summary>Z of the bulkhead (freeboard) deck (m).</summary>
        public DataAttribute<double> PressZrt => Zfd;

        /// <summary>Density of the liquid in the tank, rho_L (t/m3), not less than the rule's minimum (1-4-6/Symbols).</summary>
        private double LiquidDensity(ContentType content)
        {
            return InternalLoadsFormula_July2012.ValidateDensity(AssessmentType.Strength, content, Compartment?.Density.Value ?? 0);
        }

        /// <summary>The shared preparation of the flooding pressures: z_fd of the section (1-4-6/1.4.1).</summary>
        private void InternalPressureCalculator(IntermediatePressure intermediatePressure)
        {
            ZfdCalc(intermediatePressure.SectionId.Value);
        }

        /// <summary>Static pressure in flooded condition, P_fs = rho g (z_fd - z), 1-4-6/1.4.1 (the tank top does not bound it).</summary>
        public double SlammingPressureLongitudinal(double z, double ztop)
        {
            return StaticLiquidPressure_Pfs(z, Zfd.Value);
        }

        /// <summary>
        /// The V_j of the points of the tank's boundary (1-4-6/1.3.1): V_j = a_x (x_j - x_G) +
        /// a_y (y_j - y_G) + (a_z + g)(z_j - z_G). Returns the reference point (highest V_j); Pst is
        /// the static head pressure rho g (z_0 - z) of the load point under it.
        /// </summary>
        private Point3D CalculatePressureBehindTheFrame(InternalPressure intPressure, CompartmentInformation compartment, Acceleration acceleration, CompartmentType compartmentType, out double Pst, out List<VjPoint> listPoints)
        {
            listPoints = new List<VjPoint>();
            Point3D acc = acceleration.AccCOG;
            foreach (Point3D p in compartment.ThreeDPoints ?? Enumerable.Empty<Point3D>())
            {
                var vj = new VjPoint();
                vj.X.Value = p.X.Value; vj.Y.Value = p.Y.Value; vj.Z.Value = p.Z.Value;
                vj.Vj.Value = InternalLoadsFormula_July2012.ProjectAccelerationOnOffset(acc.X.Value, acc.Y.Value, acc.Z.Value, p.X.Value, p.Y.Value, p.Z.Value, compartment.COG.X.Value, compartment.COG.Y.Value, compartment.COG.Z.Value);
                listPoints.Add(vj);
            }
            VjPoint top = listPoints.OrderByDescending(v => v.Vj.Value).FirstOrDefault();
            Point3D reference = compartment.COG;
            if (top != null)
            {
                reference = new Point3D();
                reference.X.Value = top.X.Value; reference.Y.Value = top.Y.Value; reference.Z.Value = top.Z.Value;
            }
            Pst = LiquidDensity(compartment.ContentType.Value) * CGD.sm_g * (reference.Z.Value - intPressure.LoadPoint.Z.Value);
            return reference;
        }

        /// <summary>
        /// The levelling load: the static head pressure under the reference point, not above the
        /// head of a liquid filled to the tank top (zmax) nor below zero.
        /// </summary>
        private double CalculateLevellingLoad(InternalPressure intPressure, CompartmentType compartmentType, ContentType content, double z, double ztop, double pst, double zmax, double zmin, double draught)
        {
            return Math.Max(0, Math.Min(pst, LiquidDensity(content) * CGD.sm_g * (ztop - z)));
        }

        /// <summary>Dynamic liquid pressure P_ld (1-4-6/1.3.1) at the load point, from the reference point of highest V_j.</summary>
        private double CalculateLocalPressure(InternalPressure intPressure, CompartmentInformation compartment, Acceleration acceleration, LoadCombinationFactor lcf, double zmax, double zmin, string sentence, List<VjPoint> listPoints, double fulll, double fullt, HullGirderLoads hullGirderLoads)
        {
            Point3D reference = compartment.CalculatedReferencePoint ?? compartment.COG;
            return DynamicLiquidPressure_Pld(intPressure.LoadPoint, reference, acceleration.AccCOG, hullGirderLoads.Fbeta.Value, intPressure.Fcd.Value, LiquidDensity(compartment.ContentType.Value), fulll, fullt);
        }

        /// <summary>Dynamic pressure in flooded condition P_fd (1-4-6/1.4.2).</summary>
        private double PdMaxCalculator(InternalPressure intPressure, IntermediatePressure intermediatePressure, CompartmentInformation compartment, Acceleration acceleration, HullGirderLoads hullGirderLoads, double fulll, double fullt, double draught)
        {
            Point3D reference = compartment.CalculatedReferencePoint ?? compartment.COG;
            return DynamicLiquidPressure_Pfd(intPressure.LoadPoint, reference, acceleration.AccCOG, hullGirderLoads.Fbeta.Value, fulll, fullt, intPressure.Zfd.Value);
        }

        /// <summary>Static dry bulk cargo pressure P_bs = rho_c g K_c (z_c - z) (1-4-6/2.4.2), from the load set's dry bulk record.</summary>
        private double PbMaxCalculator(InternalPressure intPressure, IntermediatePressure intermediatePressure, LoadSet loadSet, CompartmentInformation compartment)
        {
            DryBulkCargoPressureIntermediate cargo = loadSet.DryBulkCargo;
            if (cargo == null)
            {
                return 0;
            }
            return InternalLoadsFormula_July2012.CalcDryBulkCargoStaticPressure_pbs(cargo.CargoDensity_rhoc.Value, cargo.Coefficient_kc.Value, cargo.CargoHeightAboveBaseLine_zc.Value, intermediatePressure.Lcp.Z.Value);
        }

        /// <summary>Dynamic dry bulk cargo pressure P_bd (1-4-6/2.4.3), from the load set's dry bulk record and the accelerations at the hold's centre of gravity.</summary>
        private double PhbCalculator(InternalPressure intPressure, IntermediatePressure intermediatePressure, LoadSet loadSet, CompartmentInformation compartment, Acceleration acceleration, HullGirderLoads hullGirderLoads, EnumLoadCase loadCase, LoadCombinationFactor lcf)
        {
            DryBulkCargoPressureIntermediate cargo = loadSet.DryBulkCargo;
            if (cargo == null)
            {
                return 0;
            }
            acceleration.AccAtCOGCalc(intermediatePressure.Assessment, loadCase, lcf, compartment.COG.X.Value, PrincipleParticularsModel.Instance.RuleLength.Value);
            Point3D acc = acceleration.AccCOG, g = compartment.COG, p = intermediatePressure.Lcp;
            return InternalLoadsFormula_July2012.CalcDryBulkCargoDynamicPressure_pbd(hullGirderLoads.Fbeta.Value, cargo.CargoDensity_rhoc.Value, PrincipleParticularsModel.Instance.AEToAPDist.Value, acc.X.Value, g.X.Value, p.X.Value, acc.Y.Value, g.Y.Value, p.Y.Value, cargo.Coefficient_kc.Value, acc.Z.Value, cargo.CargoHeightAboveBaseLine_zc.Value, p.Z.Value);
        }

        /// <summary>Records the intermediate values of the dynamic pressure: the V_j points' z and the accelerations at the centre of gravity.</summary>
        private void Cal_Pld_withIC(LoadSet loadSet, HullGirderLoads hullGirderLoads, Acceleration acceleration, CompartmentInformation compartment, IntermediatePressure intermediatePressure)
        {
            loadSet.Data_Z_List_For_InternalDynamicPressureType = loadSet.VjList.Select(v => v.Z.Value).ToList();
            loadSet.DataQueried_ConstantList.Set(loadSet.PlsCalcMethod, hullGirderLoads.Fbeta, "1-4-4/Symbols", "");
            loadSet.DataQueried_ConstantList.Set(loadSet.PlsCalcMethod, acceleration.AccCOG, "1-4-3/3.2", "");
            loadSet.DataQueried_ConstantList.Set(loadSet.PlsCalcMethod, compartment.CalculatedReferencePoint, "1-4-6/1.3.1", "");
        }

        /// <summary>Tank testing pressure P_st (1-4-6/Table 13) under the name the tank testing rules (InternalPressure.PressureHandlers) call.</summary>
        internal double GetPstPressure(CompartmentType compartmentType, ContentType contentType, double z, double ztop, double zbd, double hair, double ppv, double zh, int connectedCount, out double zst)
        {
            return TankTestingPressure_Pst(compartmentType, contentType, z, ztop, zbd, hair, ppv, zh, connectedCount, out zst);
        }

        /// <summary>Static and dynamic dry bulk cargo pressures P_bs, P_bd under the names InternalPressure.PressureHandlers calls.</summary>
        internal double GetPBSCalc(IntermediatePressure intermediatePressure, LoadSet loadSet, CompartmentInformation compartment)
        {
            return PbMaxCalculator(this, intermediatePressure, loadSet, compartment);
        }

        internal double GetPBDCalc(IntermediatePressure intermediatePressure, LoadSet loadSet, CompartmentInformation compartment, Acceleration acceleration, HullGirderLoads hullGirderLoads, EnumLoadCase loadCase, LoadCombinationFactor lcf)
        {
            return PhbCalculator(this, intermediatePressure, loadSet, compartment, acceleration, hullGirderLoads, loadCase, lcf);
        }

        /// <summary>The ship type and the bulkhead frame table of the open project.</summary>
        private sealed class InternalModel
        {
            public ShipType GetShipType() => PrincipleParticularsModel.Instance.VesselTypeEnum;
            public BulkheadFrameTableModel GetBulkheadFrameTableModel() => BulkheadFrameTableModel.Instance;
        }
    }

    /// <summary>The static liquid and tank testing pressures of 1-4-6, in the forms InternalPressure.PressureTable calls.</summary>
    public static class IntermediatePressureCalculator
    {
        /// <summary>
        /// Static liquid pressure P_ls = rho_L g (z_top - z + h_air), 1-4-6/1.2.1: the head is taken to
        /// the top of the air pipe, the higher of the tank's air pipe top and zmin + hair (h_air not
        /// less than 0.76 m above the tank top, as LoadUtil.CalculateHight gives).
        /// </summary>
        public static DataAttribute<double> CalculateDensityHorizontalDistancePressure(InternalPressure intPressure, double z, double fullness, CompartmentType compartmentType, ContentType content, double zLcp, double zAirPipe, double ztop, double zmin, double ppv, double hair, double height)
        {
            double zAir = Math.Max(zAirPipe, zmin + hair);
            double density = InternalLoadsFormula_July2012.ValidateDensity(AssessmentType.Strength, content, intPressure.Compartment?.Density.Value ?? 0);
            return new DataAttribute<double>(density * CGD.sm_g * (zAir - z), "Static liquid pressure, P_ls", "kN/m2");
        }

        /// <summary>
        /// Tank testing pressure P_st = 10 (z_st - z), 1-4-6/Table 13, with h_air the air pipe above
        /// the tank top (zmin + hair - ztop, not below zero); Pht gives the testing load height z_st.
        /// </summary>
        public static double CalculateDensityVerticalDistanceSlope(InternalPressure intPressure, CompartmentType compartmentType, ContentType content, double z, double ztop, double zmin, double ppv, double hair, double zbd, int connectedCount, out double Pht)
        {
            return intPressure.TankTestingPressure_Pst(compartmentType, content, z, ztop, zbd, Math.Max(0, zmin + hair - ztop), ppv, 0, connectedCount, out Pht);
        }
    }

    /// <summary>The load point and heights the internal pressure rules take.</summary>
    public static class LoadUtil
    {
        public const string docStandardString = " (1-4-6)";

        /// <summary>Z of the top of the air pipe when the tank gives none: h_air's minimum 0.76 m above the tank top (1-4-6/Symbols).</summary>
        public static double CalculateHight(IntermediatePressure intermediatePressure, double zmax, double zmin)
        {
            return zmax + 0.76;
        }

        /// <summary>
        /// The z of a load point or tank level as the pressure is taken at it. The rules take the
        /// gross scantlings' coordinates, so the z stands as given.
        /// </summary>
        public static double AdjustReferencePointZToConsiderCoatingAndCorrosion(LoadSet loadSet, double z) => z;

        public static double AdjustReferencePointZToConsiderCoatingAndCorrosion(LoadSet loadSet, DataAttribute<double> z) => z.Value;

        /// <summary>The top points (mm) of the air pipes of the compartments holding the point.</summary>
        public static List<double> GetAirPipeVertexes(IDataQueryAPI api, Point3D point, bool isPort)
        {
            return (CompartmentInformationModel.Instance.CompInfoColl ?? Enumerable.Empty<CompartmentInformation>())
                .Where(c => c.ZMin <= point.Z.Value && point.Z.Value <= c.ZMax && c.ZtopOfAirPipe.Nvalue.HasValue)
                .Select(c => c.ZtopOfAirPipe.Value * 1000).ToList();
        }

        /// <summary>The content a load set's pressure is taken for: dry bulk where the load point is in a dry bulk hold.</summary>
        public static ContentType determineContentType(LoadSet loadSet, IntermediatePressure intermediatePressure)
        {
            return intermediatePressure.IsDryBulk ? ContentType.DRY_BULK : ContentType.Liquid;
        }
    }

    /// <summary>The model lookups the internal pressure rules make.</summary>
    public static class InternalPressureQueries
    {
        /// <summary>The highest of the points (mm).</summary>
        public static double GetMaxZ(this IDataQueryAPI api, List<double> zs) => zs.Count == 0 ? 0 : zs.Max();

        /// <summary>The compartments connected to the compartment (connected tanks share one test head).</summary>
        public static List<CompartmentInformation> GetLSRCT(this IDataQueryAPI api, DataAttribute<int> sectionId, int compartmentId)
        {
            return (CompartmentInformationModel.Instance.CompInfoColl ?? Enumerable.Empty<CompartmentInformation>()).Where(c => c.IsConnectedTank.Value && c.ConnectedCompartmentID.Value == compartmentId).ToList();
        }

        /// <summary>The additional holds (load cases) of the cargo hold the section lies in.</summary>
        public static List<AdditionalHold> GetAdditionalHoldMethod(this IDataQueryAPI api, int sectionId, int compartmentNumber)
        {
            int frame = LongModelinglModel.Instance.GetSection(sectionId)?.FrameNo.Value ?? 0;
            CargoHold hold = BulkheadFrameTableModel.Instance.GetAftCargoHoldComp().FirstOrDefault(h => h.StartFrame.Value <= frame && frame < h.EndFrame.Value);
            var holds = CargoTankModel.Instance?.CTBCColl?.CHAdditional?.CHColl;
            if (hold == null || holds == null)
            {
                return new List<AdditionalHold>();
            }
            return holds.Where(a => a.HoldId.Value == hold.HoldId.Value).ToList();
        }

        /// <summary>The section (InternalPressure.HatchwayArea).</summary>
        public static SectionModel GetSection(this IDataQueryAPI api, int sectionId) => LongModelinglModel.Instance.GetSection(sectionId);

        /// <summary>
        /// Height of the inner bottom at the section (mm): the highest point of its inner bottom
        /// strakes, from which h_HPU (1-4-6/2.3) is measured.
        /// </summary>
        public static double GetMaxWindLine(this IDataQueryAPI api, int sectionId)
        {
            var innerBottom = (LongModelinglModel.Instance.GetSection(sectionId)?.StrakeList ?? new List<StrakeModel>()).Where(s => s.StrakeType == StrakeTypes.InnerBottom).ToList();
            return innerBottom.Count == 0 ? 0 : innerBottom.Max(s => s.MaxZ);
        }

        /// <summary>The top of the cargo hold at the section: the deck at side (mm).</summary>
        public static Point3D GetCargoHoldTop(this IDataQueryAPI api, int sectionId, bool isPort)
        {
            return LongModelinglModel.Instance.GetSection(sectionId)?.IntersectPtDeckAndSide ?? new Point3D();
        }

        /// <summary>The double hull oil tanker's cargo tank tables of the project.</summary>
        public static List<CargoTankDHOT> GetCargoTankDHOTs(this IDataQueryAPI api)
        {
            CargoTankDHOT tanks = CargoTankModel.Instance.CTDHOTColl;
            return tanks == null ? new List<CargoTankDHOT>() : new List<CargoTankDHOT> { tanks };
        }
    }

    /// <summary>The symbols and units the internal pressure rules record their intermediate values under.</summary>
    public static class IntermediateUtil
    {
        public const string symbolHa = "h_a";
        public const string symbolHas = "h_air";
        public const string symbolHp = "z";
        public const string symbolNf = "full";
        public const string symbolPls = "P_ls";

        public static DataAttribute<double> Write(double value, string description, string unit) => new DataAttribute<double>(value, description, unit);
    }

    /// <summary>A value with its label and unit as a report symbol.</summary>
    public static class DataConvert
    {
        public static DataAttribute<double> ConvertDoubleToString(double value, string description, string unit) => new DataAttribute<double>(value, description, unit);
    }

    /// <summary>The trace of the load calculation expressions.</summary>
    public static class NameValueExpression
    {
        public static void AddLoadCalcExpression(string expression, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(expression, category, priority);
    }

    /// <summary>The method a pressure is calculated by.</summary>
    public enum CalculationMethod
    {
        MARSDEN
    }

    public static class IntermediateCalc
    {
        public const string unitKaMetre = "m";
        public const string unitNone = "-";
        public const string unitKNperM2 = "kN/m2";
    }

    public static class IntermedCalcUtil
    {
        public const string appendUserText = "Adjusted";
    }

    /// <summary>The load cases a load set's filling is switched to.</summary>
    public enum EnumLoadCaseName
    {
        EmptyFill
    }
}
