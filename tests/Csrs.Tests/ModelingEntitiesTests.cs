using System.Linq;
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
            new SectionModel { GeometryList = new ObservableCollectionExtention<GeometryModel> { geometry } };
            var node = new NodeDisplay();
            geometry.GeometryDisplayList = new ObservableCollectionExtention<NodeDisplay> { node };
            Assert.Same(geometry, node.ParentGeometryModel());

            node.Z.Value = 100;
            Assert.False(node.ValidateData("Y", null));
            Assert.Equal("Y(mm) G000751", Assert.Single(node.GetValidationErrors()).ErrorMessage);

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
            var model = RegisterRoot().ColumnBucklingModel;
            var column = new ColumnDefinition();
            column.Name.Value = "C1";
            model.ColumnBucklingData.Add(new ColumnBucklingData { Columns = new ObservableCollectionExtention<ColumnDefinition> { column } });

            column.MemberLength.Nvalue = 0;
            Assert.False(column.ValidateData("MemberLength", null));
            Assert.Contains("GLC0006", Assert.Single(column.GetValidationErrors()).ErrorMessage);
            column.MemberLength.Nvalue = 3000;
            Assert.True(column.ValidateData("MemberLength", null));

            // A dimension of the section's type is checked; one of another type is not.
            var section = new ColumnSectionDefinition();
            section.Name.Value = "S1";
            section.SectionType.Nvalue = Csrs.Common.CommonEntities.Enumeration.ColumnBuckling.ColumnSectionType.Section2;
            section.Tw.Nvalue = 0;
            Assert.False(section.ValidateData("Tw", null));
            Assert.Contains("GLC0006", Assert.Single(section.GetValidationErrors()).ErrorMessage);
            section.Tw.Nvalue = 12;
            Assert.True(section.ValidateData("Tw", null));
            Assert.True(section.ValidateData("Bf1", null));
        }
    }
}
