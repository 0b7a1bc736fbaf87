/*
 * Collects the report options of each model in one observable list that exists, empty, from
 * construction.
 */
using Csrs.Common.Base;
using System;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportOptionsGlobal : BaseItem
    {
        #region Fields
        private ObservableCollection<ReportOptionsModel> m_options = new ObservableCollection<ReportOptionsModel>();
        #endregion Fields

        #region Constructor
        public ReportOptionsGlobal()
        {

        }
        #endregion

        #region Public methods

        public void AddOptionsForGivenModel(ReportOptionsModel options)
        {
            // Appends without looking at ModelID, so adding options for the same model twice
            // leaves two entries.
            m_options.Add(options);
        }
        #endregion

        public ObservableCollection<ReportOptionsModel> ReportOptions
        {
            get { return m_options; }
            // Replacing the list raises no change notification, and a null value makes later calls
            // to AddOptionsForGivenModel throw.
            set { m_options = value; }
        }
    }
}
