using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.RuleEngine;
using Csrs.DataModel.Entities;
using Unity;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 017 rule engine: the EPP (plate panel) calculators, CompartmentEppCalculator (design load
    /// sets and sloshing thickness of an EPP in a compartment).
    /// </summary>
    [Collection("Common")]
    public class EppCalculatorTests
    {
        private static (SectionModel section, EPPModel epp, PlateLocalScantling plate) InnerBottomPlate(Root root)
        {
            Csrs.Common.AppContext.Instance.RuleVersion = EnumRuleVersions.BV_Common;
            var container = Csrs.Tests.Common.CommonSetup.Container();
            var material = new MaterialModel();
            material.MaterialID.Value = 7;
            material.Reh.Value = 235;
            material.YieldStrength.Value = 235;
            root.ProjectLibrary.MaterialList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<MaterialModel> { material };
            var section = new SectionModel();
            section.SectionID.Value = 5;
            section.X.Value = 100;
            section.Zna.Value = 8;
            section.Iyn50.Value = 200;
            section.StrakeList = new List<StrakeModel>();
            // A longitudinal strength member in the cargo region: the sloshing coefficients of
            // CSR Pt 1 Ch 10 Sec 4 Table 1 are alpha = 0.5, beta = 0.9.
            section.CurrentSectionRegionList = new List<EnumCompartmentRegion> { EnumCompartmentRegion.CSRM };
            root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<SectionModel> { section };
            root.LongModelinglModel.ActiveSectionModel = section;
            var epp = new EPPModel();
            epp.EPPId.Value = 11;
            epp.EPPLabel.Value = "IB1";
            epp.MaterialID.Value = 7;
            epp.EPPBreadth.Value = 800;
            epp.EPPLength.Value = 4;
            epp.EPPFrameSystem.Value = StiffenerPlatingTypes.Longitudinal;
            epp.MemberType.Value = StrakeTypes.InnerBottom;
            epp.BendingCapacity.Value = 100;
            // The data model records each EPP's frame type when it works out the EPP's length (005 ModelManager).
            section.EPPFrameType[11] = FrameType.Longitudinal;
            epp.Lcp = new Point3D();
            epp.Lcp.X.Value = 100;
            epp.Lcp.Y.Value = 4;
            epp.Lcp.Z.Value = 1.5;
            // The midship still water bending moments the hull girder stress reads.
            var permissible = new PermissibleBM();
            permissible.MswHog.Value = 1000000;
            permissible.MswSag.Value = -900000;
            root.BendingMomentModel.PSWBM = new Csrs.Common.StructuralObjects.ObservableDictionary<BMInputType, Csrs.Common.StructuralObjects.ObservableCollectionExtention<PermissibleBM>>();
            root.BendingMomentModel.PSWBM[BMInputType.MIDSHIP] = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<PermissibleBM> { permissible };
            root.BendingMomentModel.InputType = BMInputType.MIDSHIP;
            new Loads().CalculateBendingMomentAtMidShip();
            var plate = container.Resolve<PlateLocalScantling>(EnumRuleVersions.BV_Common.ToString());
            return (section, epp, plate);
        }

        /// <summary>A bulk carrier's inner-bottom plate (see InnerBottomPlate) and ballast tank 21.</summary>
        internal static (Root, SectionModel, EPPModel, PlateLocalScantling, CompartmentInformation) BallastTankPlate()
        {
            var root = RuleManagerTests.NewProject();
            root.ProjectModel.ShipType.Value = ShipType.BulkCarrier;
            RuleManagerTests.RuleManagerOfTheModule();
            var (section, epp, plate) = InnerBottomPlate(root);
            var tank = new CompartmentInformation();
            tank.CompartmentID.Value = 21;
            tank.ContentType.Value = ContentType.Ballast;
            // Its reference point (the compartment screen sets it from the tank top).
            tank.ReferencePoint = new Point3D();
            // The web frame table the sloshing windows are measured on (no web frames).
            root.WebFrameTableModel.WebFLCollection = new Csrs.Common.StructuralObjects.ObservableDictionary<FrameType, Csrs.Common.StructuralObjects.ObservableCollectionExtention<WebFrameLocation>>();
            return (root, section, epp, plate, tank);
        }

        private static CompartmentEppCalculator Calculator(Root root, SectionModel section, EPPModel epp, PlateLocalScantling plate, StrakeIntermediate intermediate, bool applyFD1FD2, bool lateralPressure)
        {
            var container = Csrs.Tests.Common.CommonSetup.Container();
            string version = EnumRuleVersions.BV_Common.ToString();
            return new CompartmentEppCalculator(section, 1, container.Resolve<LoadCombinationFactor>(version), container.Resolve<HullGirderLoads>(version), container.Resolve<Acceleration>(version),
                plate, epp, applyFD1FD2, true, intermediate, root.PrincipleParticularsModel, lateralPressure);
        }

        [Fact]
        public void CompartmentEpp_AKeelPlateOfABallastTankGetsTheSloshingThicknessOfTheMinimumSloshingPressure()
        {
            var (root, section, epp, plate, tank) = BallastTankPlate();
            epp.MemberType.Value = StrakeTypes.Keel;
            var intermediate = new StrakeIntermediate();

            Calculator(root, section, epp, plate, intermediate, false, false).Calculate(tank);

            // No filling levels: the keel's effective pressure is Pslh-min = 20 kN/m2 (not cellular); alpha_p = min(1, 1.2 - b / 2.1 a) = 1;
            // Ca = beta - alpha |sigma_hg| / ReH, at most 0.8; t = 0.0158 alpha_p b sqrt(Pslh / (Ca ReH)).
            double ca = plate.PerBendingStressCoeffSloshing.Value;
            Assert.True(Math.Abs(plate.SigmaHgSloshing.Value) > 1);
            Assert.InRange(ca, 0.1, 0.8);
            Assert.Equal(Math.Min(0.8, 0.9 - 0.5 * Math.Abs(plate.SigmaHgSloshing.Value) / 235), ca, 9);
            Assert.Equal(0.0158 * 800 * Math.Sqrt(20 / (ca * 235)), epp.SloshingThickness.Value, 9);
            // The tank's sloshing record is kept once on the strake intermediate.
            Assert.Single(intermediate.CompartmentList);
            Assert.Equal(21, intermediate.CompartmentList[0].CompartmentID.Value);
            Assert.Equal(20, intermediate.CompartmentList[0].MinimumSloshingPressure.Value, 9);
        }

        [Fact]
        public void CompartmentEpp_AVoidSpaceGivesNoSloshingThickness()
        {
            var root = RuleManagerTests.NewProject();
            root.ProjectModel.ShipType.Value = ShipType.BulkCarrier;
            RuleManagerTests.RuleManagerOfTheModule();
            var (section, epp, plate) = InnerBottomPlate(root);
            var voidSpace = new CompartmentInformation();
            voidSpace.ContentType.Value = ContentType.Void;
            var intermediate = new StrakeIntermediate();

            Calculator(root, section, epp, plate, intermediate, false, false).Calculate(voidSpace);

            Assert.Equal(0, epp.SloshingThickness.Value, 9);
            Assert.Empty(intermediate.CompartmentList ?? new List<IntermediateCompartmentInformation>());
        }

        [Fact]
        public void PlateSloshing_WithoutACompartmentOrAKnownSectionIsSkippedWithNoSloshingPressure()
        {
            var (_, _, epp, plate, tank) = BallastTankPlate();
            foreach (var (compartment, sectionId) in new[] { ((CompartmentInformation)null, 5), (tank, 99) })
            {
                plate.SloshingThickness(FrameType.Longitudinal, BulkheadType.Plane, compartment, StrakeTypes.InnerBottom, EnumLoadingCondition.Ballast, sectionId, 800, 235, epp.Lcp,
                    out _, out _, out _, out _, out _, out _, out _, out _, out double pslhEffective);

                Assert.Equal(0, pslhEffective, 9);
            }
        }

        [Fact]
        public void CompartmentEpp_TheApplicableDesignLoadSetsOfTheHoldAreRecordedOnIt()
        {
            var root = RuleManagerTests.NewProject();
            root.ProjectModel.ShipType.Value = ShipType.Bulk__Carrier;
            root.PrincipleParticularsModel.BCNotation.Value = EnumClassNotation.AMHull_BC_A;
            RuleManagerTests.RuleManagerOfTheModule();
            var (section, epp, plate) = InnerBottomPlate(root);
            var hold = new CompartmentInformation();
            hold.CompartmentID.Value = 22;
            hold.ContentType.Value = ContentType.Coal;
            var intermediate = new StrakeIntermediate();

            Calculator(root, section, epp, plate, intermediate, false, true).Calculate(hold);

            // The bulk carrier's coal hold under BC-A (the applicability table of DesignLoadSetFormula);
            // FD1/FD2 would be taken out (not applied here).
            Assert.Equal(new List<EnumLoadSetId> { EnumLoadSetId.id_47v1_42v2F1A, EnumLoadSetId.id_47v1_42F2A }, hold.ApplicableLoadSets);
        }

        [Fact]
        public void CompartmentEpp_AFloorOfATankerProjectsCargoTankOverAnInnerBottomGetsTheFilledTankSets()
        {
            var root = RuleManagerTests.NewProject();
            root.ProjectModel.ShipType.Value = ShipType.DHOTWithCorr;
            RuleManagerTests.RuleManagerOfTheModule();
            var (section, epp, plate) = InnerBottomPlate(root);
            root.WebFrameTableModel.WebFLCollection = new Csrs.Common.StructuralObjects.ObservableDictionary<FrameType, Csrs.Common.StructuralObjects.ObservableCollectionExtention<WebFrameLocation>>();
            epp.MemberType.Value = StrakeTypes.FloorsFAG;
            var innerBottom = new StrakeModel();
            innerBottom.MemberType.Value = StrakeTypes.InnerBottom;
            section.StrakeList.Add(innerBottom);
            var tank = new CompartmentInformation();
            tank.CompartmentID.Value = 23;
            tank.ContentType.Value = ContentType.OIL;

            Calculator(root, section, epp, plate, new StrakeIntermediate(), false, true).Calculate(tank);

            // A tanker's floor in a section with an inner bottom takes the filled tank sets as well.
            Assert.Contains(EnumLoadSetId.TankFloorPlatingFilled, tank.ApplicableLoadSets);
            Assert.Contains(EnumLoadSetId.TankSideAtFloorPlatingFilled, tank.ApplicableLoadSets);
        }

        [Fact]
        public void EppCalculator_APlatePanelOfABallastTankGetsItsSlendernessThicknessAndItsTanksSloshingRecord()
        {
            var (root, section, epp, plate, tank) = BallastTankPlate();
            root.CompartmentInformationModel.CompInfoColl = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<CompartmentInformation> { tank };
            epp.AttachedComparetments = new[] { 21 };
            var strake = new StrakeModel();
            strake.StrakeID.Value = 4;
            strake.MemberType.Value = StrakeTypes.InnerBottom;
            strake.EppList = new List<EPPModel> { epp };
            section.StrakeList.Add(strake);
            var result = new LSStrake();
            result.StrakeID.Value = 4;
            result.TnetOff.Value = 9;

            epp.Accept(new EPPCalculator(result, section));

            // One record for the panel on the strake's results, not failed.
            var panel = Assert.Single(result.StrakeIM);
            Assert.False(panel.IsAssessmentFailed.Value);
            Assert.Equal(11, panel.EppID.Value);
            // Plate slenderness (CSR Pt 1 Ch 8 Sec 2): a tank boundary takes C = 100, t = b / C sqrt(ReH / 235) = 8 mm;
            // the offered 9 mm passes.
            Assert.Equal(100, panel.Slencoeff.Value, 9);
            Assert.Equal(8.0, panel.Tslen.Value, 9);
            Assert.Equal("Pass", panel.Slenderness.Value);
            // The ballast tank's sloshing check (CSR Pt 1 Ch 4 Sec 6) is recorded once, at the minimum sloshing pressure.
            // The effective sloshing pressure table has no inner-bottom row: its sloshing thickness, 0, reaches the panel record.
            Assert.Equal(0, panel.Treqslh.Value, 9);
            Assert.Equal(epp.SloshingThickness.Value, panel.Treqslh.Value, 9);
            var sloshing = Assert.Single(panel.CompartmentList);
            Assert.Equal(21, sloshing.CompartmentID.Value);
            Assert.Equal(20, sloshing.MinimumSloshingPressure.Value, 9);
        }

        [Fact]
        public void EppCalculator_ABottomPlateOfABulkCarrierSectionWithoutAnInnerBottomIsNotFailed()
        {
            var (root, section, epp, plate, tank) = BallastTankPlate();
            root.CompartmentInformationModel.CompInfoColl = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<CompartmentInformation> { tank };
            epp.AttachedComparetments = new[] { 21 };
            epp.MemberType.Value = StrakeTypes.Bottom;
            var strake = new StrakeModel();
            strake.StrakeID.Value = 4;
            strake.MemberType.Value = StrakeTypes.Bottom;
            strake.EppList = new List<EPPModel> { epp };
            section.StrakeList.Add(strake);
            var result = new LSStrake();
            result.StrakeID.Value = 4;
            result.TnetOff.Value = 9;

            epp.Accept(new EPPCalculator(result, section));

            // No inner-bottom height to measure the grab thickness from: the grab check is left out, the rest is calculated.
            var panel = Assert.Single(result.StrakeIM);
            Assert.False(panel.IsAssessmentFailed.Value);
            Assert.Equal("Pass", panel.Slenderness.Value);
        }
    }
}
