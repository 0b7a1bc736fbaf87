/*
 * Holds a two-dimensional space as the list of strakes and the list of nodes that bound it; the
 * empty constructor leaves both lists null until callers assign them.
 */
using System.Collections.Generic;
using Csrs.Common.Base;
 

namespace  Csrs.DataModel.Entities
{
    public class TwoDimSpaceModel : BaseItem
    {
        private List<StrakeModel> m_boundedStrakeList;

        public List<StrakeModel> BoundedStrakeList
        {
            get { return m_boundedStrakeList; }
            set { m_boundedStrakeList = value; }
        }

        private List<Node> m_boundedNodeList;

        public List<Node> BoundedNodeList
        {
            get { return m_boundedNodeList; }
            set { m_boundedNodeList = value; }
        }

        public TwoDimSpaceModel()
        { }
    }
}
