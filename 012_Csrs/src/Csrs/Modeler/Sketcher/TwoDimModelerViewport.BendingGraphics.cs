/*
 * Draws the bending results over the 2D section view and manages their visibility.
 * DrawBendingGraphics adds everything to the "Bending" layer: a dimensioned neutral-axis line, one
 * shaded region per high-tensile band in the hull-girder results, and a colour legend painted onto
 * the viewport background. It also moves longitudinal stiffeners in a band whose point falls
 * outside that band's outline onto the "BendingStiffScantling" layer. RemoveBendingLayer hides
 * both layers again, and DrawEppLable places a text label for each EPP row.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Csrs.Common;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using Csrs.Modeler.Enum;
using Csrs.Modeler.Interfaces;
using Point = System.Drawing.Point;
using Csrs.Common.CommonEntities.Enumeration;
using Color = System.Drawing.Color;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Interaction logic for TwoDimModelerViewport.xaml
    /// </summary>
    public partial class TwoDimModelerViewport : UserControl, IKernel, ILongAssessmentGraphics, ISketcher, IRulerHost
    {
        void ISketcher.DrawBendingGraphics(SectionModel _modellingSectionMode, HullGirderResultsModel _hullGirderModel)
        {
            m_modeler2dView.DisplayMessage(new Bitmap(150, 300));
            List<ICurve> sectionICurver = new List<ICurve>();
            foreach (KeyValuePair<int, ModelGeometry> geom in m_section.m_geomList) sectionICurver.Add(geom.Value);
            List<LongStrake> strakes = m_section.LongStrakeList.Values.SelectMany(p => p).ToList();
            // Text height for the dimension and labels follows the current display scale, e.g. a
            // factor of 2000 gives 2000 / 1000 * 16 = 32.
            double scale = m_modeler2dView.DisplayScaleFactor() / 1000 * 16;
            // The ×1000 puts the neutral-axis height, shown later in metres, into drawing units;
            // every Z taken from the results map or stiffener list is converted the same way.
            neturalAxis = _modellingSectionMode.Zna.Value * 1000;
            // A ray from just below the centreline (Y = -1) pointing along +Y, at neutral-axis
            // height, finds where the outline crosses that height; only intersectingPoint is used,
            // and the returned flag is ignored.
            SectionGeometry.CurveIntersectPoint(new Point3D(0, -1, neturalAxis), new Vector3D(0, 1, 0), sectionICurver, false, out ICurve intersectingCurve, out Point3D intersectingPoint);
            // Spans ±1.1 times the hit's Y, so it overshoots the outline by 10% on both sides,
            // e.g. Y = 10000 gives ends at 11000 and -11000, at neutral-axis height.
            var baseLine1 = new Line(new Point3D(0, (intersectingPoint.Y + intersectingPoint.Y * 0.1), intersectingPoint.Z), new Point3D(0, -(intersectingPoint.Y + intersectingPoint.Y * 0.1), intersectingPoint.Z));
            baseLine1.LineWeight = 1;
            baseLine1.LineTypeMethod = colorMethodType.byLayer;
            // Positive entries are dashes and negative ones gaps, giving a long-dash/short-dash
            // line.
            baseLine1.LineTypePattern = new float[] { 500.0f, -150.0f, 150.0f, -150.0f };
            baseLine1.ColorMethod = colorMethodType.byLayer;
            m_modeler2dView.Entities.Add(baseLine1, "Bending");
            // Same span as baseLine1 but at Z = 0, so the two lines are exactly the neutral-axis
            // height apart.
            var naLine = new Line(new Point3D(0, (intersectingPoint.Y + intersectingPoint.Y * 0.1), 0), new Point3D(0, -(intersectingPoint.Y + intersectingPoint.Y * 0.1), 0));
            naLine.LineWeight = 1;
            naLine.LineTypeMethod = colorMethodType.byLayer;
            naLine.LineTypePattern = new float[] { 500.0f, -150.0f, 150.0f, -150.0f };
            naLine.ColorMethod = colorMethodType.byLayer;
            m_modeler2dView.Entities.Add(naLine, "Bending");
            var plane = new Plane(new Point3D(), new Vector3D(0, 0, 1), new Vector3D(0, 1, 0));
            // Both lines are horizontal, so dZ is 0 and the angle is 0 when the start Y is
            // positive, or π when it is negative.
            plane.Rotate((Math.Atan2(naLine.StartPoint.Z - naLine.EndPoint.Z, naLine.StartPoint.Y - naLine.EndPoint.Y)), Vector3D.AxisX, Point3D.Origin);
            var dimPoint = (baseLine1.StartPoint + naLine.StartPoint) / 2;
            // Measures between the two start points, placed at their midpoint; the text is
            // overridden with Zna rounded to three places, e.g. 8.12345 becomes "8.123m".
            var dim1 = new LinearDim(plane, baseLine1.StartPoint, naLine.StartPoint, dimPoint, scale);
            dim1.TextOverride = Math.Round(_modellingSectionMode.Zna.Value, 3).ToString();
            dim1.TextSuffix = "m";
            dim1.ColorMethod = colorMethodType.byLayer;
            m_modeler2dView.Entities.Add(dim1, "Bending");
            // Rotations accumulate on the same plane, so with a zero line angle this adds a
            // further -1.5π (a quarter turn), turning the "N.A" labels relative to the dimension.
            plane.Rotate((Math.Atan2(naLine.StartPoint.Z - naLine.EndPoint.Z, naLine.StartPoint.Y - naLine.EndPoint.Y)) - (Math.PI * 1.5), Vector3D.AxisX, Point3D.Origin);
            var text1 = new Text(plane, baseLine1.EndPoint, "N.A", scale);
            text1.ColorMethod = colorMethodType.byLayer;
            m_modeler2dView.Entities.Add(text1, "Bending");
            var text2 = new Text(plane, baseLine1.StartPoint, "N.A", scale);
            text2.ColorMethod = colorMethodType.byLayer;
            m_modeler2dView.Entities.Add(text2, "Bending");
            if (_hullGirderModel.m_HTSMaterialMap.Count() > 0)
            {
                // Lets the deck-top override run at most once, on the first entry in enumeration
                // order whose band is taller than 0.01.
                bool checkDeck = true;
                foreach (var item in _hullGirderModel.m_HTSMaterialMap)
                {
                    double fromValue = item.Value.m_DeckFromZ;
                    if (checkDeck && item.Value.m_DeckFromZ - item.Value.m_DeckToZ > 0.01)
                    {
                        // The check does not depend on item, so either it passes on the first
                        // qualifying entry or it fails for every entry.
                        if (_hullGirderModel.m_HTSMaterialMap.ContainsKey(new Tuple<int, StructureType>(1, StructureType.DeckFlat)) || _hullGirderModel.m_HTSMaterialMap.ContainsKey(new Tuple<int, StructureType>(2, StructureType.DeckFlat)) || _hullGirderModel.m_HTSMaterialMap.ContainsKey(new Tuple<int, StructureType>(3, StructureType.DeckFlat)))
                        {
                            // Takes the highest vertex Z over all deck strakes as the band top; at
                            // least one deck strake vertex is needed, since Max on an empty
                            // sequence throws.
                            var zValue = strakes.Where(p => p.StrakeType == StrakeTypes.Deck).ToList().SelectMany(q => ((Entity)q).Vertices).Max(z => z.Z);
                            fromValue = zValue / 1000;
                            checkDeck = false;
                        }
                    }

                    // Bands 0.01 m (10 mm) tall or less are skipped, e.g. from 12.505 to 12.5.
                    if (fromValue - item.Value.m_DeckToZ > 0.01)
                    {
                        Point3D intPoint1;
                        ICurve crv1;
                        // Horizontal rays at the band's top and bottom heights give the outline
                        // points intPoint1 (top) and intPoint2 (bottom); the band is drawn only if
                        // both are found.
                        var pFlag1 = SectionGeometry.CurveIntersectPoint(new Point3D(0, -1, fromValue * 1000), new Vector3D(0, 1, 0), sectionICurver, false, out crv1, out intPoint1);
                        Point3D intPoint2;
                        ICurve crv2;
                        var pFlag2 = SectionGeometry.CurveIntersectPoint(new Point3D(0, -1, item.Value.m_DeckToZ * 1000), new Vector3D(0, 1, 0), sectionICurver, false, out crv2, out intPoint2);
                        if (pFlag1 && pFlag2)
                        {
                            // The boundary runs from the bottom outline point to the centreline
                            // (lin2), up the centreline (lin0), then out to the top outline point
                            // (lin1).
                            var conPoint = new List<ICurve>();
                            var lin0 = new Line(new Point3D(0, 0, item.Value.m_DeckToZ * 1000), (new Point3D(0, 0, fromValue * 1000)));
                            var lin1 = new Line(new Point3D(0, 0, fromValue * 1000), (new Point3D(intPoint1)));
                            var lin2 = new Line(new Point3D(intPoint2), new Point3D(0, 0, item.Value.m_DeckToZ * 1000));
                            conPoint.Add(lin2);
                            conPoint.Add(lin0);
                            // When the top hit lies on the centreline, lin1 has zero length, so
                            // lin0 is passed to BoundaryIntersect in its place and nothing extra
                            // is added.
                            if (lin1.StartPoint.Equals(lin1.EndPoint))
                            {
                                lin1 = lin0;
                            }
                            else
                            {
                                conPoint.Add(lin1);
                            }

                            try
                            {
                                // The curves it returns are added to the boundary. If it throws,
                                // the error is logged and the region is built from the lines
                                // gathered so far.
                                var list = SectionGeometry.BoundaryIntersect(lin1, intPoint1, intPoint2, sectionICurver);
                                if (list != null)
                                {
                                    conPoint.AddRange(list.ToList());
                                }
                            }
                            catch (Exception ex)
                            {
                                Csrs.Common.CsrsFrameworkHelper.Log(ex, EnumCategory.Systems, EnumPriority.High);
                            }

                            var crvs = new CompositeCurve(conPoint);
                            // Orders and orients the collected pieces into one continuous loop
                            // before the planar surface is made from it; Regen then tessellates
                            // with tolerance 0.01.
                            crvs.SortAndOrient();
                            var panel1 = Surface.CreatePlanar(crvs);
                            panel1.Regen(0.01);
                            panel1.ColorMethod = colorMethodType.byLayer;
                            // Only the three listed grades get a colour; any other designation
                            // leaves the panel's colour unchanged.
                            switch (MaterialSelector.DesignationWithFOS(item.Value.m_Type))
                            {
                                case HT40:
                                    {
                                        panel1.Color = System.Drawing.Color.Blue;
                                        break;
                                    }

                                case HT36:
                                    {
                                        panel1.Color = System.Drawing.Color.Cyan;
                                        break;
                                    }

                                case HT32:
                                    {
                                        panel1.Color = System.Drawing.Color.Magenta;
                                        break;
                                    }
                            }

                            m_modeler2dView.Entities.Add(panel1, "Bending");
                            // Selects stiffeners whose height lies within the band, bounds
                            // included; scaling both sides by 1000 does not change the comparison.
                            var selectedStiffenerGroup = _modellingSectionMode.StiffenersList.FindAll(p =>
                                (p.StiffenerZ.Value * 1000 <= fromValue * 1000 && p.StiffenerZ.Value * 1000 >= item.Value.m_DeckToZ * 1000)
                            );
                            var lstStiffeners = m_section.m_geomList.Values
                                .SelectMany(p => p.LongStiffList)
                                .SelectMany(p => p.Value)
                                .ToList();
                            if (selectedStiffenerGroup.Count() > 0)
                            {
                                foreach (var stiff in selectedStiffenerGroup)
                                {
                                    // A stiffener in the band whose (Y, Z) lies outside this
                                    // region's outline is moved to the "BendingStiffScantling"
                                    // layer, but only if its drawing entity is already in the
                                    // viewport.
                                    if (!SectionGeometry.PointInPlanarRegion(new Point3D(0, stiff.StiffenerY.Value * 1000, stiff.StiffenerZ.Value * 1000), conPoint, EPlaneType.YZ))
                                    {
                                        if (lstStiffeners != null && lstStiffeners.Count > 0)
                                        {
                                            var bendLineStiff = lstStiffeners.Where(p => p.StiffenerId == stiff.StiffenerID.Value).FirstOrDefault();
                                            if (bendLineStiff != null && m_modeler2dView.Entities.Contains(bendLineStiff))
                                            {
                                                bendLineStiff.LayerIndex = m_modeler2dView.Layers.IndexOf("BendingStiffScantling");
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }

                // Collects each grade designation once, in map order, for the legend.
                var Hts = new List<string>();
                foreach (var result in _hullGirderModel.m_HTSMaterialMap.Values)
                {
                    if (!Hts.Contains(MaterialSelector.DesignationWithFOS(result.m_Type)))
                    {
                        Hts.Add(MaterialSelector.DesignationWithFOS(result.m_Type));
                    }
                }

                var font = new Font("Arial", 8f, System.Drawing.FontStyle.Regular);
                // The legend is painted straight onto the viewport's background image, not added
                // as entities, so hiding the layers does not remove it.
                var g = Graphics.FromImage(m_modeler2dView.Background.Image);
                g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;
                // Each grade has a fixed row: HT40 at y = 5, HT36 at 21 and HT32 at 37. An absent
                // grade leaves its row blank, and the text starts at x = 0 + 16 + 6 = 22.
                Point iarPosition = new Point(0, 5);
                foreach (var item in Hts)
                {
                    switch (item)
                    {
                        case HT40:
                            {
                                var rect = new Rectangle(iarPosition.X, iarPosition.Y, 16, 16);
                                g.FillRectangle(new SolidBrush(Color.DarkBlue), rect);
                                // Aligns the text's bottom with the bottom of the square, e.g. a
                                // 13 px font starts 3 px below the square's top.
                                g.DrawString(HT40, font, new SolidBrush(Color.Black), new PointF(iarPosition.X + rect.Width + 6, rect.Y + (16 - font.Height)));
                                break;
                            }

                        case HT36:
                            {
                                var rect = new Rectangle(iarPosition.X, iarPosition.Y + 16, 16, 16);
                                g.FillRectangle(new SolidBrush(Color.Cyan), rect);
                                g.DrawString(HT36, font, new SolidBrush(Color.Black), new PointF(iarPosition.X + rect.Width + 6, rect.Y + (16 - font.Height)));
                                break;
                            }

                        case HT32:
                            {
                                var rect = new Rectangle(iarPosition.X, iarPosition.Y + 32, 16, 16);
                                g.FillRectangle(new SolidBrush(Color.Magenta), rect);
                                g.DrawString(HT32, font, new SolidBrush(Color.Black), new PointF(iarPosition.X + rect.Width + 6, rect.Y + (16 - font.Height)));
                                break;
                            }
                    }
                }
            }

            // Both layers are made visible, in case RemoveBendingLayer hid them earlier.
            var layerBending = m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "Bending");
            if (layerBending != null)
            {
                layerBending.Visible = true;
            }

            var layerBendingSs = m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "BendingStiffScantling");
            if (layerBendingSs != null)
            {
                layerBendingSs.Visible = true;
            }

            m_pickAnalyser.ZoomFit();
        }

        /// <summary>
        /// Returns whichever end of the curve is nearer the given point; when both are equally
        /// close, EndPoint is returned.
        /// </summary>
        private Point3D CurveIntersectpoint(Point3D _intersectingPoint, ICurve _curve)
        {
            double d1 = Point3D.Distance(_intersectingPoint, _curve.EndPoint);
            double d2 = Point3D.Distance(_intersectingPoint, _curve.StartPoint);
            Point3D Point;
            if (d1 > d2)
            {
                Point = _curve.StartPoint;
            }
            else
            {
                Point = _curve.EndPoint;
            }

            return Point;
        }

        /// <summary>
        /// Only hides the two layers; the entities stay in the viewport and reappear when
        /// DrawBendingGraphics sets the layers visible again.
        /// </summary>
        void ISketcher.RemoveBendingLayer()
        {
            Layer layerBending = m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "Bending");
            if (layerBending != null)
            {
                layerBending.Visible = false;
            }

            var layerBendingSs = m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "BendingStiffScantling");
            if (layerBendingSs != null)
            {
                layerBendingSs.Visible = false;
            }
        }

        void ISketcher.DrawEppLable(SectionModel _modellingSectionMode)
        {
            Line strakeLine;
            Point3D endPointStrake1 = new Point3D();
            Point3D endPointStrake2 = new Point3D();

            Point3D startPointStrake1 = new Point3D();
            Point3D startPointStrake2 = new Point3D();
            EPPModel eppRow = null;
            // Reads row i - 1, so rows 0 to Count - 2 get a label; with fewer than two rows
            // nothing is drawn.
            for (int i = 1; i < _modellingSectionMode.EppList.Count; i++)
            {

                eppRow = _modellingSectionMode.EppList[i - 1];


                // Both points reuse StartZ and are shifted by +500 in Y and Z, so the label sits
                // at ((StartY + EndY) / 2 + 500, StartZ + 500). For example, StartY 1000.4, EndY
                // 3000 and StartZ 2000 give (2500, 2500).
                startPointStrake1.Y = Math.Round(eppRow.StartY.Value);
                startPointStrake1.Z = Math.Round(eppRow.StartZ.Value);
                startPointStrake2.Y = Math.Round(eppRow.EndY.Value);
                startPointStrake2.Z = Math.Round(eppRow.StartZ.Value);
                endPointStrake1.Y = startPointStrake1.Y + 500;
                endPointStrake1.Z = startPointStrake1.Z + 500;
                endPointStrake2.Y = startPointStrake2.Y + 500;
                endPointStrake2.Z = startPointStrake2.Z + 500;
                strakeLine = new Line(endPointStrake1, endPointStrake2);
                // Labels are appended without clearing earlier ones, so every call adds another
                // set.
                m_modeler2dView.Labels.Add(new devDept.Eyeshot.Labels.TextOnly(strakeLine.MidPoint, eppRow.EPPLabel.Value, m_modeler2dView.Font, System.Drawing.Color.Black));
            }
        }
    }
}
