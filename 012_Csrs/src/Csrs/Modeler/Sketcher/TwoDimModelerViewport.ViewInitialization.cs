/*
 * Builds the Eyeshot 2D modeler view hosted in this control and wires its mouse, keyboard, size
 * and selection events, then subscribes to aggregator events that change the mouse mode, the
 * viewport and the dimension tool. Init2DView creates the view and its PickManager once, and
 * Viewport_Loaded later hands that pick manager the display collections, project and section, so
 * Init2DView must run before the control loads. ItemChanged handlers on the display collections
 * redraw stiffeners or refresh stiffener labels through m_section. A ProjectEvent makes
 * UnsubscribeEventsHandler remove the aggregator subscriptions again.
 */
using devDept.Eyeshot;
using devDept.Serialization;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.StructuralObjects;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Ruler;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.ServiceLocation;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Newtonsoft.Json;
using CommonConstants = Csrs.Common.Constants.CommonConstants;
using de = devDept.Eyeshot.Entities;
using System;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using System.Windows.Input;
using System.Xml.Serialization;

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimModelerViewport : System.Windows.Controls.UserControl, IKernel, ILongAssessmentGraphics, ISketcher, IRulerHost
    {
        #region "2D-Init View"
        /// <summary>
        /// This method used to initialize Eyeshot based 2D modeler view
        /// </summary>
        public void Init2DView(AbsractModelerFactory factory, EViews type)
        {
            // The whole setup block runs only while no view exists, so a repeat call skips handler
            // wiring and subscriptions and only rehosts the existing view.
            if (m_modeler2dView == null)
            {
                m_dashDot = new float[2] { 370, -153 };
                m_modeler2dView = (Modeler2DView)factory.Create2DView(type);
                // If a 2D modeler view was created before (m_instance set), the new view runs
                // InitSketcher, is disposed and replaced by a second view from the factory, and
                // the flag is cleared until the next step sets it again.
                if (m_instance && type == EViews.TwoDimensionalModelerView)
                {
                    m_modeler2dView.InitSketcher();
                    m_modeler2dView.Dispose();
                    m_instance = false;
                    m_modeler2dView = null;
                    m_modeler2dView = (Modeler2DView)factory.Create2DView(type);
                }
                if (type == EViews.TwoDimensionalModelerView)
                {
                    // Records that a TwoDimensionalModelerView now exists, so the next creation of
                    // this type takes the dispose-and-recreate path above.
                    m_instance = true;
                }
                // To Handle Mouse move event and getting mouse coordinate
                m_modeler2dView.MouseMove += new System.Windows.Forms.MouseEventHandler(viewer_MouseMove);

                //Register SelectionChanged event to get selected object
                m_modeler2dView.SelectionChanged += viewer_SelectionChanged;

                //Hide the end coordinates of all lines
                m_modeler2dView.ShowVertices = false;

                // Handled MouseDownEvent
                m_modeler2dView.MouseDown += new System.Windows.Forms.MouseEventHandler(viewer_MouseDown);
                

                //Handled Keydown event
                m_modeler2dView.KeyDown += KeyBoardEvent;

                //Handle KeyUp event
                m_modeler2dView.KeyUp += m_modeler2dView_KeyUp;

                //Handle SizeCHanged event
                m_modeler2dView.SizeChanged += m_modeler2dView_SizeChanged;

                //Register zoom events to communicate with other application
                eventAggregator = ServiceLocator.Current.GetInstance<IEventAggregator>();

                // Publishes the new camera's zoom factor as a string right away, so ZoomEvent
                // subscribers start from the view's initial zoom.
                var control = eventAggregator.GetEvent<ZoomEvent>();
                var eventargs = new ZoomEventArgs();
                eventargs.ZoomFactor = m_modeler2dView.Camera.ZoomFactor.ToString();
                control.Publish(eventargs);
                // Register Mouse Events
                eventAggregator.GetEvent<ProjectEvent>().Subscribe(UnsubscribeEventsHandler);
                // These three handlers are marshalled to the UI thread because they change the
                // WinForms-hosted view; the ProjectEvent subscription above is made without a
                // thread option.
                eventAggregator.GetEvent<MouseActionEvent>().Subscribe(MouseActionEventHandler, ThreadOption.UIThread);
                eventAggregator.GetEvent<ViewPortActionEvent>().Subscribe(viewPortActionEventHandler, ThreadOption.UIThread);
                eventAggregator.GetEvent<DimensionActionEvent>().Subscribe(DimensionActionEventHandler, ThreadOption.UIThread);

                if (type == EViews.TwoDimensionalModelerView)
                {
                    // Only the 2D modeler type registers the collections; EPP is registered but
                    // gets no ItemChanged handler, and each handler is attached only when its
                    // collection is not null.
                    this.RegisterCollectionForNotification(this.Node);
                    this.RegisterCollectionForNotification(this.Strake);
                    this.RegisterCollectionForNotification(this.Stiffener);
                    this.RegisterCollectionForNotification(this.StiffenerProperty);
                    this.RegisterCollectionForNotification(this.EPP);
                    this.RegisterCollectionForNotification(this.Compartment);
                    if (this.Node != null)
                    {
                        this.Node.ItemChanged += NodeCollection_ItemChanged;
                    }
                    if (this.Strake != null)
                    {
                        this.Strake.ItemChanged += StrakeDisplayCollection_ItemChanged;
                    }
                    if (this.Stiffener != null)
                    {
                        this.Stiffener.ItemChanged += StiffenerCollection_ItemChanged;
                    }
                    if (this.StiffenerProperty != null)
                    {
                        this.StiffenerProperty.ItemChanged += StiffenerPropertyCollection_ItemChanged;
                    }
                    if (this.Compartment != null)
                    {
                        this.Compartment.ItemChanged += CompartmentDisplayCollection_ItemChanged;
                    }
                }
                // The pick manager is bound to this view instance; Viewport_Loaded uses
                // m_pickAnalyser without a null check.
                m_pickAnalyser = new PickManager(m_modeler2dView);

            }
            // Runs on every call, so a reused view is placed back into the WinForms host and gets
            // this control as HostForm.
            this.winFormHost.Child = m_modeler2dView;
            m_modeler2dView.HostForm = this;
            // The assessment view opens in select mode; the 2D modeler view keeps whatever mode
            // SetMode last set.
            if (type == EViews.AssessmentModelerView)
            {
                SetMode("Select");
                this.IsSelectModeEnabled = true;

            }
            // The report view is built once per control; Viewport_Loaded also creates it if it is
            // still null.
            if (m_RView == null)
                m_RView = new Csrs.Modeler.Report.ReportView(m_modeler2dView);
        }

        /// <summary>
        /// Removes the event subscriptions made by this view
        /// </summary>
        private void UnsubscribeEventsHandler(ShipModeTypes sh)
        {
            // Each Unsubscribe is guarded by Contains, so a second call, or one after a partial
            // subscription, does nothing. The handler also removes itself from ProjectEvent, so it
            // runs once per Init2DView subscription.
            var mouseEvent = eventAggregator.GetEvent<MouseActionEvent>();
            if (mouseEvent.Contains(MouseActionEventHandler))
            {
                mouseEvent.Unsubscribe(MouseActionEventHandler);
            }
            var viewPortEvent = eventAggregator.GetEvent<ViewPortActionEvent>();
            if (viewPortEvent.Contains(viewPortActionEventHandler))
            {
                viewPortEvent.Unsubscribe(viewPortActionEventHandler);
            }
            var dimensionEvent = eventAggregator.GetEvent<DimensionActionEvent>();
            if (dimensionEvent.Contains(DimensionActionEventHandler))
            {
                dimensionEvent.Unsubscribe(DimensionActionEventHandler);
            }
            var projectEvent = eventAggregator.GetEvent<ProjectEvent>();
            if (projectEvent.Contains(UnsubscribeEventsHandler))
            {
                projectEvent.Unsubscribe(UnsubscribeEventsHandler);
            }
        }

        /// <summary>
        /// Keeps the rulers in step with the size of the modeler view
        /// </summary>
        private void m_modeler2dView_SizeChanged(object sender, EventArgs e)
        {
            if (m_modeler2dView != null)
            {
                // The horizontal ruler takes the view's width and keeps its own height; the
                // vertical ruler takes the view's height and keeps its width.
                System.Windows.Size viewSize = m_modeler2dView.GetRenderSize();
                hruler.RenderSize = new System.Windows.Size(viewSize.Width, hruler.RenderSize.Height);
                vruler.RenderSize = new System.Windows.Size(vruler.RenderSize.Width, viewSize.Height);
                // DesiredLength comes from the WinForms control height, not from the render size
                // used just above.
                vruler.DesiredLength = m_modeler2dView.Size.Height;
            }
        }

        /// <summary>
        /// The published string is passed to SetMode as the new mouse mode.
        /// </summary>
        void MouseActionEventHandler(string args)
        {
            SetMode(args);
        }

        void viewPortActionEventHandler(ViewportActionEventArgs args)
        {
            SetViewportParameters(args);
        }

        private void DimensionActionEventHandler(DimensionActionEventArgs args)
        {
            // The previous dimension tool's drawn state and collected pick points are cleared
            // first, so a half-picked dimension does not carry over into the next mode.
            if (m_CurrentDimOperation != null)
            {
                m_CurrentDimOperation.ClearALL();
                m_CurrentDimOperation.points.Clear();
            }
            // For any mode other than None, the tool dictionary is filled if needed and the
            // matching tool is looked up, e.g. Aligned gives the MxAlignedDimension; the mode must
            // be one of the three keys IntializeDimensions adds.
            if (args.DimentionMode != DimensionType.None)
            {
                IntializeDimensions();
                m_CurrentDimOperation = m_Dimesion[args.DimentionMode];

            }
            else
            {
                m_CurrentDimOperation = null;
            }
        }

        /// <summary>
        /// Each tool is added only when its key is missing, so calls from both the dimension
        /// handler and Viewport_Loaded keep the existing instances and their state.
        /// </summary>
        private void IntializeDimensions()
        {
            if (!m_Dimesion.ContainsKey(DimensionType.Verical))
            {
                m_Dimesion.Add(DimensionType.Verical, new MxVerticalDimension(m_modeler2dView));
            }
            if (!m_Dimesion.ContainsKey(DimensionType.Horizontal))
            {
                m_Dimesion.Add(DimensionType.Horizontal, new MxHorizantalDimension(m_modeler2dView));
            }
            if (!m_Dimesion.ContainsKey(DimensionType.Aligned))
            {
                m_Dimesion.Add(DimensionType.Aligned, new MxAlignedDimension(m_modeler2dView));
            }


        }

        /// <summary>
        /// Takes y and z first with x defaulting to 0 but returns them in x, y, z order, e.g.
        /// ConvertToDoubleArray(5, 7) gives {0, 5, 7}.
        /// </summary>
        private double[] ConvertToDoubleArray(double y, double z, double x = 0)
        {
            return new double[3] { x, y, z };
        }

        /// <summary>
        /// Viewport loaded event handler
        /// </summary>
        void Viewport_Loaded(object sender, RoutedEventArgs e)
        {
            IntializeDimensions();
            if (m_RView == null)
                m_RView = new Csrs.Modeler.Report.ReportView(m_modeler2dView);
            // Hands the pick manager every display collection plus the project, section view,
            // event aggregator and section, so picks can resolve and edit the model.
            m_pickAnalyser.NodeDisplayCollection = this.Node;
            m_pickAnalyser.StrakeDisplayCollection = this.Strake;
            m_pickAnalyser.StiffenerDisplayCollection = this.Stiffener;
            m_pickAnalyser.StiffenerPropertyDisplayCollection = this.StiffenerProperty;
            m_pickAnalyser.EPPDisplayCollection = this.EPP;
            m_pickAnalyser.CompartmentModelDisplayCollection = this.Compartment;
            m_pickAnalyser.Project = this.Project;
            m_pickAnalyser.SectionView = this.CompartmentView;
            m_pickAnalyser.EventManager = eventAggregator;
            m_pickAnalyser.Section = m_section;
            // A preselected section and geometry are passed on only when SelectedSection is set;
            // otherwise the pick manager keeps its previous values.
            if (this.SelectedSection != null)
            {
                m_pickAnalyser.m_selectedSection = this.SelectedSection;
                m_pickAnalyser.SectionView = this.CompartmentView;
                m_pickAnalyser.SelectedGeometry = m_selectedGeomID;
            }
            // InitLayers runs only while the view holds exactly one layer.
            if (m_modeler2dView.Layers.Count == 1)
            {
                this.InitLayers();
            }
            // The right-click menu is owned by the pick manager and shown by the view.
            m_modeler2dView.ContextMenuStrip = m_pickAnalyser.ModelerContextMenu;
            this.LoadDefaultConfig();
            m_pickAnalyser.fillet = m_popup;
            // Replaces a non-null coordinate system icon with TornenoCoordinate unless it already
            // is one, so repeated Loaded events keep the same icon.
            if (m_modeler2dView.CoordinateSystemIcon != null && m_modeler2dView.CoordinateSystemIcon.GetType() != typeof(TornenoCoordinate))
            {
                m_modeler2dView.CoordinateSystemIcon = new TornenoCoordinate(m_modeler2dView);
            }
        }
        /// <summary>
        /// viewport unloaded event handler
        /// </summary>
        void Viewport_Unloaded(object sender, RoutedEventArgs e)
        {
        }

        #endregion
        /// <summary>
        /// Handles a change to a stiffener in the collection and redraws the stiffeners on the modeler view
        /// </summary>
        private void StiffenerCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            // e.Index selects the changed stiffener, which also becomes the pick manager's
            // selected stiffener before any redraw.
            m_stiffenerNode = this.Stiffener[e.Index];
            m_pickAnalyser.SelectedNodeDisplayStiffener = m_stiffenerNode;
           
            // Switching the offset to panel puts the view into node selection with SelectionType
            // "OffsetFrom", so the next pick chooses the node the offset is measured from; the
            // stiffeners are redrawn here unless the input method is Generate.
            if (e.PropertyName == "StiffenerOffset" || e.PropertyName == "InputMethod")
            {
                if (m_stiffenerNode.StiffenerOffset == EnumOffset.panel)
                {
                    m_selectionModeType = SelectionModeType.Node;
                    this.SetViewMode(EMode.Select);
                    this.m_modeler2dView.SelectionMode = m_selectionModeType;
                    m_pickAnalyser.SelectionType = "OffsetFrom";
                    m_pickAnalyser.SetNodeSelectionMode();
                    if (m_stiffenerNode.InputMethod != EnumInputMethod.Generate)
                    {
                        m_section.DrawStiffeners();
                    }
                }
                else if (m_stiffenerNode.StiffenerOffset == EnumOffset.stiffener)
                {
                    // An offset from another stiffener clears any stored offset node ID to 0
                    // before the stiffeners are redrawn from their stiffener offsets.
                    if (m_stiffenerNode.StiffenerOffsetNodeID.Value != 0)
                    {
                        m_stiffenerNode.StiffenerOffsetNodeID.Value = 0;
                    }
                    m_section.DrawStiffenersFromStiffener();
                }
            }
            else
            {
                // Any other property change redraws the stiffeners from their stiffener offsets.
                m_section.DrawStiffenersFromStiffener();
            }
            // Every branch ends by refreshing the selection mode with false.
            this.UpdateSelectionMode(false);
        }

        /// <summary>
        /// Updates the stiffener labels when a stiffener property changes
        /// </summary>
        private void StiffenerPropertyCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            StiffenerProperty stiff = this.StiffenerProperty[e.Index];

            var test = e.PropertyName;

            // Labels change only when the section has a label manager: material or display group
            // changes go to UpdateMaterial, profile or angle changes to UpdateStiffenerLabel, and
            // any other property is ignored.
            if (m_section.m_StiffenerLabelManager != null)
            {
                if (test == "MaterialID" || test == "StiffDisplayGroupID")
                {
                    m_section.m_StiffenerLabelManager.UpdateMaterial(stiff);
                }
                else if (test == "StiffProfile" || test == "Angle")
                {
                    m_section.m_StiffenerLabelManager.UpdateStiffenerLabel(stiff);
                }
            }


        }

        /// <summary>
        /// Attached in Init2DView for the 2D modeler view, but its body is empty, so a compartment
        /// change redraws nothing.
        /// </summary>
        private void CompartmentDisplayCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
        }
    }
}
