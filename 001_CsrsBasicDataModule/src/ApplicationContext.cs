using System.Linq;
using Csrs.Common;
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
