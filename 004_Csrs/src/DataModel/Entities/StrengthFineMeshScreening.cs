namespace Csrs.DataModel.Entities
{
    using Csrs.Common.Base;

    using Microsoft.Practices.Unity;

    using Newtonsoft.Json;

    using System.Collections.ObjectModel;
    using System.Linq.Expressions;

    public class StrengthFineMeshScreening : BaseItem
    {
        private ObservableCollection<StrengthFMSubStructure> m_StrengthFMStructures;
        public StrengthFineMeshScreening()
        {
            // Assigned through the property rather than the field, so a new screening always
            // starts with an empty list instead of null and raises the change notification once.
            this.StrengthFMStructures = new ObservableCollection<StrengthFMSubStructure>();
        }

        public int ModelId
        {
            get;
            set;
        }

        public ObservableCollection<StrengthFMSubStructure> StrengthFMStructures
        {
            get
            {
                return this.m_StrengthFMStructures;
            }
            set
            {
                // Replacing the whole list notifies listeners; adding or removing items only
                // raises the collection's own events.
                this.m_StrengthFMStructures = value;
                this.OnPropertyChanged("StrengthFMStructures");
            }
        }
    }
}
