/*
 * Turns a list of entities picked in the viewport into selection state for the modeler. Each
 * Select method handles one kind of pick (stiffeners, end point positions, spaces, edges), clears
 * the shared m_pickList, and mirrors the pick onto the IsSelected flags of matching display rows,
 * with UpdateLayers doing the highlighting. Filleting runs in two stages: FilletMenu_Click either
 * runs ExecuteFilletCommand at once or sets CommandArgs to "FilletCommand", after which SelectEdge
 * gathers the selected curves and runs the fillet. PopupRadius builds the radius popup whose
 * buttons feed the fillet handlers.
 */
using System;
using devDept.Geometry;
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
        /// <summary>
        /// Handles stiffener picks: it highlights the geometry that owns them and fills m_pickList
        /// with either the picked stiffeners or their whole groups. A list made only of
        /// ModelGeometry entities is passed straight to UpdateLayers. A mixed list that holds no
        /// stiffener only clears m_pickList.
        /// </summary>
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

                // Collects every stiffener group, across all geometries, that holds at least one
                // picked stiffener, keyed by group ID. ToDictionary throws if two geometries hold
                // different groups under the same key, so group keys must be unique across
                // geometries.
                var stiffGrps = (from _geom in m_section.m_geomList.Values
                    from _stiffList in _geom.LongStiffList
                    select new {_geom, _stiffList})
                    .Where(_stiffGrp => _stiffGrp._stiffList.Value.Intersect(stiffeners).LongCount() > 0)
                    .Select(_stiffGrp => _stiffGrp._stiffList).Distinct().ToDictionary(p => p.Key, o => o.Value);

                int geomIdx = 0;
                if (StiffenerSelectionType == StiffenerSelection.GroupSelection && (StiffenerDisplayCollection != null) && StiffenerDisplayCollection.Count > 0)
                {
                    // Clears the display rows' selection. The loop below then reads every row, not
                    // only the selected ones, so each row's StiffenerGroupID must be a key of
                    // stiffGrps, or the indexer throws KeyNotFoundException.
                    StiffenerDisplayCollection.Where(p => p.IsSelected.Value).ToList().ForEach(p =>
                    {
                        p.IsSelected.Value = false;
                    });
                    StiffenerDisplayCollection.ToList().ForEach(p =>
                    {
                        stiffGrps[p.StiffenerGroupID.Value].ForEach(q => q.Selected = true);
                    });
                    // In group mode the pick grows from the clicked stiffeners to every member of
                    // their groups, so m_pickList ends up holding whole groups.
                    stiffeners = stiffGrps.Values.SelectMany(x => x).ToList();
                    IsStifflBeamSelected = true;
                }
                else if(StiffenerSelectionType == StiffenerSelection.SingleSelection && (StiffenerPropertyDisplayCollection != null) && StiffenerPropertyDisplayCollection.Count > 0)
                {
                    foreach (var property in StiffenerPropertyDisplayCollection.Where(p => p.IsSelected.Value))
                    {
                        property.IsSelected.Value = false;
                    }
                    // Single mode flags whole groups as Selected for display, but stiffeners is
                    // left as the clicked items, so only those reach m_pickList.
                    StiffenerPropertyDisplayCollection.ToList().ForEach(p =>
                    {
                        stiffGrps[p.StiffGroupID.Value].ForEach(q => q.Selected = true);
                    });
                    IsStifflBeamSelected = true;
                }

                // Finds the first picked stiffener that lies on a different geometry from the
                // active one. For example, with m_selectedGeometry 1 and picks on geometries 1 and
                // 3, geomIdx becomes 3 and geometry 3 is highlighted. If every pick is on geometry
                // 1, geomIdx stays 1.
                var geomIDs = stiffeners.Where(stiff => stiff.SelectedGeometry != m_selectedGeometry).Select(stiff => stiff.SelectedGeometry).ToList();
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
                    UpdateLayers(new List<Entity>() { m_selGeometry }, true);
                }

                m_pickList.Clear();
                m_pickList.AddRange(stiffeners);
            }
            else if (entityForHighlight.All(p => p is ModelGeometry))
            {
                UpdateLayers(entityForHighlight);
            }
        }

        /// <summary>
        /// Handles end point position picks. ModelGeometry entities are highlighted and made
        /// unselectable. Every other entity is marked Selected and added to m_pickList, and when it
        /// matches an EPP of the selected section, that EPP, or every EPP of the brace containing
        /// it, is flagged selected.
        /// </summary>
        private void SelectEPP(List<Entity> entityForHighlight)
        {
            m_pickList.Clear();
            foreach (var epp in EPPDisplayCollection.Where(p => p.IsSelected.Value))
            {
                epp.IsSelected.Value = false;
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
                        // The type test sits inside the predicate, so an entity that is not an
                        // EndPointPosition matches nothing and selectedEPP is null.
                        var selectedEPP = m_selectedSection.EppList.FirstOrDefault(
                            p => entityVal is EndPointPosition position && p.EPPId.Value == position.EppID);

                        if (selectedEPP != null)
                        {
                            if (m_selectedSection.EPPBraceMapper.Values.Any(brace => brace.Contains(selectedEPP.EPPId.Value)))
                            {
                                // Locating the brace if any maps to the selected epp
                                int braceIDOfSelEPP = m_selectedSection.EPPBraceMapper.Where(item => item.Value.Contains(selectedEPP.EPPId.Value)).Select(item => item.Key).FirstOrDefault();

                                // If identified a brace ID matching to selected epp, then set the selection
                                if (m_selectedSection.EPPBraceMapper.ContainsKey(braceIDOfSelEPP))
                                {
                                    // Selects all EPPs of the brace together. Every ID in the
                                    // mapper must exist in EppList, because FirstOrDefault returns
                                    // null for a missing one and the property access then throws.
                                    m_selectedSection.EPPBraceMapper[braceIDOfSelEPP].ForEach(
                                        eppid => m_selectedSection.EppList.FirstOrDefault(p => p.EPPId.Value == eppid).IsSelected.Value = true);
                                }
                            }
                            else
                            {
                                selectedEPP.IsSelected.Value = true;
                            }
                        }
                        else if (entityVal is EndPointPosition)
                        {
                            // An EndPointPosition with no matching EPP in the section still
                            // highlights its owning geometry through GeomID, if that geometry
                            // exists.
                            int id = (entityVal as EndPointPosition).GeomID;
                            var geometry = m_section.GetGeometry(id);
                            if (geometry != null)
                            {
                                UpdateLayers(new List<Entity>
                                {
                                    geometry
                                });
                                geometry.Selectable = false;
                            }
                        }
                    }

                    m_pickList.Add(entityVal);
                }
            }

            // Redraws the viewport so the Selected and Selectable changes made above become
            // visible.
            m_viewport.Invalidate();
            IsStifflBeamSelected = true;
        }

        /// <summary>
        /// CompartmentModelDisplayCollection are matched to picked entities by Code; SingleOrDefault throws if two
        /// compartments share a code.
        /// </summary>
        private void SelectSpace(List<Entity> entityForHighlight)
        {
            // Unlike the other Select methods, this one never adds to m_pickList, so it stays
            // empty after a space pick.
            m_pickList.Clear();

            foreach (var compa in CompartmentModelDisplayCollection.Where(p => p.IsSelected.Value)) // reset
            {
                compa.IsSelected.Value = false;
            }

            foreach (var space in entityForHighlight)
            {
                space.Selected = true;

                // Entities that are not LongSpace are still marked Selected above but match no
                // compartment row.
                var foundSpace = CompartmentModelDisplayCollection.SingleOrDefault(p => space is LongSpace longSpace && p.CompartmentId.Value == longSpace.SpaceID);
                if (foundSpace != null)
                {
                    foundSpace.IsSelected.Value = true;
                }
            }
        }

        /// <summary>
        /// Handles edge picks. In fillet mode it runs the fillet. In intersection mode it only
        /// reports an error. Otherwise it flags the node rows of each picked edge and puts the
        /// picked entities in m_pickList.
        /// </summary>
        private void SelectEdge(List<Entity> entityForHighlight)
        {
            if (entityForHighlight == null || entityForHighlight.Count <= 0)
            {
                return;
            }

            if (this.CommandArgs == "FilletCommand")
            {
                // Restores the Selected flag on the entities picked earlier, so the viewport query
                // below sees both earlier and new picks.
                foreach (var entity in m_pickList)  //highlight the picked entities again.
                {
                    entity.Selected = true;
                }
                m_pickList.Clear();
                // Every selected curve in the viewport is gathered, not only those in
                // entityForHighlight.
                var activeEntity = this.m_viewport.Entities.Where(entity => entity is ICurve && entity.Selected).ToList();
                SetSelectEntities(activeEntity, true);
                // With fewer than two curves, fillet mode stays active and the selected curves
                // stay in m_pickList for the next pick.
                if (activeEntity.Count() < 2) //if fillet selection fails
                    return;

                ExecuteFilletCommand();
                m_pickList.Clear();  // clear pickList - which is used to result the fillet operation, not needed anymore.
                return;
            }
            if (this.CommandArgs == "IntersectionCommand")
            {
                // Shows the error message for code M0023 and leaves m_pickList and the node rows
                // unchanged.
                var message = CsrsFrameworkHelper.GetErrorMessage("M0023");
                this.m_dialogService.ShowMessage("Error", message, MessageBoxButton.OK, MessageBoxImage.Hand, null);

                return;
            }
            m_pickList.Clear();
            NodeDisplayCollection.ToList().ForEach(p => p.IsSelected.Value = false);

            foreach (var entity in entityForHighlight)
            {
                // EntityData must be a boxed int or null, or the cast throws InvalidCastException.
                // A null maps to -1, so such an entity matches only nodes whose EdgeId is -1.
                List<NodeDisplay> nodes = NodeDisplayCollection.Where(p => p.EdgeId.Value == (int)(entity.EntityData ?? -1)).ToList();
                if (nodes != null)
                {
                    foreach (var node in nodes)
                    {
                        if (!node.IsSelected.Value)
                        {
                            node.IsSelected.Value = true;
                        }
                    }
                }
            }

            IsStifflBeamSelected = true;
            m_pickList.AddRange(entityForHighlight);
        }

        /// <summary>
        /// Sets the Selected flag and highlighting of the given entities. Only a select (bSelect
        /// true) replaces m_pickList; a deselect leaves it unchanged. Null or empty input does
        /// nothing.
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
        /// Creates a new radius popup each time and overwrites m_radiusPopup. It is owned by the
        /// main window and is borderless and topmost. Its accept, decline and flip buttons are
        /// wired to the fillet handlers.
        /// </summary>
        private void PopupRadius()
        {
            m_radiusPopup = new RadiusPopup();
            m_radiusPopup.Owner = Application.Current.MainWindow;
            m_radiusPopup.Left = m_radiusPopup.PopupContent.Margin.Left;
            m_radiusPopup.Top = m_radiusPopup.PopupContent.Margin.Top;
            // Width and Height come from the popup window's own right and bottom margins, while
            // Left and Top come from the content's margin.
            m_radiusPopup.Width = m_radiusPopup.Margin.Right;
            m_radiusPopup.Height = m_radiusPopup.Margin.Bottom;
            m_radiusPopup.WindowStyle = WindowStyle.None;
            m_radiusPopup.FilletMenu.VerticalOffset = -50;

            m_radiusPopup.AcceptClick += fillet_AcceptClick;
            m_radiusPopup.DeclineClick += fillet_DeclineClick;
            m_radiusPopup.FlipClick += fillet_FlipClick;

            m_radiusPopup.IsFilletMenuOpen = true;
            m_radiusPopup.ShowActivated = true;
            m_radiusPopup.Topmost = true;
        }

        /// <summary>
        /// Starts a fillet. It first takes an undo clone if a clone callback is set, then runs
        /// ExecuteRemoveAllSplitMemberOperation, and then acts on the number of picked entities.
        /// </summary>
        private void FilletMenu_Click(object sender, EventArgs e)
        {
            UndoCloneOperation modelOp = UndoCloneOperation.GetInstance();
            if (modelOp.CreateClone != null)
            {
                modelOp.CreateClone();
            }
            ExecuteRemoveAllSplitMemberOperation(false, false);
            // A single picked geometry, or fewer than two picks, switches to "FilletCommand" mode,
            // so SelectEdge completes the fillet later. More than two picks sets CommandArgs to
            // "None". Exactly two picks run the fillet at once.
            if (m_pickList.Count == 1 && this.GetSelectionMode(m_pickList) == SelectionModeType.GeometryMode)
            {
                UpdateLayers(new List<Entity>() { m_selGeometry }, true);
                //did this to make work on the selected line only
                this.CommandArgs = "FilletCommand";
            }
            else if (m_pickList.Count < 2)
            {
                this.CommandArgs = "FilletCommand";
            }
            else if (m_pickList.Count > 2)
            {
                this.CommandArgs = "None";
            }
            else
            {
                ExecuteFilletCommand();
            }
        }
    }
}
