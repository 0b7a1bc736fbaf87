/*
 * Implements the longitudinal-section members of ITxSketcher for the transverse 2D modeler
 * control, together with its view setup and input handlers. The Create methods return new empty
 * model objects. The Add and Remove methods hand entities to AddEntity, RemoveEntity or the Render
 * helpers, aimed at the left viewport unless a viewport is passed, and signal failure by returning
 * false, logging any caught exception. SetToolBarMode keeps m_currentMode, the pick analyser and
 * the toolbar buttons in step, and the key handlers call it when the user presses Escape.
 * InitializeView builds the pick manager around m_modeler2dView, so InitializeModelerView has to
 * create that view first.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using Microsoft.Practices.Prism.Events;
using Csrs.Common;
using Csrs.Common.EventAggregator;
using Csrs.Modeler.Enum;
using Csrs.Modeler.Event;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Interfaces.ILongitudinal;
using Csrs.Modeler.Interfaces.Transverse;
using Csrs.Modeler.Transverse;
using Csrs.Modeler.Views;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using CustomColor = System.Drawing.Color;
using Point2D = devDept.Geometry.Point2D;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler.Sketcher.Transverse
{
    public partial class TxTwoDimModelerViewPort : UserControl, ITxSketcher, IRulerHost
    {
        /// <summary>
        /// Cuts planar surfaces along lines. Each line is widened into a thin planar strip, and
        /// every current surface is split against that strip. Each later line works on the pieces
        /// left by earlier lines, so two crossing lines can turn one surface into up to four. The
        /// caller's list is rewritten in place and also returned.
        /// </summary>
        private List<PlanarSurface> SplitSurfacesUsingLine(List<PlanarSurface> _surfaceToBeSplit, List<ITxLine> curveUsedToSplit)
        {
            Surface[] surfaceA = null;
            Surface[] surfaceB = null;
            List<PlanarSurface> _surfaceToBeSplitClone = new List<PlanarSurface>();
            // The foreach casts each ITxLine to the Eyeshot Line, so an element of any other type
            // throws InvalidCastException.
            foreach (Line cO in curveUsedToSplit)
            {
                // Builds the strip corners by shifting both endpoints 3 units each way in X. For
                // example, a line from (0,10,20) to (0,10,50) gives corners (-3,10,20),
                // (-3,10,50), (3,10,50) and (3,10,20).
                Point3D spnt = new Point3D(cO.StartPoint.ToArray());
                spnt.X -= 3;
                Point3D sptt = new Point3D(cO.EndPoint.ToArray());
                sptt.X -= 3;
                Point3D spnt2 = new Point3D(cO.StartPoint.ToArray());
                spnt2.X += 3;
                Point3D sptt2 = new Point3D(cO.EndPoint.ToArray());
                sptt2.X += 3;


                cO.Regen(0.01);
                // The corners are ordered start-left, end-left, end-right, start-right, so the
                // path runs around the rectangle instead of crossing itself.
                PlanarSurface surfSplitBy = (PlanarSurface)Surface.CreatePlanar(new LinearPath(new[] { spnt, sptt, sptt2, spnt2 }));
                surfSplitBy.Regen(0.01);
                // The working copy is reset from the current surfaces for every line, so pieces
                // made by earlier lines are split again.
                _surfaceToBeSplitClone.Clear();
                _surfaceToBeSplitClone.AddRange(_surfaceToBeSplit);
                // The loop runs over the original list while edits go to the copy, which avoids
                // changing a collection during its enumeration.
                foreach (PlanarSurface clSurf in _surfaceToBeSplit)
                {
                    clSurf.Regen(0.01);
                    var eyeshotResult = clSurf.SplitBy(surfSplitBy, 2, ref surfaceA, ref surfaceB);
                    // A surface is replaced only when the split reports no failure and both result
                    // arrays exist; otherwise it stays in the copy unchanged. Only the first
                    // element of each result array is kept.
                    if (eyeshotResult == ssiFailureType.None && surfaceA != null && surfaceB != null)
                    {
                        _surfaceToBeSplitClone.Remove(clSurf);
                        _surfaceToBeSplitClone.Add(surfaceA[0] as PlanarSurface);
                        _surfaceToBeSplitClone.Add(surfaceB[0] as PlanarSurface);
                    }
                }
                // Copies the new set back into the caller's list, so the next line and the caller
                // both see the split pieces.
                _surfaceToBeSplit.Clear();
                _surfaceToBeSplit.AddRange(_surfaceToBeSplitClone);
            }
            return _surfaceToBeSplit;
        }

        #region ITxSketcher Members
        public Csrs.Modeler.Interfaces.ILongitudinal.ILongSection CreateLongSection()
        {
            return new TxLongSection();
        }

        /// <summary>
        /// Draws a whole section in a fixed order: transverses in the left view, then strakes, then
        /// stiffeners. A null section returns false. If any render step throws, the message is
        /// logged and false is returned, and whatever was drawn before the exception stays in the
        /// view.
        /// </summary>
        public bool LoadSection(Csrs.Modeler.Interfaces.ILongitudinal.ILongSection section)
        {
            if (section == null) return false;
            try
            {
                #region add transverse
                foreach (KeyValuePair<int, ITxSegment> seg in section.Transverses) { RenderTransverse(this, seg.Value, EViewports.LeftView); }
                #endregion
                #region add strakes
                foreach (KeyValuePair<int, ILongStrake> strake in section.Strakes) { RenderLongitudinalStrakes(this, strake.Value); }
                #endregion
                #region add stiffeners
                // Stiffeners are rendered only when the group dictionary has entries.
                if (section.LongStiffenerGroup.Count > 0) RenderStiffeners(this, section.LongStiffenerGroup.Values.ToArray());
                #endregion
                return true;
            }
            catch (Exception ex) { Csrs.Common.Logger.Error(ex.Message); }
            return false;
        }

        public Csrs.Modeler.Interfaces.ILongitudinal.ILongGeometry CreateLongGeometry()
        {
            return new LongGeometry();
        }

        public bool AddLongGeometry(Csrs.Modeler.Interfaces.ILongitudinal.ILongGeometry geometry)
        {
            // Geometry goes on the "Default" layer of the left view.
            return this.AddEntity(geometry, "Default", EViewports.LeftView);
        }

        public bool RemoveLongGeometry(Csrs.Modeler.Interfaces.ILongitudinal.ILongGeometry geometry)
        {
            return this.RemoveEntity(geometry, EViewports.LeftView);
        }

        /// <summary>
        /// A CompositeCurve wire is rebuilt into a strake by RebuildStrake. Any other wire, or
        /// null, yields a new empty LongStrakes.
        /// </summary>
        public Csrs.Modeler.Interfaces.ILongitudinal.ILongStrake CreateLongStrake(ITxWire other)
        {
            var compCurve = other as CompositeCurve;
            if (other is CompositeCurve)
            {
                return RebuildStrake(compCurve);
            }
            return new LongStrakes();
        }

        public bool AddLongStrake(Csrs.Modeler.Interfaces.ILongitudinal.ILongStrake strake)
        {
            // Strakes go on the "LongitudinalStrakes" layer of the left view.
            return this.AddEntity(strake, "LongitudinalStrakes", EViewports.LeftView);
        }

        public bool RemoveLongStrake(Csrs.Modeler.Interfaces.ILongitudinal.ILongStrake strake)
        {
            return this.RemoveEntity(strake, EViewports.LeftView);
        }

        public Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffenerGroup CreateLongStiffenerGroup()
        {
            return new TxLongStiffenerGroup();
        }

        public bool AddLongStiffenerGroup(Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffenerGroup stiffGroup)
        {
            // The group's stiffener values are copied to an array and rendered together. Any
            // exception, such as one from a null group, is logged and false is returned.
            try
            {
                return RenderStiffeners(this, stiffGroup.Stiffeners.Values.ToArray());
            }
            catch (Exception ex) { Csrs.Common.Logger.Error(ex.Message); }
            return false;
        }

        public bool RemoveLongStiffenerGroup(Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffenerGroup stiffGroup)
        {
            try
            {
                // Mirrors AddLongStiffenerGroup: removal goes through RemoveStiffenerFromViewport,
                // and an exception yields false.
                return RemoveStiffenerFromViewport(this, stiffGroup.Stiffeners.Values.ToArray());
            }
            catch (Exception ex) { Csrs.Common.Logger.Error(ex.Message); }
            return false;
        }

        Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener ITxSketcher.CreateLongStiffener()
        {
            return new TxLongStiffener();
        }

        /// <summary>
        /// Tries every stiffener even after one fails. The result is true only if all adds
        /// succeeded, and an empty array returns true.
        /// </summary>
        bool ITxSketcher.AddLongStiffener(params Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener[] stiffeners)
        {
            bool stiffenerWasAdded = true;

            foreach (Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener stiffener in stiffeners)
            {
                if (this.AddEntity(stiffener, "LongitudinalStiffener", EViewports.LeftView) == false)
                {
                    stiffenerWasAdded = false;
                }
            }

            return stiffenerWasAdded;
        }

        /// <summary>
        /// Same all-or-report rule as the add: every stiffener is attempted, and one failed removal
        /// makes the result false.
        /// </summary>
        bool ITxSketcher.RemoveLongStiffeners(params Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener[] stiffeners)
        {
            bool stiffenerWasRemoved = true;

            foreach (Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener stiffener in stiffeners)
            {
                if (this.RemoveEntity(stiffener, EViewports.LeftView) == false)
                {
                    stiffenerWasRemoved = false;
                }
            }
            return stiffenerWasRemoved;
        }

        /// <summary>
        /// Same as the left-view overload, but the caller chooses the target viewport.
        /// </summary>
        bool ITxSketcher.AddLongStiffener(EViewports ViewPortLayout, params Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener[] stiffeners)
        {
            bool stiffenerWasAdded = true;

            foreach (Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener stiffener in stiffeners)
            {
                if (this.AddEntity(stiffener, "LongitudinalStiffener", ViewPortLayout) == false)
                {
                    stiffenerWasAdded = false;
                }
            }

            return stiffenerWasAdded;
        }

        bool ITxSketcher.RemoveLongStiffeners(EViewports ViewPortLayout, params Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener[] stiffeners)
        {
            bool stiffenerWasRemoved = true;

            foreach (Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener stiffener in stiffeners)
            {
                if (this.RemoveEntity(stiffener, ViewPortLayout) == false)
                {
                    stiffenerWasRemoved = false;
                }
            }
            return stiffenerWasRemoved;
        }

        /// <summary>
        /// Marks which stiffener ends lie on the selected segments. The segment curves are joined
        /// into one composite, and its vertices are projected to (Y,Z) points. Each EBeam end grind
        /// whose node matches one of these points gets a selected marker line on the "DotedLines"
        /// layer and a red number on the "Texts" layer. Any exception is logged and false is
        /// returned.
        /// </summary>
        bool ITxSketcher.ShowSelectedStiffeners(List<Csrs.Modeler.Interfaces.ILongitudinal.ILongStiffener> stiffeners, List<ITxSegment> selectedSegments)
        {
            try
            {
                CompositeCurve _curve = new CompositeCurve();
                selectedSegments.ForEach(seg => _curve.Curves.Add(seg.CurveSegment));
                // Sorting and orienting the joined curves, then regenerating, fills Vertices,
                // which the projection on the next line reads.
                _curve.SortAndOrient();
                _curve.Regen(0.01);
                List<Point2D> _2dPtsList = _curve.Vertices.Select(vertx => new Point2D(vertx.Y, vertx.Z)).ToList();
                Point2DComparer comparer = new Point2DComparer(0.01);
                // Points closer than 0.01 count as the same point, so vertices shared by joined
                // segments appear once.
                _2dPtsList = _2dPtsList.Distinct(comparer).ToList();
                Predicate<ITxNode> _isInBoundingPoints = new Predicate<ITxNode>((ITxNode tgrind) =>
                {
                    // A node matches when it compares equal, within 0.01, to any boundary point;
                    // FindIndex returns -1 when nothing matches.
                    return -1 != _2dPtsList.FindIndex(pnt => Curve.ComparePoints(pnt, tgrind, 0.01) == 0);
                });
                stiffeners.ForEach(stiff =>
                {
                    IEnumerable<ITxGrind> grindes = stiff.Sections[CustomTypes.EBeam].EndGrinds.Where(op => _isInBoundingPoints(op.Value));
                    foreach (ITxGrind grind in grindes)
                    {
                        Point2D pnt = grind.GetPositionAsSegmentPlanePoint(this);
                        // The grind's segment-plane position, minus its DeltaOffset, is placed at
                        // X = 0 and moved by the stiffener's SegmentAlignFactor. The top point
                        // adds the height of Sections[0], and the midpoint adds half of it.
                        Point3D spnt = stiff.SegmentAlignFactor.Transform(new Point3D(0, pnt.X - grind.DeltaOffset.X, pnt.Y - grind.DeltaOffset.Y));
                        Point3D sptt = stiff.SegmentAlignFactor.Transform(new Point3D(0, pnt.X - grind.DeltaOffset.X, pnt.Y - grind.DeltaOffset.Y + stiff.Sections[0].Height));
                        Point3D midpnt = stiff.SegmentAlignFactor.Transform(new Point3D(0, pnt.X - grind.DeltaOffset.X, pnt.Y - grind.DeltaOffset.Y + (stiff.Sections[0].Height / 2)));
                        // Pushes the marker 200 units along X: plus for cutting point A, minus
                        // otherwise, with every coordinate rounded to 2 decimals. For example, X =
                        // 1000.456 at A becomes 1200.46.
                        spnt = new Point3D((grind.Position == ECuttingPoint.A) ? Math.Round(spnt.X + 200, 2) : Math.Round(spnt.X - 200, 2), Math.Round(spnt.Y, 2), Math.Round(spnt.Z, 2));
                        sptt = new Point3D((grind.Position == ECuttingPoint.A) ? Math.Round(sptt.X + 200, 2) : Math.Round(sptt.X - 200, 2), Math.Round(sptt.Y, 2), Math.Round(sptt.Z, 2));
                        midpnt = new Point3D((grind.Position == ECuttingPoint.A) ? Math.Round(midpnt.X + 200, 2) : Math.Round(midpnt.X - 200, 2), Math.Round(midpnt.Y, 2), Math.Round(midpnt.Z, 2));
                        Line ln = new Line(spnt, sptt);
                        ln.Selected = true;
                        m_modeler2dView.ScaleItem(ln, 1, new Point3D(5, 150, 100), true);
                        m_modeler2dView.Entities.Add(ln, "DotedLines");
                        // The label shows DrawingOrder + 1, so a grind with order 0 is numbered
                        // "1".
                        using (TextEntity txt = new TextEntity((grind.DrawingOrder + 1).ToString(), midpnt, m_modeler2dView.ActiveWorkingPlane, 450, 300, System.Drawing.Color.Red) { Selected = true })
                        {
                            m_modeler2dView.ScaleItem(txt, 1, new Point3D(5, 150, 100), true);
                            m_modeler2dView.Entities.Add(txt, "Texts");
                        }
                    }
                });
                return true;
            }
            catch (Exception e) { Csrs.Common.Logger.Error(e.Message); }
            return false;
        }
        #endregion

        #region EventHandler

        #region protected

        /// <summary>
        /// Switches the editing mode named by args. The two extra WinForms hosts are shown only for
        /// "BoundaryTab". This visibility is applied even when the mode has not changed, after
        /// which the method returns early.
        /// </summary>
        void SetToolBarMode(string args, EViewports viewport = EViewports.LeftView)
        {
            if (args == "BoundaryTab")
            {
                this.winFormHost1.Visibility = Visibility.Visible;
                this.winFormHost2.Visibility = Visibility.Visible;
            }
            else
            {
                this.winFormHost1.Visibility = Visibility.Collapsed;
                this.winFormHost2.Visibility = Visibility.Collapsed;
            }
            if (m_currentMode != args)
            {
                m_currentMode = args;

                // A mode change resets the target viewport to pick-select and turns off the
                // analyser's key and mouse handling. The top view is touched only when the second
                // view exists, and any other viewport gets only the Select command.
                if (viewport == EViewports.LeftView)
                {
                    m_modeler2dView.ActionMode = actionType.SelectVisibleByPick;
                    m_pickAnalyser.DistableKeyMouse();
                }
                else
                {
                    if (m_modeler2dSecondView != null && viewport == EViewports.TopView)
                    {
                        m_modeler2dSecondView.ActionMode = actionType.SelectVisibleByPick;
                        m_topViewPickAnalyser.DistableKeyMouse();
                    }
                }
                this.SetPickCommand("Select");
            }
            else
                return;
            List<ToolBarButton> availableToolBars = new List<ToolBarButton>();

            // A mode with no entry in m_modeToolbars clears the toolbar and returns before the
            // tags are hidden.
            if (m_modeToolbars.ContainsKey(args) == false)
            {
                this.AssignToolBarButton(viewport, new List<ToolBarButton>());
                return;
            }

            EToolBars btns2Show = m_modeToolbars[args];

            // Each EToolBars bit set in the mode's flags adds one button, in the fixed order Arc,
            // Offset, Line, Fillet, Seam, Stiffener, Tripper. For example, Line|Fillet gives
            // [m_Line, m_Fillet].
            if (((int)btns2Show & (int)EToolBars.Arc) == (int)EToolBars.Arc) // if Arc 
            {
                availableToolBars.Add(m_Arc);
            }
            if (((int)btns2Show & (int)EToolBars.Offset) == (int)EToolBars.Offset) //if offset
            {
                availableToolBars.Add(m_Offset);
            }
            if (((int)btns2Show & (int)EToolBars.Line) == (int)EToolBars.Line) //if line
            {
                availableToolBars.Add(m_Line);
            }
            if (((int)btns2Show & (int)EToolBars.Fillet) == (int)EToolBars.Fillet) //if fillet
            {
                availableToolBars.Add(m_Fillet);
            }
            if (((int)btns2Show & (int)EToolBars.Seam) == (int)EToolBars.Seam) //if seam
            {
                availableToolBars.Add(m_Seam);
            }
            if (((int)btns2Show & (int)EToolBars.Stiffener) == (int)EToolBars.Stiffener) //if stiffener
            {
                availableToolBars.Add(m_Stiffener);
            }
            if (((int)btns2Show & (int)EToolBars.Tripper) == (int)EToolBars.Tripper) //if tripping bracket
            {
                availableToolBars.Add(m_TrippingBracket);
            }
            this.AssignToolBarButton(viewport, availableToolBars);
            this.HideAllTransverseTags();
            this.HideAllStiffenerTags();
        }

        /// <summary>
        /// The ruler scale is recomputed after the base class has applied the new size.
        /// </summary>
        protected override void OnRenderSizeChanged(SizeChangedInfo sizeInfo)
        {
            base.OnRenderSizeChanged(sizeInfo);
            this.SetRulerScale();
        }

        protected override void OnMouseDown(MouseButtonEventArgs e)
        {
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseButtonEventArgs e)
        {
            base.OnMouseUp(e);
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
        }

        protected override void OnKeyUp(KeyEventArgs e)
        {
            base.OnKeyUp(e);
            // Escape returns to "EditMode" on the left view. If that mode is already active,
            // SetToolBarMode only hides the extra hosts and returns.
            if (e.Key == Key.Escape)
            {
                this.SetToolBarMode("EditMode", EViewports.LeftView);
            }
        }
        #endregion

        #region private

        /// <summary>
        /// Builds the pick manager over m_modeler2dView and queues the completed and cancelled
        /// callbacks that it invokes.
        /// </summary>
        private void InitializeView()
        {
            this.SetPlanarWireToolBars();
            m_pickAnalyser = new TxPickManager(m_modeler2dView);
            m_pickAnalyser.AddCommandToQue(new OnOperationCompleted(CurrentOperationCompleted));
            m_pickAnalyser.AddCommandToQue(new Event.OnOperationCancelled(CurrentOperationCancelled));
        }

        /// <summary>
        /// Creates the main Eyeshot view, hosts it in winFormHost, and subscribes to viewport and
        /// mouse aggregator events on the UI thread. It also wires toolbar, mouse and key events,
        /// and hides the second viewport by giving its grid column zero star width. The layers are
        /// added last.
        /// </summary>
        private void InitializeModelerView()
        {
            m_modeler2dView = new TxModeler2DView();
            this.winFormHost.Child = m_modeler2dView;
            m_modeler2dView.SetRulerHost(this);
            m_modeler2dView.Background.TopColor = CustomColor.White;
            m_modeler2dView.SelectionColor = CustomColor.Red;
            m_modeler2dView.SelectionChanged += m_modeler2dView_SelectionChanged;
            m_eventAggregator.GetEvent<Csrs.Common.EventAggregator.ViewPortActionEvent>().Subscribe(this.SetViewportParameters, ThreadOption.UIThread);
            m_eventAggregator.GetEvent<MouseActionEvent>().Subscribe(this.MouseActionEventHandler, ThreadOption.UIThread);
            this.BuildToolBar();
            this.m_modeler2dView.ToolBar.ButtonClick += new ViewportLayout.ToolBarButtonClickEventHandler(ToolBar_ButtonClick);
            this.m_modeler2dView.MouseClick += new System.Windows.Forms.MouseEventHandler(m_modeler2dView_MouseClick);
            this.m_modeler2dView.MouseDown += new System.Windows.Forms.MouseEventHandler(m_modeler2dView_MouseDown);
            this.m_modeler2dView.MouseMove += new System.Windows.Forms.MouseEventHandler(m_modeler2dView_MouseMove);
            this.m_modeler2dView.MouseUp += new System.Windows.Forms.MouseEventHandler(m_modeler2dView_MouseUp);
            this.m_modeler2dView.KeyUp += m_modeler2dView_KeyUp;
            this.m_modeler2dView.KeyDown += m_modeler2dView_KeyDown;
            SecondViewPort.Visibility = Visibility.Collapsed;
            ViewportGridcolumn2.Width = new GridLength(0, GridUnitType.Star);
            this.ApplyViewportStyle();
            m_modeler2dView.Layers.AddRange(m_layers);
        }

        /// <summary>
        /// Collects every selected entity and passes them to the pick analyser as the left-view
        /// selection.
        /// </summary>
        void m_modeler2dView_SelectionChanged(object sender, EventArgs e)
        {
            List<Entity> selectedEnt = this.Entities.Where((p) => p.Selected == true).ToList();
            m_pickAnalyser.SelectedSegmentChanged(selectedEnt, EViewports.LeftView);
        }

        /// <summary>
        /// Any grid resize hides all transverse and stiffener tags.
        /// </summary>
        void Grid_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            this.HideAllTransverseTags();
            this.HideAllStiffenerTags();
        }

        /// <summary>
        /// When the host is taller than 1, this nudges its MinHeight to one above its height and
        /// then to one below its new height, running a layout pass after each step. It then clears
        /// MinHeight to 0, which forces the hosted control to be measured again.
        /// </summary>
        void ResizeViewPort()
        {
            this.UpdateLayout();
            if (winFormHost.ActualHeight > 1)
            {
                winFormHost.MinHeight = winFormHost.ActualHeight + 1;
                this.UpdateLayout();
                winFormHost.MinHeight = winFormHost.ActualHeight - 1;
                this.UpdateLayout();
                winFormHost.MinHeight = 0;
                this.UpdateLayout();
            }
        }

        /// <summary>
        /// On load, the main view starts in pick-select mode and zoomed to fit its contents.
        /// </summary>
        void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            m_modeler2dView.ActionMode = actionType.SelectVisibleByPick;
            m_modeler2dView.ZoomFit();
        }

        /// <summary>
        /// The command goes to the pick analyser only when one exists. The cursor changes only when
        /// the command has an entry in m_cursorsDecisionTable, and the default empty name does this
        /// only if the table has an entry for it.
        /// </summary>
        void SetPickCommand(string commandName = "")
        {
            if (m_pickAnalyser != null)
            {
                m_pickAnalyser.SetCommand(commandName);
            }
            if (m_cursorsDecisionTable.ContainsKey(commandName))
            {
                m_cursor = m_cursorsDecisionTable[commandName].Invoke();
                m_modeler2dView.Cursor = m_cursor;
            }
        }

        private void SetViewportParameters(Csrs.Common.EventAggregator.ViewportActionEventArgs args)
        {
            if (m_modeler2dView == null) { return; }

            // Applies to the main view when it has focus, otherwise to the second view; if that
            // view is null, nothing happens.
            TxModeler2DView _viewPort = m_modeler2dView.IsFocused == true ? m_modeler2dView : m_modeler2dSecondView;

            if (_viewPort == null) { return; }

            // The event's ToString() is matched against these names. An unknown name returns
            // without refreshing the viewport.
            switch (args.ToString())
            {
                case "HideAxes":
                    _viewPort.CoordinateSystemIcon.Visible = false;
                    break;
                case "ShowAxes":
                    _viewPort.CoordinateSystemIcon.Visible = true;
                    break;
                case "HideGrid":
                    _viewPort.Grid.Visible = false;
                    break;
                case "ShowGrid":
                    _viewPort.Grid.Visible = true;
                    break;
                case "HideOrigin":
                    _viewPort.OriginSymbol.Visible = false;
                    break;
                case "ShowOrigin":
                    _viewPort.OriginSymbol.Visible = true;
                    break;
                default:
                    return;
            }
            this.RefreshViewport(this, false);
        }

        private void MouseActionEventHandler(string args)
        {
            // Each of the four interaction names must be a key of m_modeDecisionTable. The second
            // view follows only when it exists and its host is visible.
            switch (args)
            {
                case "Zoom":
                case "ZoomByArea":
                case "Select":
                case "Pan":
                    {
                        m_modeler2dView.SetActionMode(m_modeDecisionTable[args]);
                        if (m_modeler2dSecondView != null && this.secondwinFormHost.Visibility == Visibility.Visible)
                        {
                            m_modeler2dSecondView.SetActionMode(m_modeDecisionTable[args]);
                        }
                        break;
                    }
                // FitAll zooms to fit and then sets the action mode to None. Any unlisted name
                // skips both cases and only refreshes.
                case "FitAll":
                    {
                        m_modeler2dView.ZoomFit();
                        m_modeler2dView.ActionMode = actionType.None;
                        if (m_modeler2dSecondView != null && this.secondwinFormHost.Visibility == Visibility.Visible)
                        {
                            m_modeler2dSecondView.ZoomFit();
                            m_modeler2dSecondView.ActionMode = actionType.None;
                        }
                        break;
                    }
            }

            this.RefreshViewport(this, false);
        }
        #endregion
        #endregion
    }
}
