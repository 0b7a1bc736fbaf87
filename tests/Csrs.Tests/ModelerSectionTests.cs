using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using Csrs.Modeler.Sketcher;
using Csrs.Tests.Common;
using Unity;
using Xunit;

namespace Csrs.Tests.Modeler
{
    /// <summary>
    /// The cross-section model the rule engine reads (M5): a section built here is loaded into
    /// RuleEngineEyeshot, which hands back strake, stiffener and end-point geometry.
    /// </summary>
    [Collection("Common")]
    public class ModelerSectionTests
    {
        /// <summary>
        /// The views load their cursors from the program's folder (here the test runner's), as the
        /// installed program finds them next to its executable.
        /// </summary>
        internal static void PlaceCursors()
        {
            string from = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(typeof(ModelerSectionTests).Assembly.Location), "Cursors");
            string to = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "Cursors");
            System.IO.Directory.CreateDirectory(to);
            foreach (string cursor in System.IO.Directory.GetFiles(from, "*.cur"))
                System.IO.File.Copy(cursor, System.IO.Path.Combine(to, System.IO.Path.GetFileName(cursor)), true);
        }

        /// <summary>The project root and the dialog service the sketcher resolves.</summary>
        internal static void RegisterServices()
        {
            var container = CommonSetup.Container();
            container.RegisterInstance(typeof(Root), "Root", new Root());
            if (!container.IsRegistered<IDialogService>())
                container.RegisterType(typeof(IDialogService), Type.GetType("Csrs.Common.CsrsDialogService,Csrs.Common"), new Unity.Lifetime.ContainerControlledLifetimeManager());
        }

        /// <summary>
        /// An L-shaped plate: bottom from the centreline out to Y 8000, then up the side to Z 6000,
        /// one strake over both legs, a stiffener on the bottom and an end-point position on each leg.
        /// </summary>
        internal static SectionModel LSection()
        {
            RegisterServices();
            var section = new SectionModel();
            section.SectionID.Value = 7;
            section.GlobalNodeList = new List<Node> { Node(1, 0, 0), Node(2, 8000, 0), Node(3, 8000, 6000) };
            section.GlobalEdgeList = new List<Edge> { Edge(1, 1, 2), Edge(2, 2, 3) };
            var geometry = new GeometryModel();
            geometry.GeometryID.Value = 1;
            geometry.EdgeList = new List<int> { 1, 2 };
            section.GeometryList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<GeometryModel> { geometry };

            var strake = new StrakeModel();
            strake.StrakeID.Value = 1;
            strake.GeometryID.Value = 1;
            strake.StartY.Value = 0; strake.StartZ.Value = 0;
            strake.EndY.Value = 8000; strake.EndZ.Value = 6000;
            section.StrakeList = new List<StrakeModel> { strake };

            var stiffener = new StiffenerProperty();
            stiffener.ID = new Csrs.Common.Base.DataAttribute<int>(1);
            stiffener.GeometryID.Value = 1;
            stiffener.StiffGroupID.Value = 1;
            stiffener.StiffenerY.Value = 4000; stiffener.StiffenerZ.Value = 0;
            section.StiffenersList = new List<StiffenerProperty> { stiffener };

            section.EppList = new List<EPPModel> { Epp(1, 0, 0, 4000, 0), Epp(2, 8000, 0, 8000, 3000) };
            return section;
        }

        /// <summary>
        /// Two cells side by side: a 10000 wide, 4000 high box split by a wall at Y 5000; each side
        /// of a cell is a strake of its own geometry.
        /// </summary>
        internal static SectionModel TwoCells()
        {
            var section = LSection();
            section.GlobalNodeList = new List<Node> { Node(1, 0, 0), Node(2, 5000, 0), Node(3, 10000, 0), Node(4, 10000, 4000), Node(5, 5000, 4000), Node(6, 0, 4000) };
            var sides = new[] { new[] { 1, 2 }, new[] { 2, 3 }, new[] { 3, 4 }, new[] { 4, 5 }, new[] { 5, 6 }, new[] { 6, 1 }, new[] { 2, 5 } };
            section.GlobalEdgeList = new List<Edge>();
            section.GeometryList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<GeometryModel>();
            section.StrakeList = new List<StrakeModel>();
            for (int i = 0; i < sides.Length; i++)
            {
                int id = i + 1;
                section.GlobalEdgeList.Add(Edge(id, sides[i][0], sides[i][1]));
                var geometry = new GeometryModel();
                geometry.GeometryID.Value = id;
                geometry.EdgeList = new List<int> { id };
                section.GeometryList.Add(geometry);
                Node from = section.GlobalNodeList[sides[i][0] - 1], to = section.GlobalNodeList[sides[i][1] - 1];
                var strake = new StrakeModel();
                strake.StrakeID.Value = id;
                strake.GeometryID.Value = id;
                strake.StartY.Value = from.Y.Value; strake.StartZ.Value = from.Z.Value;
                strake.EndY.Value = to.Y.Value; strake.EndZ.Value = to.Z.Value;
                section.StrakeList.Add(strake);
            }
            section.StiffenersList = new List<StiffenerProperty>();
            section.EppList = new List<EPPModel>();
            return section;
        }

        private static Node Node(int id, double y, double z)
        {
            var node = new Node();
            node.NodeID.Value = id;
            node.X.Value = 0; node.Y.Value = y; node.Z.Value = z;
            return node;
        }

        private static Edge Edge(int id, int start, int end)
        {
            var edge = new Edge();
            edge.EdgeID.Value = id;
            edge.StartNodeID.Value = start;
            edge.EndNodeID.Value = end;
            edge.ConnectionType.Value = ConnectionType.Line;
            return edge;
        }

        private static EPPModel Epp(int id, double y0, double z0, double y1, double z1)
        {
            var epp = new EPPModel();
            epp.EPPId.Value = id;
            epp.RefGeomID.Value = 1;
            epp.EPPLabel.Value = "P" + id;
            epp.StartY.Value = y0; epp.StartZ.Value = z0;
            epp.EndY.Value = y1; epp.EndZ.Value = z1;
            return epp;
        }

        [Fact]
        public void LoadSection_ReadsBackStrakeKnuckleAndEndPointGeometry()
        {
            PlaceCursors();
            var section = LSection();
            var engine = new RuleEngineEyeshot(section);
            ((IRuleEngineSketcher)engine).LoadSection();
            var kernel = (IRuleEngineKernel)engine;

            // The strake turns at the corner of the L.
            var knuckle = kernel.KnucklePointOnStrake(section.StrakeList[0]);
            Assert.Equal(8000, knuckle.Y.Value, 3);
            Assert.Equal(0, knuckle.Z.Value, 3);
            // Each end-point position covers its stretch of plate, and the two legs meet square.
            Assert.Equal(4000, kernel.GetStiffenedPlateLength(1), 3);
            Assert.Equal(3000, kernel.GetStiffenedPlateLength(2), 3);
            Assert.Equal(90, kernel.AngleBetweenEPP(1, 2), 3);

            // The bottom position's hard corner at the knuckle lies 20 plate thicknesses (10 mm)
            // in from it; the stiffener there takes plating over half the position.
            // (Mended: the positions were read by ID, which nothing set, in place of their EPPId.)
            double[] At(double[] point) => point.Select(v => Math.Round(v, 3)).ToArray();
            Assert.Equal(new[] { 0, 3800.0, 0 }, At(kernel.GetHardCornerCoordinate(section.EppList[0], section.EppList[1], 10, new double[] { 0, 4000, 0 })));
            Assert.Equal(new[] { 0, 2000.0, 0 }, At(kernel.GetStifffenerAttachedPlatePoints(section.EppList[0], section.EppList[1], new double[] { 0, 4000, 0 }, 0)));
        }

        [Fact]
        public void ColdFormThickness_ReachesTheRequiredModulusAfterCorrosion()
        {
            PlaceCursors();
            var kernel = (IRuleEngineKernel)new RuleEngineEyeshot(LSection());

            // A corrugation 1000 wide, 600 deep, for 4000 cm3 with 0.2 mm corrosion, from a 12 mm guess.
            // (Mended: the halving between the two half-millimetre steps left out the corrosion.)
            double t = kernel.CalculateColdFormThicknessFromSM(1000, 1000, 400, 600, 12, 50, 0.2, 4000);
            Assert.InRange(kernel.CalculateColdFormSM(1000, 1000, 400, 600, t, 50, 0.2), 3999.9, 4000.1);
        }

        [Fact]
        public void ColdFormThickness_TakesTheStepThatAlreadyReachesTheRequiredModulus()
        {
            PlaceCursors();
            var kernel = (IRuleEngineKernel)new RuleEngineEyeshot(LSection());

            // 11.5 mm gives 4166.55 cm3, within the search's 0.1 of the 4166.5 asked for.
            // (Mended: with no halving left to do the search gave back 0 mm.)
            Assert.Equal(11.5, kernel.CalculateColdFormThicknessFromSM(1000, 1000, 400, 600, 12, 50, 0, 4166.5));
        }

        [Fact]
        public void ShearFlowSpaceIdentification_FindsBothCellsOfATwoCellSection()
        {
            PlaceCursors();
            var section = TwoCells();
            var engine = new RuleEngineEyeshot(section);
            ((IRuleEngineSketcher)engine).LoadSection();

            ((IRuleEngineKernel)engine).ShearFlowSpaceIdentification();

            var spaces = section.LongShearFlowModel.ShearSpaceList;
            // Each cell is found, bounded by its four strakes, the middle wall (strake 7) by both;
            // the outer boundary the walk also closes is dropped (the middle wall runs through it).
            Assert.Equal(2, spaces.Count);
            Assert.Contains(spaces, s => s.AssocaiatedStrakeList.OrderBy(i => i).SequenceEqual(new[] { 1, 5, 6, 7 }));
            Assert.Contains(spaces, s => s.AssocaiatedStrakeList.OrderBy(i => i).SequenceEqual(new[] { 2, 3, 4, 7 }));
        }

        [Fact]
        public void SpaceCreation_PlacesEachStiffenerInTheCompartmentItsWebRunsInto()
        {
            PlaceCursors();
            var section = TwoCells();
            // On the middle wall (strake 7, drawn upwards) the web points to starboard, into the
            // right cell; on the bottom of the left cell (strake 1) it points down, out of the box.
            section.StiffenersList = new List<StiffenerProperty> { Stiffener(13, 7, 5000, 2000), Stiffener(11, 1, 2500, 0) };
            section.StiffenerIDListForStrakeID = new Dictionary<int, List<int>> { { 7, new List<int> { 13 } }, { 1, new List<int> { 11 } } };
            section.CompartmentList = new List<CompartmentModel> { Compartment(2), Compartment(3) };
            var engine = new RuleEngineEyeshot(section);
            ((IRuleEngineSketcher)engine).LoadSection();
            var geometry = SectionGeometry.CurrentLayout;
            geometry.AllocateSectionTopologyLayers(section);

            Assert.True(geometry.CreateSpace(out List<int> spaces, section));

            // Spaces 2 and 3 are the left and right cells (1 is the outline round both).
            Assert.Equal(new[] { 1, 2, 3 }, spaces);
            Assert.Contains(13, section.StiffenerListForSpaceID[3]);
            Assert.DoesNotContain(13, section.StiffenerListForSpaceID[2]);
            Assert.DoesNotContain(section.StiffenerListForSpaceID.Values, list => list.Contains(11));
        }

        [Fact]
        public void CrossSectionSketcher_AddsMovesAndDeletesAStiffenerAndAStrake()
        {
            PlaceCursors();
            var section = LSection();
            var engine = new RuleEngineEyeshot(section);
            ((IRuleEngineSketcher)engine).LoadSection();
            var sketch = SectionGeometry.CurrentLayout;
            var plate = sketch.m_geomList[1];

            // A stiffener of a new group on the bottom, then the same stiffener moved along it.
            sketch.AddStiffeners(1, 5, OrientationType.Forward, EnumFlangeDirection.StartPoint, EnumWebDirection.Perpendicular,
                new List<double[]> { new[] { 0, 2000.0, 0 } }, new List<int> { 21 }, section);
            LongStiffener added = Assert.Single(plate.LongStiffList[5]);
            Assert.Equal(2000, added.RootPoint.Y, 6);
            Assert.Contains(added, sketch.m_viewPort.Entities);
            sketch.AddStiffeners(1, 5, OrientationType.Forward, EnumFlangeDirection.StartPoint, EnumWebDirection.Perpendicular,
                new List<double[]> { new[] { 0, 3000.0, 0 } }, new List<int> { 21 }, section);
            Assert.Same(added, Assert.Single(plate.LongStiffList[5]));
            Assert.Equal(3000, added.RootPoint.Y, 6);
            sketch.RemoveStiffenerGroup(1, 5);
            Assert.False(plate.LongStiffList.ContainsKey(5));
            Assert.DoesNotContain(added, sketch.m_viewPort.Entities);

            // A strake over part of the bottom, redrawn over another part, then taken off.
            plate.GetStrakePortion(new devDept.Geometry.Point3D(0, 0, 0), new devDept.Geometry.Point3D(0, 2000, 0), out devDept.Geometry.ICurve first);
            sketch.AddLongStrake(1, 9, first, EnumInputMethod.Girth, StrakeTypes.Bottom);
            LongStrake strake = Assert.Single(sketch.LongStrakeList[1], p => p.StrakeId == 9);
            Assert.Equal(2000, strake.EndPoint.Y, 6);
            plate.GetStrakePortion(new devDept.Geometry.Point3D(0, 1000, 0), new devDept.Geometry.Point3D(0, 4000, 0), out devDept.Geometry.ICurve second);
            sketch.AddLongStrake(1, 9, second, EnumInputMethod.Girth, StrakeTypes.Bottom);
            strake = Assert.Single(sketch.LongStrakeList[1], p => p.StrakeId == 9);
            Assert.Equal(1000, strake.StartPoint.Y, 6);
            Assert.Equal(4000, strake.EndPoint.Y, 6);
            sketch.RemoveExistingStrakeByStrakeId(1, 9);
            Assert.DoesNotContain(sketch.LongStrakeList[1], p => p.StrakeId == 9);
            Assert.DoesNotContain(strake, sketch.m_viewPort.Entities);
        }

        [Fact]
        public void ConnectGeometries_ChainsTheTwoHalvesOfTheBottomEndToEnd()
        {
            PlaceCursors();
            ((IRuleEngineSketcher)new RuleEngineEyeshot(TwoCells())).LoadSection();
            var sketch = SectionGeometry.CurrentLayout;

            // Picked right half first, the bottom halves still chain at the foot of the wall.
            Assert.True(sketch.GetConnectedGeometries(new List<ModelGeometry> { sketch.m_geomList[2], sketch.m_geomList[1] }, out var order, out var reversed));
            Assert.Equal(new[] { 1, 2 }, order.Select(g => g.GeometryID));
            Assert.Empty(reversed);
        }

        [Fact]
        public void Regions_TheDeckRegionOfABulkheadSectionRunsAlongTheBulkhead()
        {
            PlaceCursors();
            // A bulkhead section: the middle wall is a bulkhead standing on the bottom shell.
            var section = TwoCells();
            section.StrakeList[0].MemberType.Value = StrakeTypes.Bottom;
            section.StrakeList[6].MemberType.Value = StrakeTypes.Bulkhead;
            section.CurrentSectionRegionList = new List<EnumCompartmentRegion> { EnumCompartmentRegion.BHD };
            ((IRuleEngineSketcher)new RuleEngineEyeshot(section)).LoadSection();

            SectionGeometry.CurrentLayout.DrawRegions();

            Assert.Equal(new[] { FrameType.AlongBulkHead }, SectionGeometry.CurrentLayout.m_stiffenerSpanRegion.Keys.ToArray());
        }

        [Fact]
        public void CorrosionSplit_CutsTheStrakesAtTheDraughtsAndTheThirdOfTheDepth()
        {
            PlaceCursors();
            // The two cells as a tank section 4 m deep: bottom shell, side shell, deck and a
            // longitudinal bulkhead in the middle; scantling draught 3 m, ballast draught 1.5 m.
            var section = TwoCells();
            section.StrakeList[0].MemberType.Value = StrakeTypes.Bottom;
            section.StrakeList[1].MemberType.Value = StrakeTypes.Bottom;
            section.StrakeList[2].MemberType.Value = StrakeTypes.SideShell;
            section.StrakeList[3].MemberType.Value = StrakeTypes.Deck;
            section.StrakeList[4].MemberType.Value = StrakeTypes.Deck;
            section.StrakeList[6].MemberType.Value = StrakeTypes.LongitudinalBulkhead;
            var particulars = CommonSetup.Container().Resolve<Root>("Root").PrincipleParticularsModel;
            particulars.ScantlingDraught.Value = 3;
            particulars.BallastDraught.Value = 1.5;
            particulars.MouldedDepth.Value = 4;
            var engine = new RuleEngineEyeshot(section);
            ((IRuleEngineSketcher)engine).LoadSection();

            SectionGeometry.CurrentLayout.SplitStrakesIntoSubStrakeForCorrosion();

            // The bulkhead is cut at both draughts and at a third of the depth down from the
            // deck (4000 - 4000 / 3); the side shell at that third only; the bottom stays whole,
            // within 3 m of the bottom.
            Func<int, double[]> cuts = id => section.StrakeList[id - 1].SubStrake
                .SelectMany(p => new[] { p.StartZ.Value, p.EndZ.Value }).Select(z => Math.Round(z, 1)).Distinct().OrderBy(z => z).ToArray();
            Assert.Equal(new[] { 0, 1500, 2666.7, 3000, 4000 }, cuts(7));
            Assert.Equal(new[] { 0, 2666.7, 4000 }, cuts(3));
            Assert.Empty(section.StrakeList[0].SubStrake);
            Assert.Equal(StrakeRegions.Within3MRegion, section.StrakeList[0].StrakeRegion.Value);
            // Each piece has an id of its own, after those of the strakes.
            var ids = section.StrakeList.SelectMany(p => p.SubStrake).Select(p => p.StrakeID.Value).ToList();
            Assert.Equal(ids.Count, ids.Distinct().Count());
            Assert.True(ids.Min() > 7);
        }

        private static StiffenerProperty Stiffener(int id, int geometry, double y, double z)
        {
            var stiffener = new StiffenerProperty();
            stiffener.ID = new Csrs.Common.Base.DataAttribute<int>(id);
            stiffener.StiffenerID.Value = id;
            stiffener.GeometryID.Value = geometry;
            stiffener.StiffGroupID.Value = 1;
            stiffener.StiffenerY.Value = y; stiffener.StiffenerZ.Value = z;
            return stiffener;
        }

        private static CompartmentModel Compartment(int id)
        {
            var compartment = new CompartmentModel();
            compartment.CompartmentId.Value = id;
            return compartment;
        }
    }
}
