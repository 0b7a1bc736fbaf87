using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// A determinate shear flow path: the elements it is assigned to and the space on which its
    /// flow is computed.
    /// </summary>
    public class DeterminateShearFlowPath
    {
        /// <summary>
        /// Path ID
        /// </summary>
        private Csrs.Common.Base.DataAttribute<int> m_determinatePathId;
        /// <summary>
        /// List of all elements to which this determinate path is assigned to. 
        /// </summary>
        private List<ShearElement> m_attachedElements;
        /// <summary>
        /// Determine whether the determinate flow path selected as a determinate by an algorithm or an user. 
        /// </summary>
        private bool m_isMainFlowPath;
        /// <summary>
        /// Associated structural member ID. On this determinate flow is calculated. 
        /// </summary>
        private Csrs.Common.Base.DataAttribute<int> m_associatedSpaceId;
        /// <summary>
        /// Child constructor
        /// </summary>
        public DeterminateShearFlowPath()
        {
            m_determinatePathId = new Csrs.Common.Base.DataAttribute<int>(0);
            // Holds the element objects themselves, so changes made through the path show up on
            // the same elements elsewhere.
            m_attachedElements = new List<ShearElement>();
            // Paths start as not main; only one chosen as the determinate path is flagged.
            m_isMainFlowPath = false;
            m_associatedSpaceId = new Common.Base.DataAttribute<int>(0);
        }
        /// <summary>
        /// Path ID
        /// </summary>
        public Csrs.Common.Base.DataAttribute<int> DeterminatePathId
        {
            get { return m_determinatePathId; }
            set { m_determinatePathId = value; }
        }
        /// <summary>
        /// List of all elements to which this determinate path is assigned to. 
        /// </summary>
        public List<ShearElement> AttachedElements
        {
            get { return m_attachedElements; }
            set { m_attachedElements = value; }
        }
        /// <summary>The name the shear-flow procedure gives AttachedElements.</summary>
        public List<ShearElement> ShearElements { get => m_attachedElements; set => m_attachedElements = value; }
        public Csrs.Common.Base.DataAttribute<int> SquenceID => DeterminatePathId;
        public Csrs.Common.Base.DataAttribute<int> SpaceID => AssociatedSpaceId;
        public bool IsMainFlow { get => m_isMainFlowPath; set => m_isMainFlowPath = value; }
        /// <summary>
        /// Determine whether the determinate flow path selected as a determinate by an algorithm or an user. 
        /// </summary>
        public bool IsMainFlowPath
        {
            get { return m_isMainFlowPath; }
            set { m_isMainFlowPath = value; }
        }
        /// <summary>
        /// Associated structural member ID. On this determinate flow is calculated. 
        /// </summary>
        public Csrs.Common.Base.DataAttribute<int> AssociatedSpaceId
        {
            get { return m_associatedSpaceId; }
            set { m_associatedSpaceId = value; }
        }
    }
}
