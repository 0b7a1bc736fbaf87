/*
 * Holds a list of intermediate load sets and passes it to a tree creator through Accept.
 */
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    public class IntermediateContainer
    {
        private readonly List<IntermediateLoadSet> m_intermediateLoadSetList;

        public IntermediateContainer(List<IntermediateLoadSet> intermediateLoadSetList)
        {
            // Keeps the caller's list reference without copying or a null check, so later changes
            // to that list show up here.
            m_intermediateLoadSetList = intermediateLoadSetList;
        }

        /// <summary>
        /// The readonly field only fixes the reference; callers can still add or remove items
        /// through this property.
        /// </summary>
        public List<IntermediateLoadSet> IntermediateLoadSetList => m_intermediateLoadSetList;

        /// <summary>
        /// Visitor entry point that passes the stored list unchanged to CreateIntermediate.
        /// </summary>
        public void Accept(AIntermediateTreeCreator intermediateCreator)
        {
            intermediateCreator.CreateIntermediate(IntermediateLoadSetList);
        }
    }
}
