/*
 * Hosts the drawing views of a two-dimensional sketcher and connects their toolbar, mouse,
 * keyboard, layers and rulers to the rest of the sketcher. A tool starts when a toolbar toggle or
 * one of the two select buttons is pressed: its operation name is raised through
 * EventSketcherOperationButtonPressed, and every other tool indicator is cleared so that only one
 * stays active. The cancel and complete paths clear those indicators again, and they return the
 * view to pick selection. Mouse input and the Delete key go to m_pickAnalyser, and Escape cancels
 * the current operation. The ruler members keep a horizontal and a vertical ruler per loaded view
 * in step through the shared m_location. The ITxSketcher members refresh, clear and zoom the main
 * view and the optional second view, and they skip refreshing while m_bSuspended is set.
 */
using Csrs.Common;
using Csrs.Modeler.Constants;
using Csrs.Modeler.Event;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Ruler;
using Csrs.Modeler.Structures;
using Csrs.Modeler.Transverse;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Security.Cryptography;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Effects;

namespace Csrs.Modeler.Sketcher.Transverse
{
    /// <summary>
    /// This class is responsible for displaying the transverse sketcher   
    /// </summary>
    public partial class TxTwoDimModelerViewPort : UserControl, ITxSketcher, IRulerHost
    {
        #region Toolbar specific implementation for transverse/shell modeler window
        /// <summary>
        /// Builds the toolbar toggle buttons from embedded bitmap resources; the second string of
        /// the last two matches the operation names "ManualSelect" and "RadialSelect" that the
        /// separate select-button handlers also raise.
        /// </summary>
        private void InitializeToolBarItem()
        {
            Bitmap offsetbimg = Properties.Resources.offsetlicon;
            Bitmap arc = Properties.Resources.Arc;
            Bitmap fillet = Properties.Resources.Fillet;
            Bitmap line = Properties.Resources.line;
            Bitmap seamImage = Properties.Resources.seamLine;
            Bitmap stiffenerImage = Properties.Resources.stiffenerLine;
            Bitmap trippingBracketImage = Properties.Resources.trippingBracket;
            Bitmap radialSelect = Properties.Resources.radial_select;
            Bitmap manualSelect = Properties.Resources.manual_select;

            m_Offset = new ToolBarButton(offsetbimg, "OffsetLine", "Offset", System.Windows.Forms.ToolBarButtonStyle.ToggleButton, true);
            m_Line = new ToolBarButton(line, "Line", "Line", System.Windows.Forms.ToolBarButtonStyle.ToggleButton, true);
            m_Fillet = new ToolBarButton(fillet, "Fillet", "Fillet", System.Windows.Forms.ToolBarButtonStyle.ToggleButton, true);
            m_Arc = new ToolBarButton(arc, "Arc", "Arc", System.Windows.Forms.ToolBarButtonStyle.ToggleButton, true);
            m_Seam = new ToolBarButton(seamImage, "SeamLine", "Seam", System.Windows.Forms.ToolBarButtonStyle.ToggleButton, true);
            m_Stiffener = new ToolBarButton(stiffenerImage, "StiffenerLine", "Stiffener", System.Windows.Forms.ToolBarButtonStyle.ToggleButton, true);
            m_TrippingBracket = new ToolBarButton(trippingBracketImage, "TrippingBracket", "Tripping Bracket", System.Windows.Forms.ToolBarButtonStyle.ToggleButton, true);
            m_ManualSelect = new ToolBarButton(manualSelect, "ManualSelect", "Manual", System.Windows.Forms.ToolBarButtonStyle.ToggleButton, true);
            m_RadialSelect = new ToolBarButton(radialSelect, "RadialSelect", "Radial", System.Windows.Forms.ToolBarButtonStyle.ToggleButton, true);
        }
        private void ToolBar_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // The button name is raised before the push state is checked, so listeners receive it
            // both when a toggle is pressed and when it is released.
            EventSketcherOperationButtonPressed(e.Button.Name);

            // A toggle that is now pushed becomes the only pushed tool and switches the view to
            // the tool cursor; clicking an already pushed toggle un-pushes it, which lands in the
            // else branch and cancels the operation.
            if (e.Button.Pushed)
            {
                TogglePushStates(m_modeler2dView, e.Button);
                m_modeler2dView.Cursor = m_cursor;
                // MouseMove reads m_bCurs to restore m_cursor when the pointer leaves the toolbar
                // area.
                m_bCurs = true;
            }
            else
            {
                OnOperationCancelled(EViewports.LeftView);
            }
        }

        /// <summary>
        /// function to toggle push states
        /// </summary>
        /// <param name="viewPort"></param>
        /// <param name="selectedButton"></param>
        private void TogglePushStates(ViewportLayout viewPort, ToolBarButton selectedButton = null)
        {
            // Without a view there are no toolbar buttons to reset, and the select buttons also
            // stay as they are.
            if (viewPort == null)
                return;

            var viewPortToolBarButtons = viewPort.ToolBar.Buttons;

            if (viewPortToolBarButtons != null && viewPortToolBarButtons.Count() > 0)
            {
                foreach (var btn in viewPortToolBarButtons)
                {
                    // Reference comparison keeps at most one button pushed; with the default null
                    // argument, no button is equal, so every toolbar button is released.
                    btn.Pushed = btn == selectedButton;
                }
            }

            // The two separate select buttons show their active state by a LimeGreen background
            // rather than Pushed, so they are set back to Silver here to keep them mutually
            // exclusive with the toolbar tools.
            if (manualselectbtn != null && manualselectbtn.BackColor == System.Drawing.Color.LimeGreen)
            {
                manualselectbtn.BackColor = System.Drawing.Color.Silver;
            }

            if (radialselectbtn != null && radialselectbtn.BackColor == System.Drawing.Color.LimeGreen)
            {
                radialselectbtn.BackColor = System.Drawing.Color.Silver;
            }
        }

        /// <summary>
        /// Callback for when an operation has been cancelled
        /// </summary>
        /// <param name="args"></param>
        private void CurrentOperationCancelled(Event.CancelEventArgs args)
        {
            // A cancel event from elsewhere takes the same path as Escape or un-pushing a toggle,
            // always for the left view.
            OnOperationCancelled(EViewports.LeftView);
        }

        /// <summary>
        /// Only the left view has its action mode, pick selection and button states reset;
        /// ResetLayout and clearing m_bCurs happen for any view type.
        /// </summary>
        private void ResetCursor(EViewports viewType = EViewports.LeftView)
        {
            if (viewType == EViewports.LeftView)
            {
                m_modeler2dView.ActionMode = devDept.Eyeshot.actionType.SelectByPick;
                m_pickAnalyser.RemoveSelection();
                TogglePushStates(m_modeler2dView);
            }

            ResetLayout();
            m_bCurs = false;
        }

        /// <summary>
        /// Callback for when an operation has been completed
        /// </summary>
        /// <param name="args"></param>
        private void CurrentOperationCompleted(Event.CompletedEventArgs args)
        {
            TogglePushStates(m_modeler2dView);
            m_bCurs = false;
            m_modeler2dView.Cursor = System.Windows.Forms.Cursors.Default;
            m_modeler2dView.ActionMode = devDept.Eyeshot.actionType.SelectByPick;
        }


        #region Keyboard events Override



        private void m_modeler2dView_KeyUp(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // The WinForms key code is converted through its virtual-key value into a WPF Key so
            // it can be compared with the Key enum; Escape is handled on release.
            var key = (System.Windows.Input.Key)System.Windows.Input.KeyInterop.KeyFromVirtualKey((int)e.KeyCode);

            if (key == Key.Escape)
            {
                OnOperationCancelled(EViewports.LeftView);
            }
        }

        private void m_modeler2dView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            var key = (System.Windows.Input.Key)System.Windows.Input.KeyInterop.KeyFromVirtualKey((int)e.KeyCode);

            // Only Delete is forwarded, and it is passed with the original WinForms arguments
            // rather than the converted key.
            if (key == Key.Delete)
            {
                m_pickAnalyser.m_m_modeler2dView_KeyDown(sender, e);
            }
        }

        #endregion Keyboard events Override

        #region Mouse events Override

        private void m_modeler2dView_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Every mouse handler passes the result of ParseMouseEvent to the matching pick
            // analyser method, so selection and drawing logic depend on that converted event.
            m_pickAnalyser.m_m_modeler2dView_MouseClick(ParseMouseEvent(e));
        }

        private void m_modeler2dView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_pickAnalyser.m_m_modeler2dView_MouseDown(ParseMouseEvent(e));
        }

        private void m_modeler2dView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_pickAnalyser.m_m_modeler2dView_MouseMove(ParseMouseEvent(e));

            // The cursor is only managed while the toolbar is shown: an arrow over the toolbar,
            // the tool cursor elsewhere when a tool is active, and otherwise the current system
            // cursor.
            if (m_modeler2dView.ToolBar.Visible)
            {
                if (m_modeler2dView.ToolBar.Contains(e.Location))
                {
                    m_modeler2dView.Cursor = System.Windows.Forms.Cursors.Arrow;
                }
                else
                {
                    if (m_bCurs)
                    {
                        m_modeler2dView.Cursor = m_cursor;
                    }
                    else
                    {
                        m_modeler2dView.Cursor = System.Windows.Forms.Cursor.Current;
                    }
                }
            }
        }

        private void m_modeler2dView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_pickAnalyser.m_m_modeler2dView_MouseUp(ParseMouseEvent(e));
        }
        #endregion Mouse events Override

        #endregion Toolbar specific implementation for transverse/shell modeler window

        /// <summary>
        /// Creates every drawing layer and adds it to m_layers in this order; unless set otherwise,
        /// a layer draws black at weight 1, and the red layers mark selected items.
        /// </summary>
        private void InitLayers()
        {
            m_segmentLayer = new Layer("Segment") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_segmentLayer);

            m_longSectionLayer = new Layer("LongitudinalSection") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_longSectionLayer);

            m_longStrakesLayer = new Layer("LongitudinalStrakes") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_longStrakesLayer);

            m_longStiffenerLayer = new Layer("LongitudinalStiffener") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_longStiffenerLayer);

            m_selectedEdgeLayer = new Layer("SelectedEdge") { LineWeight = 1f, Color = System.Drawing.Color.Red };
            m_layers.Add(m_selectedEdgeLayer);

            m_geometryLayer = new Layer("Geometry") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_geometryLayer);

            // The boundary layer is the only one drawn at weight 2 and in blue, so it stands out
            // from the black geometry.
            m_boundaryLayer = new Layer("Boundary") { LineWeight = 2f, Color = System.Drawing.Color.Blue };
            m_layers.Add(m_boundaryLayer);

            m_selectBoundaryLayer = new Layer("SelectedBoundary") { LineWeight = 1f, Color = System.Drawing.Color.Red };
            m_layers.Add(m_selectBoundaryLayer);

            m_openingLayer = new Layer("Opening") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_openingLayer);

            m_defineOpeningLayer = new Layer("DefineOpening") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_defineOpeningLayer);

            // The face plate layer sets no LineWeight, so it keeps the Layer default; the pattern
            // { 100, -100 } draws 100 units on and then 100 units off, which gives a dashed line.
            m_facePlateLayer = new Layer("FacePlate") { Color = System.Drawing.Color.Red, LineTypePattern = new float[] { 100f, -100f } };
            m_layers.Add(m_facePlateLayer);

            m_definedFacePlateLayer = new Layer("DefinedFacePlate") { LineWeight = 1f, Color = System.Drawing.Color.Red };
            m_layers.Add(m_definedFacePlateLayer);

            m_bracketLayer = new Layer("Bracket") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_bracketLayer);

            m_transWebLayer = new Layer("TransWeb") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_transWebLayer);

            m_trippingBracketLayer = new Layer("TrippingBracket") { Color = System.Drawing.Color.Black, LineTypePattern = new float[] { 100f, -100f } };
            m_layers.Add(m_trippingBracketLayer);

            m_deckGeometryLayer = new Layer("DeckGeometry") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_deckGeometryLayer);

            m_deckGirderLayer = new Layer("DeckGirder") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_deckGirderLayer);

            m_spaceBoundaryLayer = new Layer("SpaceBoundary") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_spaceBoundaryLayer);

            m_knuckleRegionLayer = new Layer("KnuckleRegion") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_knuckleRegionLayer);

            m_horizontalStringerLayer = new Layer("HorizontalStringer") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_horizontalStringerLayer);

            m_seamLayer = new Layer("Seam") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_seamLayer);

            m_hoverSeamLayer = new Layer("HoverSeam") { LineWeight = 1f, LineTypePattern = new float[] { 100f, -100f }, Color = System.Drawing.Color.Black };
            m_layers.Add(m_hoverSeamLayer);

            m_selectSeamLayer = new Layer("SelectedSeam") { LineWeight = 1f, Color = System.Drawing.Color.Red };
            m_layers.Add(m_selectSeamLayer);

            // Strakes draw in light gray, so the black DisplayStrake layer can show chosen strakes
            // on top.
            m_strakeLayer = new Layer("Strake") { LineWeight = 1f, Color = System.Drawing.Color.LightGray };
            m_layers.Add(m_strakeLayer);

            m_displayStrakeLayer = new Layer("DisplayStrake") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_displayStrakeLayer);

            m_selectStrakeLayer = new Layer("Selectedstrake") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_selectStrakeLayer);

            m_stiffenerLayer = new Layer("Stiffener") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_stiffenerLayer);

            m_selectStiffenerLayer = new Layer("SelectedStiffener") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_selectStiffenerLayer);

            m_selectStiffenerLocationLayer = new Layer("StiffenerLocationLayer") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_selectStiffenerLocationLayer);

            m_selectStiffenerPropertiesLayer = new Layer("StiffenerPropertiesLayer") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_selectStiffenerPropertiesLayer);

            m_eppLayer = new Layer("EPP") { LineWeight = 1f, Color = System.Drawing.Color.Black };
            m_layers.Add(m_eppLayer);

            m_selectedEppLayer = new Layer("EPP") { LineWeight = 1f, Color = System.Drawing.Color.Red };
            m_layers.Add(m_selectedEppLayer);
        }

        private void radialselectbtn_Click(object sender, EventArgs e)
        {
            // The LimeGreen background marks this tool as active, so a second click works as a
            // toggle off and cancels the operation.
            if (radialselectbtn.BackColor == System.Drawing.Color.LimeGreen)
            {
                OnOperationCancelled(EViewports.LeftView);
                return;
            }

            // TogglePushStates sets both select buttons back to Silver, so the LimeGreen must be
            // applied after it or the button would never show as active.
            TogglePushStates(m_modeler2dView);
            radialselectbtn.BackColor = System.Drawing.Color.LimeGreen;
            EventSketcherOperationButtonPressed("RadialSelect");
        }

        private void manualselectbtn_Click(object sender, EventArgs e)
        {
            if (manualselectbtn.BackColor == System.Drawing.Color.LimeGreen)
            {
                OnOperationCancelled(EViewports.LeftView);
                return;
            }

            TogglePushStates(m_modeler2dView);
            manualselectbtn.BackColor = System.Drawing.Color.LimeGreen;
            EventSketcherOperationButtonPressed("ManualSelect");
        }

        #region IRulerHost

        /// <summary>
        /// Method to adjust the ruler max and min values for both the horizontal and vertical ruler to reflect the cursor location
        /// </summary>
        /// <param name="horizontal"></param>
        /// <param name="vertical"></param>
        /// <param name="origin"></param>
        void IRulerHost.UpdateRulers(CsrsRange horizontal, CsrsRange vertical, ref devDept.Geometry.Point2D origin)
        {
            // Rulers of a view that is not loaded are skipped; the same ranges and origin are
            // passed to both views, and origin is passed by reference so the rulers may adjust it.
            if (m_modeler2dView.IsLoaded)
            {
                hruler.SetMinAndMaxValues(horizontal, ref origin);
                vruler.SetMinAndMaxValues(vertical, ref origin);

                TornenoRuler tmp = hruler;

                // Both rulers take the smaller of their two zoom factors so that the axes share
                // one scale; for example, zooms of 1.5 and 0.8 both become 0.8.
                tmp.Zoom = vruler.Zoom = Math.Min(hruler.Zoom, vruler.Zoom);

            }

            if (m_modeler2dSecondView != null && m_modeler2dSecondView.IsLoaded)
            {
                secondhruler.SetMinAndMaxValues(horizontal, ref origin);
                secondvruler.SetMinAndMaxValues(vertical, ref origin);

                TornenoRuler tmp = secondhruler;

                tmp.Zoom = secondvruler.Zoom = Math.Min(secondhruler.Zoom, secondvruler.Zoom);
            }

            // Redraws the rulers with the stored cursor location after their ranges change.
            UpdateVisuals();
        }

        /// <summary>
        /// Setting the location redraws the rulers at once, so cursor markers follow the mouse.
        /// </summary>
        System.Windows.Point IRulerHost.CurrentLocation { get => m_location; set { m_location = value; UpdateVisuals(); } }

        /// <summary>
        /// Update visual cues for the horizontal and vertical rulers
        /// </summary>
        private void UpdateVisuals()
        {
            if (m_modeler2dView.IsLoaded)
            {
                hruler.CurrentLocation = m_location;
                vruler.CurrentLocation = m_location;

                // InvalidateVisual makes WPF re-render the rulers with the new CurrentLocation.
                hruler.InvalidateVisual();
                vruler.InvalidateVisual();
            }

            if (m_modeler2dSecondView != null && m_modeler2dSecondView.IsLoaded)
            {
                secondvruler.CurrentLocation = m_location;
                secondhruler.CurrentLocation = m_location;

                secondhruler.InvalidateVisual();
                secondvruler.InvalidateVisual();
            }
        }

        /// <summary>
        /// Set ruler sizes on window layout creation to the new size
        /// </summary>
        private void UpdateRulerSize()
        {
            if (m_modeler2dView != null)
            {
                // The horizontal ruler takes the view's width and the vertical ruler its height,
                // and each keeps its own other dimension; the int casts truncate, for example
                // 812.6 to 812.
                System.Windows.Size size = m_modeler2dView.RenderSize;                

                hruler.RenderSize = new System.Windows.Size((int)size.Width, (int)hruler.RenderSize.Height);
                vruler.RenderSize = new System.Windows.Size((int)vruler.RenderSize.Width, (int)size.Height);
                // ViewSize is set from the view's Size height rather than RenderSize.
                vruler.ViewSize = m_modeler2dView.Size.Height;
            }

            if (m_modeler2dSecondView != null)
            {
                System.Windows.Size size = m_modeler2dSecondView.RenderSize;                

                secondhruler.RenderSize = new System.Windows.Size((int)size.Width, (int)secondhruler.RenderSize.Height);
                secondvruler.RenderSize = new System.Windows.Size((int)secondvruler.RenderSize.Width, (int)size.Height);
                secondvruler.ViewSize = m_modeler2dSecondView.Size.Height;
            }
        }



        #endregion IRulerHost

        #region Private properties

        /// <summary>
        /// These accessors return null when their view does not exist, so callers check the view
        /// first, as UpdateSketcher does before it touches Entities.
        /// </summary>
        private devDept.Eyeshot.EntityList Entities
        {
            get
            {
                if (m_modeler2dView != null)
                    return m_modeler2dView.Entities as devDept.Eyeshot.EntityList;
                else
                    return null;
            }
        }

        private devDept.Eyeshot.EntityList TopViewEntities
        {
            get
            {
                if (m_modeler2dSecondView != null)
                    return m_modeler2dSecondView.Entities as devDept.Eyeshot.EntityList;
                else
                    return null;
            }
        }

        private devDept.Eyeshot.LayerList Layers
        {
            get
            {
                if (m_modeler2dView != null)
                    return m_modeler2dView.Layers as devDept.Eyeshot.LayerList;
                else
                    return null;
            }
        }

        private devDept.Eyeshot.LayerList TopViewLayers
        {
            get
            {
                if (m_modeler2dSecondView != null)
                    return m_modeler2dSecondView.Layers as devDept.Eyeshot.LayerList;
                else
                    return null;
            }
        }

        #endregion Private properties

        #region ITxSketcher

        /// <summary>
        /// Returns this as the interface, so the class can call its own explicitly implemented
        /// ITxSketcher members.
        /// </summary>
        private ITxSketcher Sketcher { get { return this; } }
        bool ITxSketcher.InitSketcher(EViewports viewport) { return true; }

        /// <summary>
        /// UpdateSketcher reads m_bSuspended; resuming clears the flag and then calls
        /// Sketching(true), so drawing resumes at once.
        /// </summary>
        void ITxSketcher.SuspendLayout() { m_bSuspended = true; }
        void ITxSketcher.ResumeLayout() { m_bSuspended = false; Sketcher.Sketching(true); }

        void ITxSketcher.UpdateSketcher(bool bRegen)
        {

            if ((m_modeler2dView != null) && (!m_bSuspended))
            {
                // The regeneration and bounding-box update run only when requested and when there
                // are entities; the view refresh still runs whenever the sketcher is not
                // suspended.
                if ((bRegen == true) && (Entities.Count > 0))
                {
                    Entities.Regen();
                    Entities.UpdateBoundingBox();
                }
                m_modeler2dView.Refresh();
            }

            if ((m_modeler2dSecondView != null) && (!m_bSuspended))
            {
                if ((bRegen == true) && (TopViewEntities.Count > 0))
                {
                    TopViewEntities.Regen();
                    TopViewEntities.UpdateBoundingBox();
                }
                m_modeler2dSecondView.Refresh();
            }
        }

        void ITxSketcher.ClearEntities(EViewports viewportType)
        {
            // Only the view matching viewportType is cleared; the pick analyser is reset for that
            // viewport type even when the view is missing.
            if (m_modeler2dView != null && viewportType == EViewports.LeftView)
            {
                m_modeler2dView.Entities.Clear();
            }
            if (m_modeler2dSecondView != null && viewportType == EViewports.TopView)
            {
                m_modeler2dSecondView.Entities.Clear();
            }

            Sketcher.ResetPickAnalyzer(viewportType);
        }

        void ITxSketcher.SetMode(string args, EViewports viewport)
        {
            // Common handling
            SetCommon(args, viewport);
            SetDeck(args, viewport);
            SetMidBody(args, viewport);
            Sketcher.Sketching(true);

            this.UpdateLayout();

            m_currentTabMode = args;

            if (m_pickAnalyser != null)
            {
                m_pickAnalyser.SetMode(args);
            }
            if (m_topViewPickAnalyser != null)
            {
                m_topViewPickAnalyser.SetMode(args);
            }
        }

        bool ITxSketcher.SetCommand(string commandArgs)
        {
            // Only the main view's pick analyser receives commands, and the result is false
            // whatever the analyser does.
            m_pickAnalyser.HandleCommand(commandArgs);
            return false;
        }

        void ITxSketcher.ZoomFit()
        {
            // Each existing view is zoomed to fit its entities and then refreshed so the new view
            // shows at once.
            if (m_modeler2dView != null)
            {
                m_modeler2dView.ZoomFit();
                m_modeler2dView.Refresh();
            }
            if (m_modeler2dSecondView != null)
            {
                m_modeler2dSecondView.ZoomFit();
                m_modeler2dSecondView.Refresh();
            }
        }

        #endregion ITxSketcher
    }
}
