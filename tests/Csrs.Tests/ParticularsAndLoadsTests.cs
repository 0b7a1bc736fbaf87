/*
 * Each test builds a fresh Root and registers it in the shared container under the name "Root". It
 * then works one data model of that root at a time: set a field, call ValidateData with the
 * field's key or IsValid for the whole model, and read the result and the error list. The asserted
 * texts are the resource codes. Tests in the same xUnit collection don't run in parallel, which
 * matters here because every test replaces the one registration the models validate against.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 004's principal particulars, project, compartments, draught, steel coil, still water
    /// bending moment / shear force adjustments and the LDCS model, each checked by its own
    /// validation against the "Root" of the container. The error texts of Csrs.Resources.Errors
    /// are the codes themselves.
    /// </summary>
    [Collection("Common")]
    public class ParticularsAndLoadsTests
    {
        /// <summary>
        /// Registering again under the same type and name replaces the earlier instance, so each
        /// test works only with the Root it created and reaches every model through it.
        /// </summary>
        private static Root RegisterRoot()
        {
            var root = new Root();
            Common.CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);
            return root;
        }

        [Fact]
        public void PrincipalParticulars_ChecksByValidationKey_FatigueLifeAndRuleLength()
        {
            var particulars = RegisterRoot().PrincipleParticularsModel;
            Assert.Equal(25, particulars.Fatigue.Value);
            // The principal particulars and their draught info hold the same scantling draught
            // object, so an edit made through either path is seen by both.
            Assert.Same(particulars.ScantlingDraught, particulars.DraughtInfo.ScantlingDraught);

            particulars.Fatigue.Value = 20;
            // Lowering the fatigue life from its initial 25 to 20 fails with the single error
            // G00302, and setting 25 again passes.
            Assert.False(particulars.ValidateData("Fatigue", null));
            Assert.Equal("G00302", Assert.Single(particulars.GetValidationErrors()).ErrorMessage);
            particulars.Fatigue.Value = 25;
            Assert.True(particulars.ValidateData("Fatigue", null));

            particulars.RuleLength.Value = 0;
            Assert.False(particulars.ValidateData("RuleLength", null));
            // The list holds just one entry after the RuleLength check, so the earlier Fatigue
            // error is not carried into it; a rule length of 0 gives G00012.
            Assert.Equal("G00012", Assert.Single(particulars.GetValidationErrors()).ErrorMessage);
        }

        [Fact]
        public void Project_NameIsRequiredAndPathMustFitTheLengthLimit()
        {
            var project = RegisterRoot().ProjectModel;
            // A folder is set first so that only the name changes between the three checks.
            project.ProjectFolder.Value = "/tmp";
            project.ProjectName.Value = "";
            Assert.False(project.ValidateData("ProjectName", null));
            // An empty name gives the mandatory-field code G0006, a 250-character name gives
            // G00117, and a short name passes.
            Assert.Equal("G0006", Assert.Single(project.GetValidationErrors()).ErrorMessage);

            project.ProjectName.Value = new string('s', 250);
            Assert.False(project.ValidateData("ProjectName", null));
            Assert.Equal("G00117", Assert.Single(project.GetValidationErrors()).ErrorMessage);

            project.ProjectName.Value = "Ship";
            Assert.True(project.ValidateData("ProjectName", null));
        }

        [Fact]
        public void Compartments_NamesMustBeUnique()
        {
            var root = RegisterRoot();
            var first = new CompartmentInformation();
            var second = new CompartmentInformation();
            first.CompartmentName.Value = "WBT1";
            second.CompartmentName.Value = "WBT1";
            // Both compartments sit in the collection held by the root's compartment model, and
            // validating the second one then finds the clash with the first "WBT1".
            root.CompartmentInformationModel.CompInfoColl = new ObservableCollectionExtention<CompartmentInformation> { first, second };

            Assert.False(second.ValidateData("CompartmentName", null));
            Assert.Equal("G0022", Assert.Single(second.GetValidationErrors()).ErrorMessage);
            second.CompartmentName.Value = "WBT2";
            // Renaming to "WBT2" removes the clash, so the same validation passes.
            Assert.True(second.ValidateData("CompartmentName", null));
        }

        [Fact]
        public void Draught_TrimsMustBeShorterThanTheLengthBetweenPerpendiculars()
        {
            var root = RegisterRoot();
            root.PrincipleParticularsModel.LengthBetweenPerpendiculars.Value = 250;
            var draught = root.DraughtModel;
            draught.DeepestEqWL.Nvalue = 12;

            // With the length between perpendiculars at 250, a TBFPe of 260 exceeds it and fails.
            // The expected message starts with the rejected value, 260, ahead of the code G000121,
            // while 6 passes.
            draught.TBFPe.Nvalue = 260;
            Assert.False(draught.ValidateData("TBFPe", null));
            Assert.Equal("260 G000121", Assert.Single(draught.GetValidationErrors()).ErrorMessage);
            draught.TBFPe.Nvalue = 6;
            Assert.True(draught.ValidateData("TBFPe", null));
        }

        [Fact]
        public void SteelCoil_DirtDepthAboveTenIsAnError()
        {
            var steelCoil = RegisterRoot().SteelCoilModel;
            // 12 is above the limit of ten and gives G00029, while 8 passes.
            steelCoil.DirtDepth.Nvalue = 12;
            Assert.False(steelCoil.ValidateData("DirtDepth", null));
            Assert.Equal("G00029", Assert.Single(steelCoil.GetValidationErrors()).ErrorMessage);
            steelCoil.DirtDepth.Nvalue = 8;
            Assert.True(steelCoil.ValidateData("DirtDepth", null));
        }

        [Fact]
        public void ShearForceAdjustment_OfAnActiveCase_NeedsAFactorFrom0To100()
        {
            RegisterRoot();
            var loadCase = new LoadCase();
            loadCase.IsDefinedPattern.Value = true;
            loadCase.LoadCaseID.Value = 3;
            // Assigning SWSF sets its Parent to the load case, and its UniqueID joins "SWSF" with
            // the case's LoadCaseID: 3 here gives "SWSF3".
            loadCase.SWSF = new ClsSWSF();
            var adjustment = loadCase.SWSF;
            Assert.Same(loadCase, adjustment.Parent);
            Assert.Equal("SWSF3", adjustment.UniqueID);

            // In mode "C" the factor must lie from 0 to 100: 150 fails with a message ending in
            // GLC0003, and 60 passes.
            adjustment.ADJ.Value = "C";
            adjustment.Calculated.Value = 150;
            Assert.False(adjustment.ValidateData("Calculated", null));
            Assert.EndsWith("GLC0003", Assert.Single(adjustment.GetValidationErrors()).ErrorMessage);
            adjustment.Calculated.Value = 60;
            Assert.True(adjustment.ValidateData("Calculated", null));

            // Mode "N" needs no factor: the empty marker -1 passes.
            adjustment.ADJ.Value = "N";
            // Switching the mode alone moved Calculated from 60 to -1, with no direct write to it.
            Assert.Equal(-1, adjustment.Calculated.Value);
            Assert.True(adjustment.ValidateData("Calculated", null));
        }

        [Fact]
        public void LdcsModel_IsValidOnlyOnceLoadCasesOfTheActivatedModelExist()
        {
            var root = RegisterRoot();
            var feModel = new FEDataModel();
            feModel.ModelId.Value = 7;
            feModel.IsActivated.Value = true;
            // Model 7 is the activated FE model and the control record points at it, but the
            // record has no analysis type and no load cases yet, so the LDCS model is invalid with
            // one error.
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { feModel };
            var control = new LoadCaseControlModel();
            control.ModelId.Value = 7;
            root.LDCSModel.LoadCaseControlDataModels = new ObservableCollection<LoadCaseControlModel> { control };

            Assert.False(root.LDCSModel.IsValid());
            Assert.Equal("LDCSModel77", Assert.Single(root.LDCSModel.GetValidationErrors()).ItemPath);

            control.AnalysisType.Value = LDCSAnalysisType.Strength;
            control.LoadCases.Add(new LoadCase());
            // Once the control has an analysis type and one load case the model is valid, and the
            // earlier error is gone after this IsValid call.
            Assert.True(root.LDCSModel.IsValid());
            Assert.Empty(root.LDCSModel.GetValidationErrors());
        }

        [Fact]
        public void HullGirderLoadsAndTargets_AreReadyOnlyForTheActivatedModel()
        {
            var root = RegisterRoot();
            // Before any FE model exists, the loads model is already invalid.
            Assert.False(root.HullGirderLoadsModel.IsValid());
            var feModel = new FEDataModel();
            feModel.ModelId.Value = 5;
            feModel.IsActivated.Value = true;
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { feModel };

            // Loads: an adjusted item of the activated model is needed.
            var loads = root.HullGirderLoadsModel;
            // An activated model 5 alone is not enough: with no items the loads model is invalid
            // and reports a model error.
            Assert.False(loads.IsValid());
            Assert.True(loads.HasModelError());
            var item = new HullGirderLoadItem();
            item.ModelId.Value = 5;
            // The item both belongs to model 5 and is marked adjusted; once it is added, IsValid
            // turns true and the model error clears.
            item.IsLoadsAdjusted = true;
            loads.HullGirderLoads.Add(item);
            Assert.True(loads.IsValid());
            Assert.False(loads.HasModelError());

            // Targets: the project's own model is valid once it holds targets of the activated
            // model; before that, and for any other instance, the results are missing.
            Assert.False(root.HullGirderTargetsModel.IsValid());
            var targets = new ActiveHullGirderTargets();
            targets.ModelId.Value = 5;
            root.HullGirderTargetsModel.ProjectHullGirderTargets.Add(targets);
            Assert.True(root.HullGirderTargetsModel.IsValid());
            // A HullGirderTargetsModel created apart from the root stays invalid, even though the
            // root's own model now holds targets of model 5.
            var other = new HullGirderTargetsModel();
            Assert.False(other.IsValid());
            Assert.Equal("HullGirderTargetsModel55", Assert.Single(other.GetValidationErrors()).ItemPath);
        }

        [Fact]
        public void Shear_OwnsItsEmptyLbhInputs()
        {
            // The constructor creates the LBH inputs with their Parent set back to the shear and
            // their WCt value still null, while ShearInfo and SectionShearCapacity stay null.
            var shear = new Shear();
            Assert.Same(shear, shear.LbhInputInfo.Parent);
            Assert.Null(shear.LbhInputInfo.WCt.Nvalue);
            Assert.Null(shear.ShearInfo);
            Assert.Null(shear.SectionShearCapacity);
        }
    }
}
