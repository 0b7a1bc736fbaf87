/*
 * Builds and highlights a horizontal frame ruler in a 2D Eyeshot viewport. CreateRuler clears the
 * ruler layer and walks the frame spacing groups. It steps an x position leftward for negative
 * frames and rightward for non-negative ones, and calls DrawFrame for each frame, which adds tick
 * lines and collects text labels in _rulerLabels. The labels are pushed to the viewport in one
 * batch at the end. FrameHighlighting keeps a selection list per tab (_lstFL1 to _lstFL3) and
 * sends spacing selections to HighLightSpacing, which rebuilds the highlight layer and selects
 * separator lines. The shared _canDraw flag, once cleared by a zero spacing, suppresses all
 * further DrawFrame output until the next rebuild.
 */
using System;
using Csrs.Common.StructuralObjects;
using devDept.Eyeshot;
using devDept.Graphics;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using Csrs.DataModel.Entities;
using System.Drawing;
using devDept.Geometry;
using System.Windows.Controls;
using System.Linq;
using System.Collections.Generic;
using Csrs.Common;
using System.Collections.ObjectModel;
using Point3D = devDept.Geometry.Point3D;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler.Sketcher
{
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        /// <summary>
        /// Rebuilds the whole ruler from the spacing groups: it clears old ticks, lays out frame
        /// positions, draws the negative and then the non-negative ticks, adds the labels,
        /// optionally zooms, and regenerates the view.
        /// </summary>
        public void CreateRuler(ObservableCollectionExtention<FrameSpacing> FrameSpCollection)
        {
            //Find Ruler layer in the available layer collection.
            int layerIndex = m_frame2dView.Layers.IndexOf(rulerLayer);

            // Only the entities on the ruler layer are removed; the layer itself stays, so the
            // IndexOf lookups in DrawFrame still resolve.
            DeleteLayer(layerIndex);

            ResetFrameRuler(_rulerLabels);

            // Reset on every rebuild; a group with zero spacing below sets it false, and from then
            // on every DrawFrame call in this rebuild, including those for later groups, draws
            // nothing.
            _canDraw = true;


            for (int _indx = 0; _indx < FrameSpCollection.Count(); _indx++)
            {
                SetXYCooridnatesOfFrame(FrameSpCollection.ElementAt(_indx).RowID.Value, _indx);
            }

            DrawFrameRuler(FrameSpCollection);
            int count = FrameSpacingCollection.Where(p => p.StartFrame.Nvalue <= 0).Count() + 1;
            // Start of the negative side; each drawn negative frame moves this x coordinate left
            // by its group's spacing divided by 1000.
            double y = GetScaleFactorFromSlider() / 1000.0d + ReferenceX;
            // Ordering by end frame descending visits the group nearest zero first, so x keeps
            // decreasing as frames get more negative.
            foreach (var _frameGroup in FrameSpacingCollection.Where(p => p.StartFrame.Nvalue < 0).OrderByDescending(p=>p.EndFrame.Nvalue))
            {
                if (_frameGroup.Spacing.Nvalue != 0)
                {
                    // The loop includes StartFrame; for example start -3 and end 2 visits 2, 1, 0,
                    // -1, -2, -3, and only the negative ones can draw.
                    for (int frame = _frameGroup.EndFrame.Nvalue ?? 0; frame > _frameGroup.StartFrame.Nvalue - 1; frame--)
                    {
                        // Rows other than the first skip their own StartFrame; the RowID 0 row
                        // (else branch) draws every negative frame. With spacing 500, frames -1,
                        // -2 and -3 land at y-0.5, y-1.0 and y-1.5.
                        if (frame < 0 && _frameGroup.RowID.Value != 0)
                        {
                            if (frame != _frameGroup.StartFrame.Nvalue)
                            {
                                EntityData d1 = new EntityData();
                                // ActualFrmDoorSpacing holds the 1-based row number and
                                // ActualPixelDoorSpacing the frame number; the tag marks the tick
                                // as a ruler entity.
                                d1.ActualFrmDoorSpacing = _frameGroup.RowID.Value + 1;
                                d1.ActualPixelDoorSpacing = frame;
                                d1.Tag = "FrameRuler";
                                y = y - (_frameGroup.Spacing.Nvalue ?? 0) / 1000.0d;
                                DrawFrame(frame, y, d1);
                            }
                        }
                        else if (frame < 0)
                        {
                            EntityData Frame = new EntityData();
                            Frame.ActualFrmDoorSpacing = _frameGroup.RowID.Value + 1;
                            Frame.ActualPixelDoorSpacing = frame;
                            Frame.Tag = "FrameRuler";
                            y = y - (_frameGroup.Spacing.Nvalue ?? 0) / 1000.0d;
                            DrawFrame(frame, y, Frame);
                        }
                    }
                }
                else
                {
                    _canDraw = false;
                }

            }
            // The positive side restarts from a fixed base of the slider value divided by 1000
            // plus 60, whatever x the negative side ended at.
            y = GetScaleFactorFromSlider() / 1000.0d + 60;
            foreach (var _frameGroup in FrameSpacingCollection.Where(p => p.EndFrame.Nvalue >= 0))
            {

                if (_frameGroup.Spacing.Nvalue != 0)
                {
                    // Groups that start negative and end at zero or above appear in both loops;
                    // here their negative frames fall through both branches and draw nothing.
                    for (int frame = _frameGroup.StartFrame.Nvalue ?? 0; frame < _frameGroup.EndFrame.Nvalue + 1; frame++)
                    {
                        // Frame 0 is drawn at the base x without stepping, so frame 1 sits one
                        // spacing to its right.
                        if (frame == 0)
                        {
                            EntityData d1 = new EntityData();
                            d1.ActualFrmDoorSpacing = _frameGroup.RowID.Value + 1;
                            d1.ActualPixelDoorSpacing = 0;
                            d1.Tag = "FrameRuler";
                            DrawFrame(0, y, d1);
                        }

                        // The group's StartFrame is skipped, so a frame that ends one group and
                        // starts the next is stepped and drawn once. For example, group 0..3 with
                        // spacing 600 puts 1, 2, 3 at +0.6, +1.2, +1.8; a following group 3..5
                        // with spacing 700 skips 3 and puts 4 and 5 at +2.5 and +3.2.
                        if (frame > 0 && frame != _frameGroup.StartFrame.Nvalue)
                        {
                            EntityData Frame = new EntityData();
                            Frame.ActualFrmDoorSpacing = _frameGroup.RowID.Value + 1;
                            Frame.ActualPixelDoorSpacing = frame;
                            Frame.Tag = "FrameRuler";
                            y = y + (_frameGroup.Spacing.Nvalue ?? 0) / 1000.0d;
                            DrawFrame(frame, y, Frame);
                        }
                    }
                }
                else
                {
                    _canDraw = false;
                }
                count++;
            }
            // DrawFrame only collects labels; they become visible here in one batch.
            m_frame2dView.Labels.AddRange(_rulerLabels);
            // The custom zoom is applied on the first build or in the frame table view; other
            // rebuilds leave the zoom untouched by this method.
            if (CurrentView == "FrameTableView" || !_rulerLoaded)
            {
                //zoom Window of ruler with deffault zoom area
                CreateCustomZoomArea();
                _rulerLoaded = true;
            }
            //Regen and invalidate frame table.
            RegenFrameTableUI();
        }


        /// <summary>
        /// Draws one ruler tick at x = space for frame i and stores _frameGroup as the tick's
        /// entity data. Ticks run from y 10 down to 6 for multiples of ten and down to 8 otherwise.
        /// </summary>
        public void DrawFrame(int i, double space, EntityData _frameGroup)
        {
            //Draw Ruler points in between ruler.
            var currFrame = i;
            if (_canDraw)
            {
                // C# remainder keeps the sign, so -10 % 10 is 0 and negative multiples of ten also
                // get long ticks and labels; frame 25 gives 5 and a short, unlabeled tick.
                if (currFrame % 10 == 0 || currFrame == 0)
                {
                    Line line = new Line(space, 10d, space, 6d);
                    if (CurrentView != string.Empty)
                    {
                        line.Selectable = true;
                    }
                    int LayerIndex = m_frame2dView.Layers.IndexOf(rulerLayer);
                    // Duplicate guard: if a line on the ruler layer already starts at exactly this
                    // x (exact double equality), nothing is added, so one position never gets two
                    // ticks or two labels.
                    var lineCount = m_frame2dView.Entities.Count(x => x is Line tick && tick.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer) && tick.StartPoint.X == space);
                    if (lineCount <= 0){
                            m_frame2dView.Entities.Add(line, m_frame2dView.Layers.IndexOf(rulerLayer));
                        line.EntityData = _frameGroup;
                        line.Regen(.01);

                        //Draw Ruler label (Text) on respected points.
                        Point3D labelPoint = new Point3D(space - .5, 0.85 * 20f);
                        string text = currFrame.ToString();
                        // The label is centred on the tick's lower end, two units below it at y 4.
                        TextOnly XLabel = new TextOnly(line.EndPoint.X, line.EndPoint.Y - 2d, 0, text, _textonlyFont, Color.Black, ContentAlignment.MiddleCenter);
                        _rulerLabels.Add(XLabel);
                    }
                }
                else
                {
                    Line line = new Line(space, 10d, space, 8d);
                    if (CurrentView != string.Empty)
                    {
                        line.Selectable = true;
                    }
                    // The short tick is regenerated before the duplicate check, so this happens
                    // even when the line is then discarded.
                    line.Regen(.01);
                    var lineCount = m_frame2dView.Entities.Count(x => x is Line tick && tick.LayerIndex == m_frame2dView.Layers.IndexOf(rulerLayer) && tick.StartPoint.X == space);
                    if (lineCount <= 0)
                    {
                            m_frame2dView.Entities.Add(line, m_frame2dView.Layers.IndexOf(rulerLayer));
                        line.EntityData = _frameGroup;
                    }
                }
            }
        }

        /// <summary>
        /// Method to delete and entire layer groups.
        /// </summary>
        public void DeleteLayer(int Lindex)
        {

            //Get all the entities of the layer list.
            List<Entity> l1Group = m_frame2dView.Entities.Where(x => x.LayerIndex == Lindex).ToList();
            // The matches are copied to a list first so the entity collection is not modified
            // while the query is still enumerating it.
            if (l1Group != null && l1Group.Count > 0)
            {
                //Remove the entities which are bound to the layer.
                l1Group.ForEach(p => m_frame2dView.Entities.Remove(p));
            }
        }

        /// <summary>
        /// Updates frame highlighting for the selection on tab _selTab. Without Ctrl, all entity
        /// selection and every per-tab list is cleared first; with Ctrl, the lists of other tabs
        /// are kept and accumulate.
        /// </summary>
        public void FrameHighlighting(ObservableCollection<object> _lstFrameSpacing, string _selTab, bool _isCtrlPressed)
        {
            if (!_isCtrlPressed)
            {
                m_frame2dView.Entities.ToList().ForEach(p => p.Selected = false);
                //Find the index of highlight line layer.
                int layerIndex = m_frame2dView.Layers.IndexOf(highlightLineLayer);
                DeleteLayer(layerIndex);
                if (_lstFL1 != null)
                {
                    _lstFL1.Clear();
                }

                if (_lstFL2 != null)
                {
                    _lstFL2.Clear();
                }

                if (_lstFL3 != null)
                {
                    _lstFL3.Clear();
                }
            }
            // Spacing selections take a separate path and return early, so the per-tab lists and
            // the caller's collection stay unchanged.
            if (_selTab == "FS")
            {
                HighLightSpacing(_lstFrameSpacing);
                return;
            }
            else if (_selTab == "FL1")
            {
                if (_lstFL1 != null)
                {
                    _lstFL1.Clear();
                }

                _lstFL1.AddRange(_lstFrameSpacing);
            }
            else if (_selTab == "FL2")
            {
                if (_lstFL2 != null)
                {
                    _lstFL2.Clear();
                }

                _lstFL2.AddRange(_lstFrameSpacing);
            }
            else if (_selTab == "FL3")
            {
                if (_lstFL3 != null)
                {
                    _lstFL3.Clear();
                }

                _lstFL3.AddRange(_lstFrameSpacing);
            }
            // The caller's collection is overwritten: after the call it holds the combined FL1,
            // FL2 and FL3 selections in that order. A tab name that matches no branch still
            // rebuilds it from the three lists.
            _lstFrameSpacing.Clear();

            //populate FrameSpacing if exist in any of the extension frames
            if (_lstFL1 != null)
            {
                _lstFrameSpacing.AddRange(_lstFL1);
            }

            if (_lstFL2 != null)
            {
                _lstFrameSpacing.AddRange(_lstFL2);
            }
            if (_lstFL3 != null)
            {
                _lstFrameSpacing.AddRange(_lstFL3);
            }
            HighLightFrameTypes(_lstFrameSpacing);
        }

        /// <summary>
        /// Deselects every entity in the viewport and refreshes the frame table.
        /// </summary>
        public void ClearFrameTableSelection()
        {
            m_frame2dView.Entities.ToList().ForEach(p => p.Selected = false);
            RefreshFrameTableUI();
        }

        /// <summary>
        /// Highlights the selected spacing rows. It clears and re-adds the highlight layer, then
        /// draws one highlight line per row between two separator lines and selects all separator
        /// entities.
        /// </summary>
        private void HighLightSpacing(ObservableCollection<Object> _lstFrameSpacing)
        {
            if (FrameSpacingCollection != null)
            {
                //Find the index of highlight line layer.
                int layerIndex = m_frame2dView.Layers.IndexOf(highlightLineLayer);
                DeleteLayer(layerIndex);

                // On the first call the layer may be absent, so the earlier IndexOf finds nothing
                // to delete and the layer is added here.
                if (!m_frame2dView.Layers.Contains(highlightLineLayer))
                {
                    m_frame2dView.Layers.Add(highlightLineLayer);
                }
                //Update the highlighting of the frame.
                RefreshFrameTableUI();

                foreach (var frame in _lstFrameSpacing)
                {
                    var _fsGroup = frame as FrameSpacing;

                    var _indx = FrameSpacingCollection.IndexOf(_fsGroup);

                    // This is a lazy query over the viewport entities, so FirstOrDefault,
                    // LastOrDefault and the later ForEach each re-run it against the current
                    // collection.
                    var filteredLines = m_frame2dView.Entities.Where(x => ((EntityData)x.EntityData) != null && x.EntityData != null &&
                       ((EntityData)x.EntityData).Tag == FRAME_SYMBOL_LEGEND.FRM_SEPARATOR).AsEnumerable();
                    // Sorting by row number descending makes the first item the separator with the
                    // highest row and the last the one with the lowest; a missing row number sorts
                    // as 0.
                    filteredLines = filteredLines.OrderByDescending(p => ((((EntityData)p.EntityData).ActualFrmDoorSpacing ?? 0)));
                    //Pick start line and end lines with required attributes.
                    var _startLine = filteredLines.FirstOrDefault();
                    var _endLine = filteredLines.LastOrDefault();
                    Entity _sline = null;
                    Entity _eLine = null;
                    if (_fsGroup.Spacing.Nvalue.HasValue && _startLine != null)
                    {
                        // && binds tighter than ||, so any row at index 0 or any row running from
                        // frame 0 to a positive end uses both end separators; other rows pair the
                        // top separator with the first Line in the viewport.
                        if (((_fsGroup).StartFrame.Nvalue) < 0 && ((_fsGroup).EndFrame.Nvalue) < 0 && _indx == 0
                         || ((_fsGroup).EndFrame.Nvalue) > 0 && ((_fsGroup).StartFrame.Nvalue) == 0 || _indx == 0)
                        {
                            _sline = m_frame2dView.Entities[m_frame2dView.Entities.IndexOf(_startLine)];
                            _eLine = m_frame2dView.Entities[m_frame2dView.Entities.IndexOf(_endLine)];
                        }
                        else
                        {
                            _sline = m_frame2dView.Entities[m_frame2dView.Entities.IndexOf(_startLine)];
                            _eLine = m_frame2dView.Entities.FirstOrDefault(p => p.GetType().Name.ToString() == "Line");
                        }
                        // The type-name check matches only the exact Line class; a non-Line pick
                        // is swapped for the first Line entity in the viewport.
                        if (_sline != null && _sline.GetType().Name.ToString() != "Line")
                        {
                            _sline = m_frame2dView.Entities.FirstOrDefault(p => p.GetType().Name.ToString() == "Line");
                        }
                        if (_eLine != null && _eLine.GetType().Name.ToString() != "Line")
                        {
                            _eLine = m_frame2dView.Entities.FirstOrDefault(p => p.GetType().Name.ToString() == "Line");
                        }
                    }
                    if (_sline != null && _endLine != null && _eLine != null)
                    {
                        //Draw highlight line for selected row and col.
                        DrawHighlightLine(_eLine, _sline);
                        _sline.Selected = true;
                        _eLine.Selected = true;
                    }
                    // Every separator entity is selected for each row, whether or not a highlight
                    // line was drawn.
                    filteredLines.ToList().ForEach(p => p.Selected = true);

                    var _extendEntities = m_frame2dView.Entities.Where(p => (p is Line) && p.EntityData != null && ((EntityData)p.EntityData).Tag == FRAME_SYMBOL_LEGEND.FRM_SEGMENT);
                }
                //Regen and invalidate frame table.
                UpdateViewport();
            }
            // Runs even when FrameSpacingCollection is null and nothing was highlighted.
            FrameTableCopyUI();
        }
    }
}
