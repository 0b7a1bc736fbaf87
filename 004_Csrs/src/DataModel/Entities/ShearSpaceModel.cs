using Newtonsoft.Json;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// One enclosed space of the cross-section, listing the elements and strakes that bound it by
    /// ID.
    /// </summary>
    public class ShearSpaceModel
    {
        /// <summary>
        /// ID_strake number
        /// </summary>
        private Csrs.Common.Base.DataAttribute<int> m_spaceID;
        /// <summary>
        /// Corner points of the space, in the order they were added.
        /// </summary>
        private List<Point3D> m_boundedPointList;
        /// <summary>
        /// this refers to a list of IDs of all the elements in the given shear space
        /// </summary>
        private List<int> m_shearElementIDList;
        /// <summary>
        /// this refers to a list of IDs of all the strake elements in the given shear space
        /// </summary>
        private List<int> m_assocaiatedStrakeList;
        
        /// <summary>
        /// Parent constructor
        /// </summary>
        public ShearSpaceModel()
        {
            m_spaceID = new Csrs.Common.Base.DataAttribute<int>(0);
            m_boundedPointList = new List<Point3D>();
            m_shearElementIDList = new List<int>();
            m_assocaiatedStrakeList = new List<int>();         
            // Indeterminate direction defaults to true; a caller sets false to reverse it for this
            // space.
            m_indeterminateDir = true;
        }

        bool m_indeterminateDir;
        public bool IndeterminateDir
        {
            get { return m_indeterminateDir; }
            set { m_indeterminateDir = value; }
        }
        /// <summary>
        /// strake ,EPP and  
        /// </summary>
        public List<int> ShearElementIDList
        {
            get { return m_shearElementIDList; }
            set { m_shearElementIDList = value; }
        }
        /// <summary>
        /// Space Identify number
        /// </summary>
        [JsonIgnore]
        public Csrs.Common.Base.DataAttribute<int> SpaceID
        {
            get { return m_spaceID; }
            set { m_spaceID = value; }
        }
        /// <summary>
        /// points that bound 
        /// </summary>
        public List<Point3D> BoundedPointList
        {
            get { return m_boundedPointList; }
            set { m_boundedPointList = value; }
        }
        /// <summary>
        /// Strake IDs in this space; the misspelt name is kept as it stands.
        /// </summary>
        public List<int> AssocaiatedStrakeList
        {
            get { return m_assocaiatedStrakeList; }
            set { m_assocaiatedStrakeList = value; }
        }

        // The names the shear flow procedure (017 ShearFlowProcedure) gives these members.
        [JsonIgnore] public int Id { get => m_spaceID.Value; set => m_spaceID.Value = value; }
        [JsonIgnore] public List<int> ElementIdList { get => ShearElementIDList; set => ShearElementIDList = value; }
        [JsonIgnore] public List<Point3D> PointList { get => m_boundedPointList; set => m_boundedPointList = value; }
        /// <summary>Ids of the stiffeners inside the space.</summary>
        public List<int> HwStiffenerIds { get; set; } = new List<int>();
    }
}
