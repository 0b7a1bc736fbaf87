/*
 * Draws and highlights bulkheads and cargo spaces on the frame 2D view. The highlight methods
 * clear the earlier pick, put a raised mark on the bulkhead's ruler tick and queue red text
 * labels; the caller adds those labels to the view. The other methods add bulkhead lines and cargo
 * surfaces and keep each one in a caller's dictionary keyed by bulkhead number. A new entity
 * removes the one already stored under its key, both from the view and from the dictionary.
 * Whether an entity can be picked depends on what Holders.InstanceHolder0473.GetSelectedItem(this)
 * returns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimFrameViewport
    {
        /// <summary>
        /// The labels go into labelList and are not added to the view here. For example, with the
        /// frame line starting at Y = 0, the first bulkhead gets "Aft Peak" at Y = -10 and "BHD" at
        /// Y = -13 - _offset; any other bulkhead gets "BHD" plus counter at Y = -10.
        /// </summary>
        void HighLightBHDBC(Line frameLine, int bhIndex, int counter,
            int? frameNo, Layer bhdLayer, LabelList labelList)
        {
            Holders.SingletonHolder0533.ClearSelection(this);
            // The query is deferred, so each ToList runs it again. The second pass therefore finds
            // only entities that are still selected after the recolouring, which still covers
            // every entity that needs deselecting.
            var entities = m_frame2dView.Entities.ToList()
                .Where(p => p.Color == System.Drawing.Color.Red || p.Selected);
            entities.ToList().ForEach(p => p.Color = System.Drawing.Color.Black);
            entities.ToList().ForEach(p => p.Selected = false);
            // The mark is a 10-unit vertical line rising from the tick's start point. It is drawn
            // on the bulkhead layer and tagged "LongRulerLine".
            _selectedRuler1 = new Line(frameLine.StartPoint.X, frameLine.StartPoint.Y,
                frameLine.StartPoint.X, frameLine.StartPoint.Y + 10);
            _selectedRuler1.EntityData = new EntityData {
                ItemInfo = "LongRulerLine"
            };
            m_frame2dView.Entities.Add(_selectedRuler1, m_frame2dView.Layers.IndexOf(bhdLayer));
            _selectedRuler1.Selected = true;
            frameLine.Selected = true;
            // Only the first label whose text equals the frame number is turned red.
            var label = m_frame2dView.Labels.FirstOrDefault(p => (p as TextOnly)?.Text == frameNo.ToString());
            if (label != null)
            {
                (label as TextOnly).Color = System.Drawing.Color.Red;
            }
            var alignment = System.Drawing.ContentAlignment.MiddleCenter;
            // The Tanker alignment applies only to the two aft-peak labels; the else branch always
            // centres its label.
            if (Holders.ConstantHolder063.GetShipType(Holders.Holder1243.GetShipInfo()) == Enumeration.ShipType.Tanker)
            {
                alignment = System.Drawing.ContentAlignment.MiddleLeft;
            }
            if (bhIndex == 0)
            {
                var label1 = new TextOnly(frameLine.StartPoint.X, frameLine.StartPoint.Y - 10, 0, "Aft Peak",
                    _textonlyFont, System.Drawing.Color.Red, alignment);
                var label2 = new TextOnly(frameLine.StartPoint.X, frameLine.StartPoint.Y - 13 - _offset, 0,
                    "BHD", _textonlyFont, System.Drawing.Color.Red, alignment);
                labelList.Add(label1);
                labelList.Add(label2);
            }
            else
            {
                var label3 = new TextOnly(frameLine.StartPoint.X, frameLine.StartPoint.Y - 10, 0, "BHD" + counter,
                    _textonlyFont, System.Drawing.Color.Red, System.Drawing.ContentAlignment.MiddleCenter);
                labelList.Add(label3);
            }
        }

        /// <summary>
        /// Marks the ruler tick in the same way as HighLightBHDBC. The single label "BHD A" plus
        /// counter sits at Y - 14 and is collected in _dhotBulkHeadLabels.
        /// </summary>
        void HighLightBHDDHOT(Line frameLine, int bhIndex, int counter, int? frameNo,
            Layer bhdLayer)
        {
            Holders.SingletonHolder0533.ClearSelection(this);
            var entities = m_frame2dView.Entities.ToList()
                .Where(p => p.Color == System.Drawing.Color.Red || p.Selected);
            entities.ToList().ForEach(p => p.Color = System.Drawing.Color.Black);
            entities.ToList().ForEach(p => p.Selected = false);
            _selectedRuler1 = new Line(frameLine.StartPoint.X, frameLine.StartPoint.Y,
                frameLine.StartPoint.X, frameLine.StartPoint.Y + 10);
            _selectedRuler1.EntityData = new EntityData {
                ItemInfo = "LongRulerLine"
            };
            m_frame2dView.Entities.Add(_selectedRuler1, m_frame2dView.Layers.IndexOf(bhdLayer));
            _selectedRuler1.Selected = true;
            frameLine.Selected = true;
            var label = m_frame2dView.Labels.FirstOrDefault(p => (p as TextOnly)?.Text == frameNo.ToString());
            if (label != null)
            {
                (label as TextOnly).Color = System.Drawing.Color.Red;
            }

            var label3 = new TextOnly(frameLine.StartPoint.X, frameLine.StartPoint.Y - 14, 0,
                "BHD A" + counter,
                _textonlyFont, System.Drawing.Color.Red, System.Drawing.ContentAlignment.MiddleCenter);
            _dhotBulkHeadLabels.Add(label3);
        }

        /// <summary>
        /// When bhdID is 1 there is no previous bulkhead, so nothing is drawn. Otherwise the four
        /// lines close the quadrilateral between the previous and the current bulkhead line. The
        /// composite is regenerated before Surface.CreatePlanar is called, and the surface is
        /// handed to Holders.InstanceHolder1394.RegisterTankSpace.
        /// </summary>
        void CreateCargoPlane(Point3D currentStart, Point3D currentEnd,
            Point3D prevStart, Point3D prevEnd,
            int bhdID, Layer cargoLayer, Dictionary<int, PlanarSurface> dictPlanars, string tankName)
        {
            if (bhdID - 1 != 0)
            {
                var composite = new CompositeCurve();
                composite.CurveList.Add(new Line(currentStart, prevStart));
                composite.CurveList.Add(new Line(currentEnd, prevEnd));
                composite.CurveList.Add(new Line(currentEnd, currentStart));
                composite.CurveList.Add(new Line(prevEnd, prevStart));
                composite.Regen(0.1);
                var curve = Surface.CreatePlanar(composite);
                curve.Regen(0.01);
                Holders.InstanceHolder1394.RegisterTankSpace(this, bhdID, dictPlanars, curve, tankName, cargoLayer);
            }
        }

        /// <summary>
        /// A cargo space is keyed by the bulkhead before it: bhdID 3 stores and tags the surface as
        /// 2. Removing any old entry first keeps Dictionary.Add from throwing on a duplicate key
        /// and keeps the old surface off the view.
        /// </summary>
        void AddPlane(int bhdID, Dictionary<int, PlanarSurface> dictionary,
            PlanarSurface bhdPlane, string textInfo, Layer layer)
        {
            if (dictionary.ContainsKey(bhdID - 1))
            {
                m_frame2dView.Entities.Remove(dictionary[bhdID - 1]);
                dictionary.Remove(bhdID - 1);
            }

            bhdPlane.ColorMethod = colorMethodType.byLayer;
            bhdPlane.Color = _bhdBackColor;
            bhdPlane.LineWeight = 1;
            bhdPlane.EntityData = new EntityData {
                BhdNo = bhdID - 1, ItemInfo = textInfo
            };
            dictionary.Add(bhdID - 1, bhdPlane);
            m_frame2dView.Entities.Add(bhdPlane, m_frame2dView.Layers.IndexOf(layer));
            // Selectable is only ever set to true here, never reset to false.
            if (Holders.InstanceHolder0473.GetSelectedItem(this) != string.Empty)
            {
                bhdPlane.Selectable = true;
            }
        }

        /// <summary>
        /// The line keeps the bulkhead's own number as its key. Convert.ToInt16 turns a null
        /// frameNo into 0 and throws OverflowException above 32767.
        /// </summary>
        private void CreateBulkhead(int bhdID, Line bhdLine, Layer bhdLayer, Dictionary<int, Line> dictBHlines,
            int? frameNo)
        {
            if (dictBHlines.ContainsKey(bhdID))
            {
                m_frame2dView.Entities.Remove(dictBHlines[bhdID]);
                dictBHlines.Remove(bhdID);
            }

            dictBHlines.Add(bhdID, bhdLine);
            bhdLine.EntityData = new EntityData {
                BhdNo = bhdID, FrameNo = Convert.ToInt16(frameNo)
            };

            // The line is added in black and can be picked only on the "BulkheadInformation"
            // screen.
            m_frame2dView.Entities.Add(bhdLine, m_frame2dView.Layers.IndexOf(bhdLayer), System.Drawing.Color.Black);
            if (Holders.InstanceHolder0473.GetSelectedItem(this) == "BulkheadInformation")
            {
                bhdLine.Selectable = true;
            }
            else
            {
                bhdLine.Selectable = false;
            }
        }

        /// <summary>
        /// Draws the two lines joining the current bulkhead's ends to the previous one's. Only
        /// dotted lines on the "BulkheadInformation" screen get the dashed pattern and become
        /// pickable. In that case lineB is stored in _dictBHlinesDHOTSidePTank and lineA in
        /// _dictBHlinesDHOTSideSTank, each replacing the line already under bhdID.
        /// </summary>
        void CreateLinesPlane(Point3D currentStart, Point3D currentEnd,
            Point3D prevStart, Point3D prevEnd, int bhdID, Layer bhdLayer,
            int? frameNo = null)
        {
            var lineA = new Line(currentStart, prevStart);
            var lineB = new Line(currentEnd, prevEnd);
            lineA.Regen(0.01);
            lineB.Regen(0.01);
            m_frame2dView.Entities.Add(lineA, m_frame2dView.Layers.IndexOf(bhdLayer));
            m_frame2dView.Entities.Add(lineB, m_frame2dView.Layers.IndexOf(bhdLayer));

            if (Holders.InstanceHolder0473.GetSelectedItem(this) == "BulkheadInformation" && bhdLayer == bhdLayerDotted)
            {
                // The pattern array is created anew on every call and shared by both lines.
                m_dottedLine = new float[] { 3, -1 };
                lineA.LineTypePattern = m_dottedLine;
                lineA.LineTypeMethod = colorMethodType.byLayer;
                lineA.Selectable = true;

                lineB.LineTypePattern = m_dottedLine;
                lineB.LineTypeMethod = colorMethodType.byLayer;
                lineB.Selectable = true;
                m_frame2dView.Entities.Regen();

                if (_dictBHlinesDHOTSidePTank.ContainsKey(bhdID))
                {
                    m_frame2dView.Entities.Remove(_dictBHlinesDHOTSidePTank[bhdID]);
                    _dictBHlinesDHOTSidePTank.Remove(bhdID);
                }

                _dictBHlinesDHOTSidePTank.Add(bhdID, lineB);
                lineB.EntityData = new EntityData {
                    BhdNo = bhdID, FrameNo = Convert.ToInt16(frameNo)
                };

                if (_dictBHlinesDHOTSideSTank.ContainsKey(bhdID))
                {
                    m_frame2dView.Entities.Remove(_dictBHlinesDHOTSideSTank[bhdID]);
                    _dictBHlinesDHOTSideSTank.Remove(bhdID);
                }

                _dictBHlinesDHOTSideSTank.Add(bhdID, lineA);
                lineA.EntityData = new EntityData {
                    BhdNo = bhdID, FrameNo = Convert.ToInt16(frameNo)
                };
            }
            else
            {
                lineA.Selectable = false;
                lineB.Selectable = false;
            }
            return;
        }
    }
}
