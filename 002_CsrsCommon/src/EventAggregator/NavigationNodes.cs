using System.ComponentModel;
using Csrs.Common.StructuralObjects;

namespace Csrs.Common.EventAggregator
{
    /// <summary>
    /// A section node of the geometry navigation tree, with the structures of the section.
    /// </summary>
    public class SectionNavView : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public SectionNavView(int id, string name)
        {
            Id = id;
            Name = name;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        /// <summary>
        /// True when the section's view has changes.
        /// </summary>
        public bool IsEnable { get; set; }

        public bool IsSeaState { get; set; }

        public ObservableCollectionExtention<GeomNavView> StructureList { get; } = new ObservableCollectionExtention<GeomNavView>();
    }

    /// <summary>
    /// A structure (geometry) node under a section of the navigation tree.
    /// </summary>
    public class GeomNavView : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public GeomNavView(int id, string name, int sectionId)
        {
            Id = id;
            Name = name;
            SectionId = sectionId;
        }

        public int Id { get; set; }

        public string Name { get; set; }

        public int SectionId { get; set; }

        public Csrs.Common.CommonEntities.Enumeration.EnumStructureType StructureType { get; set; }
    }
}
