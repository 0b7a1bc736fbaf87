using System.Linq;
using Csrs.BasicDataModule.ViewModels;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.BasicDataModule
{
    /// <summary>
    /// What the basic data screens read of the application's state: the screen shown before the
    /// current one (its place in the basic data order) and whether the project's data is loaded.
    /// </summary>
    public class ApplicationContext
    {
        public static ApplicationContext Instance { get; } = new ApplicationContext();

        public static bool IsLoadCountFinish { get; set; }

        public static bool IsCommonDataLoad { get; set; }

        public NavigationInfo NavigationInfo { get; } = new NavigationInfo();

        /// <summary>The project's data the basic data screens start from.</summary>
        public static ProjectDataContext IDataContext { get; } = new ProjectDataContext();
    }

    /// <summary>
    /// The project's data as the compartment information screen starts from it: the holds it lists (a new list),
    /// the compartments, the bulkhead frame table, the compartments' volumes and the ship.
    /// </summary>
    public class ProjectDataContext
    {
        private static Root Root => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

        public ObservableCollectionExtention<Cargos> CargoCollection => new ObservableCollectionExtention<Cargos>();

        public CompartmentInformationModel ModelingResultCollection => Root?.CompartmentInformationModel;

        public BulkheadFrameTableModel BulkHeadFrameTableCollection => Root?.BulkheadFrameTableModel;

        public CalculatedVolumes CompartmentGrid_CalculatedVolumes => new CalculatedVolumes(ModelingResultCollection);

        public ShipParticulars ShipParticulars => new ShipParticulars(Root?.PrincipleParticularsModel);
    }

    /// <summary>The total of the compartments' volumes (m3).</summary>
    public class CalculatedVolumes
    {
        public CalculatedVolumes(CompartmentInformationModel compartments = null)
        {
            TotalVolume = compartments?.CompInfoColl?.Sum(c => c.Volume.Value) ?? 0;
        }

        public double TotalVolume { get; }
    }

    /// <summary>The ship as the compartment information screen reads it: its type, and its lightweight (steel and equipment).</summary>
    public class ShipParticulars
    {
        public ShipParticulars(PrincipleParticularsModel model)
        {
            Model = model;
        }

        public PrincipleParticularsModel Model { get; }

        public ShipType ShipType => Model?.VesselTypeEnum ?? ShipType.None;

        /// <summary>The lightweight (t): the displacement less the deadweight; the screen asking names itself.</summary>
        public double WeightOfSteelAndEquipment(string screen) => Model == null ? 0 : Model.CargoDisplacement.Value - Model.DeadWeight.Value;
    }

    /// <summary>The navigation context of the screen shown now.</summary>
    public static class NavigationMediatorContexts
    {
        extension(INavigationMediator mediator)
        {
            public CsrsNavigationContext CurrentContext => mediator.Context;
        }
    }

    /// <summary>
    /// The place of the screen navigated from.
    /// </summary>
    public class NavigationInfo
    {
        public int PrevNavigationToView { get; set; }
    }

    /// <summary>
    /// The shear force view's name of the place of the screen navigated from.
    /// </summary>
    public static class CurrentMachineEnvironment
    {
        public static int CurrentRoundLevel => ApplicationContext.Instance.NavigationInfo.PrevNavigationToView;
    }

    /// <summary>
    /// The views shown in the shell's regions, by the region's name.
    /// </summary>
    public static class ViewMapper
    {
        /// <summary>
        /// The view active in the named region, or null while none is.
        /// </summary>
        public static object GetObject(string regionName)
        {
            IRegionManager regionManager = Global.Container.Resolve<IRegionManager>();
            return regionManager.Regions.ContainsRegionWithName(regionName) ? regionManager.Regions[regionName].ActiveViews.FirstOrDefault() : null;
        }
    }
}
