using System;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's panel buckling model: the panel buckling data items and the one being edited.
    /// (PanelBucklingModel.cs belongs to another version: it rests on GlobalSettings and
    /// ParentContainer, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class PanelBucklingModel : BaseItem
    {
        private ObservableCollectionExtention<PanelBucklingDataItem> m_PanelBucklingData = new ObservableCollectionExtention<PanelBucklingDataItem>();

        public ObservableCollectionExtention<PanelBucklingDataItem> PanelBucklingData
        {
            get { return m_PanelBucklingData; }
            set
            {
                m_PanelBucklingData = value;
                NotifyPropertyChanged("PanelBucklingData");
            }
        }

        public PanelBucklingDataItem ActivePanelBucklingItem { get; set; }
    }
}
