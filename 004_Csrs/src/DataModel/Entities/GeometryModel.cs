/*
 * Holds one geometry of a section: registered data attributes for its id, name, direction, width
 * and owning section id, plus lists of node ids and edge ids and a collection of node display
 * rows. GeometryId, Name and NodesDisplay hand out the same objects under other names. Nodes turns
 * the node ids into Node objects by looking up the section named by SectionID in the open
 * project's LongModelinglModel, and ZMax and ZMin take the height range from that result. Nodes is
 * rebuilt on every read, so it follows later changes to the id list or the section.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    public class GeometryModel : BaseItem
    {
        /// <summary>
        /// Registers the five data attributes with ValidateData as their validator and starts with
        /// empty node id, edge id and display lists. GeometryDisplayList is assigned through its
        /// property, so its setter runs here too and the new collection gets this geometry as its
        /// parent.
        /// </summary>
        public GeometryModel()
        {
            m_GeomName = RegisterNewProperty<string>("GeometryName", ValidateData, "", false);
            m_geomId = RegisterNewProperty<int>("GeometryID", ValidateData, "", false);
            m_geomDir = RegisterNewProperty<DirectionType>("GeomDir", ValidateData, "", false);
            m_geometryWidth = RegisterNewProperty<double>("GeometryWidth", ValidateData, "", false);
            m_secId = RegisterNewProperty<int>("SectionID", ValidateData, "", false);
            GeomNodeList = new List<int>();
            EdgeList = new List<int>();
            GeometryDisplayList = new ObservableCollectionExtention<NodeDisplay>();            
        }

        #region Private Variables
        private DataAttribute<int> m_geomId = null;
        private DataAttribute<int> m_secId = null;
        private DataAttribute<string> m_GeomName = null;
        private DataAttribute<DirectionType> m_geomDir = null;
        private List<int> m_nodeList = null;
        private List<int> m_edgeList = null;
        ObservableCollectionExtention<NodeDisplay> m_geometryDisplayList = null;
        private DataAttribute<double> m_geometryWidth = null;
        private bool m_bIsSpaceBoundary = false;
        /// <summary>
        /// int.MinValue stands for an order that has not been set; GeometryOrder raises a change
        /// notice each time it is set.
        /// </summary>
        private int m_iOrder = int.MinValue;
        #endregion

        #region public Attributes

        public bool bIsSpaceBoundary
        {
            get { return this.m_bIsSpaceBoundary; }
            set { this.m_bIsSpaceBoundary = value; }
        }

        /// <summary>
        /// GeometryId and GeoId read through this property on every access, so they follow a
        /// replaced attribute object.
        /// </summary>
        public DataAttribute<int> GeometryID
        {
            get { return m_geomId; }
            set { m_geomId = value; }
        }

        /// <summary>
        /// Other names of the geometry's ID, name and node rows, as the node checks read them.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<int> GeometryId
        {
            get { return GeometryID; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public DataAttribute<string> Name
        {
            get { return GeometryName; }
        }

        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<NodeDisplay> NodesDisplay
        {
            get { return GeometryDisplayList; }
        }

        public DataAttribute<int> SectionID
        {
            get { return m_secId; }
            set { m_secId = value; }
        }

        public DataAttribute<string> GeometryName
        {
            get { return m_GeomName; }
            set { m_GeomName = value; }
        }

        public DataAttribute<DirectionType> GeomDir
        {
            get { return m_geomDir; }
            set { m_geomDir = value; }
        }

        public List<int> GeomNodeList
        {
            get { return m_nodeList; }
            set { m_nodeList = value; }
        }

        public ObservableCollectionExtention<NodeDisplay> GeometryDisplayList
        {
            get { return m_geometryDisplayList; }
            set
            {
                m_geometryDisplayList = value;
                // The node rows find their geometry (and their checks it) through their parent.
                SetParent(value);
                base.NotifyPropertyChanged("GeometryDisplayList");
            }

        }

        public List<int> EdgeList
        {
            get { return m_edgeList; }
            set { m_edgeList = value; }
        }


        public DataAttribute<double> GeometryWidth
        {
            get { return m_geometryWidth; }
            set
            {
                m_geometryWidth = value;
            }
        }

        public int GeometryOrder
        {
            get { return m_iOrder; }
            set
            {
                m_iOrder = value;
                base.NotifyPropertyChanged("GeometryOrder");
            }
        }

        #endregion

        private enum PropNameEnum
        {
            GeometryName,
            GeometryID
        }

        /// <summary>Kind of structure the geometry models (Others are not listed in the navigation tree).</summary>
        public EnumStructureType StructureType { get; set; }

        /// <summary>The stiffeners on the geometry's nodes, each once.</summary>
        public List<int> UniqueStiffeners { get; set; } = new List<int>();

        /// <summary>Mesh size of the geometry (taken from its section).</summary>
        public int MeshSize { get; set; }

        /// <summary>True for a geometry copied from another section.</summary>
        public bool IsCloned { get; set; }
        // Members the modeler reads.
        public bool IsTransverseBhdFlag { get; set; }

        // The geometry's id and nodes (with their height) as the dry bulk cargo rules (017 InternalPressure.HatchwayArea) read them.
        [Newtonsoft.Json.JsonIgnore] public int GeoId => GeometryID.Value;
        /// <summary>
        /// The section is looked up again for every node id. Ids whose section or node cannot be
        /// found are dropped, and a null GeomNodeList gives an empty list. A new list is built on
        /// each read.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public List<Node> Nodes => (GeomNodeList ?? new List<int>()).Select(id => LongModelinglModel.Instance.GetSection(SectionID.Value)?.GetNode(id)).Where(n => n != null).ToList();
        /// <summary>
        /// Each read rebuilds Nodes twice, once for Count and once for Max or Min, and gives 0 when
        /// no node resolves. Nodes at Z 1.5 and 12.0 give a ZMax of 12.0 and a ZMin of 1.5.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public double ZMax => Nodes.Count == 0 ? 0 : Nodes.Max(n => n.Z.Value);
        [Newtonsoft.Json.JsonIgnore] public double ZMin => Nodes.Count == 0 ? 0 : Nodes.Min(n => n.Z.Value);
    }
}
