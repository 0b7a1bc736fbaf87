#region Using Directives
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Regions.Behaviors;
using Microsoft.Practices.Prism.Events;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Constants;
using Csrs.Common.Events;
using Csrs.Common.Interfaces;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Services;
using Csrs.Common.StructuralObjects;

using Csrs.Interfaces;

using Csrs.DataModel.Repository;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule.Services;
using Csrs.Stage2.Common;

using Csrs.Modeler;

using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;

using WinForms = System.Windows.Forms;
#endregion

namespace Csrs.BasicDataModule.ViewModels
{
    public class GraphicsRegionViewModel : BaseViewModel
    {
        #region Private Declaration
        private ObservableCollectionExtention<FrameSpacing> frameSpacingCollection;
        private ObservableCollectionExtention<FrameLocation> frameLocationCollection;

        #region Web Frame
        private ObservableCollectionExtention<WebFrameSpacing> frameFloorSpacingCollection;
        private ObservableCollectionExtention<WebFrameSpacing> frameHopperSpacingCollection;
        private ObservableCollectionExtention<WebFrameSpacing> frameSideShellSpacingCollection;
        private ObservableCollectionExtention<WebFrameSpacing> frameTopSideSpacingCollection;
        private ObservableCollectionExtention<WebFrameSpacing> frameDuctKeelSpacingCollection;
        private ObservableCollectionExtention<WebFrameSpacing> frameAftForeDeckSpacingCollection;
        private ObservableCollectionExtention<WebFrameSpacing> frameAftForeSideSpacingCollection;
        private ObservableCollectionExtention<WebFrameSpacing> frameLowerStoolSpacingCollection;
        private ObservableCollectionExtention<WebFrameSpacing> frameUpperStoolSpacingCollection;
        #endregion

        #region BulkHead Frame
        /// <summary>
        /// These collections are static, so every instance of this view model shares them and the
        /// handlers attached to them.
        /// </summary>
        private static ObservableCollectionExtention<Bulkhead> bulkHeadCollectionCL;
        private static ObservableCollectionExtention<Bulkhead> bulkHeadCollectionST;
        private static ObservableCollectionExtention<Bulkhead> bulkHeadCollectionCT;

        private static ObservableCollectionExtention<CargoHold> cargoHoldCollectionCL;
        private static ObservableCollectionExtention<CargoHold> cargoHoldCollectionCT;
        private static ObservableCollectionExtention<CargoHold> cargoHoldCollectionST;
        #endregion

        #region WebFrame
        private ObservableCollectionExtention<WebFrameSpacing> webFrameSpacingCollection;
        #endregion

        public string screenSelected;

        /// <summary>
        /// The moulded depth and breadth are static. They are read once in Initialize, so later
        /// instances overwrite the values seen by all instances.
        /// </summary>
        private static double m_mouldedDepth;
        private static double m_mouldedBreadth;

        /// <summary>
        /// The DataModel.FrameTableModel instance
        /// </summary>
        FrameTableModel m_frametablemodel;

        /// <summary>
        /// The DataModel.BulkheadFrameTableModel instance
        /// </summary>
        BulkheadFrameTableModel m_bhdframetablemodel;

        WebFrameTableModel m_webframetablemodel;

        /// <summary>
        /// The DataModel.PrincipleParticularsModel instance
        /// </summary>
        PrincipleParticularsModel PrincipalParticularsModel;

        public bool showAllChecked;

        #endregion

        #region Constructor
        /// <summary>
        /// Initializes a new instance of the GraphicsRegionViewModel class.
        /// </summary>
        /// <param name="regionManager"></param>
        /// <param name="eventAggregator"></param>
        public GraphicsRegionViewModel(IRegionManager regionManager, IEventAggregator eventAggregator)
            : base(regionManager, eventAggregator)
        {
            Initialize();
        }
        #endregion

        #region Properties
        /// <summary>
        /// This property stores the FrameSpacing
        /// </summary>
        public ObservableCollectionExtention<FrameSpacing> FrameSpacingCollection
        {
            get { return frameSpacingCollection; }
            set { frameSpacingCollection = value; }
        }

        /// <summary>
        /// This property stores the FrameLocation
        /// </summary>
        public ObservableCollectionExtention<FrameLocation> FrameLocationCollection
        {
            get { return frameLocationCollection; }
            set { frameLocationCollection = value; }
        }

        /// <summary>
        /// This property stores the BulkheadCL
        /// </summary>
        public static ObservableCollectionExtention<Bulkhead> BulkHeadCollectionCL

        {
            get { return bulkHeadCollectionCL; }
            set { bulkHeadCollectionCL = value; }
        }

        /// <summary>
        /// This property stores the BulkheadST
        /// </summary>
        public static ObservableCollectionExtention<Bulkhead> BulkHeadCollectionST
        {
            get { return bulkHeadCollectionST; }
            set { bulkHeadCollectionST = value; }
        }

        public static ObservableCollectionExtention<Bulkhead> BulkHeadCollectionCT
        {
            get { return bulkHeadCollectionCT; }
            set { bulkHeadCollectionCT = value; }
        }

        /// <summary>
        /// This property stores the Frame Floor Spacing
        /// </summary>
        public ObservableCollectionExtention<WebFrameSpacing> FrameFloorSpacingCollection
        {
            get { return frameFloorSpacingCollection; }
            set { frameFloorSpacingCollection = value; }
        }

        public ObservableCollectionExtention<WebFrameSpacing> FrameHopperSpacingCollection
        { get { return frameHopperSpacingCollection; } set { frameHopperSpacingCollection = value; } }

        public ObservableCollectionExtention<WebFrameSpacing> FrameSideShellSpacingCollection
        {
            get { return frameSideShellSpacingCollection; }
            set { frameSideShellSpacingCollection = value; }
        }

        public ObservableCollectionExtention<WebFrameSpacing> FrameTopSideSpacingCollection
        {
            get { return frameTopSideSpacingCollection; }
            set { frameTopSideSpacingCollection = value; }
        }

        public ObservableCollectionExtention<WebFrameSpacing> FrameDuctKeelSpacingCollection
        {
            get { return frameDuctKeelSpacingCollection; }
            set { frameDuctKeelSpacingCollection = value; }
        }

        public ObservableCollectionExtention<WebFrameSpacing> FrameAftForeDeckSpacingCollection
        {
            get { return frameAftForeDeckSpacingCollection; }
            set { frameAftForeDeckSpacingCollection = value; }
        }

        public ObservableCollectionExtention<WebFrameSpacing> FrameAftForeSideSpacingCollection
        {
            get { return frameAftForeSideSpacingCollection; }
            set { frameAftForeSideSpacingCollection = value; }
        }

        public ObservableCollectionExtention<WebFrameSpacing> FrameLowerStoolSpacingCollection
        {
            get { return frameLowerStoolSpacingCollection; }
            set { frameLowerStoolSpacingCollection = value; }
        }

        public ObservableCollectionExtention<WebFrameSpacing> FrameUpperStoolSpacingCollection
        {
            get { return frameUpperStoolSpacingCollection; }
            set { frameUpperStoolSpacingCollection = value; }
        }

        /// <summary>
        /// This property stores the CargoHold Collection CL
        /// </summary>
        public static ObservableCollectionExtention<CargoHold> CargoHoldCollectionCL
        {
            get { return cargoHoldCollectionCL; }
            set { cargoHoldCollectionCL = value; }
        }

        /// <summary>
        /// This property stores the CargoHold Collection CT
        /// </summary>
        public static ObservableCollectionExtention<CargoHold> CargoHoldCollectionCT
        {
            get { return cargoHoldCollectionCT; }
            set { cargoHoldCollectionCT = value; }
        }

        /// <summary>
        /// This property stores the CargoHold Collection ST
        /// </summary>
        public static ObservableCollectionExtention<CargoHold> CargoHoldCollectionST
        {
            get { return cargoHoldCollectionST; }
            set { cargoHoldCollectionST = value; }
        }

        /// <summary>
        /// This property stores the Web Frame Spacing
        /// </summary>
        public ObservableCollectionExtention<WebFrameSpacing> WebFrameSpacingCollection
        {
            get { return webFrameSpacingCollection; }
            set { webFrameSpacingCollection = value; }
        }

        /// <summary>
        /// Describes which screen is selected
        /// </summary>
        public string ScreenSelected
        {
            get { return screenSelected; }
            set { screenSelected = value; }
        }

        public static IFrameSketcher FrameSketcher { get; set; }

        public static WebFrameTableModel m_WebFrameTablemodel { get; set; }
        /// <summary>
        /// This property stores the Show All Web Frame
        /// </summary>
        public Boolean ShowAllChecked
        {
            get
            {
                return showAllChecked;
            }
            set
            {
                showAllChecked = value;

                if (showAllChecked)
                {
                    // These names must match the case labels in PopulateWebFrameGraphics exactly.
                    // A name that matches no case draws nothing.
                    PopulateWebFrameGraphics("Floor");
                    PopulateWebFrameGraphics("Hopper");
                    PopulateWebFrameGraphics("Side");
                    PopulateWebFrameGraphics("Deck/Topside");
                    PopulateWebFrameGraphics("Upper/Lower Stool");
                    PopulateWebFrameGraphics("Duct Keel");
                    PopulateWebFrameGraphics("Aft/Fore Part");
                }
            }
        }

        #endregion

        #region Methods
        /// <summary>
        /// This method initializes Region Data 
        /// </summary>
        public void Initialize()
        {
            PrincipalParticularsModel = PrincipalParticulars.GetInstance();
            // If the PrincipalParticulars singleton returns null, the model is taken from the
            // principal particulars view model instead.
            PrincipalParticularsModel = PrincipalParticularsModel ?? PrincipleParticularsViewModel.GetInstance();
            m_frametablemodel = FrameTable.GetInstance();
            FrameSpacingCollection = m_frametablemodel.FrameSpacingCollection;
            FrameLocationCollection = m_frametablemodel.FrameLocationCollection;
            m_webframetablemodel = WebFrameTable.GetInstance();
            // The values are captured once here. Later edits to the moulded depth or breadth are
            // not seen through these fields; the draw methods read them again from
            // PrincipalParticulars.
            m_mouldedDepth = Convert.ToDouble(PrincipalParticularsModel.MouldedDepth);
            m_mouldedBreadth = Convert.ToDouble(PrincipalParticularsModel.MouldedBreadth);
            m_bhdframetablemodel = BulkheadFrameTable.GetInstance();
        }

        /// <summary>
        /// Draws the Ship
        /// </summary>
        public void DrawShip()
        {
            // Nothing is drawn until a sketcher has been assigned to the static property. Calling
            // this method before then does nothing.
            if (FrameSketcher != null)
            {

                #region BHD Frame

                // The plan view is drawn for oil tankers and ore carriers on the bulkhead frame
                // table, and for ore carriers on the bulkhead information screen. Every other
                // combination of ship type and screen falls through to the profile view.
                if (((PrincipleParticularsViewModel.PrincipalParticularsModel.ShipType == ShipType.Oil_Tanker || PrincipleParticularsViewModel.PrincipalParticularsModel.ShipType == ShipType.Ore_Carrier) && screenSelected == "BulkHeadFrameTableView")
                || (PrincipleParticularsViewModel.PrincipalParticularsModel.ShipType == ShipType.Ore_Carrier && screenSelected == "BulkheadInformation"))
                {
                    // Only the ore carrier bulkhead information screen reaches this branch. It
                    // uses the plan view overload that takes no hopper sloping plate height.
                    if (screenSelected != "BulkHeadFrameTableView")
                    {
                        FrameSketcher.SketchPlaneView(Convert.ToDouble(PrincipalParticulars.GetInstance().TransverseExtentOfSideTank), Convert.ToDouble(PrincipalParticulars.GetInstance().DepthInnerSideShellOrLowerStoolBhd),
                                                Convert.ToDouble(PrincipalParticulars.GetInstance().MouldedBreadth), Convert.ToDouble(PrincipalParticulars.GetInstance().HeightIntersectionCenterlineKeelAndTransverseBhd),
                                                Convert.ToDouble(PrincipalParticulars.GetInstance().BottomDoubleBottomHeightAmidships), PrincipleParticularsViewModel._isPrincipleParticularsPlaneViewDirty, Convert.ToDouble(PrincipalParticulars.GetInstance().MouldedDepth));
                    }
                    // The bulkhead frame table screen also passes the hopper tank sloping plate
                    // height amidships, so it uses the longer overload.
                    if (screenSelected == "BulkHeadFrameTableView")
                    {
                        FrameSketcher.SketchPlaneView(Convert.ToDouble(PrincipalParticulars.GetInstance().TransverseExtentOfSideTank), Convert.ToDouble(PrincipalParticulars.GetInstance().DepthInnerSideShellOrLowerStoolBhd),
                               Convert.ToDouble(PrincipalParticulars.GetInstance().MouldedBreadth), Convert.ToDouble(PrincipalParticulars.GetInstance().HeightIntersectionCenterlineKeelAndTransverseBhd),
                               Convert.ToDouble(PrincipalParticulars.GetInstance().BottomDoubleBottomHeightAmidships), Convert.ToDouble(PrincipalParticulars.GetInstance().HopperTankSlopingPlateHeightAmidships), PrincipleParticularsViewModel._isPrincipleParticularsPlaneViewDirty, Convert.ToDouble(PrincipalParticulars.GetInstance().MouldedDepth));
                    }

                    // This runs after sketching, so an empty bulkhead table can clear the plan
                    // view that was just drawn.
                    ResetPlaneView();
                    // The dirty flag is cleared only after the sketcher has received it. Clearing
                    // it earlier would hide a pending change in the principal particulars from
                    // this redraw.
                    if (PrincipleParticularsViewModel._isPrincipleParticularsPlaneViewDirty)
                    {
                        PrincipleParticularsViewModel._isPrincipleParticularsPlaneViewDirty = false;
                    }
                }
                else
                {
                    FrameSketcher.SketchProfileView(Convert.ToDouble(PrincipalParticulars.GetInstance().TransverseExtentOfSideTank), Convert.ToDouble(PrincipalParticulars.GetInstance().MouldedDepth),
                    Convert.ToDouble(PrincipalParticulars.GetInstance().DepthInnerSideShellOrLowerStoolBhd),
                     Convert.ToDouble(PrincipalParticulars.GetInstance().HeightIntersectionCenterlineKeelAndTransverseBhd),
                    Convert.ToDouble(PrincipalParticulars.GetInstance().BottomDoubleBottomHeightAmidships),
                    Convert.ToDouble(PrincipalParticulars.GetInstance().HopperTankSlopingPlateHeightAmidships),
                    PrincipleParticularsViewModel._isPrincipleParticularsProfileViewDirty,
                    Convert.ToDouble(PrincipalParticulars.GetInstance().MouldedBreadth));

                    // This is the same rule for the profile view: the sketcher reads the flag
                    // first, then it is reset so the next call does not redraw again.
                    if (PrincipleParticularsViewModel._isPrincipleParticularsProfileViewDirty)
                    {
                        PrincipleParticularsViewModel._isPrincipleParticularsProfileViewDirty = false;
                    }
                    ResetPlaneView();
                    }

                #endregion

            }
            }

        private void ResetPlaneView()
        {
            // This method only acts on the bulkhead frame table screen. On any other screen the
            // plan view is left as drawn.
            if (screenSelected == "BulkHeadFrameTableView")
            {
                BulkheadFrameTableModel bulkheadFrameTable = BulkheadFrameTable.GetInstance();

                // With neither a transverse nor a longitudinal frame loaded, there is nothing to
                // show, so the view is cleared.
                if (bulkheadFrameTable.TransverseBulkheadFrame == null && bulkheadFrameTable.LongitudinalBulkheadFrame == null)
                {
                    FrameSketcher.ResetPlaneView();
                    return;
                }

                // For centre tank and wing tank frame types, only the transverse frame's bulkhead
                // list decides whether the view is cleared.
                if (bulkheadFrameTable.SelectedFrameType.FRAME_TYPE_ROW_ID == BHDFrameType.CentreTank || bulkheadFrameTable.SelectedFrameType.FRAME_TYPE_ROW_ID == BHDFrameType.WingTank)
                {
                    if (bulkheadFrameTable.TransverseBulkheadFrame != null && bulkheadFrameTable.TransverseBulkheadFrame.BulkheadCollection.Count == 0)
                    {
                        FrameSketcher.ResetPlaneView();
                        return;
                    }
                }
                // For every other frame type, the view is cleared only when both the centre tank
                // and side tank bulkhead lists are empty. If either has rows, the drawing is kept.
                if (bulkheadFrameTable.SelectedFrameType.FRAME_TYPE_ROW_ID != BHDFrameType.CentreTank && bulkheadFrameTable.SelectedFrameType.FRAME_TYPE_ROW_ID != BHDFrameType.WingTank)
                {
                    if (bulkheadFrameTable.LongitudinalBulkheadFrame != null)
                    {
                        if (bulkheadFrameTable.LongitudinalBulkheadFrame.CentreTank.BulkheadCollection.Count == 0 && bulkheadFrameTable.LongitudinalBulkheadFrame.SideTank.BulkheadCollection.Count == 0)
                        {
                            FrameSketcher.ResetPlaneView();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// update instance
        /// </summary>
        public static void UpdateInstance()
        {
            BulkHeadCollectionCL = BulkheadFrameTable.GetInstance().TransverseBulkheadFrame.BulkheadCollection;
            CargoHoldCollectionCL = BulkheadFrameTable.GetInstance().TransverseBulkheadFrame.CargoHoldCollection;
            BulkHeadCollectionCT = BulkheadFrameTable.GetInstance().LongitudinalBulkheadFrame.CentreTank.BulkheadCollection;
            CargoHoldCollectionCT = BulkheadFrameTable.GetInstance().LongitudinalBulkheadFrame.CentreTank.CargoHoldCollection;
            BulkHeadCollectionST = BulkheadFrameTable.GetInstance().LongitudinalBulkheadFrame.SideTank.BulkheadCollection;
            CargoHoldCollectionST = BulkheadFrameTable.GetInstance().LongitudinalBulkheadFrame.SideTank.CargoHoldCollection;

            // Each handler is removed before it is added, so repeated calls leave exactly one
            // subscription per collection. Removing a handler that is not attached does nothing.
            BulkHeadCollectionCL.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionCL_ItemChanged);
            BulkHeadCollectionCT.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionCT_ItemChanged);
            BulkHeadCollectionST.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionST_ItemChanged);

            BulkHeadCollectionCL.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionCL_ItemChanged);
            BulkHeadCollectionCT.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionCT_ItemChanged);
            BulkHeadCollectionST.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionST_ItemChanged);
        }

        #region BulkHeadCollection_ItemChanged
        /// <summary>
        /// This highlights the changed side tank bulkhead row in the drawing.
        /// </summary>
        private static void BulkHeadCollectionST_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            // Changes raised while the bulkhead table is loading are ignored, which avoids a
            // redraw for every row as it is filled.
            if (!BulkheadFrameTable.GetInstance().IsLoading)
            { 
                // Drawing needs both side tank and centre tank rows, because DrawBulkHead takes
                // both sets of collections.
                if (bulkHeadCollectionST != null && bulkHeadCollectionST.Count > 0 && bulkHeadCollectionCT != null && bulkHeadCollectionCT.Count > 0)
                {
                    // Changes to selection, bulkhead ID or row ID do not alter the geometry, so
                    // they do not trigger a redraw.
                    if (e.PropertyName != "IsSelected" && e.PropertyName != "BulkheadID" && e.PropertyName != "RowID")
                    {
                        // A redraw only happens when the row's FrameDetails BulkheadID differs
                        // from its ID. e.ItemIndex is used directly as an index, so it must lie
                        // within the collection.
                        if (bulkHeadCollectionST[e.ItemIndex].FrameDetails.BulkheadID != bulkHeadCollectionST[e.ItemIndex].FrameDetails.ID)
                        {
                            ShipType shipType = ShipType.Container_Ship;

                            // Only ore carriers draw from this handler. Every other ship type
                            // stays at Container_Ship, which suppresses drawing.
                            if (PrincipleParticularsViewModel.PrincipalParticularsModel.ShipType == ShipType.Ore_Carrier)
                            {
                                shipType = ShipType.Ore_Carrier;
                            }

                            if (shipType != ShipType.Container_Ship)
                            {
                                FrameSketcher.DrawBulkHead(BulkHeadCollectionCT, CargoHoldCollectionCT, BulkHeadCollectionST, CargoHoldCollectionST, Convert.ToDouble(PrincipalParticulars.GetInstance().MouldedDepth), Convert.ToDouble(PrincipalParticulars.GetInstance().MouldedBreadth), shipType, "SideTank", e.ItemIndex, "Highlight");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This highlights the changed centre tank bulkhead row. The filters follow the side tank
        /// handler, but this one does not require side tank rows to exist.
        /// </summary>
        private static void BulkHeadCollectionCT_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
                if (BulkheadFrameTable.GetInstance().IsLoading)
                {
                    return;
                }
                        
            if (bulkHeadCollectionCT != null && bulkHeadCollectionCT.Count > 0)
            {
                if (e.PropertyName != "IsSelected" && e.PropertyName != "BulkheadID" && e.PropertyName != "RowID")
                {
                    if (bulkHeadCollectionCT[e.ItemIndex].FrameDetails.BulkheadID != bulkHeadCollectionCT[e.ItemIndex].FrameDetails.ID)
                    {
                        ShipType shipType = ShipType.Container_Ship;
                        if (PrincipleParticularsViewModel.PrincipalParticularsModel.ShipType == ShipType.Ore_Carrier)
                        {
                            shipType = ShipType.Ore_Carrier;
                        }

                        if (shipType != ShipType.Container_Ship)
                        {
                            FrameSketcher.DrawBulkHead(BulkHeadCollectionCT, CargoHoldCollectionCT, BulkHeadCollectionST, CargoHoldCollectionST, Convert.ToDouble(PrincipalParticulars.GetInstance().MouldedDepth), Convert.ToDouble(PrincipalParticulars.GetInstance().MouldedBreadth), shipType, "CenterTank", e.ItemIndex, "Highlight");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// This highlights the changed centreline (transverse) bulkhead row.
        /// </summary>
        private static void BulkHeadCollectionCL_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (BulkheadFrameTable.GetInstance().IsLoading)
            {
                return;
            }

            if (bulkHeadCollectionCL != null && bulkHeadCollectionCL.Count > 0)
            {
                if (e.PropertyName != "IsSelected" && e.PropertyName != "BulkheadID" && e.PropertyName != "RowID")
                {
                    if (bulkHeadCollectionCL[e.ItemIndex].FrameDetails.BulkheadID != bulkHeadCollectionCL[e.ItemIndex].FrameDetails.ID)
                    {
                        ShipType shipType = ShipType.Container_Ship;

                        // The ship type picks the drawing routine. Ship types other than the three
                        // listed stay at Container_Ship, and nothing is drawn for them.
                        if (PrincipleParticularsViewModel.PrincipalParticularsModel.ShipType == ShipType.Bulk_Carrier)
                        {
                            shipType = ShipType.Bulk_Carrier;
                        }

                        else if (PrincipleParticularsViewModel.PrincipalParticularsModel.ShipType == ShipType.Oil_Tanker)
                        {
                            shipType = ShipType.Oil_Tanker;
                        }

                        else if (PrincipleParticularsViewModel.PrincipalParticularsModel.ShipType == ShipType.Ore_Carrier)
                        {
                            shipType = ShipType.Ore_Carrier;
                        }

                        // Bulk carriers use DrawBulkHead and return straight away, so the
                        // transverse routine below is never also called for them.
                        if (shipType == ShipType.Bulk_Carrier)
                        {
                            FrameSketcher.DrawBulkHead(BulkHeadCollectionCL, CargoHoldCollectionCL, Convert.ToDouble(PrincipalParticulars.GetInstance().MouldedDepth), Convert.ToDouble(PrincipalParticulars.GetInstance().MouldedBreadth), shipType, e.ItemIndex, "Highlight");
                            return;
                        }

                        // Oil tankers and ore carriers draw with the transverse bulkhead routine
                        // instead.
                        if (shipType == ShipType.Oil_Tanker || shipType == ShipType.Ore_Carrier)
                        {
                            FrameSketcher.DrawTransverseBulkHead(BulkHeadCollectionCL, CargoHoldCollectionCL, Convert.ToDouble(PrincipalParticulars.GetInstance().MouldedDepth), Convert.ToDouble(PrincipalParticulars.GetInstance().MouldedBreadth), shipType, e.ItemIndex, "Highlight");
                        }
                    }
                }
            }
        }
        #endregion
        /// <summary>
        /// UnSubscribeEvents
        /// </summary>
        public void UnSubscribeEvents()
        {
            BulkHeadCollectionCL.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionCL_ItemChanged);
            BulkHeadCollectionCT.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionCT_ItemChanged);
            BulkHeadCollectionST.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionST_ItemChanged);
        }

        /// <summary>
        /// SubscibeEvents
        /// </summary>
        public void SubscibeEvents()
        {
            if (FrameFloorSpacingCollection != null)
            {
                FrameFloorSpacingCollection.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(FrameFloorSpacingCollection_ItemChanged);
                FrameFloorSpacingCollection.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameFloorSpacingCollection_ItemChanged);
            }
            if (FrameHopperSpacingCollection != null)
            {
                FrameHopperSpacingCollection.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(FrameHopperSpacingCollection_ItemChanged);
                FrameHopperSpacingCollection.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameHopperSpacingCollection_ItemChanged);
            }
            if (FrameSideShellSpacingCollection != null)
            {
                FrameSideShellSpacingCollection.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(FrameSideShellSpacingCollection_ItemChanged);
                FrameSideShellSpacingCollection.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameSideShellSpacingCollection_ItemChanged);
            }
            if (FrameTopSideSpacingCollection != null)
            {
                FrameTopSideSpacingCollection.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(FrameTopSideSpacingCollection_ItemChanged);
                FrameTopSideSpacingCollection.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameTopSideSpacingCollection_ItemChanged);
            }
            if (FrameDuctKeelSpacingCollection != null)
            {
                FrameDuctKeelSpacingCollection.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(FrameDuctKeelSpacingCollection_ItemChanged);
                FrameDuctKeelSpacingCollection.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameDuctKeelSpacingCollection_ItemChanged);
            }
            if (FrameAftForeDeckSpacingCollection != null)
            {
                FrameAftForeDeckSpacingCollection.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(FrameAftForeDeckSpacingCollection_ItemChanged);
                FrameAftForeDeckSpacingCollection.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameAftForeDeckSpacingCollection_ItemChanged);
            }
            if (FrameAftForeSideSpacingCollection != null)
            {
                FrameAftForeSideSpacingCollection.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(FrameAftForeSideSpacingCollection_ItemChanged);
                FrameAftForeSideSpacingCollection.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameAftForeSideSpacingCollection_ItemChanged);
            }
            if (FrameLowerStoolSpacingCollection != null)
            {
                FrameLowerStoolSpacingCollection.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(FrameLowerStoolSpacingCollection_ItemChanged);
                FrameLowerStoolSpacingCollection.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameLowerStoolSpacingCollection_ItemChanged);
            }
            if (FrameUpperStoolSpacingCollection != null)
            {
                FrameUpperStoolSpacingCollection.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(FrameUpperStoolSpacingCollection_ItemChanged);
                FrameUpperStoolSpacingCollection.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(FrameUpperStoolSpacingCollection_ItemChanged);
            }
        }

        #region FrameCollection_ItemChanged
        /// <summary>
        /// Any change to a floor spacing row, other than row ID or selection, redraws the whole
        /// floor group and then resets the plan view.
        /// </summary>
        private void FrameFloorSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected")
            {
                FrameSketcher.DrawWebFrame(FrameFloorSpacingCollection, FrameType.Floor);
                FrameSketcher.ResetPlaneView();
            }
        }
        private void FrameHopperSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected")
            {
                FrameSketcher.DrawWebFrame(FrameHopperSpacingCollection, FrameType.Hopper);
                FrameSketcher.ResetPlaneView();
            }
        }
        private void FrameSideShellSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected")
            {
                FrameSketcher.DrawWebFrame(FrameSideShellSpacingCollection, FrameType.Side);
                FrameSketcher.ResetPlaneView();
            }
        }
        private void FrameTopSideSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected")
            {
                FrameSketcher.DrawWebFrame(FrameTopSideSpacingCollection, FrameType.Deck_Topside);
                FrameSketcher.ResetPlaneView();
            }
        }
        private void FrameDuctKeelSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected")
            {
                FrameSketcher.DrawWebFrame(FrameDuctKeelSpacingCollection, FrameType.Duct_Keel);
                FrameSketcher.ResetPlaneView();
            }
        }
        /// <summary>
        /// The aft and fore part handlers also skip changes raised while the web frame table is
        /// loading. The other groups do not check this flag.
        /// </summary>
        private void FrameAftForeDeckSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected"  && !WebFrameTableViewModel.isLoading)
            {
                FrameSketcher.DrawWebFrame(FrameAftForeDeckSpacingCollection, FrameType.Aft_Deck);
                FrameSketcher.ResetPlaneView();
            }
        }
        private void FrameAftForeSideSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected"  && !WebFrameTableViewModel.isLoading)
            {
                FrameSketcher.DrawWebFrame(FrameAftForeSideSpacingCollection, FrameType.Aft_Side);
                FrameSketcher.ResetPlaneView();
            }
        }
        private void FrameLowerStoolSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected")
            {
                FrameSketcher.DrawWebFrame(FrameLowerStoolSpacingCollection, FrameType.Lower_Stool);
                FrameSketcher.ResetPlaneView();
            }
        }
        private void FrameUpperStoolSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected")
            {
                FrameSketcher.DrawWebFrame(FrameUpperStoolSpacingCollection, FrameType.Upper_Stool);
                FrameSketcher.ResetPlaneView();
            }
        }
        #endregion
        #region WebFrame

        /// <summary>
        /// PopulateWebFrameGraphics
        /// </summary>
        /// <param name="webFrameTab"></param>
        public void PopulateWebFrameGraphics(string webFrameTab)
        {
            switch (webFrameTab.Trim())
            {
                case "Floor":
                    if (m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Floor) != null)
                        {
                            FrameSketcher.DrawWebFrame(m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Floor), FrameType.Floor);
                        }
                    break;

                case "Hopper":
                    // Hopper web frames are drawn only for bulk carriers.
                    if (m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Hopper) != null && PrincipleParticularsViewModel.PrincipalParticularsModel.ShipType == ShipType.Bulk_Carrier)
                        {
                            FrameSketcher.DrawWebFrame(m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Hopper), FrameType.Hopper);
                        }
                    break;

                case "Side":
                    if (m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Side) != null)
                        {
                            FrameSketcher.DrawWebFrame(m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Side), FrameType.Side);
                        }
                    break;

                case "Deck/Topside":
                    // Deck and topside web frames are drawn only for bulk carriers and oil
                    // tankers.
                    if (m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Deck_Topside) != null && (PrincipleParticularsViewModel.PrincipalParticularsModel.ShipType == ShipType.Bulk_Carrier || PrincipleParticularsViewModel.PrincipalParticularsModel.ShipType == ShipType.Oil_Tanker))
                        {
                            FrameSketcher.DrawWebFrame(m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Deck_Topside), FrameType.Deck_Topside);
                        }
                    break;

                case "Upper/Lower Stool":
                    // For oil tankers the stool case runs when either stool collection exists, and
                    // then both the lower and upper collections are passed to the sketcher.
                    if ((m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Lower_Stool) != null || m_WebFrameTablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Upper_Stool) != null) && PrincipleParticularsViewModel.PrincipalParticularsModel.ShipType == ShipType.Oil_Tanker)
                        
                        {
                            FrameSketcher.DrawWebFrame(m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Lower_Stool), FrameType.Lower_Stool);
                            FrameSketcher.DrawWebFrame(m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Upper_Stool), FrameType.Upper_Stool);
                        }
                    break;

                case "Duct Keel":
                    if (m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Duct_Keel) != null)
                        {
                            FrameSketcher.DrawWebFrame(m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Duct_Keel), FrameType.Duct_Keel);
                        }
                    break;

                case "Aft/Fore Part":
                    // When either the aft deck or the aft side collection exists, both are passed
                    // to the sketcher.
                    if (m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Aft_Deck) != null || m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Aft_Side) != null)
                        {
                            FrameSketcher.DrawWebFrame(m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Aft_Deck), FrameType.Aft_Deck);
                            FrameSketcher.DrawWebFrame(m_webframetablemodel.WebFrameSpacingTable.GetSpacingCollection(FrameType.Aft_Side), FrameType.Aft_Side);
                        }
                    break;
            }
        }
        #endregion

        #endregion Methods
    }
}
