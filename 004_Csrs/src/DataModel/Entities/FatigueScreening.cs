/*
 * Groups the fatigue sub-structures of one model: an id attribute registered as ModelId and an
 * observable collection of FatigueFMSubStructure items that the constructor creates empty.
 */
namespace Csrs.DataModel.Entities {
    public class FatigueScreening : Csrs.Common.Base.BaseItem {
        private Csrs.Common.Base.DataAttribute<int> m_ModelId;
        private Csrs.Common.StructuralObjects.ObservableCollectionExtention<FatigueFMSubStructure> m_fatFMStruc;

        public FatigueScreening() {
            m_ModelId = 
                RegisterNewProperty<int>("ModelId", ValidateData, "Model Id");
            m_fatFMStruc = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<FatigueFMSubStructure>();
        }

        public Csrs.Common.Base.DataAttribute<int> ModelId {
            get {
                return m_ModelId;
            }
            // Unlike FatigueResultSummary, neither setter here raises OnPropertyChanged, so
            // bindings are not told when the attribute or the collection is swapped.
            set {
                m_ModelId = value;
            }
        }

        public Csrs.Common.StructuralObjects.ObservableCollectionExtention<FatigueFMSubStructure> FatFMStructure {
            get {
                return m_fatFMStruc;
            }
            set {
                // Listeners attached to the old collection keep watching it after a swap.
                m_fatFMStruc = value;
            }
        }
    }
}
