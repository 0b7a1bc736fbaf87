using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Undo;
using Csrs.DataModel.Entities;
using Csrs.LoadsModule.ViewModels;
using Csrs.Modeler.Sketcher;
using Microsoft.Practices.Unity;

namespace Csrs.LoadsModule
{
    /// <summary>
    /// The loads screens' shared state as the cargo tank view names it (written from its calls):
    /// the project's ship type, the loads drawing, the cargo tank rows handed to the frame
    /// viewport, and the screen's commands and error count asked again after a click.
    /// </summary>
    public static class LoadsModuleHelper
    {
        public static ShipType ShipType => AppContext.Current.ShipType;

        public static LoadsEyeshotViewModel LoadsEyeshotVM => LoadsEyeshotViewModel.Instance;

        /// <summary>Hands the frame viewport the cargo tank screen's rows: the tank information and the cargo tanks.</summary>
        public static void UpdateCargoTankGraphics(ObservableCollectionExtention<TankInformation> tanks, ObservableCollectionExtention<CargoTank> cargoTanks)
        {
            LoadsContext.GraphicsManager?.Viewer.GetLoadsCargoTankInformation(tanks, cargoTanks);
        }

        /// <summary>The enabled states of the grid's commands (its context menu items and search button) asked again.</summary>
        public static void ResetContextMenuIcons() => CommandManager.InvalidateRequerySuggested();

        public static void UpdateGridSearchButtonStatus() => CommandManager.InvalidateRequerySuggested();

        /// <summary>The cargo tank screen's validation error count shown again.</summary>
        public static void UpdateGridValidationErrorCount()
        {
            (ContainerBootstrapper.Container.Resolve<IViewModel>("CargoTankViewModel") as BaseViewModel)?.RaisePropertyChanged("UIValidationErrorCount");
        }
    }

    /// <summary>The loads drawing as the cargo hold view names it: its view model, its manager on the frame viewport, the project it draws.</summary>
    public static class LoadsContext
    {
        public static LoadsEyeshotViewModel LoadsEyeshotViewModel => LoadsEyeshotViewModel.Instance;

        /// <summary>The manager of the loads drawing's frame viewport (LoadsEyeshotViewModel.Viewer); null while there is none.</summary>
        public static LoadsGraphicsManager GraphicsManager
        {
            get
            {
                var viewer = LoadsEyeshotViewModel.Viewer;
                return viewer == null ? null : new LoadsGraphicsManager(viewer);
            }
        }

        public static LoadsApplicationContext ApplicationContext { get; } = new LoadsApplicationContext();
    }

    /// <summary>The application state the loads drawing takes: the project's model.</summary>
    public sealed class LoadsApplicationContext
    {
        public Root ModelSource => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
    }

    /// <summary>
    /// The cargo screens' steps on the frame viewport: the screen's layers, the hold tables drawn
    /// and the table a pick selects in, the open change set committed, redraw and highlights cleared.
    /// </summary>
    public sealed class LoadsGraphicsManager
    {
        public LoadsGraphicsManager(TwoDimFrameViewport viewer)
        {
            Viewer = viewer;
        }

        public TwoDimFrameViewport Viewer { get; }

        public void InitializeEyeshotView() => Viewer.InitializeView();

        public void SetActiveView(string viewName) => Viewer.ApplyViewSettings(viewName);

        /// <summary>The hold table ("RuleDefined" or "Additional") whose rows a pick in the drawing selects.</summary>
        public void SelectRibbonTabItemByHeader(string header) => Viewer.ShipLoad = header;

        public void LoadCargoHoldCases(ObservableCollectionExtention<CHRuleDefine> ruleDefine, ObservableCollectionExtention<AdditionalHold> additionalHolds)
            => Viewer.GetLoadsCargoHoldInformation(ruleDefine, additionalHolds);

        /// <summary>The edits made since the last step become one undo step.</summary>
        public void CommitCurrentDeltaOperation() => UndoManager.EndChangeSet();

        public void RefreshCargoTankView() => Viewer.ReFresh();

        /// <summary>The highlighted cargo spaces cleared.</summary>
        public void ClearPreference() => Viewer.ClearCargoSpaceHighlition();

        /// <summary>The selected entities and bulkhead labels cleared.</summary>
        public void ClearSelection() => Viewer.ClearBhdHighlition();
    }

    /// <summary>The cargo tank view's own steps: the cursors back to the default, the screens set up, in order.</summary>
    public static class StaticHelper
    {
        public static List<string> EventLogger { get; } = new List<string>();

        public static void ResetCursors(FrameworkElement view, FrameworkElement grid)
        {
            Mouse.OverrideCursor = null;
            view.Cursor = null;
            grid.Cursor = null;
        }
    }

    /// <summary>The cargo hold view's layout: the holds the drawing lays out, the view at its start.</summary>
    public sealed class CargoTankLayoutHelper
    {
        public static CargoTankLayoutHelper Current { get; } = new CargoTankLayoutHelper();

        /// <summary>Hands the drawing the hold tables of the cargo hold screen.</summary>
        public void SetCargoHoldLayoutData(CargoHoldBC holds)
        {
            if (holds != null)
                LoadsContext.GraphicsManager?.LoadCargoHoldCases(holds.CHRuleDefineColl, holds.CHAdditional?.CHColl);
        }
    }

    /// <summary>The views' opening state: first tabs selected, scrolled to the start.</summary>
    public static class UIPropertyHelpers
    {
        public static void RestoreView(FrameworkElement view)
        {
            foreach (var tabs in Descendants<TabControl>(view))
                tabs.SelectedIndex = 0;
            RestoreViewPosition(view);
        }

        public static void RestoreViewPosition(FrameworkElement view)
        {
            foreach (var scroll in Descendants<ScrollViewer>(view))
                scroll.ScrollToHome();
        }

        private static IEnumerable<T> Descendants<T>(DependencyObject parent) where T : DependencyObject
        {
            foreach (object child in LogicalTreeHelper.GetChildren(parent))
            {
                var element = child as DependencyObject;
                if (element == null) continue;
                if (element is T found) yield return found;
                foreach (var inner in Descendants<T>(element)) yield return inner;
            }
        }
    }
}
