/*
 * Draws a bulkhead ruler in an Eyeshot 2D frame view and highlights or clears bulkhead-related
 * entities in it. DisplayBulkheadFrameNumbers places AE and FE marks at fixed offsets from the AP
 * and FP lines. It labels each mark with a frame number, taken from a marker entity or
 * interpolated between two working lines, and joins them with a dimension line whose labels
 * collect in _bhdRulerLabels. HighlightBulkheadInfo turns matching labels red and selects entities
 * tagged with the bulkhead's frame number plus ship-type-specific profile or tank lines;
 * ClearBhdHighlition and ClearCargoSpaceHighlition undo this. GetBulkHeadInfo stores the
 * collection that DrawStool checks before it updates labels.
 */
using Csrs.DataModel.Entities;
using System.Windows.Media;
using System.Linq;
using System;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Input;
using devDept.Eyeshot.Labels;
using devDept.Eyeshot.Entities;
using System.Collections.Generic;
using System.Drawing;
using devDept.Eyeshot;
using devDept.Graphics;
using Csrs.Common.CommonEntities;
using Csrs.DataModel;
using Microsoft.Practices.Prism;
using Csrs.Common.StructuralObjects;
using ShipType = Csrs.Common.CommonEntities.Enumeration.ShipType;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler.Sketcher
{
    using Enumeration = Csrs.Common.CommonEntities.Enumeration;
    /// <summary>
    /// Interaction logic for TwoDimFrameViewport.xaml
    /// </summary>
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        private void HighlightBulkheadInfo(int? _framenoBHD, string _bhdName, int? _bhdIndex,Layer _bhdLayer)
        {
            // The bulkhead name label is matched on its whole text, while the distance label below
            // is matched on a substring; both are turned red.
            devDept.Eyeshot.Labels.Label text = m_frame2dView.Labels.FirstOrDefault(x => ((x as TextOnly).Text == _bhdName));
            if (text != null)
                (text as TextOnly).Color = System.Drawing.Color.Red;

            devDept.Eyeshot.Labels.Label textMM = m_frame2dView.Labels.FirstOrDefault(x => ((x as TextOnly).Text.Contains("Distance in M-M")));
            if (textMM != null)
                (textMM as TextOnly).Color = System.Drawing.Color.Red;

            // Only a "Vertical" entity whose NumField1, converted to Int16, equals the frame
            // number is taken; a null _framenoBHD equals no value, so nothing is found then.
            Entity bhdLine = m_frame2dView.Entities.Where(n => (n.EntityData as EntityData)?.CommonType == "Vertical" && (Convert.ToInt16((n.EntityData as EntityData).NumField1) == _framenoBHD)).FirstOrDefault() as Entity;

            IEnumerable<Entity> _CollConduitLine = null;

            if (bhdLine != null)
            {
                bhdLine.Selected = true;
                //BH must be in the center,but in our case it position on Y axis is starting from Zero(0). So need to use this logic
                Line l = bhdLine as Line;
                // A 10-unit line centred on the bulkhead line's start point, e.g. start (120, 0)
                // gives (120, 5) to (120, -5); it is kept in _selectedRuler1 because the DHOT
                // branch below reads its X.
                _selectedRuler1 = new Line(l.StartPoint.X, l.StartPoint.Y + 5, l.StartPoint.X, l.StartPoint.Y - 5);
                _selectedRuler1.EntityData = new EntityData() { CommonType = "LongRulerLine" };
                // The ruler goes on the layer passed in, looked up by its index in the view's
                // layer list.
                m_frame2dView.Entities.Add(_selectedRuler1, m_frame2dView.Layers.IndexOf(_bhdLayer));
                _selectedRuler1.Selected = true;
            }

            if (CurrentShipType() == ShipType.AST || CurrentShipType() == ShipType.ASTBulk)
            {
                // The profile dictionary is keyed by bulkhead index plus one, so _bhdIndex 2
                // selects key 3; Convert.ToInt16 of a null index gives 0, which looks up key 1.
                if (_dictBHlinesProfile.ContainsKey(Convert.ToInt16(_bhdIndex) + 1))
                    _dictBHlinesProfile[Convert.ToInt16(_bhdIndex) + 1].Selected = true;
            }
            else if (CurrentShipType() == ShipType.DHOT)
            {
                // The DHOT dictionaries are keyed by X coordinate and matched exactly, so the X is
                // rounded to two decimals first.
                double _firstObjXCoord = Math.Round(_selectedRuler1.StartPoint.X, 2);
                if (_bhdName.Contains("BHD A"))
                {
                    // With no matching key, SingleOrDefault gives a default pair whose Value is
                    // null, which the null checks skip.
                    var _APtankObj = _dictBHlinesDHOTSideSTank.SingleOrDefault(s => s.Key == _firstObjXCoord);
                    if (_APtankObj.Value != null)
                        _APtankObj.Value.Selected = true;

                    var _AEtankObj = _dictBHlinesDHOTSidePTank.SingleOrDefault(s => s.Key == _firstObjXCoord);
                    if (_AEtankObj.Value != null)
                        _AEtankObj.Value.Selected = true;
                }
                else
                {
                    // The DHOT line dictionary is searched first and the plane dictionary only
                    // when it has no line at this X.
                    var _afterFPObj = _dictBHlinesDHOT.SingleOrDefault(s => s.Key == _firstObjXCoord);
                    if (_afterFPObj.Value == null)
                        _afterFPObj = _dictBHlinesPlane.SingleOrDefault(s => s.Key == (_firstObjXCoord));

                    if (_afterFPObj.Value != null)
                        _afterFPObj.Value.Selected = true;
                }
            }

            // "Lateral" entities with the same frame number are selected too; the query runs when
            // Count() and the loop enumerate it.
            _CollConduitLine = m_frame2dView.Entities.Where(n => (n.EntityData as EntityData)?.CommonType == "Lateral" && (Convert.ToInt16((n.EntityData as EntityData).NumField1) == _framenoBHD));
            if (_CollConduitLine != null && _CollConduitLine.Count() > 0)
            {
                foreach (var item in _CollConduitLine)
                {
                    item.Selected = true;
                }
            }

        }
        /// <summary>
        /// Label colours are reset first, then every entity in the view is deselected, whatever
        /// ship type or layer it belongs to.
        /// </summary>
        public void ClearBhdHighlition()
        {
            DeselectBulkheadTextLabels();
            foreach (Entity ent in m_frame2dView.Entities)
            {
                m_frame2dView.Entities[m_frame2dView.Entities.IndexOf(ent)].Selected = false;
            }
        }
        /// <summary>
        /// Ship types other than AST, ASTBulk and DHOT deselect nothing here.
        /// </summary>
        public void ClearCargoSpaceHighlition()
        {
            if (CurrentShipType() == ShipType.AST)
            {
                DeselectProfileEntities();
            }
            else if (CurrentShipType() == ShipType.DHOT)
            {
                DeselectDHOTEntities();
                DeselectPlaneEntities();
                DeselectProfileEntities();
            }
            else if (CurrentShipType() == ShipType.ASTBulk)
            {
                DeselectProfileEntities();
            }
        }
        /// <summary>
        /// Nothing is drawn until the AP line exists; the FP line is read in the same block.
        /// </summary>
        public void DisplayBulkheadFrameNumbers()
        {
            if (_proVAPBhdLine != null)
            {
                if (!m_frame2dView.Layers.Contains(bhdLayerRuler))
                {
                    m_frame2dView.Layers.Add(bhdLayerRuler);
                }
                // The previous ruler is cleared before redrawing so repeated calls do not stack
                // entities.
                ClearExistBulHeadFrameNumbers();
                double _AP = _proVAPBhdLine.EndPoint.X;
                double _FP = _proVFPBhdLine.EndPoint.X;
                double _APinYCord = _proVAPBhdLine.EndPoint.Y;
                double _FPinYCord = _proVFPBhdLine.EndPoint.Y;

                // The AE line sits at the AP end X plus _bhdApToAe and runs from ReferenceY - 17
                // to ReferenceY + _bhdmouldedD - 7; e.g. AP 10, offset 3, ReferenceY 0, depth 20
                // gives x 13 from y -17 to 13.
                Line bhdLineAE = new Line(_AP + _bhdApToAe, ReferenceY - 17, _AP + _bhdApToAe, (ReferenceY + _bhdmouldedD) - 7);

                // With a zero offset only a short tick from ReferenceY - 10 to ReferenceY - 2 is
                // drawn, but the long line built above still supplies the coordinates used below.
                if (_bhdApToAe != 0)
                {
                    m_frame2dView.Entities.Add(bhdLineAE, m_frame2dView.Layers.IndexOf(bhdLayerRuler));
                    bhdLineAE.Selectable = false;
                }
                else
                {
                    Line bhdLineAE1 = new Line(_AP + _bhdApToAe, ReferenceY - 10, _AP + _bhdApToAe, ReferenceY - 2);
                    m_frame2dView.Entities.Add(bhdLineAE1, m_frame2dView.Layers.IndexOf(bhdLayerRuler));
                    bhdLineAE1.Selectable = false;
                }

                // Labels and the dimension line are placed from the long line's start point,
                // ReferenceY - 17, in both cases.
                double _AEx = bhdLineAE.StartPoint.X;
                double _AEy = bhdLineAE.StartPoint.Y;
                _nearestBhdFrameNumberAE = null;

                // An "FWorkingWeb" entity, when present, gives the AE frame number directly as a
                // whole number.
                Entity firstEntity = m_frame2dView.Entities.FirstOrDefault(n => (n.EntityData as EntityData)?.CommonType == "FWorkingWeb");
                if (firstEntity != null)
                {
                    _nearestBhdFrameNumberAE = (int)((firstEntity.EntityData as EntityData).NumField1);

                }
                else
                {
                    // The last matching line in entity order is taken as left and the first as
                    // right, so this depends on the order in which the lines were added.
                    Entity leftEntity = m_frame2dView.Entities.LastOrDefault(n => (n.EntityData as EntityData)?.CommonType == "ProFwordWorkingLine");
                    Entity rightEntity = m_frame2dView.Entities.FirstOrDefault(n => (n.EntityData as EntityData)?.CommonType == "ProFwordWorkingLine");
                    if (leftEntity != null && rightEntity != null)
                    {
                        double _leftBHD = (int)(leftEntity.EntityData as EntityData).NumField1;
                        double _rightBHD = (int)(rightEntity.EntityData as EntityData).NumField1;
                        double _LeftXCoord = (leftEntity as Line).StartPoint.X;
                        double _RightXCoord = (rightEntity as Line).StartPoint.X;
                        double _BhdDiff = _RightXCoord - _LeftXCoord;
                        // The AE position is turned into a fraction of the span between the two
                        // lines and added to the left frame number; e.g. left X 100, right X 104,
                        // left frame 25, AE X 101 gives 25 percent and frame 25.25. A zero span
                        // gives NaN or infinity from the double division rather than an exception.
                        double _percent = ((_AEx - (leftEntity as Line).StartPoint.X) * 100) / _BhdDiff;
                        _nearestBhdFrameNumberAE = (_percent / 100) + _leftBHD;
                    }
                }


                if (_nearestBhdFrameNumberAE != null)
                {
                    // N3 formats with three decimals in the current culture, and the label sits
                    // 6.5 plus _offset below the line's start.
                    TextOnly textAE = new TextOnly(_AEx, _AEy - 6.5 - _offset, 0, "Fr " + string.Format("{0:N3}", _nearestBhdFrameNumberAE), _textonlyFont, System.Drawing.Color.Black, System.Drawing.ContentAlignment.MiddleCenter);
                    textAE.Selectable = false;
                    _bhdRulerLabels.Add(textAE);
                }
                TextOnly textAPAE = new TextOnly(_AEx, _AEy - 3, 0, "AE", _textonlyFont, System.Drawing.Color.Black, System.Drawing.ContentAlignment.MiddleCenter);
                textAPAE.Selectable = false;
                _bhdRulerLabels.Add(textAPAE);

                // The FE side mirrors the AE side, offset from the FP end by _bhdFpToFe.
                Line bhdLineFE = new Line(_FP + _bhdFpToFe, ReferenceY - 17, _FP + _bhdFpToFe, (ReferenceY + _bhdmouldedD) - 7);
                if (_bhdFpToFe != 0)
                {
                    m_frame2dView.Entities.Add(bhdLineFE, m_frame2dView.Layers.IndexOf(bhdLayerRuler));
                    bhdLineFE.Selectable = false;
                }
                else
                {
                Line bhdLineFE1 = new Line(_FP + _bhdFpToFe, ReferenceY - 10, _FP + _bhdFpToFe, ReferenceY - 2);
                    
                    m_frame2dView.Entities.Add(bhdLineFE1, m_frame2dView.Layers.IndexOf(bhdLayerRuler));
                    bhdLineFE1.Selectable = false;
                }

                double RulerX = bhdLineFE.StartPoint.X;
                double _FEy = bhdLineFE.StartPoint.Y;
                double? _nearestBhdFrameNumberFE = null;

                // The FE side uses its own marker type, "FirstFEWorkingWeb", and its own
                // working-line type for interpolation.
                Entity firstEntityFP = m_frame2dView.Entities.FirstOrDefault(n => (n.EntityData as EntityData)?.CommonType == "FirstFEWorkingWeb");
                if (firstEntityFP != null)
                {
                    _nearestBhdFrameNumberFE = (int)((firstEntityFP.EntityData as EntityData).NumField1);
                }
                else
                {
                    Entity leftEntity = m_frame2dView.Entities.LastOrDefault(n => (n.EntityData as EntityData)?.CommonType == "FEProFwordWorkingLine");
                    Entity rightEntity = m_frame2dView.Entities.FirstOrDefault(n => (n.EntityData as EntityData)?.CommonType == "FEProFwordWorkingLine");
                    if (leftEntity != null && rightEntity != null)
                    {
                        double _leftBHD = (int)(leftEntity.EntityData as EntityData).NumField1;
                        double _rightBHD = (int)(rightEntity.EntityData as EntityData).NumField1;
                        double _LeftXCoord = (leftEntity as Line).StartPoint.X;
                        double _RightXCoord = (rightEntity as Line).StartPoint.X;
                        double _BhdDiff = _RightXCoord - _LeftXCoord;
                        double _percent = ((RulerX - (leftEntity as Line).StartPoint.X) * 100) / _BhdDiff;
                        _nearestBhdFrameNumberFE = (_percent / 100) + _leftBHD;
                    }

                }
                if (_nearestBhdFrameNumberFE != null)
                {
                    TextOnly textFE = new TextOnly(RulerX, _FEy - 6.5 - _offset, 0, "Fr " + string.Format("{0:N3}", _nearestBhdFrameNumberFE), _textonlyFont, System.Drawing.Color.Black, System.Drawing.ContentAlignment.MiddleCenter);
                    textFE.Selectable = false;
                    _bhdRulerLabels.Add(textFE);
                }
                TextOnly textAPFE = new TextOnly(RulerX, _FEy - 3, 0, "FE", _textonlyFont, System.Drawing.Color.Black, System.Drawing.ContentAlignment.MiddleCenter);
                textAPFE.Selectable = false;
                _bhdRulerLabels.Add(textAPFE);

                // The dimension line runs 13.5 above both start points, i.e. at ReferenceY - 3.5,
                // between the AE and FE X positions.
                devDept.Geometry.Point3D point1 = new devDept.Geometry.Point3D(_AEx, _AEy + 13.5);
                devDept.Geometry.Point3D point2 = new devDept.Geometry.Point3D(RulerX, _FEy + 13.5);
                Line bhdLineMid = new Line(point1, point2);
                m_frame2dView.Entities.Add(bhdLineMid, m_frame2dView.Layers.IndexOf(bhdLayerRuler));
                bhdLineMid.Selectable = false;

                // Each end gets two short strokes 2 units long and 1.5 up or down, forming
                // arrowheads; the AE strokes point in +X and the FE strokes in -X, so both point
                // inward along the line.
                Line bhdLineAPAE1 = new Line(point1.X, point1.Y, point1.X + 2, point1.Y + 1.5);
                m_frame2dView.Entities.Add(bhdLineAPAE1, m_frame2dView.Layers.IndexOf(bhdLayerRuler));
                bhdLineAPAE1.Selectable = false;

                Line bhdLineAPAE2 = new Line(point1.X, point1.Y, point1.X + 2, point1.Y - 1.5);
                m_frame2dView.Entities.Add(bhdLineAPAE2, m_frame2dView.Layers.IndexOf(bhdLayerRuler));
                bhdLineAPAE2.Selectable = false;

                Line bhdLineFPFE1 = new Line(point2.X, point2.Y, point2.X - 2, point2.Y + 1.5);
                m_frame2dView.Entities.Add(bhdLineFPFE1, m_frame2dView.Layers.IndexOf(bhdLayerRuler));
                bhdLineFPFE1.Selectable = false;

                Line bhdLineFPFE2 = new Line(point2.X, point2.Y, point2.X - 2, point2.Y - 1.5);
                m_frame2dView.Entities.Add(bhdLineFPFE2, m_frame2dView.Layers.IndexOf(bhdLayerRuler));
                bhdLineFPFE2.Selectable = false;


                // The length label is centred between AE and FE, 2 units below the dimension line,
                // and shows _bhdRefLevel rather than a measured distance.
                TextOnly textAEFE = new TextOnly((_AEx + RulerX) / 2, point1.Y - 2, 0, "L=" + string.Format("{0:N3}", _bhdRefLevel), _textonlyFont, System.Drawing.Color.Black, System.Drawing.ContentAlignment.MiddleCenter);
                textAEFE.Selectable = false;
                _bhdRulerLabels.Add(textAEFE);
                // All ruler labels are added to the view in one call, after every label has been
                // collected.
                m_frame2dView.Labels.AddRange(_bhdRulerLabels);

                RefreshBulkHeadFrameEntities();
            }
        }
        /// <summary>
        /// Refreshes the bulkhead text on the ruler layer and then the collected ruler labels.
        /// </summary>
        private void RefreshBulkHeadFrameEntities()
        {
            UpDateBulkheadText(m_frame2dView.Layers.IndexOf(bhdLayerRuler));
            UpdateRulerLabels(_bhdRulerLabels);
        }

        /// <summary>
        /// The collection is stored before RetainStool runs, as DrawStool later reads this
        /// property.
        /// </summary>
        public void GetBulkHeadInfo(ObservableCollectionExtention<BulkheadInformation> oColBHDInfo)
        {
            this.BulkheadInfoCollection = oColBHDInfo;
            RetainStool();
        }

        public void GetBulkHeadDHOTInfo(ObservableCollectionExtention<BHDInformationDHOT> oColBHDDHOTInfo)
        {
            this.BulkheadDHOTInfoCollection = oColBHDDHOTInfo;
        }

        /// <summary>
        /// Does nothing when no bulkhead collection is set or it is empty; otherwise the viewport
        /// is refreshed even when propertyName matches neither known name.
        /// </summary>
        public void DrawStool(int index, string propertyName)
        {
            if (BulkheadInfoCollection != null && BulkheadInfoCollection.Count > 0)
            {
                if (!m_frame2dView.Layers.Contains(bhdInfoLayer))
                {
                    m_frame2dView.Layers.Add(bhdInfoLayer);
                }
                if (propertyName == m_strCorrDirection)
                {
                    DrawCorrDirection(index);
                }
                else if (propertyName == m_strAfterFN)
                {
                    // For an after-frame change, the correction-direction, forward-frame and
                    // after-frame labels are all updated for the same index.
                    UpdateBulkheadLongitudinalTextLabel(index, m_strCorrDirection);
                    UpdateBulkheadLongitudinalTextLabel(index, m_strForwardFN);
                    UpdateBulkheadLongitudinalTextLabel(index, m_strAfterFN);
                }
                RefreshViewport();
            }
        }
    }
}
