/*
 * Switches the 2D frame viewport between screens and reacts to picks made in it.
 * UpdateWebFrameScreenSelected stores the screen name in Navigate2fLevel2DFTScreenSelected.
 * ProcessLayers, the Display methods and the selection handler all branch on that stored string,
 * so it has to be set before they run. Each Display method hides every layer, shows the set its
 * screen needs and calls SelectBHD to decide which bulkhead lines can be picked. The selection
 * handler reads the first picked entity's EntityData and passes its zone, frame, dimension type
 * and number type to the handler for the current screen.
 */
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Eyeshot.Labels;
using devDept.Eyeshot.Entities;
using System;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Controls;
using devDept.Serialization;
using Csrs.DataModel;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Interaction logic for the two-dimensional frame viewport.
    /// </summary>
    public partial class TwoDimFrameViewport : System.Windows.Controls.UserControl, IFrameSketcher
    {
        #region Web Frame Table view screen
        public void UpdateWebFrameScreenSelected(string p_webframeScreenSelected)
        {
            // Clears the previous screen's highlight entities before anything else, so an old
            // highlight is not carried onto the new screen.
            this.DeleteLayerEntities(m_frame2dView.Layers.IndexOf(highlightLineLayer));


            // Drops any selection left from the previous screen, so the new screen starts with
            // nothing picked.
            m_frame2dView.Entities.ToList().ForEach(p => p.Selected = false);
            this.ddDimSettings();
            // DisplayWFTLayers reads this value to choose between its web frame and cargo
            // branches, so it is assigned before any Display method runs.
            this.Navigate2fLevel2DFTScreenSelected = p_webframeScreenSelected;
            // Collapsed up front so each screen starts with the show-all checkbox hidden.
            winFormHostcheckbox.Visibility = Visibility.Collapsed;
            this.SetLayerVisibleBasedOnShowAll();
            this.ApplyTheme();
            // Frame table labels are built for every screen except BulkheadInformation, including
            // the empty-name reset case.
            if (this.Navigate2fLevel2DFTScreenSelected != "BulkheadInformation")
            {
                this.Create2fLevel2DFTLabel();
            }
            // The first four screen names are compared exactly, while the cargo group compares
            // trimmed names, so a name padded with spaces can only match the cargo group.
            if (this.Navigate2fLevel2DFTScreenSelected == "FrameTableView")
            {
                // On FrameTableView, ruler entities are made pickable; the next three screens set
                // the same entities to unselectable.
                foreach (Entity item in this.m_frame2dView.Entities.Where(p => p.LayerIndex == this.m_frame2dView.Layers.IndexOf(rulerLayer)))
                {
                    this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(item)].Selectable = true;
                }
                this.DisplayFTLayers();
            }
            else if (this.Navigate2fLevel2DFTScreenSelected == "BulkHeadFrameTableView")
            {
                // The zoom-fit layer is emptied on every named screen except FrameTableView.
                this.DeleteLayerEntities(m_frame2dView.Layers.IndexOf(zoomFitLayer));
                foreach (Entity item in this.m_frame2dView.Entities.Where(p => p.LayerIndex == this.m_frame2dView.Layers.IndexOf(rulerLayer)))
                {
                    this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(item)].Selectable = false;
                }

                this.DisplayBHFTLayers();
            }
            else if (this.Navigate2fLevel2DFTScreenSelected == "WebFrameTableView")
            {
                this.DeleteLayerEntities(m_frame2dView.Layers.IndexOf(zoomFitLayer));
                foreach (Entity item in this.m_frame2dView.Entities.Where(p => p.LayerIndex == this.m_frame2dView.Layers.IndexOf(rulerLayer)))
                {
                    this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(item)].Selectable = false;
                }
                DisplayWFTLayers();

            }
            else if (this.Navigate2fLevel2DFTScreenSelected == "BulkheadInformation")
            {
                this.DeleteLayerEntities(m_frame2dView.Layers.IndexOf(zoomFitLayer));
                foreach (Entity item in this.m_frame2dView.Entities.Where(p => p.LayerIndex == this.m_frame2dView.Layers.IndexOf(rulerLayer)))
                {
                    this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(item)].Selectable = false;
                }
                this.DisplayBHDinfoLayers();

            }
            else if (this.Navigate2fLevel2DFTScreenSelected.Trim() == "CargoHoldView" 
                || this.Navigate2fLevel2DFTScreenSelected.Trim() == "CargoTankView"
                || this.Navigate2fLevel2DFTScreenSelected.Trim() == "SteelCoilView"
                || this.Navigate2fLevel2DFTScreenSelected.Trim() == "DraughtView")
            {
                // CargoTankView reuses the bulkhead frame table layers, while the other three
                // cargo screens reuse the web frame layers. Because the name is not
                // WebFrameTableView, DisplayWFTLayers then also shows the cargo profile layer.
                if (this.Navigate2fLevel2DFTScreenSelected.Trim() == "CargoTankView")
                {
                    DisplayBHFTLayers();                    
                }
                else
                {
                    DisplayWFTLayers();
                }
                // All four cargo screens finish with the cargo view setup, after their layers are
                // chosen.
                this.Set2DViewForCargoHoldViews();
            }
            else if (this.Navigate2fLevel2DFTScreenSelected == string.Empty)
            {
                // An empty screen name resets to the initial layers and makes every entity
                // unselectable, so nothing can be picked until a screen is chosen.
                this.DisplayInitialLayers();
                winFormHostcheckbox.Visibility = Visibility.Collapsed;
                this.m_frame2dView.Entities.ToList().ForEach(p => p.Selectable = false);

            }
            // Snapshots the show-all checkbox; the selection handler reads this flag to decide
            // whether a pick on the web frame screen goes to SelectWebFrameBulkheads.
            _beVisible = _showAllCheckbox.Checked;
            this.UpdateBHDSelectable();
        }

        /// <summary>
        /// Methods to display the webFrame Layers
        /// </summary>
        private void DisplayWFTLayers()
        {
            // Hiding every layer first means only the layers set below, plus any that the called
            // helpers change, end up visible.
            foreach (Layer layer in m_frame2dView.Layers)
            {
                layer.Visible = false;
            }
            bhdLayerProfile.Visible = true;
            profileviewLayer.Visible = true;
            midSectionSymbol.Visible = true;
            representationLayer.Visible = true;
            rulerLayer.Visible = true;
            highlightLineLayer.Visible = true;
            zoomFitLayer.Visible = true;

            // Bulkhead lines cannot be picked on the web frame and cargo screens.
            SelectBHD(false);

            // On the web frame screen, bulkhead visibility follows the show-all checkbox; on the
            // cargo screens, the cargo profile layer is shown and the checkbox stays hidden.
            if (this.Navigate2fLevel2DFTScreenSelected.Trim() == "WebFrameTableView")
            {
                SetBHDVisible(_showAllCheckbox.Checked);
            }
            else
            {
                cargoLayerProfile.Visible = true;
                winFormHostcheckbox.Visibility = Visibility.Collapsed;
            }

            this.NoteLableinProjectedView(_dhotBulkHeadLabels);
            this.NoteLableinProjectedView(_planeViewLabel);
            // The frame location layer is turned on last, after the label calls.
            frameLocationLayer.Visible = true;
        }

        /// <summary>
        /// Method to display the BHD layer info
        /// </summary>
        private void DisplayBHDinfoLayers()
        {
            // Same hide-all-then-show pattern; the layers shown above the ship-type check are
            // common to every ship type.
            foreach (Layer layer in m_frame2dView.Layers)
            {
                layer.Visible = false;
            }
            midSectionSymbol.Visible = true;
            representationLayer.Visible = true;
            rulerLayer.Visible = true;
            zoomFitLayer.Visible = true;
            winFormHostcheckbox.Visibility = Visibility.Collapsed;
            // Tankers and container ships use the profile view; bulk carriers use the plane view.
            // Any other ship type gets only the common layers.
            if (CurrentShipType() == ShipType.Tanker || CurrentShipType() == ShipType.Container)
            {
                profileviewLayer.Visible = true;
                cargoLayerProfile.Visible = false;
                bhdLayerProfile.Visible = true;
                // On this screen bulkhead lines become pickable, except those in zone 1 (see
                // SelectBHD).
                SelectBHD(true);
                bhdInfoLayer.Visible = true;
                bhdLayerDotted.Visible = true;
                this.NoteLableinProjectedView(_dhotBulkHeadLabels);
                this.NoteLableinProjectedView(_planeViewLabel);
                frameLocationLayer.Visible = true;
            }
            else if (CurrentShipType() == ShipType.BulkCarrier)
            {
                planeViewLayer.Visible = true;
                cargoLayerPlane.Visible = false;
                bhdLayerPlane.Visible = true;
                bhdLayerDotted.Visible = true;
                frameLocationLayer.Visible = true;
                SelectBHD(true);
                this.NoteLableinProjectedView(_bcBulkHeadLabels);
                this.NoteLableinProjectedView(_profileViewLabels);
                // DisplayInitialLayers runs after the bulk carrier layers are set, so anything it
                // changes overrides the settings above it.
                DisplayInitialLayers();
            }
        }

        /// <summary>
        /// Despite its name, the parameter sets Selectable, not Visible. Each of the five bulkhead
        /// line dictionaries is skipped when null or empty. Otherwise a line in zone 1 is always
        /// made unselectable and every other line takes the flag. For example, SelectBHD(true)
        /// makes a ZoneNo 3 line selectable, but a ZoneNo 1 line stays unselectable.
        /// </summary>
        private void SelectBHD(bool visible)
        {
            if (_dictBHlinesProfile != null && _dictBHlinesProfile.Count > 0)
            {
                foreach (Line item in _dictBHlinesProfile.Values)
                {
                    if ((item.EntityData as TwoDimFrameViewport.EntityData).ZoneNo != 1)
                    {
                        item.Selectable = visible;
                    }
                    else
                    {
                        item.Selectable = false;
                    }
                }
            }

            // Plane view bulkhead lines follow the same zone-1 rule.
            if (_dictBHlinesPlane != null && _dictBHlinesPlane.Count > 0)
            {
                foreach (Line item in _dictBHlinesPlane.Values)
                {
                    if ((item.EntityData as TwoDimFrameViewport.EntityData).ZoneNo != 1)
                    {
                        item.Selectable = visible;
                    }
                    else
                    {
                        item.Selectable = false;
                    }
                }
            }

            // The three dictionaries of lines read here (the DHOT one and its P and S side tank
            // variants) follow the same zone-1 rule.
            if (_dictBHlinesDHOT != null && _dictBHlinesDHOT.Count > 0)
            {
                foreach (Line item in _dictBHlinesDHOT.Values)
                {
                    if ((item.EntityData as TwoDimFrameViewport.EntityData).ZoneNo != 1)
                    {
                        item.Selectable = visible;
                    }
                    else
                    {
                        item.Selectable = false;
                    }
                }
            }

            if (_dictBHlinesDHOTSidePTank != null && _dictBHlinesDHOTSidePTank.Count > 0)
            {
                foreach (Line item in _dictBHlinesDHOTSidePTank.Values)
                {
                    if ((item.EntityData as TwoDimFrameViewport.EntityData).ZoneNo != 1)
                    {
                        item.Selectable = visible;
                    }
                    else
                    {
                        item.Selectable = false;
                    }
                }
            }

            if (_dictBHlinesDHOTSideSTank != null && _dictBHlinesDHOTSideSTank.Count > 0)
            {
                foreach (Line item in _dictBHlinesDHOTSideSTank.Values)
                {
                    if ((item.EntityData as TwoDimFrameViewport.EntityData).ZoneNo != 1)
                    {
                        item.Selectable = visible;
                    }
                    else
                    {
                        item.Selectable = false;
                    }
                }
            }
        }

        /// <summary>
        /// Method to display the BHD FT Related Layers 
        /// </summary>
        private void DisplayBHFTLayers()
        {
            // Same hide-all-then-show pattern. The bulkhead ruler layer is shown for every ship
            // type on this screen.
            foreach (Layer layer in m_frame2dView.Layers)
            {
                layer.Visible = false;
            }
            representationLayer.Visible = true;

            midSectionSymbol.Visible = true;
            rulerLayer.Visible = true;
            zoomFitLayer.Visible = true;
            winFormHostcheckbox.Visibility = Visibility.Collapsed;
            bhdLayerRuler.Visible = true;
            // The ship-type split here differs from DisplayBHDinfoLayers: tankers go with bulk
            // carriers to the plane view, and only container ships use the profile view.
            if (CurrentShipType() == ShipType.Container)
            {
                profileviewLayer.Visible = true;
                cargoLayerProfile.Visible = true;
                bhdLayerProfile.Visible = true;
                // Bulkhead lines stay unselectable on the bulkhead frame table screen, whatever
                // the ship type.
                SelectBHD(false);
                this.NoteLableinProjectedView(_dhotBulkHeadLabels);
                this.NoteLableinProjectedView(_planeViewLabel);
                frameLocationLayer.Visible = true;
            }
            else if (CurrentShipType() == ShipType.Tanker || CurrentShipType() == ShipType.BulkCarrier)
            {
                planeViewLayer.Visible = true;
                cargoLayerPlane.Visible = true;
                bhdLayerPlane.Visible = true;
                bhdLayerDotted.Visible = true;
                SelectBHD(false);
                this.NoteLableinProjectedView(_bcBulkHeadLabels);
                this.NoteLableinProjectedView(_profileViewLabels);
                // DisplayInitialLayers runs before frameLocationLayer is set, so the frame
                // location layer ends up visible whatever that call does.
                DisplayInitialLayers();
                frameLocationLayer.Visible = true;
            }
        }

        /// <summary>
        /// Method to display the FT related layers
        /// </summary>
        private void DisplayFTLayers()
        {
            // Same hide-all-then-show pattern. The frame table screen shows the profile view for
            // every ship type and does not check the ship type.
            foreach (Layer layer in m_frame2dView.Layers)
            {
                layer.Visible = false;
            }
            profileviewLayer.Visible = true;
            representationLayer.Visible = true;
            midSectionSymbol.Visible = true;
            rulerLayer.Visible = true;
            highlightLineLayer.Visible = true;
            zoomFitLayer.Visible = true;
            winFormHostcheckbox.Visibility = Visibility.Collapsed;
            frameLocationLayer.Visible = true;
            // Bulkhead lines cannot be picked here, so picks land on frame table entities such as
            // the rulers made selectable earlier.
            SelectBHD(false);
            this.NoteLableinProjectedView(_dhotBulkHeadLabels);
            this.NoteLableinProjectedView(_planeViewLabel);
            this.NoteLableinProjectedView(_bcBulkHeadLabels);
        }

        /// <summary>
        /// Method to process layers based on the navigation tab
        /// </summary>
        private void ProcessLayers()
        {
            //For New FT and Modify FT
            if (this.Navigate2fLevel2DFTScreenSelected == "FrameTableView")
            {
                // Only the four table screens are handled. For cargo screens, an empty name or any
                // other value, the layer visibility is left unchanged.
                this.DisplayFTLayers();

            }
            else if (this.Navigate2fLevel2DFTScreenSelected == "BulkHeadFrameTableView")
            {
                this.DisplayBHFTLayers();
            }
            //for WebFrame Table View
            else if (this.Navigate2fLevel2DFTScreenSelected == "WebFrameTableView")
            {
                this.DisplayWFTLayers();
            }
            //Bulkhead info View
            else if (this.Navigate2fLevel2DFTScreenSelected == "BulkheadInformation")
            {
                this.DisplayBHDinfoLayers();
            }
        }
        #endregion
        #region Loads information

        /// <summary>
        /// To get loads for cargo tank information
        /// </summary>
        /// <param name="tankInfo"></param>
        /// <param name="cargoTank"></param>
        public void GetLoadsCargoTankInformation(ObservableCollectionExtention<TankInformation> tankInfo, ObservableCollectionExtention<CargoTank> cargoTank)
        {
            // Tank information is applied before tank type information.
            this.SetCargoTankInformation(tankInfo);
            this.SetCargoTankTypeInformation(cargoTank);
        }

        /// <summary>
        /// To get loads for cargo hold information
        /// </summary>
        /// <param name="ruleDefineInfo"></param>
        /// <param name="additionalHoldInfo"></param>
        public void GetLoadsCargoHoldInformation(ObservableCollectionExtention<CHRuleDefine> ruleDefineInfo, ObservableCollectionExtention<AdditionalHold> additionalHoldInfo)
        {
            // Rule definitions are applied before the additional hold information.
            this.SetParametersForCargoHoldView(ruleDefineInfo);
            this.SetAdditionalHoldInfomation(additionalHoldInfo);
        }

        /// <summary>
        /// To get loads for hold information
        /// </summary>
        /// <param name="holdInfo"></param>
        public void GetLoadsSteelCoilHoldInformation(ObservableCollectionExtention<Hold> holdInfo)
        {
            this.Set2DViewParametersForSteelCoil(holdInfo);
        }
        #endregion

        /// <summary>
        /// To Get data from 2D frame table and highlights the corresponding selected frame loaction
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void m_Mdlr_SelectionChanged(object sender, EventArgs e)
        {
            // On the web frame screen with show-all on, the pick goes straight to
            // SelectWebFrameBulkheads and skips the highlight reset and the per-screen dispatch
            // below.
            if (this.Navigate2fLevel2DFTScreenSelected == "WebFrameTableView" && _beVisible)
            {
                this.SelectWebFrameBulkheads();
            }
            else
            {
                // The query is deferred and is evaluated only at FirstOrDefault below. It
                // therefore sees the selection after the ruler entities are deselected, so a
                // picked ruler entity is ignored on screens other than FrameTableView.
                var selectedEntities = m_frame2dView.Entities.Where(p => p.Selected);

                // These defaults (null zone and frame, default FrameType, "none") are what the
                // screen handlers receive when nothing is selected or the first selected entity
                // has no EntityData.
                int? zoneNo = null;
                int? frameNo = null;
                FrameType dimensionType = default(FrameType);
                string numType = "none";

                // Set to true while the pick is being handled and reset to false at the end of
                // this branch.
                m_shipStructureSelected = true;

                this.SetLayerVisibleBasedOnShowAll();

                // Removes the previous highlight before the screen handler draws a new one for
                // this pick.
                this.DeleteLayerEntities(m_frame2dView.Layers.IndexOf(highlightLineLayer));

                this.ddDimSettings();

                if (this.Navigate2fLevel2DFTScreenSelected != "FrameTableView")
                {
                    foreach (Entity item in this.m_frame2dView.Entities.Where(p => p.LayerIndex == this.m_frame2dView.Layers.IndexOf(rulerLayer)))
                    {
                        this.m_frame2dView.Entities[this.m_frame2dView.Entities.IndexOf(item)].Selected = false;
                    }
                }

                // Only the first selected entity is used, even if the pick selected several.
                if (selectedEntities.FirstOrDefault() != null && selectedEntities.FirstOrDefault().EntityData != null)
                {
                    zoneNo = ((TwoDimFrameViewport.EntityData)selectedEntities.FirstOrDefault().EntityData).ZoneNo;
                    frameNo = ((TwoDimFrameViewport.EntityData)selectedEntities.FirstOrDefault().EntityData).FrameNo;
                    dimensionType = ((TwoDimFrameViewport.EntityData)selectedEntities.FirstOrDefault().EntityData).DimensionType;
                    numType = ((TwoDimFrameViewport.EntityData)selectedEntities.FirstOrDefault().EntityData).NumType;
                }
                //Add to highlighted the bulkhead property information
                if (this.Navigate2fLevel2DFTScreenSelected.Trim() == "FrameTableView")
                {
                    // Each screen handler receives only the fields it uses: frame tables use zone
                    // and frame, web frames use zone and dimension type, and bulkhead screens use
                    // the number type. DraughtView has no handler here, so a pick on that screen
                    // only refreshes the layers and highlight.
                    this.SelectFrameTable(zoneNo, frameNo);
                }
                else if (this.Navigate2fLevel2DFTScreenSelected.Trim() == "WebFrameTableView")
                {
                    this.SelectWebFrameSpacing(zoneNo, dimensionType);
                }
                else if (this.Navigate2fLevel2DFTScreenSelected.Trim() == "BulkHeadFrameTableView")
                {
                    this.SelectBulkheadFrame(zoneNo, numType);
                }
                else if (this.Navigate2fLevel2DFTScreenSelected.Trim() == "BulkheadInformation")
                {
                    this.SelectBulkheadInfo(zoneNo, frameNo, numType);
                }
                else if (this.Navigate2fLevel2DFTScreenSelected.Trim() == "CargoTankView" 
                    || this.Navigate2fLevel2DFTScreenSelected.Trim() == "CargoHoldView" 
                    || this.Navigate2fLevel2DFTScreenSelected.Trim() == "SteelCoilView")
                {
                    this.SelectCargoInLoads(zoneNo, numType);
                }
                m_shipStructureSelected = false;
            }
            // Runs after every selection change, from both branches, so the cargo view setup is
            // reapplied after each pick.
            this.Set2DViewForCargoHoldViews();
        }
    }
}
