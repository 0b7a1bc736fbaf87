/*
 * Holds a collection of StrengthFineMeshScreening items on a BaseItem model, together with a
 * last-update timestamp that is moved forward to the current time outside maintenance mode. The
 * constructor assigns an empty collection through the property, so the model-changed notification
 * already fires during construction. Every later replacement of the whole collection fires it
 * again, passing the new collection as the argument.
 */
using System;
using System.Collections.ObjectModel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;


namespace Csrs.DataModel.Entities
{
    public partial class FineMeshScreeningModel : BaseItem
    {
        private DateTime m_lastUpdateTS;        
        private ObservableCollection<StrengthFineMeshScreening> m_StrFMScreening;

        public FineMeshScreeningModel()
        {
            StrFMScreening = new ObservableCollection<StrengthFineMeshScreening>();
        }

        public override DateTime LastUpdateTS
        {
            get
            {
                return m_lastUpdateTS;
            }
            set
            {
                m_lastUpdateTS = value;
                // Setting yesterday's time stores DateTime.Now instead, while a future time is
                // kept; in maintenance mode any value, past ones included, is stored unchanged.
                if (DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0 && !CsrsFrameworkHelper.IsInMaintenanceMode())
                {
                    m_lastUpdateTS = DateTime.Now;
                }
            }
        }

        public ObservableCollection<StrengthFineMeshScreening> StrFMScreening
        {
            get
            {
                return m_StrFMScreening;
            }
            set
            {
                m_StrFMScreening = value;
                FireModelChanged(this, value);
            }
        }

        protected override void AddDependentValidations()
        {

        }
        public override bool IsValid()
        {
            return base.IsValid();
        }
    }
}
