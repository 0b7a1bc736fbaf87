/*
 * Draws and maintains the reference geometry of the 2D frame viewport (m_frame2dView): the AP, FP
 * and midship lines, their text labels and a mid-section symbol. It also highlights the ruler
 * lines that bound a web-frame spacing and clears the bulkhead and cargo drawings of the profile,
 * plane and DHOT views. All methods work on shared state: the viewport's entity, label and layer
 * collections, layer objects such as rulerLayer, representationLayer and midSectionSymbol, the
 * per-view label lists, and dictionaries that track drawn bulkhead lines and planars. The ruler,
 * representation and mid-section layers are registered by InitializeViewPort, and the ruler-layer
 * lookups in the other methods depend on that.
 */
using Csrs.Common;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Point = devDept.Geometry.Point3D;
using Color = System.Drawing.Color;
using Label = devDept.Eyeshot.Labels.Label;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Interaction logic for TwoDimFrameViewport.xaml
    /// </summary>
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        /// <summary>
        /// Highlights the selected Frame Spacing param and corrests the LinCorEnd values so that the last frame ruler lies on the mesure position
        /// </summary>
        /// <param name="_lstFrameSpacing"> list of web frame spacing objects.</param>
        public void WebFramelineHighlighting(ObservableCollection<object> _lstFrameSpacing)
        {
            // Clears every selection first, so only the lines picked for the current spacing end
            // up selected.
            DisplaybhdLayersProfile();
            // Only the first item of the collection is used, and only while _beVisible is false;
            // an empty collection leaves the view as it is.
            if (_lstFrameSpacing.Count > 0 && _beVisible == false)
            {
                EndFrameFilter webframe = new EndFrameFilter();
                Csrs.DataModel.Entities.WebFrameSpacing Frame = _lstFrameSpacing[0] as Csrs.DataModel.Entities.WebFrameSpacing;
                webframe._startFrame = Convert.ToDouble(Frame.StartFrame.Value);
                webframe._endFrame = Convert.ToDouble(Frame.EndFrame.Value);
                double framespace = Convert.ToDouble(Frame.NoOfFSBtwnWF.Value);
                // The remainder trims the end frame to a whole number of spacings. Example: start
                // 10, end 47, spacing 4 gives 37 % 4 = 1, so the corrected end is 46, and 46 − 10
                // = 36 is exactly 9 spacings. A spacing of 0 makes the remainder NaN, which is why
                // the branches below test framespace != 0.
                double remainder = ((webframe._endFrame-webframe._startFrame)%framespace);
                webframe._correctEndFrame = webframe._endFrame - remainder;
                // Looks for the first ruler-layer entity that the filter's start-frame predicate
                // accepts; the end-frame highlighting below is attempted only when such a line
                // exists.
                var framelineslayer = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer)).FirstOrDefault(webframe.MatchesStartFrame);
                if (framelineslayer != null)
                {
                    // The matched ruler entity is read as a Line, and its X is compared further
                    // down with ProVDecKLineStPt.X.
                    double framelinepositionX = (framelineslayer as Line).StartPoint.X;
                    // A zero end frame or zero spacing skips the end-frame highlighting but still
                    // allows the start-frame highlighting below.
                    if (webframe._endFrame != 0 && framespace != 0)
                    {
                        #region for condition A: no of frames = LCE-LCS/Frame Spacing
                        // The end frame lies an exact number of spacings from the start. Example:
                        // start 10, end 50, spacing 4 gives 40 % 4 = 0, so the line at frame 50
                        // itself is selected and its label turned red.
                        if (remainder == 0)
                        {
                            var Frameline = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer)).FirstOrDefault(webframe.MatchesEndFrame);
                            if (Frameline != null)
                            {
                                Frameline.Selected = true;
                            }
                            // LastOrDefault takes the last matching label, so if several labels
                            // match, only the most recently added one is recoloured.
                            var Frametext = m_frame2dView.Labels.LastOrDefault(webframe.LabelMatchesEndFrame);
                            if (Frametext != null)
                            {
                                Frametext.Color = Color.Red;
                            }
                        }
                        #endregion
                        #region for condition B: no of frames != LCE-LCS/Frame Spacing
                        else
                        {
                            // The ruler line at the corrected end frame is selected. No label is
                            // recoloured in this case.
                            var Frameline = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer)).FirstOrDefault(webframe.MatchesCorrectEndFrame);
                            if (Frameline != null)
                            {
                                Frameline.Selected = true;
                            }
                        }
                        #endregion
                    }
                    // The start line and its label are highlighted only when that line lies at or
                    // to the right of ProVDecKLineStPt.X.
                    if (framespace != 0 && framelinepositionX >= ProVDecKLineStPt.X)
                    {
                        if (framelineslayer != null)
                        {
                            framelineslayer.Selected = true;
                        }
                        var Frametext = m_frame2dView.Labels.LastOrDefault(webframe.LabelMatchesStartFrame);
                        if (Frametext != null)
                        {
                            Frametext.Color = Color.Red;
                        }
                    }
                }
                // Redraws so the new selection and label colours show. This runs even when no
                // ruler line matched.
                m_frame2dView.Invalidate();
            }
        }
        /// <summary>
        ///  This method renders the mid section symbols in the Profile and Plane view according to the frame spacing.
        ///  This method draws the AP, FP and mid section lines and the mid section symbol at the end of the mid section line.
        /// </summary>
        /// <param name="LPP">Length Between Perpendiculars.</param>
        /// <param name="DLL">Draught at AP.</param>
        /// <param name="mouldedBreadth">Moulded breadth.</param>
        /// <param name="RL">Ruller Length.</param>
        /// <param name="APtoAE">Distance from AP to AE.</param>
        /// <param name="view">View i.e Profile view or a plane view.</param>
        public void InitializeViewPort(double LPP, double DLL, double mouldedBreadth, double RL, double APtoAE, string view)
        {
            // Remove replesentations and mid section symbols each time the frame spacing is changed
            DeleteLayerEntities(m_frame2dView.Layers.IndexOf(representationLayer));
            // Both layers are emptied before redrawing, so repeated calls replace the AP, FP and
            // midship lines and the symbol instead of stacking copies. The ruler layer is not
            // cleared here.
            DeleteLayerEntities(m_frame2dView.Layers.IndexOf(midSectionSymbol));

            // The view name must match "Profile" or "Plane" exactly; the other view's label list
            // is removed from the viewport and emptied. Any other name leaves both lists alone,
            // and the AP and FP labels created below are then stored in neither list.
            if (view == "Profile")
            {
                RemoveLables(_planeViewLabel);
            }
            else if (view == "Plane")
            {
                RemoveLables(_profileViewLabels);
            }
            // Add the Ruler layer used in the frame spacing section
            if (!m_frame2dView.Layers.Contains(rulerLayer))
            {
                // The ruler layer is added once; the Layers.IndexOf(rulerLayer) lookups in the
                // other methods rely on it being present.
                m_frame2dView.Layers.Add(rulerLayer);
            }

            Color LineColor = Color.RoyalBlue;
            float myLayerLWeight = 1.5f;
            // Line weight and dash pattern are set only when the layer is first added, so they
            // persist across later calls.
            if (!m_frame2dView.Layers.Contains(representationLayer))
            {
                m_frame2dView.Layers.Add(representationLayer);
                float[] linePattern = new float[] { 5f, -2f, 1f, -2f };
                representationLayer.LineTypePattern = linePattern;
                representationLayer.LineWeight = myLayerLWeight;
            }
            if (!m_frame2dView.Layers.Contains(midSectionSymbol))
            {
                m_frame2dView.Layers.Add(midSectionSymbol);
            }
            #region "Vertical Line on AP on the representation Line"
            // Every vertical reference line starts 2 units below ReferenceY and rises by
            // GetOffset(mouldedBreadth + 7). Example: a breadth of 32 gives 39, rounded to 35, so
            // the line spans ReferenceY − 2 to ReferenceY + 33.
            Point MidSectionLinePoint = new Point(ReferenceX, ReferenceY - 2);

            Point MidSectionLinePoint2 = new Point(ReferenceX, ReferenceY - 2 + GetOffset(mouldedBreadth + 7));
            // Two identical AP lines are created, and both are added to the representation layer.
            _proVAPLine = new Line(MidSectionLinePoint, MidSectionLinePoint2);
            _proVAPBhdLine = new Line(MidSectionLinePoint, MidSectionLinePoint2);
            m_frame2dView.Entities.Add(_proVAPLine, m_frame2dView.Layers.IndexOf(representationLayer), LineColor);
            m_frame2dView.Entities.Add(_proVAPBhdLine, m_frame2dView.Layers.IndexOf(representationLayer), LineColor);
            // Regenerated at tolerance 0.01 and made non-selectable so picking in the viewport
            // skips the reference lines.
            _proVAPLine.Regen(0.01);
            _proVAPLine.Selectable = false;
            _proVAPBhdLine.Regen(0.01);
            _proVAPBhdLine.Selectable = false;

            #endregion

            #region "Symbol AP"


            // The label sits 2 units left of and 2 units above the top end of the AP line. This
            // method only adds it to a list; it reaches m_frame2dView.Labels when that list is
            // added, as ShowLables does.
            var labelAPLeader = new TextOnly(_proVAPLine.EndPoint.X - 2, _proVAPLine.EndPoint.Y + 2, 0, "AP", _textonlyFont, Color.Black);

            if (view == "Profile")
            {
                _profileViewLabels.Add(labelAPLeader);
            }
            else if (view == "Plane")
            {
                _planeViewLabel.Add(labelAPLeader);
            }
            labelAPLeader.Selectable = false;


            #endregion
            #region "Vertical Line on FP on the representation Line"


            // FP is placed LPP units to the right of AP, at the same heights as the AP line.
            Point MidSectionLinePointFp = new Point(ReferenceX + LPP, ReferenceY - 2);
            Point MidSectionLinePointFp2 = new Point(ReferenceX + LPP, ReferenceY - 2 + GetOffset(mouldedBreadth + 7));
            _proVFPLine = new Line(MidSectionLinePointFp,
                MidSectionLinePointFp2);
            _proVFPBhdLine = new Line(MidSectionLinePointFp,
                MidSectionLinePointFp2);
            m_frame2dView.Entities.Add(_proVFPLine, m_frame2dView.Layers.IndexOf(representationLayer), LineColor);
            m_frame2dView.Entities.Add(_proVFPBhdLine, m_frame2dView.Layers.IndexOf(representationLayer), LineColor);
            _proVFPLine.Regen(0.01);
            _proVFPLine.Selectable = false;
            _proVFPBhdLine.Regen(0.01);
            _proVFPBhdLine.Selectable = false;

            // Keeps the FP X position (ReferenceX + LPP) in a field for use outside this method.
            _fpxPoint = _proVFPLine.StartPoint.X;
            #endregion
            #region "Symbol FP"
            var labelFPLeader = new TextOnly(_proVFPLine.EndPoint.X - 2, _proVFPLine.EndPoint.Y + 2, 0, "FP", _textonlyFont, Color.Black);
            if (view == "Profile")
            {
                _profileViewLabels.Add(labelFPLeader);
            }
            else if (view == "Plane")
            {
                _planeViewLabel.Add(labelFPLeader);
            }
            labelFPLeader.Selectable = false;

            #endregion

            #region "Absolute Vertical Line midship"


            // The midship line is placed at half the ruler length plus the AP-to-AE distance.
            // Example: RL 200 and APtoAE 5 give ReferenceX + 105. Unlike AP and FP, only one line
            // is drawn here.
            Point MidSectionLinePointAPtoAE = new Point(ReferenceX + RL / 2 + APtoAE, ReferenceY - 2);
            Point MidSectionLinePointAPtoAE2 = new Point(ReferenceX + RL / 2 + APtoAE, ReferenceY - 2 + GetOffset(mouldedBreadth + 7));
            _proVMiDSectionLine = new Line(MidSectionLinePointAPtoAE, MidSectionLinePointAPtoAE2);
            m_frame2dView.Entities.Add(_proVMiDSectionLine, m_frame2dView.Layers.IndexOf(representationLayer), LineColor);
            _proVMiDSectionLine.Regen(0.01);
            _proVMiDSectionLine.Selectable = false;


            #endregion

            #region Mid Section Line Symbol PROFILE VIEW


            // Every offset of the symbol is multiplied by this factor, so for LPP ≥ 250 the symbol
            // grows by 25%; for example, the circle radius becomes 2.5 instead of 2.
            double multiplierDistance = 1;
            if (LPP >= 250)
                multiplierDistance = 1.25;
            else
                multiplierDistance = 1;
            // The symbol is centred 4·m above the top end of the midship line. This arc's three
            // points share X = top X − 2.1·m, at heights +4·m, +2·m and +6·m.
            Arc ProArcTop = new Arc(Plane.XY,

                new Point2D((_proVMiDSectionLine.EndPoint.X - (2.1 * multiplierDistance)), (_proVMiDSectionLine.EndPoint.Y + (4 * multiplierDistance))),
                new Point2D((_proVMiDSectionLine.EndPoint.X - (2.1 * multiplierDistance)), (_proVMiDSectionLine.EndPoint.Y + (2 * multiplierDistance))),
                new Point2D((_proVMiDSectionLine.EndPoint.X - (2.1 * multiplierDistance)), (_proVMiDSectionLine.EndPoint.Y + (6 * multiplierDistance))));
            ProArcTop.RegenMode = regenType.SelectableOnly;
            ProArcTop.Regen(0.01);
            m_frame2dView.Entities.Add(ProArcTop, m_frame2dView.Layers.IndexOf(midSectionSymbol));
            ProArcTop.Selectable = false;
            // The vertical stroke runs from +1.5·m to +6.5·m. The circle spans +2·m to +6·m, so
            // the stroke extends 0.5·m beyond it at each end.
            Line ProVerticalLine = new Line(
                    new Point(_proVMiDSectionLine.EndPoint.X, _proVMiDSectionLine.EndPoint.Y + (1.5 * multiplierDistance)),
                    new Point(_proVMiDSectionLine.EndPoint.X, _proVMiDSectionLine.EndPoint.Y + (6.5 * multiplierDistance)));
            m_frame2dView.Entities.Add(ProVerticalLine, m_frame2dView.Layers.IndexOf(midSectionSymbol));
            ProVerticalLine.Selectable = false;

            // The horizontal stroke runs from −3·m to +3·m at the centre height, 1·m past the
            // circle on each side.
            Line ProHorizontalLine = new Line(new Point((_proVMiDSectionLine.EndPoint.X - (3 * multiplierDistance)), (_proVMiDSectionLine.EndPoint.Y + (4 * multiplierDistance))),
                new Point((_proVMiDSectionLine.EndPoint.X + (3 * multiplierDistance)), (_proVMiDSectionLine.EndPoint.Y + (4 * multiplierDistance))));
            m_frame2dView.Entities.Add(ProHorizontalLine, m_frame2dView.Layers.IndexOf(midSectionSymbol));
            ProHorizontalLine.Selectable = false;

            // Mirror of the top arc, placed 2.1·m right of centre, with its last two points in the
            // opposite order.
            Arc ProArcBottom = new Arc(Plane.XY,
                    new Point2D((_proVMiDSectionLine.EndPoint.X + (2.1 * multiplierDistance)), (_proVMiDSectionLine.EndPoint.Y + (4 * multiplierDistance))),
                    new Point2D((_proVMiDSectionLine.EndPoint.X + (2.1 * multiplierDistance)), (_proVMiDSectionLine.EndPoint.Y + (6 * multiplierDistance))),
                    new Point2D((_proVMiDSectionLine.EndPoint.X + (2.1 * multiplierDistance)), (_proVMiDSectionLine.EndPoint.Y + (2 * multiplierDistance))));
            ProArcBottom.RegenMode = regenType.SelectableOnly;
            ProArcBottom.Regen(0.01);
            m_frame2dView.Entities.Add(ProArcBottom, m_frame2dView.Layers.IndexOf(midSectionSymbol));
            ProArcBottom.Selectable = false;
            // Circle at the symbol centre with radius 2·m.
            Circle circle = new
                Circle(new Point(_proVMiDSectionLine.EndPoint.X, _proVMiDSectionLine.EndPoint.Y + (4 * multiplierDistance)), 2 * multiplierDistance);
            circle.Regen(0.01);
            circle.RegenMode = regenType.SelectableOnly;
            m_frame2dView.Entities.Add(circle, m_frame2dView.Layers.IndexOf(midSectionSymbol));
            circle.Selectable = false;

            #endregion
        }
        /// <summary>
        /// Snaps a value to the number ending in 5 within the same ten. Examples: 39 gives 35, 42
        /// gives 45, 35 stays 35, and 39.5 gives 35 because the fractional part is removed with the
        /// remainder.
        /// </summary>
        private double GetOffset(double p)
        {
            if (p % 10 != 5)
            {
                p = p - (p % 10) + 5;
            }
            return p;
        }
        /// <summary>
        /// Method  deselctes all entities in Profile view
        /// </summary>
        public void DisplaybhdLayersProfile()
        {
            // Works on a list copy of the entities and clears only entity selection; label colours
            // are left unchanged.
            m_frame2dView.Entities.ToList().ForEach(p =>
            {
                p.Selected = false;
            });
        }
        /// <summary>
        /// Method to remove the entities with the specified id name from m_frame2dView.
        /// </summary>
        public void RemoveLongLine()
        {
            // Collects entities whose EntityData is an EntityData whose GetName returns
            // "LongRulerLine". They are gathered into a list first, so the removal loop does not
            // change the collection it is enumerating.
            List<Entity> longLine = (from p in m_frame2dView.Entities
                                     where p.EntityData != null && p.EntityData is EntityData && (p.EntityData as EntityData).GetName() != null
                                     && (p.EntityData as EntityData).GetName() == "LongRulerLine"
                                     select p).ToList();

            foreach (Entity p in longLine)
            {
                m_frame2dView.Entities.Remove(p);
            }
            // Removal is followed by deselecting all remaining entities.
            DisplaybhdLayersProfile();
        }
        /// <summary>
        ///  Method to remove the given labels from the viewport and clear the list.
        /// </summary>
        public void RemoveLables(LabelList labelList)
        {
            // A null or empty list is ignored. Each label is taken out of the viewport, and then
            // the list itself is emptied, so the labels cannot be shown again; HideLables keeps
            // them instead.
            if (labelList != null && labelList.Count() > 0)
            {
                foreach (Label label in labelList)
                {
                    m_frame2dView.Labels.Remove(label);
                }
                labelList.RemoveRange(0, labelList.Count);
            }
        }
        /// <summary>
        /// Removes the labels from the viewport but keeps the list intact, so ShowLables can put
        /// the same labels back later.
        /// </summary>
        public void HideLables(LabelList labelList)
        {
            if (labelList != null && labelList.Count() > 0)
            {
                foreach (Label label in labelList)
                {
                    m_frame2dView.Labels.Remove(label);
                }
            }
        }
        /// <summary>
        /// Only the first and last labels are checked. The whole list is added only when neither of
        /// them is in the viewport, so calling this twice does not add the labels twice.
        /// </summary>
        public void ShowLables(LabelList labelList)
        {
            if (labelList != null && labelList.Count() > 0)
            {
                int index1 = m_frame2dView.Labels.IndexOf(labelList[0]);
                int index2 = m_frame2dView.Labels.IndexOf(labelList[labelList.Count - 1]);
                if (index1 < 0 && index2 < 0)
                {
                    m_frame2dView.Labels.AddRange(labelList);
                }
            }
        }

        /// <summary>
        /// Method to Refreh the BHD Profile view.
        /// </summary>
        public void RefreshBHDProfile()
        {
            // Each layer's entities are deleted together with the dictionary that tracks them,
            // keeping the dictionaries in step with what is drawn.
            DeleteLayerEntities(m_frame2dView.Layers.IndexOf(bhdLayerProfile));
            _dictBHlinesProfile.Clear();
            DeleteLayerEntities(m_frame2dView.Layers.IndexOf(cargoLayerProfile));
            _dictPlanarsProfile.Clear();
            RemoveLables(_bcBulkHeadLabels);
            m_frame2dView.Refresh();
            // After the redraw, every ruler-layer entity is deselected, removing any web-frame
            // highlighting.
            foreach (Entity entity in m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer)))
            {
                m_frame2dView.Entities[m_frame2dView.Entities.IndexOf(entity)].Selected = false;
            }
        }
        /// <summary>
        /// Method to Refreh the BHD Plane view.
        /// </summary>
        public void RefreshBHDPlane()
        {
            // The dotted bulkhead layer is cleared as well. The label list removed here is the
            // same one RefreshBHDDHOT removes.
            DeleteLayerEntities(m_frame2dView.Layers.IndexOf(bhdLayerPlane));
            DeleteLayerEntities(m_frame2dView.Layers.IndexOf(bhdLayerDotted));
            _dictBHlinesPlane.Clear();
            DeleteLayerEntities(m_frame2dView.Layers.IndexOf(cargoLayerPlane));
            _dictPlanarsPlane.Clear();
            RemoveLables(_dhotBulkHeadLabels);
            m_frame2dView.Refresh();
            foreach (Entity entity in m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer)))
            {
                m_frame2dView.Entities[m_frame2dView.Entities.IndexOf(entity)].Selected = false;
            }
        }
        /// <summary>
        /// Method to Refreh the BHD DHOT view.
        /// </summary>
        public void RefreshBHDDHOT()
        {
            // The DHOT refresh clears the same plane, dotted and cargo layers as RefreshBHDPlane,
            // so either refresh also removes what the other view drew on those layers. It then
            // empties the three DHOT tank dictionaries.
            DeleteLayerEntities(m_frame2dView.Layers.IndexOf(bhdLayerPlane));
            DeleteLayerEntities(m_frame2dView.Layers.IndexOf(bhdLayerDotted));
            _dictBHlinesDHOT.Clear();
            DeleteLayerEntities(m_frame2dView.Layers.IndexOf(cargoLayerPlane));
            _dictPlanarsDHOTCenterTank.Clear();
            _dictPlanarsDHOTSidePTank.Clear();
            _dictPlanarsDHOTSideSTank.Clear();
            // Here the redraw happens before the labels are removed, which is the reverse of the
            // order in the other two refresh methods.
            m_frame2dView.Refresh();
            RemoveLables(_dhotBulkHeadLabels);
            foreach (Entity entity in m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer)))
            {
                m_frame2dView.Entities[m_frame2dView.Entities.IndexOf(entity)].Selected = false;
            }
        }
    }
}
