using System;
using System.Collections.ObjectModel;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's fine-mesh screening model: the screening entries of the strength assessment.
    /// (FineMeshScreeningModel.cs itself rests on obfuscated holders and is not built.)
    /// </summary>
    [Serializable]
    public class FineMeshScreeningModel : BaseItem
    {
        private ObservableCollection<StrengthFineMeshScreening> m_StrFMScreening = new ObservableCollection<StrengthFineMeshScreening>();

        public ObservableCollection<StrengthFineMeshScreening> StrFMScreening
        {
            get { return m_StrFMScreening; }
            set
            {
                m_StrFMScreening = value;
                FireModelChanged(this, "StrFMScreening");
            }
        }

        /// <summary>The screening entries under the name the strength fine-mesh screening reads them by.</summary>
        public ObservableCollection<StrengthFineMeshScreening> StrengthFineMeshDetails
        {
            get { return StrFMScreening; }
        }
    }
}
