/*
 * Draws web frame lines for one frame type onto the 2D frame view: one vertical line per frame
 * step inside each spacing group, placed from ruler-layer lines and trimmed against the stern
 * bilge, stern bottom and bow curves. DrawWebFrames clears earlier web frame and highlight
 * entities. It stores the group collection per frame type in _WFrameRegionDict and takes the
 * target layer and level factors from _WFrameRangeDict, filling that dictionary first when it is
 * empty. For fractional frames, GetFrameSpacing gives the spacing of the range from
 * FrameSpacingCollection, which scales the offset from the whole frame's ruler line. Lines are
 * drawn only while both stern curves are non-null and the ruler line's X is at or beyond
 * ProVDecKLineStPt.
 */
#region NameSpaces

using System;
using System.Linq;
using System.Windows.Controls;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;

using Entity = devDept.Eyeshot.Entities.Entity;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;

#endregion

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Interaction logic for TwoDimFrameViewport.xaml
    /// </summary>
	public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
	{
        #region Methods

        /// <summary>
        /// Redraws every web frame line for the given frame type. Groups without both a start and
        /// an end Nvalue are skipped, and a group whose NoOfFSBtwnWF is zero draws nothing. The
        /// _frametype field is set first because the trim rules further down read the field rather
        /// than the parameter.
        /// </summary>
        public void DrawWebFrames(ObservableCollectionExtention<WebFrameSpacing> _frameSpacingCollection, FrameType p_frmaeType)
        {
            _frametype = p_frmaeType;
            // The range dictionary is filled on the first call only; later calls reuse its
            // entries.
            if (_WFrameRangeDict.Count == 0)
                PopulateWebDic();
            // Clears the selection on every ruler-layer entity before the web frames are rebuilt.
            foreach (Entity item in m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer)))
            {
                this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(item)].Selected = false;
            }
            ClearWebFrameLines();
            // When the frame type has no entry, _webFrameRange keeps whatever an earlier call left
            // in it, and that range's layer is cleared and drawn on below.
            if (_WFrameRangeDict.ContainsKey(p_frmaeType))
            {
                _webFrameRange = _WFrameRangeDict[p_frmaeType];
            }

            this.RemoveEntities(m_frame2dView.Layers.IndexOf(highlightLineLayer));
            // Removing the old highlight and web frame entities first keeps repeated calls from
            // stacking duplicate lines.
            this.RemoveEntities(m_frame2dView.Layers.IndexOf(_webFrameRange.WFRLayer));

            // Replaces any collection stored earlier for this frame type.
            _WFrameRegionDict[p_frmaeType] = _frameSpacingCollection;
            // The layer is added to the view only once; later calls find it and just make it
            // visible again.
            if (!m_frame2dView.Layers.Contains(_webFrameRange.WFRLayer))
            {
                m_frame2dView.Layers.Add(_webFrameRange.WFRLayer);
            }
            _webFrameRange.WFRLayer.Visible = true;

            foreach (var webfsgroup in _frameSpacingCollection
                .Where(p => p.StartFrame.Nvalue.HasValue && p.EndFrame.Nvalue.HasValue))
            {
                // Finds the ruler line whose RulerFrame matches the group's start frame. The
                // end-frame lookup below sets the right-hand limit for the drawn lines.
                Entity lineStartPoint = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer)).FirstOrDefault(p => p is devDept.Eyeshot.Entities.Line && RulerFrame(p) == webfsgroup.StartFrame.Nvalue);

                Entity lineEndPoint = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer)).FirstOrDefault(p => p is devDept.Eyeshot.Entities.Line && RulerFrame(p) == webfsgroup.EndFrame.Nvalue);

                Line lineStartPt = lineStartPoint as Line;

                Line lineEndPt = lineEndPoint as Line;

                // The filter above tests Nvalue, but the loop bounds come from Value.
                double sFrame = Convert.ToDouble(webfsgroup.StartFrame.Value);

                double eFrame = Convert.ToDouble(webfsgroup.EndFrame.Value);
                double framespa = webfsgroup.NoOfFSBtwnWF.Value;
                double framespaMM = 0;

                if (webfsgroup.NoOfFSBtwnWF.Value != 0)
                {
                    double startX = lineStartPt?.StartPoint.X ?? 0;
                    double newLinePtX = 0;

                    // Steps through the group in NoOfFSBtwnWF increments, both ends inclusive.
                    // With start 10, end 12 and step 0.5 it visits 10, 10.5, 11, 11.5 and 12.
                    for (double Frame = sFrame; Frame <= eFrame; Frame = Frame + framespa)
                    {
                        // On the first step newLinePtX stays 0, so the first line sits exactly on
                        // the ruler line of the floored start frame.
                        if (Frame != sFrame)
                        {
                            newLinePtX = GetFrameSpacing(Frame);
                        }
                        // The entity data records the whole frame number, even for fractional
                        // frames. Each frame of this range gets its own EntityData instance.
                        EntityData wfs = new EntityData();
                        wfs.Id = webfsgroup.Id;
                        ((EntityData)wfs).FrameType = p_frmaeType;
                        // Stores only the whole part, so frame 12.5 is recorded as frame 12.
                        wfs.FrameNo = (int)Math.Floor(Frame);
                        // The ruler line of the floored frame is the base that the fractional
                        // offset is added to.
                        Line prvframeline = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer))?.FirstOrDefault(pro => RulerFrame(pro) == Math.Floor(Frame)) as Line;
                        if (prvframeline != null && prvframeline.StartPoint.X >= ProVDecKLineStPt.X && sternbilgeCurve != null && sternbilgeBtmCurve != null)
                        {
                            if (newLinePtX == -1)
                            {
                                // A -1 spacing (no range holds the frame) ends this group's loop;
                                // the remaining groups are still drawn.
                                break;
                            }
                            // Offset equals spacing times the fractional part. A ruler line at X
                            // 30 with spacing 0.6 and frame 12.5 gives 30 + 0.6 × 0.5 = 30.3.
                            startX = prvframeline.StartPoint.X + (newLinePtX * Math.Abs(Frame - Math.Floor(Frame)));
                            if (lineEndPt != null)
                            {
                                // Stops the group once a line would pass the end frame's ruler
                                // line, with 0.001 of slack for rounding.
                                if (startX > lineEndPt.StartPoint.X + 0.001)
                                {
                                    break;
                                }
                            }

                            // The untrimmed line spans from the base level (increment factor) to
                            // the top level (end factor), both scaled by _depth above ReferenceY.
                            Line dynImagePoints = new Line(startX, (double)ReferenceY + _depth * _webFrameRange.WFRFrameLvlDimIncrement, startX, (double)ReferenceY + _depth * _webFrameRange.WFRFrameLvlDimEnd);

                            framespaMM = framespaMM + webfsgroup.NoOfFSBtwnWF.Value;

                            dynImagePoints.Selectable = true;
                            dynImagePoints.EntityData = wfs;
                            #region Bilge/flat of keel Intersection
                            // Both stern curves are intersected with the full-height line at a
                            // tolerance of 0.01; the number of hits picks the trim case below.
                            Point3D[] sterpt = Curve.Intersection(sternbilgeCurve, dynImagePoints, 0.01);
                            Point3D[] sterbtmpt = Curve.Intersection(sternbilgeBtmCurve, dynImagePoints, 0.01);
                            Line linAbove = null;
                            Line linBelow = null;
                            // With one bilge hit and two bottom hits, only the part above the
                            // bilge hit and the part between the two bottom hits are drawn.
                            if (sterpt.Count() == 1 && sterbtmpt.Count() == 2)
                            {
                                linAbove = new Line(startX,
                                    sterpt[0].Y,
                                    startX,
                                    (double)ReferenceY + _depth * _webFrameRange.WFRFrameLvlDimEnd);
                                linAbove.Selectable = true;
                                linAbove.EntityData = wfs;

                                linBelow = new Line(startX,
                                    sterbtmpt[1].Y,
                                    startX,
                                    sterbtmpt[0].Y);
                                linBelow.Selectable = true;
                                linBelow.EntityData = wfs;

                                m_frame2dView.Entities.Add(linAbove, m_frame2dView.Layers.IndexOf(_webFrameRange.WFRLayer));

                                m_frame2dView.Entities.Add(linBelow, m_frame2dView.Layers.IndexOf(_webFrameRange.WFRLayer));

                            }
                            else if (sterpt.Count() == 1 && sterbtmpt.Count() == 1)
                            {
                                // With one hit on each curve, the upper segment runs from the
                                // bilge hit to the top and the lower one from the base to the
                                // bottom hit.
                                linAbove = new Line(startX,
                                    sterpt[0].Y,
                                    startX,
                                    (double)ReferenceY + _depth * _webFrameRange.WFRFrameLvlDimEnd);
                                linAbove.Selectable = true;
                                linAbove.EntityData = wfs;

                                linBelow = new Line(startX,
                                    (double)ReferenceY + _depth * _webFrameRange.WFRFrameLvlDimIncrement,
                                    startX,
                                    sterbtmpt[0].Y);
                                linBelow.Selectable = true;
                                linBelow.EntityData = wfs;

                                m_frame2dView.Entities.Add(linAbove, m_frame2dView.Layers.IndexOf(_webFrameRange.WFRLayer));

                                m_frame2dView.Entities.Add(linBelow, m_frame2dView.Layers.IndexOf(_webFrameRange.WFRLayer));

                            }
                            #endregion
                            // These checks run in order and each may replace dynImagePoints, so
                            // the last matching case wins. The result is drawn only when no split
                            // segments were added, but it is always the probe for the bow
                            // intersection.
                            if (sterpt.Count() > 0)
                            {
                                dynImagePoints = new Line(startX,
                                   sterpt[0].Y,
                                    startX,
                                    (double)ReferenceY + _depth * _webFrameRange.WFRFrameLvlDimEnd);
                                dynImagePoints.Selectable = true;
                                dynImagePoints.EntityData = wfs;

                            }
                            else if (sterbtmpt.Count() > 0)
                            {
                                dynImagePoints = new Line(startX, sterbtmpt[0].Y, startX, (double)ReferenceY + _depth * _webFrameRange.WFRFrameLvlDimEnd);
                                dynImagePoints.Selectable = true;
                                dynImagePoints.EntityData = wfs;
                            }

                            if (sterbtmpt.Count() == 2)
                            {
                                dynImagePoints = new Line(startX, sterbtmpt[0].Y, startX, sterbtmpt[1].Y);
                                dynImagePoints.Selectable = true;
                                dynImagePoints.EntityData = wfs;
                            }

                            // For FrameOnly, any bottom hit makes the line run from the base up to
                            // the first bottom hit, overriding the cases above.
                            if (sterbtmpt.Count() > 0 && _frametype == FrameType.FrameOnly)
                            {
                                dynImagePoints = new Line(startX, (double)ReferenceY + _depth * _webFrameRange.WFRFrameLvlDimIncrement, startX, sterbtmpt[0].Y);
                                dynImagePoints.Selectable = true;
                                dynImagePoints.EntityData = wfs;
                            }

                            // Lines at or aft of SternSplineMidPt, for the listed frame types, are
                            // re-measured against the stern bilge curve alone.
                            if (dynImagePoints.StartPoint.X <= SternSplineMidPt.X)
                            {
                                if (_frametype == FrameType.BuildMouldOnly ||
                                _frametype == FrameType.FrameAndBuildMould ||
                                _frametype == FrameType.ProfileByConstruct ||
                                _frametype == FrameType.FrameOnly)
                                {
                                    // The probe reaches 20 units past the top level, so a bilge
                                    // curve that rises to the top level is still intersected.
                                    Line sternBilgeForAftDirectfMldtap = new Line(startX,
                                    (double)ReferenceY + _depth * _webFrameRange.WFRFrameLvlDimIncrement,
                                    startX,
                                    (double)ReferenceY + _depth * _webFrameRange.WFRFrameLvlDimEnd + 20);

                                    Point3D[] sternBilgeFwdpt = Curve.Intersection(sternbilgeCurve, sternBilgeForAftDirectfMldtap, 0.01);

                                    if (sternBilgeFwdpt.Count() > 0)
                                    {
                                        // This line's top is offset from the hit's Y, not from
                                        // ReferenceY.
                                        dynImagePoints = new Line(startX,
                                            sternBilgeFwdpt[0].Y,
                                            startX,
                                            sternBilgeFwdpt[0].Y + _depth * _webFrameRange.WFRFrameLvlDimEnd);
                                        dynImagePoints.Selectable = true;
                                        dynImagePoints.EntityData = wfs;
                                    }
                                }
                            }
                            #region Bow Curve Intersection
                            // The bow check uses the final dynImagePoints, so any stern trimming
                            // above limits where the bow can be hit.
                            Point3D[] bowpt = Curve.Intersection(BowCurveInterpolation, dynImagePoints, 0.01);
                            Line linebowAbove = null;
                            Line linebowBelow = null;
                            if (bowpt.Count() > 1)
                            {
                                // The hits are ordered by Y. The segment named above runs from the
                                // base to the lower hit, and the one named below runs from the
                                // higher hit to the top, leaving out the part inside the bow
                                // curve.
                                if (bowpt[0].Y < bowpt[1].Y)
                                {
                                    linebowAbove = new Line(startX,
                                       (double)ReferenceY + _depth * _webFrameRange.WFRFrameLvlDimIncrement,
                                        startX, bowpt[0].Y);

                                    linebowBelow = new Line(startX,
                                         bowpt[1].Y,
                                         startX,
                                         (double)ReferenceY + _depth * _webFrameRange.WFRFrameLvlDimEnd);

                                    linebowAbove.Selectable = true;
                                    linebowBelow.EntityData = wfs;

                                    linebowAbove.Selectable = true;
                                    linebowAbove.EntityData = wfs;

                                    m_frame2dView.Entities.Add(linebowAbove, m_frame2dView.Layers.IndexOf(_webFrameRange.WFRLayer));

                                    m_frame2dView.Entities.Add(linebowBelow, m_frame2dView.Layers.IndexOf(_webFrameRange.WFRLayer));
                                }
                                else
                                {
                                    // Same split with the hit order reversed.
                                    linebowAbove = new Line(startX,
                                      (double)ReferenceY + _depth * _webFrameRange.WFRFrameLvlDimIncrement,
                                      startX,
                                       bowpt[1].Y);

                                    linebowBelow = new Line(startX,
                                        bowpt[0].Y,
                                        startX,
                                        (double)ReferenceY + _depth * _webFrameRange.WFRFrameLvlDimEnd);

                                    linebowAbove.Selectable = true;
                                    linebowBelow.EntityData = wfs;

                                    linebowAbove.Selectable = true;
                                    linebowAbove.EntityData = wfs;

                                    m_frame2dView.Entities.Add(linebowAbove, m_frame2dView.Layers.IndexOf(_webFrameRange.WFRLayer));

                                    m_frame2dView.Entities.Add(linebowBelow, m_frame2dView.Layers.IndexOf(_webFrameRange.WFRLayer));
                                }
                            }
                            // The single line is added only when no stern or bow split segments
                            // were added; stern and bow splits can both be added for the same
                            // frame.
                            if ((linAbove == null && linBelow == null) && (linebowAbove == null && linebowBelow == null))
                            {
                                m_frame2dView.Entities.Add(dynImagePoints, m_frame2dView.Layers.IndexOf(_webFrameRange.WFRLayer));
                            }
                            #endregion
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns the spacing of the frame range holding the frame number, in model units, or -1
        /// when the collection is null, empty or no range holds it.
        /// </summary>
        private double GetFrameSpacing(double frameNo)
        {
            // A null or empty collection falls through to -1, which the caller treats as the
            // signal to stop the group.
            if (FrameSpacingCollection != null && FrameSpacingCollection.Count > 0)
            {
                // Ranges are inclusive at both ends, so where ranges share a boundary frame the
                // first range in the collection wins.
                var frameSpacing = FrameSpacingCollection.FirstOrDefault(p => p.StartFrame.Value <= frameNo && frameNo <= p.EndFrame.Value);
                if (frameSpacing != null)
                {
                    // Divides the stored spacing by 1000; a spacing of 600 returns 0.6.
                    return (frameSpacing.Spacing.Value / 1000);
                }
            }
            return -1;
        }
        #endregion
	}
}
