/*
 * Builds longitudinal section models in memory and checks how a section links its geometry,
 * strakes, stiffener groups, stiffeners, compartments and material zones, and how the validators
 * report and clear error codes. The helpers share one pattern: create a model, give it an ID, put
 * it in a list on the section, then call SetParent on that list. Facts that run validators call
 * RegisterRoot first, which places a one-range frame table in the shared Unity container.
 * Validators are driven in two ways: through ValidateData and GetValidationErrors on the model, or
 * directly through Validate with an object array of property name and model, where an empty string
 * means no error.
 */
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Modeling.Validations;
using Unity;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// The longitudinal section model of part 004 and the modelling validators on it.
    /// </summary>
    public class SectionModelTests
    {
        /// <summary>
        /// A Root with one frame spacing range (frames 10 to 20, 800 mm) as the section checks read it.
        /// </summary>
        private static Root RegisterRoot()
        {
            // With start 10, end 20 and spacing 800, the offset and frame facts below trace their
            // expected codes against this single range.
            var root = new Root();
            var spacing = new FrameSpacing();
            spacing.StartFrame.Value = 10;
            spacing.EndFrame.Value = 20;
            spacing.Spacing.Value = 800;
            root.FrameTableModel.FSCollection = new ObservableCollectionExtention<FrameSpacing> { spacing };
            // Each fact that needs the table calls this again, so the name "Root" in the shared
            // container is mapped to a new Root holding only this range.
            Csrs.Tests.Common.CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);
            return root;
        }

        /// <summary>
        /// A section with one geometry, as the section modelling fills it.
        /// </summary>
        private static SectionModel NewSection(out GeometryModel geometry)
        {
            var section = new SectionModel();
            // SetSectionID gives the section its ID, and the geometry copies it into its own
            // SectionID before it is placed in GeometryList.
            section.SetSectionID();
            section.SectionName.Value = "Midship";
            geometry = new GeometryModel();
            geometry.GeometryID.Value = 7;
            geometry.GeometryName.Value = "Bottom";
            geometry.SectionID.Value = section.SectionID.Value;
            section.GeometryList = new ObservableCollectionExtention<GeometryModel> { geometry };
            return section;
        }

        /// <summary>
        /// Replaces the section's StiffenerGroupList with a list holding only this group, whose
        /// defaults and group ID are set first; SetParent on that list ties the group to the
        /// section before any UniqueID or error suffix is read.
        /// </summary>
        private static StiffenerModel NewStiffenerGroup(SectionModel section, int geometryId)
        {
            var group = new StiffenerModel();
            group.SetDefaultValues();
            group.CreateStiffenerGroupID();
            group.GeometryID.Value = geometryId;
            section.StiffenerGroupList = new List<StiffenerModel> { group };
            section.SetParent(section.StiffenerGroupList);
            return group;
        }

        /// <summary>
        /// The first strake of the section, on its geometry, with the defaults of a new strake.
        /// </summary>
        private static StrakeModel NewStrake(SectionModel section, GeometryModel geometry)
        {
            // The strake gets the section and an empty EPPModel list; facts below expect its
            // created ID to be 1, since strake error codes end with " G000751" and " G000761".
            var strake = new StrakeModel(section, new List<EPPModel>());
            strake.CreateStrakeID();
            strake.GeometryID.Value = geometry.GeometryID.Value;
            section.StrakeList = new List<StrakeModel> { strake };
            section.SetParent(section.StrakeList);
            return strake;
        }

        [Fact]
        public void SectionHoldsItsGeometryStrakesStiffenersAndCompartments()
        {
            // The strake is built inline rather than through NewStrake, and SetParent on its list
            // is called only at the end of setup, after the stiffener group is added.
            SectionModel section = NewSection(out GeometryModel geometry);
            var strake = new StrakeModel(section, new List<EPPModel>());
            strake.CreateStrakeID();
            strake.GeometryID.Value = geometry.GeometryID.Value;
            section.StrakeList = new List<StrakeModel> { strake };
            StiffenerModel group = NewStiffenerGroup(section, geometry.GeometryID.Value);
            // CreateStiffener takes the stiffener name and its Y and Z positions; StiffenerID 4
            // and ID 1 are set so that its UniqueID can be traced below.
            StiffenerProperty stiffener = group.CreateStiffener("S1", 1.5, 2.5);
            stiffener.SetDefaultValues("S1", 1.5, 2.5);
            stiffener.StiffenerID.Value = 4;
            stiffener.ID = new DataAttribute<int>(1);
            section.StiffenersList = new List<StiffenerProperty> { stiffener };
            var compartment = new CompartmentModel();
            compartment.CompartmentId.Value = 3;
            section.CompartmentList = new List<CompartmentModel> { compartment };
            section.SetParent(section.StrakeList);
            section.SetParent(section.StiffenersList);
            section.SetParent(section.CompartmentList);

            int id = section.SectionID.Value;
            Assert.Same(geometry, section.GeometryList.Single());
            Assert.Equal(id, strake.SectionID.Value);
            Assert.Equal(id + "SM" + strake.StrakeID.Value, strake.UniqueID);
            Assert.Equal(id + "STM" + group.StiffenerGroupID.Value, group.UniqueID);
            Assert.Equal(new[] { 1.5, 2.5 }, new[] { stiffener.StiffenerY.Value, stiffener.StiffenerZ.Value });
            // The stiffener's UniqueID is the section ID, "STM", its StiffenerID 4, "STPM" and its
            // ID 1, giving id + "STM4STPM1".
            Assert.Equal(id + "STM4STPM1", stiffener.UniqueID);
            Assert.Equal(id + "CM3", compartment.UniqueID);
            // Setting the lists seeds the section's dirty flags, which then track changes.
            Assert.False(section.GetDirtyFlagStatus(LongModelingDirtyFlags.eSectionGeomDataChanged));
            // SetDirtyFlag turns the flag on, and GetDirtyFlagStatus reads it back for the same
            // enum member.
            section.SetDirtyFlag(LongModelingDirtyFlags.eSectionGeomDataChanged);
            Assert.True(section.GetDirtyFlagStatus(LongModelingDirtyFlags.eSectionGeomDataChanged));
        }

        [Fact]
        public void ValidatorsGiveTheirErrorsAndClearThemWhenFixed()
        {
            // At frame 12 the range spacing is 800, so the offset of 900 set below is too large
            // and gives code G00057.
            RegisterRoot();
            SectionModel section = NewSection(out GeometryModel geometry);
            section.FrameNo.Value = 12;
            section.Offset.Value = 900;
            // RegisterValidator attaches each validator to its model, so that ValidateData on the
            // model runs it and stores errors for GetValidationErrors.
            section.RegisterValidator(new SectionValidator(section));
            StiffenerModel group = NewStiffenerGroup(section, geometry.GeometryID.Value);
            group.RegisterValidator(new StiffenerValidation(group));
            // Three stiffeners with a spacing of zero are the invalid case, reported below as
            // M0027.
            group.StiffenerCount.Value = 3;
            group.StiffenerSpacing.Value = 0;
            StrakeModel strake = NewStrake(section, geometry);
            strake.RegisterValidator(new StrakeValidation(strake));
            // A material zone is checked by its section's validator.
            var zone = new MaterialZone();
            zone.Zone.Value = "Deck";
            section.MaterialZone = new ObservableCollectionExtention<MaterialZone> { zone };
            section.SetParent(section.MaterialZone);

            // An offset beyond the frame spacing (800 mm) and a zero spacing of several stiffeners.
            Assert.False(section.ValidateData("Offset", null));
            Assert.False(group.ValidateData("StiffenerSpacing", null));
            // MemberType is not yet set on this strake, so its check fails with a code whose
            // suffix is the strake ID 1.
            Assert.False(strake.ValidateData("MemberType", null));
            Assert.False(zone.ValidateData("MaterialID", null));
            // Section, group and zone errors are bare codes, while the strake error only ends with
            // its code and ID, so EndsWith is used for it.
            Assert.Equal("G00057", section.GetValidationErrors().Single().ErrorMessage);
            Assert.Equal("M0027", group.GetValidationErrors().Single().ErrorMessage);
            Assert.EndsWith(" G000751", strake.GetValidationErrors().Single().ErrorMessage);
            Assert.Equal("SE0001", zone.GetValidationErrors().Single().ErrorMessage);

            // Each value now passes its check: offset 400 is below the spacing of 800, spacing 700
            // is nonzero, Bottom is a member type, and the zone has material 3; running
            // ValidateData again removes the stored error, as the Empty checks show.
            section.Offset.Value = 400;
            group.StiffenerSpacing.Value = 700;
            strake.MemberType.Value = StrakeTypes.Bottom;
            zone.MaterialID.Value = 3;
            Assert.True(section.ValidateData("Offset", null));
            Assert.True(group.ValidateData("StiffenerSpacing", null));
            Assert.True(strake.ValidateData("MemberType", null));
            Assert.True(zone.ValidateData("MaterialID", null));
            Assert.Empty(section.GetValidationErrors());
            Assert.Empty(group.GetValidationErrors());
            Assert.Empty(strake.GetValidationErrors());
            Assert.Empty(zone.GetValidationErrors());
        }

        [Fact]
        public void SectionValidator_ReportsAMaterialZoneWithNoMaterial()
        {
            RegisterRoot();
            SectionModel section = NewSection(out GeometryModel geometry);
            var zone = new MaterialZone();
            zone.Zone.Value = "Deck";
            section.MaterialZone = new ObservableCollectionExtention<MaterialZone> { zone };
            // The validator is called directly, without RegisterValidator; it returns SE0001 while
            // the zone has no material and an empty string once MaterialID is 3.
            var validator = new SectionValidator(section);

            Assert.Equal("SE0001", validator.Validate(new object[] { "MaterialZone", section }));
            zone.MaterialID.Value = 3;
            Assert.Equal(string.Empty, validator.Validate(new object[] { "MaterialZone", section }));
        }

        [Fact]
        public void StiffenerOffsetValueMustBeEnteredAndARelativeOffsetNonZero()
        {
            RegisterRoot();
            SectionModel section = NewSection(out GeometryModel geometry);
            StiffenerModel group = NewStiffenerGroup(section, geometry.GeometryID.Value);
            var validator = new StiffenerValidation(group);
            // The group ID as text is the suffix after each error code in this fact.
            string id = group.StiffenerGroupID.Value.ToString();

            // Not entered: the value is still empty, although it reads as 0.
            Assert.EndsWith("G00075" + id, validator.Validate(new object[] { "StiffenerOffsetValue", group }));

            // RelativeOffset with a value of 0 is entered but zero, which gives G00076 instead of
            // G00075.
            group.StiffenerOffset.Value = EnumOffset.RelativeOffset;
            group.StiffenerOffsetValue.Value = 0;
            Assert.EndsWith("G00076" + id, validator.Validate(new object[] { "StiffenerOffsetValue", group }));
            // Once the group has a user ID, the zero relative offset is accepted and the same call
            // returns an empty string.
            group.StiffenerUserID.Value = "L1";
            Assert.Equal(string.Empty, validator.Validate(new object[] { "StiffenerOffsetValue", group }));

            // A first group may not be placed relative to an earlier one.
            group.StiffenerGroupID.Value = 1;
            // StiffenerOffset is still RelativeOffset, and with the group ID forced to 1 the
            // StiffenerOffset check returns G00085 followed by 1.
            Assert.EndsWith("G000851", validator.Validate(new object[] { "StiffenerOffset", group }));
        }

        [Fact]
        public void StiffenerCountOfZeroIsRejectedAndClearsTheSpacing()
        {
            RegisterRoot();
            SectionModel section = NewSection(out GeometryModel geometry);
            StiffenerModel group = NewStiffenerGroup(section, geometry.GeometryID.Value);
            var validator = new StiffenerValidation(group);
            // A count of zero while a spacing is already set is the case checked here.
            group.StiffenerCount.Value = 0;
            group.StiffenerSpacing.Value = 650;

            // Besides returning G00076 plus the group ID, the check clears StiffenerSpacing, whose
            // Nvalue is then null.
            Assert.EndsWith("G00076" + group.StiffenerGroupID.Value, validator.Validate(new object[] { "StiffenerCount", group }));
            Assert.Null(group.StiffenerSpacing.Nvalue);

            // A named group may have no stiffeners.
            group.StiffenerUserID.Value = "L1";
            Assert.Equal(string.Empty, validator.Validate(new object[] { "StiffenerCount", group }));
        }

        [Fact]
        public void SectionOffsetMustBeBelowTheFrameSpacingAndZeroAtTheLastFrame()
        {
            RegisterRoot();
            SectionModel section = NewSection(out GeometryModel geometry);
            section.FrameNo.Value = 12;

            // The bound is strict: at frame 12, 800 is rejected with G00057 while 799 passes.
            section.Offset.Value = 800;
            Assert.False(section.ValidateOffset(out string message));
            Assert.Equal("G00057", message);
            section.Offset.Value = 799;
            Assert.True(section.ValidateOffset(out message));

            // The last frame of the table closes the ranges: only a zero offset is allowed there.
            section.FrameNo.Value = 20;
            section.Offset.Value = 10;
            Assert.False(section.ValidateOffset(out message));
            section.Offset.Value = 0;
            Assert.True(section.ValidateOffset(out message));
        }

        /// <summary>
        /// Builds a web frame range with only its start and end frames set, as the frame number
        /// fact needs.
        /// </summary>
        private static WebFrameSpacing WebFrames(int start, int end)
        {
            var range = new WebFrameSpacing();
            range.StartFrame.Value = start;
            range.EndFrame.Value = end;
            return range;
        }

        [Fact]
        public void FrameNumberMustLieInTheFrameTableAndInTheWebFramesOfItsRegion()
        {
            Root root = RegisterRoot();
            SectionModel section = NewSection(out GeometryModel geometry);

            // Frame spacing ranges leave out their end frame.
            section.FrameNo.Value = 20;
            // Frame 20 is the end of the table's only range, so it fails with G00056 before the
            // missing region list is reported.
            Assert.False(section.FrameNoValidation(20, out string message));
            Assert.Equal("G00056", message);

            // Frame 12 lies in the table, so the next check decides: with no region list the code
            // is GB00060, and with Center but no web frames it is GW00059.
            section.FrameNo.Value = 12;
            Assert.False(section.FrameNoValidation(12, out message));
            Assert.Equal("GB00060", message);
            section.CurrentSectionRegionList = new List<EnumCompartmentRegion> { EnumCompartmentRegion.Center };
            Assert.False(section.FrameNoValidation(12, out message));
            Assert.Equal("GW00059", message);

            // A centre section needs Z0 and FF web frames; other web frame types are not asked.
            root.WebFrameTableModel.WebFSCollection = new ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>>
            {
                { FrameType.Z0, new ObservableCollectionExtention<WebFrameSpacing> { WebFrames(10, 12) } },
                { FrameType.FF, new ObservableCollectionExtention<WebFrameSpacing> { WebFrames(10, 15) } },
                { FrameType.R2, new ObservableCollectionExtention<WebFrameSpacing> { WebFrames(30, 40) } },
            };
            // Frame 12 lies in both Z0 (10 to 12) and FF (10 to 15) and passes, so the Z0 end
            // frame 12 is accepted here, unlike the end frame of a frame spacing range.
            Assert.True(section.FrameNoValidation(12, out message));
            section.FrameNo.Value = 13;
            // Frame 13 is inside FF but beyond Z0, and fails with GW00059.
            Assert.False(section.FrameNoValidation(13, out message));
            Assert.Equal("GW00059", message);
        }

        [Fact]
        public void StiffenerCapacitiesAreAllOrNothingAndGroupsNumberedByStiffenerID()
        {
            RegisterRoot();
            SectionModel section = NewSection(out GeometryModel geometry);
            StiffenerModel group = NewStiffenerGroup(section, geometry.GeometryID.Value);
            // Two stiffeners in one group get StiffenerIDs 9 and 3, out of creation order; only
            // the first gets a geometry, an ID and a validator.
            StiffenerProperty first = group.CreateStiffener("S1", 1, 1);
            StiffenerProperty second = group.CreateStiffener("S2", 2, 1);
            first.StiffenerID.Value = 9;
            second.StiffenerID.Value = 3;
            section.StiffenersList = new List<StiffenerProperty> { first, second };
            section.SetParent(section.StiffenersList);
            first.GeometryID.Value = geometry.GeometryID.Value;
            first.ID = new DataAttribute<int>(1);
            first.RegisterValidator(new StiffenerPropertyValidation(first));

            // A bending capacity of 50 is rejected, while the steps below show 0 and 100 both
            // accepted.
            first.BendingCapacity.Value = 50;
            Assert.False(first.ValidateData("BendingCapacity", null));
            // The second of the group by StiffenerID (3, 9).
            Assert.EndsWith(" G000752", first.GetValidationErrors().Single().ErrorMessage);

            first.BendingCapacity.Value = 0;
            Assert.True(first.ValidateData("BendingCapacity", null));
            first.BendingCapacity.Value = 100;
            Assert.True(first.ValidateData("BendingCapacity", null));
            Assert.Empty(first.GetValidationErrors());
        }

        [Fact]
        public void StrakeChecksWidthThicknessAndCapacitiesByMemberType()
        {
            RegisterRoot();
            SectionModel section = NewSection(out GeometryModel geometry);
            StrakeModel strake = NewStrake(section, geometry);
            var validator = new StrakeValidation(strake);
            // The width starts at 0, so the member type check has to act on it.
            strake.StrakeWidth.Value = 0;

            // A brace or pile-up gets the default width instead of an error.
            strake.MemberType.Value = StrakeTypes.Brace;
            Assert.Equal(string.Empty, validator.Validate(new object[] { "MemberType", strake }));
            // For a brace, the MemberType check writes 100 into StrakeWidth as a side effect.
            Assert.Equal(100, strake.StrakeWidth.Value);

            // Any other member needs a width; the error is filed under StrakeWidth.
            strake.MemberType.Value = StrakeTypes.Bottom;
            strake.StrakeWidth.Value = 0;
            // The returned string ends with a comma and the property the error belongs to, here
            // StrakeWidth, although MemberType was validated.
            Assert.EndsWith(",StrakeWidth", validator.Validate(new object[] { "MemberType", strake }));

            strake.Thickness.Value = 0;
            // Thickness 0 gives G00076 plus strake ID 1; 251 gives the bare code G00079 while 250
            // passes, so 250 is the highest thickness accepted.
            Assert.EndsWith(" G000761", validator.Validate(new object[] { "Thickness", strake }));
            strake.Thickness.Value = 251;
            Assert.Equal("G00079", validator.Validate(new object[] { "Thickness", strake }));
            strake.Thickness.Value = 250;
            Assert.Equal(string.Empty, validator.Validate(new object[] { "Thickness", strake }));

            // StrakeBMCapacity is checked under the name BendingCapacity; 50 fails with G00075
            // plus strake ID 1, and 0 passes.
            strake.StrakeBMCapacity.Value = 50;
            Assert.EndsWith(" G000751", validator.Validate(new object[] { "BendingCapacity", strake }));
            strake.StrakeBMCapacity.Value = 0;
            Assert.Equal(string.Empty, validator.Validate(new object[] { "BendingCapacity", strake }));
        }

        [Fact]
        public void StrakeIsCompleteOnlyWithItsEndPointAndMemberTypeData()
        {
            // Built with the parameterless constructor, with no section and no validator;
            // CheckMandatoryFields is called on the model itself.
            var strake = new StrakeModel();
            strake.SetDefaultValues();
            strake.MemberType.Value = StrakeTypes.Bottom;
            strake.Material.Value = "AH32";
            strake.MaterialID.Value = 2;
            strake.Thickness.Value = 14;

            // A new strake has its width but no end point yet.
            Assert.False(strake.CheckMandatoryFields());
            Assert.False(strake.CheckMandatoryFields("EndY"));
            // Zero counts as an entered value: with EndY at 0 and EndZ at 1500, both the EndY
            // check and the full check pass.
            strake.EndY.Value = 0;
            strake.EndZ.Value = 1500;
            Assert.True(strake.CheckMandatoryFields("EndY"));
            Assert.True(strake.CheckMandatoryFields());

            // A corrugated (stiffener) strake is complete only when its corrugation rows are.
            strake.MemberType.Value = StrakeTypes.Stiffener;
            var corrugation = new StrakeMemberTypeModel();
            strake.LongCorrBulkHeadModel = new ObservableCollectionExtention<StrakeMemberTypeModel> { corrugation };
            // Switching to Stiffener with an empty corrugation row makes the strake incomplete
            // again, although its end point is set.
            Assert.False(strake.CheckMandatoryFields());
            corrugation.FlgPThickness.Value = 15;
            corrugation.FlgSThickness.Value = 15;
            corrugation.DimensionA1.Value = 800;
            // C and D may be zero here; the row passes once these seven fields hold values.
            corrugation.DimensionC.Value = 0;
            corrugation.DimensionD.Value = 0;
            corrugation.Scg.Value = 600;
            corrugation.MaterialID.Value = 2;
            Assert.True(strake.CheckMandatoryFields());
        }

        [Fact]
        public void CorrugationDimensionsMustBeEnteredAndNonZero()
        {
            RegisterRoot();
            SectionModel section = NewSection(out GeometryModel geometry);
            StrakeModel strake = NewStrake(section, geometry);
            var corrugation = new StrakeMemberTypeModel();
            strake.LongCorrBulkHeadModel = new ObservableCollectionExtention<StrakeMemberTypeModel> { corrugation };
            var validator = new StrakeMemberTypeValidation(corrugation);
            // Corrugation errors end with the ID of the strake whose LongCorrBulkHeadModel holds
            // the row.
            string id = strake.StrakeID.Value.ToString();

            // An unset a1 gives G00075, zero gives G00076, and 800 passes: the same
            // entered-then-nonzero pair as the stiffener offset.
            Assert.EndsWith(" G00075" + id, validator.Validate(new object[] { "a1", corrugation }));
            corrugation.DimensionA1.Value = 0;
            Assert.EndsWith(" G00076" + id, validator.Validate(new object[] { "a1", corrugation }));
            corrugation.DimensionA1.Value = 800;
            Assert.Equal(string.Empty, validator.Validate(new object[] { "a1", corrugation }));

            // A radius is needed where a flange width is zero.
            corrugation.DimensionE1.Value = 0;
            corrugation.DimensionE2.Value = 40;
            Assert.EndsWith("G00075" + id, validator.Validate(new object[] { "Radius", corrugation }));
            corrugation.Radius.Value = 30;
            Assert.Equal(string.Empty, validator.Validate(new object[] { "Radius", corrugation }));
        }

        [Fact]
        public void SectionRegionPrecedenceIsSideThenCenterThenWingElsePeak()
        {
            var section = new SectionModel();
            // Side with Center gives Side; a list that includes Peak gives Peak even with Side
            // present; Wing with Center gives Center; a null list falls back to Peak.
            section.CurrentSectionRegionList = new List<EnumCompartmentRegion> { EnumCompartmentRegion.Side, EnumCompartmentRegion.Center };
            Assert.Equal(EnumCompartmentRegion.Side, section.GetFinalCompartmentRegionForSection());
            section.CurrentSectionRegionList = new List<EnumCompartmentRegion> { EnumCompartmentRegion.Side, EnumCompartmentRegion.Peak, EnumCompartmentRegion.Center };
            Assert.Equal(EnumCompartmentRegion.Peak, section.GetFinalCompartmentRegionForSection());
            section.CurrentSectionRegionList = new List<EnumCompartmentRegion> { EnumCompartmentRegion.Wing, EnumCompartmentRegion.Center };
            Assert.Equal(EnumCompartmentRegion.Center, section.GetFinalCompartmentRegionForSection());
            section.CurrentSectionRegionList = null;
            Assert.Equal(EnumCompartmentRegion.Peak, section.GetFinalCompartmentRegionForSection());
        }
    }
}
