using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// A stiffener load set through LocalScantlingStiffenerCalculator, the highest of the stiffener
    /// load set chain that runs (LoadSetStiffenerCalculator's Calculate lies in its pieces left out):
    /// an angle (unsymmetric) on a bottom strake whose net section modulus is 200 cm³.
    /// </summary>
    [Collection("Common")]
    public class LocalScantlingStiffenerCalculatorTests
    {
        /// <summary>A bottom longitudinal (profile 5 of the library, material 7: ReH 315) of section 4 on a 15 mm strake, spacing 800 mm.</summary>
        internal static StiffenerProperty BottomLongitudinal(StiffenerProfileType profileType)
        {
            Root root = RuleManagerTests.NewProject();
            RuleManagerTests.RuleManagerOfTheModule();
            var material = new MaterialModel();
            material.MaterialID.Value = 7;
            material.YieldStrength.Value = 315;
            material.MaterialFactor.Value = 0.78;
            var profile = new StiffenersModel();
            profile.StiffProfID.Value = 5;
            profile.ProfileType.Value = profileType;
            root.ProjectLibrary = root.ProjectLibrary ?? new ProjectLibrary();
            root.ProjectLibrary.MaterialList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<MaterialModel> { material };
            root.ProjectLibrary.StiffenersList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<StiffenersModel> { profile };
            var strake = new StrakeModel();
            strake.MaterialID.Value = 7;
            strake.MemberType.Value = StrakeTypes.BOTTOM_SHELL_PLATING_STIFFENER;
            strake.Thickness.Value = 15;
            var section = new SectionModel();
            section.SectionID.Value = 4;
            section.StrakeList = new System.Collections.Generic.List<StrakeModel> { strake };
            root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<SectionModel> { section };
            var stiffener = new StiffenerProperty();
            stiffener.SectionID.Value = 4;
            stiffener.MaterialID.Value = 7;
            stiffener.StiffProfile.Value = 5;
            stiffener.MemberType.Value = StrakeTypes.BOTTOM_SHELL_PLATING_STIFFENER;
            stiffener.Spacing.Value = 800;
            return stiffener;
        }

        [Fact]
        public void TheRequiredSectionModulusOfAnUnsymmetricStiffenerTakesFuUnlessTheLoadSetsMomentExceedsTheTotal()
        {
            StiffenerProperty stiffener = BottomLongitudinal(StiffenerProfileType.L);
            var intermediate = new StiffenerIntermediate();
            intermediate.ZNet.Value = 200;
            var loads = new HullGirderLoads();
            var loadSet = new LoadSet();
            loadSet.Id.Value = EnumLoadSetId.Loadcase1;
            var scantling = new LcbLocalScantlingTests.BulkheadScantling();

            new LocalScantlingStiffenerCalculator(loads, loadSet, stiffener, null, scantling, intermediate).Calculate(new IntermediateLocalScantling());
            Assert.Equal(230, scantling.SectionModulus.Value, 9);

            // Load case 1 whose vertical bending moment exceeds the total design moment: the symmetry flag turns.
            loads.MwvLC.Value = 1000;
            new LocalScantlingStiffenerCalculator(loads, loadSet, stiffener, null, scantling, intermediate).Calculate(new IntermediateLocalScantling());
            Assert.Equal(200, scantling.SectionModulus.Value, 9);
        }
    }
}
