using System.Linq;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;

using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using Csrs.DataModelEntities.Model;
using Csrs.Interfaces;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// This is the ViewModel class for ReportLoadsOptionsView
    /// It is derived from ReportBaseViewModel which is used to identify all Reports configuration view models.
    /// </summary>
    public class ReportLoadsOptionsViewModel : ReportBaseViewModel
    {
        #region Public Constructors

        /// <summary>
        /// Creates an instance of ReportLoadsOptionsViewModel class
        /// </summary>
        public ReportLoadsOptionsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator,
            IUnityContainer unityContainer)
            : base(regionManager, eventAggregator, unityContainer)
        {
            // Unlike the load-case options, this view model keeps no typed model field and defines
            // no commands or validation of its own.
            this.SetSelections();
        }

        #endregion

        #region Protected Properties

        /// <summary>
        /// property for the Loads Report Model in this vew model.
        /// </summary>
        protected override Csrs.DataModel.Entities.ReportBaseModel ReportModel
        {
            // The loads options held inside the options model, not the model itself.
            get { return m_ReportOptionsModel.LoadsModel; }
        } // End of property ReportModel

        #endregion
    }
}
