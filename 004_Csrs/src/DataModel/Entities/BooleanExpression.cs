/*
 * Pairs one boundary WireModel with a list of WireModels to exclude from it. Both are plain
 * references that are not registered with BaseItem, and both are null after the constructor runs
 * Initilize.
 */
using Csrs.Common.Base;
using System;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Class to represent a boundary wire with its excluded wires
    /// </summary>
    [Serializable]
    public class BooleanExpression : BaseItem
	{
        #region Variable declaration

        private WireModel m_boundaryWireModel;

        /// <summary>
        /// The list is null rather than empty after construction, so callers must assign a list
        /// before adding wires to it.
        /// </summary>
        private List<WireModel> m_exclusionWireList;
        #endregion

        #region Constructor

        public BooleanExpression()
            { Initilize();}

        #endregion

        #region Properties
        public WireModel BoundaryWireModel
        {
            get { return m_boundaryWireModel; }
            set { m_boundaryWireModel = value; }
        }
        public List<WireModel> ExclusionWireList
        {
            get { return m_exclusionWireList; }
            set { m_exclusionWireList = value; }
        }

        #endregion

        #region Initilize       
        private void Initilize()
        {
            m_boundaryWireModel = null;
            m_exclusionWireList = null;
        }
        #endregion
    }
}
