using System.Collections.Generic;
using System.Linq;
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
        public void StiffenerProfileDrawing_DimensionsTheFlatBarTheLibraryRenders()
        {
            // The profile the resource view draws comes from the stiffener library: a 200 x 10 flat bar.
            IInternalApplicationInterface calc = new StiffenerCalculator();
            calc.ClearInputs();
            calc.SetProfileInput(Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType.FLAT, 10, 200, 0, 0, 0, 0, 0, 90);
            calc.SetPlateInput(0, 0);
            calc.CalculateStiffenerProperties();
            var profile = (CompositeCurve)calc.GetStiffenerProfileForRendering();

            var drawing = new StiffenerProfileDimension();
            List<Dimension> dimensions = drawing.ExtractDimension(profile, Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType.FLAT, 8,
                ((IExternalApplicationInterface)calc).DimensionPoints());

            // The web thickness across the bar, then the web depth along it.
            Assert.Equal(new[] { 10.0, 200.0 }, dimensions.OfType<LinearDim>().Select(d => System.Math.Round(d.Distance, 6)));

            var canvas = new devDept.Eyeshot.SingleViewportLayout();
            canvas.Layers.Add(new devDept.Eyeshot.Layer("ShapeLayer"));
            canvas.Layers.Add(new devDept.Eyeshot.Layer("DimensionLayer"));
            drawing.SetDimension(dimensions, canvas, 0, Point3D.Origin, 90);
            Assert.Equal(2, canvas.Entities.Count);
            Assert.All(canvas.Entities, e => Assert.Equal(1, e.LayerIndex));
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
    }
}
