/*
 * Handles the modeler's context-menu edit commands: spline (joining curves), split, spline split,
 * direction and connect. Each menu handler asks the undo singleton for a snapshot when its clone
 * delegate is set, removes pending split members, gathers the picked or selected entities and
 * passes them to an Execute method. The Execute methods fill the shared m_eventArgs field with an
 * "Operation" name, an "Id" and operation-specific keys, then publish it on the CADEvents event,
 * so subscribers make the actual model change. Splitting has two stages: SplitMenu_Click switches
 * the viewport to node selection and highlights nodes, and ExecuteSplitOperation or
 * ExecuteSplineSplitOperation later take a picked node point.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime;
using System.Text;
using System.Windows.Forms;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Modeler.Event.Operations;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Microsoft.Practices.Prism.Events;

namespace Csrs.Modeler
{
    internal partial class PickManager
    {
        #region Split
        /// <summary>
        /// Log context menu spline command selected operation into history.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SplineMenu_Click(object sender, EventArgs e)
        {
            // The snapshot is taken before any state changes so the spline command can be undone;
            // when the CreateClone delegate is unset, no snapshot is made.
            var undo = UndoCloneOperation.GetInstance();
            if (undo.CreateClone != null)
                undo.CreateClone();

            ExecuteRemoveAllSplitMemberOperation(false, false);

            List<Entity> modelGeometryList = null;

            try
            {
                // Edge mode needs at least two picks. With fewer picks, or in any other mode than
                // geometry mode, modelGeometryList stays null and the method ends without a
                // message.
                if (m_pickList.Count >= 2 && m_viewport.SelectionMode == SelectionModeType.EdgeMode)
                {
                    modelGeometryList = m_viewport.Entities.Where(item => item.Selected).ToList();

                    // The type test is an exact match, so only plain ModelGeometry entities are
                    // dropped and their selected sub-curves remain.
                    if (modelGeometryList.Any(p => p.GetType().Equals(typeof(ModelGeometry))))
                    {
                        modelGeometryList.RemoveAll(p => p.GetType().Equals(typeof(ModelGeometry)));
                    }

                    //Verifies whether inputed split members are forming a sequential patterns.
                    var isSequential = true;

                    // Each curve's EndPoint must equal the next curve's StartPoint, in the order
                    // of m_viewport.Entities. For example, A (0,0)->(1,0) followed by B
                    // (1,0)->(2,0) passes, but B listed before A fails even though they touch. The
                    // loop stops at the first break.
                    for (var i = 1; i < modelGeometryList.Count && isSequential; i++)
                    {
                        var curObject = modelGeometryList[i] as ICurve;

                        var prevObject = modelGeometryList[i - 1] as ICurve;

                        if (curObject == null || prevObject == null)
                            isSequential = false;

                        // When either side is not an ICurve, isSequential is already false but this test
                        // still runs on the null reference and throws; the catch then logs and
                        // clears the list, so nothing is joined.
                        if (!prevObject.EndPoint.Equals(curObject.StartPoint))
                            isSequential = false;
                    }

                    // A broken chain shows message M0001 and returns before anything is published.
                    // The undo snapshot has already been taken by then.
                    if (!isSequential)
                    {
                        ExecuteShowMessage(this, "", CsrsFrameworkHelper.GetErrorMessage("M0001"));
                        return;
                    }
                }
                else if (m_viewport.SelectionMode == SelectionModeType.GeometryMode)
                {
                    //modelGeometryList isn't typeof(ModelGeometry) anymore. It is now a subCurve of it
                    if (m_selGeometry != null)
                        modelGeometryList = m_selGeometry.Explode().ToList();
                }
            }
            catch (Exception ex)
            {
                // Any failure while collecting the curves is logged as M0024 plus the exception
                // text. Clearing the list skips the publishing block below.
                ExecuteLogMessage(string.Concat(CsrsFrameworkHelper.GetErrorMessage("M0024"), ex.Message));
                modelGeometryList = null;
            }

            if (modelGeometryList != null)
            {
                List<int> _subCurveIDs = new List<int>(modelGeometryList.Count());
                foreach (Entity item in modelGeometryList)
                {
                    // EntityData must hold a boxed int curve id. This cast is outside the try
                    // block, so a non-int value throws to the caller.
                    _subCurveIDs.Add((int)item.EntityData);
                }

                // Fewer than two ids, for example when a geometry explodes into a single curve,
                // shows M0002 instead of publishing.
                if (_subCurveIDs.Count < 2)
                {
                    ExecuteShowMessage(this, "", CsrsFrameworkHelper.GetErrorMessage("M0002"));
                    return;
                }
                ExecuteSplineOperation(_subCurveIDs);
            }
        }

        /// <summary>
        /// Publishes a "Spline" event that asks for the given curve ids of m_selGeometry to be
        /// joined. It needs a selected geometry and at least two segments.
        /// </summary>
        void ExecuteSplineOperation(List<int> segments)
        {
            ExecuteShowMessage(this, "");
            if (m_selGeometry == null)
                return;
            if (segments == null || segments.Count < 2)
                return;

            // Property visibility is set before the validity check, so it also changes for a
            // geometry that then fails the check.
            ExecuteGeometryPropertyVisibility(m_selGeometry, true);
            if (IsSelGeometryValid(m_selGeometry))
            {
                m_eventArgs = new CADEventArgs();
                m_eventArgs.Add("Operation", "Spline");
                m_eventArgs.Add("Id", (int)m_selGeometry.EntityData);
                m_eventArgs.Add("Type", segments.GetType());
                m_eventArgs.Add("SplineSegments", segments);
                // GeometryMode is true when the segments cover every curve of the geometry. For
                // example, 3 of 3 curves gives true and 2 of 3 gives false; selecting every edge
                // in edge mode also gives true.
                m_eventArgs.Add("GeometryMode", segments.Count == m_selGeometry.CurveList.Count);

                this.EventManager.GetEvent<CADEvents>().Publish(m_eventArgs);

                ExecuteTranslateProperty(m_selGeometry, true);
            }
        }

        /// <summary>
        /// Log split command selected operation into history.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void SplitMenu_Click(object sender, EventArgs e)
        {
            // This handler only arms split mode and publishes nothing; the split itself is
            // published once a node point reaches one of the Execute methods below.
            var undo = UndoCloneOperation.GetInstance();
            if (undo.CreateClone != null)
                undo.CreateClone();

            if (m_viewport.SelectionMode != SelectionModeType.GeometryMode && m_viewport.SelectionMode != SelectionModeType.EdgeMode)
                return;

            ExecuteRemoveAllSplitMemberOperation(false, false);

            ExecuteResetViewportVisibilityOperation(this);
            // The message key is chosen from the current mode, "SplitSpline" for edges and
            // "SplitCommand" otherwise, before the next line overwrites the mode with Node.
            ExecuteShowMessage(this, m_viewport.SelectionMode == SelectionModeType.EdgeMode ? "SplitSpline" : "SplitCommand");

            m_viewport.SelectionMode = SelectionModeType.Node;
            ExecuteClearSelGeometYellowColorOperation(this);
            ExecuteHighlightNodesOperation(this);
            ExecuteShowSectionOperation(this);
            if (m_selGeometry != null)
            {
                // Section nodes lying at the geometry's own start or end point are made
                // unselectable, so only interior nodes can be picked as split points.
                foreach (var node in m_section.NodeList.Where(p => p.Value.StartPoint.Equals(m_selGeometry.StartPoint) || p.Value.StartPoint.Equals(m_selGeometry.EndPoint)))
                {
                    node.Value.Selectable = false;
                }
            }
        }

        /// <summary>
        /// Colours yellow and selects every section node of m_selGeometry except its first and last
        /// node. It does nothing when m_section reports m_selectedGeometry as already visited.
        /// </summary>
        void HighlightNodes()
        {
            try
            {
                if (m_section.IsNodeVisited(m_selectedGeometry))
                    return;

                // j and k are the first and last keys in NodeList enumeration order. For NodeList
                // {1:[10,11,12], 2:[12,13,14]}, iStart is 10 and iEnd is 14, and nodes 11, 12, 12
                // and 13 are highlighted.
                var j = m_selGeometry.NodeList.First().Key;
                var k = m_selGeometry.NodeList.Last().Key;

                var iStart = m_selGeometry.NodeList[j][0];
                var iEnd = m_selGeometry.NodeList[k][m_selGeometry.NodeList[k].Count() - 1];

                var i = m_selGeometry.NodeList.Values.SelectMany(p => p).ToList();

                for (int n = 0; n < i.Count; n++)
                {
                    // Only ids that also exist in the section's node list are touched; the
                    // geometry's two end nodes are skipped.
                    if (m_section.NodeList.ContainsKey(i[n]) && i[n] != iStart && i[n] != iEnd)
                    {
                        m_section.NodeList[i[n]].Color = Color.Yellow;
                        m_section.NodeList[i[n]].Selected = true;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failure, such as First on an empty NodeList, is logged as M0035 and leaves the
                // highlighting partly done.
                ExecuteLogMessage(string.Concat(CsrsFrameworkHelper.GetErrorMessage("M0035"), ex.Message));
                return;
            }
        }

        /// <summary>
        /// Publishes a "Split" event for m_selGeometry at the picked node. LowerNodes is added when
        /// the part of the geometry before that node can be found.
        /// </summary>
        void ExecuteSplitOperation(CsrsPoint pt)
        {
            if (m_selGeometry == null || pt == null || pt.EntityData == null)
                return;

            m_eventArgs = new CADEventArgs();
            m_eventArgs.Add("Operation", "Split");
            m_eventArgs.Add("Id", (int)m_selGeometry.EntityData);
            m_eventArgs.Add("GeometryMode", m_viewport.SelectionMode == SelectionModeType.GeometryMode);
            m_eventArgs.Add("SplitNode", pt.EntityData ?? -1);

            List<int> lowerNodes = new List<int>();

            try
            {
                // The sub-curve runs from the geometry's start to the picked point. It is
                // regenerated with tolerance 0.01 before points are tested against it with its own
                // Precision.
                if (m_selGeometry != null && m_selGeometry.SubCurve(m_selGeometry.StartPoint, pt.StartPoint, out ICurve result) && result != null)
                {
                    ((Entity)result).Regen(0.01);
                    Predicate<Point3D> _pointOnCurve = new Predicate<Point3D>((point) =>
                    {
                        return result.PointOnCurve(point, ((Entity)result).Precision);
                    });

                    // Section nodes on that sub-curve become LowerNodes, including nodes at both
                    // of its ends and the split node itself.
                    lowerNodes = m_section.NodeList.Where(p => _pointOnCurve(p.Value.StartPoint)).Select(p => p.Key).ToList();
                    m_eventArgs.Add("LowerNodes", lowerNodes);
                }
            }
            catch (Exception ex)
            {
                // On failure the event is still published below, only without a LowerNodes key.
                // The error is logged at Information level and not shown to the user.
                CsrsFrameworkHelper.Log("Split nodes identification failed.", ex, EnumCategory.Information, EnumPriority.Low);
            }

            this.EventManager.GetEvent<CADEvents>().Publish(m_eventArgs);
        }

        /// <summary>
        /// Splits the single picked spline at node pt into two node lists, both of which contain
        /// the picked node.
        /// </summary>
        void ExecuteSplineSplitOperation(CsrsPoint pt)
        {
            try
            {
                // Limit selection only when one line is picked
                if (m_pickList.Count == 1 && m_pickList[0] is Curve)
                {
                    List<int> _nodeList;
                    // A null EntityData gives curve id 0.
                    int _curveId = (int)(((Curve)m_pickList[0]).EntityData ?? 0);
                    m_selGeometry.NodeList.TryGetValue(_curveId, out _nodeList);

                    var tempList = m_section.NodeList.Where(item => _nodeList.Contains(item.Key)).ToDictionary(item => item.Key, j => j.Value);

                    // The pick is located by its position among section nodes that belong to this
                    // curve, so the order of m_section.NodeList is taken to match the order of
                    // _nodeList.
                    int nIdx = tempList.Values.ToList().IndexOf(pt);

                    // Only interior positions proceed. Index 0, the last index, or -1 for a point
                    // that was not found all return here, and the finally block still runs.
                    if (!(nIdx > 0 && nIdx < tempList.Values.Count - 1)) return;

                    // For _nodeList [5,6,7,8] and nIdx 2, upperNodes is [5,6,7] and lowerNodes is
                    // [7,8].
                    List<int> upperNodes = _nodeList.GetRange(0, nIdx + 1).ToList();
                    List<int> lowerNodes = _nodeList.GetRange(nIdx, _nodeList.Count - nIdx).ToList();

                    m_eventArgs = new CADEventArgs();
                    m_eventArgs.Add("Operation", "SplineSplit");
                    m_eventArgs.Add("Id", (int)m_selGeometry.EntityData);
                    m_eventArgs.Add("Type", lowerNodes.GetType());
                    m_eventArgs.Add("SplineID", _curveId);
                    m_eventArgs.Add("LowerNodes", lowerNodes);
                    m_eventArgs.Add("UpperNodes", upperNodes);
                    m_eventArgs.Add("GeometryMode", m_viewport.SelectionMode == SelectionModeType.GeometryMode);

                    this.EventManager.GetEvent<CADEvents>().Publish(m_eventArgs);
                }
            }
            catch (Exception ex)
            {
                // Concatenating with null yields the exception message alone.
                ExecuteLogMessage(string.Concat(ex.Message, null));
            }
            finally
            {
                // Whether the method publishes, returns early or throws, it clears the prompt,
                // returns to geometry display and selection mode, re-highlights nodes and empties
                // the pick list.
                ExecuteShowMessage(this, "");
                ExecuteResetDisplayModeOperation(this, DisplayModeType.GeometryMode);
                ExecuteDenyEditOfSelGeometYellowColorOperation(this);
                m_viewport.SelectionMode = SelectionModeType.GeometryMode;
                ExecuteHighlightNodesOperation(this);
                m_pickList.Clear();
            }
        }
        #endregion

        #region Direction
        /// <summary>
        /// Only ModelGeometry picks take part; any other picked entity is ignored.
        /// </summary>
        void DirectionMenu_Click(object sender, EventArgs e)
        {
            var undo = UndoCloneOperation.GetInstance();
            if (undo.CreateClone != null)
                undo.CreateClone();

            ExecuteRemoveAllSplitMemberOperation(false, false);

            List<ModelGeometry> _list = new List<ModelGeometry>(m_pickList.Count);
            foreach (var item in m_pickList)
            {
                if (item is ModelGeometry)
                {
                    _list.Add(item as ModelGeometry);
                }
            }

            ExecuteDirectionOperation(_list);
        }

        /// <summary>
        /// Updates orientation, visibility and properties of each geometry, then publishes one
        /// Direction event for all of them. If any geometry fails IsSelGeometryValid, the method
        /// returns at once without publishing, and the geometries before it keep their updates.
        /// </summary>
        void ExecuteDirectionOperation(List<ModelGeometry> geometries)
        {
            if (geometries == null || geometries.Count < 1) return;

            List<int> _listEntityData = new List<int>(geometries.Count);

            int c = 0;
            foreach (var geometry in geometries)
            {
                // c is never advanced, so every geometry is passed true before its update as well
                // as after it.
                ExecuteMemberOrientationOperation(geometry, c == 0);

                ExecuteGeometryPropertyVisibility(geometry, true);

                if (!IsSelGeometryValid(geometry)) return;

                ExecuteFutureSelectionVisibilityOperation(geometry);

                _listEntityData.Add((int)geometry.EntityData);

                ExecuteTranslateProperty(geometry, true);

                ExecuteMemberOrientationOperation(geometry, true);

            }

            ExecuteDirectionOperation(_listEntityData);

        }

        void ExecuteDirectionOperation(List<int> geometries)
        {
            if (geometries == null || geometries.Count < 1) return;

            m_eventArgs = new CADEventArgs();
            m_eventArgs.Add("Operation", "Direction");
            // Id is 0 because the event covers several geometries, whose ids travel in the
            // Geometries key.
            m_eventArgs.Add("Id", (Int32)0);
            m_eventArgs.Add("Geometries", geometries);

            this.EventManager.GetEvent<CADEvents>().Publish(m_eventArgs);

            //set over existing selected geometry
            ExecuteSetCurrentSelectedMemberOperation(this, "None");
        }
        #endregion


        #region Connect
        /// <summary>
        /// Execution and persist start
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void ConnectMenu_Click(object sender, EventArgs e)
        {
            var undo = UndoCloneOperation.GetInstance();
            if (undo.CreateClone != null)
                undo.CreateClone();

            ExecuteRemoveAllSplitMemberOperation(false, false);

            // With fewer than two picks, the ConnectCommand prompt is shown and m_pickList is left
            // unchanged.
            if (m_pickList.Count < 2)
            {
                ExecuteShowMessage(this, "ConnectCommand");
                return;
            }

            ExecuteConnectCommand();
        }

        void ExecuteConnectCommand()
        {
            // The count is checked again here. Non-ModelGeometry picks are filtered out
            // afterwards, so the list passed on can hold fewer than two geometries.
            if (m_pickList.Count >= 2)
            {
                List<ModelGeometry> geometries = new List<ModelGeometry>(m_pickList.Count);
                foreach (var item in m_pickList)
                {
                    if (item is ModelGeometry)
                    {
                        geometries.Add(item as ModelGeometry);
                    }
                }
                ExecuteConnectOperation(geometries);
            }
            // The prompt is reset and the pick list cleared whether or not a connect operation
            // ran.
            ExecuteShowMessage(this, "None");
            m_pickList.Clear();
        }
        #endregion
    }
}
