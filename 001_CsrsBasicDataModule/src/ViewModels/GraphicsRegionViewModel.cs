/*
 * Drives the ship sketcher from the principal particulars, bulkhead and web frame tables, and
 * redraws it when those tables change. The constructor calls Initialize, which binds the model
 * singletons. SetActiveRegion records which screen is shown, and DrawShip uses that screen and the
 * ship type to choose a plane view or a profile view, then lets ResetPlaneView refresh the
 * bulkhead plane when the bulkhead table is empty. UpdateInstance copies the bulkhead and cargo
 * hold collections into static fields and hooks ItemChanged handlers that redraw one highlighted
 * bulkhead row. SubscibeEvents does the same for the web frame collections, whose handlers redraw
 * one frame type. The static collections and the static FrameSketcher are shared by every
 * instance, so UpdateInstance must run before UnSubscribeEvents touches them.
 */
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
using Csrs.Common.Interfaces;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Services;
using Csrs.Common.StructuralObjects;

using Csrs.Interfaces;

using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;

using Csrs.Modeler;

using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;

using WinForms = System.Windows.Forms;
#endregion

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// View model behind the graphics region. It reads the singleton data models, and every drawing
    /// call goes through the static FrameSketcher property, so all instances draw into the same
    /// sketcher.
    /// </summary>
    public class GraphicsRegionViewModel : BaseViewModel
    {
        #region Private Declaration
        /// <summary>
        /// Initialize fills this collection and the next one with the FrameTableModel's own FS and
        /// FL collections, taken as they are.
        /// </summary>
        private ObservableCollectionExtention<FrameSpacing> frameSpacingCollection;
        private ObservableCollectionExtention<FrameLocation> frameLocationCollection;

        #region Web Frame
        /// <summary>
        /// One web frame spacing collection per FrameType. Initialize does not fill them; they are
        /// set through the matching properties, and SubscibeEvents hooks a redraw handler only on
        /// those that are not null.
        /// </summary>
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
        /// These fields are static, so every instance sees the same collections. UpdateInstance
        /// fills them from BulkheadFrameTableModel.Instance, and the static ItemChanged handlers
        /// read them instead of using the event sender.
        /// </summary>
        private static ObservableCollectionExtention<Bulkhead> bulkHeadCollectionCL;
        private static ObservableCollectionExtention<Bulkhead> bulkHeadCollectionST;
        private static ObservableCollectionExtention<Bulkhead> bulkHeadCollectionCT;

        /// <summary>
        /// Cargo hold collections paired with the bulkhead collections of the same suffix; they are
        /// passed alongside them to the sketcher's bulkhead draw calls.
        /// </summary>
        private static ObservableCollectionExtention<CargoHold> cargoHoldCollectionCL;
        private static ObservableCollectionExtention<CargoHold> cargoHoldCollectionCT;
        private static ObservableCollectionExtention<CargoHold> cargoHoldCollectionST;
        #endregion

        #region WebFrame
        private ObservableCollectionExtention<WebFrameSpacing> webFrameSpacingCollection;
        #endregion

        /// <summary>
        /// Screen name compared with "BulkHeadFrameTableView" and "BulkheadInformation" in DrawShip
        /// and ResetPlaneView. The comparison is exact and case-sensitive, so any other value leads
        /// DrawShip to the profile view.
        /// </summary>
        public string screenSelected;

        /// <summary>
        /// Static, so the values from the most recent Initialize call on any instance are the ones
        /// held.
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

        /// <summary>
        /// Source of the per-FrameType web frame collections read by PopulateWebFrameGraphics
        /// through its WebFSCollection indexer.
        /// </summary>
        WebFrameTableModel m_webframetablemodel;

        /// <summary>
        /// The DataModel.PrincipleParticularsModel instance
        /// </summary>
        PrincipleParticularsModel PrincipalParticularsModel;

        /// <summary>
        /// Public backing field of ShowAllChecked; writing it directly skips the redraw that the
        /// property setter performs.
        /// </summary>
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
            // Runs in the constructor so that the model singletons are bound before any draw or
            // populate call. It reads MouldedDepth.Value and MouldedBreadth.Value, so principal
            // particulars must already be available when the view model is built.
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
            // Setting this replaces the shared collection but does not move the ItemChanged
            // handlers to it; UpdateInstance is what assigns the collections and hooks the
            // handlers together.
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

        /// <summary>The graphics region view's forms: the screen shown beside it, and picking on its viewport.</summary>
        public void SetActiveRegion(string region) => ScreenSelected = region;
        /// <summary>
        /// Acts only when the current sketcher is a TwoDimFrameViewport; for any other sketcher, or
        /// a null one, the cast yields null and nothing is called.
        /// </summary>
        public void SetSelectMode() => (FrameSketcher as Csrs.Modeler.Sketcher.TwoDimFrameViewport)?.SetSelectMode();

        /// <summary>
        /// Not stored here: the getter reads RoughDesignSketcher.Current on each use, so every draw
        /// call reaches whichever sketcher is current at that moment, and the setter passes the
        /// value to RoughDesignSketcher.InitializeSketcher.
        /// </summary>
        public static IFrameSketcher FrameSketcher { get { return Csrs.Modeler.Sketcher.RoughDesignSketcher.Current; } set { Csrs.Modeler.Sketcher.RoughDesignSketcher.InitializeSketcher(value); } }

        /// <summary>
        /// Static auto-property, separate from the instance field m_webframetablemodel;
        /// PopulateWebFrameGraphics uses the instance field, not this property.
        /// </summary>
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

                // Only a change to true redraws; setting false leaves the frames already drawn as
                // they are. Each tab name below matches one case in PopulateWebFrameGraphics,
                // whose ship-type checks decide what is drawn. For example, for a bulk carrier the
                // "Upper/Lower Stool" call draws nothing because that case needs the DHOT rule
                // engine type.
                if (showAllChecked)
                {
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
            // Each model is reached through its static Instance, so this view model and the data
            // screens work on the same objects.
            PrincipalParticularsModel = PrincipleParticularsModel.Instance;
            m_frametablemodel = FrameTableModel.Instance;
            // The properties receive references to the model's collections, so rows added to the
            // model later are visible here without another Initialize call.
            FrameSpacingCollection = m_frametablemodel.FSCollection;
            FrameLocationCollection = m_frametablemodel.FLCollection;
            m_webframetablemodel = WebFrameTableModel.Instance;
            // The values are captured once here. Later edits to the moulded depth or breadth are
            // not seen through these fields; the draw methods read them again from the
            // principal particulars.
            m_mouldedDepth = PrincipalParticularsModel.MouldedDepth.Value;
            m_mouldedBreadth = PrincipalParticularsModel.MouldedBreadth.Value;
            m_bhdframetablemodel = BulkheadFrameTableModel.Instance;
        }

        /// <summary>
        /// Draws the Ship
        /// </summary>
        public void DrawShip()
        {
            // With no current sketcher, DrawShip does nothing, and the dirty flags below are left
            // as they are.
            if (FrameSketcher != null)
            {

                #region BHD Frame

                // The plane view is chosen for DHOT or ORE carrier on "BulkHeadFrameTableView", or
                // for ORE carrier on "BulkheadInformation". For example, DHOT on
                // "BulkheadInformation" fails both halves and falls to the profile view in the
                // else branch.
                if (((Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT || Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.ORECarrier) && screenSelected == "BulkHeadFrameTableView")
                || (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.ORECarrier && screenSelected == "BulkheadInformation"))
                {
                    // Inside this branch the two tests below exclude each other: a screen other
                    // than "BulkHeadFrameTableView" can only be the ORE carrier on
                    // "BulkheadInformation" case, which gets DrawPlaneView. The bulkhead table
                    // screen gets DrawBhdPlaneView, which also takes FPToFEDist.
                    if (screenSelected != "BulkHeadFrameTableView")
                    {
                        FrameSketcher.DrawPlaneView(PrincipleParticularsModel.Instance.LengthBetweenPerpendiculars.Value, PrincipleParticularsModel.Instance.DllFreeboardLength.Value, PrincipleParticularsModel.Instance.MouldedBreadth.Value, PrincipleParticularsModel.Instance.RuleLength.Value, PrincipleParticularsModel.Instance.AEToAPDist.Value, PrincipleParticularsViewModel._isPrincipleParticularsPlaneViewDirty, PrincipleParticularsModel.Instance.MouldedDepth.Value);
                    }
                    if (screenSelected == "BulkHeadFrameTableView")
                    {
                        FrameSketcher.DrawBhdPlaneView(PrincipleParticularsModel.Instance.LengthBetweenPerpendiculars.Value, PrincipleParticularsModel.Instance.DllFreeboardLength.Value, PrincipleParticularsModel.Instance.MouldedBreadth.Value, PrincipleParticularsModel.Instance.RuleLength.Value, PrincipleParticularsModel.Instance.AEToAPDist.Value, PrincipleParticularsModel.Instance.FPToFEDist.Value, PrincipleParticularsViewModel._isPrincipleParticularsPlaneViewDirty, PrincipleParticularsModel.Instance.MouldedDepth.Value);
                    }

                    // ResetPlaneView acts only on "BulkHeadFrameTableView"; for the
                    // "BulkheadInformation" case it returns at once.
                    ResetPlaneView();
                    // The plane-view dirty flag is passed to the sketcher above and cleared after
                    // the draw, so later calls pass false until another part of the code sets it
                    // again.
                    if (PrincipleParticularsViewModel._isPrincipleParticularsPlaneViewDirty)
                    {
                        PrincipleParticularsViewModel._isPrincipleParticularsPlaneViewDirty = false;
                    }
                }
                else
                {
                    // The argument order differs from the plane views: moulded depth comes second
                    // and moulded breadth last, where the plane views take breadth third and depth
                    // last.
                    FrameSketcher.DrawProfileView(PrincipleParticularsModel.Instance.LengthBetweenPerpendiculars.Value, PrincipleParticularsModel.Instance.MouldedDepth.Value, PrincipleParticularsModel.Instance.DllFreeboardLength.Value, PrincipleParticularsModel.Instance.RuleLength.Value, PrincipleParticularsModel.Instance.AEToAPDist.Value, PrincipleParticularsModel.Instance.FPToFEDist.Value, PrincipleParticularsViewModel._isPrincipleParticularsProfileViewDirty, PrincipleParticularsModel.Instance.MouldedBreadth.Value);

                    // The profile-view dirty flag is cleared after it has been passed to the
                    // sketcher, in the same way as the plane-view flag above.
                    if (PrincipleParticularsViewModel._isPrincipleParticularsProfileViewDirty)
                    {
                        PrincipleParticularsViewModel._isPrincipleParticularsProfileViewDirty = false;
                    }
                    // Also reached on "BulkHeadFrameTableView" when the rule engine type is
                    // neither DHOT nor ORE carrier, so the bulkhead plane can still be refreshed
                    // after a profile draw.
                    ResetPlaneView();
                    }

                #endregion

            }
            }

        /// <summary>
        /// Calls RefreshBHDPlane when the bulkhead table has nothing to show for the current frame
        /// type. The cases: both info objects null; frame type CentreTank or WingTank with an empty
        /// BHDInfo bulkhead list; any other frame type with both DHOT centre and side tank lists
        /// empty. If BHDInfo is null but BHDDHOTInfo is set and the type is CentreTank, no refresh
        /// happens.
        /// </summary>
        private void ResetPlaneView()
        {
            if (screenSelected == "BulkHeadFrameTableView")
            {
                BulkheadFrameTableModel bulkheadFrameTable = BulkheadFrameTableModel.Instance;

                if (bulkheadFrameTable.BHDInfo == null && bulkheadFrameTable.BHDDHOTInfo == null)
                {
                    FrameSketcher.RefreshBHDPlane();
                    return;
                }

                // BHDFrameType.Value is read here, so the frame type must be set whenever either
                // info object exists.
                if (bulkheadFrameTable.BHDFrameType.Value == BHDFrameType.CentreTank || bulkheadFrameTable.BHDFrameType.Value == BHDFrameType.WingTank)
                {
                    if (bulkheadFrameTable.BHDInfo != null && bulkheadFrameTable.BHDInfo.BHCollection.Count == 0)
                    {
                        FrameSketcher.RefreshBHDPlane();
                        return;
                    }
                }
                // This test is the exact opposite of the one above, so for any frame type only one
                // of the two blocks is evaluated.
                if (bulkheadFrameTable.BHDFrameType.Value != BHDFrameType.CentreTank && bulkheadFrameTable.BHDFrameType.Value != BHDFrameType.WingTank)
                {
                    if (bulkheadFrameTable.BHDDHOTInfo != null)
                    {
                        // A refresh happens only when both lists are empty. For example, centre
                        // tank count 0 with side tank count 2 leaves the plane as drawn.
                        if (bulkheadFrameTable.BHDDHOTInfo.CentreTank.BHCollection.Count == 0 && bulkheadFrameTable.BHDDHOTInfo.SideTank.BHCollection.Count == 0)
                        {
                            FrameSketcher.RefreshBHDPlane();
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
            // Static, and dereferences BHDInfo, BHDDHOTInfo and both of its tank objects without
            // checks, so all of them must be set before it is called.
            BulkHeadCollectionCL = BulkheadFrameTableModel.Instance.BHDInfo.BHCollection;
            CargoHoldCollectionCL = BulkheadFrameTableModel.Instance.BHDInfo.CHCollection;
            BulkHeadCollectionCT = BulkheadFrameTableModel.Instance.BHDDHOTInfo.CentreTank.BHCollection;
            CargoHoldCollectionCT = BulkheadFrameTableModel.Instance.BHDDHOTInfo.CentreTank.CHCollection;
            BulkHeadCollectionST = BulkheadFrameTableModel.Instance.BHDDHOTInfo.SideTank.BHCollection;
            CargoHoldCollectionST = BulkheadFrameTableModel.Instance.BHDDHOTInfo.SideTank.CHCollection;

            // Each handler is removed before it is added, so calling UpdateInstance again with the
            // same collections does not attach a handler twice.
            BulkHeadCollectionCL.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionCL_ItemChanged);
            BulkHeadCollectionCT.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionCT_ItemChanged);
            BulkHeadCollectionST.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionST_ItemChanged);

            BulkHeadCollectionCL.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionCL_ItemChanged);
            BulkHeadCollectionCT.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionCT_ItemChanged);
            BulkHeadCollectionST.ItemChanged += new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionST_ItemChanged);
        }

        #region BulkHeadCollection_ItemChanged
        /// <summary>
        /// Redraws the ORE carrier bulkheads, highlighting the changed side tank row. It needs both
        /// the ST and CT collections to be non-empty because DrawBulkHeadCT draws both of them.
        /// Selection and ID bookkeeping changes (IsSelected, BulkheadID, RowID) are ignored, and
        /// nothing is drawn while the undo manager is loading.
        /// </summary>
        private static void BulkHeadCollectionST_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (!Csrs.Common.Undo.UndoManager.isLoading())
            { 
                if (bulkHeadCollectionST != null && bulkHeadCollectionST.Count > 0 && bulkHeadCollectionCT != null && bulkHeadCollectionCT.Count > 0)
                {
                    if (e.PropertyName != "IsSelected" && e.PropertyName != "BulkheadID" && e.PropertyName != "RowID")
                    {
                        // A redraw only happens once the row has a frame number. e.Index is used
                        // directly as an index, so it must lie within the collection.
                        if (bulkHeadCollectionST[e.Index].FrameNumber.Nvalue != null)
                        {
                            // For any rule engine type other than ORE carrier, shipType stays None
                            // and no draw takes place.
                            ShipType shipType = ShipType.None;

                            if (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.ORECarrier)
                            {
                                shipType = ShipType.ORECarrier;
                            }

                            if (shipType != ShipType.None)
                            {
                                FrameSketcher.DrawBulkHeadCT(BulkHeadCollectionCT, CargoHoldCollectionCT, BulkHeadCollectionST, CargoHoldCollectionST, PrincipleParticularsModel.Instance.MouldedDepth.Value, PrincipleParticularsModel.Instance.MouldedBreadth.Value, shipType, "SideTank", e.Index, "Highlight");
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same flow as the ST handler, but only the CT collection must be non-empty, and the draw
        /// is labelled "CenterTank" with e.Index as the highlighted row.
        /// </summary>
        private static void BulkHeadCollectionCT_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
                if (Csrs.Common.Undo.UndoManager.isLoading())
                {
                    return;
                }
                        
            if (bulkHeadCollectionCT != null && bulkHeadCollectionCT.Count > 0)
            {
                if (e.PropertyName != "IsSelected" && e.PropertyName != "BulkheadID" && e.PropertyName != "RowID")
                {
                    // e.Index is used directly as an index into the CT collection, so it must lie
                    // within it.
                    if (bulkHeadCollectionCT[e.Index].FrameNumber.Nvalue != null)
                    {
                        ShipType shipType = ShipType.None;
                        if (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.ORECarrier)
                        {
                            shipType = ShipType.ORECarrier;
                        }

                        if (shipType != ShipType.None)
                        {
                            FrameSketcher.DrawBulkHeadCT(BulkHeadCollectionCT, CargoHoldCollectionCT, BulkHeadCollectionST, CargoHoldCollectionST, PrincipleParticularsModel.Instance.MouldedDepth.Value, PrincipleParticularsModel.Instance.MouldedBreadth.Value, shipType, "CenterTank", e.Index, "Highlight");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Highlights the changed row of the CL bulkhead list, with the view picked by ship type.
        /// The bulk carrier test reads AppContext.ShipType, while DHOT and ORE carrier read
        /// RuleEngineShipType, and the first match wins. For example, ShipType BulkCarrier with
        /// rule engine type DHOT gives the profile view.
        /// </summary>
        private static void BulkHeadCollectionCL_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (Csrs.Common.Undo.UndoManager.isLoading())
            {
                return;
            }

            if (bulkHeadCollectionCL != null && bulkHeadCollectionCL.Count > 0)
            {
                if (e.PropertyName != "IsSelected" && e.PropertyName != "BulkheadID" && e.PropertyName != "RowID")
                {
                    if (bulkHeadCollectionCL[e.Index].FrameNumber.Nvalue != null)
                    {
                        ShipType shipType = ShipType.None;

                        if (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
                        {
                            shipType = ShipType.BulkCarrier;
                        }

                        else if (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
                        {
                            shipType = ShipType.DHOT;
                        }

                        else if (Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.ORECarrier)
                        {
                            shipType = ShipType.ORECarrier;
                        }

                        if (shipType == ShipType.BulkCarrier)
                        {
                            FrameSketcher.DrawBulkHeadBCProfileView(BulkHeadCollectionCL, CargoHoldCollectionCL, PrincipleParticularsModel.Instance.MouldedDepth.Value, PrincipleParticularsModel.Instance.MouldedBreadth.Value, shipType, e.Index, "Highlight");
                            // The return ends the handler after the profile draw, so a bulk
                            // carrier never reaches the plane-view call below.
                            return;
                        }

                        // Any other ship type leaves shipType as None, and neither draw runs.
                        if (shipType == ShipType.DHOT || shipType == ShipType.ORECarrier)
                        {
                            FrameSketcher.DrawBulkHeadBCPlaneView(BulkHeadCollectionCL, CargoHoldCollectionCL, PrincipleParticularsModel.Instance.MouldedDepth.Value, PrincipleParticularsModel.Instance.MouldedBreadth.Value, shipType, e.Index, "Highlight");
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
            // Works on the static collections without null checks, so UpdateInstance must have run
            // first. Only the bulkhead handlers are removed; the web frame handlers hooked by
            // SubscibeEvents stay attached.
            BulkHeadCollectionCL.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionCL_ItemChanged);
            BulkHeadCollectionCT.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionCT_ItemChanged);
            BulkHeadCollectionST.ItemChanged -= new EventHandler<NotifyCollectionChangeEventArgs>(BulkHeadCollectionST_ItemChanged);
        }

        /// <summary>
        /// SubscibeEvents
        /// </summary>
        public void SubscibeEvents()
        {
            // For each non-null web frame collection the handler is removed and then added, so
            // repeated calls keep one subscription each. Null collections are skipped. The
            // handlers are instance methods, so each subscription holds a reference to this view
            // model.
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
        /// Redraws every floor web frame from the whole collection, then refreshes the bulkhead
        /// plane. RowID and IsSelected changes are ignored. Unlike the bulkhead handlers, there is
        /// no undo-loading check, and FrameSketcher is used without a null test.
        /// </summary>
        private void FrameFloorSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected")
            {
                FrameSketcher.DrawWebFrames(FrameFloorSpacingCollection, FrameType.Floor);
                FrameSketcher.RefreshBHDPlane();
            }
        }
        /// <summary>
        /// Same pattern as the floor handler, for the hopper collection and FrameType.Hopper.
        /// </summary>
        private void FrameHopperSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected")
            {
                FrameSketcher.DrawWebFrames(FrameHopperSpacingCollection, FrameType.Hopper);
                FrameSketcher.RefreshBHDPlane();
            }
        }
        private void FrameSideShellSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected")
            {
                FrameSketcher.DrawWebFrames(FrameSideShellSpacingCollection, FrameType.SideShell);
                FrameSketcher.RefreshBHDPlane();
            }
        }
        private void FrameTopSideSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected")
            {
                FrameSketcher.DrawWebFrames(FrameTopSideSpacingCollection, FrameType.TopSide);
                FrameSketcher.RefreshBHDPlane();
            }
        }
        private void FrameDuctKeelSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected")
            {
                FrameSketcher.DrawWebFrames(FrameDuctKeelSpacingCollection, FrameType.DuctKeel);
                FrameSketcher.RefreshBHDPlane();
            }
        }
        private void FrameAftForeDeckSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            // This handler and the AftForeSide one are the only web frame handlers that also stay
            // quiet while WebFrameTableViewModel.isLoading is set, so loading the aft and fore
            // tables does not redraw once for each row.
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected"  && !WebFrameTableViewModel.isLoading)
            {
                FrameSketcher.DrawWebFrames(FrameAftForeDeckSpacingCollection, FrameType.AftForeDeck);
                FrameSketcher.RefreshBHDPlane();
            }
        }
        private void FrameAftForeSideSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected"  && !WebFrameTableViewModel.isLoading)
            {
                FrameSketcher.DrawWebFrames(FrameAftForeSideSpacingCollection, FrameType.AftForeSide);
                FrameSketcher.RefreshBHDPlane();
            }
        }
        /// <summary>
        /// Same pattern as the floor handler, applied to the lower stool collection.
        /// </summary>
        private void FrameLowerStoolSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected")
            {
                FrameSketcher.DrawWebFrames(FrameLowerStoolSpacingCollection, FrameType.LowerStool);
                FrameSketcher.RefreshBHDPlane();
            }
        }
        private void FrameUpperStoolSpacingCollection_ItemChanged(object sender, NotifyCollectionChangeEventArgs e)
        {
            if (e.PropertyName != "RowID" && e.PropertyName != "IsSelected")
            {
                FrameSketcher.DrawWebFrames(FrameUpperStoolSpacingCollection, FrameType.UpperStool);
                FrameSketcher.RefreshBHDPlane();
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
            // The tab name is trimmed, so surrounding spaces still match, but the match is
            // case-sensitive, and a name that matches no case draws nothing. Each case reads the
            // model's collection for its FrameType, draws it if the collection is set, and may
            // also need a ship type.
            switch (webFrameTab.Trim())
            {
                case "Floor":
                    if (m_webframetablemodel.WebFSCollection[FrameType.Floor] != null)
                        {
                            FrameSketcher.DrawWebFrames(m_webframetablemodel.WebFSCollection[FrameType.Floor], FrameType.Floor);
                        }
                    break;

                case "Hopper":
                    // Hopper frames are drawn only when AppContext.ShipType is BulkCarrier.
                    if (m_webframetablemodel.WebFSCollection[FrameType.Hopper] != null && Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier)
                        {
                            FrameSketcher.DrawWebFrames(m_webframetablemodel.WebFSCollection[FrameType.Hopper], FrameType.Hopper);
                        }
                    break;

                case "Side":
                    if (m_webframetablemodel.WebFSCollection[FrameType.SideShell] != null)
                        {
                            FrameSketcher.DrawWebFrames(m_webframetablemodel.WebFSCollection[FrameType.SideShell], FrameType.SideShell);
                        }
                    break;

                case "Deck/Topside":
                    // Top side frames are drawn for a bulk carrier by AppContext.ShipType, or for
                    // the DHOT rule engine type.
                    if (m_webframetablemodel.WebFSCollection[FrameType.TopSide] != null && (Csrs.Common.AppContext.Current.ShipType == ShipType.BulkCarrier || Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT))
                        {
                            FrameSketcher.DrawWebFrames(m_webframetablemodel.WebFSCollection[FrameType.TopSide], FrameType.TopSide);
                        }
                    break;

                case "Upper/Lower Stool":
                    // The test passes when either stool collection is set, and the DHOT rule
                    // engine type is also required; both the lower and upper collections are then
                    // passed to DrawWebFrames.
                    if ((m_webframetablemodel.WebFSCollection[FrameType.LowerStool] != null || m_webframetablemodel.WebFSCollection[FrameType.UpperStool] != null) && Csrs.Common.AppContext.Current.RuleEngineShipType == ShipType.DHOT)
                        
                        {
                            FrameSketcher.DrawWebFrames(m_webframetablemodel.WebFSCollection[FrameType.LowerStool], FrameType.LowerStool);
                            FrameSketcher.DrawWebFrames(m_webframetablemodel.WebFSCollection[FrameType.UpperStool], FrameType.UpperStool);
                        }
                    break;

                case "Duct Keel":
                    if (m_webframetablemodel.WebFSCollection[FrameType.DuctKeel] != null)
                        {
                            FrameSketcher.DrawWebFrames(m_webframetablemodel.WebFSCollection[FrameType.DuctKeel], FrameType.DuctKeel);
                        }
                    break;

                case "Aft/Fore Part":
                    // There is no ship-type test here: if either the deck or the side collection
                    // is set, both are passed to DrawWebFrames.
                    if (m_webframetablemodel.WebFSCollection[FrameType.AftForeDeck] != null || m_webframetablemodel.WebFSCollection[FrameType.AftForeSide] != null)
                        {
                            FrameSketcher.DrawWebFrames(m_webframetablemodel.WebFSCollection[FrameType.AftForeDeck], FrameType.AftForeDeck);
                            FrameSketcher.DrawWebFrames(m_webframetablemodel.WebFSCollection[FrameType.AftForeSide], FrameType.AftForeSide);
                        }
                    break;
            }
        }
        #endregion

        #endregion Methods
    }
}
