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

        /// <summary>
        /// The job: RuleManager's hull girder shear assessment of the box, whose webs are side shell
        /// panels from their lower and upper corners to the neutral axis (10 mm, k = 1), between two
        /// still water shear force stations.
        /// </summary>
        [Fact]
        public void RuleManager_ShearFlowOfABox_GivesTheSectionTheShearCapacityOfItsMostLoadedWeb()
        {
            RuleManagerTests.NewProject();
            SectionModel section = Box();
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            root.ProjectModel.ShipType.Value = ShipType.BulkCarrier;
            var steel = new MaterialModel();
            steel.MaterialID.Value = 9;
            steel.MaterialFactor.Value = 1;
            steel.YieldStrength.Value = 235;
            root.ProjectLibrary.MaterialList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<MaterialModel> { steel };
            foreach (StrakeModel strake in section.StrakeList)
            {
                strake.MaterialID.Value = 9;
                if (strake.StartY.Value != strake.EndY.Value) continue;
                var epp = new EPPModel();
                epp.EPPId.Value = strake.StrakeID.Value;
                epp.MemberType.Value = StrakeTypes.SideShell;
                epp.StrakeIdList.Add(strake.StrakeID.Value);
                epp.StartY.Value = strake.StartY.Value; epp.StartZ.Value = strake.StartZ.Value;
                epp.EndY.Value = strake.EndY.Value; epp.EndZ.Value = 2000;
                epp.EPPLength.Value = 4;
                section.EppList.Add(epp);
            }
            section.X.Value = 100;
            root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<SectionModel> { section };
            root.ShearForceModel.TotalSF = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<TotalSFOutput>();
            foreach (int x in new[] { 90, 110 })
            {
                var station = new TotalSFOutput { SFItem = new Csrs.Common.StructuralObjects.ObservableDictionary<EnumDesignLoadScenario, TotalSFItem>() };
                station.FrameNumber.Value = x;
                station.X.Value = x;
                foreach (var design in new[] { EnumDesignLoadScenario.HSID, EnumDesignLoadScenario.HSIDSW })
                    station.SFItem.Add(design, new TotalSFItem());
                root.ShearForceModel.TotalSF.Add(station);
            }
            var manager = (RuleManager)RuleManagerTests.RuleManagerOfTheModule();

            manager.ProcessShearFlow(section);

            // Per unit shear force a web carries at the neutral axis q = S / I = 0.04 / 0.2667 = 0.15
            // per m (S: half the top flange and the web above the axis); its capacity Qr = tau t / q
            // with tau = 120 / k N/mm2 (CSR Pt 1 Ch 5 Sec 1): 120 x 10 / 0.15 = 8000 kN.
            var flows = section.HGmodel.ShearForceBendingMomentResult[ShearDistributionType.ShearFlow];
            // Web 2 is meshed finer than its panel: the panel's flow at the axis is its last element's.
            Assert.Equal(150, System.Math.Abs(flows.Single(f => f.EPPID.Value == 4).MaxShearFlow.Value), 6);
            Assert.Equal(150, System.Math.Abs(flows.Single(f => f.EPPID.Value == 2).MaxShearFlow.Value), 6);
            foreach (var design in new[] { EnumDesignLoadScenario.HSID, EnumDesignLoadScenario.HSIDSW })
                Assert.Equal(8000, section.HGmodel.CalculationFactor.TotalSF[design].QrMin.Value, 6);
        }
    }
}
