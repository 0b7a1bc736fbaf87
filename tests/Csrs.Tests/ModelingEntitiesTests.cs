/*
 * These tests check the validation rules of modeling entities such as geometry nodes, column
 * buckling, fatigue hot spots, boundary constraints, FE import, element attributes, solution,
 * transverse sections and tank sections. Most tests build a fresh Root, register it in the shared
 * container, and fill in only the parts the rule under test reads. Each test then calls
 * ValidateData or IsValid and reads the outcome back, either from the entity's own errors or, by
 * key, from the static ValidationManager. The container and ValidationManager are shared across
 * the "Common" collection, so tests that read errors by key clear ValidationManager first. The
 * dialog test also puts back the dialog service it replaced.
 */
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 004's geometry node rows, column buckling, fatigue hot spots and FE entities, each checked
    /// by its own validation against the "Root" of the container. The error texts of
    /// Csrs.Resources.Errors are the codes themselves.
    /// </summary>
    [Collection("Common")]
    public class ModelingEntitiesTests
    {
        /// <summary>
        /// Registers a new Root as the named "Root" instance, replacing the one an earlier test
        /// left behind, so that entity rules resolving "Root" see this one. The root is returned so
        /// the test can set the values the rule reads.
        /// </summary>
        private static Root RegisterRoot()
        {
            var root = new Root();
            Common.CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);
            return root;
        }

        [Fact]
        public void NodeDisplay_NeedsYWithZ_AndYWithinHalfTheBreadth()
        {
            var root = RegisterRoot();
            root.PrincipleParticularsModel.MouldedBreadth.Value = 32;
            var geometry = new GeometryModel();
            // The section is never kept in a variable; it is built only so that the geometry sits
            // in a section's GeometryList.
            new SectionModel { GeometryList = new ObservableCollectionExtention<GeometryModel> { geometry } };
            var node = new NodeDisplay();
            // Putting the node in the geometry's display list is what makes ParentGeometryModel
            // return that geometry, as the next assert shows.
            geometry.GeometryDisplayList = new ObservableCollectionExtention<NodeDisplay> { node };
            Assert.Same(geometry, node.ParentGeometryModel());

            // Only Z is set here, so the Y check fails. The message is the field label "Y(mm)"
            // followed by the code. Assert.Single after every call shows that each ValidateData
            // call replaces the node's earlier error rather than adding to it.
            node.Z.Value = 100;
            Assert.False(node.ValidateData("Y", null));
            Assert.Equal("Y(mm) G000751", Assert.Single(node.GetValidationErrors()).ErrorMessage);

            // With a moulded breadth of 32, the value 17000 fails the half-breadth check as the
            // rule reads it, while 8000 passes.
            node.Y.Value = 17000;
            Assert.False(node.ValidateData("Y", null));
            Assert.Equal("Y(mm) G000881", Assert.Single(node.GetValidationErrors()).ErrorMessage);

            node.Y.Value = 8000;
            Assert.True(node.ValidateData("Y", null));
            Assert.Empty(node.GetValidationErrors());
        }

        [Fact]
        public void ColumnBuckling_MemberLengthAndSectionDimensionsMustBePositive()
        {
            // The column is reached through the registered root's ColumnBucklingModel, and it is
            // added inside a ColumnBucklingData row so the rule can find it in the model.
            var model = RegisterRoot().ColumnBucklingModel;
            var column = new ColumnDefinition();
            column.Name.Value = "C1";
            model.ColumnBucklingData.Add(new ColumnBucklingData { Columns = new ObservableCollectionExtention<ColumnDefinition> { column } });

            // Nvalue is the nullable value. Zero fails and 3000 passes, so the bound is strictly
            // positive.
            column.MemberLength.Nvalue = 0;
            Assert.False(column.ValidateData("MemberLength", null));
            Assert.Contains("GLC0006", Assert.Single(column.GetValidationErrors()).ErrorMessage);
            column.MemberLength.Nvalue = 3000;
            Assert.True(column.ValidateData("MemberLength", null));

            // A dimension of the section's type is checked; one of another type is not.
            var section = new ColumnSectionDefinition();
            section.Name.Value = "S1";
            // Section2 makes Tw one of the dimensions that is checked.
            section.SectionType.Nvalue = Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType.Section2;
            section.Tw.Nvalue = 0;
            Assert.False(section.ValidateData("Tw", null));
            Assert.Contains("GLC0006", Assert.Single(section.GetValidationErrors()).ErrorMessage);
            section.Tw.Nvalue = 12;
            Assert.True(section.ValidateData("Tw", null));
            // Bf1 was never set, yet its check passes under Section2.
            Assert.True(section.ValidateData("Bf1", null));
        }

        [Fact]
        public void FatigueHotSpot_AskForAValidBeamWhenNoneIsGiven()
        {
            RegisterRoot();
            // No beam is given. HotType is set to "Plate" and GroupName to "HS1", and the group
            // name ends the message.
            var hotSpot = new FatigueHotSpotDefinition();
            hotSpot.GroupName.Value = "HS1";
            hotSpot.HotType.Value = "Plate";

            Assert.False(hotSpot.ValidateData("BeamID", null));
            Assert.EndsWith("Beam ID for HS1", Assert.Single(hotSpot.GetValidationErrors()).ErrorMessage);

            // A copy takes over the values of the hot spot.
            hotSpot.PlateAngle.Nvalue = 90;
            // Clone returns an object, so the cast is needed to read PlateAngle back.
            var copy = (FatigueHotSpotDefinition)hotSpot.Clone();
            Assert.Equal(90, copy.PlateAngle.Nvalue);
        }

        [Fact]
        public void Point3D_ValidatesItsCoordinateOnce()
        {
            // No Root is registered here; a coordinate check needs none.
            var point = new Point3D();
            point.X.Nvalue = 2.5;
            Assert.True(point.ValidateData("X", null));
            // HasValue follows the coordinate that was set, and ResetToEmpty clears it again.
            Assert.True(point.HasValue);
            point.ResetToEmpty();
            Assert.False(point.HasValue);
        }

        [Fact]
        public void BoundaryConstraint_AftFrameMustBeAWholeWebFrameUpToTheFirstBulkhead()
        {
            var root = RegisterRoot();
            root.ProjectModel.ShipType.Value = ShipType.BulkCarrier;
            // The bulkheads stand at frames 30 and 90, so frame 30 is the first bulkhead that
            // bounds the aft frame.
            var bulkheads = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<BulkheadInformation> { new BulkheadInformation(), new BulkheadInformation() };
            bulkheads[0].FrameNumber.Value = 30;
            bulkheads[1].FrameNumber.Value = 90;
            root.BulkheadInformationModel.BHDInfoColl = bulkheads;
            var feModel = new FEDataModel { Children = new ObservableCollection<FEDataModel>() };
            feModel.IsActivated.Value = true;
            // Enumerable.Range(1, 12) times 10 gives the watertight frames 10, 20, …, 120 of the
            // activated FE model.
            feModel.FEFrameNumbersWatertight = Enumerable.Range(1, 12).Select(i => i * 10).ToList();
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { feModel };
            // Only frame 20 is flagged as a web frame. That flag separates the GBC0006 case at
            // frame 10 from the passing case at frame 20.
            root.FramePropertyModel.FramePropertyDataModels = new ObservableCollection<FramePropertyDataModel>
            {
                new FramePropertyDataModel { FrameNumber = 10 },
                new FramePropertyDataModel { FrameNumber = 20, IsWebFrame = true },
            };
            var aft = new BoundaryConstraints { ConstraintType = ConstraintType.AFT, ModelTypeEnum = new DataAttribute<ModelType>(ModelType.LOCAL_MODEL) };
            var fore = new BoundaryConstraints { ConstraintType = ConstraintType.SingleConstraint, ModelTypeEnum = new DataAttribute<ModelType>(ModelType.LOCAL_MODEL) };
            // The MODEL_TYPE text matches the LOCAL_MODEL enum name given to both constraints.
            root.BoundaryConditionsModel.BoundaryConditionsDataModel.Add(new BoundaryConditionsDataModel { MODEL_TYPE = "LOCAL_MODEL", AftConstraints = aft, ForeConstraints = fore });

            // Frame 50 lies past the first bulkhead at 30, so the range message is reported.
            aft.FrameNumber.Nvalue = 50;
            Assert.False(aft.ValidateData("FrameNumber", null));
            Assert.Equal("value must be between aft end frame and bulkhead frame.", Assert.Single(aft.GetValidationErrors()).ErrorMessage);

            // Frame 10 is inside the range but is not a web frame, so a different code is
            // reported.
            aft.FrameNumber.Nvalue = 10;
            Assert.False(aft.ValidateData("FrameNumber", null));
            Assert.Equal("GBC0006", Assert.Single(aft.GetValidationErrors()).ErrorMessage);

            aft.FrameNumber.Nvalue = 20;
            Assert.True(aft.ValidateData("FrameNumber", null));

            // The node is asked for at the forward end of a model that is not the foremost one.
            Assert.False(fore.ValidateData("NodeId", null));
            Assert.Equal("GBC0009", Assert.Single(fore.GetValidationErrors()).ErrorMessage);
        }

        [Fact]
        public void CompartmentInformation_ANewProjectWithNoRowsIsValid()
        {
            // A fresh root with no compartment rows counts as valid.
            Assert.True(RegisterRoot().CompartmentInformationModel.IsValid());
        }

        [Fact]
        public void FrameProperties_WithNoActivatedFEModel_ReportAnErrorInsteadOfThrowing()
        {
            // FEModel.FEDataModels is never filled, so the rule finds no activated FE model and
            // reports a single error.
            var root = RegisterRoot();
            root.ProjectModel.ShipType.Value = ShipType.BulkCarrier;
            root.BulkheadInformationModel.BHDInfoColl = new ObservableCollectionExtention<BulkheadInformation> { new BulkheadInformation() };
            root.FramePropertyModel.FramePropertyDataModels = new ObservableCollection<FramePropertyDataModel>();

            Assert.False(root.FramePropertyModel.IsValid());
            Assert.Single(root.FramePropertyModel.GetValidationErrors());
        }

        [Fact]
        public void BoundaryConditionsModel_HasAModelErrorWhileItsFixFileErrorIsListed()
        {
            RegisterRoot();
            // ValidationManager is static, so it is cleared before the check and again at the end
            // so that the added error cannot reach later tests.
            ValidationManager.ClearError();
            var model = new BoundaryConditionsModel();
            Assert.False(model.HasModelError());
            // The error is keyed by Err_Key_InvalidFixFile and has the ModelError category. Its
            // presence alone turns both HasModelError and IsValid.
            ValidationManager.AddError(new CsrsValidationError(BoundaryConditionsModel.Err_Key_InvalidFixFile, "", "Model Constraints are not generated.",
                "BoundaryConditionsModel", true, EnumErrorType.Error, EnumErrorCategory.ModelError));
            Assert.True(model.HasModelError());
            Assert.False(model.IsValid());
            ValidationManager.ClearError();
        }

        [Fact]
        public void EnforcedBoundaryConditions_AskForTheNodalDisplacementsUntilTheTabsSettingsAreChangedAndValid()
        {
            RegisterRoot();
            ValidationManager.ClearError();
            var model = new EnforcedBoundaryConditionsModel();
            // The rule stores its error under this exact key, so the key is matched literally.
            const string tabKey = "EnforcedBoundaryConditionsModel73EnforceBoundaryConditions";

            Assert.False(model.IsValid());
            Assert.Equal("Please map Nodal displacements in Enforce Boundary Conditions to proceed further.", ValidationManager.GetError(tabKey).ErrorMessage);

            // SubTabName holds the tab as an int.
            var settings = new EnforcedBoundaryConditionsDataModel { SubTabName = (int)Csrs.Common.CommonEntities.CurrentTabItems.EnforceBoundaryConditions };
            model.EBCDataModels.Add(settings);
            // A settings row that has not been changed still leaves the model invalid.
            Assert.False(model.IsValid());   // not changed yet

            // Marking the row dirty makes the model valid and removes the keyed error. The
            // defaults then read MinX and MaxZ checked and the nodal displacements unmapped, so
            // validity here does not wait on that mapping.
            settings.IsDirty = true;
            Assert.True(model.IsValid());
            Assert.Null(ValidationManager.GetError(tabKey));
            Assert.True(settings.IsMinXChecked && settings.IsMaxZChecked && !settings.IsNodalDisplacementsMapped);
        }

        [Fact]
        public void FEImportInfo_FramesWithinTheFrameTable_AndAxesInAValidConvention()
        {
            var root = RegisterRoot();
            // The frame table lists frames 10, 100 and 200, so its span runs from 10 to 200.
            root.FrameTableModel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
            foreach (int frame in new[] { 10, 100, 200 })
            {
                var location = new FrameLocation();
                location.FrameNumber.Value = frame;
                root.FrameTableModel.FLCollection.Add(location);
            }
            // The import info belongs to no FE model; its checks read only the registered frame
            // table.
            var import = new FEModel_ImportInfoModel();

            import.StartFrame.Value = 5;
            import.EndFrame.Value = 150;
            // A start frame of 5 lies below the first frame, 10.
            Assert.False(import.ValidateData("StartFrame", null));
            Assert.Equal("GIM0006", Assert.Single(import.GetValidationErrors()).ErrorMessage);
            // The start frame's error is kept under the start frame until its check passes.
            import.StartFrame.Value = 160;
            // A start frame of 160 is inside the table's span but after the end frame, 150, and
            // gives another code.
            Assert.False(import.ValidateData("StartFrame", null));
            Assert.Equal("GIM0008", Assert.Single(import.GetValidationErrors()).ErrorMessage);
            import.StartFrame.Value = 20;
            // Frame 20 is not a listed frame yet passes, so the check bounds the start frame by
            // the table's span and by the end frame rather than requiring an exact listed frame.
            Assert.True(import.ValidateData("StartFrame", null));
            Assert.Empty(import.GetValidationErrors());

            // X, Y and Z all along X is no orientation; the CSR convention needs no check.
            import.IsCSRConvention.Value = false;
            import.XAxis.Value = AxisOrientation.X;
            import.YAxis.Value = AxisOrientation.X;
            import.ZAxis.Value = AxisOrientation.X;
            // IsCSRConvention is false, so the three axes are checked. Their all being X is
            // reported when YAxis is validated.
            Assert.False(import.ValidateData("YAxis", null));
            Assert.Equal("GIM0009", Assert.Single(import.GetValidationErrors()).ErrorMessage);
            import.YAxis.Value = AxisOrientation.Y;
            import.ZAxis.Value = AxisOrientation.Z;
            // Once the axes differ, checking ZAxis leaves no error at all, the earlier YAxis one
            // included.
            Assert.True(import.ValidateData("ZAxis", null));
            Assert.Empty(import.GetValidationErrors());

            import.FilePath.Value = "";
            Assert.False(import.ValidateData("FilePath", null));
            Assert.Equal("Please select a Model file", Assert.Single(import.GetValidationErrors()).ErrorMessage);
            // The attribute itself is flagged invalid, not only the entity's error list.
            Assert.False(import.FilePath.IsValid);
        }

        [Fact]
        public void ElementAttributes_AskForUndetectedTanksThenForTheCorrosion()
        {
            var root = RegisterRoot();
            ValidationManager.ClearError();
            var feModel = new FEDataModel { Children = new ObservableCollection<FEDataModel>() };
            feModel.IsActivated.Value = true;
            feModel.ModelId.Value = 7;
            feModel.ModelName.Value = "Hold";
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { feModel };
            // The tank's ProjectID is 7, matching the FE model's ModelId, and it is active but not
            // yet detected.
            var tank = new TankDefinition { ProjectID = 7, IsTankActive = true, TankName = "WBT1", CompartmentTankType = CompartmentTankType.Ballast };
            root.TankDetectionModel.TankDefinitions = new ObservableCollection<TankDefinition> { tank };
            // An import info row with ModelId 7 is added for the same model.
            root.FEModel.FEModel_ImportModelInfoCollectionItems.Add(new FEModel_ImportInfoModel { ModelId = 7 });
            var model = root.ElementAttributesModel;
            var attributes = new ElementAttributesDataModel { ModelId = 7 };
            model.ElemAttrDataModels = new ObservableCollectionExtention<ElementAttributesDataModel> { attributes };

            // Before IsDirty is set, the model is invalid and the keyed errors are not asserted.
            Assert.False(model.IsValid());   // nothing changed yet
            model.IsDirty = true;
            Assert.False(model.IsValid());
            // The key joins the model name, the FE model id and the FE model name. The undetected
            // tank names are listed in the message.
            Assert.Equal("Please detect WBT1, tanks before performing Frame Properties", ValidationManager.GetError("ElementAttributesModel7Hold").ErrorMessage);

            // With the tank detected, the next requirement, the corrosion calculation, is reported
            // under its own key. This shows that tank detection is checked first.
            tank.IsDetected = true;
            Assert.False(model.IsValid());
            Assert.Equal("Corrosion should be calculated before moving to the next task.", ValidationManager.GetError("7ElementAttributesModelCorrCalc").ErrorMessage);

            attributes.IsCorrosionCalc = true;
            // Both keys are gone from ValidationManager once the model is valid.
            Assert.True(model.IsValid());
            Assert.Null(ValidationManager.GetError("7ElementAttributesModelCorrCalc"));
            Assert.Null(ValidationManager.GetError("ElementAttributesModel7Hold"));
        }

        [Fact]
        public void Solution_IsValidOnceTheActiveModelsAssessmentResultsAreOnDisk()
        {
            var root = RegisterRoot();
            ValidationManager.ClearError();
            // A GUID makes the project folder unique, so leftover or concurrent runs do not share
            // result files.
            var folder = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "w004-solution-" + System.Guid.NewGuid().ToString("N"));
            root.ProjectModel.ProjectFolder.Value = folder;
            var feModel = new FEDataModel { Children = new ObservableCollection<FEDataModel>() };
            feModel.IsActivated.Value = true;
            feModel.ModelId.Value = 3;
            feModel.ModelName.Value = "Hold";
            // The FE model type is set to BC_GlobalCargoHold.
            feModel.FEModelType.Value = ModelType.BC_GlobalCargoHold;
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { feModel };
            var solution = root.SolutionModel;

            Assert.False(solution.IsValid());
            Assert.Equal("Please run the Solution to proceed further.", ValidationManager.GetError("SolutionModel3Hold").ErrorMessage);
            // A solution row for model 3 is not enough on its own; the results file is also
            // needed.
            solution.SolutionDataModels.Add(new Csrs.DataModelEntities.Model.Stage2Model.SolutionModel.SolutionDataModel { ModelID = 3 });
            Assert.False(solution.IsValid());

            // Results written: the solution is valid (it was reported invalid exactly then).
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(folder, "3-Assessment"));
            // The file is empty. Its presence at "<project folder>/3-Assessment/Assessment.h5",
            // where 3 is the model id, is what the check finds.
            System.IO.File.WriteAllText(System.IO.Path.Combine(folder, "3-Assessment", "Assessment.h5"), "");
            try
            {
                Assert.True(solution.IsValid());
                Assert.Null(ValidationManager.GetError("SolutionModel3Hold"));
                // The solution depends on the root's FEModel.
                Assert.Same(root.FEModel, solution.GetDependentModel());
            }
            finally
            {
                // The folder is removed recursively in finally, so a failed assert still cleans it
                // up.
                System.IO.Directory.Delete(folder, true);
            }
        }

        [Fact]
        public void TransverseSectionAndAssessment_KeepTheirValuesAndDependOnTheTransverseModeling()
        {
            var root = RegisterRoot();
            var section = new TxSectionModel();
            section.TxSectionID.Nvalue = 12;
            // UniqueID is the TxSectionID written as text.
            Assert.Equal("12", section.UniqueID);
            var named = new TxSectionModel();
            named.TxSectionName.Value = "Frame 120";
            var name = section.TxSectionName;
            // Assigning another model's attribute keeps the section's own attribute instance and
            // copies the value into it.
            section.TxSectionName = named.TxSectionName;
            Assert.Same(name, section.TxSectionName);   // the registered attribute is kept
            Assert.Equal("Frame 120", section.TxSectionName.Value);

            var point = new TxAssEppModel();
            // A new assessment point starts as Homogeneous, marked failed, with no compartments
            // and no design load set.
            Assert.Equal(EnumLoadingCondition.Homogeneous, point.LoadCondition.Value);
            Assert.True(point.IsAssessmentFailed.Nvalue);
            Assert.Empty(point.CompartmentList);
            Assert.Null(point.DesignLoadSet);

            // The assessment depends on the root's TxModelingModel.
            Assert.Same(root.TxModelingModel, new TxAssessmentModel().GetDependentModel());
        }

        [Fact]
        public void TransverseSection_ReferenceBeyondTheModelOrOffsetBeyondTheSpacing_GivesItsMessage()
        {
            var root = RegisterRoot();
            // One spacing row covers frames 10 to 20 at 800.
            root.FrameTableModel.FSCollection = new ObservableCollectionExtention<FrameSpacing> { new FrameSpacing { StartFrame = { Nvalue = 10 }, EndFrame = { Nvalue = 20 }, Spacing = { Nvalue = 800 } } };
            var longSection = new SectionModel();
            var section = new TxSectionModel();
            Assert.False(section.ValidateData());       // no referenced long section yet
            Assert.Equal("G00113 FrameLocation", Assert.Single(section.GetValidationErrors()).ErrorMessage);

            // The section is linked before the long section's FrameNo is set, and later changes to
            // that frame still change the result of the next check.
            section.UpdateTransverseSectionLongRefModel(longSection);
            longSection.FrameNo.Nvalue = 25;            // beyond the last frame, 20
            Assert.False(section.ValidateData());
            Assert.Equal("R0007", Assert.Single(section.GetValidationErrors()).ErrorMessage);

            longSection.FrameNo.Nvalue = 15;
            section.FrameNo.Nvalue = 15;
            Assert.True(section.ValidateData());
            section.Offset.Nvalue = 900;                // more than the 800 mm spacing at frame 15
            Assert.False(section.ValidateData("Offset", null));
            section.Offset.Nvalue = 700;
            Assert.True(section.ValidateData("Offset", null));
        }

        [Fact]
        public void QuickBucklingPanel_HoldsItsInputsAndBelongsToThePanelBuckling()
        {
            var root = RegisterRoot();
            // Length and its default are separate attributes, and each keeps its own value.
            var panel = new QuickBucklingModel();
            panel.Length.Value = 3200;
            panel.Length_Default.Value = 3000;
            panel.ModelId.Value = 4;
            Assert.Equal(3200, panel.Length.Value);
            Assert.Equal(3000, panel.Length_Default.Value);
            // No root values are set, yet the panel validates with no errors.
            Assert.True(panel.ValidateData());
            Assert.Empty(panel.GetValidationErrors());
            Assert.True(panel.IsValid());
            Assert.Same(root.PanelBucklingModel, panel.GetDependentModel());
        }

        /// <summary>
        /// Stands in for the dialog service. Every message box variant forwards to ShowMessageBox,
        /// which records the message text and answers OK. IsConfirmed answers true without
        /// recording anything.
        /// </summary>
        private sealed class RecordingDialogs : Csrs.Common.IDialogService
        {
            /// <summary>
            /// The messages are kept in the order they were shown, so Last gives the most recent
            /// one.
            /// </summary>
            public readonly System.Collections.Generic.List<string> Messages = new System.Collections.Generic.List<string>();
            public System.Windows.MessageBoxResult ShowMessageBox(string caption, string message, System.Windows.MessageBoxButton msgButton, System.Windows.MessageBoxImage msgIcon, System.Windows.Window owner = null)
            {
                Messages.Add(message);
                return System.Windows.MessageBoxResult.OK;
            }
            public System.Windows.MessageBoxResult ShowMessage(string caption, string message, System.Windows.MessageBoxButton msgButton, System.Windows.MessageBoxImage msgIcon = System.Windows.MessageBoxImage.None, System.Windows.Window owner = null) { return ShowMessageBox(caption, message, msgButton, msgIcon); }
            public System.Windows.MessageBoxResult Show(string caption, string message, System.Windows.MessageBoxButton msgButton, System.Windows.MessageBoxImage msgIcon = System.Windows.MessageBoxImage.None, System.Windows.Window owner = null) { return ShowMessageBox(caption, message, msgButton, msgIcon); }
            public System.Windows.MessageBoxResult ShowDialog(string caption, string message, System.Windows.MessageBoxButton msgButton, System.Windows.MessageBoxImage msgIcon = System.Windows.MessageBoxImage.None, System.Windows.Window owner = null) { return ShowMessageBox(caption, message, msgButton, msgIcon); }
            public bool? IsConfirmed(string caption, string message, System.Windows.MessageBoxButton msgButton = System.Windows.MessageBoxButton.YesNo) { return true; }
        }

        [Fact]
        public void TankSection_StartAndEndXMustLieInOneValidRange()
        {
            var dialogs = new RecordingDialogs();
            var container = Common.CommonSetup.Container();
            // The application's registration is saved, if there is one, so it can be put back
            // afterwards.
            var appDialogs = container.IsRegistered<Csrs.Common.IDialogService>() ? container.Resolve<Csrs.Common.IDialogService>() : null;
            // The recorder is registered unnamed, so rules that resolve the dialog service show
            // their messages to it.
            container.RegisterInstance(typeof(Csrs.Common.IDialogService), dialogs);
            try
            {
                // The checks run inside try, so the finally restores the dialog service even when
                // an assert fails.
                TankSectionRanges(dialogs);
            }
            finally
            {
                // The application's dialog service comes back, as the start registers it where none was.
                if (appDialogs != null)
                    container.RegisterInstance(typeof(Csrs.Common.IDialogService), appDialogs);
                else
                    container.RegisterType(typeof(Csrs.Common.IDialogService), System.Type.GetType("Csrs.Common.CsrsDialogService,Csrs.Common"), new Unity.Lifetime.ContainerControlledLifetimeManager());
            }
        }

        /// <summary>
        /// Runs the range checks of a tank section with the ranges 0–10 and 20–30. It reads the
        /// result from LastCheckPassed and from the XS attribute indexed with null.
        /// </summary>
        private static void TankSectionRanges(RecordingDialogs dialogs)
        {
            var section = new DTSTankData();   // threw before: its rules named properties not registered yet
            // Start and end X must both fall inside one of these ranges.
            section.RangeList = new System.Collections.Generic.List<RangeTuple>
            {
                new RangeTuple { StartX = 0, EndX = 10 },
                new RangeTuple { StartX = 20, EndX = 30 },
            };

            // XS has no value yet, so the check fails with G0006.
            section.ValidateData("XS", null);
            Assert.False(section.LastCheckPassed);
            // Indexing the attribute with null gives its current error text, or null once the
            // check passes.
            Assert.Equal("G0006", section.XS[null]);

            // XE 5 lies in the first range and XS 25 in the second. The check reports the range
            // message on XS and also shows a dialog whose text names the fields by their labels.
            section.XE.Value = 5;
            section.XS.Value = 25;
            section.ValidateData("XS", null);
            Assert.False(section.LastCheckPassed);
            Assert.Equal("The Value of X-End and X-Start must lie in the Same Range.", section.XS[null]);
            Assert.Equal("The Value of End-X coord (m) and Start-X coord (m) coord must lie in the Same Range.", dialogs.Messages.Last());

            // With XS 2 and XE 5, both lie in the 0–10 range, so the check passes.
            section.XS.Value = 2;
            section.ValidateData("XS", null);
            Assert.True(section.LastCheckPassed);
            Assert.Null(section.XS[null]);
        }
    }
}
