/*
 * Builds the sketcher control's layout: a main viewport with rulers and two hosted selection
 * buttons, and a second viewport that stays collapsed and zero-width until it is shown.
 * InitializeSecondViewport creates the second viewport only once, then wires its selection,
 * toolbar, mouse and key events. Most of those events are forwarded to a TxPickManager bound to
 * that viewport. The cursor tables and layer lists are shared between the toolbar handlers and the
 * picking commands. The file also holds two geometry helpers: one filters segments until their
 * count settles, and one tests a point against a wire.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using devDept.Eyeshot;
using devDept.Geometry;
using Csrs.Common.EventAggregator;
using Csrs.Modeler.Event;
using Csrs.Modeler.Enum;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Ruler;
using Csrs.Modeler.Views;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using Color = System.Drawing.Color;
using Cursors = System.Windows.Forms.Cursors;
using Keys = System.Windows.Forms.Keys;

namespace Csrs.Modeler.Sketcher.Transverse
{
    /// <summary>
    /// Interaction logic for TxTwoDimModelerViewPort
    /// </summary>
    public partial class TxTwoDimModelerViewPort : UserControl, ITxSketcher, IRulerHost
    {
        #region Private Fields

        /// <summary>
        /// Resolved when the field is initialised, so the service locator must already hold an
        /// IEventAggregator before this control is constructed.
        /// </summary>
        IEventAggregator m_eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();


        /// <summary>
        /// Maps a mode string to EMode; only these five keys resolve, so any other mode name has no
        /// entry here.
        /// </summary>
        Dictionary<string, EMode> m_modeDecisionTable = new Dictionary<string, EMode>()
                                                            {
                                                                { "Zoom" , EMode.Zoom },
                                                                { "ZoomByArea" , EMode.ZoomWindow},
                                                                { "Draw" , EMode.Draw },
                                                                { "Select" , EMode.Select },
                                                                { "Pan" , EMode.Pan }
                                                            };

        /// <summary>
        /// Maps a tab name to the set of toolbar buttons it offers, combined as flags; for example
        /// "OpeningTab" yields Offset, Line, Arc and Fillet, while "BoundaryTab" yields only the
        /// two select buttons.
        /// </summary>
        Dictionary<string, EToolBars> m_modeToolbars = new Dictionary<string, EToolBars>()
                                                                                    {
                                                                                        { "BoundaryTab" , EToolBars.ManualSelectButton | EToolBars.RadialSelectButton},
                                                                                        { "OpeningTab" , EToolBars.OffsetButton | EToolBars.LineButton | EToolBars.ArcButton | EToolBars.FilletButton },
                                                                                        { "SeamTab" , EToolBars.SeamButton },
                                                                                        { "LocationTab" , EToolBars.StiffenerButton },
                                                                                        { "SpaceBoundaryTab" , EToolBars.OffsetButton | EToolBars.LineButton },
                                                                                        { "TransWebTab" , EToolBars.OffsetButton | EToolBars.LineButton },
                                                                                        { "TrippingBracketTab" , EToolBars.TrippingBracketButton}
                                                                                    };

        ToolBarButton m_Offset;
        ToolBarButton m_Line;
        ToolBarButton m_Fillet;
        ToolBarButton m_Arc;
        ToolBarButton m_Seam;
        ToolBarButton m_Stiffener;
        ToolBarButton m_TrippingBracket;
        ToolBarButton m_ManualSelect;
        ToolBarButton m_RadialSelect;
        /// <summary>
        /// Maps a pick command name to a factory that returns the cursor for that command; the
        /// string.Empty entry lets the default command name in SetTopViewPickCommand resolve to the
        /// default cursor.
        /// </summary>
        Dictionary<string, CursorCreator> m_cursorsDecisionTable = new Dictionary<string, CursorCreator>()
                                                                                                            {
                                                                                                                { "ManualSelect" , () => { return Cursors.Hand; } },
                                                                                                                { "RadialSelect" , () => { return Cursors.Hand; } },

                                                                                                                { "Arc" , () => { return Cursors.Arrow; } },
                                                                                                                { "Fillet" , () => { return Cursors.Default; } },
                                                                                                                { "Line" , () => { return Cursors.Default; } },
                                                                                                                { "OffsetLine" , () => { return Cursors.Cross; } },
                                                                                                                { "TrippingBracket" , () => { return Cursors.Default; } },
                                                                                                                { "SeamLine" , () => { return Cursors.Default; } },
                                                                                                                { "StiffenerLine" , () => { return Cursors.Default; } },
                                                                                                                { string.Empty , () => { return Cursors.Default; } },
                                                                                                            };

        /// <summary>
        /// Cursor chosen by the last command looked up in m_cursorsDecisionTable; it is reapplied
        /// while a toolbar command is active.
        /// </summary>
        System.Windows.Forms.Cursor m_cursor;
        /// <summary>
        /// True while a pushed toolbar button's command is running, so MouseMove restores m_cursor
        /// instead of the current system cursor; cleared when a top-view operation completes.
        /// </summary>
        bool m_bCurs = false;
        /// <summary>
        /// Pick manager for the second (top) viewport, created at the end of
        /// InitializeSecondViewport; the second viewport's mouse, key and selection handlers all
        /// call it.
        /// </summary>
        TxPickManager m_topViewPickAnalyser;
        TxPickManager m_pickAnalyser;

        Layer m_segmentLayer;
        Layer m_longSectionLayer;
        Layer m_longStrakesLayer;
        Layer m_longStiffenerLayer;

        Layer m_selectedEdgeLayer;

        public Layer m_geometryLayer;
        Layer m_boundaryLayer;
        Layer m_selectBoundaryLayer;
        Layer m_openingLayer;
        Layer m_defineOpeningLayer;
        Layer m_facePlateLayer;
        Layer m_definedFacePlateLayer;

        Layer m_transWebLayer;
        Layer m_trippingBracketLayer;

        Layer m_bracketLayer;

        Layer m_deckGeometryLayer;
        Layer m_deckGirderLayer;
        Layer m_spaceBoundaryLayer;
        Layer m_knuckleRegionLayer;
        Layer m_horizontalStringerLayer;

        Layer m_seamLayer;
        Layer m_hoverSeamLayer;
        Layer m_selectSeamLayer;
        Layer m_strakeLayer;
        Layer m_displayStrakeLayer;
        Layer m_selectStrakeLayer;

        Layer m_stiffenerLayer;
        Layer m_selectStiffenerLayer;
        Layer m_selectStiffenerLocationLayer;
        Layer m_selectStiffenerPropertiesLayer;

        Layer m_eppLayer;
        Layer m_selectedEppLayer;

        private System.Windows.Point m_location;


        /// <summary>
        /// Layers for the second viewport are collected in m_topViewLayers by InitTopViewLayers and
        /// added to that viewport in one AddRange call.
        /// </summary>
        List<Layer> m_layers = new List<Layer>();
        List<Layer> m_topViewLayers = new List<Layer>();
        TxModeler2DView m_modeler2dView;
        string m_currentMode = string.Empty;
        string m_currentTabMode;
        TxModeler2DView m_modeler2dSecondView;
        bool m_bSuspended;
        #endregion

        #region Layout

        internal System.Windows.Controls.Grid ViewportGrid;
        internal ColumnDefinition ViewportGridcolumn1;
        internal ColumnDefinition ViewportGridcolumn2;
        internal TornenoRuler hruler;
        internal TornenoRuler vruler;
        internal System.Windows.Controls.Grid grd;
        internal WindowsFormsHost winFormHost;
        internal WindowsFormsHost winFormHost1;
        internal System.Windows.Forms.Button manualselectbtn;
        internal WindowsFormsHost winFormHost2;
        internal System.Windows.Forms.Button radialselectbtn;
        internal DockPanel SecondViewPort;
        internal TornenoRuler secondhruler;
        internal TornenoRuler secondvruler;
        internal System.Windows.Controls.Grid secondgrd;
        internal WindowsFormsHost secondwinFormHost;

        /// <summary>
        /// Column 1 starts at one star and column 2 at zero star, so the main viewport takes the
        /// full width until InitializeSecondViewport widens column 2.
        /// </summary>
        private void InitializeComponent()
        {
            ViewportGridcolumn1 = new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) };
            ViewportGridcolumn2 = new ColumnDefinition { Width = new GridLength(0, GridUnitType.Star) };
            ViewportGrid = new System.Windows.Controls.Grid();
            ViewportGrid.ColumnDefinitions.Add(ViewportGridcolumn1);
            ViewportGrid.ColumnDefinitions.Add(ViewportGridcolumn2);

            // main viewport
            hruler = new TornenoRuler();
            vruler = new TornenoRuler();
            winFormHost = new WindowsFormsHost();
            manualselectbtn = new System.Windows.Forms.Button();
            winFormHost1 = new WindowsFormsHost
            {
                Child = manualselectbtn,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top
            };
            radialselectbtn = new System.Windows.Forms.Button();
            winFormHost2 = new WindowsFormsHost
            {
                Child = radialselectbtn,
                HorizontalAlignment = HorizontalAlignment.Left,
                VerticalAlignment = VerticalAlignment.Top
            };
            grd = new System.Windows.Controls.Grid();
            grd.Children.Add(winFormHost);
            grd.Children.Add(winFormHost1);
            grd.Children.Add(winFormHost2);

            DockPanel mainViewPort = new DockPanel();
            DockPanel.SetDock(hruler, Dock.Top);
            DockPanel.SetDock(vruler, Dock.Left);
            mainViewPort.Children.Add(hruler);
            mainViewPort.Children.Add(vruler);
            mainViewPort.Children.Add(grd);
            System.Windows.Controls.Grid.SetColumn(mainViewPort, 0);
            ViewportGrid.Children.Add(mainViewPort);

            // top viewport
            secondhruler = new TornenoRuler();
            secondvruler = new TornenoRuler();
            secondwinFormHost = new WindowsFormsHost();
            secondgrd = new System.Windows.Controls.Grid();
            secondgrd.Children.Add(secondwinFormHost);

            SecondViewPort = new DockPanel { Visibility = Visibility.Collapsed };
            DockPanel.SetDock(secondhruler, Dock.Top);
            DockPanel.SetDock(secondvruler, Dock.Left);
            SecondViewPort.Children.Add(secondhruler);
            SecondViewPort.Children.Add(secondvruler);
            SecondViewPort.Children.Add(secondgrd);
            System.Windows.Controls.Grid.SetColumn(SecondViewPort, 1);
            ViewportGrid.Children.Add(SecondViewPort);

            Content = ViewportGrid;
        }

        #endregion

        #region Constructors

        /// <summary>
        /// Builds the layout fields before creating subscriptions, so the controls already exist
        /// when CreateSubscription runs.
        /// </summary>
        public TxTwoDimModelerViewPort()
        {
            InitializeComponent();
            CreateSubscription();
        }

        /// <summary>
        /// Shows the given buttons on one viewport's toolbar and hides the other viewport's
        /// toolbar, so at most one toolbar is visible. An empty list hides the chosen toolbar. The
        /// ModelerView branch uses m_modeler2dView without a null check, so that view must already
        /// exist.
        /// </summary>
        private void SetToolBars(EViewports viewport, List<ToolBarButton> buttons)
        {
            if (viewport == EViewports.ModelerView)
            {
                // Visibility follows the button count: zero buttons hide the toolbar, one or more
                // show it.
                m_modeler2dView.ToolBar.Visible = (buttons.Count > 0) ? true : false;
                m_modeler2dView.ToolBar.Buttons = buttons.ToArray();
                if (m_modeler2dSecondView != null)
                {
                    m_modeler2dSecondView.ToolBar.Visible = false;
                }
            }
            else if (m_modeler2dSecondView != null && viewport == EViewports.TopView)
            {
                m_modeler2dSecondView.ToolBar.Visible = (buttons.Count > 0) ? true : false;
                m_modeler2dSecondView.ToolBar.Buttons = buttons.ToArray();
                if (m_modeler2dView != null)
                {
                    m_modeler2dView.ToolBar.Visible = false;
                }
            }
        }


        /// <summary>
        /// Creates and wires the second viewport on the first call only, then shows or hides it on
        /// every call. Setting column 2 to one star splits the width evenly with column 1, and zero
        /// star gives it no width. The layout is then updated and nudged by ResizeTopViewPort so
        /// the hosted control picks up its new size.
        /// </summary>
        private void InitializeSecondViewport(bool isVisible)
        {
            // The null guard keeps the event subscriptions and handler attachments below from
            // being added again on later calls.
            if (m_modeler2dSecondView == null)
            {
                m_modeler2dSecondView = TxApplicationHelper.CreateVisualizationViewport();


                // Use a ViewportLayout.
                secondwinFormHost.Child = m_modeler2dSecondView;
                // Create 2D-View
                TxApplicationHelper.Set2DView(m_modeler2dSecondView, this);
                // set background color
                m_modeler2dSecondView.Background.TopColor = Color.White;

                m_modeler2dSecondView.SelectionColor = Color.Red;


                m_modeler2dSecondView.SelectionChanged += m_secondmodeler2dView_SelectionChanged;

                // Both subscriptions are made on the UI thread and are registered only when the
                // second viewport is created.
                m_eventAggregator.GetEvent<ViewPortActionEvent>().Subscribe(SetViewportParameters, ThreadOption.UIThread);

                m_eventAggregator.GetEvent<MouseActionEvent>().Subscribe(MouseActionEventHandler, ThreadOption.UIThread);

                // toolbar
                m_modeler2dSecondView.ToolBar.Visible = false;
                m_modeler2dSecondView.ToolBar.ButtonClick += ToolBarSecond_ButtonClick;
                m_modeler2dSecondView.MouseClick += m_secondmodeler2dView_MouseClick;
                m_modeler2dSecondView.MouseDown += m_secondmodeler2dView_MouseDown;
                m_modeler2dSecondView.MouseMove += m_secondmodeler2dView_MouseMove;
                m_modeler2dSecondView.MouseUp += m_secondmodeler2dView_MouseUp;
                m_modeler2dSecondView.KeyDown += m_modeler2dsecondView_KeyDown;

                // The view is set to Left, then replaced by TopView on the XY plane, and that
                // camera is rotated about the given axis by the given angle before the axonometric
                // setting is applied; this order fixes the starting camera.
                m_modeler2dSecondView.SetView(viewType.Left);
                InitTopViewLayers();
                // Layers are added before any entities can be drawn in this viewport, so entities
                // placed on these layer names find them.
                m_modeler2dSecondView.Layers.AddRange(m_topViewLayers);

                m_modeler2dSecondView.TopView(Plane.XY);
                Vector3D rotationAxis = new Vector3D(0.7, -0.04, 0.7);
                double angle = 175.5;
                m_modeler2dSecondView.Camera.Rotation.FromAxisAngle(rotationAxis, angle);

                TxApplicationHelper.AxonometricView(m_modeler2dSecondView, true);


                // The view is refreshed and fitted before the pick manager is created, and the
                // pick manager's completion and cancel events are attached last.
                m_modeler2dSecondView.Refresh();
                m_modeler2dSecondView.ZoomFit();
                m_topViewPickAnalyser = new TxPickManager(m_modeler2dSecondView);
                m_topViewPickAnalyser.OperationCompleted += new OnOperationCompleted(CurrentOperationCompleted);
                m_topViewPickAnalyser.OperationCancelled += new Event.OnOperationCancelled(CurrentOperationCancelled);
            }

            // Runs on every call, including the first, so the column width and visibility always
            // follow isVisible.
            if (isVisible)
            {
                SecondViewPort.Visibility = Visibility.Visible;
                ViewportGridcolumn2.Width = new GridLength(1, GridUnitType.Star);
            }
            else
            {
                SecondViewPort.Visibility = Visibility.Collapsed;
                ViewportGridcolumn2.Width = new GridLength(0, GridUnitType.Star);
            }
            UpdateLayout();
            ResizeTopViewPort();

        }

        /// <summary>
        /// Creates the second viewport's layers in a fixed order and appends them to
        /// m_topViewLayers. A second call would append a second set of layers, but the only call
        /// shown sits behind the null guard in InitializeSecondViewport. Most layers use weight 1
        /// and black. The boundary layer uses 1.5 and light blue, the strake layer light gray, and
        /// the selected EPP layer red.
        /// </summary>
        private void InitTopViewLayers()
        {
            Layer segmentLayer = new Layer("Segment");
            segmentLayer.LineWeight = 1;
            segmentLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(segmentLayer);


            Layer longSectionLayer = new Layer("LongitudinalSection");
            longSectionLayer.LineWeight = 1;
            longSectionLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(longSectionLayer);

            Layer longStiffenerLayer = new Layer("LongitudinalStiffener");
            longStiffenerLayer.LineWeight = 1;
            longStiffenerLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(longStiffenerLayer);



            Layer selectedEdgeLayer = new Layer("SelectedEdge");
            selectedEdgeLayer.LineWeight = 1;
            selectedEdgeLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(selectedEdgeLayer);

            Layer geometryLayer = new Layer("Geometry");
            geometryLayer.LineWeight = 1;
            geometryLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(geometryLayer);

            Layer boundaryLayer = new Layer("Boundary");
            boundaryLayer.LineWeight = 1.5f;
            boundaryLayer.Color = System.Drawing.Color.LightBlue;
            m_topViewLayers.Add(boundaryLayer);

            Layer selectBoundaryLayer = new Layer("SelectedBoundary");
            selectBoundaryLayer.LineWeight = 1;
            selectBoundaryLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(selectBoundaryLayer);

            Layer openingLayer = new Layer("Opening");
            m_openingLayer.LineWeight = 1;
            m_openingLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(m_openingLayer);

            Layer defineOpeningLayer = new Layer("DefineOpening");
            defineOpeningLayer.LineWeight = 1;
            defineOpeningLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(defineOpeningLayer);

            // Only the face plate layer is also kept in a field. It is drawn dashed with a pattern
            // of 500 units on and 500 off, with no line weight set.
            m_facePlateLayer = new Layer("FacePlate");
            m_facePlateLayer.Color = System.Drawing.Color.Black;
            m_facePlateLayer.LineTypePattern = new[] { 500f, -500f };
            m_topViewLayers.Add(m_facePlateLayer);

            Layer definedFacePlateLayer = new Layer("DefinedFacePlate");
            definedFacePlateLayer.LineWeight = 1;
            definedFacePlateLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(definedFacePlateLayer);

            Layer bracketLayer = new Layer("Bracket");
            bracketLayer.LineWeight = 1;
            bracketLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(bracketLayer);

            Layer transWebLayer = new Layer("TransWeb");
            transWebLayer.LineWeight = 1;
            transWebLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(transWebLayer);

            Layer trippingBracketLayer = new Layer("TrippingBracket");
            trippingBracketLayer.Color = System.Drawing.Color.Black;
            // The tripping bracket layer uses a shorter dash pattern of 100 units on and 100 off.
            trippingBracketLayer.LineTypePattern = new[] { 100f, -100f };
            m_topViewLayers.Add(trippingBracketLayer);

            Layer deckGeometryLayer = new Layer("DeckGeometry");
            deckGeometryLayer.LineWeight = 1;
            deckGeometryLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(deckGeometryLayer);

            Layer deckGirderLayer = new Layer("DeckGirder");
            deckGirderLayer.LineWeight = 1;
            deckGirderLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(deckGirderLayer);

            Layer spaceBoundaryLayer = new Layer("SpaceBoundary");
            spaceBoundaryLayer.LineWeight = 1;
            spaceBoundaryLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(spaceBoundaryLayer);

            Layer knuckleRegionLayer = new Layer("KnuckleRegion");
            knuckleRegionLayer.LineWeight = 1;
            knuckleRegionLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(knuckleRegionLayer);

            Layer horizontalStringerLayer = new Layer("HorizontalStringer");
            horizontalStringerLayer.LineWeight = 1;
            horizontalStringerLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(horizontalStringerLayer);

            Layer seamLayer = new Layer("Seam");
            seamLayer.LineWeight = 1;
            seamLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(seamLayer);

            Layer selectSeamLayer = new Layer("SelectedSeam");
            selectSeamLayer.LineWeight = 1;
            selectSeamLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(selectSeamLayer);

            Layer strakeLayer = new Layer("Strake");
            strakeLayer.LineWeight = 1;
            strakeLayer.Color = System.Drawing.Color.LightGray;
            m_topViewLayers.Add(strakeLayer);

            Layer displayStrakeLayer = new Layer("DisplayStrake");
            displayStrakeLayer.LineWeight = 1;
            displayStrakeLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(displayStrakeLayer);

            Layer selectStrakeLayer = new Layer("Selectedstrake");
            selectStrakeLayer.LineWeight = 1;
            selectStrakeLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(selectStrakeLayer);

            Layer stiffenerLayer = new Layer("Stiffener");
            stiffenerLayer.LineWeight = 1;
            stiffenerLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(stiffenerLayer);

            Layer selectStiffenerLayer = new Layer("SelectedStiffener");
            selectStiffenerLayer.LineWeight = 1;
            selectStiffenerLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(selectStiffenerLayer);

            Layer eppLayer = new Layer("EPP");
            eppLayer.LineWeight = 1;
            eppLayer.Color = System.Drawing.Color.Black;
            m_topViewLayers.Add(eppLayer);

            Layer selectedEppLayer = new Layer("SelectedEPP");
            selectedEppLayer.LineWeight = 1;
            selectedEppLayer.Color = System.Drawing.Color.Red;
            m_topViewLayers.Add(selectedEppLayer);
        }

        #region Toolbar Button Click EventHandler

        /// <summary>
        /// Collects every entity flagged as selected in the second viewport and passes them to the
        /// top-view pick manager, tagged as coming from the top view.
        /// </summary>
        private void m_secondmodeler2dView_SelectionChanged(object sender, System.EventArgs e)
        {
            if (m_modeler2dSecondView != null)
            {
                var selectedEntities = m_modeler2dSecondView.Entities.Where(p => p.Selected).ToList();
                m_topViewPickAnalyser.ProcessSelection(selectedEntities, EViewports.TopView);
            }
        }

        /// <summary>
        /// Resets the other toolbar buttons by the clicked button's name first. If the clicked
        /// button is now pushed, it is kept and the command cursor from m_cursor is applied with
        /// m_bCurs set; if it was released, the top view's cursor state is reset.
        /// </summary>
        private void ToolBarSecond_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            ResetTopViewToolbarButtons(e.Button.Name);

            if (e.Button.Pushed)
            {
                ResetTopViewButtons(m_modeler2dSecondView, e.Button);
                m_modeler2dSecondView.Cursor = m_cursor;
                m_bCurs = true;
            }
            else
            {
                ResetTopViewCursor(EViewports.TopView);
            }
        }

        /// <summary>
        /// Puts the second viewport back into pick selection, restarts the pick manager's operation
        /// and releases all toolbar buttons; it does nothing if the second viewport was never
        /// created.
        /// </summary>
        private void ResetTopViewCursor()
        {
            if (m_modeler2dSecondView != null)
            {
                m_modeler2dSecondView.ActionMode = actionType.SelectByPick;
                m_topViewPickAnalyser.InitializeOperation();
                ResetTopViewButtons(m_modeler2dSecondView, null);
            }
        }

        /// <summary>
        /// Sets the pick manager's command, if the manager exists, and then applies the matching
        /// cursor from the table. Command names with no table entry leave the cursor unchanged.
        /// Calling with no argument sets the empty command and the default cursor. This method uses
        /// m_modeler2dSecondView without a null check when a cursor matches.
        /// </summary>
        private void SetTopViewPickCommand(string commandName = "")
        {
            if (m_topViewPickAnalyser != null)
            {
                m_topViewPickAnalyser.SetPickCommand(commandName);
            }

            if (m_cursorsDecisionTable.ContainsKey(commandName))
            {
                m_cursor = m_cursorsDecisionTable[commandName]();
                m_modeler2dSecondView.Cursor = m_cursor;
            }
        }

        /// <summary>
        /// Ends a finished top-view operation: buttons are released, m_bCurs is cleared so
        /// MouseMove stops restoring the command cursor, and the view returns to the default cursor
        /// and pick selection.
        /// </summary>
        private void CurrentTopViewOperationCompleted(CompletedEventArgs e)
        {
            ResetTopViewButtons(m_modeler2dSecondView, null);
            m_bCurs = false;
            m_modeler2dSecondView.Cursor = System.Windows.Forms.Cursors.Default;
            m_modeler2dSecondView.ActionMode = actionType.SelectByPick;
        }

        private void CurrentTopViewOperationCancelled(CancelEventArgs e)
        {
            ResetTopViewCursor(EViewports.TopView);
        }

        #endregion


        /// <summary>
        /// Runs only when the host has real height (above 1). It raises the host's minimum height
        /// one unit above its current height and then sets it one unit below, with a layout pass
        /// after each step. MinHeight is then cleared to 0, so the size change is forced without
        /// leaving a lasting constraint. For example, an actual height of 400 gives minimums of
        /// 401, then the new actual height minus 1, then 0.
        /// </summary>
        private void ResizeTopViewPort()
        {
            UpdateLayout();
            if (secondwinFormHost.ActualHeight > 1)
            {
                secondwinFormHost.MinHeight = secondwinFormHost.ActualHeight + 1;
                UpdateLayout();

                secondwinFormHost.MinHeight = secondwinFormHost.ActualHeight - 1;
                UpdateLayout();
                secondwinFormHost.MinHeight = 0;
                UpdateLayout();
            }
        }

        #endregion
        #region KeyDown Event
        /// <summary>
        /// forwards the delete key to the top view pick manager
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_modeler2dsecondView_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Only the Delete key is forwarded; every other key is ignored by this handler.
            if (e.KeyCode == Keys.Delete)
            {
                m_topViewPickAnalyser.KeyDown(sender, e);
            }
        }
        #endregion

        #region MouseClick EventHandler
        /// <summary>
        /// event handler for mouse click
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_secondmodeler2dView_MouseClick(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // Each mouse handler converts the WinForms mouse event with
            // CommonUtility.ConvertToMouseEventArgs before forwarding it. They rely on
            // m_topViewPickAnalyser, which InitializeSecondViewport sets before the viewport can
            // receive input.
            m_topViewPickAnalyser.MouseClick(CommonUtility.ConvertToMouseEventArgs(e));
        }
        #endregion

        #region MouseDown EventHandler
        /// <summary>
        /// event handler for mouse button down
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_secondmodeler2dView_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_topViewPickAnalyser.MouseDown(CommonUtility.ConvertToMouseEventArgs(e));
        }
        #endregion

        #region MouseMove EventHandler
        /// <summary>
        /// event handler called when mouse is moving
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_secondmodeler2dView_MouseMove(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            // The pick manager sees the move first, and the cursor is adjusted afterwards, only
            // while the toolbar is visible. Over the toolbar the cursor is always an arrow.
            // Elsewhere it is the command cursor while a command is active, or the current system
            // cursor if no command is active.
            m_topViewPickAnalyser.MouseMove(CommonUtility.ConvertToMouseEventArgs(e));
            if (m_modeler2dSecondView.ToolBar.Visible)
            {
                if (m_modeler2dSecondView.ToolBar.Contains(e.Location))
                {
                    m_modeler2dSecondView.Cursor = Cursors.Arrow;
                }
                else if (m_bCurs)
                {
                    m_modeler2dSecondView.Cursor = m_cursor;
                }
                else
                {
                    m_modeler2dSecondView.Cursor = System.Windows.Forms.Cursor.Current;
                }
            }
        }
        #endregion

        #region MouseUp EventHandler
        /// <summary>
        /// event handler for mouse button up
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_secondmodeler2dView_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            m_topViewPickAnalyser.MouseUp(CommonUtility.ConvertToMouseEventArgs(e));
        }
        #endregion

        #region Get all the bounded segments

        /// <summary>
        /// This function filters the segments repeatedly until their count no longer changes
        /// </summary>
        /// <param name="Segments"></param>
        /// <returns></returns>
        public List<ITxSegment> GetBoundedSegments(List<ITxSegment> Segments)
        {
            // Calls GetPoints repeatedly until a pass returns as many segments as it received; for
            // example counts 10, 8, 8 stop after the third pass and return the 8-segment list. The
            // input list must not be null, since its Count is read before the first pass.
            int pointsCount;
            do
            {
                pointsCount = Segments.Count;
                Segments = GetPoints(Segments);
            } while (Segments.Count != pointsCount);

            return Segments;
        }

        #endregion

        #region Check whether a point is inside an ITxWire object

        /// <summary>
        /// This function checks whether a point lies inside (or, if requested, touches) the given wire
        /// </summary>
        /// <param name="testPoint">Test Point</param>
        /// <param name="closedCurve">Boundary</param>
        /// <returns></returns>   
        public bool IsPointOnCurve(ITxNode testPoint, ITxWire closedCurve, bool bTouchingOrInside = false, EPlaneType plane = EPlaneType.YZ)
        {
            // Returns false without further work when the wire is null or the test node is not a
            // Point3D.
            if (closedCurve == null || (testPoint as Point3D) == null)
            {
                return false;
            }

            try
            {
                List<ITxNode> wirePoints = closedCurve.Pts.ToList();

                // Touching-or-inside mode requires a closed wire and tests against the wire's
                // point list in the given plane, which defaults to YZ. The default mode passes the
                // whole wire to IsInside and ignores the plane argument.
                if (bTouchingOrInside == true)
                {
                    if (!closedCurve.IsClosed)
                        return false;

                    return IsTouchingOrInside(testPoint, wirePoints, plane);
                }
                else
                {
                    return IsInside(testPoint, closedCurve);
                }
            }
            catch (Exception ex)
            {
                // Any exception during the test is logged by its message and the method falls
                // through to return false, so callers cannot tell a failure from a point that is
                // outside.
                Csrs.Common.Logger.Error(ex.Message);
            }
            return false;
        }

        #endregion
    }
}
