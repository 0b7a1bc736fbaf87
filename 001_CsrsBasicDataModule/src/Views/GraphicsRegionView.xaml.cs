/*
 * The graphics region view's code-behind runs its setup whenever the view loads, and uses the
 * shared undo/redo service to draw. On load it builds ribbon image buttons from the ship dimension
 * layout reader, initializes the undo/redo service on _viewer and applies the configured zoom. It
 * then reads the active view of "BasicDataViewRegion" and passes its name to the view model and
 * ApplicationSingleton.ActiveView, and it draws only when that view is the web frame table.
 * Bulkhead drawing reads the static BulkHeadFrameTableView._drawBHDs and resets it to "none". The
 * injected ViewModel setter also initializes the undo/redo service before setting DataContext.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using Microsoft.Practices.Unity;
using Csrs.Stage2.Common;
using Csrs.DataModel;
using Infragistics.Windows.Controls;
using Csrs.BasicDataModule.ViewModels;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Sketcher;
using Csrs.Common;
using Csrs.Interfaces;
using Csrs.Common.Interfaces;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for GraphicsRegionView.xaml
    /// </summary>

    public partial class GraphicsRegionView : BaseView
    {
        public GraphicsRegionView()
        {
            InitializeComponent();
            // In WPF, Loaded fires again each time the view re-enters the visual tree, so the full
            // setup in Initialize repeats on each of those occasions.
            Loaded += new RoutedEventHandler(GraphicsRegionView_Loaded);
            Unloaded += new RoutedEventHandler(GraphicsRegionView_Unloaded);
        }
        /// <summary>
        /// This event will occure when graphics region view is unloaded.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void GraphicsRegionView_Unloaded(object sender, RoutedEventArgs e)
        {

        }
        /// <summary>
        /// Property to store FrameSpacing Collection
        /// </summary>
        public ObservableCollectionExtention<Csrs.DataModel.Entities.FrameSpacing> FrameSpacingCollection { get; set; }
        /// <summary>
        /// Event Handler for Loaded Event of Graphics Region View.
        /// Initializes the graphics region.
        /// </summary>
        /// <param name="sender">Event Sender</param>
        /// <param name="e">Event Arguments</param>
        void GraphicsRegionView_Loaded(object sender, RoutedEventArgs e)
        {
            // Initialize is public, so other callers can also run it, and each call repeats every
            // step, including adding the ribbon buttons.
            Initialize();

        }
        /// <summary>
        /// This will Initialize RibbonRegion, Load icons and draw the graphics of the active region
        /// </summary>
        public void Initialize()
        {
            //Set Image button size           
            string convertedValue = ApplicationSingleton.Instance.ShipDimensionLayoutXMLReader.ImageScale.ToString();
            // The same layout reader supplies both the button setup and the ImageScale text read
            // just above.
            AddImageButtonToRadRibbonUsingButtonAndGrid(ApplicationSingleton.Instance.ShipDimensionLayoutXMLReader);

            //Initializing Framework for undo/redo functionality
            UndoRedoService.Instance.Initialize(_viewer);

            //Apply the zoom configured in the xml
            if (convertedValue != null && convertedValue != "")
            {
                UndoRedoService.Instance.TwoDimViewport.ZoomValue = System.Convert.ToDouble(convertedValue);
            }


            // The returned object is compared by its ToString() against full view type names. A
            // null result skips region setup, select mode and drawing.
            object regiontoActivate = RegionHelper.GetActiveView("BasicDataViewRegion");

            if (regiontoActivate != null)
            {
                // Only four full type names are recognized. Any other name leaves the view model's
                // region and ActiveView unchanged, but select mode, frame spacings and
                // DrawGraphics still run.
                UpdateActiveRegion(regiontoActivate.ToString());
                (DataContext as GraphicsRegionViewModel).SetSelectMode();
                // A null or empty collection leaves the stack service's existing FrameSpacings in
                // place instead of clearing them.
                if (FrameSpacingCollection != null && FrameSpacingCollection.Count != 0)
                {
                    UndoRedoService.Instance.UndoRedoStackService.FrameSpacings = FrameSpacingCollection;
                }
                // Only the web frame table view produces drawing here, so every other region name
                // draws nothing.
                DrawGraphics(regiontoActivate.ToString());
            }
        }
        /// <summary>
        /// Rendering the graphics in respective views
        /// </summary>
        /// <param name="region"></param>


        private void DrawGraphics(string region)
        {
            if (region == "Csrs.BasicDataModule.Views.WebFrameTableView")
            {
                // The value is captured first because the field is reset to "none" after a
                // bulkhead draw. A later entry therefore passes "none" unless
                // BulkHeadFrameTableView sets it again.
                string drawBHDs = BulkHeadFrameTableView._drawBHDs;
                // If the current zone is null, both ?. chains yield null and "null > 0" is false.
                // Control then falls through without drawing bulkheads. The zone-bound definition
                // wins, and the zoneless one is used only when the zone-bound one is missing or
                // empty.
                if (ObjZoneFactory.Instance.GetObjCurrentZone()?.BulkheadDefinitionChild != null && ObjZoneFactory.Instance.GetObjCurrentZone()?.BulkheadDefinitionChild?.Bulkhead?.Count > 0)
                {
                    UndoRedoService.Instance.Draw(ObjZoneFactory.Instance.GetObjCurrentZone().BulkheadDefinitionChild.Bulkhead,
                        ObjCoordinate.Instance.GetRefCoOrdinates(ObjZoneFactory.Instance.GetObjCurrentZone().BulkheadDefinitionChild),
                        ApplicationSingleton.Instance._tableLineThickness,
                        ApplicationSingleton.Instance._tableLineColor,
                        ShipGeneralInformationObj.GetInstance().ShipType, -1, drawBHDs);
                    // The reset happens only after an actual bulkhead draw. When neither
                    // definition has bulkheads, the field keeps its value.
                    BulkHeadFrameTableView._drawBHDs = "none";
                }
                else if (ObjZoneFactory.Instance.GetObjCurrentZone()?.ObjZoneLessBulkheadDefinitionChild != null
                    && ObjZoneFactory.Instance.GetObjCurrentZone()?.ObjZoneLessBulkheadDefinitionChild?.Bulkhead?.Count > 0)
                {
                    // The zoneless definition's bulkheads are drawn with the same line thickness,
                    // colour and ship type as the zone-bound branch.
                    UndoRedoService.Instance.Draw(ObjZoneFactory.Instance.GetObjCurrentZone().ObjZoneLessBulkheadDefinitionChild.Bulkhead,
                        ObjCoordinate.Instance.GetRefCoOrdinates(ObjZoneFactory.Instance.GetObjCurrentZone().ObjZoneLessBulkheadDefinitionChild),
                        ApplicationSingleton.Instance._tableLineThickness,
                        ApplicationSingleton.Instance._tableLineColor,
                        ShipGeneralInformationObj.GetInstance().ShipType, -1, drawBHDs);
                    BulkHeadFrameTableView._drawBHDs = "none";
                }

                // Web frames are drawn after any bulkheads, whether or not a bulkhead branch ran.
                UndoRedoService.Instance.Draw(ObjCoordinate.Instance.GetRefCoOrdinates(ApplicationSingleton.Instance.WehFramesRelatedToShelf, FrameType.WEB),
                                 FrameType.WEB);
            }
        }

        /// <summary>
        /// Maps a full view type name to its short region name, which is then set in both the view
        /// model and ApplicationSingleton.ActiveView.
        /// </summary>
        private void UpdateActiveRegion(string region)
        {
            //Set FrameProperties Region Name to ActiveRegion
            if (region == "Csrs.BasicDataModule.Views.FrameTableView")
            {
                (DataContext as GraphicsRegionViewModel).SetActiveRegion("FrameTableView");
                // ActiveView is global state on the singleton, so other code reading it sees the
                // short name, not the full type name.
                ApplicationSingleton.Instance.ActiveView = "FrameTableView";
            }
            //Set WebFrameProperties Region Name to ActiveRegion
            else if (region == "Csrs.BasicDataModule.Views.WebFrameTableView")
            {
                (DataContext as GraphicsRegionViewModel).SetActiveRegion("WebFrameTableView");
                ApplicationSingleton.Instance.ActiveView = "WebFrameTableView";
            }
            //Set BulkHeadFrameProperties Region Name to ActiveRegion
            else if (region == "Csrs.BasicDataModule.Views.BulkHeadFrameTableView")
            {
                (DataContext as GraphicsRegionViewModel).SetActiveRegion("BulkHeadFrameTableView");
                ApplicationSingleton.Instance.ActiveView = "BulkHeadFrameTableView";
            }
            //Set BulkHeadInformationRegion Name to ActiveRegion
            else if (region == "Csrs.BasicDataModule.Views.BulkheadInformation")
            {
                (DataContext as GraphicsRegionViewModel).SetActiveRegion("BulkheadInformation");
                ApplicationSingleton.Instance.ActiveView = "BulkheadInformation";
            }
        }

        /// <summary>
        ///  Property to assign ViewModel.
        /// </summary>
        [Dependency("GraphicsRegionViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                // The explicit cast returns null for a null DataContext. It throws
                // InvalidCastException if DataContext holds something that is not an IViewModel.
                return (IViewModel)DataContext;
            }
            set
            {
                // Unity property injection calls this setter, so the undo/redo service is bound to
                // _viewer before the view model is set. Initialize binds it again on load.
                UndoRedoService.Instance.Initialize(_viewer);
                DataContext = value;
            }
        }

        private void _viewer_SizeChanged(object sender, SizeChangedEventArgs e)
        {


        }


    }
}
