using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Sketcher;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// The loads screens' drawing (written from its callers, the steel coil view and the loads
    /// eyeshot view on 012's frame viewport): which screen it presents, the special loading
    /// numbers of the holds and the cargo drawn. The module registers it once; the views take that one.
    /// </summary>
    public class LoadsEyeshotViewModel : BaseViewModel
    {
        public LoadsEyeshotViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
        }

        public static LoadsEyeshotViewModel GetLoadsEyeshotVMInstance()
        {
            return ContainerBootstrapper.Container.Resolve<IViewModel>("LoadsEyeshotViewModel") as LoadsEyeshotViewModel;
        }

        public static LoadsEyeshotViewModel Instance => GetLoadsEyeshotVMInstance();

        public LoadsModelEditor ModelEditorInstance { get; } = new LoadsModelEditor();

        /// <summary>The screen the drawing was loaded for (its view name) and the ship type it was loaded as.</summary>
        public string ViewName { get; set; }
        public Csrs.Common.CommonEntities.Enumeration.ShipType IsViewLoaded { get; set; }

        /// <summary>The screen the drawing sits beside.</summary>
        public object PresentationAreaObject { get; set; }

        /// <summary>Whether the cargo drawn is steel coils.</summary>
        public bool IsSteelCoilCargo { get; set; }

        /// <summary>The number of each hold chosen for steel coils, by hold name.</summary>
        public Dictionary<string, int> SpecialLoadingNumbers { get; } = new Dictionary<string, int>();

        /// <summary>The cargo drawn, by hold name.</summary>
        public List<string> CargoGraphics { get; } = new List<string>();

        /// <summary>The highlighted cargo holds.</summary>
        public List<string> HighlightedHolds { get; } = new List<string>();

        public event EventHandler Refreshed;

        /// <summary>The frame viewport the loads graphics draw on: the last one built (it registers itself as the rough design sketcher).</summary>
        public static TwoDimFrameViewport Viewer => RoughDesignSketcher.Current as TwoDimFrameViewport;

        /// <summary>Hands the viewport the records of the named loads screen (the project's steel coil holds, cargo holds or cargo tanks).</summary>
        public void DrawLoadType(string viewName)
        {
            ViewName = viewName;
            // The cargo screens fill their tables when they are first shown; until then there is nothing to hand on.
            CargoTankModel cargo = CargoTankModel.Instance;
            if (viewName == "SteelCoilView")
                Viewer?.GetLoadsSteelCoilHoldInformation(SteelCoilModel.Instance?.HoldColl);
            else if (viewName == "CargoHoldView" && cargo?.CTBCColl != null)
                Viewer?.GetLoadsCargoHoldInformation(cargo.CTBCColl.CHRuleDefineColl, cargo.CTBCColl.CHAdditional?.CHColl);
            else if (viewName == "CargoTankView" && cargo?.CTDHOTColl != null)
                Viewer?.GetLoadsCargoTankInformation(cargo.CTDHOTColl.TankInfoColl, cargo.CTDHOTColl.CTPortSideColl);
        }

        /// <summary>Takes the numbers of the holds chosen for steel coils and draws their cargo.</summary>
        public void LoadSpecialLoadingNumbers(IEnumerable<Hold> holds)
        {
            SpecialLoadingNumbers.Clear();
            CargoGraphics.Clear();
            foreach (Hold hold in holds.Where(h => h.Index.HasValue))
            {
                SpecialLoadingNumbers[hold.HoldName.Value] = hold.Index.Value;
                CargoGraphics.Add(hold.HoldName.Value);
            }
        }

        public void ClearCHGraphics()
        {
            HighlightedHolds.Clear();
        }

        public void DestroyAllCargoGraphics()
        {
            CargoGraphics.Clear();
        }

        public void Refresh()
        {
            Refreshed?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>The cargo screens' forms: the screen and ship type drawn, the project's holds handed to the drawing.</summary>
        public void LoadCargoTankModel(Csrs.Common.CommonEntities.Enumeration.ShipType shipType)
        {
            IsViewLoaded = shipType;
            DrawLoadType("CargoTankView");
        }

        public void UpdateEyeshotGraphicsConstant(Csrs.Common.CommonEntities.Enumeration.ShipType shipType)
        {
            IsViewLoaded = shipType;
            Refresh();
        }

        public void SetShipType(Root model)
        {
            IsViewLoaded = model.ProjectModel.ShipType.Value ?? Csrs.Common.CommonEntities.Enumeration.ShipType.None;
        }

        public void AttachContext(Root model)
        {
            if (model.CargoTankModel != null)
                DrawLoadType("CargoHoldView");
        }
    }

    /// <summary>The editor of the loads drawing: the screen it edits for and what is selected in it.</summary>
    public class LoadsModelEditor
    {
        public string CurrentViewName { get; set; }

        public object SelectedObject { get; private set; }

        public void SelectionChanged(object selected)
        {
            SelectedObject = selected;
        }
    }

    /// <summary>The views the graphics can step back to and forward to again.</summary>
    public static class GraphicsGlobals
    {
        private static readonly List<object> s_undoViews = new List<object>();
        private static readonly List<object> s_redoViews = new List<object>();

        public static List<object> getUndoViewsList()
        {
            return s_undoViews;
        }

        public static List<object> getRedoViewsList()
        {
            return s_redoViews;
        }
    }
}
