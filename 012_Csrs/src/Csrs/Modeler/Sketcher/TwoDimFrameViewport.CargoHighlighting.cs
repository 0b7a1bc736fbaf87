/*
 * Highlights cargo holds in a 2D frame view of the bulkhead profile, plane or centre-tank
 * surfaces. Each public method first clears all selection, makes the matching bulkhead layer
 * unpickable and dims every other planar surface in its dictionary to the back colour. It then
 * moves each chosen hold's surface onto a cargo layer in the plane colour and passes its frame
 * range to SelectCargoHold. SelectCargoHold selects the long-rule ruler marks at those frames,
 * turns the hold's tank label red and adds short marker lines. All three share the view's Entities
 * and Labels, the planar dictionaries and the _selectedRuler1 and _selectedRuler2 fields.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Drawing;
using System.Windows.Controls;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using Csrs.DataModel;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Interaction logic for TwoDimFrameViewport.xaml
    /// </summary>
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        #region Public
        /// <summary>
        /// Highlights cargo holds in the profile view. With no list, it highlights the one surface
        /// keyed by cargoID; with a list, every item replaces the frame and ID arguments in turn. A
        /// null frame number or a key missing from _dictPlanarsProfile highlights nothing, but the
        /// clearing and dimming steps above still run.
        /// </summary>
        public void BHDCargoHighlighting(int? frameNoStart, int? frameNoEnd, int cargoID, ObservableCollection<object> _lstCargoHold = null)
        {
            // Clears the selection left by any earlier call, so only the rulers and markers chosen
            // below end up selected.
            foreach (var entity in m_frame2dView.Entities)
                m_frame2dView.Entities[m_frame2dView.Entities.IndexOf(entity)].Selected = false;

            // Every entity on the bulkhead profile layer is made unpickable; only the highlighted
            // surface may be made selectable further down.
            foreach (var item in m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(this.bhdLayerProfile)))
                m_frame2dView.Entities[m_frame2dView.Entities.IndexOf(item)].Selectable = false;


            foreach (int key in _dictPlanarsProfile.Keys)
            {
                // Every surface but the cargoID one switches to per-entity colour with the back
                // colour. In the list branch this still uses the cargoID argument, so listed
                // surfaces are dimmed here too and then restored to the plane colour below.
                if (key != cargoID)
                {
                    _dictPlanarsProfile[key].ColorMethod = colorMethodType.byEntity;
                    _dictPlanarsProfile[key].Color = _bhdBackColor;
                }
            }

            // Runs after the dimming and before any surface is highlighted, in the same order in
            // all three methods.
            NearestFrameForRulers();
            if (_lstCargoHold == null)
            {
                if (frameNoStart != null && frameNoEnd != null && _dictPlanarsProfile.ContainsKey(cargoID))
                {
                    // The surface is removed and added again with the cargo layer index, which
                    // moves it to that layer while keeping a single copy in Entities; it also
                    // switches back to layer-based colouring.
                    m_frame2dView.Entities.Remove(_dictPlanarsProfile[cargoID]);
                    PlanarSurface temp = _dictPlanarsProfile[cargoID];
                    temp.ColorMethod = colorMethodType.byLayer;
                    temp.Color = this._bhdPlaneColor;
                    m_frame2dView.Entities.Add(temp, m_frame2dView.Layers.IndexOf(this.cargoLayerProfile));
                    // The surface becomes pickable only when Mode is not the empty string; a null
                    // Mode also passes this test.
                    if (Mode != String.Empty)
                        temp.Selectable = true;
                    SelectCargoHold(frameNoStart, frameNoEnd, bhdLayerProfile, cargoID, "Profile");
                }
            }
            else
            {
                foreach (var item in _lstCargoHold)
                {
                    // Each item must be a CargoHold; any other object leaves cargoHold null and
                    // the next line throws.
                    CargoHold cargoHold = item as CargoHold;
                    frameNoStart = cargoHold.StartFrameNumber.Value;
                    frameNoEnd = cargoHold.EndFrameNumber.Value;
                    // Dictionary keys are the hold's CargoID plus one, so a hold with CargoID 0 is
                    // looked up under key 1.
                    cargoID = cargoHold.CargoID.Value + 1;

                    if (frameNoStart != null && frameNoEnd != null && _dictPlanarsProfile.ContainsKey(cargoID))
                    {
                        m_frame2dView.Entities.Remove(_dictPlanarsProfile[cargoID]);
                        PlanarSurface temp = _dictPlanarsProfile[cargoID];
                        temp.ColorMethod = colorMethodType.byLayer;
                        temp.Color = this._bhdPlaneColor;
                        m_frame2dView.Entities.Add(temp, m_frame2dView.Layers.IndexOf(this.cargoLayerProfile));
                        if (Mode != String.Empty)
                            temp.Selectable = true;
                        SelectCargoHold(frameNoStart, frameNoEnd, bhdLayerProfile, cargoID, "Profile");
                    }
                }
            }
        }
        /// <summary>
        /// Selects the long-rule ruler marks standing at a hold's end and start frames, colours its
        /// tank label red and adds a marker line at each mark found. A ruler matches when its start
        /// X equals the frame number, so frame 35 finds the rule drawn at X = 35.
        /// </summary>
        private void SelectCargoHold(int? frameNoStart, int? frameNoEnd, Layer bhdLayer, int cargoID, string bhdType)
        {
            // Rulers are always searched on bhdLayerProfile, whatever bhdLayer is passed; bhdLayer
            // only decides where the new marker lines go. The predicate reads each entity on that
            // layer as a Line, and a null frame number matches no ruler because the lifted
            // comparison is false.
            Entity rule1 = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(this.bhdLayerProfile) && ((p as Line).EntityData as EntityData).StructureType == FrameStructureType.MarkingOfFrameMeasureLongRule).FirstOrDefault(p => (p as Line).StartPoint.X == frameNoEnd);
            Entity rule2 = m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(this.bhdLayerProfile) && ((p as Line).EntityData as EntityData).StructureType == FrameStructureType.MarkingOfFrameMeasureLongRule).FirstOrDefault(p => (p as Line).StartPoint.X == frameNoStart);

            // The tank label is the first TextOnly of type ObjectTank whose stored start and end
            // frames both equal the requested range; no match leaves the labels unchanged.
            var text1 = m_frame2dView.Labels.FirstOrDefault((p) => p is TextOnly && (p.EntityData as EntityData).StructureType == FrameStructureType.ObjectTank
                                                                                 && (p.EntityData as EntityData).FrameNoStart == frameNoStart
                                                                                 && (p.EntityData as EntityData).FrameNoEnd == frameNoEnd);
            if (text1 != null)
                (text1 as TextOnly).Color = Color.Red;

            var text2 = m_frame2dView.Labels.FirstOrDefault((p) => p is TextOnly && (p.EntityData as EntityData).StructureType == FrameStructureType.ObjectTank
                                                                                 && (p.EntityData as EntityData).FrameNoStart == frameNoStart
                                                                                 && (p.EntityData as EntityData).FrameNoEnd == frameNoEnd);

            if (text2 != null)
                (text2 as TextOnly).Color = Color.Red;

            if (rule1 != null)
            {
                rule1.Selected = true;
                Line line1 = rule1 as Line;
                _selectedRuler1 = new Line(line1.StartPoint.X, line1.StartPoint.Y, line1.StartPoint.X, line1.StartPoint.Y + 10);
                // The field keeps only the latest marker, so after a list is highlighted it holds
                // the last hold's line.
                _selectedRuler1.EntityData = new EntityData { StructureType = "LongRulerLine" };
                m_frame2dView.Entities.Add(_selectedRuler1, m_frame2dView.Layers.IndexOf(bhdLayer));
                _selectedRuler1.Selected = true;
            }
            if (rule2 != null)
            {
                rule2.Selected = true;
                Line line2 = rule2 as Line;
                _selectedRuler2 = new Line(line2.StartPoint.X, line2.StartPoint.Y, line2.StartPoint.X, line2.StartPoint.Y + 10);
                _selectedRuler2.EntityData = new EntityData { StructureType = "LongRulerLine" };
                m_frame2dView.Entities.Add(_selectedRuler2, m_frame2dView.Layers.IndexOf(bhdLayer));
                _selectedRuler2.Selected = true;
            }
        }
        /// <summary>
        /// Same steps as BHDCargoHighlighting for the plane view, using _dictPlanarsPlane,
        /// bhdLayerPlane and cargoLayerPlane; inside SelectCargoHold the rulers are still matched
        /// on the profile layer.
        /// </summary>
        public void BHDCargoHighlightingPlane(int? frameNoStart, int? frameNoEnd, int cargoID, ObservableCollection<object> _lstCargoHold = null)
        {
            foreach (var entity in m_frame2dView.Entities)
                m_frame2dView.Entities[m_frame2dView.Entities.IndexOf(entity)].Selected = false;

            // Locks the plane view's bulkhead layer instead of the profile one.
            foreach (var item in m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(this.bhdLayerPlane)))
                m_frame2dView.Entities[m_frame2dView.Entities.IndexOf(item)].Selectable = false;


            foreach (int key in _dictPlanarsPlane.Keys)
            {
                if (key != cargoID)
                {
                    _dictPlanarsPlane[key].ColorMethod = colorMethodType.byEntity;
                    _dictPlanarsPlane[key].Color = _bhdBackColor;
                }
            }

            NearestFrameForRulers();
            if (_lstCargoHold == null)
            {
                if (frameNoStart != null && frameNoEnd != null && _dictPlanarsPlane.ContainsKey(cargoID))
                {
                    m_frame2dView.Entities.Remove(_dictPlanarsPlane[cargoID]);

                    PlanarSurface temp = _dictPlanarsPlane[cargoID];
                    temp.ColorMethod = colorMethodType.byLayer;
                    temp.Color = this._bhdPlaneColor;
                    m_frame2dView.Entities.Add(temp, m_frame2dView.Layers.IndexOf(this.cargoLayerPlane));
                    if (Mode != String.Empty)
                        temp.Selectable = true;
                    SelectCargoHold(frameNoStart, frameNoEnd, bhdLayerPlane, cargoID, "Plane");
                }
            }
            else
            {
                foreach (var item in _lstCargoHold)
                {
                    CargoHold cargoHold = item as CargoHold;
                    frameNoStart = cargoHold.StartFrameNumber.Value;
                    frameNoEnd = cargoHold.EndFrameNumber.Value;
                    // As in the profile method, the surface key is CargoID plus one; a hold with
                    // CargoID 4 uses key 5.
                    cargoID = cargoHold.CargoID.Value + 1;

                    if (frameNoStart != null && frameNoEnd != null && _dictPlanarsPlane.ContainsKey(cargoID))
                    {
                        m_frame2dView.Entities.Remove(_dictPlanarsPlane[cargoID]);
                        PlanarSurface temp = _dictPlanarsPlane[cargoID];
                        temp.ColorMethod = colorMethodType.byLayer;
                        temp.Color = this._bhdPlaneColor;
                        m_frame2dView.Entities.Add(temp, m_frame2dView.Layers.IndexOf(this.cargoLayerPlane));
                        if (Mode != String.Empty)
                            temp.Selectable = true;
                        SelectCargoHold(frameNoStart, frameNoEnd, bhdLayerPlane, cargoID, "Plane");
                    }
                }
            }
        }

        /// <summary>
        /// Centre-tank variant: it dims and highlights surfaces from _dictPlanarsDHOTCenterTank but
        /// shares bhdLayerPlane and cargoLayerPlane with the plane method. Of the three methods,
        /// only this one calls RefreshViewport at the end.
        /// </summary>
        public void BHDCargoHighlightingCenter(int? frameNoStart, int? frameNoEnd, int cargoID, ObservableCollection<object> _lstCargoHold = null)
        {

            foreach (var entity in m_frame2dView.Entities)
                m_frame2dView.Entities[m_frame2dView.Entities.IndexOf(entity)].Selected = false;

            // Locks bhdLayerPlane, the same layer the plane method locks, because the centre-tank
            // surfaces are moved onto cargoLayerPlane below.
            foreach (var item in m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(this.bhdLayerPlane)))
                m_frame2dView.Entities[m_frame2dView.Entities.IndexOf(item)].Selectable = false;


            foreach (int key in _dictPlanarsDHOTCenterTank.Keys)
            {
                if (key != cargoID)
                {
                    _dictPlanarsDHOTCenterTank[key].ColorMethod = colorMethodType.byEntity;
                    _dictPlanarsDHOTCenterTank[key].Color = _bhdBackColor;
                }
            }

            NearestFrameForRulers();
            if (_lstCargoHold == null)
            {
                if (frameNoStart != null && frameNoEnd != null && _dictPlanarsDHOTCenterTank.ContainsKey(cargoID))
                {
                    m_frame2dView.Entities.Remove(_dictPlanarsDHOTCenterTank[cargoID]);

                    PlanarSurface temp = _dictPlanarsDHOTCenterTank[cargoID];
                    temp.ColorMethod = colorMethodType.byLayer;
                    temp.Color = this._bhdPlaneColor;
                    // The highlighted centre-tank surface goes to the plane cargo layer, so it
                    // sits on the same layer as surfaces highlighted by BHDCargoHighlightingPlane.
                    m_frame2dView.Entities.Add(temp, m_frame2dView.Layers.IndexOf(this.cargoLayerPlane));
                    if (Mode != String.Empty)
                        temp.Selectable = true;
                    SelectCargoHold(frameNoStart, frameNoEnd, bhdLayerPlane, cargoID, "Center");
                }
            }
            else
            {
                foreach (var item in _lstCargoHold)
                {
                    CargoHold cargoHold = item as CargoHold;
                    frameNoStart = cargoHold.StartFrameNumber.Value;
                    frameNoEnd = cargoHold.EndFrameNumber.Value;
                    cargoID = cargoHold.CargoID.Value + 1;

                    if (frameNoStart != null && frameNoEnd != null && _dictPlanarsDHOTCenterTank.ContainsKey(cargoID))
                    {
                        m_frame2dView.Entities.Remove(_dictPlanarsDHOTCenterTank[cargoID]);
                        PlanarSurface temp = _dictPlanarsDHOTCenterTank[cargoID];
                        temp.ColorMethod = colorMethodType.byLayer;
                        temp.Color = this._bhdPlaneColor;
                        m_frame2dView.Entities.Add(temp, m_frame2dView.Layers.IndexOf(this.cargoLayerPlane));
                        if (Mode != String.Empty)
                            temp.Selectable = true;
                        SelectCargoHold(frameNoStart, frameNoEnd, bhdLayerPlane, cargoID, "Center");
                    }
                }
            }
            // Called after either branch, even when no surface matched and only the clearing and
            // dimming took effect.
            RefreshViewport();
        }
        #endregion
    }
}
