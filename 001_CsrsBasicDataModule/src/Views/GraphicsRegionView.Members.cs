using System.Linq;
using System.Windows;
using System.Windows.Controls.Primitives;
using System.Windows.Media;
using Csrs.BasicDataModule.ViewModels;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Sketcher;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// The graphics region view's forms that the basic data task calls, and the image buttons it sizes.
    /// </summary>
    public partial class GraphicsRegionView
    {
        /// <summary>A view already shown is not loaded again: the next screen's drawing is asked for by the task.</summary>
        public bool IsRefreshRequired => IsLoaded;

        public void Refresh() => Initialize();

        /// <summary>The view's image buttons take the layout's image scale.</summary>
        private void AddImageButtonToRadRibbonUsingButtonAndGrid(ShipDimensionLayout layout)
        {
            if (layout.ImageScale is double scale && Content is DependencyObject content)
            {
                foreach (ButtonBase button in LogicalTreeHelper.GetChildren(content).OfType<ButtonBase>())
                {
                    button.LayoutTransform = new ScaleTransform(scale, scale);
                }
            }
        }
    }

    /// <summary>The settings the graphics region reads: the layout's image scale, the table lines, the screen shown.</summary>
    public class ApplicationSingleton
    {
        public static ApplicationSingleton Instance { get; } = new ApplicationSingleton();
        public ShipDimensionLayout ShipDimensionLayoutXMLReader { get; } = new ShipDimensionLayout();
        public double _tableLineThickness = 1;
        public Color _tableLineColor = Colors.Black;
        public string ActiveView;

        /// <summary>The web frames of every structure type of the web frame table.</summary>
        public ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>> WehFramesRelatedToShelf => WebFrameTableModel.Instance.WebFSCollection;
    }

    /// <summary>The layout settings: no image scale leaves the viewport's zoom as it is.</summary>
    public class ShipDimensionLayout
    {
        public double? ImageScale { get; set; }
    }

    /// <summary>The graphics region's viewport: bound by the view, it draws the bulkheads and web frames of the tables.</summary>
    public class UndoRedoService
    {
        public static UndoRedoService Instance { get; } = new UndoRedoService();
        public TwoDimFrameViewport TwoDimViewport { get; private set; }
        public UndoRedoStackService UndoRedoStackService { get; } = new UndoRedoStackService();

        public void Initialize(TwoDimFrameViewport viewport)
        {
            TwoDimViewport = viewport;
            GraphicsRegionViewModel.FrameSketcher = viewport;
        }

        public void Draw(ObservableCollectionExtention<Bulkhead> bulkheads, ObservableCollectionExtention<CargoHold> cargoHolds, double lineThickness, Color lineColor, ShipType shipType, int index, string highlight)
        {
            TwoDimViewport.DrawBulkHeadBCProfileView(bulkheads, cargoHolds, PrincipleParticularsModel.Instance.MouldedDepth.Value, PrincipleParticularsModel.Instance.MouldedBreadth.Value, shipType, index, highlight);
        }

        public void Draw(ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>> webFrames, FrameType frameType)
        {
            foreach (FrameType type in webFrames.Keys.ToList())
            {
                TwoDimViewport.DrawWebFrames(webFrames[type], type);
            }
        }
    }

    /// <summary>The frame spacings the viewport's undo and redo work on.</summary>
    public class UndoRedoStackService
    {
        public ObservableCollectionExtention<FrameSpacing> FrameSpacings { get; set; }
    }

    /// <summary>The zone being defined: the bulkhead table of the cargo holds, and the centre tanks' one.</summary>
    public class ObjZoneFactory
    {
        public static ObjZoneFactory Instance { get; } = new ObjZoneFactory();

        public ObjZone GetObjCurrentZone() => new ObjZone
        {
            BulkheadDefinitionChild = new BulkheadDefinition(BulkheadFrameTableModel.Instance.BHDInfo),
            ObjZoneLessBulkheadDefinitionChild = new BulkheadDefinition(BulkheadFrameTableModel.Instance.BHDDHOTInfo?.CentreTank),
        };
    }

    public class ObjZone
    {
        public BulkheadDefinition BulkheadDefinitionChild { get; set; }
        public BulkheadDefinition ObjZoneLessBulkheadDefinitionChild { get; set; }
    }

    public class BulkheadDefinition
    {
        public BulkheadDefinition(BHDFrameTable table) => Table = table;
        public BHDFrameTable Table { get; }
        public ObservableCollectionExtention<Bulkhead> Bulkhead => Table?.BHCollection;
    }

    /// <summary>The reference positions a drawing stands on: the cargo holds between the bulkheads, the web frame table.</summary>
    public class ObjCoordinate
    {
        public static ObjCoordinate Instance { get; } = new ObjCoordinate();
        public ObservableCollectionExtention<CargoHold> GetRefCoOrdinates(BulkheadDefinition definition) => definition.Table.CHCollection;
        public ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>> GetRefCoOrdinates(ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>> webFrames, FrameType frameType) => webFrames;
    }

    /// <summary>The ship of the project.</summary>
    public class ShipGeneralInformationObj
    {
        private static readonly ShipGeneralInformationObj m_instance = new ShipGeneralInformationObj();
        public static ShipGeneralInformationObj GetInstance() => m_instance;
        public ShipType ShipType => AppContext.Current.ShipType;
    }

    /// <summary>The view shown in a region, by its type's full name.</summary>
    public static class RegionHelper
    {
        public static object GetActiveView(string regionName) => CsrsFrameworkHelper.GetActiveViewInRegion(regionName)?.GetType().FullName;
    }
}
