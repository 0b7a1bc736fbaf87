using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Csrs.Common.Helpers;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Event.Operations;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Sketcher;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using Microsoft.Practices.Prism.Events;
using DialogResult = System.Windows.Forms.DialogResult;
using Application = System.Windows.Application;
using Point = System.Windows.Point;
using StiffenerSelection = Csrs.Common.CommonEntities.Enumeration.StiffenerSelection;

namespace Csrs.Modeler
{
    partial class PickManager
    {
        private void SelectStiffener(List<Entity> entityForHighlight)
        {
            if (entityForHighlight == null || entityForHighlight.Count <= 0)
            {
                return;
            }

            m_pickList.Clear();

            if (entityForHighlight.Any(p => p is LongStiffener))
            {
                List<LongStiffener> stiffeners = entityForHighlight.Where(item => item is LongStiffener).Select(item => item as LongStiffener).ToList();

                // Builds a map from geometry key to its stiffener list, keeping only lists that
                // share at least one stiffener with the picked ones.
                var stiffGrps = (from _geom in m_section.m_geomList.Values
                    from _stiffList in _geom.GetLongitudinalStiffenerList
                    select new {_geom, _stiffList})
                    .Where(_stiffGrp => _stiffGrp._stiffList.Value.Intersect(stiffeners).LongCount() > 0)
                    .Select(_stiffGrp => _stiffGrp._stiffList).Distinct().ToDictionary(p => p.Key, o => o.Value);

                int geomIdx = 0;
                // In Stiffener mode every list-bound stiffener's row is cleared, then every
                // stiffener of the owning geometry is marked selected and the whole group replaces
                // the picked set.
                if (StiffenerSelectionMode == StiffenerSelection.Stiffener && (SelectedStiffeners != null) && SelectedStiffeners.Count > 0)
                {
                    SelectedStiffeners.Where(p => p.Selection.IsSelected).ToList().ForEach(p =>
                    {
                        p.Selection.IsSelected = false;
                    });
                    SelectedStiffeners.ToList().ForEach(p =>
                    {
                        // Indexing stiffGrps by _geomID throws KeyNotFoundException when that
                        // geometry owns none of the picked stiffeners, since the map holds only
                        // matching groups.
                        stiffGrps[p._geomID].ForEach(q => q.Selected = true);
                    });
                    stiffeners = stiffGrps.Values.SelectMany(x => x).ToList();
                    IsStifflBeamSelected = true;
                }
                else if(StiffenerSelectionMode == StiffenerSelection.Property && (SelectedStiffenerList != null) && SelectedStiffenerList.Count > 0)
                {
                    foreach (var property in SelectedStiffenerList.Where(p => p.Selection.IsSelected))
                    {
                        property.Selection.IsSelected = false;
                    }
                    SelectedStiffenerList.ToList().ForEach(p =>
                    {
                        stiffGrps[p._geomID].ForEach(q => q.Selected = true);
                    });
                    IsStifflBeamSelected = true;
                }

                // The first stiffener whose geometry differs from the current one decides which
                // geometry gets highlighted; if all belong to the current geometry, the current
                // one stays.
                var geomIDs = stiffeners.Where(stiff => stiff.GetStiffGeomID != m_selectedGeometry).Select(stiff => stiff.GetStiffGeomID).ToList();
                if (geomIDs.Count > 0)
                {
                    geomIdx = geomIDs.FirstOrDefault();
                }
                else
                {
                    geomIdx = m_selectedGeometry;
                }

                //if the picked geometry is not the selected one, then highlight the picked one
                if (geomIdx != m_selectedGeometry)
                {
                    ModelGeometry newGeometry = m_section.GetGeometry(geomIdx);
                    UpdateLayers(new List<Entity>() {newGeometry});
                }
                
                //else highlight changes on the inactive/active state
                else
                {
                    HighlightActiveState(true, m_selGeometry);
                }

                // Cleared again because the highlight calls above may have filled the pick list.
                m_pickList.Clear();
                m_pickList.AddRange(stiffeners);
            }
            else if (entityForHighlight.All(p => p is ModelGeometry))
            {
                UpdateLayers(entityForHighlight);
            }
        }

        /// <summary>
        /// Clears all end point rows, then reselects rows to mirror the picked entities; geometry
        /// entities are only highlighted and never enter the pick list.
        /// </summary>
        private void SelectEPP(List<Entity> entityForHighlight)
        {
            m_pickList.Clear();
            foreach (var epp in SelectedEPPs.Where(p => p.Selection.IsSelected))
            {
                epp.Selection.IsSelected = false;
            }

            foreach (var entity in entityForHighlight)
            {
                Entity entityVal = entity;
                if (entityVal is ModelGeometry)
                {
                    UpdateLayers(new List<Entity>
                    {
                        entityVal
                    });

                    // Preventing hatching selection
                    entityVal.Selectable = false;
                }
                else
                {
                    entityVal.Selected = true;

                    if (m_selectedSection != null)
                    {
                        var selectedEPP = m_selectedSection.EPPCollection.FirstOrDefault(
                            p => p.LongEPPCode == entityVal.Code);

                        if (selectedEPP != null)
                        {
                            if (ValidationHelper.ShouldExceptTransformer(selectedEPP))
                            {
                                // Locating the brace if any maps to the selected epp
                                int braceIDOfSelEPP = m_selectedSection.EPPBraceMapper.Where(item => item.Value.Contains(selectedEPP.EPPCode)).Select(item => item.Key).FirstOrDefault();

                                // If identified a brace ID matching to selected epp, then set the selection
                                if (m_selectedSection.EPPBraceMapper.ContainsKey(braceIDOfSelEPP))
                                {
                                    // Selects every end point grouped under the same brace so they
                                    // act as one unit; FirstOrDefault here throws a
                                    // NullReferenceException if a mapped code is absent from
                                    // EPPCollection.
                                    m_selectedSection.EPPBraceMapper[braceIDOfSelEPP].ForEach(
                                        eppid => m_selectedSection.EPPCollection.FirstOrDefault(p => p.EPPCode == eppid).Selection.IsSelected = true);
                                }
                            }
                            else
                            {
                                selectedEPP.Selection.IsSelected = true;
                            }
                        }
                        else if (entityVal is EndPointPosition)
                        {
                            int id = CurveProvider.GetEPPID(entityVal as EndPointPosition);
                            var geometry = m_section.GetGeometry(id);
                            if (geometry != null)
                            {
                                UpdateLayers(new List<Entity>
                                {
                                    geometry
                                });
                                // Made unselectable so the next click does not pick the geometry's
                                // hatching.
                                geometry.Selectable = false;
                            }
                        }
                    }

                    m_pickList.Add(entityVal);
                }
            }

            // Refresh redraws the viewport so the selection changes made above appear.
            m_section.Refresh();
            IsStifflBeamSelected = true;
        }

        /// <summary>
        /// Compartments are matched to picked entities by Code; SingleOrDefault throws if two
        /// compartments share a code.
        /// </summary>
        private void SelectSpace(List<Entity> entityForHighlight)
        {
            m_pickList.Clear();

            foreach (var compa in Compartments.Where(p => p.Selection.IsSelected)) // reset
            {
                compa.Selection.IsSelected = false;
            }

            foreach (var space in entityForHighlight)
            {
                space.Selected = true;

                var foundSpace = Compartments.SingleOrDefault(p => p.m_CompEntity.Code == space.Code);
                if (foundSpace != null)
                {
                    foundSpace.Selection.IsSelected = true;
                }
            }
        }

        private void SelectEdge(List<Entity> entityForHighlight)
        {
            if (entityForHighlight == null || entityForHighlight.Count <= 0)
            {
                return;
            }

            // In fillet mode the previous pick is reselected so the viewport holds both curves,
            // and every selected curve is then handed to the fillet edge selection.
            if (this.InteractionMode == "FilletCommand")
            {
                foreach (var entity in m_pickList)  //highlight the picked entities again.
                {
                    entity.Selected = true;
                }
                m_pickList.Clear();
                var activeEntity = this.m_viewport.Entities.Where(entity => entity is ICurve && entity.Selected).ToList();
                SetSelectEntities(activeEntity, true);
                // Fewer than two curves means the fillet cannot run yet, so the mode stays on
                // fillet for the next pick.
                if (activeEntity.Count() < 2) //if fillet selection fails
                    return;

                SwitchToTransform();
                m_pickList.Clear();  // clear pickList - which is used to result the fillet operation, not needed anymore.
                return;
            }
            // Edges cannot be picked during an intersection command, so an error is shown and the
            // selection is left unchanged.
            if (this.InteractionMode == "IntersectionCommand")
            {
                var message = LocalizationProvider.GetText("M0023");
                this.m_dialogService.ShowMessage("Error", message, MessageBoxButton.OK, MessageBoxImage.Hand, null);

                return;
            }
            m_pickList.Clear();
            // All node rows are cleared first so only nodes whose Code matches a picked edge end
            // up selected.
            NodeDisplays.ToList().ForEach(p => p.Selection.IsSelected = false);

            foreach (var entity in entityForHighlight)
            {
                List<NodeDisplay> nodes = NodeDisplays.Where(p => p.Code == entity.Code).ToList();
                if (nodes != null)
                {
                    foreach (var node in nodes)
                    {
                        if (!node.Selection.IsSelected)
                        {
                            node.Selection.IsSelected = true;
                        }
                    }
                }
            }

            IsStifflBeamSelected = true;
            m_pickList.AddRange(entityForHighlight);
        }

        /// <summary>
        /// Deselecting leaves the pick list untouched; only a select call replaces its contents.
        /// </summary>
        private void SetSelectEntities(List<Entity> entitites, bool bSelect = true)
        {
            if (entitites == null || entitites.Count <= 0)
            {
                return;
            }

            entitites.ForEach(entity => entity.Selected = bSelect);
            UpdateLayers(entitites, bSelect);

            if (bSelect)
            {
                m_pickList.Clear();
                m_pickList.AddRange(entitites);
            }
        }

        /// <summary>
        /// The popup's position and size come from margins set on the popup itself, so layout lives
        /// in its markup.
        /// </summary>
        private void PopupRadius()
        {
            m_radiusPopup = new RadiusPopup();
            m_radiusPopup.Owner = Application.Current.MainWindow;
            m_radiusPopup.Left = m_radiusPopup.PopupContent.Margin.Left;
            m_radiusPopup.Top = m_radiusPopup.PopupContent.Margin.Top;
            m_radiusPopup.Width = m_radiusPopup.Margin.Right;
            m_radiusPopup.Height = m_radiusPopup.Margin.Bottom;
            m_radiusPopup.WindowStyle = WindowStyle.None;
            // Opens the fillet menu 50 units above its anchor.
            m_radiusPopup.FilletMenu.VerticalOffset = -50;

            m_radiusPopup.AcceptClick += fillet_AcceptClick;
            m_radiusPopup.DeclineClick += fillet_DeclineClick;
            m_radiusPopup.FlipClick += fillet_FlipClick;

            m_radiusPopup.IsFilletMenuOpen = true;
            m_radiusPopup.ShowActivated = true;
            m_radiusPopup.Topmost = true;
        }

        /// <summary>
        /// Snapshots the model for undo before the fillet changes anything.
        /// </summary>
        private void FilletMenu_Click(object sender, EventArgs e)
        {
            UndoCloneOperation modelOp = UndoCloneOperation.GetInstance();
            if (modelOp.CreateClone != null)
            {
                modelOp.CreateClone();
            }
            ClearSelectionSettingVisualizer(false, false);
            // A single picked geometry is reselected as a geometry so the fillet acts only on its
            // lines.
            if (m_pickList.Count == 1 && this.DetermineEntityMode(m_pickList) == SelectionModeType.GeometryMode)
            {
                SetGeometrySelection(m_selGeometry, true);
                //did this to make work on the selected line only
                this.InteractionMode = "FilletCommand";
            }
            else if (m_pickList.Count < 2)
            {
                this.InteractionMode = "FilletCommand";
            }
            else if (m_pickList.Count > 2)
            {
                this.InteractionMode = "None";
            }
            else
            {
                SwitchToTransform();
            }
        }
    }
}
