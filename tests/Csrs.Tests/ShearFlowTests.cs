using System.Collections.Generic;
using System.IO;
using System.Linq;
using Csrs.RuleEngine.ShearFlow;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 018 shear-flow solver: the cells of a section, their determinate and indeterminate flows.
    /// </summary>
    public class ShearFlowTests
    {
        private static ShearElement Plate(int id, int node1, double y1, double z1, int node2, double y2, double z2, double t)
        {
            var element = new ShearElement();
            element.ElementId = id;
            element.startNodeId = node1;
            element.endNodeId = node2;
            element.StartY = y1;
            element.StartZ = z1;
            element.EndY = y2;
            element.EndZ = z2;
            element.Thickness = t;
            return element;
        }

        [Fact]
        public void ClosedSingleCellFlowsBalanceTheShearForce()
        {
            // A 2 m wide, 4 m high box of 10 mm plate (y across, z up, mm).
            var model = new ShearFlowModel();
            model.StiffenersList = new List<StiffenerProperty>();
            model.ShearElementList = new List<ShearElement>
            {
                Plate(1, 1, 0, 0, 2, 2000, 0, 10),
                Plate(2, 2, 2000, 0, 3, 2000, 4000, 10),
                Plate(3, 3, 2000, 4000, 4, 0, 4000, 10),
                Plate(4, 4, 0, 4000, 1, 0, 0, 10),
            };
            using (var report = new StreamWriter(new MemoryStream()))
            {
                Assert.True(new ShearFlowProc(model, report).CalculateShearFlow());
            }

            // Neutral axis at mid-height, I = 2 x 2 m x 0.01 m x 2^2 + 2 x 0.01 x 4^3 / 12 m4.
            double zg = model.E, iy = model.v;
            Assert.Equal(2.0, zg, 9);
            Assert.Equal(0.16 + 0.02 * 64 / 12, iy, 9);

            // The total flows are per unit shear force (N/mm per MN). Along each plate the flow
            // falls by (t/I) times the first moment of the plate swept from its start, so its
            // integral is l q(start) - (t/I) l^2 (2 z(start) + z(end) - 3 zg) / 6 (m).
            double vertical = 0, twist = 0;
            foreach (ShearElement plate in model.ShearElementList)
            {
                double t = plate.Thickness / 1000, zs = plate.StartNode.Z / 1000, ze = plate.EndNode.Z / 1000;
                double l = System.Math.Sqrt(System.Math.Pow((plate.EndNode.Y - plate.StartNode.Y) / 1000, 2) + System.Math.Pow(ze - zs, 2));
                double flow = l * plate.StartNodeTSF / 1000 - t / iy * l * l * (2 * zs + ze - 3 * zg) / 6;
                vertical += flow * (ze - zs) / l;
                twist += flow / t;
            }
            // The webs together carry the whole shear force, and the closed cell does not twist.
            Assert.Equal(1.0, vertical, 9);
            Assert.Equal(0.0, twist, 6);

            // The open section's flow is zero along the web at y = 0 at its ends, so the flow there
            // is the cell's closing flow: 90/1200 per metre of a unit shear force (75 N/mm per MN).
            ShearElement web = model.ShearElementList.Single(p => p.StartNode.Y == 0 && p.EndNode.Y == 0);
            Assert.Equal(75, System.Math.Abs(web.StartNodeTSF), 6);
            Assert.Equal(75, System.Math.Abs(web.EndNodeTSF), 6);
        }
        [Fact]
        public void OpenChannelFlowsRunFromItsFreeEnds()
        {
            // A channel open at the top: webs of 4 m at y = 0 and y = 2 m, bottom 2 m, 10 mm plate.
            // The free ends are the first element's start and the last element's end.
            var model = new ShearFlowModel();
            model.StiffenersList = new List<StiffenerProperty>();
            model.ShearElementList = new List<ShearElement>
            {
                Plate(1, 1, 0, 0, 2, 2000, 0, 10),
                Plate(2, 2, 2000, 0, 3, 2000, 4000, 10),
                Plate(3, 4, 0, 4000, 1, 0, 0, 10),
            };
            using (var report = new StreamWriter(new MemoryStream()))
            {
                Assert.True(new ShearFlowProc(model, report).CalculateShearFlow());
            }
            double zg = model.E, iy = model.v;
            Assert.Equal(1.6, zg, 9);

            // No flow at the free ends; at the corners the first moment of a web about the neutral
            // axis, 0.01 x 4 x (2 - 1.6) m3, over I (93.75 N/mm per MN); the webs carry the force.
            double vertical = 0;
            foreach (ShearElement plate in model.ShearElementList)
            {
                double t = plate.Thickness / 1000, zs = plate.StartNode.Z / 1000, ze = plate.EndNode.Z / 1000;
                double l = System.Math.Sqrt(System.Math.Pow((plate.EndNode.Y - plate.StartNode.Y) / 1000, 2) + System.Math.Pow(ze - zs, 2));
                vertical += (l * plate.StartNodeTSF / 1000 - t / iy * l * l * (2 * zs + ze - 3 * zg) / 6) * (ze - zs) / l;
                foreach (var end in new[] { (node: plate.StartNode, flow: plate.StartNodeTSF), (node: plate.EndNode, flow: plate.EndNodeTSF) })
                {
                    Assert.Equal(end.node.Z == 4000 ? 0 : 93.75, System.Math.Abs(end.flow), 6);
                }
            }
            Assert.Equal(1.0, System.Math.Abs(vertical), 9);
        }
    }
}
