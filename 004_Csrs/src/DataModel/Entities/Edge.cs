/*
 * Base for the edge kinds of a geometry: it joins a start node to an end node and records a
 * connection type, a geometry id, an intersecting geometry id and an optional node list. Every
 * constructor call draws a fresh EdgeID from a static counter that all Edge subclasses share. Arc,
 * Line and Spline all start from this constructor.
 */
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
namespace Csrs.DataModel.Entities
{
    public class Edge : BaseItem
    {
        #region Variables

        /// <summary>
        /// Shared by every Edge, Arc, Line and Spline; the counter only grows and is never reset.
        /// </summary>
        static int ID;

        DataAttribute<int> m_edgeID;
        DataAttribute<int> m_startNodeID;
        DataAttribute<int> m_endNodeID;
        List<int> m_lstNodeList;
        DataAttribute<ConnectionType> m_connectionType;
        DataAttribute<int> m_intersectGeomID;
        DataAttribute<int> m_geomID;

        #endregion

        #region Constructor

        public Edge()
        {
            // The pre-increment is passed as the last argument, so the first edge built gets 1 and
            // the next gets 2.
            m_edgeID = RegisterNewProperty<int>("EdgeID", ValidateData, "EdgeID", false, null, EnumInputType.Text, ++ID);
            m_startNodeID = RegisterNewProperty<int>("StartNodeID", ValidateData);
            m_endNodeID = RegisterNewProperty<int>("EndNodeID", ValidateData);
            m_connectionType = RegisterNewProperty<ConnectionType>("ConnectionType", ValidateData);
           
            m_intersectGeomID = RegisterNewProperty<int>("IntersectGeomID", ValidateData);
            m_geomID = RegisterNewProperty<int>("GeomID", ValidateData);
            // Stays null, not empty, until a list is assigned, so readers must check for null.
            m_lstNodeList = null;
        }
        #endregion

        #region Properties
        /// <summary>
        /// EdgeID differs on every instance, so it is marked to be skipped in comparisons.
        /// </summary>
        [CompareIgnore]
        public DataAttribute<int> EdgeID { get => m_edgeID; set => m_edgeID = value; }
        public DataAttribute<int> StartNodeID { get => m_startNodeID; set => m_startNodeID = value; }
        public DataAttribute<int> EndNodeID { get => m_endNodeID; set => m_endNodeID = value; }
        public List<int> NodeList { get => m_lstNodeList; set => m_lstNodeList = value; }

        public DataAttribute<ConnectionType> ConnectionType { get => m_connectionType; set => m_connectionType = value; }
        public DataAttribute<int> IntersectGeomID { get => m_intersectGeomID; set => m_intersectGeomID = value; }
        public DataAttribute<int> GeomID { get => m_geomID; set => m_geomID = value; }

        #endregion

        /// <summary>The group of the nodes the edge joins.</summary>
        public DataAttribute<int> GroupID { get; set; } = new DataAttribute<int>();
    }
}
