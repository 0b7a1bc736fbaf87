/*
 * Hands out one cached view model per kind for the loads module. On first use each getter resolves
 * its view model from the shared Unity container by registration name, stores it in a static
 * field, and returns that same object on later calls. GetLoadsViewModel chooses the field by a
 * string key equal to the registration name. The class also holds region and tab name strings.
 */
namespace Csrs.LoadsModule
{
    using Csrs.Common;
    using Csrs.Common.Interfaces;
    using Csrs.LoadsModule.ViewModels;
    using Microsoft.Practices.Prism;
    using Microsoft.Practices.Unity;

    internal class LoadsConstants
    {
        #region Fields
        private static volatile LoadsEyeshotViewModel _iViewmodel;
        private static volatile DraughtViewModel m_idraughtViewmodel;
        private static volatile BendingMomentViewModel m_ibendingMomentViewModel;
        private static volatile ShearForceViewModel m_ishearForceViewModel;
        #endregion

        #region Pulic Methods

        /// <summary>
        /// If the container's object is not a LoadsEyeshotViewModel, the "as" cast yields null, so
        /// nothing is cached and the next call resolves again.
        /// </summary>
        public static LoadsEyeshotViewModel GetLoadsEyeshotViewModel()
        {
            if (_iViewmodel == null)
            {
                _iViewmodel = ContainerBootstrapper.Container.Resolve<IViewModel>("LoadsEyeshotViewModel") as LoadsEyeshotViewModel;
            }
            return _iViewmodel;
        }

        /// <summary>
        /// Returns object, so callers must cast the result; any key other than the three below
        /// returns null.
        /// </summary>
        public static object GetLoadsViewModel(string viewModel)
        {
            // Keys must match the registration names exactly, since string switch cases compare
            // case-sensitively.
            switch (viewModel)
            {
                case "DraughtViewModel":
                    if (m_idraughtViewmodel == null)
                    {
                        m_idraughtViewmodel = ContainerBootstrapper.Container.Resolve<IViewModel>("DraughtViewModel") as DraughtViewModel;
                    }
                    return m_idraughtViewmodel;
                case "BendingMomentViewModel":
                    if (m_ibendingMomentViewModel == null)
                    {
                        m_ibendingMomentViewModel = ContainerBootstrapper.Container.Resolve<IViewModel>("BendingMomentViewModel") as BendingMomentViewModel;
                    }
                    return m_ibendingMomentViewModel;
                case "ShearForceViewModel":
                    if (m_ishearForceViewModel == null)
                    {
                        m_ishearForceViewModel = ContainerBootstrapper.Container.Resolve<IViewModel>("ShearForceViewModel") as ShearForceViewModel;
                    }
                    return m_ishearForceViewModel;
            }
            return null;
        }

        public static object GetLoadsView(string viewName)
        {
            return null;
        }
        #endregion

        #region Constants
        /// <summary>
        /// Names of the grid and graphics regions, and of the two cargo hold tabs.
        /// </summary>
        public const string GridRegion = "LoadsGridRegion";
        public const string GraphicsRegion = "LoadsGraphicsRegion";
        public const string CargoHoldRuleDefineTab = "RuleDefined";
        public const string CargoHoldAdditionalTab = "Additional";
        #endregion
    }
}
