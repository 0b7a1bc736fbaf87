/*
 * Runs the connect and delete commands on entities picked in the model view and reports each
 * outcome as a CADEvents message. Connect checks that the picked geometries form a sequence. It
 * asks for confirmation when any of them has attachments, turns single-line geometries into
 * polylines and merges them into one connected geometry, hiding the rest. Delete starts from the
 * menu click, which takes an undo clone and then calls ExecuteDeleteCommand. That method sorts the
 * pick list by selection mode and confirms with the user; ExecuteDeleteOperation then removes
 * geometries from the section's sets, publishes the collected ids and marks the section modified.
 * Every path reads the shared m_pickList, m_selGeometry, m_section and m_selectedSection, and
 * overwrites m_eventArgs before each publish.
 */
using System;
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.Modeler.Event.Operations;
using System.Windows.Media;
using System.Windows.Controls;
using Csrs.Common.EventAggregator;
using Csrs.CustomControls;
using Csrs.Common.CommonEntities.Enumeration;
using System.Windows.Interop;
using Csrs.Common.Constants;
using Line = devDept.Eyeshot.Entities.Line;
using Arc = devDept.Eyeshot.Entities.Arc;

namespace Csrs.Modeler
{
    internal partial class PickManager
    {
        #region Methods
        /// <summary>
        /// Connect Operation
        /// </summary>
        private void ExecuteConnectOperation(List<ModelGeometry> geometries)
        {
            // Becomes true when sorting the chain reversed at least one geometry, and is passed on
            // to subscribers as "ReverseGeometries".
            bool reverseGeometries = false;

            // Starts as the current selection; GetConnectedGeometry may replace it through its ref
            // argument, and a null result skips the event entirely.
            ModelGeometry connectedGeometry = m_selGeometry;

            // Connecting needs at least two geometries; a null or single-item list does nothing
            // and shows no message.
            if (geometries != null && geometries.Count > 1)
            {

                List<ModelGeometry> sortedGeomtries;

                // Returns whether the geometries form a sequence, with their chain order in
                // sortedGeomtries and the ids of reversed ones in reversedIds.
                bool sequential = m_section.GetConnectedGeometries(geometries, out sortedGeomtries, out List<int> reversedIds, m_selGeometry);
                reverseGeometries = reversedIds != null && reversedIds.Count > 0;
                if (sequential)
                {
                    // Attachments on any geometry need confirmation with code G00092; passing
                    // "GeometryModification" makes DeletionShowDialog use that code directly,
                    // without inspecting the pick list.
                    if (geometries.Any(p => p.GetAttachedGeometries() || p.AttachedGeom.Count > 0))
                    {
                        if (!this.DeletionShowDialog("G00092", "GeometryModification"))
                        {
                            // On refusal the selection is reset and the pick list emptied, so the
                            // next pick starts from nothing.
                            this.SelectGeometry(0);
                            this.m_pickList.Clear();
                            return;
                        }
                    }

                    //After checking sequencing of geometries for attachment, Recreate all geometries as polyline

                    sortedGeomtries.Where(x => x.CurveList.Count == 1 && x.CurveList[0] is Line).ToList().ForEach(p => { p.ConvertFromLineToPolyline(); });

                    // Builds the merged geometry from the sorted chain and the selected geometry
                    // index.
                    m_section.GetConnectedGeometry(sortedGeomtries, m_selectedGeometry, ref connectedGeometry);

                    if (connectedGeometry != null)
                    {
                        // Records the geometry IDs in chain order, sent to subscribers as
                        // "ConnectionOrder".
                        List<int> orders = new List<int>(geometries.Count);

                        int connectedGeometryId = connectedGeometry.GeometryID;

                        orders.AddRange(sortedGeomtries.Select(geoms => geoms.GeometryID));

                        // Each sorted geometry other than the connected one is hidden and has its
                        // geometry sets merged under its own ID; after the loop
                        // connectedGeometryId holds the last such ID.
                        foreach (var item in sortedGeomtries)
                        {
                            if (!item.Equals(connectedGeometry))
                            {
                                connectedGeometryId = item.GeometryID;
                                item.Visible = false;

                                Section.MergeGeometrySets(m_section, connectedGeometryId);


                            }
                        }
                        int selGeom = m_selectedGeometry;

                        // "Id" and "ConnectedGeometry" both carry the connected geometry's ID, and
                        // "AttachedGeometries" is always an empty list here.
                        m_eventArgs = new CADEventArgs();
                        m_eventArgs.Add("Operation", "Connect");
                        m_eventArgs.Add("Id", connectedGeometry.GeometryID);
                        m_eventArgs.Add("Type", connectedGeometry.GetType());
                        m_eventArgs.Add("ConnectedGeometry", connectedGeometry.GeometryID);
                        m_eventArgs.Add("AttachedGeometries", new List<int>());
                        m_eventArgs.Add("ReverseGeometries", reverseGeometries);
                        m_eventArgs.Add("SelectedGeometry", selGeom);
                        m_eventArgs.Add("ConnectionOrder", orders);
                        this.EventManager.GetEvent<CADEvents>().Publish(m_eventArgs);

                        // Selected only after subscribers have handled the event.
                        connectedGeometry.Selected = true;
                    }
                }
                else
                {
                    // A non-sequential pick shows error M0003 and deselects every picked geometry,
                    // leaving the model unchanged.
                    this.OnRaiseConfirmation("", CsrsFrameworkHelper.GetErrorMessage("M0003"));
                    geometries.ForEach(p => p.Selected = false);
                }
            }
        }


        /// <summary>
        /// Handles the delete menu click: stores an undo clone and deletes the picked entities
        /// </summary>
        /// <param name="sender">event source</param>
        /// <param name="e">event data</param>
        private void DeleteMenu_Click(object sender, EventArgs e)
        {
            // The clone is taken before anything is deleted; CreateClone is a delegate and may be
            // unset, in which case no snapshot is made.
            var undo = UndoCloneOperation.GetInstance();

            if (undo.CreateClone != null)
            {
                undo.CreateClone();
            }

            // The selection is cleared first, then the delete command runs on the current pick
            // list.
            ClearGeometrySelection();

            this.ExecuteDeleteCommand();
        }

        /// <summary>
        /// Asks the user to confirm a deletion
        /// </summary>
        /// <returns></returns>
        private bool DeletionShowDialog(string errCode = "G00066", string strModification = "")
        {
            var message = string.Empty;
            var dialogErrorMsg = string.Empty;

            // Any strModification other than "GeometryModification" chooses the message from the
            // pick list: G00111 when no strake is picked and either a ModelGeometry is picked with
            // a section selected, or a Line, Arc or CompositeCurve is picked; otherwise errCode,
            // G00066 by default.
            if (strModification != "GeometryModification")
            {
                if (!m_pickList.Any(p => p is LongStrake) && m_pickList.Where(p => p is ModelGeometry).Count() > 0 && m_selectedSection != null)
                {
                    // Matches the first picked entity's EntityData against geometry IDs;
                    // SingleOrDefault throws if more than one geometry has that ID.
                    var geometry = m_selectedSection.GeometryList.SingleOrDefault(p => p.GeometryID.Value == Convert.ToInt32(this.m_pickList[0].EntityData));
                    message = CsrsFrameworkHelper.GetErrorMessage("G00111");
                }
                else if (!m_pickList.Any(p => p is LongStrake) && m_pickList.Where(p => p is Line || p is Arc || p is CompositeCurve).Count() > 0)
                {
                    message = CsrsFrameworkHelper.GetErrorMessage("G00111");
                }
                else
                {
                    message = CsrsFrameworkHelper.GetErrorMessage(errCode);
                }
            }
            else
            {
                message = CsrsFrameworkHelper.GetErrorMessage(errCode);
            }

            // Returns the user's answer to the confirmation titled "Delete".
            return this.OnRaiseConfirmation("Delete", message);

        }

        /// <summary>
        /// Returns a newline followed by message G00067 when any picked ModelGeometry has
        /// attachments, else an empty string; the loop stops at the first geometry found with
        /// attachments.
        /// </summary>
        private string GetConfirmationString()
        {
            string strConfirmMessage = "";
            bool hasAttachments = false;

            foreach (Entity entity in m_pickList)
            {
                if (entity is ModelGeometry)
                {
                    var geometry = entity as ModelGeometry;
                    hasAttachments = geometry.AttachedGeom.Count > 0 || geometry.GetAttachedGeometries();
                    if (hasAttachments) { break; }
                }
            }
            if (hasAttachments)
            {
                strConfirmMessage = Environment.NewLine + CsrsFrameworkHelper.GetErrorMessage("G00067");
            }

            return strConfirmMessage;
        }

        /// <summary>
        /// Confirms and collects the entities to delete for the current selection mode, then hands
        /// them to ExecuteDeleteOperation.
        /// </summary>
        internal void ExecuteDeleteCommand()
        {
            // Only the list matching the mode gets filled; ExecuteDeleteOperation skips the empty
            // ones.
            var geometries = new List<ModelGeometry>(m_pickList.Count);
            var segments = new List<Entity>();
            var strakes = new List<LongStrake>();
            var stiffeners = new List<LongStiffener>();

            // The mode decides which kind of entity is deleted; a mode outside the four handled
            // ones returns without deleting.
            SelectionModeType mode = this.GetSelectionMode(m_pickList);
            if (mode == SelectionModeType.GeometryMode)
            {
                // Geometry mode confirms first; if the user agrees but no ModelGeometry was
                // picked, nothing is deleted.
                if (!this.DeletionShowDialog())
                {
                    return;
                }

                if (m_pickList.Any(p => p is ModelGeometry))
                {
                    geometries = m_pickList.Where(geom => geom is ModelGeometry).Select(geom => geom as ModelGeometry).ToList();
                }
                else
                {
                    return;
                }
            }
            else if (mode == SelectionModeType.EdgeMode)
            {
                // Edge mode needs every picked entity to be an ICurve; segments are gathered
                // before the confirmation, and the int cast requires EntityData to hold a boxed
                // int.
                if (!m_pickList.All(p => p is ICurve))
                {
                    return;
                }
                foreach (var entity in m_pickList)
                {
                    var nodeIndex = (int)entity.EntityData;
                    segments.Add(entity);
                }
                if (!this.DeletionShowDialog())
                {
                    return;
                }

                // Edge deletion also needs a selected geometry that owns the edges.
                if (m_selGeometry == null)
                {
                    return;
                }

                var selectedIndex = (int)m_selGeometry.EntityData;

                // Visibility is switched off while CheckIfPolyline runs and restored on both
                // outcomes; a geometry that is not a polyline ends the deletion.
                bool visible = m_selGeometry.Visible;
                m_selGeometry.Visible = false;
                m_selGeometry.Selected = true;

                if (!m_selGeometry.CheckIfPolyline())
                {
                    m_selGeometry.Visible = visible;
                    return;
                }

                m_selGeometry.Selected = true;
                m_selGeometry.Visible = visible;

            }
            else if (mode == SelectionModeType.StrakeMode)
            {
                // Strake mode confirms, then collects every picked LongStrake.
                if (!m_pickList.Any(p => p is LongStrake))
                {
                    return;
                }
                if (!this.DeletionShowDialog())
                {
                    return;
                }
                var strakeList = m_pickList.Where(item => item is LongStrake).Select(item => item as LongStrake).ToList();
                strakes.AddRange(strakeList);
            }
            else if (mode == SelectionModeType.StiffenerMode)
            {
                if (!m_pickList.Any(p => p is LongStiffener))
                {
                    return;
                }
                // Stiffeners are confirmed and collected only when CheckStiffenerFlange does not
                // return 1; when it does, all four lists stay empty and the delete operation still
                // runs and publishes empty lists.
                if (this.CheckStiffenerFlange() != 1)
                {
                    if (!this.DeletionShowDialog())
                    {
                        return;
                    }
                    var stiffList = m_pickList.Where(item => item is LongStiffener).Select(item => item as LongStiffener).ToList();
                    stiffeners.AddRange(stiffList);

                    stiffeners.ForEach(stiff =>
                    {
                        // Finds the strake keys whose stiffener lists contain this stiffener's ID.
                        var joints = m_selectedSection.StiffenerIDListForStrakeID.Where(p => p.Value.Contains((int)stiff.EntityData)).Select(_item => _item.Key).ToList();
                        if (joints.Count > 0)
                        {
                            joints.ForEach(id =>
                            {
                            });
                        }
                    });
                }
            }
            else
            {
                return;
            }

            // Reached only by the four handled modes; every other path above returns earlier.
            this.ExecuteDeleteOperation(geometries, segments, strakes, stiffeners);
        }

        /// <summary>
        /// Delete Operation
        /// </summary>
        internal void ExecuteDeleteOperation(List<ModelGeometry> geometries, List<Entity> segments, List<LongStrake> strakes, List<LongStiffener> stiffeners, List<object> SplineSegment = null)
        {
            // The lists map to event keys: geometryIds to "Geometries", nodeIds to "Edges",
            // strakeIds to "Strakes", stiffenerIds to "Stiffeners" and _nodeIds to "Nodes".
            var geometryIds = new List<int>();
            var nodeIds = new List<int>();
            var strakeIds = new List<int>();
            var stiffenerIds = new List<int>();
            var _nodeIds = new List<int>();
            // Collects flags for each non-empty category; they are applied to the section after
            // publishing, and stay None when every list is empty.
            SectionModification modification = SectionModification.None;

            if (geometries != null && geometries.Count > 0)
            {
                foreach (var geometry in geometries)
                {
                    // EntityData holds the geometry ID as a boxed int.
                    int Id = (int)geometry.EntityData;
                    if (strakes == null)
                    {
                        strakes = new List<LongStrake>();
                    }
                    // Removing the geometry from the collection sets returns node IDs, which are
                    // gathered for "Nodes"; it is then removed from the list collection sets and
                    // its sets merged.
                    _nodeIds.AddRange(Section.RemoveSectionGeometryFromCollectionSets(m_section, Id));
                    Section.RemoveGeomFromListCollSet(m_section, Id);
                    Section.MergeGeometrySets(m_section, Id);

                    geometryIds.Add(Id);
                }
                modification |= SectionModification.GeomModified | SectionModification.General | SectionModification.EdgeModified | SectionModification.GeomModified;

            }

            if (segments != null && segments.Count > 0)
            {
                // Falls back to a new ID from GetNextId when no geometry is selected.
                var selGeomId = (int)(m_selGeometry?.EntityData ?? this.GetNextId());
                // Edge IDs come from EntityData, with null read as 0 and duplicates dropped; only
                // positive IDs are reported as "Edges".
                var indices = segments.Where(edge => edge != null).Select(edge => (int)(edge.EntityData ?? 0)).Distinct().ToList();
                nodeIds.AddRange(indices.Where(p => p > 0));

                // With spline segments, their NodeDisplay node IDs go to "Nodes" and no geometry
                // is removed from the list.
                if (SplineSegment != null && SplineSegment.Count > 0)
                {
                    var curveidsFromSplineSegments = SplineSegment.Where(segment => segment is NodeDisplay).Select(segment => (segment as NodeDisplay).NodeID.Value).ToList();

                    _nodeIds.AddRange(curveidsFromSplineSegments);
                }
                else
                {
                    // Otherwise every section geometry made of exactly one edge matching a deleted
                    // ID is removed; deleting edge 7 removes a geometry with EdgeList [7] but
                    // keeps one with [7, 8]. Each match is copied to a list first, so GeometryList
                    // is not changed while it is being enumerated.
                    indices.ForEach(p =>
                    {
                        var joints = this.m_selectedSection.GeometryList
                       .Where(geom => geom.EdgeList != null && geom.EdgeList.Count == 1)
                       .Where(_join => _join.EdgeList[0] == p).ToList();

                        joints.ForEach(x =>
                        {
                            this.m_selectedSection.GeometryList.Remove(x);
                        });
                    });

                }

                modification |= SectionModification.EdgeModified | SectionModification.NodeModified | SectionModification.EdgeModified | SectionModification.GeomModified;

            }

            if (strakes != null && strakes.Count > 0)
            {
                foreach (var strake in strakes)
                {
                    int nodeIndex = (int)strake.EntityData;

                    // Strake IDs are added only when a section is selected.
                    if (m_selectedSection != null)
                    {
                        strakeIds.Add(nodeIndex);
                    }

                }
                modification |= SectionModification.StrakeModified | SectionModification.General;
            }

            if (stiffeners != null && stiffeners.Count > 0)
            {
                foreach (var stiff in stiffeners)
                {
                    int id = (int)stiff.EntityData;
                    var joints = m_selectedSection.StiffenerIDListForStrakeID.Where(p => p.Value.Contains(id)).Select(_item => _item.Key).ToList();
                    if (joints.Count > 0)
                    {
                        joints.ForEach(_nodeId =>
                        {
                        });
                    }

                    // Each stiffener's ID is reported under "Stiffeners" whether or not any strake
                    // lists it.
                    stiffenerIds.Add(id);
                }
                modification |= SectionModification.NodeModified | SectionModification.EdgeModified | SectionModification.GeomModified;
            }


            // Published even when every list is empty, with "Id" fixed at 0.
            m_eventArgs = new CADEventArgs();
            m_eventArgs.Add("Operation", "Delete");
            m_eventArgs.Add("Id", 0);
            m_eventArgs.Add("Geometries", geometryIds);
            m_eventArgs.Add("Edges", nodeIds);
            m_eventArgs.Add("Strakes", strakeIds);
            m_eventArgs.Add("Stiffeners", stiffenerIds);
            m_eventArgs.Add("Nodes", _nodeIds);
            this.EventManager.GetEvent<CADEvents>().Publish(m_eventArgs);
            m_section.SetSectionModified(modification);
        }

        /// <summary>
        /// Publishes a strake selection event; each picked entity must be a LongStrake or the cast
        /// throws. Keys are numbered by position, so two strakes give Id0, GID0, Id1 and GID1.
        /// </summary>
        private void ExecuteStrakeOperation(List<Entity> pickList)
        {
            m_eventArgs = new CADEventArgs();
            m_eventArgs.Add("Operation", "Select");
            m_eventArgs.Add("Type", "Strakes");

            for (int ctr = 0; ctr < pickList.Count; ctr++)
            {
                m_eventArgs.Add("Id" + ctr, ((LongStrake)pickList.ElementAt(ctr)).StrakeId);
                m_eventArgs.Add("GID" + ctr, ((LongStrake)pickList.ElementAt(ctr)).GeometryId);
            }
            this.EventManager.GetEvent<CADEvents>().Publish(m_eventArgs);
        }
        #endregion
    }
}
