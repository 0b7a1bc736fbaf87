/*
 * Reacts to item-change notifications from the node and strake collections of a two-dimensional
 * section viewport. A node type change switches the viewport to select mode and sets the pick
 * analyser's selection mode and command string before it reprocesses the current selection. A
 * strake property change may redraw its dimension points and refresh its radius, and geometric or
 * material changes then regenerate the section. The file also highlights a chosen strake's
 * graphics and label, and holds small helpers for viewport colours and layers.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Interfaces;
using devDept.Graphics;
using Arc = devDept.Eyeshot.Entities.Arc;
using ICurve = devDept.Geometry.ICurve;

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimModelerViewport : System.Windows.Controls.UserControl, IKernel, ILongAssessmentGraphics, ISketcher, IRulerHost
    {
        /// <summary>
        /// Handle Selcted Node Changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void NodeCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            // The changed node is cached in m_node first, so the pick analyser and every branch
            // below work on the same node.
            m_node = Node[e.Index];

            m_pickAnalyser?.SetNodeDisplay(m_node);

            // Only a change of node type reconfigures selection; any other node property change
            // just refreshes the analyser's node display.
            if (e.PropertyName == nameof(NodeDisplay.NodeType))
            {
                //if selected node is an Intersection Node without both coordinates
                if (m_node?.NodeType == NodeType.Intersection &&
                    (m_node?.Y.Value == null || m_node?.Z.Value == null))
                {
                    // start or set the drawing mode
                    m_selectionModeType = SelectionModeType.Node;

                    // select
                    m_modeler2dView.InteractionMode = EMode.Select;
                    // The field and the property are set to the same mode before the analyser
                    // reprocesses the selection.
                    SelectionModeType = m_selectionModeType;

                    // These command strings are matched literally in the final branch below, so
                    // the spelling must stay identical there.
                    m_pickAnalyser.CommandArgs = "ExistingNodeCommand";

                    // Reprocessing runs after mode and command are set, so it uses the new values.
                    m_pickAnalyser?.ProcessExistingSelection();
                }
                //if selected node is a start or end node
                else if (m_node?.NodeType == NodeType.StartNode || m_node?.NodeType == NodeType.End)
                {
                    m_modeler2dView.InteractionMode = EMode.Select;

                    m_selectionModeType = SelectionModeType.GeometryMode;
                    SelectionModeType = m_selectionModeType;

                    // Start and end nodes use geometry mode with the intersection command, unlike
                    // intersection nodes, which use node mode.
                    m_pickAnalyser.CommandArgs = "IntersectionCommand";

                    m_pickAnalyser?.ProcessExistingSelection();

                    ((Entity)m_selectedGeometry).Selectable = false;
                }
                else
                {
                    // For other node types, a command left by the two branches above is cleared
                    // and any other command is kept; for example "IntersectionCommand" becomes ""
                    // while any other string is written back unchanged.
                    string currentNodeCommand = m_pickAnalyser?.CommandArgs;

                    if (currentNodeCommand == "ExistingNodeCommand" || currentNodeCommand == "IntersectionCommand")
                    {
                        currentNodeCommand = "";
                    }

                    m_pickAnalyser.CommandArgs = currentNodeCommand;
                    m_selectionModeType = SelectionModeType.GeometryMode;
                    m_modeler2dView.InteractionMode = EMode.Select;
                    SelectionModeType = m_selectionModeType;

                    m_pickAnalyser?.ProcessExistingSelection();
                }
            }
        }


        /// <summary>
        /// Handle Strake Model Property Changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void StrakeDisplayCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            StrakeModel _strakeModel = null;
            // Notifications whose index is past the end of the list are ignored; with 5 strakes,
            // index 5 does nothing.
            if (Strake.Count() > e.Index)
            {
                _strakeModel = Strake[e.Index];

                if (e.Index <= Strake.Count() - 1)
                {
                    // A change of input method recomputes the strake's start and end points and
                    // redraws its dimension point.
                    if (e.PropertyName == nameof(StrakeModel.InputMethod))
                    {
                        double[] nplus1 = new double[3];
                        double[] nminus1 = new double[3];

                        if (_strakeModel?.StrakeName.Value != "")
                        {
                            // The first strake takes its start from the section geometry and
                            // derives its end from that start and the strake width; every later
                            // strake starts at the end of the previous strake.
                            if (e.Index == 0)
                            {
                                nminus1 = This_StrakeStart(m_section, _strakeModel.GeometryID);
                                nplus1 = This_StrakeEnd(m_section, _strakeModel.GeometryID, nminus1,
                                                   _strakeModel.StrakeWidth.Value);
                            }
                            else
                            {
                                nminus1[1] = (double)(Strake[e.Index - 1].EndY);
                                nminus1[2] = (double)(Strake[e.Index - 1].EndZ);
                                // Points are held as X, Y, Z with X fixed at 0, because the strake
                                // lies in the Y-Z plane of the section.
                                nminus1[0] = 0;
                                nplus1[1] = (double)Strake[e.Index].EndY;
                                nplus1[2] = (double)Strake[e.Index].EndZ;
                                nplus1[0] = 0;
                            }

                            // A null member type is passed as 0.
                            Draw_DimPoint(_strakeModel.GeometryID, _strakeModel.StrakeName.Value,
                                                nminus1, nplus1, _strakeModel.MemberType.Value ?? 0);
                        }
                    }
                    else if (e.PropertyName == nameof(StrakeModel.MemberType) ||
                                e.PropertyName == nameof(StrakeModel.MaterialID))
                    {
                        // Member type and material changes refresh the radius before the section
                        // is regenerated below.
                        SetStrakeRadius(_strakeModel);
                    }
                }

                // Any geometric, type or material change regenerates the whole section, so the
                // drawing follows the model values.
                if (e.PropertyName == nameof(StrakeModel.StrakeWidth) ||
                    e.PropertyName == nameof(StrakeModel.MemberType) ||
                    e.PropertyName == nameof(StrakeModel.InputMethod) ||
                    e.PropertyName == nameof(StrakeModel.StartZ) ||
                    e.PropertyName == nameof(StrakeModel.StartY) ||
                    e.PropertyName == nameof(StrakeModel.EndY) ||
                    e.PropertyName == nameof(StrakeModel.EndZ) ||
                    e.PropertyName == nameof(StrakeModel.Radius) ||
                    e.PropertyName == nameof(StrakeModel.MaterialID))
                {
                    m_section.RegenSection(SectionModification.RegenerateAny);
                }
            }
        }

        /// <summary>
        /// For CStiffC and CStiffG strakes, sets Radius from the arc in the strake's geometry whose
        /// end point lies nearest the end point of the first matching long strake. Other types get
        /// 0, and unnamed strakes are left alone. Having no arcs, no long-strake entry or no
        /// matching long strake also leaves the radius unchanged.
        /// </summary>
        private void SetStrakeRadius(StrakeModel _strakeModel)
        {
            if (_strakeModel?.StrakeName.Value == "")
            {
                return;
            }

            if (_strakeModel != null && (_strakeModel.MemberType.Value == StrakeTypes.CStiffC || _strakeModel.MemberType.Value == StrakeTypes.CStiffG))
            {
                if (m_section.m_geomList.ContainsKey(_strakeModel.GeometryID))
                {
                    // Only curves whose runtime type is exactly Arc are collected.
                    var arc = m_section.m_geomList[_strakeModel.GeometryID].CurveList.FindAll(p => p.GetType() == typeof(Arc));

                    if (arc == null || arc.Count <= 0 || !m_section.LongStrakeList.ContainsKey(_strakeModel.GeometryID))
                    {
                        return;
                    }

                    var longstrake = m_section.LongStrakeList[_strakeModel.GeometryID].FirstOrDefault(p => p.StrakeType == StrakeTypes.CStiffC || p.StrakeType == StrakeTypes.CStiffG);

                    var distance = new Dictionary<ICurve, double>();

                    if (longstrake == null)
                    {
                        return;
                    }

                    foreach (ICurve key in arc)
                    {
                        distance.Add(key, key.EndPoint.DistanceTo(longstrake.EndPoint));
                    }

                    // Picks the arc with the smallest distance, and on a tie the first in
                    // curve-list order; for distances 2.0 and 1.5 the 1.5 arc is chosen.
                    var minDist = distance.Where(item => item.Value == distance.Values.Min()).Select(item => item.Key).FirstOrDefault();

                    if (minDist == null)
                    {
                        return;
                    }

                    var ar = (Arc)minDist;

                    _strakeModel.Radius.Value = ar.Radius;
                    return;
                }
            }

            // Reached for other member types, or when the geometry ID has no entry in the
            // section's geometry list.
            if (_strakeModel != null)
                _strakeModel.Radius.Value = 0;
        }

        void ISketcher.SetStrakeGraphicsLabel(int iIndex)
        {
            SetStrakeLabelinGraphics(iIndex);
        }

        void SetStrakeLabelinGraphics(int iIndex)
        {
            StrakeModel _strakeModel = null;

            _strakeModel = Strake[iIndex];
            // Only LongStrake entities can match, because the cast yields null for every other
            // entity type.
            Entity selectedEntity = m_modeler2dView.Entities.FirstOrDefault(p => (p as LongStrake)?.GeometryId == _strakeModel.GeometryID);

            if (selectedEntity != null)
            {
                var isEntity = (selectedEntity as LongStrake) != null;
                var IsStrake = (_strakeModel != null);

                if (isEntity && IsStrake)
                {
                    ((LongStrake)(selectedEntity as LongStrake)).IsSelectedStrake = IsStrake;
                    // Entities are regenerated so the changed selection flag shows in the view.
                    m_modeler2dView.Entities.Regen();
                }

                // The label is highlighted even when the selection flag was not set above.
                if (m_section.m_StrakeLabelManager != null)
                {
                    m_section.m_StrakeLabelManager.HighlightStrake(selectedEntity as LongStrake, _strakeModel);
                }

            }
        }

        /// <summary>
        /// Set whether or not the viewport has a solid background color or not.
        /// </summary>
        /// <param name="bgColor">Background color to use.</param>
        private void SetSolidBackGroundColor(Color bgColor)
        {
            // A solid style with equal top and bottom colours gives a uniform fill.
            m_modeler2dView.Background.Style = backgroundStyleType.Solid;
            m_modeler2dView.Background.BottomColor = bgColor;
            m_modeler2dView.Background.TopColor = bgColor;
        }

        /// <summary>
        /// Set the default text display (foreground) color for the viewport.
        /// </summary>
        /// <param name="fgColor">Foreground color to use</param>
        private void SetDefaultDrawingColor(Color fgColor)
        {
            // The coordinate-system icon and origin symbol labels follow the foreground colour, so
            // they stay readable on the chosen background.
            m_modeler2dView.ForeColor = fgColor;
            m_modeler2dView.CoordinateSystemIcon.LabelColor = fgColor;
            m_modeler2dView.OriginSymbol.LabelColor = fgColor;
        }

        /// <summary>
        /// Checks to see if the layer exists in the viewport and adds it if it doesn't.
        /// </summary>
        /// <param name="layer">Layer to check and add.</param>
        private void CheckAndAddLayer(Layer layer)
        {
            // The containment check keeps the same layer from being added twice; an existing layer
            // stays as it is.
            if (!m_modeler2dView.Layers.Contains(layer))
            {
                m_modeler2dView.Layers.Add(layer);
            }
            else
            {
                layer = m_modeler2dView.Layers[m_modeler2dView.Layers.IndexOf(layer.Name)];
            }
        }
    }
}
