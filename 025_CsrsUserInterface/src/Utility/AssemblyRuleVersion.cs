/*
 * Assembly-level attribute that carries a rule version string. The constructor fills RuleVersion
 * once from GetRuleVersion, which returns a fixed literal, so every instance holds the same text.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using Csrs.DataLayer.Model;
using Csrs.DataModel.Entities;

namespace Csrs.UserInterface.Utility
{
    using System;
    using System.Reflection;

    /// <summary>
    /// AllowMultiple = false allows one instance per assembly, so reading this attribute by type
    /// yields at most one RuleVersion.
    /// </summary>
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
    public sealed class AssemblyRuleVersion : Attribute
    {
        #region Members
        protected ObservableCollection<RuleInfo> m_ruleInfoList = new ObservableCollection<RuleInfo>();
        private ObservableCollection<RuleInfo> m_lstRule = new ObservableCollection<RuleInfo>();
        #endregion

        #region Properties
        /// <summary>
        /// Gets RuleVersion.
        /// </summary>
        public string RuleVersion
        {
            get;
            // Only the constructor assigns this, so the value stays fixed once the attribute is
            // built.
            private set;
        }
        private ProjectModel ProjectModel { get; set; }
        #endregion
        #region Constructor
        public AssemblyRuleVersion()
        {
            // Runs on each construction, including each time reflection creates the attribute from
            // assembly metadata.
            this.RuleVersion = this.GetRuleVersion();
        }
        #endregion

        #region Private Methods
        /// <summary>
        /// Loads the Rule version.
        /// </summary>
        /// <returns>Rule version.</returns>
        private string GetRuleVersion()
        {
            string strInstructionVersion = string.Empty;
            strInstructionVersion = "CSR January 2015";
            return strInstructionVersion;
        }
        #endregion
    }
}
