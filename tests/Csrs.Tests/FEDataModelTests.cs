using System;
using System.Linq;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Xunit;

namespace Csrs.Tests
{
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
            group.StiffenerGroupID.Nvalue = 4;

            Assert.False(group.ValidateData());
            Assert.Equal(new[] { "StiffAngle", "StiffenerCount", "StiffenerOffsetValue" },
                group.GetValidationErrors().Select(e => e.Key).OrderBy(k => k));
            Assert.Contains(group.GetValidationErrors(), e => e.ErrorMessage == "Offset Value G00093 at Row4");

            group.StiffenerOffsetValue.Nvalue = 120;
            group.StiffAngle.Nvalue = 90;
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
            Assert.Same(group.OffsetFrom, group.GetItem("OffsetFrom"));
        }

        [Fact]
        public void FacePlate_ListsZeroSizesAndMissingMaterialUntilFixed()
        {
            var plate = new FacePlate();
            plate.FacePlateID.Nvalue = 7;
            plate.FacePlateName.Value = "FP7";

            Assert.False(plate.ValidateData());
            Assert.Equal(new[] { "Breadth", "Material", "Thickness" }, plate.GetValidationErrors().Select(e => e.Key).OrderBy(k => k));
            CsrsValidationError thickness = plate.GetValidationErrors().Single(e => e.Key == "Thickness");
            Assert.Equal("Thickness G00076 7", thickness.ErrorMessage);

            plate.Thickness.Nvalue = 15;
            plate.Breadth.Nvalue = 150;
            plate.Material.Value = "AH32";

            Assert.True(plate.ValidateData());
            Assert.Empty(plate.GetValidationErrors());
        }

        [Fact]
        public void TxModeling_TakesTheNewestSectionDate()
        {
            var modeling = new TxModelingModel();
            modeling.IsValid();
            Assert.Equal(DateTime.MinValue, modeling.LastModifiedDate);

            modeling.TxSectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<TxSectionModel>
            {
                new TxSectionModel { LastModifiedDate = new DateTime(2020, 1, 1) },
                new TxSectionModel { LastModifiedDate = new DateTime(2021, 6, 1) },
            };
            modeling.IsValid();
            Assert.Equal(new DateTime(2021, 6, 1), modeling.LastModifiedDate);
        }
    }
}
