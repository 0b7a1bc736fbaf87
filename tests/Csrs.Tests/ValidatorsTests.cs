using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 004's IValidator classes as the entities call them: the compartment rows (CompartmentValidator) and the
    /// permissible shear force rows (ShearForceValidator), against the frame table of the registered Root.
    /// The error texts of Csrs.Resources.Errors are the codes themselves.
    /// </summary>
    [Collection("Common")]
    public class ValidatorsTests
    {
        /// <summary>
        /// A Root registered as "Root" whose frame table has frames 10 to 60 in one spacing range of 800 mm.
        /// </summary>
        private static Root RegisterRoot()
        {
            var root = new Root();
            var spacing = new FrameSpacing();
            spacing.StartFrame.Nvalue = 10;
            spacing.EndFrame.Nvalue = 60;
            spacing.Spacing.Nvalue = 800;
            root.FrameTableModel.FSCollection = new ObservableCollectionExtention<FrameSpacing> { spacing };
            root.FrameTableModel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
            foreach (int number in new[] { 10, 20, 30, 60 })
            {
                var location = new FrameLocation();
                location.FrameNumber.Value = number;
                root.FrameTableModel.FLCollection.Add(location);
            }
            Common.CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);
            return root;
        }

        private static CompartmentInformation AddCompartment(Root root, int id, int? start, int? end)
        {
            var compartment = new CompartmentInformation();
            compartment.CompartmentID.Value = id;
            compartment.StartFrame.Nvalue = start;
            compartment.EndFrame.Nvalue = end;
            root.CompartmentInformationModel.CompInfoColl = root.CompartmentInformationModel.CompInfoColl ?? new ObservableCollectionExtention<CompartmentInformation>();
            root.CompartmentInformationModel.CompInfoColl.Add(compartment);
            return compartment;
        }

        private static PermissibleSF AddShearRow(Root root, int? frame, int? offset, double? positive, double? negative)
        {
            var row = new PermissibleSF();
            row.FrameNo.Nvalue = frame;
            row.Offset.Nvalue = offset;
            row.QswPos.Nvalue = positive;
            row.QswNeg.Nvalue = negative;
            row.QswPPos.Nvalue = positive;
            row.QswPNeg.Nvalue = negative;
            row.QswFPos.Nvalue = positive;
            row.QswFNeg.Nvalue = negative;
            var rows = root.ShearForceModel.PSWSF ?? new ObservableCollectionExtention<PermissibleSF>();
            rows.Add(row);
            root.ShearForceModel.PSWSF = rows;
            return row;
        }

        private static PermissibleBM AddBendingRow(Root root, BMInputType input, int? frame, int? offset, double? hog, double? sag)
        {
            var row = new PermissibleBM();
            row.FrameNo.Nvalue = frame;
            row.Offset.Nvalue = offset;
            row.MswHog.Nvalue = hog;
            row.MswPHog.Nvalue = hog;
            row.MswFHog.Nvalue = hog;
            row.MswSag.Nvalue = sag;
            row.MswPSag.Nvalue = sag;
            row.MswFSag.Nvalue = sag;
            BendingMomentModel model = root.BendingMomentModel;
            model.InputType = input;
            model.PSWBM = model.PSWBM ?? new ObservableDictionary<BMInputType, ObservableCollectionExtention<PermissibleBM>>();
            if (!model.PSWBM.ContainsKey(input))
            {
                model.PSWBM[input] = new ObservableCollectionExtention<PermissibleBM>();
            }
            model.PSWBM[input].Add(row);
            return row;
        }

        [Fact]
        public void CompartmentRow_ValidatedByCompartmentValidator_ListsFrameErrorUntilFixed()
        {
            Root root = RegisterRoot();
            CompartmentInformation compartment = AddCompartment(root, 1, 5, 30);

            // Frame 5 is no frame of the frame table: the row's own check.
            Assert.False(compartment.ValidateData("StartFrame", null));
            CsrsValidationError error = Assert.Single(compartment.GetValidationErrors());
            Assert.Equal("not present in the Frame Table", error.ErrorMessage);

            // Frames of the table, but the start after the end: CompartmentValidator's order check.
            compartment.StartFrame.Nvalue = 60;
            Assert.False(compartment.ValidateData("StartFrame", null));
            Assert.Equal("Compartment Information: G00013", Assert.Single(compartment.GetValidationErrors()).ErrorMessage);

            compartment.StartFrame.Nvalue = 20;
            Assert.True(compartment.ValidateData("StartFrame", null));
            Assert.Empty(compartment.GetValidationErrors());
        }

        [Fact]
        public void CompartmentValidator_ChecksFrameRangeThenOrder()
        {
            Root root = RegisterRoot();
            var validator = new Csrs.DataModelEntities.Model.BasicData.Validation.CompartmentValidator();
            CompartmentInformation compartment = AddCompartment(root, 1, 20, 30);
            object[] Inputs(string key) => new object[] { compartment, 1, null, 0, key };

            // Beyond the last frame of the table (60), for either end of the compartment.
            compartment.StartFrame.Nvalue = 61;
            Assert.Equal("Compartment Information: StartFrameG00018", validator.Validate(Inputs("StartFrame")));
            compartment.StartFrame.Nvalue = 20;
            compartment.EndFrame.Nvalue = 9;
            Assert.Equal("Compartment Information: EndFrameG00021", validator.Validate(Inputs("EndFrame")));

            // Both ends within the table but the start not before the end: the order error (no property name).
            compartment.EndFrame.Nvalue = 20;
            Assert.Equal("Compartment Information: G00013", validator.Validate(Inputs("EndFrame")));
            Assert.Equal("Compartment Information: G00013", validator.Validate(Inputs("StartFrame")));

            // An empty end is not compared; the compartment type has no check; other keys are not the validator's.
            compartment.EndFrame.Nvalue = null;
            Assert.Equal("N0000", validator.Validate(Inputs("StartFrame")));
            Assert.Equal("N0000", validator.Validate(Inputs("CompartmentType")));
            Assert.Null(validator.Validate(Inputs("Density")));
        }

        [Fact]
        public void ShearForceRow_ValidatedByShearForceValidator_ListsSignWarningUntilFixed()
        {
            Root root = RegisterRoot();
            PermissibleSF row = AddShearRow(root, 20, 0, -5, -8);
            AddShearRow(root, 30, 0, 9, -8);

            // A positive limit below zero is a warning for its row (row 1).
            Assert.False(row.ValidateData("QswPos", null));
            CsrsValidationError error = Assert.Single(row.GetValidationErrors());
            Assert.Equal("G00223", error.ErrorMessage);
            Assert.Equal(EnumErrorCategory.Warning, error.ErrorCategory);

            row.QswPos.Nvalue = 5;
            Assert.True(row.ValidateData("QswPos", null));
            Assert.Empty(row.GetValidationErrors());
        }

        [Fact]
        public void ShearForceValidator_SignsAndMissingValuesOfTheLimits()
        {
            Root root = RegisterRoot();
            PermissibleSF row = AddShearRow(root, 20, 0, 0, 0);
            AddShearRow(root, 30, 0, 1, -1);
            var validator = root.ShearForceModel.GetShrforcevalidatorInstance();

            // Zero passes on both sides; a negative limit above zero warns; a missing limit is an error.
            Assert.Equal("N0000", validator.Validate(new object[] { "QswPos", row, 0 }));
            Assert.Equal("N0000", validator.Validate(new object[] { "QswNeg", row, 0 }));
            row.QswPNeg.Nvalue = 3;
            Assert.Equal("G00224", validator.Validate(new object[] { "QswPNeg", row, 0 }));
            Assert.Equal(EnumErrorCategory.Warning, validator.ErrorCategory);
            row.QswFPos.Nvalue = null;
            Assert.Equal("G00093", validator.Validate(new object[] { "QswFPos", row, 0 }));
            Assert.Equal(EnumErrorCategory.Error, validator.ErrorCategory);

            // A single row left wholly empty is not yet filled in and passes.
            root.ShearForceModel.PSWSF = null;
            PermissibleSF empty = AddShearRow(root, null, null, null, null);
            Assert.Equal("N0000", validator.Validate(new object[] { "QswPos", empty, 0 }));
        }

        [Fact]
        public void ShearForceValidator_OffsetFitsTheFrameSpacing()
        {
            Root root = RegisterRoot();
            PermissibleSF row = AddShearRow(root, 20, 900, 1, -1);
            AddShearRow(root, 30, 0, 1, -1);
            var validator = root.ShearForceModel.GetShrforcevalidatorInstance();

            // The offset may not exceed the 800 mm spacing of the range holding frame 20.
            Assert.Equal("G00057", validator.Validate(new object[] { "Offset", row, 0 }));
            row.Offset.Nvalue = 800;
            Assert.Equal("N0000", validator.Validate(new object[] { "Offset", row, 0 }));
            row.Offset.Nvalue = -1;
            Assert.Equal("G00022", validator.Validate(new object[] { "Offset", row, 0 }));

            // At the last frame of the last range only a zero offset is allowed.
            row.FrameNo.Nvalue = 60;
            row.Offset.Nvalue = 100;
            Assert.Equal("G00057", validator.Validate(new object[] { "Offset", row, 0 }));
            row.Offset.Nvalue = 0;
            Assert.Equal("N0000", validator.Validate(new object[] { "Offset", row, 0 }));
        }

        [Fact]
        public void ShearForceValidator_FrameNumbersInRangeUniqueAndOrdered()
        {
            Root root = RegisterRoot();
            PermissibleSF first = AddShearRow(root, 20, 0, 1, -1);
            PermissibleSF second = AddShearRow(root, 30, 0, 1, -1);
            PermissibleSF third = AddShearRow(root, 40, 0, 1, -1);
            var validator = root.ShearForceModel.GetShrforcevalidatorInstance();

            Assert.Equal("N0000", validator.Validate(new object[] { "FrameNo", first, 0 }));

            // Outside the frame table (10 to 60).
            first.FrameNo.Nvalue = 9;
            Assert.Equal("G00024", validator.Validate(new object[] { "FrameNo", first, 0 }));
            first.FrameNo.Nvalue = 61;
            Assert.Equal("G00024", validator.Validate(new object[] { "FrameNo", first, 0 }));

            // The same frame and offset twice.
            first.FrameNo.Nvalue = 30;
            Assert.Equal("G00025", validator.Validate(new object[] { "FrameNo", first, 0 }));

            // Rows neither ascending nor descending by frame and offset.
            first.FrameNo.Nvalue = 50;
            Assert.Equal("G00026", validator.Validate(new object[] { "FrameNo", first, 0 }));
            third.FrameNo.Nvalue = 10;
            Assert.Equal("N0000", validator.Validate(new object[] { "FrameNo", first, 0 }));

            // A range with no end frame ends at its start frame.
            root.FrameTableModel.FSCollection[0].EndFrame.Nvalue = null;
            second.FrameNo.Nvalue = 10;
            third.FrameNo.Nvalue = 10;
            third.Offset.Nvalue = 100;
            first.FrameNo.Nvalue = 11;
            Assert.Equal("G00024", validator.Validate(new object[] { "FrameNo", first, 0 }));
        }
        [Fact]
        public void BendingMomentRow_ValidatedByBendingMomentValidator_ListsSignWarningUntilFixed()
        {
            Root root = RegisterRoot();
            PermissibleBM row = AddBendingRow(root, BMInputType.Excel, 20, 0, 1000, -900);
            AddBendingRow(root, BMInputType.Excel, 30, 0, 1000, -900);

            // A sagging limit above zero is a warning.
            row.MswSag.Nvalue = 50;
            Assert.False(row.ValidateData("MswSag", null));
            CsrsValidationError error = Assert.Single(row.GetValidationErrors());
            Assert.Equal("G00023", error.ErrorMessage);
            Assert.Equal(EnumErrorCategory.Warning, error.ErrorCategory);

            row.MswSag.Nvalue = -50;
            Assert.True(row.ValidateData("MswSag", null));
            Assert.Empty(row.GetValidationErrors());
        }

        [Fact]
        public void BendingMomentValidator_LimitsByInputType()
        {
            Root root = RegisterRoot();
            PermissibleBM single = AddBendingRow(root, BMInputType.Single, null, null, null, -900);
            AddBendingRow(root, BMInputType.Single, 30, 0, 1000, -900);
            PermissibleBM fns = AddBendingRow(root, BMInputType.FnS, null, null, null, null);
            AddBendingRow(root, BMInputType.FnS, 30, 0, 1000, -900);
            var validator = root.BendingMomentModel.GetBMvalidatorInstance();

            // Missing limits are errors for Excel and single input only; hogging below zero warns.
            Assert.Equal("G00093", validator.Validate(new object[] { "MswHog", single, 0, BMInputType.Single }));
            Assert.Equal("N0000", validator.Validate(new object[] { "MswHog", fns, 0, BMInputType.FnS }));
            single.MswFHog.Nvalue = -1;
            Assert.Equal("G00022", validator.Validate(new object[] { "MswFHog", single, 0, BMInputType.Single }));
            Assert.Equal(EnumErrorCategory.Warning, validator.ErrorCategory);

            // Frame numbers and offsets are checked for Excel input only.
            single.FrameNo.Nvalue = 500;
            single.Offset.Nvalue = 5000;
            Assert.Equal("N0000", validator.Validate(new object[] { "FrameNo", single, 0, BMInputType.Single }));
            Assert.Equal("N0000", validator.Validate(new object[] { "Offset", single, 0, BMInputType.Single }));
        }

        [Fact]
        public void BendingMomentValidator_ExcelFramesAndOffsets()
        {
            Root root = RegisterRoot();
            PermissibleBM first = AddBendingRow(root, BMInputType.Excel, 20, 0, 1000, -900);
            PermissibleBM second = AddBendingRow(root, BMInputType.Excel, 30, 0, 1000, -900);
            AddBendingRow(root, BMInputType.Excel, 40, 0, 1000, -900);
            var validator = root.BendingMomentModel.GetBMvalidatorInstance();
            string Check(string key) => validator.Validate(new object[] { key, first, 0, BMInputType.Excel });

            Assert.Equal("N0000", Check("FrameNo"));
            // Below the frame table the message keeps its leading space; above it has none.
            first.FrameNo.Nvalue = 9;
            Assert.Equal(" G00024", Check("FrameNo"));
            first.FrameNo.Nvalue = 61;
            Assert.Equal("G00024", Check("FrameNo"));
            // The same frame and offset twice; then out of order.
            first.FrameNo.Nvalue = 30;
            Assert.Equal("G00025", Check("FrameNo"));
            first.FrameNo.Nvalue = 35;
            Assert.Equal("G00026", Check("FrameNo"));

            // The offset of a row may not exceed the spacing at its frame.
            first.FrameNo.Nvalue = 20;
            first.Offset.Nvalue = 801;
            Assert.Equal("G00057", Check("Offset"));
            first.Offset.Nvalue = null;
            Assert.Equal("G00093", Check("Offset"));
            first.Offset.Nvalue = 800;
            Assert.Equal("N0000", Check("Offset"));
        }

        [Fact]
        public void BendingMomentValidator_MaximumStillWaterRows()
        {
            Root root = RegisterRoot();
            var row = new MaxSWBMForUS();
            row.FrameNo.Nvalue = 20;
            row.Offset.Nvalue = 0;
            row.SeagoingSag.Nvalue = 10;
            root.BendingMomentModel.SWBMForUS = new ObservableCollectionExtention<MaxSWBMForUS> { row, new MaxSWBMForUS() };
            var validator = root.BendingMomentModel.GetBMvalidatorInstance();

            // The seagoing sagging moment may not be above zero and must be given.
            Assert.Equal("G00023", validator.Validate(new object[] { "SeagoingSag", row, 0 }));
            Assert.Equal(EnumErrorCategory.Warning, validator.ErrorCategory);
            row.SeagoingSag.Nvalue = null;
            Assert.Equal("G00093", validator.Validate(new object[] { "SeagoingSag", row, 0 }));
            row.FrameNo.Nvalue = 70;
            Assert.Equal(" G00024", validator.Validate(new object[] { "FrameNo", row, 0 }));
        }
    }
}
