/*
 * Draws the corrugation-direction mark and the frame-number lines for one bulkhead in a 2D frame
 * view, and only when the current ship type is bulk carrier or tanker. DrawCorrDirection is the
 * entry point. It picks DrawFwd, DrawAft or DrawMiddle from the bulkhead's CorrDirection, then
 * calls DrawAftFN and DrawFwdFN, and finally invalidates the viewport so the new entities show.
 * Every drawer reads the bulkhead record from BulkheadInfoCollection by index and its profile line
 * from _dictBHlinesProfile under key index + 1, and draws nothing when that key is missing.
 * Heights are offsets from the profile line's start point in fractions of _mouldedD, plus a 0.5
 * shift chosen by comparing AfterHeight with ForwardHeight.
 */
using System;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using System.Windows.Controls;
using System.Windows.Media;
using Csrs.Common.CommonEntities;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using C = Csrs.Common.CommonEntities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Point = System.Windows.Point;
using Line = devDept.Eyeshot.Entities.Line;
using Color = System.Drawing.Color;

namespace Csrs.Modeler.Sketcher
{
    using Enumeration = Csrs.Common.CommonEntities.Enumeration;
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        /// <summary>
        /// This method handles the draw fN of Forward Frame
        /// </summary>
        /// <param name="index">index of Forward FN collection</param>
        /// <param name="propertyName">name of the property</param>
        private void DrawFwdFN(int index, string propertyName)
        {
            // referenceY stays 0 when AfterHeight equals ForwardHeight; here it becomes 0.5 only
            // when the forward height is greater, which is the reverse of DrawAftFN's choice.
            double referenceY = 0;
            BulkheadInformation bulkheadInformation = (BulkheadInformation)BulkheadInfoCollection[index];
            // GetFN yields a nullable position; with no value the frame-matching branch is skipped
            // and the plain vertical line further down is drawn instead.
            var ForwardFrame = GetFN(
              bulkheadInformation.ForwardFN);
            if (CurrentShipType() == C.Enumeration.ShipType.BulkCarrier || CurrentShipType() == C.Enumeration.ShipType.Tanker)
            {
                // FirstbulkheadXPos is called with the same index and property name before any
                // line is built.
                FirstbulkheadXPos(index, propertyName);
                if (bulkheadInformation.AfterHeight.Nvalue > bulkheadInformation.ForwardHeight.Nvalue)
                {
                    referenceY = 0.0;
                }
                else if (bulkheadInformation.AfterHeight.Nvalue < bulkheadInformation.ForwardHeight.Nvalue)
                {
                    referenceY = 0.5;
                }

                // Because of the && short-circuit, IsCorrugatedBHD.Value is only read when a
                // forward frame position exists.
                if (ForwardFrame.HasValue && bulkheadInformation.IsCorrugatedBHD.Value)
                {
                    // Finds the first viewport entity whose start X lies within ZeroTolerance of
                    // the frame position; each entity is cast to Line for this test.
                    var frameLine = m_frame2dView.Entities.FirstOrDefault(e => Math.Abs(((Line)e).StartPoint.X - ForwardFrame.Value) < ZeroTolerance);
                    if (frameLine != null)
                    {
                        // Despite its name, height holds the X coordinate of the matched frame
                        // line and becomes the end X of the new line, so the line runs from the
                        // bulkhead over to that frame.
                        double height = ((Line)frameLine).StartPoint.X;
                        Line line;
                        // Profile lines are keyed one above the collection index, so collection
                        // entry 0 uses key 1; with no such key nothing is drawn.
                        if (_dictBHlinesProfile.ContainsKey(index + 1))
                        {
                            Line fwdBhdLine = _dictBHlinesProfile[index + 1];

                            if (bulkheadInformation.CorrDirection.Value == Enumeration.CorrDirectionTypes.Both)
                            {
                                // Worked example: with _mouldedD = 20, a fwdBhdLine start of (10,
                                // 0) and referenceY 0.5, the Both case runs from (10.5, 5.5) to
                                // (height, 2); Fore would start at X 10 and any other direction at
                                // X 11.
                                line = new Line((fwdBhdLine.StartPoint.X + 0.5), referenceY + fwdBhdLine.StartPoint.Y + (2.5 * (_mouldedD / 10)), height, fwdBhdLine.StartPoint.Y + (_mouldedD / 10));

                            }
                            else if (bulkheadInformation.CorrDirection.Value == Enumeration.CorrDirectionTypes.Fore)
                            {
                                line = new Line((fwdBhdLine.StartPoint.X), referenceY + fwdBhdLine.StartPoint.Y + (2.5 * (_mouldedD / 10)), height, fwdBhdLine.StartPoint.Y + (_mouldedD / 10));
                            }
                            else
                            {
                                line = new Line((fwdBhdLine.StartPoint.X + 1), referenceY + fwdBhdLine.StartPoint.Y + (2.5 * (_mouldedD / 10)), height, fwdBhdLine.StartPoint.Y + (_mouldedD / 10));
                            }
                            // The line goes on the bulkhead info layer, and EntityData then tags
                            // it with the collection index and property name so a selected line
                            // can be traced back to this bulkhead field.
                            m_frame2dView.Entities.Add(line, m_frame2dView.Layers.IndexOf(bhdInfoLayer));
                            line.EntityData = new EntityData() { _EntityNo = index, _PropertyType = propertyName };
                            line.Selectable = true;
                            // Unless _retainUSFlag is set, the new line is left selected.
                            if (!_retainUSFlag)
                            {
                                line.Selected = true;
                            }
                        }
                    }
                }
                else
                {
                    // With no matched frame or a non-corrugated bulkhead, a vertical line is drawn
                    // at the same X offsets, from 0.25 down to 0.1 of _mouldedD above the start
                    // point; referenceY is not applied here.
                    if (_dictBHlinesProfile.ContainsKey(index + 1))
                    {
                        Line fwdBhdLine = _dictBHlinesProfile[index + 1];
                        Line line;

                        if (bulkheadInformation.CorrDirection.Value == Enumeration.CorrDirectionTypes.Both)
                        {
                            // For example, with _mouldedD = 20 and a start of (10, 0) this runs
                            // from (10.5, 5) down to (10.5, 2).
                            line = new Line((fwdBhdLine.StartPoint.X + 0.5), (fwdBhdLine.StartPoint.Y + (2.5 * (_mouldedD / 10))), (fwdBhdLine.StartPoint.X + 0.5), (fwdBhdLine.StartPoint.Y + (_mouldedD / 10)));
                        }
                        else if (bulkheadInformation.CorrDirection.Value == Enumeration.CorrDirectionTypes.Fore)
                        {
                            line = new Line(fwdBhdLine.StartPoint.X, (fwdBhdLine.StartPoint.Y + (2.5 * (_mouldedD / 10))), fwdBhdLine.StartPoint.X, (fwdBhdLine.StartPoint.Y + (_mouldedD / 10)));
                        }
                        else
                        {
                            line = new Line((fwdBhdLine.StartPoint.X + 1), (fwdBhdLine.StartPoint.Y + (2.5 * (_mouldedD / 10))), (fwdBhdLine.StartPoint.X + 1), (fwdBhdLine.StartPoint.Y + (_mouldedD / 10)));
                        }
                        m_frame2dView.Entities.Add(line, m_frame2dView.Layers.IndexOf(bhdInfoLayer));
                        line.EntityData = new EntityData() { _EntityNo = index, _PropertyType = propertyName };
                        line.Selectable = true;
                        if (!_retainUSFlag)
                        {
                            line.Selected = true;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// This method handles the draw fN of After Frame
        /// </summary>
        /// <param name="index">index of After FN collection</param>
        /// <param name="propertyName">name of the property</param>
        private void DrawAftFN(int index, string propertyName)
        {
            // referenceY is 0.5 when AfterHeight is greater, mirroring DrawFwdFN; equal heights
            // leave it at 0.
            double referenceY = 0;
            BulkheadInformation bulkheadInformation = (BulkheadInformation)BulkheadInfoCollection[index];
            var AfterFrame = GetFN(
            bulkheadInformation.AfterFN);
            if (CurrentShipType() == C.Enumeration.ShipType.BulkCarrier || CurrentShipType() == C.Enumeration.ShipType.Tanker)
            {
                FirstbulkheadXPos(index, propertyName);
                if (bulkheadInformation.AfterHeight.Nvalue > bulkheadInformation.ForwardHeight.Nvalue)
                {
                    referenceY = 0.5;
                }
                else if (bulkheadInformation.AfterHeight.Nvalue < bulkheadInformation.ForwardHeight.Nvalue)
                {
                    referenceY = 0.0;
                }
                // Unlike DrawFwdFN there is no else branch, so nothing is drawn when the aft frame
                // position is missing or the bulkhead is not corrugated.
                if (AfterFrame.HasValue && bulkheadInformation.IsCorrugatedBHD.Value)
                {
                    var frameLine = m_frame2dView.Entities.FirstOrDefault(e => Math.Abs(((Line)e).StartPoint.X - AfterFrame.Value) < ZeroTolerance);
                    if (frameLine != null)
                    {
                        Line line;
                        // height is the X of the matched frame line and is used as the end X of
                        // the new line.
                        double height = ((Line)frameLine).StartPoint.X;
                        if (_dictBHlinesProfile.ContainsKey(index + 1))
                        {
                            Line aftBhdLine = _dictBHlinesProfile[index + 1];

                            if (bulkheadInformation.CorrDirection.Value == Enumeration.CorrDirectionTypes.Both)
                            {
                                // Offsets go aft, toward negative X: -0.5 for Both, 0 for Aft, -1
                                // otherwise. For example, a start of (10, 0), _mouldedD 20 and
                                // referenceY 0.5 give Both a line from (9.5, 5.5) to (height, 2).
                                line = new Line((aftBhdLine.StartPoint.X - 0.5), referenceY + aftBhdLine.StartPoint.Y + (2.5 * (_mouldedD / 10)), height, aftBhdLine.StartPoint.Y + (_mouldedD / 10));
                            }
                            else if (bulkheadInformation.CorrDirection.Value == Enumeration.CorrDirectionTypes.Aft)
                            {
                                line = new Line((aftBhdLine.StartPoint.X), referenceY + aftBhdLine.StartPoint.Y + (2.5 * (_mouldedD / 10)), height, aftBhdLine.StartPoint.Y + (_mouldedD / 10));
                            }
                            else
                            {
                                line = new Line((aftBhdLine.StartPoint.X - 1), referenceY + aftBhdLine.StartPoint.Y + (2.5 * (_mouldedD / 10)), height, aftBhdLine.StartPoint.Y + (_mouldedD / 10));
                            }
                            m_frame2dView.Entities.Add(line, m_frame2dView.Layers.IndexOf(bhdInfoLayer));
                            line.EntityData = new EntityData() { _EntityNo = index, _PropertyType = propertyName };
                            line.Selectable = true;
                            if (!_retainUSFlag)
                            {
                                line.Selected = true;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This method handles the draw corr Direction
        /// </summary>
        /// <param name="index">index of the collection</param>
        private void DrawCorrDirection(int index)
        {
            // A CorrDirection other than Fore, Aft or Both draws nothing and only refreshes the
            // view.
            var corrDirEnum = ((BulkheadInformation)(BulkheadInfoCollection[index])).CorrDirection.Value;
            if (corrDirEnum == Enumeration.CorrDirectionTypes.Fore)
            {
                // The direction mark is drawn first under the corr-direction property name, then
                // both frame-number lines under their own property names, so each entity's
                // EntityData records which field it belongs to.
                DrawFwd(index, m_strCorrDirection);
                DrawAftFN(index, m_strAfterFN);
                DrawFwdFN(index, m_strForwardFN);
            }
            else if (corrDirEnum == Enumeration.CorrDirectionTypes.Aft)
            {
                DrawAft(index, m_strCorrDirection);
                DrawAftFN(index, m_strAfterFN);
                DrawFwdFN(index, m_strForwardFN);
            }
            else if (corrDirEnum == Enumeration.CorrDirectionTypes.Both)
            {
                DrawMiddle(index, m_strCorrDirection);
                DrawAftFN(index, m_strAfterFN);
                DrawFwdFN(index, m_strForwardFN);
            }
            // Invalidate(true) makes the viewport repaint with the entities just added.
            m_frame2dView.Invalidate(true);
        }

        /// <summary>
        /// This method handles the draw aft of Eyeshot viewport
        /// </summary>
        /// <param name="index">index of the collection</param>
        /// <param name="propertyName">Name of the property</param>
        private void DrawAft(int index, string propertyName)
        {
            if (CurrentShipType() == C.Enumeration.ShipType.BulkCarrier || CurrentShipType() == C.Enumeration.ShipType.Tanker)
            {
                FirstbulkheadXPos(index, propertyName);
                // result1 lifts the point shifted aft when AfterHeight is greater, and result2
                // lifts the point at the profile X when ForwardHeight is greater; equal heights
                // leave both at 0.
                double result1 = 0.0, result2 = 0.0;
                if (((BulkheadInformation)BulkheadInfoCollection[index]).AfterHeight.Nvalue > ((BulkheadInformation)BulkheadInfoCollection[index]).ForwardHeight.Nvalue)
                {
                    result1 = 0.5;
                    result2 = 0.0;
                }
                else if (((BulkheadInformation)BulkheadInfoCollection[index]).AfterHeight.Nvalue < ((BulkheadInformation)BulkheadInfoCollection[index]).ForwardHeight.Nvalue)
                {
                    result1 = 0.0;
                    result2 = 0.5;
                }
                if (_dictBHlinesProfile.ContainsKey(index + 1))
                {
                    Line bhdLine = _dictBHlinesProfile[index + 1];

                    // The mark is three lines. The first runs parallel to the profile line,
                    // shifted 1 aft, and tops out 0.25 _mouldedD above the start point plus
                    // result1. The second retraces the profile line from its end point to the
                    // start X at ReferenceY. The third joins the two tops. For example, with
                    // _mouldedD 20, a start of (10, 0) and AfterHeight greater, the shifted top is
                    // (9, 5.5) and the joining line ends at (10, 5).
                    Line bhdLineleft = new Line(bhdLine.EndPoint.X - 1, bhdLine.EndPoint.Y, bhdLine.StartPoint.X - 1,
                    result1 + bhdLine.StartPoint.Y + (2.5 * (_mouldedD / 10)));
                    // Each line is passed to AddLowerStoolEntity together with the index and
                    // property name.
                    AddLowerStoolEntity(bhdLineleft, index, propertyName);
                    Line bhdLineright = new Line(bhdLine.EndPoint.X, bhdLine.EndPoint.Y, bhdLine.StartPoint.X,
                    ReferenceY);
                    AddLowerStoolEntity(bhdLineright, index, propertyName);

                    Line bhdLineBetween = new Line(bhdLine.StartPoint.X - 1, result1 + bhdLine.StartPoint.Y + (2.5 * (_mouldedD / 10)), bhdLine.StartPoint.X,
                    result2 + bhdLine.StartPoint.Y + (2.5 * (_mouldedD / 10)));
                    AddLowerStoolEntity(bhdLineBetween, index, propertyName);
                }
            }
        }

        /// <summary>
        /// This method handles the draw fwd of Eyeshot Viewport
        /// </summary>
        /// <param name="index">index of the collection</param>
        /// <param name="propertyName">Name of the property</param>
        private void DrawFwd(int index, string propertyName)
        {
            if (CurrentShipType() == C.Enumeration.ShipType.BulkCarrier || CurrentShipType() == C.Enumeration.ShipType.Tanker)
            {
                FirstbulkheadXPos(index, propertyName);
                double result1 = 0.0, result2 = 0.0;
                if (((BulkheadInformation)BulkheadInfoCollection[index]).AfterHeight.Nvalue > ((BulkheadInformation)BulkheadInfoCollection[index]).ForwardHeight.Nvalue)
                {
                    result1 = 0.5;
                    result2 = 0.0;
                }
                else if (((BulkheadInformation)BulkheadInfoCollection[index]).AfterHeight.Nvalue < ((BulkheadInformation)BulkheadInfoCollection[index]).ForwardHeight.Nvalue)
                {
                    result1 = 0.0;
                    result2 = 0.5;
                }
                if (_dictBHlinesProfile.ContainsKey(index + 1))
                {
                    Line bhdLine = _dictBHlinesProfile[index + 1];

                    // This mirrors DrawAft but shifts 1 forward, toward positive X; here result2
                    // lifts the shifted top and result1 the top at the profile X. For example,
                    // with _mouldedD 20, a start of (10, 0) and ForwardHeight greater, the shifted
                    // top is (11, 5.5) and the joining line ends at (10, 5).
                    Line bhdLineleft = new Line(bhdLine.EndPoint.X + 1, bhdLine.EndPoint.Y, bhdLine.StartPoint.X + 1,
                    result2 + bhdLine.StartPoint.Y + (2.5 * (_mouldedD / 10)));
                    AddLowerStoolEntity(bhdLineleft, index, propertyName);
                    Line bhdLineright = new Line(bhdLine.EndPoint.X, bhdLine.EndPoint.Y, bhdLine.StartPoint.X,
                    ReferenceY);
                    AddLowerStoolEntity(bhdLineright, index, propertyName);

                    // The joining line runs from the top of the shifted line back to the profile
                    // line's X.
                    Line bhdLineBetween = new Line(bhdLine.StartPoint.X + 1, result2 + bhdLine.StartPoint.Y + (2.5 * (_mouldedD / 10)), bhdLine.StartPoint.X,
                    result1 + bhdLine.StartPoint.Y + (2.5 * (_mouldedD / 10)));
                    AddLowerStoolEntity(bhdLineBetween, index, propertyName);
                }
            }
        }
    }
}
