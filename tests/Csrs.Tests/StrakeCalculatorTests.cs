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
        public void ACorrugatedBulkheadStrakeHandsItsMemberToTheCorrugatedBulkheadCalculator()
        {
            var (section, strake, result) = SectionWithOneStrake(StrakeTypes.LongitudinalCorrugatedBulkhead, 13);
            var member = new StrakeMemberTypeModel();
            member.ParentStrakeID.Value = 1;
            member.WebThickness.Value = 15;
            member.Thickness.Value = 14;
            strake.LongCorrBulkHeadModel = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<StrakeMemberTypeModel> { member };
            LocalScantlingResultsModel.Instance.LSLongCorrBHDs = new List<LSLongCorrBHD>();
            // The cargo hold the section lies in (none found: hold 0), without transverse bulkheads.
            var root = Csrs.Tests.Common.CommonSetup.Container().Resolve<Root>("Root");
            root.BulkheadFrameTableModel.BHDInfo = new BHDFrameTable { CHCollection = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<CargoHold> { new CargoHold() } };
            root.BulkheadInformationModel.BHDInfoColl = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<BulkheadInformation>();
            var manager = (IRuleAssesmentManager)Csrs.Tests.Common.CommonSetup.Container().Resolve<IRuleManager>();
            ValidationManager.ClearError();

            manager.Process(strake, section);

            Assert.Empty(ValidationManager.ErrorList.Select(e => e.ErrorMessage));
            Assert.False(result.IsAssessmentFailed.Value);
            var lcb = Assert.Single(LocalScantlingResultsModel.Instance.LSLongCorrBHDs);
            // The route RuleManager -> StrakeCalculator -> LongCorrBHDCalculator -> LocalScantlingLCBCalculator
            // runs and stores the bulkhead's result: the strake's 1.5 mm corrosion addition, the
            // offered gross thickness 14 mm (net 12.5 mm). Its required web/flange thicknesses
            // rest on LocalScantlingLCBCalculator.Calculate (not built), so only the gross = net +
            // corrosion addition relation is checked here.
            Assert.Equal(1, lcb.StrakeID.Value);
            Assert.Equal(1.5, lcb.CorrosionAddition.Value, 9);
            Assert.Equal(14.0, lcb.TwgrsOff.Value, 9);
            Assert.Equal(12.5, lcb.TwnetOff.Value, 9);
            Assert.Equal(lcb.TwnetReq.Value + 1.5, lcb.TwgrsReq.Value, 9);
            Assert.Equal(lcb.TfnetReq.Value + 1.5, lcb.TfgrsReq.Value, 9);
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
