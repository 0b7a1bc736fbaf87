/*
 * Sets the viewport's selection mode and maps objects picked elsewhere in the UI onto viewport
 * entities so they can be highlighted. Each Set…SelectionMode method stores a mode on m_viewport
 * and then calls SwitchSelection. ProcessExistingSelection re-applies the current selection: the
 * module is checked first, then the selection mode, then the display mode. SelectSegments does
 * nothing unless m_selectedGeometry is positive. It branches on the display mode, usually
 * deselects what is currently highlighted, builds a replacement entity list from the picked IDs
 * and selects it at the end. All of these methods share m_viewport, m_selGeometry, m_section and
 * m_pickList.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.CustomControls;
using Csrs.DataModel;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using System;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Point = System.Drawing.Point;
using ContextMenu = System.Windows.Controls.ContextMenu;
using System.Collections.Generic;
using CS = Csrs.DataModel.Entities.CompartmentModel;
using FS = Csrs.DataModel.Entities.NodeDisplay;
using SMS = Csrs.DataModel.Entities.StrakeModel;
using TS = Csrs.DataModel.Entities.StiffenerModel;
using US = Csrs.DataModel.Entities.EPPModel;
using VS = Csrs.DataModel.Entities.StiffenerProperty;
using Csrs.DataModelEntities;
using System.Windows.Forms;

namespace Csrs.Modeler
{
    internal partial class PickManager
    {
        internal void SetNodeSelectionMode()
        {
            m_viewport.SetSelectionMode(SelectionModeType.Node);
            SwitchSelection();
        }

        internal void SetGeometrySelectionMode()
        {
            m_viewport.SetSelectionMode(SelectionModeType.GeometryMode);
            SwitchSelection();
            // The modes are read back after SwitchSelection has run, so this branch depends on
            // what SwitchSelection leaves set.
            if(m_viewport.GetDisplayMode() == DisplayModeType.StiffenerMode && m_viewport.GetSelectionMode() == SelectionModeType.StiffenerMode)
            {
                SetStiffenerSelection();
            }
        }

        internal void SetStrakeSelectionMode()
        {
            m_viewport.SetSelectionMode(SelectionModeType.StrakeMode);
            SwitchSelection();
        }

        internal void SetStiffenerSelectionMode()
        {
            m_viewport.SetSelectionMode(SelectionModeType.StiffenerMode);
            SwitchSelection();
        }

        internal void SetEPPSelectionMode()
        {
            m_viewport.SetSelectionMode(SelectionModeType.EppMode);
            SwitchSelection();
        }

        internal void SetSpaceSelectionMode()
        {
            m_viewport.SetSelectionMode(SelectionModeType.SpaceMode);
            SwitchSelection();
        }

        internal void ProcessExistingSelection()
        {
            // The longitudinal assessment module takes precedence over every selection and display
            // mode below.
            if (m_selectedModule == EnumModules.LongitudinalAssessment)
            {
                ProcessExistingSelectionForAssessment();
            }
            else if (m_viewport.GetSelectionMode() == SelectionModeType.GeometryMode)
            {
                SetGeometrySelection();
                SetSelectEntities(m_pickList.ToList(), true);
            }
            else if (m_viewport.GetSelectionMode() == SelectionModeType.EdgeMode)
            {
                SetDisplayMode(DisplayModeType.GeometryMode);
                // Edge mode reselects only the current geometry entity, after switching the
                // display back to geometry mode.
                SetSelectEntities(new List<Entity> { m_selGeometry }, true);
            }
            else if (m_viewport.GetDisplayMode() == DisplayModeType.StiffenerMode || m_viewport.GetDisplayMode() == DisplayModeType.StiffenerSpanMode)
            {
                SetStiffenerSelection();
                SelectStiffenerGroup(true, m_selGeometry);
            }
            else if (m_viewport.GetSelectionMode() != SelectionModeType.None)
            {
                SetStiffenerSelection();
            }

            // 2D coordinates are recomputed only when a section exists and Get2dData returns null
            // or an empty string.
            if (m_section != null && string.IsNullOrEmpty(Get2dData()))
            {
                m_section.Set2DCoordinates();
            }
        }

        internal void SetPickList(List<Entity> entity)
        {
            // A null or empty list leaves the existing pick list unchanged instead of clearing it.
            if (entity != null && entity.Count > 0)
            {
                m_pickList.Clear();
                m_pickList.AddRange(entity);
            }
        }

        public void SelectSegments(List<object> SelectedSegments)
        {
            int _selEdgeIndex, _highlightEdgeIndex, _selIndex, _selStiffLayer, _selStiffenerLayer;
            // The whole method is skipped unless m_selectedGeometry is positive; the strake branch
            // also uses this value as the key into LongStrakeList.
            if (m_selectedGeometry > 0)
            {
                List<Entity> entities = new List<Entity>();
                switch (m_viewport.GetDisplayMode())
                {
                    case DisplayModeType.GeometryMode:
                    case DisplayModeType.EdgeMode:
                        // Without a current geometry or any curves there is nothing to map, so the
                        // method returns before any highlighting.
                        if (m_selGeometry == null || m_selGeometry.CurveList.Count <= 0)
                        {
                            return;
                        }
                        if (m_viewport.GetSelectionMode() == SelectionModeType.GeometryMode)
                        {
                            // Enumerable.All returns true on an empty list, so an empty pick also
                            // reaches DefineSelectedNode here and in the other type checks below.
                            if (SelectedSegments.All(p => p is FS))
                                DefineSelectedNode(m_selGeometry, true);
                        }

                        _selEdgeIndex = m_viewport.Layers.IndexOf("SelectedDefinedEdge");
                        _highlightEdgeIndex = m_viewport.Layers.IndexOf("SelectedEdge");
                        // Collects the entities on both the defined-edge and the highlighted-edge
                        // layers. These are either reselected at the end or, in edge mode,
                        // deselected first.
                        entities.AddRange(m_viewport.Entities.Where(a => a.LayerName == m_viewport.Layers[_selEdgeIndex].Name
                                                                      || a.LayerName == m_viewport.Layers[_highlightEdgeIndex].Name).ToList());
                        if (m_viewport.GetSelectionMode() == SelectionModeType.EdgeMode)
                        {
                            if (SelectedSegments.All(p => p is FS))
                            {
                                List<int> edgeIDs = SelectedSegments.Select(
                                    segments => Convert.ToInt32((segments as FS).EdgeId.Value)).ToList();
                                SetSelectEntities(entities, false);
                                entities.Clear();
                                // Replaces the highlighted edges with the section segments whose
                                // keys match the picked EdgeId values. For example, edge IDs 3 and
                                // 5 select the segments stored under keys 3 and 5.
                                entities.AddRange((m_section.SegmentsList).Where(seg => edgeIDs.Contains(seg.Key)).Select(seg => seg.Value).ToList());
                            }
                        }
                        break;
                    case DisplayModeType.StrakeMode:
                        {
                            _selIndex = m_viewport.Layers.IndexOf("SelectedStrake");
                            // Entities already on the selected-strake layer are gathered so they
                            // can be deselected before the new strakes are chosen.
                            entities.AddRange(m_viewport.Entities.Where(a => a.LayerName == m_viewport.Layers[_selIndex].Name).ToList());
                            if (SelectedSegments.All(p => p is SMS))
                            {
                                List<int> _selStrakeIDs = SelectedSegments.Where(strakeModel =>
                                              strakeModel is SMS).Select(strakeModel => Convert.ToInt32((strakeModel as SMS).StrakeID.Value)).ToList();
                                SetSelectEntities(entities, false);
                                entities.Clear();
                                // Only strakes of the current geometry, found under
                                // m_selectedGeometry, are matched against the picked StrakeID
                                // values.
                                entities.AddRange(m_section.LongStrakeList[m_selectedGeometry].Where(p => _selStrakeIDs.Contains(p.StrakeId)).ToList());
                            }
                        }
                        break;

                    case DisplayModeType.StiffenerMode:
                        _selStiffLayer = m_viewport.Layers.IndexOf("SelectedStiffener");
                        // Assigns a new list rather than adding to the existing one, so only
                        // entities on the selected-stiffener layer are considered.
                        entities = ((ViewportLayout)m_viewport).Entities.Where(a => a.LayerName == ((ViewportLayout)m_viewport).Layers[_selStiffLayer].Name).ToList();
                        if (SelectedSegments.All(p => p is TS))
                        {
                            // Group picking applies when the geometry has no stiffener groups or
                            // group selection is active; otherwise the picks go to the
                            // single-stiffener check below.
                            if ((m_selGeometry?.LongStiffList.Count ?? 0) == 0 || StiffenerSelectionType == Csrs.Common.CommonEntities.Enumeration.StiffenerSelection.GroupSelection)
                            {
                                SetSelectEntities(entities, false);
                                entities.Clear();
                                List<int> _selStiffGroup = SelectedSegments.Select(stiffGrp => Convert.ToInt32((stiffGrp as TS).StiffenerGroupID.Value)).ToList();
                                // Flattens every group whose key matches a picked StiffenerGroupID
                                // into one list of stiffener entities. The break skips the
                                // single-selection check.
                                entities = m_selGeometry.LongStiffList.Where(tmp => _selStiffGroup.Contains(tmp.Key)).Select(tmp => tmp.Value)
                                    .SelectMany(tmp => tmp, (tmp, tmp1) => tmp1).ToList<Entity>();
                                break;
                            }
                        }
                        if (SelectedSegments.All(p => p is VS) && StiffenerSelectionType == Csrs.Common.CommonEntities.Enumeration.StiffenerSelection.SingleSelection)
                        {
                            SingleStiffenerSelection(SelectedSegments, ref entities);
                        }
                        else
                        {
                            // Any other pick or selection type empties the list, so the final
                            // select call highlights nothing new.
                            entities.Clear();
                        }
                        break;

                    case DisplayModeType.EppMode:
                        if (SelectedSegments.All(p => p is US))
                        {
                            // Gathers end point positions from every geometry in the section, not
                            // only the current one.
                            var eppGroups = m_section.m_geomList.Values.Select(tmp => tmp).SelectMany(tmpGeom => tmpGeom.EPPListOfGeometry, (tmpGeom, tmp1) => tmp1);
                            List<EndPointPosition> _allEpp = eppGroups.SelectMany(tmpGeom => tmpGeom.Value, (tmpGeom, tmp1) => tmp1).ToList();
                            entities.AddRange(_allEpp.Where(epp => epp.Selected));
                            SetSelectEntities(entities, false);
                            List<int> strakeIDs = (SelectedSegments ?? new List<object> { null }).Where(epp => epp is US && epp != null).Select(epp => Convert.ToInt32((epp as US).EPPId.Value)).ToList();
                            // Each picked EPPId is passed to UnDefineEpp. The 2D coordinates are
                            // then rebuilt, and whatever is still marked Selected is collected
                            // again.
                            strakeIDs.ForEach(UnDefineEpp);
                            m_section.Set2DCoordinates();
                            entities.Clear();
                            entities.AddRange(_allEpp.Where(epp => epp.Selected));
                        }
                        break;

                    case DisplayModeType.SpaceMode:
                        if (SelectedSegments.All(p => p is CS))
                        {
                            List<LongSpace> _allSections = m_section.SpaceLst;
                            List<object> _selSections = SelectedSegments ?? new List<object>();
                            // Space selection is stored as Selected flags on the section's spaces
                            // rather than in the entity list, which stays empty for this mode.
                            _allSections.ForEach(p => p.Selected = false);
                            for (int i = 0; i < _selSections.Count; i++)
                            {
                                CS _specItem = _selSections[i] as CS;
                                // SingleOrDefault throws if two spaces share the same SpaceID.
                                // When no space matches the CompartmentId, that pick is skipped.
                                if (_allSections.Count != 0 && _specItem != null &&
                                    _allSections.SingleOrDefault(p => p.SpaceID == _specItem.CompartmentId.Value) is LongSpace compModel)
                                    compModel.Selected = true;
                            }
                        }
                        break;

                    case DisplayModeType.StiffenerSpanMode:
                        _selStiffenerLayer = m_viewport.Layers.IndexOf("SelectedStiffener");
                        entities = ((ViewportLayout)m_viewport).Entities.Where(a => a.LayerName == ((ViewportLayout)m_viewport).Layers[_selStiffenerLayer].Name).ToList();
                        // When the picks are not single stiffeners, the entities already on the
                        // selected-stiffener layer are kept and reselected as they are.
                        if (SelectedSegments.All(p => p is VS) && StiffenerSelectionType == Csrs.Common.CommonEntities.Enumeration.StiffenerSelection.SingleSelection)
                        {
                            SingleStiffenerSelection(SelectedSegments, ref entities);
                        }
                        break;

                    // Input validation mode, like any unlisted display mode, returns without
                    // changing the selection.
                    case DisplayModeType.InputValidationMode:
                        return;

                    default:
                        return;
                }

                // Highlights whatever list the chosen branch produced, including an empty one.
                SetSelectEntities(entities, true);
                return;
            }
        }

        /// <summary>
        /// Deselects the caller's entities and then assigns a new list through the ref parameter.
        /// The caller therefore receives every stiffener, across all groups of the current
        /// geometry, whose StiffenerId matches a picked StiffenerID.
        /// </summary>
        private void SingleStiffenerSelection(List<object> SelectedSegments, ref List<Entity> entities)
        {
            List<int> _selStiffGroup;
            SetSelectEntities(entities, false);
            entities.Clear();
            _selStiffGroup = SelectedSegments.Select(stiffGrp => Convert.ToInt32((stiffGrp as VS).StiffenerID.Value)).ToList();
            entities = m_selGeometry.LongStiffList.Values
                .SelectMany(stiff => stiff, (stiff, stiffeners) => new { stiff, stiffeners })
                .Where(a => _selStiffGroup.Contains(a.stiffeners.StiffenerId)).Select(a => a.stiffeners).ToList<Entity>();
        }

        /// <summary>
        /// Resets the cursor to the default only while the viewport is in dynamic
        /// pick-by-visibility mode; in other modes it is left as is.
        /// </summary>
        public void SetCursor()
        {
            if (((ViewportLayout)m_viewport).ActionMode != devDept.Eyeshot.actionType.SelectVisibleByPickDynamic)
                return;
            m_viewport.Cursor = System.Windows.Forms.Cursors.Default;
        }
        /// <summary>
        /// Forwards the shear-flow pick, with its selected state, entity index and ctrl-click flag,
        /// to the assessment handler unchanged.
        /// </summary>
        public void ShearSelection(bool _IsSelected, int _ent_index, bool _ctrlplusclick)
        {
            SelectShearFlowForAssessment(_IsSelected, _ent_index, _ctrlplusclick);
        }
    }
}
