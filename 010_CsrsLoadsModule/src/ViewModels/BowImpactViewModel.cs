/*
 * Backs the bow geometry workspace by passing the region manager and event aggregator to the base
 * view model, then recording "Bow Geometry" as the current view in the shared global parameters
 * singleton. Constructing an instance is enough to make this the current view.
 */
using System.Windows;
using Csrs.UserinterfaceUtil;
using Csrs.Common.Base;
using Csrs.Common.Constants;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// View Model For Bow Geometry And Factors workspace.
    /// </summary>
    public class BowImpactViewModel : BaseViewModel
    {

        #region PRIVATE VARIABLES

        private IRuleManager m_ruleManager;
        private IUnityContainer m_unityContainer;

        #endregion

        #region Constructor

        public BowImpactViewModel(IRegionManager regionManager
            , IEventAggregator eventAggregator, IUnityContainer unityContainer
            , ILoggerFacade _logger)
            : base(regionManager, eventAggregator)
        {
            // Runs as the last step of construction, so the base view model is already set up when
            // the current view is recorded.
            Initialize();
        }

        #endregion

        /// <summary>
        /// Initialize function, Initialize bow geometry workspace.
        /// </summary>
        public void Initialize()
        {
            // CurrentView sits on a process-wide singleton, so whichever view model set it last
            // wins; calling Initialize again puts this workspace back as current.
            Csrs.Common.GlobalParameters.Instance.CurrentView = "Bow Geometry";
        }


        private void InitializeCollections()
        {
        }

        private void ClearChartValues()
        {
        }

        private void ChartSelection(int chartID)
        {
        }

        private void CalculateDefaultValues()
        {
        }

        private void PlotChart()
        {
        }

        private void InputChartMethodChanged()
        { }

        private void ReplotChartForExistingValues()
        {
        }
    }
}
