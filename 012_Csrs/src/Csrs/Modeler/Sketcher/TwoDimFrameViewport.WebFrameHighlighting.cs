/*
 * Marks web frames and frame spacings in the 2D frame viewport. It selects their entities, draws a
 * pair of vertical marker lines into a dedicated highlight layer and colours matching number
 * labels red. Behaviour branches on the control's runtime type name, "FrameTableView" or
 * "WebFrameTableView", and on the shared _beVisible flag that the show-all checkbox handler sets.
 * When that flag is on for a web frame table, HighlightWebFrame shows the nine structural part
 * layers instead of marking single frames. Otherwise it clears the old selection, rebuilds the
 * highlight layer and draws fresh markers for each spacing row. HideHighLightLineLayer,
 * ResetLabelColor and deselection together form the reset used by tab changes, the checkbox and
 * RestrictHighlighting.
 */
using devDept.Geometry;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using System;
using System.Data;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using devDept.Graphics;
using devDept.Eyeshot.Labels;





using System.Collections.ObjectModel;

using System.Windows.Forms;
using System.Drawing;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Line = devDept.Eyeshot.Entities.Line;



namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Interaction logic for TwoDimFrameViewport.xaml
    /// </summary>
    public partial class TwoDimFrameViewport : System.Windows.Controls.UserControl, IFrameSketcher
    {
        /// <summary>
        /// Highlights the rows in _webFrameSpacing for the given frame type; _setTab is not read
        /// here. Every branch ends by passing the rows to DisplayAllEntityData.
        /// </summary>
        public void HighlightWebFrame(ObservableCollection<Object> _webFrameSpacing, string _setTab, FrameType _Frametype)
        {
            // Show-all mode on a web frame table replaces per-row marking with the full part
            // layers.
            if (this.GetType().Name == "WebFrameTableView" && this._beVisible)
            {
                this.ShowAllWebFrames(this._beVisible);
            }
            else
            {
                // Deselects every entity first, so only the rows passed in this call end up
                // selected.
                var webFrames = this.m_frame2dView.Entities.ToList<Entity>();
                webFrames.ForEach(p => p.Selected = false);

                // If no entry has this frame type, the default pair yields a null range and
                // nothing is marked. More than one matching entry makes SingleOrDefault throw.
                _webFrameRange = _WFrameRangeDict.SingleOrDefault(Item => Item.Key == _Frametype).Value;

                if (_webFrameRange != null)
                {
                    /// RemoveHighLightlayer
                    HideHighLightLineLayer();

                    /// Recreate 
                    if (!this.m_frame2dView.Layers.Contains(this.highlightLineLayer))
                    {
                        this.m_frame2dView.Layers.Add(this.highlightLineLayer);
                    }

                    foreach (var _group in _webFrameSpacing)
                    {
                        var _webFSpacing = _group as WebFrameSpacing;

                        // An entity matches when its Tag's WebFrameID equals the row's ID and its
                        // WebFrameNumber equals the row's RowID. For example, ID 3 with RowID 5
                        // picks the entities tagged 3 and 5. The query is deferred, so
                        // FirstOrDefault, LastOrDefault and ToList each re-run it over the current
                        // entity list.
                        var _edges = this.m_frame2dView.Entities
                            .Where(p => p.EntityData != null && p.EntityData is TwoDimFrameViewport.EntityData && ((EntityData)p.EntityData).Tag != null
                            && Convert.ToInt32(this.GetPropertyValue(((EntityData)p.EntityData).Tag as object, "WebFrameID")) == _webFSpacing.ID.Value
                            && Convert.ToInt32(this.GetPropertyValue(((EntityData)p.EntityData).Tag as object, "WebFrameNumber")) == _webFSpacing.RowID.Value);




                        // To Draw highliting Lines
                        var startLine = _edges.FirstOrDefault();
                        // The first and last matches bound the span. With a single match both are
                        // the same entity, so both markers share one X.
                        var endLine = _edges.LastOrDefault();
                        if (startLine != null && endLine != null)
                        {
                            DrawHighlightLine(startLine, endLine);
                        }


                        // Selects all matched edges, not just the two ends.
                        _edges.ToList().ForEach(p => p.Selected = true);

                        // Also selects the last Line in the whole view. When DrawHighlightLine has
                        // just added its pair, that is the right-hand marker.
                        var lastline = this.m_frame2dView.Entities
                          .Where(p => p is Line).LastOrDefault();
                        if (lastline != null)
                        {
                            lastline.Selected = true;
                        }

                    }
                }
            }
            this.DisplayAllEntityData(_webFrameSpacing);


        }


        /// <summary>
        /// Draws two vertical markers below the given lines, on the highlight layer. Nothing is
        /// drawn unless both entities are Lines and the type name is one of the two table views.
        /// </summary>
        public void DrawHighlightLine(Entity _startLine, Entity _endLine)
        {

            if (_startLine is Line && _endLine is Line)
            {

                // Both markers start from each line's StartPoint, not from its end.
                Point2D _startPoint = (_startLine as Line).StartPoint;
                Point2D _endPoint = (_endLine as Line).StartPoint;

                if (this.GetType().Name == "FrameTableView")
                {

                    // Drops straight down to 2 below ReferenceY. With a start point of (40, 15)
                    // and ReferenceY 0, the marker runs from (40, 15) to (40, -2).
                    Line leftLine = new Line(_startPoint.X, _startPoint.Y, _startPoint.X, ReferenceY - 2);
                    leftLine.EntityData = new EntityData();
                    Line rightLine = new Line(_endPoint.X, _endPoint.Y, _endPoint.X, ReferenceY - 2);



                    // The marker's layer index is looked up at add time, which relies on
                    // HighlightWebFrame having re-added the highlight layer.
                    this.m_frame2dView.Entities.Add(leftLine, this.m_frame2dView.Layers.IndexOf(this.highlightLineLayer));
                    this.m_frame2dView.Entities.Add(rightLine, this.m_frame2dView.Layers.IndexOf(this.highlightLineLayer));


                    // The FrameSpacingNo values are turned into text to match labels. A
                    // FrameSpacingNo of 12 finds the label reading "12".
                    int _startNo = Convert.ToInt32((_startLine.EntityData as TwoDimFrameViewport.EntityData).FrameSpacingNo);
                    int _endNo = Convert.ToInt32((_endLine.EntityData as TwoDimFrameViewport.EntityData).FrameSpacingNo);

                    // Earlier red labels go back to normal first, so only this pair stays red.
                    ResetLabelColor();

                    // If several labels share the text, the last one in the list is coloured.
                    var startLabel = this.m_frame2dView.Labels.LastOrDefault(lbl => lbl is TextOnly && ((TextOnly)lbl).Text == _startNo.ToString());
                    var endLabel = this.m_frame2dView.Labels.LastOrDefault(lbl => lbl is TextOnly && ((TextOnly)lbl).Text == _endNo.ToString());
                    if (startLabel != null)
                    {
                        (startLabel as TextOnly).Color = System.Drawing.Color.Red;
                    }
                    if (endLabel != null)
                    {
                        (endLabel as TextOnly).Color = System.Drawing.Color.Red;
                    }

                }
                // This is an independent check, not an else. Web frame markers go 10 below
                // ReferenceY and no labels are recoloured.
                if (this.GetType().Name == "WebFrameTableView")
                {
                    Line leftLine = new Line(_startPoint.X, _startPoint.Y, _startPoint.X, ReferenceY - 10);
                    leftLine.EntityData = new EntityData();
                    Line rightLine = new Line(_endPoint.X, _endPoint.Y, _endPoint.X, ReferenceY - 10);

                    this.m_frame2dView.Entities.Add(leftLine, this.m_frame2dView.Layers.IndexOf(this.highlightLineLayer));
                    this.m_frame2dView.Entities.Add(rightLine, this.m_frame2dView.Layers.IndexOf(this.highlightLineLayer));

                }
            }

        }

        /// <summary>
        /// Clears every trace of highlighting: label colours, the marker layer and the selection on
        /// the ruler and the nine part layers. Entities on other layers keep their selection.
        /// </summary>
        public void RestrictHighlighting()
        {

            ResetLabelColor();

            // RemoveHighLightlayer
            HideHighLightLineLayer();



            // Each loop deselects the entities on one layer, found by comparing each entity's
            // LayerIndex with that layer's current index. Indexing Entities by IndexOf(_entity)
            // reaches the same entity.
            foreach (var _entity in this.m_frame2dView.Entities.Where(p => (p.LayerIndex == this.m_frame2dView.Layers.IndexOf(this.rulerLayer))))
            {
                this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(_entity)].Selected = false;
            }
            foreach (var _entity in this.m_frame2dView.Entities.Where(p => (p.LayerIndex == this.m_frame2dView.Layers.IndexOf(this.floorLayer))))
            {
                this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(_entity)].Selected = false;
            }
            foreach (var _entity in this.m_frame2dView.Entities.Where(p => (p.LayerIndex == this.m_frame2dView.Layers.IndexOf(this.hopperLayer))))
            {
                this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(_entity)].Selected = false;
            }
            foreach (var _entity in this.m_frame2dView.Entities.Where(p => (p.LayerIndex == this.m_frame2dView.Layers.IndexOf(this.sideShellLayer))))
            {
                this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(_entity)].Selected = false;
            }
            foreach (var _entity in this.m_frame2dView.Entities.Where(p => (p.LayerIndex == this.m_frame2dView.Layers.IndexOf(this.topsideLayer))))
            {
                this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(_entity)].Selected = false;
            }
            foreach (var _entity in this.m_frame2dView.Entities.Where(p => (p.LayerIndex == this.m_frame2dView.Layers.IndexOf(this.ductKeelLayer))))
            {
                this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(_entity)].Selected = false;
            }
            foreach (var _entity in this.m_frame2dView.Entities.Where(p => (p.LayerIndex == this.m_frame2dView.Layers.IndexOf(this.aftForeDeckLayer))))
            {
                this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(_entity)].Selected = false;
            }
            foreach (var _entity in this.m_frame2dView.Entities.Where(p => (p.LayerIndex == this.m_frame2dView.Layers.IndexOf(this.aftForeSideLayer))))
            {
                this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(_entity)].Selected = false;
            }
            foreach (var _entity in this.m_frame2dView.Entities.Where(p => (p.LayerIndex == this.m_frame2dView.Layers.IndexOf(this.lowerStoolLayer))))
            {
                this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(_entity)].Selected = false;
            }
            foreach (var _entity in this.m_frame2dView.Entities.Where(p => (p.LayerIndex == this.m_frame2dView.Layers.IndexOf(this.upperStoolLayer))))
            {
                this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(_entity)].Selected = false;
            }
        }

        /// <summary>
        /// Sets part-layer visibility from the view type and _beVisible. Web frame tables in
        /// show-all mode show the nine layers; every other case hides them.
        /// </summary>
        public void HideLayers()
        {
            // Any type other than WebFrameTableView hides the layers whatever _beVisible holds.
            if (this.GetType().Name != "WebFrameTableView" || (this.GetType().Name == "WebFrameTableView" && !this._beVisible))
            {
                this.floorLayer.Visible = false;
                this.hopperLayer.Visible = false;
                this.sideShellLayer.Visible = false;
                this.topsideLayer.Visible = false;
                this.upperStoolLayer.Visible = false;
                this.lowerStoolLayer.Visible = false;
                this.ductKeelLayer.Visible = false;
                this.aftForeDeckLayer.Visible = false;
                this.aftForeSideLayer.Visible = false;


            }
            else if (this.GetType().Name == "WebFrameTableView" && this._beVisible)
            {
                this.floorLayer.Visible = true;
                this.hopperLayer.Visible = true;
                this.sideShellLayer.Visible = true;
                this.topsideLayer.Visible = true;
                this.upperStoolLayer.Visible = true;
                this.lowerStoolLayer.Visible = true;
                this.ductKeelLayer.Visible = true;
                this.aftForeDeckLayer.Visible = true;
                this.aftForeSideLayer.Visible = true;
            }

            // Leaving show-all on a web frame table also drops the remaining highlights.
            if (this.GetType().Name == "WebFrameTableView" && !this._beVisible)
            {
                RestrictHighlighting();
            }
        }

        /// <summary>
        /// Removes the marker layer from the viewport. When the layer is absent the method returns
        /// early, so repeated calls are harmless.
        /// </summary>
        public void HideHighLightLineLayer()
        {
            int _index = this.m_frame2dView.Layers.IndexOf(this.highlightLineLayer);
            if (_index < 0)
            {
                return;
            }
            // DeleteLayer gets the index while the layer is still in the list. RemoveAt then takes
            // it out of Layers.
            DeleteLayer(_index);
            this.m_frame2dView.Layers.RemoveAt(_index);
        }

        /// <summary>
        /// Checkbox handler. It stores the box state in the shared _beVisible field, which
        /// HighlightWebFrame and HideLayers read later.
        /// </summary>
        private void ShowAllWebFrames(object sender, EventArgs e)
        {
            System.Windows.Forms.CheckBox chkbtn = sender as System.Windows.Forms.CheckBox;

            _beVisible = Convert.ToBoolean(chkbtn.Checked);

            ShowAllWebFrames(_beVisible);
            // HideLayers then re-applies visibility by view type. For views other than
            // WebFrameTableView this hides the layers even when the box is checked.
            HideLayers();
        }

        /// <summary>
        /// The parameter shadows the _beVisible field. It drives m_isActiveHighlight and the nine
        /// layers' visibility.
        /// </summary>
        private void ShowAllWebFrames(bool _beVisible)
        {
            m_isActiveHighlight = _beVisible;
            this.floorLayer.Visible = _beVisible;
            this.hopperLayer.Visible = _beVisible;
            this.sideShellLayer.Visible = _beVisible;
            this.topsideLayer.Visible = _beVisible;
            this.upperStoolLayer.Visible = _beVisible;
            this.lowerStoolLayer.Visible = _beVisible;
            this.ductKeelLayer.Visible = _beVisible;
            this.aftForeDeckLayer.Visible = _beVisible;
            this.aftForeSideLayer.Visible = _beVisible;
            // This tests the checkbox itself, not the parameter. A call from HighlightWebFrame
            // therefore follows the box's current state.
            if (_showAllCheckbox.Checked)//Checked
            {
                ResetLabelColor();
                HideHighLightLineLayer();
                this.m_frame2dView.Entities.ToList<Entity>().ForEach(p => p.Selected = false);
                // Ruler entities are deselected again after the full deselect above.
                foreach (var _entity in this.m_frame2dView.Entities.Where(p => (p.LayerIndex == this.m_frame2dView.Layers.IndexOf(this.rulerLayer))))
                {
                    this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(_entity)].Selected = false;
                }
            }
            this.DisplayVisibleWebFrameEntity(_beVisible);
            // An unchecked box ends with the restricted reset, which also restores label colours
            // and drops the marker layer.
            if (!_showAllCheckbox.Checked)//Unchecked
            {
                RestrictHighlighting();
            }
        }

        /// <summary>
        /// Turns on the layer or layers named by the current tab, matching its trimmed text. It
        /// only makes layers visible and never hides others. A null tab or an unknown name changes
        /// nothing.
        /// </summary>
        private void ShowCurrentLayer()
        {
            if (this._setTab != null)
            {

                // "Upper/Lower Stool" and "Aft/Fore Part" each cover two layers, so both are
                // turned on.
                switch (this._setTab.Trim())
                {
                    case "Floor":
                        {
                            this.floorLayer.Visible = true;
                            return;
                        }
                    case "Hopper":
                        {
                            this.hopperLayer.Visible = true;
                            return;
                        }
                    case "Side":
                        {
                            this.sideShellLayer.Visible = true;
                            return;
                        }
                    case "Deck/Topside":
                        {
                            this.topsideLayer.Visible = true;
                            return;
                        }
                    case "Upper/Lower Stool":
                        {
                            this.lowerStoolLayer.Visible = true;
                            this.upperStoolLayer.Visible = true;
                            return;
                        }
                    case "Duct Keel":
                        {
                            this.ductKeelLayer.Visible = true;
                            return;
                        }
                    case "Aft/Fore Part":
                        {
                            this.aftForeDeckLayer.Visible = true;
                            this.aftForeSideLayer.Visible = true;
                            return;
                        }
                    default:
                        {
                            break;
                        }
                }
            }
        }

        /// <summary>
        /// Passes straight to the viewport's Refresh so it redraws.
        /// </summary>
        public void ReFresh()
        {
            this.m_frame2dView.Refresh();
        }

        /// <summary>
        /// Stores the chosen tab, which ShowCurrentLayer reads. It then removes the marker layer,
        /// deselects all entities and resets label colours, so highlights from the previous tab do
        /// not carry over.
        /// </summary>
        public void UpdatetabSelected(string p_tabSelected)
        {
            this._setTab = p_tabSelected;

            HideHighLightLineLayer();
            this.m_frame2dView.Entities.ToList<Entity>().ForEach(p => p.Selected = false);
            ResetLabelColor();
        }
    }
}
