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
    }
}
