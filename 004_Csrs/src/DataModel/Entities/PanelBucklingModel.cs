using System;
using System.Linq;

using Csrs.Common.Base;
using Csrs.Interfaces;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;

using Csrs.Common.CommonEntities.Enumeration;
using Newtonsoft.Json;
using System.Xml.Serialization;

using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration.ColumnBuckling;
using System.Windows;
using Csrs.Common;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Model holding the panel buckling data items and the item currently active.
    /// </summary>
    public class PanelBucklingModel : BaseItem
    {
        private DateTime m_lastUpdateTS;
        private PanelBucklingDataItem m_ActivePanelBucklingItem;
        public PanelBucklingModel()
        { }

        private ObservableCollectionExtention<PanelBucklingDataItem> m_PanelBucklingDataRepo = new ObservableCollectionExtention<PanelBucklingDataItem>();
        public ObservableCollectionExtention<PanelBucklingDataItem> PanelBucklingDataRepo
        {
            get { return m_PanelBucklingDataRepo; }
            // Replacing the whole collection raises a property change. Changes to the contents are
            // not raised from here.
            set
            {
                m_PanelBucklingDataRepo = value;
                base.NotifyPropertyChanged("PanelBucklingDataRepo");
            }
        }
        /// <summary>
        /// Returns the instance resolved from the container rather than this object, so a detached
        /// copy gets the registered model.
        /// </summary>
        public override BaseItem GetDependentModel()
        {
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return root.PanelBucklingModel;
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
                // Outside data loading, a timestamp earlier than now is replaced with the current
                // time. During loading, stored timestamps are kept as read.
                if ((DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0) && !CsrsFrameworkHelper.DisableTSDateCheck())
                {
                    //If the value is older than the current time and no GUI or File operation
                    //Assign it with the current time.
                    m_lastUpdateTS = DateTime.Now;
                }
            }
        }
        /// <summary>
        /// Records a change of the panel buckling data: its time stamp moves on, so the project
        /// saves it.
        /// </summary>
        public void SerializePanelBucklingData()
        {
            LastUpdateTS = DateTime.Now;
        }

        public PanelBucklingDataItem ActivePanelBucklingItem
        {
            get
            {
                return m_ActivePanelBucklingItem;
            }
            set
            {
                m_ActivePanelBucklingItem = value;
            }
        }
        public override bool IsValid()
        {
            return ValidateData();
        }
        public override bool HasModelError()
        {
            // Reports an error only for the root's panel buckling model when the error list holds
            // a data error for this type. In every other case it returns false.
            Root root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            if (this == root.PanelBucklingModel && ValidationManager.ErrorList.Any(S => S.Model == root.PanelBucklingModel.GetType().Name && S.ErrorCategory == EnumErrorCategory.DataError))
            {
                return true;
            }
            return false;
        }
    }
}
