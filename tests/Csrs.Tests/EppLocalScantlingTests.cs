using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// The plate panel (EPP) local scantling calculator, the highest of the EPP chain that runs
    /// (the load set calculator's Calculate rests on obfuscated holders): a load set's scantling
    /// of a deck panel in a ballast tank of a bulk carrier (L = 200 m).
    /// </summary>
    [Collection("Common")]
    public class EppLocalScantlingTests
    {
        private static (LocalScantlingEppCalculator calculator, LocalScantling scantling, IntermediateLocalScantling intermediate) DeckPanel(
            StiffenerPlatingTypes platingType, EnumLoadSetId loadSetId, StrakeRegions region)
        {
            Root root = RuleManagerTests.NewProject();
            RuleManagerTests.RuleManagerOfTheModule();
            root.ProjectModel.ShipType.Value = ShipType.BulkCarrier;
            var material = new MaterialModel();
            material.MaterialID.Value = 7;
            material.MaterialFactor.Value = 0.78;
            root.ProjectLibrary.MaterialList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<MaterialModel> { material };
            CompartmentInformation tank = InternalPressureTests.BallastTank();
            tank.ContentType.Value = ContentType.Ballast;
            tank.CompartmentID.Value = 3;
            root.CompartmentInformationModel.CompInfoColl = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<CompartmentInformation> { tank };
            var strake = new StrakeModel();
            strake.MaterialID.Value = 7;
            strake.MemberType.Value = StrakeTypes.Deck;
            strake.StrakeRegion.Value = region;
            var epp = new EPPModel { Parent = strake, PlatingType = platingType, AttachedComparetments = new[] { 3 }, PrecalculatedWebDepth_mm = 400 };
            epp.EPPBreadth.Value = 800;
            epp.PlateThkMax = new Csrs.Common.Base.DataAttribute<double>(15);
            var loadSet = new LoadSet();
            loadSet.Id.Value = loadSetId;
            var scantling = new LcbLocalScantlingTests.BulkheadScantling();
            return (new LocalScantlingEppCalculator(new HullGirderLoads(), loadSet, epp, scantling), scantling, new IntermediateLocalScantling());
        }

        /// <summary>
        /// An extreme scantling load set on a stiffener of the deck: t_c of the ballast tank (both
        /// faces 1.0 + 0.5 reserve), the flange breadth 0.25 h_w and its thickness for k = 0.78, and
        /// the web that carries the plating's shear area (800 x 15 mm = 120 cm²).
        /// </summary>
        [Fact]
        public void ExtremeScantlingLoadSetOfADeckStiffenerGivesItsCorrosionAdditionAndProportions()
        {
            var (calculator, scantling, intermediate) = DeckPanel(StiffenerPlatingTypes.Stiffener, EnumLoadSetId.ExtremeScantling, StrakeRegions.WingTank);

            intermediate.Accept(calculator);

            Assert.Equal(2.5, intermediate.CorrosionAddition.Value, 9);
            Assert.Equal(0.78, intermediate.MaterialFactor.Value, 9);
            Assert.Equal(100, scantling.NetFlangeBreadth.Value, 9);
            Assert.Equal(50 * System.Math.Sqrt(235 / 0.78 / 235) / 12, scantling.FlangeThicknessSlenderness.Value, 9);
            Assert.Equal(100 * 120.0 / 400, scantling.MinWebThickness.Value, 9);
        }

        /// <summary>
        /// Other load sets take only the flange proportions, not the shear web; the after peak's
        /// ballast table entry (1.5 a face) gives t_c = 3.5.
        /// </summary>
        [Fact]
        public void OtherLoadSetsTakeTheFlangeOnlyAndTheStrakesRegionPicksTheCorrosionEntry()
        {
            var (calculator, scantling, intermediate) = DeckPanel(StiffenerPlatingTypes.Stiffener, EnumLoadSetId.WB_1, StrakeRegions.AfterPeak);

            intermediate.Accept(calculator);

            Assert.Equal(3.5, intermediate.CorrosionAddition.Value, 9);
            Assert.Equal(100, scantling.NetFlangeBreadth.Value, 9);
            Assert.Equal(0, scantling.MinWebThickness.Value, 9);
        }

        /// <summary>
        /// Shell plating of the deck takes the minimum net thickness of weather deck plating over
        /// a ballast tank: 4.5 + 0.01 L2 = 6.5 mm (CSR Pt 1 Ch 6 Sec 2).
        /// </summary>
        [Fact]
        public void DeckPlatingOverABallastTankTakesTheMinimumNetThicknessOfWeatherDecks()
        {
            var (calculator, scantling, intermediate) = DeckPanel(StiffenerPlatingTypes.ShellPlating, EnumLoadSetId.WB_1, StrakeRegions.WingTank);

            intermediate.Accept(calculator);

            Assert.Equal(6.5, scantling.NetThickness.Value, 9);
            Assert.Equal(0, scantling.NetFlangeBreadth.Value, 9);
        }
    
        /// <summary>
        /// The girder check of a section 60 m aft of amidships with a longitudinal bulkhead: a bulk
        /// carrier's vertical webs span keel to scantling draught (12 m), so web depth 0.2 x 12 m and
        /// net web thickness 5.0 + 0.015 L2; a floating installation sizes frames only at amidships.
        /// </summary>
        [Fact]
        public void GirderCheckGivesTheMinimumWebOfPrimaryMembersAndAFloatingInstallationOnlyAmidships()
        {
            foreach (ShipType ship in new[] { ShipType.BulkCarrier, ShipType.Floating_installation })
            {
                Root root = RuleManagerTests.NewProject();
                RuleManagerTests.RuleManagerOfTheModule();
                root.ProjectModel.ShipType.Value = ship;
                var section = new SectionModel();
                section.SectionID.Value = 4;
                section.X.Value = 40;
                var bulkhead = new StrakeModel { Section = section };
                bulkhead.MemberType.Value = StrakeTypes.LongitudinalBulkhead;
                bulkhead.StartY.Value = -6000;
                section.StrakeList = new System.Collections.Generic.List<StrakeModel> { bulkhead };
                root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<SectionModel> { section };
                root.WebFrameTableModel.WebFLCollection = new Csrs.Common.StructuralObjects.ObservableDictionary<FrameType, Csrs.Common.StructuralObjects.ObservableCollectionExtention<WebFrameLocation>>();
                var scantling = new LcbLocalScantlingTests.BulkheadScantling();

                new IntermediateLocalScantling().Accept(new LocalScantlingGridersCalculator(new LoadSet(), bulkhead, scantling));

                Assert.Equal(ship == ShipType.BulkCarrier ? 2400 : 0, scantling.Hw.Value, 9);
                Assert.Equal(ship == ShipType.BulkCarrier ? 8.0 : 0, scantling.MinWebThickness.Value, 9);
            }
        }
}
}
