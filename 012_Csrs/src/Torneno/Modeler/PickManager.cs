/*
 * Handles picking and highlighting of strakes, stiffeners and shear flows in a 2D section view. It
 * shows each entity's state by moving it between named viewport layers. HighlightSegments turns
 * strake or stiffener ids into viewport entities and stores the default set in static lists. It
 * then passes both sets to SetSelectEntitiesForAssessment, which sets their layers through
 * UpdateLayersForAssessment and replaces the pick list. SelectStrakeForAssessment and
 * SelectStiffenerForAssessment read those static default lists again, move the picked entities
 * onto the selected layer and publish the chosen ids through the event aggregator. Layer indices
 * are looked up by name on every call.
 */
#region Upper Deck Section Includes

using System;
using System.Collections.Generic;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Unity;
using System.Windows.Forms;
using Csrs.Modeler.Sketcher;
using System.Linq;
using Csrs.Common.EventAggregator;
using Csrs.Common.StructuralObjects;
using System.Windows;
using System.Drawing;
using System.Runtime.InteropServices;

#endregion


namespace Csrs.Modeler
{
    partial class PickManager
    {
        /// <summary>
        /// Starts as LongitudinalModeling in the constructor and is changed only through
        /// SetSelectedModule or by direct writes, since the field is public.
        /// </summary>
        public EnumModules m_selectedModule;
        LocalScantlingCADEventArgs m_localScantlingEventArgs;

        /// <summary>
        /// Default strakes and stiffeners from the last HighlightSegments call. Both lists are
        /// static, so every PickManager instance shares them, and the select methods read them to
        /// keep defaults marked while the user changes the selection.
        /// </summary>
        public static List<Entity> m_strakeDefEntities;
        public static List<Entity> m_stiffenerDefEntities;
        #region Fields and Declarations

        /// <summary>
        /// Win32 LoadImage. With IMAGE_CURSOR and LR_LOADFROMFILE below, it loads a cursor image
        /// from a file path instead of from a module resource.
        /// </summary>
        [DllImport("user32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        internal static extern IntPtr LoadImage(IntPtr hinst, string lpszName, uint uType, int cxDesired, int cyDesired, uint fuLoad);
        CsrsHullGirderCadEventsArgs m_TornenoHullGirdercadEventArgs;
        // Identifies a cursor.
        private const int IMAGE_CURSOR = 2;

        // Specifies that the file is to be loaded.
        private const uint LR_LOADFROMFILE = 0x00000010;

        /// <summary>
        /// Maps each display mode and selection mode pair to the highlight routine for that
        /// combination. It is filled by AddHighLightDecision in the constructor.
        /// </summary>
        private Dictionary<Tuple<DisplayModeType, SelectionModeType>, HighlightDelegate> m_highlightDecTable;
        private Modeler2DView m_viewport;
        /// <summary>
        /// Entities currently picked. SetSelectEntitiesForAssessment replaces its contents whenever
        /// it selects, and ProcessExistingSelectionForAssessment walks it to undo the highlight.
        /// </summary>
        public List<Entity> m_pickList;
        private SectionGeometry m_section;
        private ContextMenuStrip m_modelerContextMenu;
        private Dictionary<SelectionModeType, ContextMenuDelegate> m_contextMenuDelegate;
        private ModelGeometry m_selGeometry;
        private List<Entity> m_edgeList;
        private System.Windows.Window m_modelWindow;
        private RadiusPopup m_radiusPopup;
        private double m_radius;
        private CADEventArgs m_eventArgs;
        /// <summary>
        /// Id of the geometry currently selected in m_section. m_prevSelectedGeometry holds the id
        /// it had before the last change.
        /// </summary>
        private int m_selectedGeometry;
        private int m_prevSelectedGeometry;
        private IDialogService m_dialogService;
        public SectionModel m_selectedSection;
        private string m_commandArgs;

        /// <summary>
        /// The viewport must be assigned first, because SetNoneSelectable walks its entities. After
        /// construction, every entity already in the viewport can't be picked until a later call
        /// makes it selectable again.
        /// </summary>
        internal PickManager(Modeler2DView viewport)
        {
            m_viewport = viewport;

            m_highlightDecTable = new Dictionary<Tuple<DisplayModeType, SelectionModeType>, HighlightDelegate>();
            m_modelerContextMenu = new ContextMenuStrip();
            m_modelerContextMenu.Closing += new ToolStripDropDownClosingEventHandler(ModelerContextMenu_Closing);
            m_modelerContextMenu.Opening += new System.ComponentModel.CancelEventHandler(ModelerContextMenu_Opening);

            m_pickList = new List<Entity>();
            m_edgeList = new List<Entity>();
            m_dialogService = CsrsFrameworkHelper.ResolveContainerObject<IDialogService>();
            SetNoneSelectable();
            PickEventArgs = new PickEventArgs();
            AddContextMenuItem();
            m_contextMenuDelegate = new Dictionary<SelectionModeType, ContextMenuDelegate>();
            SetContextMenuDecision();
            AddHighLightDecision();
            m_selectedModule = EnumModules.LongitudinalModeling;
        }
        #endregion

        #region Properties

        internal string CommandArgs
        {
            get { return m_commandArgs; }
            // The setter goes through SetCommandArgs rather than writing m_commandArgs directly,
            // so any handling in that method runs on each assignment.
            set { SetCommandArgs(value); }
        }

        internal System.Drawing.Point PixelLocation { get; set; }

        internal int SelectedGeometry
        {
            get { return m_selectedGeometry; }
            set
            {
                // Assigning the current id again does nothing, so the selection is not rebuilt and
                // no redundant select is triggered.
                if (m_selectedGeometry == value)
                    return;
                // In effect the outgoing id becomes the previous id. When the two are already
                // equal, the assignment is skipped but the result is the same.
                if (m_prevSelectedGeometry != m_selectedGeometry)
                {
                    m_prevSelectedGeometry = m_selectedGeometry;
                }
                // Without a section there is nothing to look up, so only the stored id changes.
                if (m_section != null)
                {
                    ModelGeometry geometry = m_section.GetGeometry(value);
                    UpdateSelectedGeometry(geometry);
                    SetSelectEntities(new List<Entity>() { geometry }, true);
                }
                // The new id is stored after the helpers run, so during UpdateSelectedGeometry and
                // SetSelectEntities the field still holds the old id.
                m_selectedGeometry = value;
            }
        }

        internal SectionGeometry Section
        {
            get { return m_section; }
            set { m_section = value; }
        }

        internal NodeDisplay SelectedNodeDisplay { get; set; }

        internal StiffenerModel SelectedNodeDisplayStiffener { get; set; }

        internal PickEventArgs PickEventArgs { get; set; }

        internal ObservableCollectionExtention<NodeDisplay> NodeDisplayCollection { get; set; }

        internal ObservableCollectionExtention<StiffenerModel> StiffenerDisplayCollection { get; set; }

        internal ObservableCollectionExtention<StiffenerProperty> StiffenerPropertyDisplayCollection { get; set; }

        #endregion

        #region Private Methods

        /// <summary>
        /// Highlights Strakes and Stiffeners Upon Load
        /// </summary>
        /// <param name="segmentIds"></param>        
        /// <param name="displayModeType"></param>
        /// <param name="defSegmentIds"></param>
        public void HighlightSegments(List<int> segmentIds, DisplayModeType displayModeType, List<int> defSegmentIds = null)
        {
            // Layer names as they stand: for strakes, "HighlightedStrake" holds selected strakes
            // and "HighlightedDefStrake" holds defaults. For stiffeners, "SelectedStiffener" holds
            // selected stiffeners and "HighlightedStiffener" holds defaults. The variable names
            // don't follow that split.
            int strakeDefLayerIndex = m_viewport.Layers.IndexOf("HighlightedStrake");
            int selStrakeDefIndex = m_viewport.Layers.IndexOf("HighlightedDefStrake");
            int stiffenerDefLayerIndex = m_viewport.Layers.IndexOf("SelectedStiffener");
            int selStiffenerDefIndex = m_viewport.Layers.IndexOf("HighlightedStiffener");
            List<Entity> entForHighlight = new List<Entity>();
            List<Entity> defEntForHighlight = new List<Entity>();
            // Both static default lists are reset before the mode is checked, so even a display
            // mode that returns early clears any defaults left from before.
            m_strakeDefEntities = new List<Entity>();
            m_stiffenerDefEntities = new List<Entity>();
            switch (displayModeType)
            {
                case DisplayModeType.StrakeMode:
                    {
                        List<LongStrake> strakes = new List<LongStrake>();
                        List<LongStrake> strakesDef = new List<LongStrake>();
                        // Gathers strakes already on either highlight layer so the reset call
                        // below can clear them. With bSelect false and no default list, each one
                        // goes back to the plain "Strake" layer with Selected set to false, and
                        // the pick list is left as it is.
                        entForHighlight.AddRange(m_viewport.Entities.Where(item => item.LayerIndex == strakeDefLayerIndex && (item as LongStrake) != null).ToList());
                        entForHighlight.AddRange(m_viewport.Entities.Where(item => item.LayerIndex == selStrakeDefIndex && (item as LongStrake) != null).ToList());
                        SetSelectEntitiesForAssessment(entForHighlight, null, false);
                        entForHighlight.Clear();

                        // Flattens every strake list in the section and keeps those whose StrakeId
                        // is in segmentIds. A null or empty segmentIds gives null, which the check
                        // below treats as nothing to select.
                        strakes = segmentIds != null && segmentIds.Count > 0 ? m_section.LongStrakeList.Values.SelectMany(x => x).ToList().FindAll(k => segmentIds.Contains(k.StrakeId)).ToList() : null;


                        if (defSegmentIds != null && defSegmentIds.Count > 0)
                        {
                            strakesDef = defSegmentIds != null && defSegmentIds.Count > 0 ? m_section.LongStrakeList.Values.SelectMany(x => x).ToList().FindAll(k => defSegmentIds.Contains(k.StrakeId)).ToList() : null;
                        }
                        if (strakes != null && strakes.Count > 0)
                        {
                            entForHighlight.AddRange(strakes);
                        }
                        if (strakesDef != null && strakesDef.Count > 0)
                        {
                            defEntForHighlight.AddRange(strakesDef);
                            // The static list refers to the same list object that is passed to the
                            // final call, not a copy.
                            m_strakeDefEntities = defEntForHighlight;
                        }
                        break;
                    }

                case DisplayModeType.StiffenerMode:
                    {
                        List<StiffenerProperty> stiffeners = new List<StiffenerProperty>();
                        List<LongStiffener> longStiffenerList = new List<LongStiffener>();
                        List<LongStiffener> defStiffenerList = new List<LongStiffener>();
                        entForHighlight.AddRange(m_viewport.Entities.Where(item => item.LayerIndex == stiffenerDefLayerIndex && (item as LongStiffener) != null).ToList());
                        entForHighlight.AddRange(m_viewport.Entities.Where(item => item.LayerIndex == selStiffenerDefIndex && (item as LongStiffener) != null).ToList());
                        SetSelectEntitiesForAssessment(entForHighlight, null, false);
                        entForHighlight.Clear();

                        // Stiffener ids are matched against the section's stiffener properties,
                        // not viewport entities. Each matching property is then mapped to every
                        // LongStiffener entity in the viewport with the same StiffenerId, so one
                        // id can yield several entities.
                        stiffeners = segmentIds != null && segmentIds.Count > 0 ? m_selectedSection.StiffenersList.Where(k => segmentIds.Contains(k.StiffenerID.Value)).ToList() : null;
                        if (stiffeners != null && stiffeners.Count > 0)
                        {
                            stiffeners.ForEach(p => longStiffenerList.AddRange(m_viewport.Entities.OfType<LongStiffener>().Where(s => s.StiffenerId == p.StiffenerID.Value)));
                        }

                        if (defSegmentIds != null && defSegmentIds.Count > 0)
                        {
                            var stiffenerProp = m_selectedSection.StiffenersList.Where(k => defSegmentIds.Contains(k.StiffenerID.Value)).ToList();
                            if (stiffenerProp != null && stiffenerProp.Count > 0)
                            {
                                stiffenerProp.ForEach(p => defStiffenerList.AddRange(m_viewport.Entities.OfType<LongStiffener>().Where(s => s.StiffenerId == p.StiffenerID.Value)));
                            }
                        }
                        if (longStiffenerList != null && longStiffenerList.Count > 0)
                        {
                            entForHighlight.AddRange(longStiffenerList);
                        }
                        if (defStiffenerList != null && defStiffenerList.Count > 0)
                        {
                            defEntForHighlight.AddRange(defStiffenerList);
                            m_stiffenerDefEntities = defEntForHighlight;
                        }
                        break;
                    }
                default:
                    // Other display modes return without highlighting anything. Because of the
                    // earlier clear, the static default lists are left empty.
                    return;
            }
            // Final pass. Default entities get their own layer, the rest are selected, and the
            // pick list becomes entForHighlight. Example: selected strakes 3 and 5 with default
            // strakes 5 and 7. Strake 3 goes to HighlightedStrake. Strake 5 goes to
            // HighlightedDefStrake. Strake 7 is not in the selected set, so it is laid out with
            // bSelect true and also lands on HighlightedStrake.
            SetSelectEntitiesForAssessment(entForHighlight, defEntForHighlight, true);
        }

        /// <summary>
        /// Sets the last selected module type.
        /// </summary>
        /// <param name="selectedModule"></param>
        public void SetSelectedModule(EnumModules selectedModule)
        {
            if (m_selectedModule != selectedModule)
            {
                m_selectedModule = selectedModule;
            }
        }

        /// <summary>
        /// Disables selection on Parent Entities.
        /// </summary>
        public void SetNoneSelectable()
        {
            // ToList takes a snapshot, so the loop works on a fixed copy of the entity collection
            // while it flips each entity's Selectable flag.
            m_viewport.Entities.ToList().ForEach(p =>
            {
                p.Selectable = false;
            });
        }

        /// <summary>
        /// Called When Strakes or Stiffeners are Selected in Assessment CAD.
        /// </summary>
        void ProcessExistingSelectionForAssessment()
        {
            // Only the two base layers are used here; the two selected-layer indices are looked up
            // but not used in this method.
            int selStrakeIndex = m_viewport.Layers.IndexOf("HighlightedStrake");
            int strakeIndex = m_viewport.Layers.IndexOf("Strake");
            int selStiffenerIndex = m_viewport.Layers.IndexOf("SelectedStiffener");
            int stiffenerIndex = m_viewport.Layers.IndexOf("Stiffener");

            // Puts each picked strake or stiffener back on its base layer and deselects it. The
            // pick list itself is not cleared, so it still holds these entities afterwards.
            if (m_pickList != null && m_pickList.Count > 0)
            {
                m_pickList.ForEach(entity =>
                {
                    if (entity != null && (entity as LongStrake) != null)
                    {
                        entity.LayerIndex = strakeIndex;
                    }
                    else if (entity != null && (entity as LongStiffener) != null)
                    {
                        entity.LayerIndex = stiffenerIndex;
                    }
                    entity.Selected = false;
                });
            }
            CsrsUltiGraptoGridSelectEventArgs eventArgs = new CsrsUltiGraptoGridSelectEventArgs();
            List<string> eventTable = new List<string>();
            // An index of -1 and an empty table tell grid subscribers that nothing is selected.
            eventArgs.SelectedItemIndex = -1;
            eventArgs.SelectedItemTable = eventTable;
            this.EventManager.GetEvent<CsrsUltiGraptoGridSelectEvent>().Publish(eventArgs);

        }

        private void SelectStrakeForAssessment(List<Entity> entityForHighlight)
        {
            List<int> _strakeIdList = new List<int>();
            m_localScantlingEventArgs = new LocalScantlingCADEventArgs();
            List<Entity> _strakeDefList = new List<Entity>();
            // Takes the defaults recorded by the last HighlightSegments call, so default strakes
            // stay marked after the user's own pick.
            _strakeDefList = m_strakeDefEntities;
            int strakeDefLayerIndex = m_viewport.Layers.IndexOf("HighlightedStrake");
            int strakeLayerIndex = m_viewport.Layers.IndexOf("Strake");

            char[] trimchars = new char[] { 'S', 's' };
            // Every strake in the viewport first goes back to the plain layer, which drops any
            // earlier highlight before the new picks are applied.
            m_viewport.Entities.Where(item => (item as LongStrake) != null).ToList().ForEach(p =>
            {
                p.LayerIndex = strakeLayerIndex;
            });
            entityForHighlight.Where(p => p as LongStrake != null).ToList().ForEach(en =>
            {
                en.LayerIndex = strakeDefLayerIndex;
                int strakeId = 0;
                // The id comes from the entity's Name after removing leading 'S' or 's'
                // characters. For example, "S12" gives "12" and then 12. A name that doesn't parse
                // gives 0, because TryParse writes 0 on failure.
                string entId = ((LongStrake)en).Name.TrimStart(trimchars);
                Int32.TryParse(entId, out strakeId);
                en.Selected = true;
                _strakeIdList.Add(strakeId);
            });
            // Sets the layers again with the default list. A pick that is also a default moves
            // from HighlightedStrake to HighlightedDefStrake, and the pick list is replaced with
            // the new picks.
            SetSelectEntitiesForAssessment(entityForHighlight, _strakeDefList, true);

            if (_strakeIdList != null && _strakeIdList.Count >= 0)
            {
                // A new args object is created on each call, so the "Strake" entry is added to a
                // fresh SelectedSegmentList.
                m_localScantlingEventArgs.SelectedSegmentList.Add("Strake", _strakeIdList);
                m_localScantlingEventArgs.IsGraphicsSelectionCompleted = true;
            }
            this.EventManager.GetEvent<LocalScantligCADEvents>().Publish(m_localScantlingEventArgs);
        }

        /// <summary>
        /// Works the same way as SelectStrakeForAssessment but for stiffeners. The ids come from
        /// StiffenerId itself instead of a name, and they are published under the "Stiffener" key.
        /// </summary>
        private void SelectStiffenerForAssessment(List<Entity> entityForHighlight)
        {
            List<int> _stiffenerIdList = new List<int>();
            m_localScantlingEventArgs = new LocalScantlingCADEventArgs();
            List<Entity> _stiffenerDefEntities = new List<Entity>();
            _stiffenerDefEntities = m_stiffenerDefEntities;
            int selStiffenerIndex = m_viewport.Layers.IndexOf("SelectedStiffener");
            int stiffenerLayerIndex = m_viewport.Layers.IndexOf("Stiffener");
            char[] trimchars = new char[] { 'S', 's' };
            m_viewport.Entities.Where(item => (item as LongStiffener) != null).ToList().ForEach(p =>
            {
                p.LayerIndex = stiffenerLayerIndex;
            });
            entityForHighlight.Where(p => p as LongStiffener != null).ToList().ForEach(en =>
            {
                en.LayerIndex = selStiffenerIndex;
                int stiffenerId = 0;
                // StiffenerId is numeric, so ToString, trim and parse just return the same number.
                // For example, 42 becomes "42" and then 42 again.
                string entId = ((LongStiffener)en).StiffenerId.ToString().TrimStart(trimchars);
                Int32.TryParse(entId, out stiffenerId);
                en.Selected = true;
                _stiffenerIdList.Add(stiffenerId);
            });
            SetSelectEntitiesForAssessment(entityForHighlight, _stiffenerDefEntities, true);
            if (_stiffenerIdList != null && _stiffenerIdList.Count >= 0)
            {
                m_localScantlingEventArgs.SelectedSegmentList.Add("Stiffener", _stiffenerIdList);
                m_localScantlingEventArgs.IsGraphicsSelectionCompleted = true;
            }
            this.EventManager.GetEvent<LocalScantligCADEvents>().Publish(m_localScantlingEventArgs);
        }

        /// <summary>
        /// Layers are updated first in both cases. Only when bSelect is true is the pick list
        /// replaced and the entities made selectable, so a call with false clears highlights but
        /// leaves the old pick list in place.
        /// </summary>
        private void SetSelectEntitiesForAssessment(List<Entity> entitites, List<Entity> defEntities, bool bSelect = true)
        {
            UpdateLayersForAssessment(entitites, defEntities, bSelect);
            if (bSelect)
            {
                m_pickList.Clear();
                m_pickList.AddRange(entitites);
                entitites.ForEach(p => { p.Selectable = bSelect; });

            }
        }

        public void UpdateLayersForAssessment(List<Entity> entityForHighlight, List<Entity> defEntityForHighlight, bool bSelect = true)
        {
            // idList collects the ids of the default entities. An id match against it decides
            // whether a highlighted entity goes on the default layer or the selected layer.
            List<int> idList = new List<int>();
            List<Entity> strakeStiffeners = new List<Entity>();
            if (defEntityForHighlight != null && defEntityForHighlight.Count > 0)
            {
                defEntityForHighlight.Where(p => p is LongStrake || p is LongStiffener).ToList().ForEach(entity =>
                {
                    if (entity is LongStrake)
                        idList.Add(((LongStrake)entity).StrakeId);
                    else if (entity is LongStiffener)
                        idList.Add(((LongStiffener)entity).StiffenerId);
                });
            }
            foreach (Entity item in entityForHighlight)
            {
                if (item is LongStrake)
                {
                    int id = ((LongStrake)item).StrakeId;
                    // A highlighted strake that is also a default is placed on the default layer.
                    // Its Selected flag is left unchanged, and it is recorded so the default loop
                    // below won't place it again.
                    if (idList.Contains(id))
                    {
                        UpdateEntityLayerForAssessment(bSelect, item, true);
                        strakeStiffeners.Add(item);
                    }
                    else
                    {
                        // Any other strake gets Selected set to bSelect and goes on the selected
                        // layer, or on the plain layer when bSelect is false.
                        item.Selected = bSelect;
                        UpdateEntityLayerForAssessment(bSelect, item, false);
                    }
                }
                else if (item is LongStiffener)
                {
                    int id = ((LongStiffener)item).StiffenerId;
                    if (idList.Contains(id))
                    {
                        UpdateEntityLayerForAssessment(bSelect, item, true);
                        strakeStiffeners.Add(item);
                    }
                    else
                    {
                        item.Selected = bSelect;
                        UpdateEntityLayerForAssessment(bSelect, item, false);
                    }
                }

            }
            // Places the defaults that the loop above did not handle. Together, the two conditions
            // below update each default entity that is not in strakeStiffeners. Because
            // bDefEntitySelect defaults to false, these entities go on the selected layer when
            // bSelect is true, not on the default layer.
            if (defEntityForHighlight != null && defEntityForHighlight.Count > 0)
            {
                foreach (Entity item in defEntityForHighlight)
                {
                    if (item is LongStrake || item is LongStiffener)
                    {
                        if (strakeStiffeners != null && strakeStiffeners.Count > 0 && !strakeStiffeners.Contains(item))
                            UpdateEntityLayerForAssessment(bSelect, item);
                        if (strakeStiffeners == null || strakeStiffeners.Count == 0)
                            UpdateEntityLayerForAssessment(bSelect, item);
                    }
                }
            }
        }

        void UpdateEntityLayerForAssessment(bool bSelect, Entity item, bool bDefEntitySelect = false)
        {
            // Entities that are neither strakes nor stiffeners keep layerIndex 0 and are moved to
            // layer 0.
            if (item == null) return;
            int layerIndex = 0;
            if (item is LongStrake)
            {
                layerIndex = UpdateStrakeLayersForAssessment(bSelect, item, bDefEntitySelect);
            }
            else if (item is LongStiffener)
            {
                layerIndex = UpdateStiffenerLayersForAssessment(bSelect, item, bDefEntitySelect);
            }
            item.LayerIndex = layerIndex;
        }

        int UpdateStrakeLayersForAssessment(bool bSelect, Entity item, bool bDefEntitySelect)
        {
            int layerIndex = 0;
            int selStrakeIndex = m_viewport.Layers.IndexOf("HighlightedStrake");
            int selDefStrakeIndex = m_viewport.Layers.IndexOf("HighlightedDefStrake");
            int strakeIndex = m_viewport.Layers.IndexOf("Strake");
            if (item == null || selStrakeIndex < 0 || strakeIndex < 0 || selDefStrakeIndex < 0)
                return layerIndex;

            if (item is LongStrake)
            {
                // The default flag takes priority over bSelect. With bDefEntitySelect true, the
                // strake goes to HighlightedDefStrake even when bSelect is false. If any of the
                // three layers is missing, the method returns 0 instead.
                layerIndex = bDefEntitySelect ? selDefStrakeIndex : bSelect ? selStrakeIndex : strakeIndex;
            }
            else
            {
                return layerIndex;
            }
            return layerIndex;
        }

        int UpdateStiffenerLayersForAssessment(bool bSelect, Entity item, bool bDefEntitySelect)
        {
            int layerIndex = 0;
            int selIndex = m_viewport.Layers.IndexOf("SelectedStiffener");
            int selDefIndex = m_viewport.Layers.IndexOf("HighlightedStiffener");
            int stiffIndex = m_viewport.Layers.IndexOf("Stiffener");
            if (item == null || selIndex < 0 || stiffIndex < 0 || selDefIndex < 0)
                return layerIndex;

            if (item is LongStiffener)
            {
                // Follows the same priority as for strakes: default layer first, then selected
                // layer, then the plain "Stiffener" layer. It returns 0 when any of the three
                // layer names is not found.
                layerIndex = bDefEntitySelect ? selDefIndex : bSelect ? selIndex : stiffIndex;
            }
            else
            {
                return layerIndex;
            }
            return layerIndex;
        }

        /// <summary>
        /// Called When Shear Flows are Selected in Assessment CAD.
        /// </summary>
        private void SelectShearFlowForAssessment(bool _IsNotSelected, int _ent_index, bool _ctrlplusclick)
        {
            // A new args object is built on each call and also kept in the field. The click state
            // and entity index are passed on unchanged to hull girder event subscribers.
            m_TornenoHullGirdercadEventArgs = new CsrsHullGirderCadEventsArgs();
            m_TornenoHullGirdercadEventArgs._IsNotSelected = _IsNotSelected;
            m_TornenoHullGirdercadEventArgs.EppId_index = _ent_index;
            m_TornenoHullGirdercadEventArgs.Ctrlplusclick = _ctrlplusclick;
            this.EventManager.GetEvent<CsrsHullGirderCadEvents>().Publish(m_TornenoHullGirdercadEventArgs);

        }
        
        #endregion


    }
}
