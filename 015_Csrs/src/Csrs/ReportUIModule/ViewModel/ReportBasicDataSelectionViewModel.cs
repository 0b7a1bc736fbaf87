using System.Linq;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    ///Class: ReportBasicDataSelectionViewModel
    /// </summary>
    public class ReportBasicDataSelectionViewModel  : ReportBaseViewModel
    {
        /// <summary>
        /// Container object
        /// </summary>
        private IUnityContainer m_Container=null;
        /// <summary>
        /// This is the "Basic Data" child node of the first navigation model, found once in the
        /// constructor.
        /// </summary>
        private ReportTaskNodeModel m_BasicDataNodeModel;

        /// <summary>
        /// Initializes a new instance of the ReportBasicDataSelectionViewModel class.
        /// </summary>
        /// <param name="regionManager">The region manager.</param>
        /// <param name="eventAggregator">The event aggregator.</param>
        /// <param name="unityContainer">The unity container.</param>
        public ReportBasicDataSelectionViewModel(IRegionManager regionManager
            , IEventAggregator eventAggregator
            , IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            // The UI string entry is created before anything else runs, so the "Basic Data" text
            // can be looked up during construction.
            LocalizationHelper.CreateUiStringEntry(CsrsFrameworkService.InformationErrorMessages.UI00157, "Basic Data");
            // The container must be stored before GetBasicDataNodeModel, which returns null when
            // m_Container is null.
            m_Container = unityContainer;
            m_BasicDataNodeModel = GetBasicDataNodeModel();
            m_root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            InitializeToCurrentModel();

        }

        /// <summary>
        /// Initializes the properties to current model.
        /// </summary>
        protected override void InitializeToCurrentModel()
        {
            InitializeReportOptions();
            
         
        }

        /// <summary>
        /// On Navigated to.
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            InitializeToCurrentModel();
            base.OnNavigatedTo(navigationContext);
        }

        #region Methods

        /// <summary>
        /// Get the currently selected basic data model.
        /// </summary>
        /// <returns></returns>
        private ReportTaskNodeModel GetBasicDataNodeModel()
        {
            ReportTaskNodeModel selectedBasicNode = null;
            if (m_Container != null)
            {
                var model = m_Container.Resolve<ReportTaskViewModel>("ReportUIModuleTaskNavigation");
                if (model != null && model.GetNavigationModels() != null)
                {
                    // First() and the index [0] throw if there are no navigation models or no
                    // child node named "Basic Data"; GetNavigationModels is called twice.
                    selectedBasicNode = model.GetNavigationModels().ToList()[0].ReportNodeModel.Where(x => x.DisplayText == "Basic Data").First();
                }

            }
            return selectedBasicNode;
        }

        #endregion

        #region Properties

        /// <summary>
        /// BasicNode Model.
        /// </summary>
        public ReportTaskNodeModel BasicNodeModel
        {
            get { return m_BasicDataNodeModel; }
          
        }

        /// <summary>
        /// Basic data report model.
        /// </summary>
        protected ReportBaseModel Model
        {
            get
            {
                // This is read from ReportOptionsModel on each access, so it follows the options
                // that InitializeReportOptions last loaded.
                return (m_ReportOptionsModel.BasicDataOptions);
            }
        }

        #endregion
    }
}
