/*
 * Holds every yielding evaluation as one model entity and keeps its last-update time no earlier
 * than the moment it is set, unless that check is turned off. GetDependentModel returns the shared
 * model held in the container registered as "Root".
 */
using System;
using System.Windows;
using System.Collections.ObjectModel;
using Csrs.Common.Base;
using Csrs.Common;
using System.ComponentModel;using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    public class YieldingEvaluationModel : BaseItem
    {
        #region Constructors

        public YieldingEvaluationModel()
        {
        }

        #endregion

        #region Properties
        /// <summary>
        /// A time earlier than now is replaced with DateTime.Now unless DisableTSDateCheck is true.
        /// For example, a stored time from an hour ago becomes the current time.
        /// </summary>
        public override DateTime LastUpdateTS { get => m_lastUpdateTS; set { m_lastUpdateTS = value; if (DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0 && !CsrsFrameworkHelper.DisableTSDateCheck()) m_lastUpdateTS = DateTime.Now; } }
        public ObservableCollection<YieldingEvaluation> YieldingInputs
        {
            get { return this.m_YieldingInputs; }
            set
            {
                this.m_YieldingInputs = value;
                // Passes the new collection to SetParent with this model.
                SetParent(value);
            }
        }

        private DateTime m_lastUpdateTS;
        private ObservableCollection<YieldingEvaluation> m_YieldingInputs;
        #endregion

       
        #region BaseEntityImplementations
        /// <summary>
        /// Registers no dependent groups.
        /// </summary>
        protected override void AddDependentValidations()
        {
        }

        public override BaseItem GetDependentModel()
        {

            // Resolves "Root" on every call and returns its model, which may be a different
            // instance from this one.
            Root sharedtemporaryentitiesContainer = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

            return sharedtemporaryentitiesContainer.YieldingEvaluationModel;
        }

        public override bool IsValid()
        {
            return base.IsValid();
        }
        #endregion
    }
}
