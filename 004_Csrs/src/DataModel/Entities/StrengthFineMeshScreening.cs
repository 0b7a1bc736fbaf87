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

        /// <summary>The name of the screening set (the FE model it screens).</summary>
        public string Name { get; set; }

        /// <summary>The indices of the opening definitions the set's structures may take.</summary>
        public ObservableCollection<int?> AllowedOpenings { get; } = new ObservableCollection<int?>();

        /// <summary>Cleared by the fine-mesh screening while it removes a structure from the set, set again after.</summary>
        public bool SuppressExclusionRuleValidator { get; set; }

        /// <summary>The structures under the names the strength fine-mesh screening reads them by.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<StrengthFMSubStructure> StrengthFMSubStructures
        {
            get { return this.StrengthFMStructures; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<StrengthFMSubStructure> StrFMScreeningStructures
        {
            get { return this.StrengthFMStructures; }
        }
    }
}
