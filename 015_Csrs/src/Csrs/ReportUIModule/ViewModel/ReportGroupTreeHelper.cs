using System.Collections.Generic;
using System.Linq;

using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.ReportUIModule.ViewModel
{
    /// <summary>
    /// Builds a separate copy of the main structure's group tree for reports to work on.
    /// </summary>
    public class ReportGroupTreeHelper
    {
        #region constructors
        public ReportGroupTreeHelper(IRegionManager regionManager, IEventAggregator eventAggregator, IUnityContainer unityContainer)
        {
            m_EventAggregator = eventAggregator;
        } 
        #endregion

        #region properties
        public IEnumerable<GroupNodeModel> ClonedGroupTreeItems
        {
            get { return m_ClonedGroupTreeItems; }
        }
        #endregion

        #region methods
        /// <summary>
        /// Clears and refills the same list instance, so callers that keep ClonedGroupTreeItems see
        /// the new clones. The activated model is looked up again on every call.
        /// </summary>
        public IEnumerable<GroupNodeModel> RefreshGroupTreeItems()
        {
            m_ClonedGroupTreeItems.Clear();
            m_ClonedGroupTreeItems.AddRange(FEDataModel.Instance.GroupDataInfo.GroupTreeItems.ToList().Select(n => n.Clone()));

            return m_ClonedGroupTreeItems;
        } 
        #endregion
        private readonly List<GroupNodeModel> m_ClonedGroupTreeItems = new List<GroupNodeModel>();
        private IEventAggregator m_EventAggregator;
    }
}
