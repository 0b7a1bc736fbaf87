using Csrs.Common.StructuralObjects;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Intermediate Tree Creator
    /// </summary>
    public abstract class AIntermediateTreeCreator
    {
        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        protected AIntermediateTreeCreator()
        {

        }

        #endregion
        #region Public properties
        /// <summary>
        /// Get /Set the Parent node
        /// </summary>
        public IntermediateNode ParentNode { get; set; }

        /// <summary>
        /// Get / Set the Current node
        /// </summary>
        public IntermediateNode CurrentNode { get; set; }

        /// <summary>
        /// Get / Set Intermediate List
        /// </summary>
        public IntermediateContainer IntermediateList { get; set; }

        /// <summary>
        /// Get / Set Value
        /// </summary>
        public double Value { get; set; }

        #endregion

        

        #region public methods

        /// <summary>
        /// Create Intermediate results for list
        /// </summary>
        /// <param name="intermediateLoadSetList"></param>
        public virtual void CreateIntermediate(System.Collections.Generic.List<IntermediateLoadSet> intermediateLoadSetList)
        {
            
        }

        /// <summary>
        /// Create Intermediate results for a single item
        /// </summary>
        /// <param name="loadSetIntermediate"></param>
        public virtual void CreateIntermediate(IntermediateLoadSet loadSetIntermediate)
        {
            
        }

        #endregion
    }
}
