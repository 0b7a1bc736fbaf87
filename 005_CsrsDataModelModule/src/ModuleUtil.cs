/*
 * Keeps one static rule list that is filled from an embedded XML resource and handed out directly.
 * GetRuleListFromFile rebuilds the list, so it must run before GetRuleList returns anything. The
 * status loaders then overwrite the Applied or Implemented text on every entry, and every caller
 * sees those changes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataLayer.Model;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using Resources = Csrs.DataModelModule.Properties.Resources;

namespace Csrs.DataModelModule
{
    public class ModuleUtil
    {
        #region Constructor

        public ModuleUtil()
        {
        }

        #endregion

        #region Property

        private static ObservableCollection<RuleInfo> m_lstRule = new ObservableCollection<RuleInfo>();
        #endregion


        #region RuleInfo

        private static void LoadAppliedStatus(IList<RuleInfo> ruleInfoCollection)
        { 
            ProjectModel projectModel = ModelManager.GetProjectModel();

            for (int i = 0; i < ruleInfoCollection.Count; i++)
            {
                // Each entry gets Yes, regardless of its own data.
                ruleInfoCollection[i].Applied = "Yes";
            }
        }

        private static void LoadImplementedStatus(IList<RuleInfo> ruleInfoCollection)
        {
            DateTime dtm = DateTime.Now;

            ruleInfoCollection.IsSorted(p => p.SubmitDt, null);
            // This reads the first entry, so an empty list fails here with an out-of-range index.
            DateTime maxDate = ruleInfoCollection[0].SubmitDt;


            for (int i = 0; i < ruleInfoCollection.Count; i++)
            {
                ruleInfoCollection[i].Implemented = "Yes";
            }
        }

        public static IList<RuleInfo> GetRuleList()
        {
            // Marks the rule list as applied and returns it. That list is empty until
            // GetRuleListFromFile has run.
            LoadAppliedStatus(m_lstRule);
            // Returns the shared instance itself, not a copy.
            return m_lstRule;
        }

        public static IList<RuleInfo> GetRuleListFromFile()
        {
            var xdoc = XDocument.Parse(Properties.Resources.RuleInfo);
            // Descendants finds Rule elements at any depth, and each one becomes one record.
            var query = xdoc.Descendants("Rule");

            // Clearing first keeps repeated loads from duplicating entries. Callers already
            // holding the list see it emptied and refilled.
            m_lstRule.Clear();
            foreach (var q in query)
            {
                RuleInfo ruleInfo = new RuleInfo();
                // If a child element is missing, Element returns null and .Value throws.
                ruleInfo.RuleID = q.Element(EnumRuleApply.ruleID.ToString()).Value;
                // Convert.ToDateTime parses with the current culture, so the date text must match
                // it.
                ruleInfo.SubmitDt = Convert.ToDateTime(q.Element(EnumRuleApply.SubmitDt.ToString()).Value);
                // Implemented is filled from the Category element's text.
                ruleInfo.Implemented = q.Element(EnumRuleApply.Category.ToString()).Value;
                m_lstRule.Add(ruleInfo);
            }

            return m_lstRule;
        }

        #endregion
    }
}
