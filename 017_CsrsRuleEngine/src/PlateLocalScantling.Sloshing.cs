using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The steps PlateLocalScantling.ThicknessChecks calls by name: the sloshing of the plating (CSR Pt 1 Ch 10 Sec 4,
    /// pressures of Pt 1 Ch 4 Sec 6) on the plate's Sloshingpressure, the positions of the bulkheads and
    /// girders that bound the sloshing windows, and the slenderness of the plating. The sibling step of
    /// the stiffeners (StiffenerLocalScantling.SectionModulus_sloshing) takes the same steps.
    /// </summary>
    public partial class PlateLocalScantling
    {
        /// <summary>The EPP whose plating the steps size (the sloshing values are kept on the plate's Sloshingpressure).</summary>
        private EPPModel CurrentEPP { get; set; }

        private EnumLoadingCondition CurrentLoadingCondition { get; set; }

        private DataAttribute<double> EffectiveSloshingThickness => Tslh;

        /// <summary>Ca of sloshing (CSR Pt 1 Ch 10 Sec 4 Table 1).</summary>
        private DataAttribute<double> Cs => PerBendingStressCoeffSloshing;

        private DataAttribute<double> PlateThicknessNoTests { get => ImpactThickness; set => ImpactThickness = value; }

        private readonly SloshingLog result = new SloshingLog();

        private sealed class SloshingLog
        {
            internal void LogResult(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
        }

        private static class SectionManager
        {
            internal static SectionModel GetSectionBySectionID(int sectionId) => LongModelinglModel.Instance.GetSection(sectionId);
        }

        private BulkheadFrameTableModel TanksBhdResult => ModelManager.GetBulkheadFrameTable();

        private CargoTankModel CargoTankResult => ModelManager.GetCargoTankModel();

        private ShipInfo CurrentShip => new ShipInfo(m_DataQueryAPIs);

        private sealed class ShipInfo
        {
            private readonly IDataQueryAPI m_query;
            internal ShipInfo(IDataQueryAPI query) { m_query = query; }
            internal ShipType ShipType => m_query.GetShipType();
        }

        /// <summary>The x of the tank's transverse bulkhead and of the web frames on either side of it (the longitudinal sloshing window).</summary>
        private sealed class FrameSpaceCalculation
        {
            private readonly FrameSpaceCalculationInfo m_frames = new FrameSpaceCalculationInfo();
            internal double SpaceLength(SectionModel section, bool isShear) => m_frames.GetNearestBulkheadLocation(section, isShear);
            internal double Distance(double bulkheadX, bool aft, FrameType frame) => m_frames.GetNearestWFLocationFromDistance(bulkheadX, aft, frame);
        }

        /// <summary>The y of the longitudinal bulkhead nearest the load point and of the girders beside it (the transverse sloshing window).</summary>
        private static class OddOps
        {
            internal static double Get_ListAngle_Radians(EnumLoadingCondition loadingCondition, int sectionId, double y) => ((IDataQueryAPI)ModelManagerInstance).GetNearestBulkheadYForSloshing(sectionId, y);
        }

        private static ModelManager ModelManagerInstance => CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");

        private double HeightFromBaseRemoveHeelFromPoint(EnumLoadingCondition loadingCondition, int sectionId, double bulkheadY) => m_DataQueryAPIs.GetYOfFirstOutboardGirder(sectionId, bulkheadY);

        private double GetTrimAngle(EnumLoadingCondition loadingCondition, int sectionId, double bulkheadY) => m_DataQueryAPIs.GetYOfFirstInwardGirder(sectionId, bulkheadY);

        /// <summary>The top of the compartment (mm); the section's highest strake end when the compartment is not found.</summary>
        private double HHeeltoBhdHeight(EnumLoadingCondition loadingCondition, int sectionId, int compartmentId)
        {
            CompartmentInformation compartment = CompartmentInformationModel.Instance?.CompartmentInformations?.FirstOrDefault(c => c.CompartmentID.Value == compartmentId);
            return compartment == null ? HHeelToStrakeHeight(loadingCondition, sectionId) : compartment.ZTop.Value * 1000;
        }

        /// <summary>The section's highest strake end (mm).</summary>
        private double HHeelToStrakeHeight(EnumLoadingCondition loadingCondition, int sectionId)
        {
            SectionModel section = LongModelinglModel.Instance.GetSection(sectionId);
            return section?.StrakeList == null || section.StrakeList.Count == 0 ? 0 : section.StrakeList.Max(k => Math.Max(k.StartZ.Value, k.EndZ.Value));
        }

        // The plate's sloshing pressures: maxima of the filling levels (cleared first), the minimum
        // pressure, and the effective pressure at the load point inside the bulkheads' windows.
        private void SetSloshingHeightFromTankDelegate(EPPModel epp) => Sloshingpressure.ClearSloshing();
        private double GetMinimumSloshingPressureDelegate(EPPModel epp, CompartmentInformation compartment) => Sloshingpressure.CalculateMinimumpressure(compartment);
        private void CalculateSloshingHeight(EPPModel epp, BulkheadType bulkheadType, CompartmentInformation compartment, EnumLoadingCondition loadingCondition, double hmax, double density)
            => Sloshingpressure.CalculateSloshingPressure(bulkheadType, compartment, loadingCondition, hmax, density);
        private DataAttribute<double> GetSloshingHeight(EPPModel epp) => Sloshingpressure.HPart;
        private DataAttribute<double> Get_PlateSpacementLength3D_BeamDirection(EPPModel epp) => Sloshingpressure.LslhEffective;
        private DataAttribute<double> Get_PlateSpacementLength3D_GirderDirection(EPPModel epp) => Sloshingpressure.BslhEffective;
        private DataAttribute<double> Get_grillageDirectionAlpha1(EPPModel epp) => Sloshingpressure.PslhLngMax;
        private DataAttribute<double> Get_grillageDirectionAlpha2(EPPModel epp) => Sloshingpressure.PslhTMax;
        private bool IsRuleLiquidGasCarrier(EPPModel epp) => Sloshingpressure.IsRhoPartL;
        private bool IsRuleTransverseBHD(EPPModel epp) => Sloshingpressure.IsRhoPartT;

        private double WallsLiquidImpactCalc(EPPModel epp, ContentType contentType, StrakeTypes strakeType, double x1, double x2, double x3, double y1, double y2, double y3,
            double lslh, double bslh, double pslhLng, double pslhMin, double pslhT, double xLcp, double yLcp)
            => Sloshingpressure.CalculateEffectiveSloshingPressure(contentType, strakeType, x1, x2, x3, y1, y2, y3, lslh, bslh, pslhLng, pslhMin, pslhT, xLcp, yLcp);

        /// <summary>Plating under sloshing (CSR Pt 1 Ch 10 Sec 4): t = 0.0158 alpha_p b sqrt(Pslh / (Ca ReH)).</summary>
        private double GetPlateThickness(double alphaP, double b, double pslh, double ca, double reh)
            => new PlaneBulkheadFormula_feb2013().ThicknessSloshingPressure(alphaP, b, pslh, ca, reh);

        /// <summary>Slenderness coefficient C of plating (CSR Pt 1 Ch 8 Sec 2 [2.1]): 100 for the hull envelope and tank boundaries, 125 for other members.</summary>
        private static class StrakeTypeSlendernessEffect
        {
            internal static double GetKValue(StrakeTypes strakeType, List<ContentType> contentTypes) => contentTypes != null && contentTypes.Count > 0 ? 100 : 125;
        }

        /// <summary>The unladen grab mass M_GR of the GRAB [X] notation (CSR Pt 2 Ch 1 Sec 4).</summary>
        private PrincipleParticularsModel EppModel => PrincipleParticularsModel.Instance;

        private static class OnDeckStrakeCalc
        {
            internal static int GetSloshingYStart(DataAttribute<int> compartmentId) => compartmentId.Value;

            // Plating under grab loading (GRAB [X]): t = 0.28 (M_GR + 42) sqrt(s k) (PlaneBulkheadFormula_feb2013.ThicknessGrabLoad, s in mm).
            internal static double GetGrabStopperPlateThickness(double massUnladenGrab, double s, double k) => new PlaneBulkheadFormula_feb2013().ThicknessGrabLoad(massUnladenGrab, s, k);
            internal static double GetInnerBottomPlateThickness(double massUnladenGrab, double s, double k) => new PlaneBulkheadFormula_feb2013().ThicknessGrabLoad(massUnladenGrab, s, k);

            /// <summary>Plate slenderness (CSR Pt 1 Ch 8 Sec 2 [2.1]): t = b / C sqrt(ReH / 235).</summary>
            internal static double GetThickness(double b, double c, double reh) => c > 0 ? b / c * Math.Sqrt(reh / 235.0) : 0;
        }
    }

    internal static class PlateLocalScantlingSloshingNames
    {
        extension(PrincipleParticularsModel principal)
        {
            internal NDataAttribute<double> TNet => principal.GrabWeight;
        }

        extension(CompartmentInformation compartment)
        {
            internal NDataAttribute<ContentType> TankContentType => compartment.ContentType;
            internal DataAttribute<int> ParentTank => compartment.ContainerId;
            internal Point3D TopPoint => compartment.StartRText;
            internal DataAttribute<bool> IsTopTypedSideTank => compartment.IsCargoTank;
        }

        // The bulkhead frame table's rows: the one-bulkhead table, and the centre and side tanks.
        extension(BulkheadFrameTableModel table)
        {
            internal BHDFrameTable CurrentTank => table.BHDFrameOneBHD;
            internal BHDFrameTableDHOT Tanks => table.BHDFrameTwoBHD;
        }

        extension(BHDFrameTableDHOT tanks)
        {
            internal BHDFrameTable HigherTank => tanks.CargoHold;
            internal BHDFrameTable LowestHigherTank => tanks.PartialCargoHold;
        }

        extension(BHDFrameTable table)
        {
            internal ObservableCollectionExtention<CargoHold> CargoHolds => table.CHCollection;
        }

        extension(CargoTankModel model)
        {
            internal CargoTankDHOT TankCollection => model.CTDHOTColl;
        }

        extension(TankInformation tank)
        {
            internal DataAttribute<double> RepresentativeRho => tank.Density;
        }

        extension(CargoTank tank)
        {
            internal DataAttribute<double> RepresentativeRho => tank.Density;
        }

        // The EPP as the impact table's row reads it: the compartments it bounds, its breadth b and length.
        extension(EPPModel epp)
        {
            internal int[] ContentTypes => epp.AttachedComparetments ?? new int[0];
            internal double S => epp.EPPBreadth.Value ?? 0;
            internal DataAttribute<double?> FreeEdges => epp.EPPLength;
        }
    }
}
