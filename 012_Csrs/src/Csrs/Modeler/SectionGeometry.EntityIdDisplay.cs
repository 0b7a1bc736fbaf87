/*
 * Decides which ID labels appear in the section viewport: node, strake, stiffener,
 * end-point-position and compartment labels, each kept by its own label manager field.
 * ShowEntityIDs reads the DisplayModes flag value and the visibility of named viewport layers. For
 * each label kind it creates a manager when there is none or it is empty, then fills, shows or
 * hides its labels. It then calls HideEntitiesAndLabels for the seam, node-layer and
 * stiffener-layer toggles. ShowHideSeam redraws strake and EPP boundaries, and
 * HighlightNodeIDsForGeometry selects the inner nodes of one geometry. The last display mode is
 * kept in sm_displayMode so UpdateEntityIDs can run it again.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using devDept.Eyeshot.Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows;

namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        /// <summary>
        /// Show entity id's.
        /// </summary>
        internal void ShowEntityIDs(DisplayModes displayMode, int selectedGeometry, bool bShow = true)
        {
            // Without a viewport there are no layers or entities to read, so nothing is shown or
            // hidden.
            if (m_viewPort is null)
            {
                return;
            }

            // Any exception below is written to the debug output and ends the call, so the
            // sections after the failing one keep their earlier label state.
            try
            {
                int layerIndex;

                #region Validation Mode
                // Validation Mode - 
                // Currently all the labels in the view will be
                // turn off 
                if (m_viewPort.SelectMode == SelectionModeType.InputValidationMode)
                {
                    // Validation mode hides only the strake and stiffener labels before resetting
                    // the label layers; the node, EPP and compartment managers are not touched,
                    // and sm_displayMode is not updated.
                    if (m_StrakeLabelManager != null) // Strake label manager will be turn off
                        m_StrakeLabelManager.ShowLabel(false);

                    if (m_StiffenerLabelManager != null)
                        m_StiffenerLabelManager.ShowLabel(false);

                    ResetLabelLayers();
                    // Returning here skips every later section, including HideEntitiesAndLabels.
                    return;
                }

                #endregion


                ResetLabelLayers();
                // Stored so that UpdateEntityIDs can later repeat this call with the same flags.
                sm_displayMode = displayMode;


                // Null when there is no section data model or no geometry matches the selected EPP
                // geometry ID; the node and EPP branches below test for null before using it.
                GeometryModel geomData = m_sectionDataModel?.GeometryList.FirstOrDefault(p => p.GeometryID.Value == this.m_selectedEPPGeometryId);

                //
                // To display the node-id's of geometry associated with entity ID.
                //
                bool isGeometryLayerVisible = m_viewPort.Layers[m_viewPort.Layers.IndexOf("Geometry")].Visible;
                bool isDefinedGeometryLayerVisible = m_viewPort.Layers[m_viewPort.Layers.IndexOf("DefinedGeometry")].Visible;
                bool isStrakeLayerVisible = m_viewPort.Layers[m_viewPort.Layers.IndexOf("Strake")].Visible;
                // The stiffener layer index is kept in a variable because it is used twice: once
                // for the layer's visibility and once to look for entities on that layer.
                int stiffenerLayerVis = m_viewPort.Layers.IndexOf("Stiffener");
                bool isStiffenerLayerVisible = m_viewPort.Layers[stiffenerLayerVis].Visible;
                bool isStiffenerEntityPresent = m_viewPort.Entities.Any(p => p.LayerIndex == stiffenerLayerVis);
                bool isEPPLayerVis = m_viewPort.Layers[m_viewPort.Layers.IndexOf("Epp")].Visible;
                bool isSpaceLayerVisible = m_viewPort.Layers[m_viewPort.Layers.IndexOf("Space")].Visible;

                // Node IDs Display Logic
                #region To Display Node Id's in Space Mode

                if ((((ulong)displayMode & (ulong)DisplayModes.NodesView) == (ulong)DisplayModes.NodesView) &&
                    isGeometryLayerVisible &&
                    isDefinedGeometryLayerVisible &&
                    !isSpaceLayerVisible &&
                    ((ulong)displayMode & (ulong)DisplayModes.NodeLoadView) != (ulong)DisplayModes.NodeLoadView)
                {
                    // Reached when NodesView is set, NodeLoadView is clear, the Geometry and
                    // DefinedGeometry layers are visible and the Space layer is hidden. The
                    // manager is rebuilt when it is null or holds no labels, but only if there are
                    // nodes to label, so it can stay null.
                    if ((m_NodeLabelManager is null) || ((m_NodeLabelManager != null) && (m_NodeLabelManager.Count == 0)))
                    {
                        if (m_nodeList != null && m_nodeList.Count != 0)
                        {
                            layerIndex = m_viewPort.Layers.IndexOf("GeometryNodes");
                            m_NodeLabelManager = CreateNodeLabelManager(true);
                            // FillLabels runs once, right after creation; later calls reuse the
                            // filled manager.
                            m_NodeLabelManager.FillLabels();
                        }
                    }

                    if (m_NodeLabelManager != null)
                    {
                        m_NodeLabelManager.ShowLabel(true);
                    }

                    // This is called even when no manager was built, so AttachGeometryNodes may
                    // receive null when the node list is empty.
                    AttachGeometryNodes(m_NodeLabelManager);
                }
                else if ((isGeometryLayerVisible &&
                         !isSpaceLayerVisible &&
                         !isStrakeLayerVisible &&
                         m_geomList.ContainsKey(this.m_selectedEPPGeometryId)) &&
                         geomData != null &&
                         ((ulong)displayMode & (ulong)DisplayModes.NodeLoadView) != (ulong)DisplayModes.NodeLoadView)
                {
                    // Second case, with no NodesView needed: the Strake layer must be hidden, and
                    // the selected EPP geometry must exist both in m_geomList and in the data
                    // model. The same lazy creation is repeated.
                    if ((m_NodeLabelManager is null) || ((m_NodeLabelManager != null) && (m_NodeLabelManager.Count == 0)))
                    {
                        if (m_nodeList != null && m_nodeList.Count != 0)
                        {
                            layerIndex = m_viewPort.Layers.IndexOf("GeometryNodes");
                            m_NodeLabelManager = CreateNodeLabelManager(true);
                            m_NodeLabelManager.FillLabels();
                        }
                    }

                    if (m_NodeLabelManager != null)
                    {
                        // All node labels are hidden first so that only the selected geometry's
                        // nodes end up visible; a geometry with nodes 4, 5 and 6 leaves just those
                        // three labels shown.
                        m_NodeLabelManager.ShowLabel(false);
                        geomData.GeomNodeList.ToList().ForEach(
                                                       p =>
                                                       {
                                                           m_NodeLabelManager.ShowAttachedGeomLabel(p, true);
                                                       });
                    }

                    // In stiffener span mode, ShowLabel(false) is applied again after the per-node
                    // calls.
                    if (m_viewPort.CurrentDisplayMode == DisplayModeType.StiffenerSpanMode && ((ulong)displayMode & (ulong)DisplayModes.NodeLoadView) != (ulong)DisplayModes.NodeLoadView)
                    {
                        m_NodeLabelManager.ShowLabel(false);
                    }
                }
                else if (m_NodeLabelManager != null)
                {
                    // Any other combination hides the node labels but keeps the manager for reuse.
                    m_NodeLabelManager.ShowLabel(false);
                }

                #endregion

                #region To Display Strake IDs in Strake Mode / Fatigue Weighting / XBulk Stiffeners / Shell plate(Outer bottom, Outer Bilge, Outer Side, Inner Side, Sheer Strake, Desk Plating), ST Tee

                // && binds tighter than ||, so this reads: (InputData or Strake or
                // FatigueWeighting or PlateStt or (PlateDeck and XBulkStiffener) or PlateOSide)
                // and the Strake layer is visible. PlateDeck alone fails this test; PlateDeck
                // together with XBulkStiffener passes.
                if ((((ulong)displayMode & (ulong)DisplayModes.InputDataView) == (ulong)DisplayModes.InputDataView
                    || ((ulong)displayMode & (ulong)DisplayModes.StrakeView) == (ulong)DisplayModes.StrakeView
                    || ((ulong)displayMode & (ulong)DisplayModes.FatigueWeightingView) == (ulong)DisplayModes.FatigueWeightingView
                    || ((ulong)displayMode & (ulong)DisplayModes.PlateSttView) == (ulong)DisplayModes.PlateSttView
                    || (((ulong)displayMode & (ulong)DisplayModes.PlateDeckView) == (ulong)DisplayModes.PlateDeckView) &&
                        (((ulong)displayMode & (ulong)DisplayModes.XBulkStiffenerView) == (ulong)DisplayModes.XBulkStiffenerView)
                    || ((ulong)displayMode & (ulong)DisplayModes.PlateOSideView) == (ulong)DisplayModes.PlateOSideView) &&
                        isStrakeLayerVisible)
                {
                    if (m_StrakeLabelManager is null ||
                        (m_StrakeLabelManager != null && (m_StrakeLabelManager.Count == 0)))
                    {
                        // The manager is built only when LongStrakeList has entries, but its
                        // labels come from the data model's StrakeList.
                        if (LongStrakeList != null && LongStrakeList.Count != 0)
                        {
                            int strakeLayerIndex = m_viewPort.Layers.IndexOf("StrakeLabels");
                            int additionalLayer = m_viewPort.Layers.IndexOf("StrakeAdditionalLabels");
                            m_StrakeLabelManager = CreateStrakeLabelManager(true, strakeLayerIndex, additionalLayer);
                            foreach (var strake in m_sectionDataModel.StrakeList)
                            {
                                m_StrakeLabelManager.AddStrakeLabel(strake);
                            }
                        }
                    }

                    if (m_StrakeLabelManager != null)
                    {
                        // The flags are passed so that the manager fills labels for the current
                        // mode; this runs on every call, not just after creation.
                        m_StrakeLabelManager.FillLabels(displayMode);
                    }
                }
                else if ((m_StrakeLabelManager != null) ||
                    m_viewPort.SelectMode == SelectionModeType.InputValidationMode)
                {
                    // Hides the strake labels without discarding the manager.
                    m_StrakeLabelManager?.ShowLabel(false);
                }

                #endregion


                #region To Display Stiffener IDs in Beam mode

                // Same precedence as the strake test: (Beam or Stiffener or
                // StiffenerFatigueWeighting or (StiffenerDeck and XBulkStiffener) or StiffenerStt)
                // and the Stiffener layer is visible.
                if ((((ulong)displayMode & (ulong)DisplayModes.BeamView) == (ulong)DisplayModes.BeamView ||
                    (((ulong)displayMode & (ulong)DisplayModes.StiffenerView) == (ulong)DisplayModes.StiffenerView) ||
                    (((ulong)displayMode & (ulong)DisplayModes.StiffenerFatigueWeightingView) == (ulong)DisplayModes.StiffenerFatigueWeightingView) ||
                    (((ulong)displayMode & (ulong)DisplayModes.StiffenerDeckView) == (ulong)DisplayModes.StiffenerDeckView) &&
                     (((ulong)displayMode & (ulong)DisplayModes.XBulkStiffenerView) == (ulong)DisplayModes.XBulkStiffenerView) ||
                     ((ulong)displayMode & (ulong)DisplayModes.StiffenerSttView) == (ulong)DisplayModes.StiffenerSttView) &&
                     isStiffenerLayerVisible)
                {
                    if (m_StiffenerLabelManager is null ||
                        (m_StiffenerLabelManager != null && (m_StiffenerLabelManager.Count == 0)))
                    {
                        // Unlike the strake and EPP managers, this one is rebuilt whenever it is
                        // null or empty, with no check that the stiffener list has entries.
                        m_StiffenerLabelManager = CreateStiffenerLabelManager(true, m_viewPort.Layers.IndexOf("StiffenerIDLabels"),
                                                        m_viewPort.Layers.IndexOf("StiffenerLabels"));
                        // FillLabels runs here on the new, empty manager and again after every
                        // stiffener label has been added.
                        m_StiffenerLabelManager.FillLabels(displayMode);

                        foreach (var strake in m_sectionDataModel.StiffenersList)
                        {
                            m_StiffenerLabelManager.AddStiffenerLabel(strake);
                        }
                        m_StiffenerLabelManager.FillLabels(displayMode);
                    }
                    else
                    {
                        if (m_StiffenerLabelManager != null)
                        {
                            // An existing, non-empty manager is only filled again for the current
                            // flags.
                            m_StiffenerLabelManager.FillLabels(displayMode);
                        }
                    }
                }
                else if ((m_StiffenerLabelManager != null) ||
                    m_viewPort.SelectMode == SelectionModeType.InputValidationMode)
                {
                    // Hides the stiffener labels without discarding the manager.
                    m_StiffenerLabelManager.ShowLabel(false);
                }


                #endregion

                #region EPP view Sequence


                // All three of EppIDView, PlateView and EppDataView must be set and the Epp layer
                // visible. For example, EppIDView with PlateView but without EppDataView falls
                // through to the EppMode test below.
                if (((ulong)displayMode & (ulong)DisplayModes.EppIDView) == (ulong)DisplayModes.EppIDView &&
                    (((ulong)displayMode & (ulong)DisplayModes.PlateView) == (ulong)DisplayModes.PlateView) &&
                    (((ulong)displayMode & (ulong)DisplayModes.EppDataView) == (ulong)DisplayModes.EppDataView) &&
                     isEPPLayerVis)
                {
                    if (m_EPPLabelManager is null ||
                            (m_EPPLabelManager != null && (m_EPPLabelManager.Count == 0)))
                    {
                        if (m_eppList != null && m_eppList.Count != 0)
                        {
                            int strakeLayerIndex = m_viewPort.Layers.IndexOf("EPPLabels");
                            // The same EPPLabels layer index is passed for both layer arguments.
                            m_EPPLabelManager = CreateEPPLabelManager(true, strakeLayerIndex, strakeLayerIndex);

                            // Every value in m_eppList gets a label.
                            foreach (var epp in m_eppList.Values.ToList<EndPointPosition>())
                            {
                                m_EPPLabelManager.AddEPPLabel(epp);
                            }
                        }
                    }

                    if (m_EPPLabelManager != null)
                    {
                        m_EPPLabelManager.FillLabels(displayMode);
                    }
                }
                else if ((isEPPLayerVis && m_viewPort.CurrentDisplayMode == DisplayModeType.EppMode))
                {
                    // A second way in, with no flag test: a visible Epp layer and the viewport in
                    // EppMode. Creation and filling repeat the branch above.
                    List<Entity> enttList = new List<Entity>();

                    if (m_EPPLabelManager is null ||
                            (m_EPPLabelManager != null && (m_EPPLabelManager.Count == 0)))
                    {
                        if (m_eppList != null && m_eppList.Count != 0)
                        {
                            int strakeLayerIndex = m_viewPort.Layers.IndexOf("EPPLabels");
                            m_EPPLabelManager = CreateEPPLabelManager(true, strakeLayerIndex, strakeLayerIndex);

                            foreach (var epp in m_eppList.Values.ToList<EndPointPosition>())
                            {
                                m_EPPLabelManager.AddEPPLabel(epp);
                            }
                        }
                    }

                    if (m_EPPLabelManager != null)
                    {
                        m_EPPLabelManager.FillLabels(displayMode);
                    }

                    {
                        // Labels are then forced visible for each EndPointPosition entity
                        // currently selected in the viewport.
                        enttList = m_viewPort.Entities.Where(entities => entities.Selected).Where(entities => entities is EndPointPosition).ToList();
                        if (m_EPPLabelManager != null)
                        {
                            enttList.ForEach(p =>
                            {
                                m_EPPLabelManager.ShowEPPLabel(p as EndPointPosition, true, false);
                            });
                        }

                        // When no EPP is selected, a nonzero selected geometry ID with matching
                        // data selects that geometry's inner nodes instead.
                        if (enttList.Count == 0 && this.m_selectedEPPGeometryId != 0 && geomData != null)
                        {
                            HighlightNodeIDsForGeometry(geomData.GeometryID.Value);
                        }
                    }
                }
                else if (m_EPPLabelManager != null)
                {
                    // Hides the EPP labels and keeps the manager.
                    m_EPPLabelManager.ShowLabel(false);
                }

                #endregion

                #region To Display Space IDs and Details
                // Runs before the compartment section, using the layer visibilities read at the
                // start of this call; it switches seam drawing, the GeometryNodes layer and the
                // stiffener layers.
                HideEntitiesAndLabels(displayMode, isStrakeLayerVisible, isSpaceLayerVisible, isEPPLayerVis);
                // Compartment labels appear when SpaceView is set or when the Space layer is
                // visible; either one is enough.
                if ((((ulong)displayMode & (ulong)DisplayModes.SpaceView) == (ulong)DisplayModes.SpaceView) || isSpaceLayerVisible)
                {
                    // A manager is created when a space list exists and there is no manager, or
                    // when an existing manager holds no labels.
                    if ((m_spaceLst != null && m_CompartmentLabelManager is null) ||
                        ((m_CompartmentLabelManager != null) && (m_CompartmentLabelManager.Count == 0)))
                    {
                        m_CompartmentLabelManager = CreateCompartmentLabelManager(true);
                        // Each space in m_spaceLst gets one compartment label before all of them
                        // are shown.
                        m_spaceLst.ForEach(compartment => m_CompartmentLabelManager.AddCompartmentLabel(compartment));
                        m_CompartmentLabelManager.ShowLabel(true);
                    }
                    else if (m_CompartmentLabelManager != null)
                    {
                        m_CompartmentLabelManager.ShowLabel(true);
                    }
                }
                else if (m_CompartmentLabelManager != null)
                {
                    m_CompartmentLabelManager.ShowLabel(false);
                }

                #endregion
            }
            catch (Exception ex)
            {
                // Errors only go to the debug output; the caller is not told.
                Debug.WriteLine(string.Format("Labelling issue: {0}, due to {1}", ex.Message, ex.Source));
            }
        }


        /// <summary>
        /// Repeats ShowEntityIDs with the stored sm_displayMode and the selected EPP geometry ID,
        /// but only while the viewport's IsDrawn is false. sm_displayMode holds whatever the last
        /// ShowEntityIDs call outside validation mode stored.
        /// </summary>
        internal void UpdateEntityIDs()
        {
            if (!m_viewPort.IsDrawn)
            {
                ShowEntityIDs(sm_displayMode, this.m_selectedEPPGeometryId, true);
            }
        }

        #region Hide Entity and labels - Common

        /// <summary>
        /// Applies the layer and label toggles that follow from the HideSeamView,
        /// HideStiffenerView, NodeLoadView, InputDataView, XBulkStiffenerView and BeamView flags.
        /// The three booleans are layer visibilities read by the caller. When
        /// _selectedModuleIsNotAssessment is false, seams and stiffeners are shown whatever the
        /// hide flags say.
        /// </summary>
        internal void HideEntitiesAndLabels(DisplayModes displayMode, bool _strakeLayerVisible, bool _spaceLayerVisible, 
                                            bool _eppLayerVisible)
        {
            try
            {

                if (this._selectedModuleIsNotAssessment)
                {
                    // Common Logic For Hide Seam
                    if (!_strakeLayerVisible && !_spaceLayerVisible && !_eppLayerVisible)
                    {
                        // The GeometryNodes layer is made visible only when the Strake, Space and
                        // Epp layers are all hidden.
                        m_viewPort.Layers[m_viewPort.Layers.IndexOf("GeometryNodes")].Visible = true;
                    }

                    //For Loads Selection
                    if ((((ulong)displayMode & (ulong)DisplayModes.NodeLoadView) == (ulong)DisplayModes.NodeLoadView) || !this._selectedModuleIsNotLoads)
                    {
                        // Checked after the line above so that it wins: NodeLoadView, or
                        // _selectedModuleIsNotLoads being false, hides GeometryNodes even if it
                        // was just made visible.
                        m_viewPort.Layers[m_viewPort.Layers.IndexOf("GeometryNodes")].Visible = false;
                    }

                    // For Plate Hide and Show Seam - Plate View
                    if ((((ulong)displayMode & (ulong)DisplayModes.HideSeamView) == (ulong)DisplayModes.HideSeamView))
                    {
                        // IsHideSeamActive is set true here and false in the show branch below and
                        // in the other module path.
                        IsHideSeamActive = true;
                        if (((ulong)displayMode & (ulong)DisplayModes.InputDataView) == (ulong)DisplayModes.InputDataView ||
                            ((ulong)displayMode & (ulong)DisplayModes.XBulkStiffenerView) == (ulong)DisplayModes.XBulkStiffenerView)
                        {
                            // Strake labels are hidden only for InputDataView or
                            // XBulkStiffenerView; this expects m_StrakeLabelManager to exist.
                            m_StrakeLabelManager.ShowLabel(false);
                        }
                        // ShowHideSeam is still called; what it redraws depends only on the two
                        // layer flags.
                        ShowHideSeam(_strakeLayerVisible, _eppLayerVisible);
                    }

                    //strake show sequence for plate and strake view
                    if ((_strakeLayerVisible || _eppLayerVisible) &&
                         !((((ulong)displayMode & (ulong)DisplayModes.HideSeamView) == (ulong)DisplayModes.HideSeamView)))
                    {
                        // Runs only when HideSeamView is clear and the Strake or Epp layer is
                        // visible, so at most one of these two seam blocks runs per call.
                        IsHideSeamActive = false;
                        if ((((ulong)displayMode & (ulong)DisplayModes.InputDataView) == (ulong)DisplayModes.InputDataView ||
                            ((ulong)displayMode & (ulong)DisplayModes.XBulkStiffenerView) == (ulong)DisplayModes.XBulkStiffenerView) && _strakeLayerVisible)
                        {
                            // Strake labels are filled again only when the Strake layer itself is
                            // visible, not just the Epp layer.
                            m_StrakeLabelManager.FillLabels(displayMode);
                        }
                        ShowHideSeam(_strakeLayerVisible, _eppLayerVisible);
                    }
                    //For Plate Hide and Show Seam - Plate View

                    //For Hide Stiffener And Show sequence
                    if ((((ulong)displayMode & (ulong)DisplayModes.HideStiffenerView) == (ulong)DisplayModes.HideStiffenerView))
                    {
                        // HideStiffenerView hides all four stiffener-related layers.
                        m_viewPort.Layers[m_viewPort.Layers.IndexOf("Stiffener")].Visible = false;
                        m_viewPort.Layers[m_viewPort.Layers.IndexOf("HighlightedStiffener")].Visible = false;
                        m_viewPort.Layers[m_viewPort.Layers.IndexOf("SelectedStiffener")].Visible = false;
                        m_viewPort.Layers[m_viewPort.Layers.IndexOf("ScantlingStiffenerLayer")].Visible = false;

                        if (((ulong)displayMode & (ulong)DisplayModes.BeamView) == (ulong)DisplayModes.BeamView ||
                             ((ulong)displayMode & (ulong)DisplayModes.XBulkStiffenerView) == (ulong)DisplayModes.XBulkStiffenerView)
                        {
                            // Stiffener labels are hidden only for BeamView or XBulkStiffenerView;
                            // this expects the stiffener label manager to exist.
                            m_StiffenerLabelManager.ShowLabel(false);
                        }
                    }
                    else if (!_spaceLayerVisible) // stiffener show sequence when space view is false
                    {
                        // With the Space layer visible and HideStiffenerView clear, the stiffener
                        // layers are left as they are; otherwise all four are shown again here.
                        m_viewPort.Layers[m_viewPort.Layers.IndexOf("Stiffener")].Visible = true;
                        m_viewPort.Layers[m_viewPort.Layers.IndexOf("HighlightedStiffener")].Visible = true;
                        m_viewPort.Layers[m_viewPort.Layers.IndexOf("ScantlingStiffenerLayer")].Visible = true;
                        m_viewPort.Layers[m_viewPort.Layers.IndexOf("SelectedStiffener")].Visible = true;

                        if (((ulong)displayMode & (ulong)DisplayModes.BeamView) == (ulong)DisplayModes.BeamView ||
                             ((ulong)displayMode & (ulong)DisplayModes.XBulkStiffenerView) == (ulong)DisplayModes.XBulkStiffenerView)
                        {
                            // Labels are filled again only for BeamView or XBulkStiffenerView,
                            // which expects a stiffener label manager to exist.
                            m_StiffenerLabelManager.FillLabels(displayMode);
                        }
                    }
                    //For Hide Stiffener And Show sequence
                }
                else
                {
                    // On this path the seam and stiffener hide flags are ignored: the strake
                    // boundaries are redrawn and the stiffener layers are shown.
                    IsHideSeamActive = false;
                    // Strake Show sequence
                    if ((((ulong)displayMode & (ulong)DisplayModes.InputDataView) == (ulong)DisplayModes.InputDataView ||
                        ((ulong)displayMode & (ulong)DisplayModes.XBulkStiffenerView) == (ulong)DisplayModes.XBulkStiffenerView))
                    {
                        // The null-conditional call leaves things unchanged when no strake manager
                        // exists yet.
                        m_StrakeLabelManager?.ShowLabel(true);
                    }

                    ShowHideSeam(_strakeLayerVisible, _eppLayerVisible);

                    // All four stiffener layers are shown even when the Space layer is visible.
                    m_viewPort.Layers[m_viewPort.Layers.IndexOf("Stiffener")].Visible = true;
                    m_viewPort.Layers[m_viewPort.Layers.IndexOf("HighlightedStiffener")].Visible = true;
                    m_viewPort.Layers[m_viewPort.Layers.IndexOf("ScantlingStiffenerLayer")].Visible = true;
                    m_viewPort.Layers[m_viewPort.Layers.IndexOf("SelectedStiffener")].Visible = true;

                    if (((ulong)displayMode & (ulong)DisplayModes.BeamView) == (ulong)DisplayModes.BeamView ||
                         ((ulong)displayMode & (ulong)DisplayModes.XBulkStiffenerView) == (ulong)DisplayModes.XBulkStiffenerView)
                    {
                        // Unlike the strake call above, this one is not null-conditional.
                        m_StiffenerLabelManager.FillLabels(displayMode);
                    }
                }

            }
            catch (Exception ex)
            {
                // Errors only go to the debug output, and the toggles after the failing one are
                // skipped.
                Debug.WriteLine(string.Format("HideEntitiesAndLabels issue: {0}, due to {1}", ex.Message, ex.Source));
            }
        }

        /// <summary>
        /// Walks every viewport entity and redraws boundaries for LongStrake entities when the
        /// Strake layer is visible, and for EndPointPosition entities with at least one seam when
        /// the Epp layer is visible. Types are compared exactly with GetType, so subclasses of
        /// either type are skipped.
        /// </summary>
        internal void ShowHideSeam(bool _strakeLayerVisible, bool _eppLayerVisible)
        {
            foreach (var ent in m_viewPort.Entities)
            {
                if (ent.GetType() == typeof(LongStrake) || ent.GetType() == typeof(EndPointPosition))
                {
                    double length = 0;

                    if (_strakeLayerVisible && ent.GetType() == typeof(LongStrake))
                    {
                        LongStrake strake = (LongStrake)ent;
                        // The curve parameter for the full length gives both the point and the
                        // tangent passed to the drawing call, along with the length itself.
                        strake.GetParamFromLength(strake.Length(), out length);
                        var startPoint = strake.PointAt(length);
                        strake.DrawStrakeBoundary(strake.Length(), startPoint, strake.GetNurbsForm().TangentAt(length));
                    }
                    if (_eppLayerVisible && ent.GetType() == typeof(EndPointPosition))
                    {
                        EndPointPosition epp = (EndPointPosition)ent;
                        epp.GetParamFromLength(epp.Length(), out length);
                        var startPoint = epp.PointAt(length);
                        // An EPP whose NoofSeam is zero or less gets no boundary drawn.
                        if (epp.NoofSeam > 0)
                        {
                            epp.DrawEppStrakeBoundary(epp.Length(), startPoint, epp.GetNurbsForm().TangentAt(length));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Selects in the viewport the nodes of one geometry, except its two end nodes, and returns
        /// true. It returns false when the geometry is not in m_geomList or there is no section
        /// data model. Nodes that were already selected stay selected, since nothing is cleared
        /// first.
        /// </summary>
        internal bool HighlightNodeIDsForGeometry(int geomID)
        {
            int geomId = geomID;
            m_geomList.TryGetValue(geomId, out ModelGeometry geo);

            if (m_sectionDataModel != null && geo != null)
            {
                // The geometry is found by ID in the data model; a match in m_geomList above does
                // not guarantee a match here.
                var geomData = m_sectionDataModel?.GeometryList.FirstOrDefault(p => p.GeometryID.Value == geomId);

                var nodeIdList = geomData.GeomNodeList.ToList();
                // The first and last IDs are dropped: for nodes 10, 11, 12 and 13 only 11 and 12
                // are selected. The list needs at least two entries for both removals to succeed.
                nodeIdList.RemoveAt(0); nodeIdList.RemoveAt(nodeIdList.Count - 1);
                // Nodes are matched by their key in m_nodeList; remaining IDs with no entry there
                // are ignored.
                m_nodeList.Where(eNode => nodeIdList.Contains(eNode.Key)).Select(eNode => eNode.Value).ToList().ForEach(p => p.Selected = true);
                return true;
            }
            return false;
        }

        #endregion

    }
}
