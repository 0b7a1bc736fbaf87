using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Unity;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 017 StrakeCalculator: a strake's plate local scantling as the rule manager hands it out
    /// (IRuleAssesmentManager.Process(strake, section)).
    /// </summary>
    [Collection("Common")]
    public class StrakeCalculatorTests
    {
        private static (SectionModel section, StrakeModel strake, LSStrake result) SectionWithOneStrake(StrakeTypes type, int sectionId)
        {
            var root = RuleManagerTests.NewProject();
            RuleManagerTests.RuleManagerOfTheModule();
            var section = new SectionModel();
            section.SectionID.Value = sectionId;
            section.X.Value = 100;
            section.StiffenersList = new List<StiffenerProperty>();
            var strake = new StrakeModel();
            strake.MemberType.Value = type;
            strake.StrakeID.Value = 1;
            strake.StrakeName.Value = "D1";
            strake.StartY.Value = 16000;
            strake.EndY.Value = 16000;
            strake.StartZ.Value = 2000;
            strake.EndZ.Value = 18000;
            strake.Thickness.Value = 14;
            // Ordinary strength steel (AA): material grade A.
            strake.Material.Value = "AA";
            strake.EppList = new List<EPPModel>();
            section.StrakeList = new List<StrakeModel> { strake };
            root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<SectionModel> { section };
            var result = new LSStrake();
            result.StrakeID.Value = 1;
            result.CorrosionAddition.Value = 1.5;
            LocalScantlingResultsModel.Instance.LSStrakes = new List<LSStrake> { result };
            return (section, strake, result);
        }

        [Fact]
        public void ASideShellStrakeThroughTheRuleManagerGetsItsMinimumThicknessFromTheSharedResults()
        {
            var (section, strake, result) = SectionWithOneStrake(StrakeTypes.SideShell, 11);
            var manager = (IRuleAssesmentManager)Csrs.Tests.Common.CommonSetup.Container().Resolve<IRuleManager>();
            ValidationManager.ClearError();

            manager.Process(strake, section);

            // The strake's result is the one the corrosion addition put in the shared results
            // (LocalScantlingResultsModel.Instance). Its minimum net thickness is the side shell's
            // 4.5 + 0.02 L2 = 8.5 mm at L = 200 m. The governing net thickness is raised to it only
            // through the strake's intermediate records (none here) and the EPPs set it (none here),
            // so the required gross thickness is the net 0 plus the 1.5 mm corrosion addition.
            Assert.Equal(8.5, result.MinThickness.Value, 9);
            Assert.Equal(0.0, result.TnetReq.Value, 9);
            Assert.Equal(1.5, result.TgrsReq.Value, 9);
            Assert.Empty(ValidationManager.ErrorList.Select(e => e.ErrorMessage));
            // The side shell also goes to the shear requirement (RequirementShearFactory): it starts the strake's
            // t-shear from 0 (unset before) and, bounding no compartment, keeps it there without failing.
            Assert.Equal(0.0, result.T_shrn50.NullableEntityValue);
            Assert.False(result.IsAssessmentFailed.Value);
        }

        [Fact]
        public void AStrakeWithoutAResultIsReportedAsFailed()
        {
            var (section, strake, _) = SectionWithOneStrake(StrakeTypes.Deck, 12);
            LocalScantlingResultsModel.Instance.LSStrakes = new List<LSStrake>();
            var manager = (IRuleAssesmentManager)Csrs.Tests.Common.CommonSetup.Container().Resolve<IRuleManager>();
            ValidationManager.ClearError();

            manager.Process(strake, section);

            Assert.Contains(ValidationManager.ErrorList, e => e.ErrorMessage == "Strake 1 D1 assessment calculation failed.");
        }

        [Fact]
        public void AStrakeWithoutAThicknessIsAssessedAsUnmeasured()
        {
            var (section, strake, result) = SectionWithOneStrake(StrakeTypes.SideShell, 14);
            strake.Thickness = null;
            var manager = (IRuleAssesmentManager)Csrs.Tests.Common.CommonSetup.Container().Resolve<IRuleManager>();
            ValidationManager.ClearError();

            manager.Process(strake, section);

            // Not failed, and the shear requirement after the measured thickness still ran (t-shear 0, unset before).
            Assert.Empty(ValidationManager.ErrorList.Select(e => e.ErrorMessage));
            Assert.False(result.IsAssessmentFailed.Value);
            Assert.Equal(0.0, result.T_shrn50.NullableEntityValue);
        }

        /// <summary>
        /// A longitudinal corrugated bulkhead strake (z 2 to 18 m) bounding a ballast tank (z 2 to 15 m), its corrugation
        /// (flanges a1 = a2, projected web c, depth d, flange extensions e1 = e2; flanges 15 mm) 13 m high, through the
        /// rule manager with the tank's static design load set; gives the bulkhead's result.
        /// </summary>
        private static LSLongCorrBHD CorrugatedBulkheadBesideABallastTank(double flange, double web, double depth, double extension, double webThickness)
        {
            var (section, strake, result) = SectionWithOneStrake(StrakeTypes.LongitudinalCorrugatedBulkhead, 13);
            var root = Csrs.Tests.Common.CommonSetup.Container().Resolve<Root>("Root");
            var steel = new MaterialModel();
            steel.MaterialID.Value = 3;
            steel.MaterialName.Value = "AA";
            steel.YieldStrength.Value = 315;
            steel.TaueH.Value = 180;
            steel.YoungsModulus.Value = 206000;
            root.ProjectLibrary.MaterialList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<MaterialModel> { steel };
            var member = new StrakeMemberTypeModel();
            member.ParentStrakeID.Value = 1;
            member.MaterialID.Value = 3;
            member.DimensionA1.Value = flange; member.DimensionA2.Value = flange; member.DimensionC.Value = web; member.DimensionD.Value = depth;
            member.DimensionE1.Value = extension; member.DimensionE2.Value = extension;
            member.WebThickness.Value = webThickness; member.FlgSThickness.Value = 15; member.FlgPThickness.Value = 15;
            member.Thickness.Value = webThickness;
            strake.LongCorrBulkHeadModel = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<StrakeMemberTypeModel> { member };
            LocalScantlingResultsModel.Instance.LSLongCorrBHDs = new List<LSLongCorrBHD>();
            // The section's LCB model: corrugation 13 m high, its corners (aft lower/upper, fore upper/lower) and offered moduli.
            var bulkhead = new LCBModel();
            bulkhead.Lcg.Value = 13;
            bulkhead.LeftLowerPoint = Point(95, 3); bulkhead.LeftUpperPoint = Point(95, 13); bulkhead.RightUpperPoint = Point(105, 12); bulkhead.RightLowerPoint = Point(105, 4);
            bulkhead._LowerSM_Min_StiffenerSM.Value = 2000;
            bulkhead._MidSM_Min_StiffenerSM.Value = 2000;
            section.LCBModel = bulkhead;
            CompartmentInformation tank = InternalPressureTests.BallastTank();
            tank.CompartmentID.Value = 21;
            tank.COG = Point(105, 8.5);
            root.CompartmentInformationModel.CompInfoColl = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<CompartmentInformation> { tank };
            section.StrakeIDListForSpaceID = new Dictionary<int, List<int>> { { 1, new List<int> { 1 } } };
            section.CompartmentIDForSpaceID = new Dictionary<int, int> { { 1, 21 } };
            root.ProjectModel.ShipType.Value = ShipType.DHOTWithCorr;
            var manager = (IRuleAssesmentManager)Csrs.Tests.Common.CommonSetup.Container().Resolve<IRuleManager>();
            ValidationManager.ClearError();

            using (DesignLoadSetRow(ShipType.DHOTWithCorr, ContentType.Ballast, root.PrincipleParticularsModel.BCNotation.Value))
                manager.Process(strake, section);

            Assert.Empty(ValidationManager.ErrorList.Select(e => e.ErrorMessage));
            Assert.False(result.IsAssessmentFailed.Value);
            return Assert.Single(LocalScantlingResultsModel.Instance.LSLongCorrBHDs);
        }

        /// <summary>The tank's static pressure P_ls = 1.025 g (15 + 0.76 - z) (kN/m2).</summary>
        private static double Pls(double z) => 1.025 * 9.81 * (15.76 - z);

        /// <summary>R / ReH at the load point (the strake's lower edge, z 2 m): R = P / Ccb, Ccb 0.75 (AC-S), ReH 315.</summary>
        private static readonly double sm_ratio = Pls(2) / 0.75 / 315;

        [Fact]
        public void ACorrugatedBulkheadBesideABallastTankGetsItsWebThicknessFromTheTanksDesignLoadSet()
        {
            // Cold formed (e1 = e2 = 0), equal flanges a = 900 mm, c = 300 mm, d = 800 mm, web 15 mm.
            var lcb = CorrugatedBulkheadBesideABallastTank(900, 300, 800, 0, 15);

            // Shear: Qcg = scg lcg (3 Pl + Pu) / 8 10^-3 at the aft end (scg = c + a = 1200 mm), tw-shr = 1000 Qcg / (dcg Ct-cg TauH).
            double shear = 1000 * (1200 * 13 * (3 * Pls(3) + Pls(13)) / 8 * 1e-3) / (800 * 0.75 * 180);
            Assert.Equal(shear, lcb.LongCorrBHDIM.Tw_shr.Value, 9);
            // Bending at mid-length: Mcg-m = Pavg scg lcg² / 24 10^-3 (aft mean pressure), Zcg-m = 1000 Mcg-m / (Ce Cs-cg ReH),
            // Ce of the flange at its offered net 13.5 mm: beta = bf / tf sqrt(ReH / E), Ce = 2.25 / beta - 1.25 / beta².
            double beta = 900 / 13.5 * System.Math.Sqrt(315.0 / 206000.0);
            double mcgMiddle = (Pls(3) + Pls(13)) / 2 * 1200 * 13 * 13 / 24 * 1e-3;
            Assert.Equal(1000 * mcgMiddle / ((2.25 / beta - 1.25 / (beta * beta)) * 0.75 * 315), Assert.Single(lcb.LongCorrBHDIM.LcbIntermLoadsets).Zcg_m.Value, 9);
            // Equal flanges, cold formed: one plate thickness for web and flanges, the greater of the plating's
            // 0.0158 a sqrt(R / ReH) (the flange a 900 mm is wider than the sloped web, 854 mm) and tw-shr; gross adds 1.5 mm.
            double plating = 0.0158 * 900 * System.Math.Sqrt(sm_ratio);
            Assert.True(plating > shear);
            Assert.Equal(plating, lcb.TwnetReq.Value, 9);
            Assert.Equal(plating, lcb.TfnetReq.Value, 9);
            Assert.Equal(plating + 1.5, lcb.TwgrsReq.Value, 9);
            Assert.Equal(13.5, lcb.TwnetOff.Value, 9);
        }

        [Fact]
        public void ABuiltUpCorrugationSizesItsWiderFlangesWithTheWebsThickness()
        {
            // Built up (e1 = e2 = 50 mm), flanges a = 900 mm wider than the sloped web (c 300, d 400: bw 500 mm), web 7.5 mm (net 6).
            var lcb = CorrugatedBulkheadBesideABallastTank(900, 300, 400, 50, 7.5);

            // The web takes its plating tw = 0.0158 bw sqrt(R / ReH) (above its offered net 6 mm) or its shear tw-shr;
            // each wider flange the built-up t1 = sqrt(440 a² R / (10^6 ReH) - tw²), not less than its own 0.0158 a sqrt(R / ReH).
            double web = 0.0158 * 500 * System.Math.Sqrt(sm_ratio);
            double shear = 1000 * (1200 * 13 * (3 * Pls(3) + Pls(13)) / 8 * 1e-3) / (400 * 0.75 * 180);
            double flange = System.Math.Sqrt(440 * 900 * 900 * sm_ratio / 1e6 - web * web);
            Assert.True(web > 6 && flange > 0.0158 * 900 * System.Math.Sqrt(sm_ratio));
            Assert.Equal(System.Math.Max(web, shear), lcb.TwnetReq.Value, 9);
            Assert.Equal(flange, lcb.TfnetReq.Value, 9);
        }

        /// <summary>
        /// The design load set tables of this build hold no row that gives a tank a load set (their applicable
        /// ids and their load sets are keyed on different ship types): one static design load set (P = P_ls)
        /// is added for the ship and content, as the tables hold their rows, and taken out again on dispose.
        /// </summary>
        private static System.IDisposable DesignLoadSetRow(ShipType ship, ContentType content, EnumClassNotation notation)
        {
            var loadSet = new LoadSet { LoadType = LoadType.Design };
            loadSet.Id.Value = EnumLoadSetId.TankFloorPlatingFilled;
            loadSet.IntPressureFlag1.Value = InternalStaticPressureType.Pls;
            loadSet.m_internalPressureDelegate = (pStatic, pDynamic, d0) => System.Math.Max(0, pStatic + pDynamic);
            loadSet.m_externalPressureDelegate = (pStatic, pDynamic) => pStatic + pDynamic;
            loadSet.m_totalPressureDelegate = (pIn, pEx) => pIn - pEx;
            DesignLoadSetFormula_Oct2011.initLoadSetDecTable();
            DesignLoadSetFormula_Oct2011.initLoadSetApplicabilityDecTable();
            const System.Reflection.BindingFlags table = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Static;
            var ids = (Csrs.Common.StructuralObjects.ConcurrentDecisionTable<System.Tuple<ShipType, ContentType, EnumClassNotation>, List<EnumLoadSetId>>)
                typeof(DesignLoadSetFormula_Oct2011).GetField("sm_loadSetApplicabilityDecTable", table).GetValue(null);
            var sets = (Csrs.Common.StructuralObjects.ConcurrentDecisionTable<System.Tuple<EnumLoadSetId, ShipType, EnumClassNotation>, LoadSet>)
                typeof(DesignLoadSetFormula_Oct2011).GetField("sm_loadSetDecTable", table).GetValue(null);
            var idKey = System.Tuple.Create(ship, content, notation);
            var setKey = System.Tuple.Create(loadSet.Id.Value, ship, notation);
            ids[idKey] = new List<EnumLoadSetId> { loadSet.Id.Value };
            sets[setKey] = loadSet;
            return new Removal(() => { ids.TryRemove(idKey, out _); sets.TryRemove(setKey, out _); });
        }

        private sealed class Removal : System.IDisposable
        {
            private readonly System.Action m_remove;
            public Removal(System.Action remove) { m_remove = remove; }
            public void Dispose() => m_remove();
        }

        private static Point3D Point(double x, double z)
        {
            var point = new Point3D();
            point.X.Value = x; point.Y.Value = 4; point.Z.Value = z;
            return point;
        }

        [Fact]
        public void AKeelStrakeThroughTheRuleManagerGetsItsSpecialRequirement()
        {
            var (section, keel, keelResult) = SectionWithOneStrake(StrakeTypes.Keel, 14);
            keel.StartY.Value = 0;
            keel.EndY.Value = 1000;
            keel.StartZ.Value = 0;
            keel.EndZ.Value = 0;
            var bottom = new StrakeModel();
            bottom.MemberType.Value = StrakeTypes.Bottom;
            bottom.StrakeID.Value = 2;
            bottom.StartY.Value = 1000;
            bottom.EndY.Value = 8000;
            section.StrakeList.Add(bottom);
            var panel = new StrakeIntermediate();
            panel.Treq.Value = 12;
            keelResult.StrakeIM = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<StrakeIntermediate> { panel };
            var bottomResult = new LSStrake();
            bottomResult.StrakeID.Value = 2;
            bottomResult.TnetOff.Value = 14;
            LocalScantlingResultsModel.Instance.LSStrakes.Add(bottomResult);
            var manager = (IRuleAssesmentManager)Csrs.Tests.Common.CommonSetup.Container().Resolve<IRuleManager>();
            ValidationManager.ClearError();

            manager.Process(keel, section);

            // The strake calculator hands the keel to the special requirements
            // (RequirementSpecialFactory: SpecialRequirementsCalculator): its net thickness is the
            // larger offered net thickness of the bottom strake beside it (14 mm > its panel's 12),
            // its gross adds its 1.5 mm corrosion addition.
            Assert.Empty(ValidationManager.ErrorList.Select(e => e.ErrorMessage));
            Assert.False(keelResult.IsAssessmentFailed.Value);
            Assert.Equal(14, keelResult.TnetReq.Value, 9);
            Assert.Equal(15.5, keelResult.TgrsReq.Value, 9);
            // A sheer strake, as the program sets it, goes the same way (t-spl: the offered net thickness beside it).
            keel.MemberType.Value = StrakeTypes.SheerStrake;
            keelResult.TnetReq.Value = 0;
            manager.Process(keel, section);
            Assert.Equal(14, keelResult.TnetReq.Value, 9);
        }

        [Fact]
        public void AStrakeThroughTheRuleManagerHandsItsEppsToTheEppCalculator()
        {
            // EppCalculatorTests' inner-bottom plate of ballast tank 21, on a side shell strake (no special requirement).
            var (root, section, epp, _, tank) = EppCalculatorTests.BallastTankPlate();
            root.CompartmentInformationModel.CompInfoColl = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<CompartmentInformation> { tank };
            epp.AttachedComparetments = new[] { 21 };
            var strake = new StrakeModel();
            strake.StrakeID.Value = 4;
            strake.StrakeName.Value = "S4";
            strake.MemberType.Value = StrakeTypes.SideShell;
            strake.Thickness.Value = 11;
            strake.Material.Value = "AA";
            strake.EppList = new List<EPPModel> { epp };
            section.StrakeList.Add(strake);
            var result = new LSStrake();
            result.StrakeID.Value = 4;
            result.TnetOff.Value = 9;
            LocalScantlingResultsModel.Instance.LSStrakes = new List<LSStrake> { result };
            var manager = (IRuleAssesmentManager)Csrs.Tests.Common.CommonSetup.Container().Resolve<IRuleManager>();
            ValidationManager.ClearError();

            manager.Process(strake, section);

            // The EPP calculator records the panel on the strake's result.
            Assert.Empty(ValidationManager.ErrorList.Select(e => e.ErrorMessage));
            var panel = Assert.Single(result.StrakeIM);
            Assert.False(panel.IsAssessmentFailed.Value);
            Assert.Equal(epp.EPPId.Value, panel.EppID.Value);
        }
    }
}
