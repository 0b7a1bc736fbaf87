/*
 * Tests for the FE model tree held on Root and the validators of FE models, tank reference points
 * and transverse modelling entities. Each FE test first calls RegisterRoot so that validation sees
 * the Root the test fills in, and builds its models with the Model helper. The tests set attribute
 * values, call ValidateData or IsValid, and then read the keyed errors from GetValidationErrors or
 * the ValidationManager. The error keys are sorted before they are compared, so the asserts don't
 * depend on the order the validators report them in.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Tests.Common;
using Microsoft.Practices.Unity;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 004 FE models: the tree of FE data models that Root's FEModel holds, with their groups,
    /// and the checks of a model's name, type and the tree. In the Common collection: the models
    /// resolve the "Root" the common tests register too.
    /// </summary>
    [Collection("Common")]
    public class FEDataModelTests
    {
        /// <summary>
        /// Registers a fresh Root under the name "Root" in the shared container. This replaces the
        /// previous test's instance, so each test validates against only the tree it builds.
        /// </summary>
        private static Root RegisterRoot()
        {
            var root = new Root();
            CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);
            return root;
        }

        /// <summary>
        /// Children starts as an empty collection so that tests can call Add on it straight away,
        /// as the uniqueness test does.
        /// </summary>
        private static FEDataModel Model(string name, ModelType type)
        {
            var model = new FEDataModel { Children = new ObservableCollection<FEDataModel>() };
            model.ModelName.Value = name;
            model.FEModelType.Value = type;
            return model;
        }

        [Fact]
        public void FEModelTree_IsHeldOnRootWithItsGroupsAndRegisteredProperties()
        {
            Root root = RegisterRoot();
            FEDataModel cargoHold = Model("Cargo hold", ModelType.BC_GlobalCargoHold);
            FEDataModel hatch = Model("Hatch corner", ModelType.LOCAL_MODEL);
            // The value is read back through GetItem at the end of the test.
            hatch.ParentId.Value = 1;
            // Assigning the collection replaces the empty one from Model and links hatch back to
            // cargoHold, as the Assert.Same on hatch.Parent checks.
            cargoHold.Children = new ObservableCollection<FEDataModel> { hatch };
            cargoHold.GroupDataInfo = new ModelGroupData { GroupTreeItems = new ObservableCollection<GroupNodeModel> { new GroupModel { DisplayText = "Deck" } } };
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { cargoHold };

            // Valid because FEDataModels holds one model; the next test shows the invalid case
            // with none.
            Assert.True(root.FEModel.IsValid());
            Assert.True(cargoHold.ValidateData("ModelName", null));
            Assert.True(hatch.ValidateData("FEModelType", null));
            Assert.Same(cargoHold, hatch.Parent);
            Assert.Same(cargoHold, cargoHold.GroupDataInfo.Parent);
            Assert.Equal("Deck", root.FEModel.FEDataModels[0].GroupDataInfo.GroupTreeItems.Single().DisplayText);
            // The global cargo hold type counts as global; LOCAL_MODEL does not.
            Assert.True(cargoHold.IsGlobalModel);
            Assert.False(hatch.IsGlobalModel);
            // Each property is the attribute registered under its name.
            Assert.Same(hatch.ModelName, hatch.GetItem("ModelName"));
            Assert.Same(hatch.ParentId, hatch.GetItem("ParentId"));
            Assert.Equal(1, hatch.ParentId.Value);
        }

        [Fact]
        public void FEModel_WithoutModelsIsInvalidWithItsMessage()
        {
            Root root = RegisterRoot();

            // With no FEDataModels assigned, the FE model is invalid, and its error GIM0014 is
            // stored in the ValidationManager under the key "FEModel".
            Assert.False(root.FEModel.IsValid());
            // The message is kept with the exception messages, not with the field errors.
            Assert.Equal("GIM0014", ValidationManager.GetError("FEModel").ErrorMessage);

            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { Model("Cargo hold", ModelType.BC_GlobalCargoHold) };
            // Adding a single model is enough to make it valid, and GetError then returns null for
            // the same key.
            Assert.True(root.FEModel.IsValid());
            Assert.Null(ValidationManager.GetError("FEModel"));
        }

        [Fact]
        public void NewModel_StartsWithErrorsOnNameAndType()
        {
            RegisterRoot();
            // A model with neither name nor type set has exactly two errors, one per unset
            // attribute.
            var model = new FEDataModel();

            Assert.Equal(new[] { "FEModelType", "ModelName" }, model.GetValidationErrors().Select(e => e.Key).OrderBy(k => k));
            Assert.Equal("GMT0007", model.GetValidationErrors().Single(e => e.Key == "ModelName").ErrorMessage);
            Assert.Equal("GMT0004", model.GetValidationErrors().Single(e => e.Key == "FEModelType").ErrorMessage);
        }

        [Fact]
        public void ModelName_MustBeUniqueInTheTree()
        {
            Root root = RegisterRoot();
            FEDataModel cargoHold = Model("Cargo hold", ModelType.BC_GlobalCargoHold);
            FEDataModel hatch = Model("Hatch corner", ModelType.LOCAL_MODEL);
            cargoHold.Children.Add(hatch);
            root.FEModel.FEDataModels = new ObservableCollection<FEDataModel> { cargoHold };

            // A new model named as a model under another parent.
            FEDataModel added = Model("Hatch corner", ModelType.LOCAL_MODEL);
            // The new model is not in the tree yet, but its name is still checked against every
            // name in it. A clash across parents gives GMT0003, not the sibling code GMT0002.
            Assert.False(added.ValidateData("ModelName", null));
            Assert.Equal("GMT0003", added.GetValidationErrors().Single(e => e.Key == "ModelName").ErrorMessage);

            // Two models of one parent with the same name.
            cargoHold.Children.Add(Model("Hatch corner", ModelType.LOCAL_MODEL));
            // Revalidating the original hatch now finds a sibling with the same name.
            Assert.False(hatch.ValidateData("ModelName", null));
            Assert.Equal("GMT0002", hatch.GetValidationErrors().Single(e => e.Key == "ModelName").ErrorMessage);

            // Removing the duplicate sibling and renaming the added model clears both errors once
            // ValidateData runs again.
            cargoHold.Children.RemoveAt(1);
            added.ModelName.Value = "Hopper knuckle";
            Assert.True(added.ValidateData("ModelName", null));
            Assert.True(hatch.ValidateData("ModelName", null));
            Assert.DoesNotContain(hatch.GetValidationErrors(), e => e.Key == "ModelName");
        }

        [Fact]
        public void TankReferencePoint_OutsideTheDetectionGridGivesItsMessageAndClearsOnceMended()
        {
            Root root = RegisterRoot();
            // Frames at 10, 20 and 30 with a breadth of 40: RefX = 35 lies beyond the last frame
            // and fails, while 25 lies between frames and passes. RefY = 5 and RefZ = 1 raise no
            // error.
            root.FrameTableModel.FLCollection = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<FrameLocation>();
            foreach (double x in new[] { 10.0, 20.0, 30.0 })
            {
                var frame = new FrameLocation();
                frame.DistanceFromAP.Value = x;
                root.FrameTableModel.FLCollection.Add(frame);
            }
            root.PrincipleParticularsModel.MouldedBreadth.Value = 40;
            var point = new TDReferenceGridEntity { CompartmentName = "WBT1", SpaceId = 2 };
            point.RefX.Value = 35;
            point.RefY.Value = 5;
            point.RefZ.Value = 1;

            Assert.False(point.ValidateData("RefX", null));
            // The message is built from the point's CompartmentName and SpaceId.
            Assert.Equal("For Tank: WBT1 and Space 2, The Value of RefX should be between Xmin and Xmax", point.GetValidationErrors().Single(e => e.Key == "RefX").ErrorMessage);

            point.RefX.Value = 25;
            // The call with no arguments revalidates the whole entity, and it leaves no error
            // behind.
            Assert.True(point.ValidateData());
            Assert.Empty(point.GetValidationErrors());
        }
    }

    /// <summary>
    /// 004 transverse (Tx) modelling entities: their validators' error lists.
    /// </summary>
    [Collection("Common")]
    public class TxModelValidationTests
    {
        [Fact]
        public void StiffenerGroup_ListsMissingEntriesUntilFilledIn()
        {
            var group = new TxStiffener();
            // The group id 4 shows up in the offset message as "Row4".
            group.StiffenerGroupID.Nvalue = 4;

            // Offset, angle and count are the three missing entries; spacing is not listed while
            // the count is unset.
            Assert.False(group.ValidateData());
            Assert.Equal(new[] { "StiffAngle", "StiffenerCount", "StiffenerOffsetValue" },
                group.GetValidationErrors().Select(e => e.Key).OrderBy(k => k));
            Assert.Contains(group.GetValidationErrors(), e => e.ErrorMessage == "Offset Value G00093 at Row4");

            group.StiffenerOffsetValue.Nvalue = 120;
            group.StiffAngle.Nvalue = 90;
            // A count of 1 needs no spacing, so these three values are enough to make the group
            // valid.
            group.StiffenerCount.Nvalue = 1;

            Assert.True(group.ValidateData());
            Assert.Empty(group.GetValidationErrors());
        }

        [Fact]
        public void StiffenerGroup_SpacingIsNeededOnlyForMoreThanOneStiffener()
        {
            var group = new TxStiffener();
            group.StiffenerOffsetValue.Nvalue = 120;
            group.StiffAngle.Nvalue = 90;
            // A count of 3 makes spacing required, and it is the only remaining error.
            group.StiffenerCount.Nvalue = 3;

            Assert.False(group.ValidateData());
            Assert.Equal("StiffenerSpacing", group.GetValidationErrors().Single().Key);

            group.StiffenerSpacing.Nvalue = 800;
            Assert.True(group.ValidateData());
        }

        [Fact]
        public void StiffenerGroup_EachPropertyIsRegisteredUnderItsOwnName()
        {
            // The offset-from method was registered as "StiffEndLimit" and took the end limit's place.
            var group = new TxStiffener();
            Assert.Same(group.StiffEndLimit, group.GetItem("StiffEndLimit"));
            // Each name must map to its own attribute, so the two lookups must return the
            // instances behind their own properties.
            Assert.Same(group.OffsetFrom, group.GetItem("OffsetFrom"));
        }

        [Fact]
        public void FacePlate_ListsZeroSizesAndMissingMaterialUntilFixed()
        {
            var plate = new FacePlate();
            // The id 7 is appended to the thickness message.
            plate.FacePlateID.Nvalue = 7;
            plate.FacePlateName.Value = "FP7";

            Assert.False(plate.ValidateData());
            // Breadth and thickness are unset (zero) and the material is empty, so each gets a
            // keyed error.
            Assert.Equal(new[] { "Breadth", "Material", "Thickness" }, plate.GetValidationErrors().Select(e => e.Key).OrderBy(k => k));
            CsrsValidationError thickness = plate.GetValidationErrors().Single(e => e.Key == "Thickness");
            Assert.Equal("Thickness G00076 7", thickness.ErrorMessage);

            plate.Thickness.Nvalue = 15;
            plate.Breadth.Nvalue = 150;
            // Setting all three values clears every error.
            plate.Material.Value = "AH32";

            Assert.True(plate.ValidateData());
            Assert.Empty(plate.GetValidationErrors());
        }

        [Fact]
        public void TxModeling_TakesTheNewestSectionDate()
        {
            var modeling = new TxModelingModel();
            // With no sections, IsValid leaves LastModifiedDate at DateTime.MinValue.
            modeling.IsValid();
            Assert.Equal(DateTime.MinValue, modeling.LastModifiedDate);

            modeling.TxSectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<TxSectionModel>
            {
                new TxSectionModel { LastModifiedDate = new DateTime(2020, 1, 1) },
                new TxSectionModel { LastModifiedDate = new DateTime(2021, 6, 1) },
            };
            // With two sections, IsValid takes the later of their LastModifiedDate values.
            modeling.IsValid();
            Assert.Equal(new DateTime(2021, 6, 1), modeling.LastModifiedDate);
        }
    }
}
