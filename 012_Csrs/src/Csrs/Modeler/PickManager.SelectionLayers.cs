/*
 * Moves picked viewport entities between named display layers so their colour shows whether they
 * are selected, and decides how a pick is handled. UpdateEntityLayer branches on the entity's type
 * and, for geometries, strakes and stiffeners, hands off to helpers that return a layer index
 * looked up by name in m_viewport.Layers. GetSelectionMode classifies a picked list, and
 * AddHighLightDecision fills m_highlightDecTable with a handler for each (display mode, selection
 * mode) pair it supports. The remaining methods reset highlighted layers, publish ultimate-result
 * picks, and set which entities can be picked. All of them share m_viewport and the section state
 * in m_section, m_selGeometry, m_selectedGeometry and m_selectedSection.
 */
using System;
using Csrs.Common;
using devDept.Geometry;
using Csrs.Common.EventAggregator;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Geometry;
using devDept.Eyeshot.Entities;
using System;
using devDept.Geometry;
using Csrs.Common;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
#region Fixing the AmbiguousReferences
using Line = devDept.Eyeshot.Entities.Line;
using Point = devDept.Eyeshot.Entities.Point;
#endregion
using StrakeModules = Csrs.DataModel.Entities.StrakeModel;
using devDept.Eyeshot;

namespace Csrs.Modeler
{
    partial class PickManager
    {
        #region private methods        
        /// <summary>
        /// Sets item.LayerIndex from the item's type and bSelect, where true means selected and
        /// false means deselected. The type tests run in order and the first match wins, so an
        /// entity matching several tests takes the earliest branch.
        /// </summary>
        private void UpdateEntityLayer(bool bSelect, Entity item)
        {
            if (item == null)
            {
                return;
            }

            //other entities should not be operated
            if (item.LayerIndex == m_viewport.Layers.IndexOf("InvisibleLayer"))
            {
                return;
            }

            // Stays 0 when no type test matches, so such an entity ends on layer 0 rather than
            // keeping its current layer.
            int layerChangeIndex = 0;
            //clear node color
            if (item is CsrsPoint)
            {

                // Nodes go to GeometryNodes whether bSelect is true or false, so this path only
                // clears node colour and never highlights a node.
                layerChangeIndex = m_viewport.Layers.IndexOf("GeometryNodes");

            }
            //Geometry color
            else if (item is ModelGeometry)
            {
                // Besides choosing the layer, this helper also calls SetSelected on the geometry.
                layerChangeIndex = UpdateGeometryLayer(bSelect, item);
            }
            //Strake color            
            else if (item is LongStrake)
            {
                layerChangeIndex = UpdateStrakeLayers(bSelect, item);
            }
            //StiffenerMode
            else if (item is LongStiffener)
            {
                layerChangeIndex = UpdateStiffenerLayers(bSelect, item);
            }

            //EPP color                                                
            else if (item is EndPointPosition)
            {
                layerChangeIndex = m_viewport.Layers.IndexOf(bSelect ? "SelectedEpp" : "Epp");
            }
            //LongSpaceMode
            else if (item is LongSpace)
            {
                layerChangeIndex = m_viewport.Layers.IndexOf(bSelect ? "SelectedSpace" : "Space");
            }
            else if (item is ICurve)
            {
                // The edge layer depends on whether the currently selected geometry m_selGeometry
                // has strakes defined, not on any property of the curve itself; with no selected
                // geometry the plain edge layers are used.
                if (m_selGeometry != null && m_selGeometry.StrakeDefined)
                {
                    layerChangeIndex = m_viewport.Layers.IndexOf(bSelect ? "SelectedDefinedEdge" : "DefinedEdge");
                }
                else
                {
                    layerChangeIndex = m_viewport.Layers.IndexOf(bSelect ? "SelectedEdge" : "Edge");
                }
            }

            item.LayerIndex = layerChangeIndex;
        }

        /// <summary>
        /// Puts every LongStrake in the viewport on "Strake", then moves the strakes that m_section
        /// lists for geomID to "HighlightedStrake" when bSelect is true. When bSelect is false,
        /// _highlightStrake equals the Strake index, so both steps leave everything on "Strake".
        /// The method returns early if there is no section, no geometry with that id, or no strake
        /// list for it.
        /// </summary>
        private void UpdateSelectedGeometryStrakes(int geomID, bool bSelect = true)
        {
            #region Declaration of _geomStrakes and _highlightStrake

            List<LongStrake> _geomStrakes = null;
            int _highlightStrake = 0;

            #endregion

            if (m_section == null || m_section.GetGeometry(geomID) == null)
            {
                return;
            }
            if (!m_section.LongStrakeList.ContainsKey(geomID))
            {
                return;
            }
            // The strakes come from the section's LongStrakeList, not from the viewport, so a
            // listed strake changes layer even if it is not drawn.
            _geomStrakes = m_section.LongStrakeList[geomID].ToList();
            var geomEntities = m_viewport.Entities.Where(ent => ent is LongStrake).ToList();

            var _strakeLayer = m_viewport.Layers.IndexOf("Strake");
            // A layer index of 0 is skipped here as well as a missing one, so neither reset nor
            // highlight can move strakes onto layer 0.
            if (_strakeLayer > 0)
            {
                geomEntities.ForEach(ls => ls.LayerIndex = _strakeLayer);
            }

            _highlightStrake = bSelect ? m_viewport.Layers.IndexOf("HighlightedStrake") : _strakeLayer;
            if (_highlightStrake > 0)
            {
                _geomStrakes.ForEach(ls => { ls.LayerIndex = _highlightStrake; });
            }
        }

        /// <summary>
        /// Returns one of four geometry layers. StrakeDefined picks the "Defined" pair and bSelect
        /// picks the "Selected" variant; for example, a selected geometry with strakes goes to
        /// "SelectedDefinedGeometry". A null item or one that is not a ModelGeometry yields 0.
        /// </summary>
        private int UpdateGeometryLayer(bool bSelect, Entity item)
        {
            int layerChangeIndex = 0;
            if (item == null)
            {
                return layerChangeIndex;
            }

            if (item is ModelGeometry)
            {
                if ((item as ModelGeometry).StrakeDefined)
                {
                    layerChangeIndex = m_viewport.Layers.IndexOf(bSelect ? "SelectedDefinedGeometry" : "DefinedGeometry");
                }
                else
                {
                    layerChangeIndex = m_viewport.Layers.IndexOf(bSelect ? "SelectedGeometry" : "Geometry");
                }
                (item as ModelGeometry).SetSelected(bSelect);
            }
            return layerChangeIndex;
        }

        /// <summary>
        /// Chooses a strake layer in three tiers relative to the geometry in m_selectedGeometry.
        /// Take m_selectedGeometry = 5. A strake of geometry 5 goes to "SelectedStrake" when
        /// selected and to "HighlightedStrake" when deselected, so it stays highlighted while its
        /// geometry is selected. A strake of geometry 3 goes to "HighlightedStrake" when selected
        /// and to "Strake" when deselected.
        /// </summary>
        private int UpdateStrakeLayers(bool bSelect, Entity item)
        {
            int layerChangeIndex = 0;

            #region Declaration of highlightStrakeLayer and strakeLayer

            int highlightStrakeLayer = m_viewport.Layers.IndexOf("HighlightedStrake");
            int strakeLayer = m_viewport.Layers.IndexOf("Strake");

            #endregion

            // If either strake layer is missing, the method returns 0.
            if (item == null || highlightStrakeLayer < 0 || strakeLayer < 0)
            {
                return layerChangeIndex;
            }

            int newGeomID = 0;
            if (item is ModelGeometry)
            {
                // For a geometry, the id is read from EntityData, and a null EntityData counts as
                // id 0.
                newGeomID = (int)((item as ModelGeometry).EntityData ?? 0);
            }
            else if (item is LongStrake)
            {
                newGeomID = (item as LongStrake).GeometryId;
            }
            else
            {
                return layerChangeIndex;
            }

            if (newGeomID == m_selectedGeometry)
            {
                layerChangeIndex = m_viewport.Layers.IndexOf(bSelect ? "SelectedStrake" : "HighlightedStrake");
            }
            else
            {
                layerChangeIndex = bSelect ? highlightStrakeLayer : strakeLayer;
            }
            return layerChangeIndex;
        }

        /// <summary>
        /// Returns "SelectedStiffener" for any selected LongStiffener. A deselected stiffener goes
        /// to "ScantlingStiffenerLayer" when its matching StiffenerProperty in m_selectedSection
        /// has StiffProfile 0, and to "Stiffener" otherwise, including when no property matches.
        /// Geometries and other types yield 0.
        /// </summary>
        private int UpdateStiffenerLayers(bool bSelect, Entity item)
        {
            int layerChangeIndex = 0;

            #region Declaration of highlightStiffenerLayer, stiffenerLayer and scLayer

            int highlightStiffenerLayer = m_viewport.Layers.IndexOf("SelectedStiffener");
            int stiffenerLayer = m_viewport.Layers.IndexOf("Stiffener");
            int scLayer = m_viewport.Layers.IndexOf("ScantlingStiffenerLayer");

            #endregion

            if (item == null || highlightStiffenerLayer < 0 || stiffenerLayer < 0)
            {
                return layerChangeIndex;
            }

            if (item is ModelGeometry)
            {
                return layerChangeIndex;
            }

            if (item is LongStiffener)
            {
                LongStiffener stiffener = item as LongStiffener;
                #region Declaration of stiffenerProperty

                StiffenerProperty stiffenerProperty = null;

                #endregion
                if (m_selectedSection != null && m_selectedSection.StiffenersList != null && m_selectedSection.StiffenersList.Count > 0)
                {
                    // Takes the first property in the selected section that defines this
                    // stiffener; other matches are ignored.
                    stiffenerProperty = m_selectedSection.StiffenersList.Where(sp => stiffener.IsDefinedBy(sp)).FirstOrDefault();
                }
                if (stiffenerProperty != null)
                {
                    if (stiffenerProperty.StiffProfile.Value == 0)
                    {
                        layerChangeIndex = bSelect ? highlightStiffenerLayer : scLayer;
                    }
                    else
                    {
                        layerChangeIndex = bSelect ? highlightStiffenerLayer : stiffenerLayer;
                    }
                }
                else
                {
                    layerChangeIndex = bSelect ? highlightStiffenerLayer : stiffenerLayer;
                }
            }

            return layerChangeIndex;
        }

        /// <summary>
        /// Finds the LongStiffener defined by stiffenerProperty in m_section.m_geomList, keyed
        /// first by GeometryID and then by ID. If it is currently in the viewport, puts it on
        /// "ScantlingStiffenerLayer" when _isScantling is true and on "SelectedStiffener"
        /// otherwise. A missing geometry, stiffener list or key makes the call do nothing.
        /// </summary>
        public void UpdateScantlingStiffenerLayer(StiffenerProperty stiffenerProperty, bool _isScantling = false)
        {
            #region Declaration of selectedStiffener

            LongStiffener selectedStiffener = null;

            #endregion

            // Each dictionary access is guarded by the ContainsKey check before it, so missing
            // keys end the method instead of throwing.
            if (m_section != null && m_section.m_geomList != null && m_section.m_geomList.Count > 0 && m_section.m_geomList.ContainsKey(stiffenerProperty.GeometryID.Value) && m_section.m_geomList[stiffenerProperty.GeometryID.Value].LongStiffList != null && m_section.m_geomList[stiffenerProperty.GeometryID.Value].LongStiffList.Count > 0 && m_section.m_geomList[stiffenerProperty.GeometryID.Value].LongStiffList.ContainsKey(stiffenerProperty.ID.Value))
            {
                List<LongStiffener> lstStiffener = m_section.m_geomList[stiffenerProperty.GeometryID.Value].LongStiffList[stiffenerProperty.ID.Value].ToList();
                if (lstStiffener != null && lstStiffener.Count > 0)
                {
                    selectedStiffener = lstStiffener.Where(ls => ls.IsDefinedBy(stiffenerProperty)).FirstOrDefault();
                    // Without the Contains check, a stiffener that is not currently drawn would
                    // still have its layer changed.
                    if (selectedStiffener != null && m_viewport.Entities.Contains(selectedStiffener))
                    {
                        // ==========================
                        // Please donot change value for layer Index, layer index property is explained below
                        // Using same layer index property, both Stiffener & Geometry will get highlighted together, so to make Geometry highlighted, its layerIndex value can be used.
                        // ==========================
                        if (_isScantling)
                        {
                            selectedStiffener.LayerIndex = m_viewport.Layers.IndexOf("ScantlingStiffenerLayer");
                        }
                        else
                        {
                            selectedStiffener.LayerIndex = m_viewport.Layers.IndexOf("SelectedStiffener");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Classifies a picked list by precedence. Any node wins, so [CsrsPoint, ModelGeometry]
        /// gives Node. GeometryMode requires every entry to be a ModelGeometry, so [ModelGeometry,
        /// LongStrake] falls through to StrakeMode. The later modes need only one matching entry. A
        /// null or empty list, or one with no recognised type, gives None.
        /// </summary>
        private SelectionModeType GetSelectionMode(List<Entity> entityLst)
        {
            if (entityLst == null || entityLst.Count <= 0)
            {
                return SelectionModeType.None;
            }

            SelectionModeType selectionMode;

            if (entityLst.Any(p => p is CsrsPoint))
            {
                selectionMode = SelectionModeType.Node;
            }
            else if (entityLst.All(p => p is ModelGeometry))
            {
                selectionMode = SelectionModeType.GeometryMode;
            }
            else if (entityLst.Any(p => p is LongStrake))
            {
                selectionMode = SelectionModeType.StrakeMode;
            }
            else if (entityLst.Any(p => p is LongStiffener))
            {
                selectionMode = SelectionModeType.StiffenerMode;
            }
            else if (entityLst.Any(p => p is EndPointPosition))
            {
                selectionMode = SelectionModeType.EppMode;
            }
            else if (entityLst.Any(p => p is LongSpace))
            {
                selectionMode = SelectionModeType.SpaceMode;
            }
            else if (entityLst.Any(p => p is ICurve))
            {
                selectionMode = SelectionModeType.EdgeMode;
            }
            else
            {
                selectionMode = SelectionModeType.None;
            }
            return selectionMode;
        }

        /// <summary>
        /// Registers the handler for each supported (DisplayModeType, SelectionModeType) pair; a
        /// pair not added here has no entry in the table. The lambdas capture the instance, so
        /// fields such as m_selectedModule are read when a handler runs, not when it is registered.
        /// </summary>
        private void AddHighLightDecision()
        {
            m_highlightDecTable.Add(Tuple.Create(DisplayModeType.GeometryMode, SelectionModeType.GeometryMode), (entityForHighlight) =>
            {
                ProcessGeometrySelection(entityForHighlight);
            });

            m_highlightDecTable.Add(Tuple.Create(DisplayModeType.GeometryMode, SelectionModeType.Node), (entityForHighlight) =>
            {
                SelectNode(entityForHighlight);
            });

            m_highlightDecTable.Add(Tuple.Create(DisplayModeType.GeometryMode, SelectionModeType.EdgeMode), (entityForHighlight) =>
            {
                SelectEdge(entityForHighlight);
            });

            m_highlightDecTable.Add(Tuple.Create(DisplayModeType.StrakeMode, SelectionModeType.GeometryMode), (entityForHighlight) =>
            {
                SelectGeomtry(entityForHighlight);
            });

            m_highlightDecTable.Add(Tuple.Create(DisplayModeType.StiffenerMode, SelectionModeType.Node), (entityForHighlight) =>
            {
                SelectNode(entityForHighlight);
            });

            m_highlightDecTable.Add(Tuple.Create(DisplayModeType.StiffenerMode, SelectionModeType.GeometryMode), (entityForHighlight) =>
            {
                ProcessGeometrySelection(entityForHighlight);
            });

            m_highlightDecTable.Add(Tuple.Create(DisplayModeType.EppMode, SelectionModeType.GeometryMode), (entityForHighlight) =>
            {
                SelectGeomtry(entityForHighlight);
            });

            m_highlightDecTable.Add(Tuple.Create(DisplayModeType.EppMode, SelectionModeType.EppMode), (entityForHighlight) =>
            {
                SelectEPP(entityForHighlight);
            });

            m_highlightDecTable.Add(Tuple.Create(DisplayModeType.SpaceMode, SelectionModeType.SpaceMode), (entityForHighlight) =>
            {
                SelectSpace(entityForHighlight);
            });

            // Strake picks split on m_selectedModule at call time: LongitudinalAssessment uses the
            // assessment handler, and every other module uses SelectStrake.
            m_highlightDecTable.Add(Tuple.Create(DisplayModeType.StrakeMode, SelectionModeType.StrakeMode), (entityForHighlight) =>
            {
                if (m_selectedModule == EnumModules.LongitudinalAssessment)
                {
                    SelectStrakeForAssessment(entityForHighlight);
                }
                else
                {
                    SelectStrake(entityForHighlight);
                }
            });

            m_highlightDecTable.Add(Tuple.Create(DisplayModeType.StiffenerMode, SelectionModeType.StiffenerMode), (entityForHighlight) =>
            {
                if (m_selectedModule == EnumModules.LongitudinalAssessment)
                {
                    SelectStiffenerForAssessment(entityForHighlight);
                }
                else
                {
                    SelectStiffener(entityForHighlight);
                }
            });

            // Ultimate-result picks are keyed with SelectionModeType.None, the value
            // GetSelectionMode gives for lists with no recognised type.
            m_highlightDecTable.Add(Tuple.Create(DisplayModeType.UltimateResultMode, SelectionModeType.None), (entityForHighlight) =>
            {
                ProcessUltimateResultSelection(entityForHighlight);
            });

            // In span mode, stiffener picks always use SelectStiffener, with no module check as in
            // StiffenerMode.
            m_highlightDecTable.Add(Tuple.Create(DisplayModeType.StiffenerSpanMode, SelectionModeType.StiffenerMode), (entityForHighlight) =>
            {
                SelectStiffener(entityForHighlight);
            });

            m_highlightDecTable.Add(Tuple.Create(DisplayModeType.StiffenerSpanMode, SelectionModeType.GeometryMode), (entityForHighlight) =>
            {
                ProcessGeometrySelection(entityForHighlight);
            });
        }

        /// <summary>
        /// Each entity is cast to HybridCompositeCurve, and its Id text is split on ':'. The part
        /// before the colon is parsed as an int stiffener id, and the part after it is kept as a
        /// grid id string. For example, Id "12:7" adds 12 to StiffenerSelCollection and "7" to the
        /// grid list. The collected ids are published through the event aggregator.
        /// </summary>
        private void ProcessUltimateResultSelection(List<Entity> entityForHighlight)
        {
            CsrsUltiGraptoGridSelectEventArgs args = new CsrsUltiGraptoGridSelectEventArgs();
            List<string> ids = new List<string>();
            foreach (Entity ent in entityForHighlight)
            {
                string[] Uid = (ent as HybridCompositeCurve).Id.ToString().Split(':');
                ids.Add(Uid[1]);
                args.StiffenerSelCollection.Add(Convert.ToInt32(Uid[0]));
            }
            args.StiffenerGridSelCollection = ids;
            this.EventManager.GetEvent<CsrsUltiGraptoGridSelectEvent>().Publish(args);

        }       

        /// <summary>
        /// Moves every entity on selectedLayerName back to defLayerName. For example,
        /// ClearSelection("SelectedEpp", "Epp") returns all selected EPPs to "Epp". If either layer
        /// is missing, nothing changes.
        /// </summary>
        private void ClearSelection(string selectedLayerName, string defLayerName)
        {
            int _selIndex = m_viewport.Layers.IndexOf(selectedLayerName);
            int _index = m_viewport.Layers.IndexOf(defLayerName);
            if (_index < 0 || _selIndex < 0)
            {
                return;
            }

            // The matches are copied with ToList before their layers are changed, so the loop does
            // not run over a query whose results change as it goes.
            var entitiesForClear = m_viewport.Entities.Where(ent => ent.LayerIndex == _selIndex).ToList();
            entitiesForClear.ForEach(ent => ent.LayerIndex = _index);
        }

        /// <summary>
        /// Makes every CsrsPoint in the viewport selectable, then adjusts this according to
        /// CommandArgs.
        /// </summary>
        private void SetNodeSelection()
        {
            List<CsrsPoint> nodeList = m_viewport.Entities.Where(entity => entity is CsrsPoint).Select(entity => entity as CsrsPoint).ToList();
            foreach (CsrsPoint node in nodeList)
            {
                node.Selectable = true;
            }

            if (this.CommandArgs == "ExistingNodeCommand")
            {
                // Refreshes the section's geometry list, then reads the first node for the first
                // curve of the selected geometry, using that curve's EntityData as the NodeList
                // key. A failure, such as a missing key, is caught and logged with message M0022
                // instead of being thrown.
                m_section.GetModelGeometryList();
                try
                {
                    ModelGeometry geom = m_section.GetGeometry(SelectedGeometry);
                    if (geom != null && geom.CurveList.Count > 0)
                    {
                        int lineID = (int)(geom.CurveList[0] as Entity).EntityData;
                        _ = geom.NodeList[lineID][0];
                    }
                }
                catch(Exception ex)
                {
                    Logger.LogMessage(CsrsFrameworkHelper.GetErrorMessage("M0022") + ex.Message);
                }

            }
            else if (this.CommandArgs == "SplitCommand")
            {
                // For a split, only nodes that ContainsPoint reports on the selected geometry stay
                // selectable; if no geometry is selected, all nodes stay selectable.
                if (m_selGeometry != null)
                {
                    nodeList.ForEach(delegate (CsrsPoint p)
                    {
                        p.Selectable = m_selGeometry.ContainsPoint(p.Position, false, true);
                    });
                }
            }
        }

        /// <summary>
        /// Makes entities on any of the four geometry layers selectable, then calls
        /// AddGeometryNodeSelection. Entities on other layers keep their current Selectable value.
        /// </summary>
        private void SetGeometrySelection()
        {
            List<Entity> lstBoundary = m_viewport.Entities.Where(entity => (entity.LayerIndex == m_viewport.Layers.IndexOf("Geometry")) || (entity.LayerIndex == m_viewport.Layers.IndexOf("SelectedGeometry")) || (entity.LayerIndex == m_viewport.Layers.IndexOf("DefinedGeometry")) || (entity.LayerIndex == m_viewport.Layers.IndexOf("SelectedDefinedGeometry"))).ToList();
            foreach (Entity entBoundary in lstBoundary)
            {
                entBoundary.Selectable = true;
            }

            AddGeometryNodeSelection();
        }

        /// <summary>
        /// Makes entities on the three strake layers selectable. As with geometries, entities on
        /// other layers keep their current Selectable value.
        /// </summary>
        private void SetStrakeSelection()
        {
            List<Entity> lstBoundary = m_viewport.Entities.Where(entity => (entity.LayerIndex == m_viewport.Layers.IndexOf("Strake")) || (entity.LayerIndex == m_viewport.Layers.IndexOf("HighlightedStrake")) || (entity.LayerIndex == m_viewport.Layers.IndexOf("SelectedStrake"))).ToList();
            foreach (Entity entBoundary in lstBoundary)
            {
                entBoundary.Selectable = true;
            }
        }

        #endregion
    }
}
