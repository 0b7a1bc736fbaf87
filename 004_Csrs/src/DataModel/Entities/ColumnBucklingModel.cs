/*
 * Holds a model's column buckling data as two observable collections: per-column data and section
 * definitions. Assigning either collection through its setter makes this model the parent of the
 * new collection. GetDependentModel links the model to the strength assessment model of the
 * current Root. LastUpdateTS moves any earlier timestamp up to the present unless the date check
 * is turned off.
 */
using Csrs.Common;
using Csrs.Common.Base;
using System;
using System.Collections.ObjectModel;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ColumnBucklingModel : BaseItem
    {
        private DateTime m_lastUpdateTS;
        private ObservableCollection<ColumnBucklingData> m_ColumnBucklingData;
        private ObservableCollection<ColumnSectionDefinition> m_ColumnSections;
        /// <summary>
        /// The constructor goes through the property setters, not the fields, so both empty
        /// collections are parented by SetParent from the start.
        /// </summary>
        public ColumnBucklingModel()
        {
            ColumnBucklingData = new ObservableCollection<ColumnBucklingData>();
            ColumnSections = new ObservableCollection<ColumnSectionDefinition>();
        }

        public ObservableCollection<ColumnBucklingData> ColumnBucklingData
        {
            get { return m_ColumnBucklingData; }
            set
            {
                m_ColumnBucklingData = value;
                SetParent(value);
            }
        }

        public ObservableCollection<ColumnSectionDefinition> ColumnSections
        {
            get { return m_ColumnSections; }
            set
            {
                m_ColumnSections = value;
                SetParent(value);
            }
        }
        /// <summary>
        /// Changes to this model are tied to the root's buckling model, which is resolved from the
        /// container each time.
        /// </summary>
        /// <summary>The column data of each beam column group (ColumnBucklingData).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<ColumnBucklingData> Items => ColumnBucklingData;
        public static ColumnBucklingModel CreateNew() => new ColumnBucklingModel();

        /// <summary>
        /// Root is looked up in the container on every call, so a Root registered later is the one
        /// used.
        /// </summary>
        public override BaseItem GetDependentModel()
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return root.StrengthAssessmentModel;
        }
        /// <summary>
        /// Example: assigning a time one hour ago stores DateTime.Now instead, while a future time
        /// is kept as given; with DisableTSDateCheck returning true, every value is kept.
        /// </summary>
        public override DateTime LastUpdateTS { 
            get => m_lastUpdateTS;   
            set { 
                m_lastUpdateTS = value; 
                if (DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0 && !Csrs.Common.CsrsFrameworkHelper.DisableTSDateCheck())
                    m_lastUpdateTS = DateTime.Now; }  
        }
    }
}
