using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using SectionModel = Csrs.DataModel.Entities.SectionModel;
using StrakeModel = Csrs.DataModel.Entities.StrakeModel;
using Csrs.Modeler;
using Csrs.Modeler.Sketcher;
using Csrs.StiffenerLibrary;
using Csrs.Modeler.ResourcesModule;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Transverse;
using Csrs.Modeler.TxExtensions;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Xunit;

namespace Csrs.Tests.Modeler
{
    /// <summary>
    /// Resource drawings (M4): the stiffener profile and bracket drawings built for the resource
    /// library view.
    /// </summary>
    [Collection("Common")]
    public class ModelerTests
    {
        private static Brackets NewBracket(double bendRadius)
        {
            return new Brackets
            {
                Rootpoint = new Point3D(0, 0, 0),
                Offset3 = 400,
                Offset4 = 300,
                Flange1 = 100,
                Flange2 = 80,
                BendRadius = bendRadius,
                DimensionFont = 10
            };
        }

        [Fact]
        public void BracketTypeA_BendsTheTopEdgeThroughBothFlangeEnds()
        {
            Brackets bracket = NewBracket(250);

            bracket.BracketTypeA();

            Arc arc = Assert.IsType<Arc>(Assert.Single(bracket.EntityList));
            var flange2End = new Point3D(0, 400, 80);
            var flange1End = new Point3D(0, 100, 300);
            Assert.True(arc.StartPoint.DistanceTo(flange2End) < 1e-6);
            Assert.True(arc.EndPoint.DistanceTo(flange1End) < 1e-6);
            // The centre found from the chord must lie one bend radius from both ends.
            Assert.Equal(250, arc.Center.DistanceTo(flange2End), 6);
            Assert.Equal(250, arc.Center.DistanceTo(flange1End), 6);
            RadialDim radius = Assert.IsType<RadialDim>(Assert.Single(bracket.Dimension));
            Assert.Equal(250, radius.Radius, 6);

            // Without a bend radius the edge stays straight and gets no radius dimension.
            Brackets straight = NewBracket(0);
            straight.BracketTypeA();
            Line edge = Assert.IsType<Line>(Assert.Single(straight.EntityList));
            Assert.Equal(flange2End, edge.StartPoint);
            Assert.Equal(flange1End, edge.EndPoint);
            Assert.Empty(straight.Dimension);
        }

        [Fact]
        public void DrawCommon_DimensionsTheOffsetsButDrawsTheEdgesLonger()
        {
            Brackets bracket = NewBracket(0);

            bracket.DrawCommon();

            // Offset3 along Y and Offset4 along Z: each edge overshoots by 5%, its dimension
            // measures the offset itself.
            Assert.Contains(bracket.EntityList.OfType<Line>(), l => l.EndPoint.Equals(new Point3D(0, 420, 0)));
            Assert.Contains(bracket.EntityList.OfType<Line>(), l => l.EndPoint.Equals(new Point3D(0, 0, 315)));
            var distances = bracket.Dimension.OfType<LinearDim>().Select(d => d.Distance).ToList();
            Assert.Equal(new[] { 400.0, 100.0, 300.0, 80.0 }, distances);
        }

        [Fact]
        public void BracketTypesCAndD_RoundAVerticalLowerEdgeAndLeaveOutAFilletThatMisses()
        {
            // Type C with a vertical lower edge (Offset2 = Flange1): the corner with the top edge
            // is rounded, the centre one radius off both edges.
            Brackets c = NewBracket(50);
            c.Offset2 = 100;
            c.Offset5 = 350;
            c.BracketTypeC();
            Arc fillet = Assert.Single(c.EntityList.OfType<Arc>());
            Assert.Equal(150, fillet.Center.Y, 6);
            var top = new Line(new Point3D(0, 0, 350), new Point3D(0, 400, 80));
            Assert.Equal(50, top.DistanceTo(fillet.Center), 6);

            // Type D whose Radius2 circle misses its edges: the Radius1 fillet alone is drawn.
            Brackets d = NewBracket(0);
            d.Offset1 = 120;
            d.Offset2 = 400;
            d.Offset5 = 300;
            d.Offset6 = 250;
            d.Radius1 = 20;
            d.Radius2 = 10;
            d.BracketTypeD();
            Assert.Equal(20, Assert.Single(d.EntityList.OfType<Arc>()).Radius, 6);
        }

        [Fact]
        public void EndConnection_DrawsTheLedgeAtLeftHeightZeroAndTiesTheRecessToTheWall()
        {
            // Left profile with L2, RF and LF but no LH: the ledge runs on the base from the left face.
            var left = new EndConnections.EndConnection
            {
                Rootpoint = new Point3D(0, 0, 0), DW = 400, RightHeight = 300, L1 = 400, L2 = 100,
                HB = 50, RF = 20, LF = 30, HS = 40, DimensionFont = 10
            };
            var lines = left.DrawECleftWithL1().OfType<Line>();
            Assert.Contains(lines, l => l.StartPoint.Equals(new Point3D(0, -200, 0)) && l.EndPoint.Equals(new Point3D(0, -180, 0)));

            // Right profile with a recess, away from the origin: the tie line ends on the wall at HS - RA.
            var root = new Point3D(0, 1000, 500);
            var right = new EndConnections.EndConnection
            {
                Rootpoint = root, DW = 400, RightHeight = 300, HS = 200, RA = 10, D1 = 30, DimensionFont = 10
            };
            var wall = new Point3D(0, 1200, 690);
            Assert.Contains(right.DrawECRight().OfType<Line>(), l => l.EndPoint.Equals(wall) && l.StartPoint.DistanceTo(wall) < 30);
        }

        [Fact]
        public void StiffenerProfileDrawing_DimensionsTheFlatBarTheLibraryRenders()
        {
            // The profile the resource view draws comes from the stiffener library: a 200 x 10 flat bar.
            IInternalApplicationInterface calc = new StiffenerCalculator();
            calc.ClearInputs();
            calc.SetProfileInput(Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType.FLAT, 10, 200, 0, 0, 0, 0, 0, 90);
            calc.SetPlateInput(0, 0);
            calc.CalculateStiffenerProperties();
            var profile = (CompositeCurve)calc.GetStiffenerProfileForRendering();

            // The resource view on the shared resource canvas (its WPF host is not made under Mono).
            ModelerSectionTests.PlaceCursors();
            var viewport = (ResourceViewport)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(ResourceViewport));
            var canvas = ResourceRenderer.GetResourceRenderer().ResourceCanvas;
            typeof(ResourceViewport).GetProperty("ResourceCanvas", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                .SetValue(viewport, canvas);
            IResourceModeler modeler = viewport;
            modeler.SetProfileShape(profile, Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType.FLAT, 100, 5, true,
                new double[] { 0, 0, 0 }, 90, ((IExternalApplicationInterface)calc).DimensionPoints());

            // The web thickness across the bar, then the web depth along it, on the dimension layer.
            int dimensionLayer = canvas.Layers.IndexOf("DimensionLayer");
            Assert.Equal(new[] { 10.0, 200.0 }, canvas.Entities.Where(e => e.LayerIndex == dimensionLayer).OfType<LinearDim>()
                .Select(d => System.Math.Round(d.Distance, 6)));
            // The bar and its plate line on the shape layer, the centre of gravity's axes on the CG layer.
            int shapeLayer = canvas.Layers.IndexOf("ShapeLayer");
            Assert.Contains(canvas.Entities, e => e == profile && e.LayerIndex == shapeLayer);
            Assert.Contains(canvas.Entities, e => e is Line && e.LayerIndex == shapeLayer);
            Assert.Contains(canvas.Entities, e => e.LayerIndex == canvas.Layers.IndexOf("CGLayer"));

            // A new drawing starts from a cleared canvas.
            modeler.ClearEntities();
            Assert.Empty(canvas.Entities);
        }

        [Fact]
        public void TransverseSegment_PortionKeepsTheSeamTypeAndAMovedStartCarriesItsNode()
        {
            var seam = new TxSeamLine(new Point3D(0, 0, 0), new Point3D(0, 1000, 0));

            // A portion by lengths along the seam is a seam line again, between those lengths.
            Assert.True(seam.GetSegmentPortion(200, 700, out ITxSegment portion));
            var part = Assert.IsType<TxSeamLine>(portion);
            Assert.Equal(200, part.StartPoint.Y, 6);
            Assert.Equal(700, part.EndPoint.Y, 6);
            Assert.False(seam.GetSegmentPortion(700, 200, out portion));
            Assert.Null(portion);

            // Moving the start moves the curve and the node the segment keeps for it.
            Assert.True(seam.UpdateStartPoint(new double[] { 0, 100, 50 }));
            Assert.Equal(100, seam.StartPoint.Y, 6);
            Assert.Equal(50, seam.StartPoint.Z, 6);
            Assert.Equal(100, seam.StartPt.Y, 6);
            Assert.Equal(50, seam.StartPt.Z, 6);
            Assert.Equal(1000, seam.EndPoint.Y, 6);
        }
        /// <summary>
        /// The cross-section viewport as its view sets it up, without the WPF layout (Mono has
        /// none): its Eyeshot view, pick manager and section list, and the layers it makes on load.
        /// </summary>
        internal static TwoDimModelerViewport Viewport()
        {
            ModelerSectionTests.PlaceCursors();
            ModelerSectionTests.RegisterServices();
            var viewport = (TwoDimModelerViewport)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(TwoDimModelerViewport));
            var view = (Modeler2DView)new ModelerViewFactory().Create2DView(EViews.TwoDimensionalModelerView);
            view.Entities.Clear();
            view.Layers.Clear();
            SetField(viewport, "m_modeler2dView", view);
            SetField(viewport, "m_pickAnalyser", new PickManager(view));
            SetField(viewport, "m_sectionList", new Dictionary<int, SectionGeometry>());
            SetField(viewport, "winForm_trackbar", new System.Windows.Forms.Integration.WindowsFormsHost());
            typeof(TwoDimModelerViewport).GetMethod("InitLayers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(viewport, null);
            return viewport;
        }

        [Fact]
        public void CrossSectionViewport_SketchesAnLPlateAndLaysAndTakesOffStrakes()
        {
            var viewport = Viewport();
            var sketcher = (ISketcher)viewport;
            var strakeModel = new StrakeModel();
            strakeModel.StrakeID.Value = 4;
            strakeModel.MemberType.Value = StrakeTypes.Bottom;
            var upper = new StrakeModel();
            upper.StrakeID.Value = 5;
            upper.MemberType.Value = StrakeTypes.SideShell;
            var section = new SectionModel();
            section.SectionID.Value = 7;
            section.StrakeList = new List<StrakeModel> { strakeModel, upper };
            section.GeometryList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.GeometryModel>();
            sketcher.SelectedSection = section;

            // An L: bottom out to Y 8000, side up to Z 6000, drawn node by node as one geometry.
            sketcher.InitSketcher(20000, 10000);
            sketcher.CreateSection(7);
            sketcher.CreateNode(1, new double[] { 0, 0, 0 });
            sketcher.CreateNode(2, new double[] { 0, 8000, 0 });
            sketcher.CreateNode(3, new double[] { 0, 8000, 6000 });
            sketcher.AddGeometry(1, null, false);
            sketcher.CreateLineByNode(1, 2, 11);
            sketcher.CreateLineByNode(2, 3, 12);
            var sketch = SectionGeometry.CurrentLayout;
            ModelGeometry plate = sketch.m_geomList[1];
            Assert.Equal(2, plate.CurveList.Count);
            Assert.Equal(14000, ((IKernel)viewport).GetGeometryLength(1), 3);

            // A strake laid from the corner up the side takes the member type the section gives it.
            var start = new double[] { 0, 8000, 0 };
            sketcher.CreateStrake(1, 4, start, new double[] { 0, 8000, 2500 }, EnumInputMethod.Girth);
            LongStrake strake = Assert.Single(sketch.LongStrakeList[1]);
            Assert.Equal(StrakeTypes.Bottom, strake.StrakeType);
            Assert.Equal(8000, strake.StartPoint.Y, 6);
            Assert.Equal(2500, strake.EndPoint.Z, 6);
            Assert.Contains(strake, sketch.m_viewPort.Entities);

            // A second strake above it; taking the first off moves the second down to the corner.
            sketcher.CreateStrake(1, 5, new double[] { 0, 8000, 2500 }, new double[] { 0, 8000, 6000 }, EnumInputMethod.Girth);
            sketcher.RemoveStrake(1, 4, false);
            LongStrake rest = Assert.Single(sketch.LongStrakeList[1]);
            Assert.Equal(5, rest.StrakeId);
            Assert.Equal(0, rest.StartPoint.Z, 6);
            Assert.DoesNotContain(strake, sketch.m_viewPort.Entities);
        }
        [Fact]
        public void CrossSectionViewport_MovesAPlacedStiffenerAlongItsPlate()
        {
            var viewport = Viewport();
            var sketcher = (ISketcher)viewport;
            var section = ModelerSectionTests.LSection();
            Assert.True(sketcher.LoadSection(section));
            var plate = SectionGeometry.CurrentLayout.m_geomList[1];

            // A group of one stiffener on the bottom at Y 2000, then moved along the bottom to Y 3000
            // (the sketcher's move, which the section geometry test does not take).
            sketcher.CreateStiffener(1, 5, OrientationType.Forward, EnumFlangeDirection.StartPoint, EnumWebDirection.Perpendicular,
                new List<double[]> { new[] { 0, 2000.0, 0 } }, new List<int> { 1 }, section);
            LongStiffener placed = Assert.Single(plate.LongStiffList[5]);
            Assert.Equal(2000, placed.RootPoint.Y, 6);
            sketcher.UpdateStiffenerLocation(1, 5, OrientationType.Forward, EnumFlangeDirection.StartPoint, EnumWebDirection.Perpendicular,
                new List<double[]> { new[] { 0, 3000.0, 0 } }, new List<int> { 1 });
            Assert.Same(placed, Assert.Single(plate.LongStiffList[5]));
            Assert.Equal(3000, placed.RootPoint.Y, 6);
        }

        [Fact]
        public void CrossSectionViewport_HighlightsAPlottedOrdinaryStiffenerElementByItsStiffener()
        {
            var viewport = Viewport();
            var sketcher = (ISketcher)viewport;
            var section = ModelerSectionTests.LSection();
            Assert.True(sketcher.LoadSection(section));
            sketcher.CreateStiffener(1, 5, OrientationType.Forward, EnumFlangeDirection.StartPoint, EnumWebDirection.Perpendicular,
                new List<double[]> { new[] { 0, 2000.0, 0 } }, new List<int> { 1 }, section);
            var graphics = (ILongAssessmentGraphics)viewport;
            graphics.InitUltimateGraphics();
            graphics.SetSelectedSection(7);

            // The element of stiffener 1 runs along the bottom from Y 2000 to 4000.
            var element = new Csrs.DataModel.Entities.OrdStiffElementModel();
            element.StiffId.Value = "1";
            element.Y.Value = 2000; element.Z.Value = 0;
            element.ElementInfo = new Dictionary<string, List<double>> { { "1-1", new List<double> { 4000, 0 } } };
            graphics.PlotOrdStiffElements(new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.OrdStiffElementModel> { element });

            // Mended: the element's "0:1" tag was written over, so no element could be highlighted.
            graphics.HighLightSelectedUltimateElement(0, new List<string> { "1" });
            var view = SectionGeometry.CurrentLayout.m_viewPort;
            Assert.True(Assert.Single(view.Entities, e => e.LayerIndex == view.Layers.IndexOf("UltimateResulatLayer1")).Selected);
        }

        [Fact]
        public void CrossSectionViewport_RoundsTheCornerOfAPlateWithAFillet()
        {
            var viewport = Viewport();
            Assert.True(((ISketcher)viewport).LoadSection(ModelerSectionTests.LSection()));
            var plate = SectionGeometry.CurrentLayout.m_geomList[1];

            // A 500 fillet at the corner of the L: bottom and side are trimmed to it and the change
            // ends. (Mended: the change was always taken as refused, and the plate stayed changing.)
            Assert.Equal(0, plate.FilletWith(500, 1, 2, out Arc arc, out Point3D corner, out ICurve bottom, out ICurve side));
            Assert.Equal(500, arc.Radius, 6);
            Assert.Equal(3, plate.CurveList.Count);
            Assert.False(plate.Modifying);
        }

        [Fact]
        public void CrossSectionViewport_PlotsTheShearFlowOfAnEndPointPositionOnItsPlate()
        {
            var viewport = Viewport();
            var sketcher = (ISketcher)viewport;
            var section = ModelerSectionTests.LSection();
            Assert.True(sketcher.LoadSection(section));

            // Along end-point position 1 (the bottom from Y 0 to 4 m) the flow grows from 0.2 to 0.4.
            var flow = new Csrs.DataModel.Entities.ShearInformation();
            flow.EPPID.Value = 1;
            flow.StartY.Value = 0; flow.StartZ.Value = 0;
            flow.EndY.Value = 4; flow.EndZ.Value = 0;
            flow.StartShear.Value = 0.2; flow.EndShear.Value = 0.4;
            var results = new Csrs.DataModel.Entities.HullGirderResultsModel();
            results.ShearForceBendingMomentResult[ShearDistributionType.PositiveShear] =
                new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.ShearInformation> { flow };
            sketcher.DrawShearGraphics(results, 100, true);

            // One shape on the shear layer, keyed by the position: the plate from 0 to 4000 and the
            // flow drawn square to it, 50 times the flow (10 at the start, 20 at the end).
            var view = SectionGeometry.CurrentLayout.m_viewPort;
            int shearLayer = view.Layers.IndexOf("Shear");
            var shape = Assert.Single(view.Entities, e => e.LayerIndex == shearLayer);
            var corners = Assert.IsType<KeyValuePair<int, List<Point3D>>>(shape.EntityData);
            Assert.Equal(1, corners.Key);
            Assert.Equal(new[] { 0, 4000.0, 4000, 0 }, corners.Value.Select(p => System.Math.Round(p.Y, 6)));
            Assert.Equal(new[] { 0, 0, 20.0, 10 }, corners.Value.Select(p => System.Math.Round(System.Math.Abs(p.Z), 6)));
        }

        [Fact]
        public void CrossSectionViewport_LabelsEveryEndPointPositionForTheReport()
        {
            var viewport = Viewport();
            var sketcher = (ISketcher)viewport;
            var section = ModelerSectionTests.LSection();
            Assert.True(sketcher.LoadSection(section));
            viewport.m_RView = new Csrs.Modeler.Report.ReportView(SectionGeometry.CurrentLayout.m_viewPort);

            // Mended: the last position (here the side's, 2) got no label.
            sketcher.DispalyReportLabel(section, DisplayModeType.EppMode, null, null);
            Assert.Equal(new[] { "1", "2" }, SectionGeometry.CurrentLayout.m_viewPort.Entities.OfType<Text>().Select(t => t.TextString));
        }

        [Fact]
        public void CrossSectionViewport_SplitsAShearFlowThatChangesSignWhereItIsZero_AlsoAtAPerforation()
        {
            var viewport = Viewport();
            var sketcher = (ISketcher)viewport;
            Assert.True(sketcher.LoadSection(ModelerSectionTests.LSection()));

            // Along end-point position 1 (Y 0 to 4 m), which has a perforation, the flow turns from -0.2
            // to 0.4: it is zero a third of the way along, and starts 10 off the plate.
            var flow = new Csrs.DataModel.Entities.ShearInformation();
            flow.EPPID.Value = 1;
            flow.StartY.Value = 0; flow.StartZ.Value = 0;
            flow.EndY.Value = 4; flow.EndZ.Value = 0;
            flow.StartShear.Value = -0.2; flow.EndShear.Value = 0.4;
            flow.PerforationDetail = new Csrs.DataModel.Entities.ShearPerforation { PerforationDepth = 0.1 };
            var results = new Csrs.DataModel.Entities.HullGirderResultsModel();
            results.ShearForceBendingMomentResult[ShearDistributionType.PositiveShear] =
                new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.ShearInformation> { flow };
            sketcher.DrawShearGraphics(results, 100, true);

            // Mended: the split took the edge to the perforation for the closing edge, so the two
            // triangles met at the plate's end and the start offset was left out.
            var view = SectionGeometry.CurrentLayout.m_viewPort;
            var shape = (PlanarSurface)Assert.Single(view.Entities, e => e.LayerIndex == view.Layers.IndexOf("Shear"));
            var outline = ((CompositeCurve)shape.ContourList[0]).CurveList.Select(c => c.StartPoint).ToList();
            Assert.Contains(outline, p => System.Math.Abs(p.Y - 4000.0 / 3) < 1e-6);
            Assert.Contains(outline, p => p.Y == 0 && System.Math.Abs(System.Math.Abs(p.Z) - 10) < 1e-6);
        }

        [Fact]
        public void CrossSectionViewport_TheShearSliderGrowsTheChosenShapeAndBringsItBack()
        {
            var viewport = Viewport();
            var type = typeof(TwoDimModelerViewport);
            var fields = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.Static;
            var slider = new System.Windows.Forms.TrackBar();
            type.GetField("trackbar_ZoomAllEpp", fields).SetValue(viewport, slider);
            var shape = new Line(new Point3D(0, 1000, 0), new Point3D(0, 3000, 400));
            shape.Regen(0.01);
            double length = shape.Length();
            type.GetField("selectedEntity", fields).SetValue(null, shape);
            try
            {
                void Scroll(int value)
                {
                    slider.Value = value;
                    type.GetMethod("SliderValueChanged", fields).Invoke(viewport, new object[] { slider, System.EventArgs.Empty });
                }
                // Mended: the step between two values was the scale factor, so one step up left the
                // shape as it was and a step back mirrored it (the way back to 0 collapsed it).
                Scroll(2);
                Assert.True(shape.Length() > length);
                Scroll(0);
                Assert.Equal(length, shape.Length(), 6);
                Assert.True(shape.EndPoint.Y > shape.StartPoint.Y);
            }
            finally
            {
                type.GetField("selectedEntity", fields).SetValue(null, null);
            }
        }

        [Fact]
        public void CrossSectionViewport_ADimensionCommandBeforeTheViewLoadsTakesItsTool()
        {
            var viewport = Viewport();
            var type = typeof(TwoDimModelerViewport);
            var fields = System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance;
            type.GetField("m_Dimesion", fields).SetValue(viewport, new Dictionary<DimensionType, MxBaseDimension>());

            // Mended: the tool was looked up before the tools were registered, and the lookup threw.
            var args = new Csrs.Common.EventAggregator.DimensionActionEventArgs { DimentionMode = DimensionType.Verical };
            type.GetMethod("DimensionActionEventHandler", fields).Invoke(viewport, new object[] { args });
            Assert.IsType<MxVerticalDimension>(type.GetField("m_CurrentDimOperation", fields).GetValue(viewport));
        }

        [Fact]
        public void TransverseOffsetLine_TakesTheDistanceAndSideOfTheSecondClickFromThePickedLine()
        {
            ModelerSectionTests.PlaceCursors();
            ModelerSectionTests.RegisterServices();
            var view = new Csrs.Modeler.Views.TxModeler2DView();
            var upright = new TxLine(new Point3D(0, 0, 0), new Point3D(0, 0, 1000));
            view.Entities.Add(upright);
            var controller = new RecordingController();
            Unity.UnityContainerExtensions.RegisterInstance<ITxController>(Csrs.Tests.Common.CommonSetup.Container(), "TxController", controller);
            var manager = new Csrs.Modeler.Event.TxPickManager(view);
            System.Drawing.Point Screen(double y, double z)
            {
                var p = view.WorldToScreen(new Point3D(0, y, z));
                return new System.Drawing.Point((int)System.Math.Round(p.X), view.Height - (int)System.Math.Round(p.Y));
            }
            void Click(System.Drawing.Point at) =>
                manager.sketcher_MouseClick(new Csrs.Modeler.Event.MouseClickEventArgs(System.Windows.Forms.MouseButtons.Left, 1, at.X, at.Y, 0));

            // The line is picked, then a click 200 to its negative side (Y) gives the offset.
            manager.SetCommand("OffsetLine");
            Click(Screen(0, 500));
            Assert.Empty(controller.Commands);
            Click(Screen(-200, 500));

            // The controller, which makes the offset line, gets the line, the distance and the side.
            var offset = Assert.IsType<Csrs.Modeler.Event.Operations.OffsetLineOperationEventArgs>(Assert.Single(controller.Commands));
            Assert.Same(upright, offset.OriginalLine);
            Assert.Equal(200, offset.Offset, 0);
            Assert.True(offset.Direction);
        }

        [Fact]
        public void TransverseStiffenerLine_BetweenTwoWiresCarriesTheWiresItStartsAndEndsOn()
        {
            ModelerSectionTests.PlaceCursors();
            var view = new Csrs.Modeler.Views.TxModeler2DView();
            var aft = new TxWire(new Line(new Point3D(0, 0, 0), new Point3D(0, 0, 1000)));
            var fore = new TxWire(new Line(new Point3D(0, 1000, 0), new Point3D(0, 1000, 1000)));
            view.Entities.Add(aft);
            view.Entities.Add(fore);
            var operation = new Csrs.Modeler.Event.Operations.StiffenerCreationOperation(view);
            Csrs.Modeler.Event.Operations.StiffenerCreationEventArgs line = null;
            operation.OperationCompleted += e => line = (Csrs.Modeler.Event.Operations.StiffenerCreationEventArgs)e;
            void Click(double y, double z)
            {
                var p = view.WorldToScreen(new Point3D(0, y, z));
                operation.OnMouseClick(new Csrs.Modeler.Event.MouseClickEventArgs(System.Windows.Forms.MouseButtons.Left, 1, (int)System.Math.Round(p.X), view.Height - (int)System.Math.Round(p.Y), 0));
            }

            Click(0, 500);
            Click(1000, 500);

            Assert.NotNull(line);
            Assert.Same(aft, line.StartEntity);
            Assert.Same(fore, line.EndEntity);
            Assert.NotEqual(line.StartSegmentId, line.EndSegmentId);
        }

        /// <summary>Records the commands the selection manager hands to the transverse controller.</summary>
        private class RecordingController : ITxController
        {
            public List<Csrs.Modeler.Event.Operations.BaseOperationEventArgs> Commands { get; } = new List<Csrs.Modeler.Event.Operations.BaseOperationEventArgs>();
            public int SectionID { get; set; }
            public int StructureID { get; set; }
            public int? ParentStructureID { get; set; }
            public bool ExecuteCommand(Csrs.Modeler.Event.Operations.BaseOperationEventArgs commandArgs)
            {
                Commands.Add(commandArgs);
                return true;
            }
        }
        [Fact]
        public void CrossSectionViewport_ColoursEachStrakeByItsValueInTheInputValidationLegend()
        {
            var viewport = Viewport();
            var sketcher = (ISketcher)viewport;
            var section = ModelerSectionTests.TwoCells();
            Assert.True(sketcher.LoadSection(section));
            var sketch = SectionGeometry.CurrentLayout;
            LongStrake Strake(int id) => sketch.LongStrakeList.Values.SelectMany(p => p).Single(p => p.StrakeId == id);

            // Two strakes of 12 mm and one of 15 mm: each thickness gets a colour of its own.
            var values = new Dictionary<EnumInputValidationType, Dictionary<int, object>>
            {
                { EnumInputValidationType.ValueRange, new Dictionary<int, object> { { 1, "12" }, { 2, "12" }, { 3, "15" } } }
            };
            sketcher.InputValidationCall(values, EnumInputValidation.Thickness);

            var legend = Assert.Single(sketch.m_viewPort.Entities.OfType<Csrs.Modeler.Legend.CustomColorLegend>());
            Assert.Equal(legend.LegendInformation["12"], Strake(1).Color);
            Assert.Equal(legend.LegendInformation["12"], Strake(2).Color);
            Assert.Equal(legend.LegendInformation["15"], Strake(3).Color);
            Assert.NotEqual(Strake(1).Color, Strake(3).Color);
            // A strake without a value keeps the plain colour the legend starts from.
            Assert.Equal(System.Drawing.Color.Black.ToArgb(), Strake(4).Color.ToArgb());
        }

        [Fact]
        public void FrameSketcher_PlacesTheFramesOfTheFrameTableOnTheRuler()
        {
            ModelerSectionTests.PlaceCursors();
            ModelerSectionTests.RegisterServices();
            Csrs.DataModel.Entities.FrameSpacing Row(int from, int to, double spacing)
            {
                var row = new Csrs.DataModel.Entities.FrameSpacing();
                row.StartFrame.Value = from;
                row.EndFrame.Value = to;
                row.Spacing.Value = spacing;
                return row;
            }
            // Frames 0 to 20 at 800 mm, then 20 to 40 at 700 mm.
            var table = new Csrs.DataModel.Entities.FrameTableModel();
            table.FSCollection = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.FrameSpacing> { Row(0, 20, 800), Row(20, 40, 700) };
            Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Csrs.DataModel.Entities.Root>("Root").FrameTableModel = table;

            var viewport = FrameViewport(out LongFrame2DView view, out devDept.Eyeshot.Layer ruler);
            ((Csrs.Modeler.IFrameSketcher)viewport).CreateRuler(table.FSCollection);

            // One tick a frame, frame 0 at 60 m, then 0.8 m a frame up to frame 20 and 0.7 m a frame beyond.
            var ticks = view.Entities.Where(e => e.LayerIndex == view.Layers.IndexOf(ruler)).Cast<Line>()
                .ToDictionary(t => (int)((TwoDimFrameViewport.EntityData)t.EntityData).FrameNumber, t => t.StartPoint.X);
            Assert.Equal(Enumerable.Range(0, 41), ticks.Keys.OrderBy(f => f));
            Assert.Equal(68, ticks[10], 6);
            Assert.Equal(76, ticks[20], 6);
            Assert.Equal(90, ticks[40], 6);
            // Every tenth frame is numbered under its tick.
            Assert.Equal(new[] { "0", "10", "20", "30", "40" }, view.Labels.OfType<devDept.Eyeshot.Labels.TextOnly>().Select(l => l.Text));
        }

        [Fact]
        public void FrameSketcher_ChangingTheTabTwiceTakesTheHighlightOffOnce()
        {
            var viewport = FrameViewport(out LongFrame2DView view, out devDept.Eyeshot.Layer ruler);
            var highlight = new devDept.Eyeshot.Layer("HighlightLineLayer");
            SetField(viewport, "highlightLineLayer", highlight);
            view.Layers.Add(ruler);
            view.Layers.Add(highlight);
            view.Entities.Add(new Line(10, 0, 10, 5), view.Layers.IndexOf(highlight));

            // Mended: the second change removed the layer already gone (index -1) and threw, and the
            // marker line stayed in the view on no layer.
            ((IFrameSketcher)viewport).UpdatetabSelected("Floor");
            ((IFrameSketcher)viewport).UpdatetabSelected("Hopper");
            Assert.DoesNotContain(highlight, view.Layers);
            Assert.Empty(view.Entities);
        }

        [Fact]
        public void FrameSketcher_NumbersTheAEBetweenTheTwoForwardWorkingLinesOfTheBulkheadRuler()
        {
            var viewport = FrameViewport(out LongFrame2DView view, out devDept.Eyeshot.Layer ruler);
            SetField(viewport, "_proVAPBhdLine", new Line(105, 20, 105, 40));
            SetField(viewport, "_proVFPBhdLine", new Line(300, 20, 300, 40));
            SetField(viewport, "bhdLayerRuler", new devDept.Eyeshot.Layer("BhdLayerRuler"));
            SetField(viewport, "_bhdRulerLabels", new devDept.Eyeshot.Labels.LabelList());
            // No forward working web: frames 21 at X 110 and 20 at X 100, AE on the AP at X 105.
            view.Layers.Add(ruler);
            view.Entities.Add(new Line(110, 0, 110, 5) { EntityData = new TwoDimFrameViewport.EntityData { CommonType = "ProFwordWorkingLine", NumField1 = 21 } }, view.Layers.IndexOf(ruler));
            view.Entities.Add(new Line(100, 0, 100, 5) { EntityData = new TwoDimFrameViewport.EntityData { CommonType = "ProFwordWorkingLine", NumField1 = 20 } }, view.Layers.IndexOf(ruler));

            // Mended: the scan read the entity data of the AE tick just added, which has none, and threw.
            viewport.DisplayBulkheadFrameNumbers();
            Assert.Contains(view.Labels.OfType<devDept.Eyeshot.Labels.TextOnly>(), l => l.Text == "Fr " + string.Format("{0:N3}", 20.5));
        }

        [Fact]
        public void FrameSketcher_DrawsAForwardCorrugationSymbolWithEachLineOnce()
        {
            ModelerSectionTests.RegisterServices();
            Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Csrs.DataModel.Entities.Root>("Root").ProjectModel.ShipType.Value = ShipType.BulkCarrier;
            var viewport = FrameViewport(out LongFrame2DView view, out devDept.Eyeshot.Layer ruler);
            var bulkhead = new Csrs.DataModel.Entities.BulkheadInformation();
            bulkhead.CorrDirection.Value = CorrDirectionTypes.Fore;
            SetField(viewport, "BulkheadInfoCollection", new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.BulkheadInformation> { bulkhead });
            SetField(viewport, "bhdInfoLayer", new devDept.Eyeshot.Layer("BhdInfoLayer"));
            SetField(viewport, "_dictBHlinesProfile", new Dictionary<int, Line> { { 1, new Line(50, 0, 50, 20) } });

            // Mended: the line down to the base was added twice.
            ((IFrameSketcher)viewport).DrawStool(0, "CorrDirection");
            Assert.Equal(4, view.Entities.Count);
            Assert.Equal(view.Entities.Count, view.Entities.Distinct().Count());
        }

        /// <summary>Sets a private field of a viewport, as its view would on load.</summary>
        private static void SetField<T>(T viewport, string field, object value) =>
            typeof(T).GetField(field, System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(viewport, value);

        /// <summary>
        /// The frame viewport as its view sets it up for the frame ruler, without the WPF layout:
        /// its Eyeshot view, the ruler layer and the ruler's labels and font.
        /// </summary>
        internal static TwoDimFrameViewport FrameViewport(out LongFrame2DView view, out devDept.Eyeshot.Layer ruler)
        {
            var viewport = (TwoDimFrameViewport)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(typeof(TwoDimFrameViewport));
            view = new LongFrame2DView();
            ruler = new devDept.Eyeshot.Layer("RulerLayer");
            SetField(viewport, "m_frame2dView", view);
            SetField(viewport, "rulerLayer", ruler);
            SetField(viewport, "_rulerLabels", new devDept.Eyeshot.Labels.LabelList());
            SetField(viewport, "_textonlyFont", new System.Drawing.Font("Tahoma", 8));
            SetField(viewport, "m_frameRows", new Dictionary<int, System.Tuple<int, int>>());
            return viewport;
        }

        /// <summary>
        /// The transverse viewport as its view sets it up, without the WPF layout (Mono has none):
        /// its Eyeshot view with the layers it makes, and its pick manager.
        /// </summary>
        private static Csrs.Modeler.Sketcher.Transverse.TxTwoDimModelerViewPort TransverseViewport()
        {
            ModelerSectionTests.PlaceCursors();
            ModelerSectionTests.RegisterServices();
            var type = typeof(Csrs.Modeler.Sketcher.Transverse.TxTwoDimModelerViewPort);
            var viewport = (Csrs.Modeler.Sketcher.Transverse.TxTwoDimModelerViewPort)System.Runtime.Serialization.FormatterServices.GetUninitializedObject(type);
            var view = new Csrs.Modeler.Views.TxModeler2DView();
            var layers = new List<devDept.Eyeshot.Layer>();
            SetField(viewport, "m_modeler2dView", view);
            SetField(viewport, "m_layers", layers);
            SetField(viewport, "m_pickAnalyser", new Csrs.Modeler.Event.TxPickManager(view));
            type.GetMethod("InitLayers", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(viewport, null);
            view.Layers.AddRange(layers);
            return viewport;
        }

        [Fact]
        public void TransverseSketcher_SpacesStiffenersPastAGapAndProjectsALimitTheSegmentMisses()
        {
            var sketcher = (ITxSketcher)TransverseViewport();

            // A plate from 0 to 1000 and another from 1500 to 3000: the stiffener at 1200 falls in
            // the gap, the ones beyond it keep their 600 spacing.
            var plates = new List<Csrs.Modeler.Interfaces.Transverse.IEntity>
            {
                sketcher.CreateLine(new double[] { 0, 0, 0 }, new double[] { 0, 1000, 0 }),
                sketcher.CreateLine(new double[] { 0, 1500, 0 }, new double[] { 0, 3000, 0 })
            };
            var nodes = sketcher.GetStiffenerCoordinates(plates, new double[] { 0, 0, 0 }, 600, 5, true);
            Assert.Equal(new[] { 0, 600, 1800, 2400.0 }, nodes.Select(n => System.Math.Round(n.Y, 3)));

            // A limit above a segment running towards -Y: the segment's end is projected onto it.
            var limit = sketcher.CreateLine(new double[] { 0, 0, 1000 }, new double[] { 0, 1000, 1000 });
            var segment = sketcher.CreateLine(new double[] { 0, 800, 0 }, new double[] { 0, 200, 0 });
            Assert.True(sketcher.GetLimitPoints(limit, segment, out ITxNode end, out bool atStart));
            Assert.False(atStart);
            Assert.Equal(new[] { 0, 200, 1000.0 }, end.ToArray().Select(v => System.Math.Round(v, 6)));
        }

        [Fact]
        public void TransverseSketcher_BuildsAWebFrameFromItsModelAndCutsItsPlatingAtTheSeams()
        {
            var viewport = TransverseViewport();
            var sketcher = (ITxSketcher)viewport;

            // A double-bottom web frame 8 m wide and 3 m high, drawn as four lines.
            var bottom = sketcher.CreateLine(new double[] { 0, 0, 0 }, new double[] { 0, 8000, 0 });
            var side = sketcher.CreateLine(new double[] { 0, 8000, 0 }, new double[] { 0, 8000, 3000 });
            var top = sketcher.CreateLine(new double[] { 0, 8000, 3000 }, new double[] { 0, 0, 3000 });
            var centre = sketcher.CreateLine(new double[] { 0, 0, 3000 }, new double[] { 0, 0, 0 });
            Assert.True(sketcher.IdentifyBoundary(StructureTypesEnum.TransWebDB, new List<ITxSegment> { bottom, side, top, centre }, out ITxWire boundary));
            Assert.Equal("TransWebDB", boundary.Name);
            Assert.Equal(22000, ((devDept.Geometry.ICurve)boundary).Length(), 3);

            // Upright seams 2 m and then 5 m out, from the bottom to the top, cut the web plate in three strakes
            // (the second cuts the piece the first left that holds it).
            var seam = sketcher.CreateSeamLine(bottom, top, 5000, OffsetMethodsEnum.Distance, 90);
            Assert.Equal(5000, seam.StartPt.Y, 6);
            Assert.Equal(0, seam.StartPt.Z, 6);
            Assert.Equal(3000, seam.EndPt.Z, 6);
            var inner = sketcher.CreateSeamLine(bottom, top, 2000, OffsetMethodsEnum.Distance, 90);
            var plate = sketcher.CreateStrakes(boundary, null);
            var strakes = sketcher.SplitStrakes(new List<ITxStrakes> { plate }, new List<ITxSeamLine> { inner, seam });
            var widths = strakes.Select(s => ((Entity)s).Vertices.Max(p => p.Y) - ((Entity)s).Vertices.Min(p => p.Y)).OrderBy(w => w);
            Assert.Equal(new[] { 2000.0, 3000, 3000 }, widths.Select(w => System.Math.Round(w, 3)));

            // The web frame's model, loaded into the sketcher, draws each part on its own layer.
            var section = sketcher.CreateTxSection();
            var structure = sketcher.CreateStructure();
            structure.Geometry.Boundary = boundary;
            structure.Strakes.SeamLines.Add(1, seam);
            structure.Strakes.SeamLines.Add(2, inner);
            for (int i = 0; i < strakes.Count; i++)
                structure.Strakes.Strakes.Add(i + 1, strakes[i]);
            section.StructuresList.Add(1, structure);
            Assert.True(sketcher.LoadSection(section));
            var view = (devDept.Eyeshot.ViewportLayout)typeof(Csrs.Modeler.Sketcher.Transverse.TxTwoDimModelerViewPort)
                .GetField("m_modeler2dView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(viewport);
            string LayerOf(object entity) => view.Layers[((Entity)entity).LayerIndex].Name;
            Assert.Equal("Geometry", LayerOf(boundary));
            Assert.Equal("Seam", LayerOf(inner));
            Assert.All(strakes, s => Assert.Equal("Strake", LayerOf(s)));
            Assert.Equal(6, view.Entities.Count);

            // Cleared, the structure leaves the view.
            Assert.True(sketcher.ClearSection(section));
            Assert.Empty(view.Entities);
        }

        [Fact]
        public void TransverseSketcher_TurnsASeamToItsAngleUpToItsEndLimit()
        {
            var sketcher = (ITxSketcher)TransverseViewport();
            var bottom = sketcher.CreateLine(new double[] { 0, 0, 0 }, new double[] { 0, 8000, 0 });
            var side = sketcher.CreateLine(new double[] { 0, 8000, 0 }, new double[] { 0, 8000, 3000 });
            var top = sketcher.CreateLine(new double[] { 0, 8000, 3000 }, new double[] { 0, 0, 3000 });
            var centre = sketcher.CreateLine(new double[] { 0, 0, 3000 }, new double[] { 0, 0, 0 });
            Assert.True(sketcher.IdentifyBoundary(StructureTypesEnum.TransWebDB, new List<ITxSegment> { bottom, side, top, centre }, out ITxWire boundary));
            var limit = sketcher.CreateLine(new double[] { 0, 5000, 0 }, new double[] { 0, 5000, 3000 });

            // An upright seam 3 m out turned to 150 (30 degrees off the bottom, towards Y) ends on the
            // limit 2 m further out. (Mended: its trial end rose from its old end, not from its start,
            // so the turned seam missed the limit and stayed as it was.)
            var seam = sketcher.CreateSeamLine(new double[] { 0, 3000, 0 }, new double[] { 0, 3000, 3000 });
            Assert.True(sketcher.UpdateSeamLine(seam, 150, new List<IEntity> { (IEntity)limit }, boundary));
            Assert.Equal(5000, ((ICurve)seam).EndPoint.Y, 6);
            Assert.Equal(2000 * System.Math.Tan(System.Math.PI / 6), ((ICurve)seam).EndPoint.Z, 6);
        }

        [Fact]
        public void TransverseSketcher_ADraggedSeamThatAnotherSeamStartsOnIsReportedBackWhereItWas()
        {
            var viewport = TransverseViewport();
            var sketcher = (ITxSketcher)viewport;
            var view = (Csrs.Modeler.Views.TxModeler2DView)typeof(Csrs.Modeler.Sketcher.Transverse.TxTwoDimModelerViewPort)
                .GetField("m_modeler2dView", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).GetValue(viewport);
            var bottom = sketcher.CreateLine(new double[] { 0, 0, 0 }, new double[] { 0, 8000, 0 });
            var side = sketcher.CreateLine(new double[] { 0, 8000, 0 }, new double[] { 0, 8000, 3000 });
            var top = sketcher.CreateLine(new double[] { 0, 8000, 3000 }, new double[] { 0, 0, 3000 });
            var centre = sketcher.CreateLine(new double[] { 0, 0, 3000 }, new double[] { 0, 0, 0 });
            Assert.True(sketcher.IdentifyBoundary(StructureTypesEnum.TransWebDB, new List<ITxSegment> { bottom, side, top, centre }, out ITxWire boundary));
            view.Entities.Add((Entity)boundary, view.Layers.IndexOf("Boundary"));
            // An upright seam 5 m out, and a seam that starts on it and runs to the side.
            var seam = (TxSeamLine)sketcher.CreateSeamLine(new double[] { 0, 5000, 0 }, new double[] { 0, 5000, 3000 });
            view.Entities.Add(seam, view.Layers.IndexOf("Seam"));
            view.Entities.Add((Entity)sketcher.CreateSeamLine(new double[] { 0, 5000, 1500 }, new double[] { 0, 8000, 1500 }), view.Layers.IndexOf("Seam"));
            seam.Selected = true;
            var container = Csrs.Tests.Common.CommonSetup.Container();
            Unity.UnityContainerExtensions.RegisterInstance(container, sketcher);
            var controller = new RecordingController();
            Unity.UnityContainerExtensions.RegisterInstance<ITxController>(container, "TxController", controller);
            var appDialogs = Unity.UnityContainerExtensions.Resolve<Csrs.Common.IDialogService>(container);
            Unity.UnityContainerExtensions.RegisterInstance<Csrs.Common.IDialogService>(container, new AnsweringDialogs());
            try
            {
                var manager = new Csrs.Modeler.Event.TxPickManager(view);
                manager.SetCommand("ModifySeam");
                var from = view.WorldToScreen(new Point3D(0, 5000, 3000));
                var to = view.WorldToScreen(new Point3D(0, 4000, 3000));
                manager.sketcher_MouseDown(new Csrs.Modeler.Event.MouseDownEventArgs(System.Windows.Forms.MouseButtons.Left, 1, (int)from.X, view.Height - (int)from.Y, 0));
                manager.sketcher_MouseMove(new Csrs.Modeler.Event.MouseMoveEventArgs(System.Windows.Forms.MouseButtons.Left, 0, (int)to.X, view.Height - (int)to.Y, 0));
                manager.sketcher_MouseUp(new Csrs.Modeler.Event.MouseUpEventArgs(System.Windows.Forms.MouseButtons.Left, 1, (int)to.X, view.Height - (int)to.Y, 0));
            }
            finally
            {
                Unity.UnityContainerExtensions.RegisterInstance(container, appDialogs);
            }

            // The move is refused; the strake update the controller gets holds the seam as it was.
            // (Mended: it was sent before the seam was put back, stretched past the boundary.)
            var update = Assert.IsType<Csrs.Modeler.Event.Operations.StrakeUpdateOperationEventArgs>(Assert.Single(controller.Commands));
            Assert.Equal(new[] { 0, 5000, 0, 0, 5000, 3000.0 }, update.Coordinates);
        }
    }
}
