using System;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Unity;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 017 local scantling of a stiffener (StiffenerLocalScantling, as the rule manager registers it).
    /// </summary>
    [Collection("Common")]
    public class StiffenerLocalScantlingTests
    {
        /// <summary>A T profile 400 x 20 of the project library on a horizontal longitudinal of the bottom.</summary>
        private static StiffenerProperty NewStiffener(Root root)
        {
            var profile = new StiffenersModel();
            profile.StiffProfID.Value = 5;
            profile.ProfileType.Value = StiffenerProfileType.T;
            profile.DW.Value = 400;
            profile.TF.Value = 20;
            root.ProjectLibrary = root.ProjectLibrary ?? new ProjectLibrary();
            root.ProjectLibrary.StiffenersList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<StiffenersModel> { profile };

            var stiffener = new StiffenerProperty();
            stiffener.StiffProfile.Value = 5;
            stiffener.Angle.Value = 90;
            stiffener.MemberType.Value = StrakeTypes.BOTTOM_SHELL_PLATING_STIFFENER;
            stiffener.CurrentStiffenerOrientation.Value = StiffenerOrientationType.HorizontalStiffener;
            stiffener.BendingCapacity.Value = 100;
            return stiffener;
        }

        private static StiffenerLocalScantling NewScantling(EnumRuleVersions version = EnumRuleVersions.BV_Common)
        {
            RuleManagerTests.RuleManagerOfTheModule();
            var scantling = ContainerConfiguration.Container.Resolve<StiffenerLocalScantling>(version.ToString());
            scantling.InitializeIntermediate(new StiffenerIntermediate());
            return scantling;
        }

        /// <summary>The load set's coefficients (an operational load set) and the stiffener's geometry steps, plate 12 mm.</summary>
        private static void Prepare(StiffenerLocalScantling scantling, StiffenerProperty stiffener, EnumLoadSetId loadSetId)
        {
            var loadSet = new LoadSet();
            loadSet.LoadType = LoadType.ACTION;
            loadSet.Id.Value = loadSetId;
            loadSet.LoadScenario.Value = EnumDesignLoadScenario.OperationalConditionForStiffeners;
            scantling.CalculateLoadSetDependents(stiffener, loadSet);
            scantling.Calculate(stiffener, 12);
        }

        [Fact]
        public void TheRuleManagerSizesAStiffenerOfASectionFromItsLoadSets()
        {
            Root root = RuleManagerTests.NewProject();
            var manager = (IRuleAssesmentManager)RuleManagerTests.RuleManagerOfTheModule();
            var material = new MaterialModel();
            material.MaterialID.Value = 7;
            material.YieldStrength.Value = 355;
            StiffenerProperty stiffener = NewStiffener(root);
            root.ProjectLibrary.MaterialList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<MaterialModel> { material };
            stiffener.StiffenerID.Value = 3;
            stiffener.ID = new Csrs.Common.Base.DataAttribute<int>(3);
            stiffener.MaterialID.Value = 7;
            stiffener.Spacing.Value = 800;
            stiffener.TotalSpan.Value = 4;
            stiffener.Lcp = new Point3D();
            // The load sets the stiffener carries (recorded on it by the load set step): operational load cases of 100 and 200 kN/m2.
            Func<double, IntermediateLoadSet> recorded = pressure =>
            {
                var loadSet = new LoadSet();
                loadSet.LoadType = LoadType.ACTION;
                loadSet.Id.Value = EnumLoadSetId.Loadcase1;
                loadSet.LoadScenario.Value = EnumDesignLoadScenario.OperationalConditionForStiffeners;
                loadSet.TotalPressure.Value = pressure;
                return new IntermediateLoadSet { CurrentLoadSet = loadSet };
            };
            stiffener.IntermediateLoadSetList = new System.Collections.Generic.List<IntermediateLoadSet> { recorded(100), recorded(200) };
            var strake = new StrakeModel();
            strake.StrakeID.Value = 1;
            strake.MaterialID.Value = 7;
            var section = new SectionModel();
            section.SectionID.Value = 4;
            section.StrakeList = new System.Collections.Generic.List<StrakeModel> { strake };
            section.StiffenersList = new System.Collections.Generic.List<StiffenerProperty> { stiffener };
            section.StiffenerIDListForStrakeID = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> { { 1, new System.Collections.Generic.List<int> { 3 } } };
            root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<SectionModel> { section };
            // A ballast tank bounded by the strake: the stiffener (on the centre line) is run through it and its mirror.
            section.StrakeIDListForSpaceID = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> { { 1, new System.Collections.Generic.List<int> { 1 } } };
            section.CompartmentIDForSpaceID = new System.Collections.Generic.Dictionary<int, int> { { 1, 21 } };
            var tank = new CompartmentInformation();
            tank.CompartmentID.Value = 21;
            tank.ContentType.Value = ContentType.Ballast;
            tank.COG = new Point3D();
            root.CompartmentInformationModel.CompInfoColl = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<CompartmentInformation> { tank };
            var plate = new LSStrake();
            plate.StrakeID.Value = 1;
            plate.TnetOff.Value = 12;
            LocalScantlingResultsModel.Instance.LSStrakes = new System.Collections.Generic.List<LSStrake> { plate };
            var result = new LSStiffener();
            result.StiffenerID.Value = 3;
            LocalScantlingResultsModel.Instance.LSStiffeners.Add(result);
            try
            {
                manager.Process(stiffener, section);

                // The critical load set is the 200 kN/m2 one; through the stiffener scantling alone: Z = |P| s l^2 / (fbdg Si Cs ReH).
                StiffenerLocalScantling scantling = NewScantling();
                Prepare(scantling, stiffener, EnumLoadSetId.Loadcase1);
                scantling.Cscalc(true, 0, 0, 355);
                scantling.SectionModulus_Z(200, 800, 355, 4, EnumLoadSetId.Loadcase1, 0);
                Assert.False(result.IsAssessmentFailed.Value);
                Assert.True(scantling.SectionModulus.Value > 0);
                Assert.Equal(scantling.SectionModulus.Value, result.SMnetReq.Value, 6);
            }
            finally
            {
                LocalScantlingResultsModel.Instance.LSStiffeners.Remove(result);
            }
        }

        [Fact]
        public void RequiredSectionModulusAndWebThicknessOfALoadSet()
        {
            Root root = RuleManagerTests.NewProject();
            StiffenerLocalScantling scantling = NewScantling();
            StiffenerProperty stiffener = NewStiffener(root);
            Prepare(scantling, stiffener, EnumLoadSetId.Loadcase1);
            // Cs is the smaller of hogging (stress on the stiffener side: 1 - 100/355) and sagging (Cs-max 0.9).
            scantling.Cscalc(true, 100, -80, 355);
            scantling.SectionModulus_Z(200, 800, 355, 4, EnumLoadSetId.Loadcase1, 0);
            scantling.NetThicknessCalc(200, 800, 4, 355 / Math.Sqrt(3), EnumLoadSetId.Loadcase1, 0);

            double cs = 1 - 100 / 355.0;
            Assert.Equal(cs, scantling.PerBendingStressCoeff.Value, 9);
            // Z = |P| s l^2 / (fbdg Si Cs ReH), fbdg 12 for a horizontal stiffener, Si 1.
            Assert.Equal(200 * 800 * 16 / (12 * cs * 355), scantling.SectionModulus.Value, 6);
            // tw = fshr |P| s lshr / (dshr min(1, Si Ct) taueH), dshr = hstf + tp = 420 + 12 at 90 degrees, Ct 0.9.
            Assert.Equal(0.5 * 200 * 800 * 4 / (432 * 0.9 * (355 / Math.Sqrt(3))), scantling.NetThickness.Value, 6);
        }

        [Fact]
        public void ImpactPressureOutsideTheImpactBandsAndOfAStrakeTheTableDoesNotNameIsNil()
        {
            RuleManagerTests.NewProject();
            StiffenerLocalScantling scantling = NewScantling();
            var compartment = new CompartmentInformation();
            // Midship bottom (x/L 0.5) lies in neither the slamming nor the bow impact band.
            Assert.Equal(0.0, scantling.ImpactPressureCalc(100, 0.2, 1, 40, 40, compartment, StrakeTypes.Bottom).Value);
            Assert.Equal(0.0, scantling.ImpactPressureCalc(190, 15, 1, 40, 40, compartment, StrakeTypes.Longitudinal).Value);
        }

        [Fact]
        public void TheApril2013RulesSizeAStiffenerUnderAConcentratedForceByTheForce()
        {
            Root root = RuleManagerTests.NewProject();
            StiffenerLocalScantling scantling = NewScantling(EnumRuleVersions.BV_2017_01);
            Assert.IsType<StiffenerLocalScantling_April2013>(scantling);
            StiffenerProperty stiffener = NewStiffener(root);
            Prepare(scantling, stiffener, EnumLoadSetId.FrameLs24LastModulz);
            scantling.Cscalc(true, -50, -80, 355);
            scantling.K3Calc(1, 2.5, 0);
            scantling.SectionModulus_Z(200, 800, 355, 4, EnumLoadSetId.FrameLs24LastModulz, 100);
            scantling.NetThicknessCalc(200, 800, 4, 355 / Math.Sqrt(3), EnumLoadSetId.FrameLs24LastModulz, 100);

            // The force load sets: Z = k3 F 10^3 / (8 Cs ReH), k3 = l for one load; tw = 5 F / (dshr Ct taueH).
            Assert.Equal(2.5 * 100 * 1000 / (8 * 0.9 * 355), scantling.SectionModulus.Value, 6);
            Assert.Equal(5 * 100 / (432 * 0.9 * (355 / Math.Sqrt(3))), scantling.NetThickness.Value, 9);
        }
    }
}
