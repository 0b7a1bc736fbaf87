/*
 * Represents one load case that can be switched on or off, holding its plotted series, its load
 * curve components, a load pattern id and an EDW string. Settable properties raise change
 * notification through BaseItem. Several JsonIgnore aliases map other names onto ID, Selected and
 * SeriesData, so serialization writes each value only once. Targets and MaximumDifferences are
 * created once per instance, cannot be replaced, and are not serialized.
 */
namespace Csrs.DataModel.Entities
{
    using Csrs.Common;
    using Csrs.Common.Base;
    using System.Collections.ObjectModel;
    using Newtonsoft.Json;

    public class SelectableLoadCase : BaseItem
    {
        private bool m_Selected;

        public bool Selected
        {
            get { return m_Selected; }
            set
            {
                m_Selected = value;
                OnPropertyChanged("Selected");
            }
        }
        int id;

        public int ID { get { return id; } set { id = value; OnPropertyChanged("ID"); } }

        /// <summary>
        /// Starts as an empty collection, so SeriesData and its aliases return null only if a
        /// caller assigns null.
        /// </summary>
        private ObservableCollection<DataPoint> seriesData = new ObservableCollection<DataPoint>();

        public ObservableCollection<DataPoint> SeriesData
        {
        get { return seriesData; }
        set { seriesData = value; OnPropertyChanged("SeriesData"); }
    }

        private ObservableCollection<LoadCurveComponent> m_LoadComponents = new ObservableCollection<LoadCurveComponent>();

        public ObservableCollection<LoadCurveComponent> LoadComponents
        {
            get { return m_LoadComponents; }
            set { m_LoadComponents = value; OnPropertyChanged("LoadComponents"); }
        }

        private string m_loadPatternID;

        public string LoadPatternID
        {
            get { return m_loadPatternID; }
            set { m_loadPatternID = value; OnPropertyChanged("LoadPatternID"); }
        }

        private string m_EDW;

        public string EDW
        {
            get { return m_EDW; }
            set { m_EDW = value; OnPropertyChanged("EDW"); }
        }

        public SelectableLoadCase()
        {

        }

        public SelectableLoadCase(int Id)
        {
            ID = Id;
        }

        /// <summary>
        /// Assigns through the properties, so each value raises its change notification during
        /// construction.
        /// </summary>
        public SelectableLoadCase(int Id, bool isSelected, string patternID, string strEDW)
        {
            ID = Id;
            Selected = isSelected;
            LoadPatternID = patternID;
            EDW = strEDW;
        }
    
        // The forms the hull girder loads screen writes (written from its calls).
        [Newtonsoft.Json.JsonIgnore]
        public int LoadCaseId { get => ID; set => ID = value; }
        /// <summary>
        /// LoadCaseId, LoadCaseNumber and LoadCaseIdentifier all read ID; only LoadCaseId can set
        /// it, and that set raises the notification for ID, not for the alias name.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public int LoadCaseNumber => ID;
        [Newtonsoft.Json.JsonIgnore]
        public bool IsSelected { get => Selected; set => Selected = value; }
        [Newtonsoft.Json.JsonIgnore]
        public int LoadCaseIdentifier => ID;
        /// <summary>The case is on in the load case list (the plots draw it).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsLoadActive { get => Selected; set => Selected = value; }
        /// <summary>
        /// Name, Description, FileName and IHCode have no JsonIgnore and raise no notification of
        /// their own, so they are serialized but their setters do not announce changes.
        /// </summary>
        public string Name { get; set; }
        public string Description { get; set; }
        public string FileName { get; set; }
        public string IHCode { get; set; }
        /// <summary>
        /// The setter goes through SeriesData, so replacing the list here raises the SeriesData
        /// notification; Datapoints is a read-only alias of the same collection.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<DataPoint> DataPoints { get => SeriesData; set => SeriesData = value; }
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<DataPoint> Datapoints => SeriesData;
        /// <summary>The balancing targets of the case, and the largest differences balancing left.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<DataPoint> Targets { get; } = new ObservableCollection<DataPoint>();
        /// <summary>
        /// Getter-only, so callers fill and clear the list in place.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public System.Collections.Generic.List<double> MaximumDifferences { get; } = new System.Collections.Generic.List<double>();
}

  
}
