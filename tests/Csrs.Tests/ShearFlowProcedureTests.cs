using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Csrs.Tests.Modeler;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 017 shear flow procedure: the hull girder shear flow of a section under a unit vertical
    /// shear force (determinate flow of the open section cut at a slit, plus the closing flow of
    /// each cell).
    /// </summary>
    [Collection("Common")]
    public class ShearFlowProcedureTests
    {
        /// <summary>
        /// A single closed cell, 2 m wide and 4 m high, of 10 mm plate, off the centre line
        /// (Y 1000 to 3000, Z 0 to 4000, mm); each side is a strake of its own geometry.
        /// </summary>
        private static SectionModel Box()
        {
            return Section(new[] { new double[] { 1000, 0 }, new double[] { 3000, 0 }, new double[] { 3000, 4000 }, new double[] { 1000, 4000 } },
                new[] { new[] { 1, 2 }, new[] { 2, 3 }, new[] { 3, 4 }, new[] { 4, 1 } });
        }

        /// <summary>A section of the given corners (Y, Z in mm), each side (corner numbers) a strake of its own.</summary>
        private static SectionModel Section(double[][] corners, int[][] sides)
        {
            ModelerSectionTests.PlaceCursors();
            ModelerSectionTests.RegisterServices();
            var particulars = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
            particulars.MouldedBreadth.Value = 8;
            particulars.MouldedDepth.Value = 6;
            var section = new SectionModel();
            section.SectionID.Value = 5;
            section.GlobalNodeList = new List<Node>();
            section.GlobalEdgeList = new List<Edge>();
            section.GeometryList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<GeometryModel>();
            section.StrakeList = new List<StrakeModel>();
            for (int i = 0; i < corners.Length; i++)
            {
                var node = new Node();
                node.NodeID.Value = i + 1;
                node.X.Value = 0; node.Y.Value = corners[i][0]; node.Z.Value = corners[i][1];
                section.GlobalNodeList.Add(node);
            }
            for (int i = 0; i < sides.Length; i++)
            {
                int id = i + 1;
                double[] from = corners[sides[i][0] - 1], to = corners[sides[i][1] - 1];
                var edge = new Edge();
                edge.EdgeID.Value = id;
                edge.StartNodeID.Value = sides[i][0];
                edge.EndNodeID.Value = sides[i][1];
                edge.ConnectionType.Value = ConnectionType.Line;
                section.GlobalEdgeList.Add(edge);
                var geometry = new GeometryModel();
                geometry.GeometryID.Value = id;
                geometry.EdgeList = new List<int> { id };
                section.GeometryList.Add(geometry);
                var strake = new StrakeModel();
                strake.StrakeID.Value = id;
                strake.GeometryID.Value = id;
                strake.MemberType.Value = StrakeTypes.InnerBottom;
                strake.StartY.Value = from[0]; strake.StartZ.Value = from[1];
                strake.EndY.Value = to[0]; strake.EndZ.Value = to[1];
                strake.StrakeCurvePts.Value = new double[] { 0, from[0], from[1], 0, to[0], to[1] };
                strake.Thickness.Value = 10;
                strake.StrakeShearCapacity.Value = 100;
                section.StrakeList.Add(strake);
            }
            section.StiffenersList = new List<StiffenerProperty>();
            section.EppList = new List<EPPModel>();
            return section;
        }

        [Fact]
        public void SingleCellBox_EachWebCarriesHalfTheShearForceAndTheCellDoesNotTwist()
        {
            SectionModel section = Box();
            var procedure = new ShearFlowProcedure(section, new HullGirderResultsModel());

            procedure.CalculateShearFlow();

            // Neutral axis at mid-height (m), I = 2 x 2 m x 0.01 m x 2^2 + 2 x 0.01 x 4^3 / 12 (m4).
            double zg = section.LongShearFlowModel.NeutralAxisHeight.Value, iy = section.LongShearFlowModel.SectionMI.Value;
            Assert.Equal(2.0, zg, 6);
            Assert.Equal(0.16 + 0.02 * 64 / 12, iy, 6);

            // Per unit shear force the flow along a plate falls by (t / I) times the first moment of
            // the plate swept from its start: its integral over the plate is
            // l q(start) - (t / I) l^2 (2 z(start) + z(end) - 3 zg) / 6 (m, flows per m).
            var elements = (List<ShearElement>)typeof(ShearFlowProcedure).GetField("m_shearElements", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(procedure);
            Assert.NotEmpty(elements);
            double left = 0, right = 0, twist = 0;
            foreach (ShearElement plate in elements)
            {
                double t = plate.Thickness.Value / 1000, zs = plate.StartNode.NodeZ.Value / 1000, ze = plate.EndNode.NodeZ.Value / 1000;
                double l = plate.Length.Value / 1000;
                double start = plate.StartNodeDSF.Value + plate.IndeterminateShearFlow.Value;
                double flow = l * start - t / iy * l * l * (2 * zs + ze - 3 * zg) / 6;
                twist += flow / t;
                if (plate.StartNode.NodeY.Value == 1000 && plate.EndNode.NodeY.Value == 1000)
                    left += flow * (ze - zs) / l;
                if (plate.StartNode.NodeY.Value == 3000 && plate.EndNode.NodeY.Value == 3000)
                    right += flow * (ze - zs) / l;
            }
            // Each web carries half the force (by symmetry), both together the whole of it, and the
            // closing flow leaves the cell untwisted.
            Assert.Equal(0.5, System.Math.Abs(left), 6);
            Assert.Equal(0.5, System.Math.Abs(right), 6);
            Assert.Equal(1.0, System.Math.Abs(left + right), 6);
            Assert.Equal(0.0, twist, 6);
        }

        [Fact]
        public void TwoCellBox_TheFlowsBalanceTheForceAndEachCellStaysUntwisted()
        {
            // 4 m wide, 2 m high, a wall at mid-breadth (Y 1000 to 5000, Z 0 to 2000, mm): the
            // outline round both cells is no cell of its own.
            SectionModel section = Section(new[] { new double[] { 1000, 0 }, new double[] { 3000, 0 }, new double[] { 5000, 0 }, new double[] { 5000, 2000 }, new double[] { 3000, 2000 }, new double[] { 1000, 2000 } },
                new[] { new[] { 1, 2 }, new[] { 2, 3 }, new[] { 3, 4 }, new[] { 4, 5 }, new[] { 5, 6 }, new[] { 6, 1 }, new[] { 2, 5 } });
            var procedure = new ShearFlowProcedure(section, new HullGirderResultsModel());

            procedure.CalculateShearFlow();

            Assert.Equal(2, section.SpaceList.Count);
            double zg = section.LongShearFlowModel.NeutralAxisHeight.Value, iy = section.LongShearFlowModel.SectionMI.Value;
            var elements = (List<ShearElement>)typeof(ShearFlowProcedure).GetField("m_shearElements", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(procedure);
            double[] webs = new double[3];
            foreach (ShearElement plate in elements)
            {
                double t = plate.Thickness.Value / 1000, zs = plate.StartNode.NodeZ.Value / 1000, ze = plate.EndNode.NodeZ.Value / 1000;
                double l = plate.Length.Value / 1000, ys = plate.StartNode.NodeY.Value, ye = plate.EndNode.NodeY.Value;
                double start = plate.StartNodeDSF.Value + plate.IndeterminateShearFlow.Value;
                double flow = l * start - t / iy * l * l * (2 * zs + ze - 3 * zg) / 6;
                if (ys == ye)
                    webs[(int)(ys - 1000) / 2000] += flow * (ze - zs) / l;
            }
            // The three webs share the force, the outer two alike (by symmetry). With I = 0.1 m4 the
            // closing flows that leave each cell untwisted are -0.12 (left) and -0.08 (right), and
            // the wall carries its own cell's less its neighbour's (CSR Pt 1 Ch 5 App 1): 29/75
            // of the force, each side 23/75.
            Assert.Equal(0.1, iy, 6);
            Assert.Equal(1.0, System.Math.Abs(webs[0] + webs[1] + webs[2]), 6);
            Assert.Equal(webs[0], webs[2], 6);
            Assert.Equal(29.0 / 75, System.Math.Abs(webs[1]), 6);
        }
    }
}
