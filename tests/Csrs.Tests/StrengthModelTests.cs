/*
 * Exercises the strength and fatigue models that Root holds. It checks how each model finds its
 * dependent model through the container's "Root" registration. It also checks the defaults and
 * attribute keys of yielding evaluations and opening definitions, and the Parent links set when
 * inputs are assigned. Yielding checks run through ValidateData, which feeds field-check messages
 * into the static ValidationManager.ErrorList, so tests that use that list clear it first or in a
 * finally block. Other tests cover YieldingValidations resetting display and calculator limits,
 * derived opening ids and image names, a byte round trip through ObjectUtil, timestamp handling
 * under a static flag, and HasModelError reading the shared list.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.StrengthAssessmentModel.Validations;
using Microsoft.Practices.Unity;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 004 strength / fatigue assessment models on Root: panel buckling, opening definitions,
    /// yielding evaluation (with YieldingValidations), fatigue assessment.
    /// In the Common collection: the models resolve the "Root" of the container and report to the
    /// shared error list.
    /// </summary>
    [Collection("Common")]
    public class StrengthModelTests
    {
        /// <summary>
        /// Registers a new Root as the container's instance named "Root" so that models built
        /// afterwards resolve this one; a later call registers another Root under the same name.
        /// </summary>
        private static Root RegisterRoot()
        {
            var root = new Root();
            Csrs.Tests.Common.CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);
            return root;
        }

        [Fact]
        public void RootHoldsTheAssessmentModelsWithRegisteredPropertiesAndDefaults()
        {
            // Root must be registered before the new models are built, because each one looks up
            // its dependent model through the container's "Root" and would otherwise find a Root
            // left by another test.
            Root root = RegisterRoot();

            // Each model of Root names Root's own instance as the model it depends on.
            Assert.Same(root.PanelBucklingModel, new PanelBucklingModel().GetDependentModel());
            Assert.Same(root.OpeningDefinitionModel, new OpeningDefinitionModel().GetDependentModel());
            Assert.Same(root.YieldingEvaluationModel, new YieldingEvaluationModel().GetDependentModel());
            Assert.Same(root.FatigueAssessmentModel, new FatigueAssessmentModel().GetDependentModel());
            Assert.Same(root.AssessmentModel, new AssessmentModel().GetDependentModel());
            Assert.Same(root.RelativeDisplacementModel, new RelativeDisplacementModel().GetDependentModel());
            // A new Root's panel buckling repository is empty rather than null.
            Assert.Empty(root.PanelBucklingModel.PanelBucklingDataRepo);

            // A yielding evaluation: registered under its keys, with fatigue off and no export.
            var evaluation = new YieldingEvaluation();
            // UniqueID is derived from ModelId, so setting 4 makes the UniqueID checked below "4".
            evaluation.ModelId.Value = 4;
            // IsShearCorrection is held in Attributes under the key "ShearCorrectionFactor", not
            // under its own property name.
            Assert.Same(evaluation.IsShearCorrection, evaluation.Attributes["ShearCorrectionFactor"]);
            Assert.Equal(YieldingViewOptions.Stress1Dominant, evaluation.ViewOptionType.Value);
            Assert.Equal(ExportOption.None, evaluation.ExportOption.Value);
            Assert.Equal(EnumYesNo.Yes, evaluation.WeldAdjElements.Value);
            Assert.Equal(EnumApplicability.NotConsidered, evaluation.FatigueFactor.Value);
            // No display range is chosen by default: Nvalue starts as null.
            Assert.Null(evaluation.DisplayAssessmentRange.Nvalue);
            Assert.Equal("4", evaluation.UniqueID);
            // Assigning the whole collection is what links each evaluation's Parent to the model,
            // as the next assertion checks.
            root.YieldingEvaluationModel.YieldingInputs = new ObservableCollection<YieldingEvaluation> { evaluation };
            Assert.Same(root.YieldingEvaluationModel, evaluation.Parent);

            // An opening definition starts with the blank image and no ids.
            var opening = new OpeningDefinitionDataItem();
            Assert.Equal("Blank", opening.ImageName);
            Assert.Empty(opening.OpeningIds);
            // Unlike IsShearCorrection, OpeningIdString is held in Attributes under its own name.
            Assert.Same(opening.OpeningIdString, opening.Attributes["OpeningIdString"]);
            root.OpeningDefinitionModel.OpeningDefinitionDataRepo = new ObservableCollectionExtention<OpeningDefinitionDataItem> { opening };
            Assert.Same(root.OpeningDefinitionModel, opening.Parent);
        }

        /// <summary>
        /// A field check of the evaluation's range: a code other than "N0000" is the error.
        /// </summary>
        private class FrameRangeCheck : IValidator
        {
            /// <summary>
            /// The evaluation whose frame numbers are compared on each call.
            /// </summary>
            private readonly YieldingEvaluation m_evaluation;

            public FrameRangeCheck(YieldingEvaluation evaluation)
            {
                m_evaluation = evaluation;
            }

            /// <summary>
            /// Only the key "EndFrameNumber" can fail, and only when the end frame is before the
            /// start. Any other key, or an end equal to or after the start, returns the no-error
            /// code "N0000". For example, start 40 and end 30 give the message, while end 50 gives
            /// "N0000".
            /// </summary>
            public string Validate(object key)
            {
                if ((string)key == "EndFrameNumber" && m_evaluation.EndFrameNumber.Value < m_evaluation.StartFrameNumber.Value)
                {
                    return "End frame before start frame";
                }
                return "N0000";
            }
        }

        [Fact]
        public void YieldingValidationGivesTheErrorListAndClearsOnceFixed()
        {
            // The error list is static and shared by the collection, so it is emptied before this
            // evaluation adds to it.
            ValidationManager.ClearError();
            var evaluation = new YieldingEvaluation();
            evaluation.ModelId.Value = 7;

            // Validated on its own, the evaluation takes YieldingValidations as its field check,
            // which reports nothing.
            Assert.True(evaluation.ValidateData());
            Assert.IsType<YieldingValidations>(evaluation.Validator);

            // A field check's message becomes a critical error of the evaluation's model.
            evaluation.RegisterValidator(new FrameRangeCheck(evaluation));
            evaluation.StartFrameNumber.Value = 40;
            // Start 40 and end 30 put the end before the start, so FrameRangeCheck returns its
            // message instead of "N0000".
            evaluation.EndFrameNumber.Value = 30;
            Assert.False(evaluation.ValidateData());
            // Exactly one error is listed, because every key other than EndFrameNumber returns
            // "N0000".
            CsrsValidationError error = Assert.Single(evaluation.GetValidationErrors());
            Assert.Equal("EndFrameNumber", error.Key);
            Assert.Equal("End frame before start frame", error.ErrorMessage);
            Assert.Equal(EnumErrorCategory.Critical, error.ErrorCategory);
            // Model and ModelId are filled from the evaluation's type name and its ModelId of 7.
            Assert.Equal("YieldingEvaluation", error.Model);
            Assert.Equal(7, error.ModelId);
            Assert.Contains(error, ValidationManager.ErrorList);

            // With end 50 after start 40 the check passes, and the earlier error leaves both the
            // evaluation's own errors and the shared list.
            evaluation.EndFrameNumber.Value = 50;
            Assert.True(evaluation.ValidateData());
            Assert.Empty(evaluation.GetValidationErrors());
            Assert.DoesNotContain(ValidationManager.ErrorList, e => e.Key == "EndFrameNumber");

            // Errors raised by hand go the same way, and an empty message clears them.
            evaluation.RaiseErrorsManually("LoadCaseId", "No load case selected");
            Assert.Equal("No load case selected", Assert.Single(evaluation.GetValidationErrors()).ErrorMessage);
            Assert.True(evaluation.HasModelError());
            // An empty message removes the error under that key; with nothing else left, the
            // shared list is empty too.
            evaluation.RaiseErrorsManually("LoadCaseId", string.Empty);
            Assert.Empty(evaluation.GetValidationErrors());
            Assert.Empty(ValidationManager.ErrorList);
        }

        /// <summary>
        /// Every display and calculator limit gets a distinct non-zero value, so each later
        /// assertion shows exactly which ones a check reset to zero.
        /// </summary>
        private static YieldingEvaluation EvaluationWithLimits()
        {
            var evaluation = new YieldingEvaluation();
            evaluation.LimitDisp = 1.0;
            evaluation.BlueDisplayStart = 0.5;
            evaluation.DCRUserInput = 0.9;
            evaluation.GreenDCRUserInput = 0.6;
            evaluation.LimitNom = 1.2;
            evaluation.SelectedCalculator = 2;
            return evaluation;
        }

        [Fact]
        public void YieldingValidationsClearTheLimitsOfTheDisplayModesNotInUse()
        {
            // User-defined display: the ratio limits go, the user-defined ones stay.
            YieldingEvaluation evaluation = EvaluationWithLimits();
            evaluation.DisplayAssessmentRange.Nvalue = DisplayRange.DCR_VERSUS_USER_DEFINED;
            // Passing the key "DisplayAssessmentRange" with a null value runs the evaluation's
            // YieldingValidations for that key. Here it zeroes LimitDisp and BlueDisplayStart and
            // keeps the user-defined pair 0.9 and 0.6.
            evaluation.ValidateData("DisplayAssessmentRange", null);
            Assert.Equal(new[] { 0.0, 0.0, 0.9, 0.6 }, new[] { evaluation.LimitDisp, evaluation.BlueDisplayStart, evaluation.DCRUserInput, evaluation.GreenDCRUserInput });

            // Ratio display: the other way round.
            evaluation = EvaluationWithLimits();
            evaluation.DisplayAssessmentRange.Nvalue = DisplayRange.DCR_VERSUS_RATIO;
            evaluation.ValidateData("DisplayAssessmentRange", null);
            Assert.Equal(new[] { 1.0, 0.5, 0.0, 0.0 }, new[] { evaluation.LimitDisp, evaluation.BlueDisplayStart, evaluation.DCRUserInput, evaluation.GreenDCRUserInput });

            // Any other display clears all four.
            evaluation = EvaluationWithLimits();
            evaluation.DisplayAssessmentRange.Nvalue = DisplayRange.ByFrNo;
            evaluation.ValidateData("DisplayAssessmentRange", null);
            Assert.Equal(new[] { 0.0, 0.0, 0.0, 0.0 }, new[] { evaluation.LimitDisp, evaluation.BlueDisplayStart, evaluation.DCRUserInput, evaluation.GreenDCRUserInput });
            // ... and leaves the calculator alone.
            Assert.Equal(1.2, evaluation.LimitNom);
        }

        [Fact]
        public void YieldingValidationsResetTheCalculatorUnlessItIsTypeFour()
        {
            YieldingEvaluation evaluation = EvaluationWithLimits();
            // The validator is built directly on the evaluation, so Validate can be called per key
            // without ValidateData or the shared error list.
            var validations = new YieldingValidations(evaluation);

            evaluation.YieldingCalculatorType = 4;
            // Validate returns an empty string for this key rather than "N0000". With type 4,
            // LimitNom stays 1.2 and SelectedCalculator stays 2.
            Assert.Equal(string.Empty, validations.Validate("YieldingCalculatorType"));
            Assert.Equal(1.2, evaluation.LimitNom);
            Assert.Equal(2, evaluation.SelectedCalculator);

            // Any other type, here 1, zeroes LimitNom and SelectedCalculator, while the display
            // limits keep their values.
            evaluation.YieldingCalculatorType = 1;
            Assert.Equal(string.Empty, validations.Validate("YieldingCalculatorType"));
            Assert.Equal(0.0, evaluation.LimitNom);
            Assert.Equal(0, evaluation.SelectedCalculator);
            // The limits of the display are not the calculator's.
            Assert.Equal(1.0, evaluation.LimitDisp);
        }

        [Fact]
        public void OpeningDefinitionKeepsIdsImageAndReinforcementInStep()
        {
            var opening = new OpeningDefinitionDataItem();

            // Empty pieces of the id lists are skipped.
            opening.OpeningIdString.Value = "3,,7,";
            Assert.Equal(new[] { 3, 7 }, opening.OpeningIds);
            opening.PanelIdString.Value = "12";
            Assert.Equal(new[] { 12 }, opening.PanelIds);

            // Without configuration the image follows the reinforcement on each side.
            opening.OpeningConfiguration.Value = OpeningConfiguration.None;
            Assert.Equal("Image3", opening.ImageName);
            opening.P1Ref.Value = 1;
            Assert.Equal("Image2", opening.ImageName);
            opening.P2Ref.Value = 1;
            Assert.Equal("Image1", opening.ImageName);
            opening.P1Ref.Value = 0;
            Assert.Equal("Image4", opening.ImageName);

            // Type2 takes no side reinforcement.
            opening.OpeningConfiguration.Value = OpeningConfiguration.Type2;
            Assert.Equal(0, opening.P2Ref.Value);
            Assert.Equal("Image5", opening.ImageName);
            opening.OpeningConfiguration.Value = OpeningConfiguration.Default;
            Assert.Equal("Blank", opening.ImageName);

            // The distance between openings belongs to sequential openings only.
            opening.SequentialOpening.Value = 1;
            opening.DistanceBWO.Value = 250.0;
            opening.SequentialOpening.Value = 1;
            Assert.Equal(250.0, opening.DistanceBWO.Value);
            opening.SequentialOpening.Value = 0;
            Assert.Null(opening.DistanceBWO.Value);
        }

        /// <summary>
        /// Writes the model to ObjectUtil's byte form and reads a new object of type T back from
        /// those bytes.
        /// </summary>
        private static T StoredAndRead<T>(T model)
        {
            return (T)Csrs.DataModelModule.ObjectUtil.ByteToObject(Csrs.DataModelModule.ObjectUtil.ObjectToByte(model), typeof(T));
        }

        [Fact]
        public void StoredModelsComeBackWithTheirInputsAttached()
        {
            // The stored form of a Root model (the project file's rows): the evaluations come back
            // with their values, under their model.
            var model = new YieldingEvaluationModel();
            var evaluation = new YieldingEvaluation();
            evaluation.ModelId.Value = 3;
            evaluation.StartFrameNumber.Value = 12;
            evaluation.ExportOption.Value = ExportOption.PatranDB;
            evaluation.DisplayAssessmentRange.Nvalue = DisplayRange.ByXLocation;
            model.YieldingInputs = new ObservableCollection<YieldingEvaluation> { evaluation };
            // The read model, not the original, becomes the evaluation's Parent, so the link is
            // rebuilt when the bytes are read.
            YieldingEvaluationModel read = StoredAndRead(model);
            YieldingEvaluation back = Assert.Single(read.YieldingInputs);
            Assert.Equal(3, back.ModelId.Value);
            Assert.Equal(12, back.StartFrameNumber.Value);
            Assert.Equal(ExportOption.PatranDB, back.ExportOption.Value);
            Assert.Equal(DisplayRange.ByXLocation, back.DisplayAssessmentRange.Nvalue);
            Assert.Same(read, back.Parent);

            // The opening ids are derived again from the stored text.
            var openings = new OpeningDefinitionModel();
            var opening = new OpeningDefinitionDataItem();
            opening.OpeningIdString.Value = "4,5";
            openings.OpeningDefinitionDataRepo = new ObservableCollectionExtention<OpeningDefinitionDataItem> { opening };
            OpeningDefinitionDataItem openingBack = Assert.Single(StoredAndRead(openings).OpeningDefinitionDataRepo);
            Assert.Equal(new[] { 4, 5 }, openingBack.OpeningIds);
        }

        [Fact]
        public void PastTimeStampsBecomeNowExceptWhileStoredModelsLoad()
        {
            // The stored time lies before the test run, so while the check is on, the setter
            // treats it as past.
            DateTime stored = new DateTime(2020, 1, 2);
            // Four of Root's models are typed as BaseItem so that one loop can set LastUpdateTS on
            // each.
            var models = new Csrs.Common.Base.BaseItem[] { new PanelBucklingModel(), new OpeningDefinitionModel(), new YieldingEvaluationModel(), new FatigueAssessmentModel() };
            foreach (var model in models)
            {
                model.LastUpdateTS = stored;
                // With the check on, a past time is replaced by a later one, so the read value is
                // after the stored one; the type name identifies which model failed.
                Assert.True(model.LastUpdateTS > stored, model.GetType().Name);
            }
            // TimeStampCheckDisabled is static, so it is reset in the finally block to keep other
            // tests in the collection from running with the check off.
            CsrsFrameworkHelper.TimeStampCheckDisabled = true;
            try
            {
                foreach (var model in models)
                {
                    model.LastUpdateTS = stored;
                    Assert.Equal(stored, model.LastUpdateTS);
                }
            }
            finally
            {
                CsrsFrameworkHelper.TimeStampCheckDisabled = false;
            }
        }

        [Fact]
        public void ModelErrorsOfTheErrorListCountForRootsModelsOnly()
        {
            // HasModelError on Root's models reads the shared error list, which is cleared before
            // and after so that entries from other tests do not count.
            Root root = RegisterRoot();
            ValidationManager.ClearError();
            try
            {
                Assert.False(root.PanelBucklingModel.HasModelError());
                // A DataError entry naming "PanelBucklingModel" counts for Root's own
                // PanelBucklingModel but not for a separate new instance.
                ValidationManager.AddError(new CsrsValidationError("Panel", "", "Unexpected error", "PanelBucklingModel", false, EnumErrorType.Error, EnumErrorCategory.DataError));
                Assert.True(root.PanelBucklingModel.HasModelError());
                Assert.False(new PanelBucklingModel().HasModelError());

                // The opening definitions count model errors, not data errors.
                Assert.False(root.OpeningDefinitionModel.HasModelError());
                // Only once an entry of category ModelError naming "OpeningDefinitionModel" is
                // listed does Root's instance report an error; a new instance built outside Root
                // still does not.
                ValidationManager.AddError(new CsrsValidationError("Opening", "", "Opening outside the model", "OpeningDefinitionModel", false, EnumErrorType.Error, EnumErrorCategory.ModelError));
                Assert.True(root.OpeningDefinitionModel.HasModelError());
                Assert.False(new OpeningDefinitionModel().HasModelError());
            }
            finally
            {
                ValidationManager.ClearError();
            }
        }
    }
}
