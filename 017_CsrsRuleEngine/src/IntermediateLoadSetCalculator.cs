using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// This class triggers the Calculations for generating intermediate loads.
    /// </summary>
    public class IntermediateLoadSetCalculator : ADataModelRuleCalculator
    {
        #region constructor
        public IntermediateLoadSetCalculator(IStructureType structureMember)
        {
            // The stored member collects every load set passed to Calculate on this instance.
            StructureMember = structureMember;
        }
        #endregion

        #region Properties

        #region StructureMember

        /// <summary>
        /// Stores data pertaiining to the structure member
        /// </summary>
        private IStructureType StructureMember { get; set; }
        #endregion

        #endregion

        #region Method
        /// <summary>
        /// Calculate method to create an intermediate load set and add it to the collection in the structure member
        /// </summary>
        /// <param name="intermediateValue"></param>
        public override void Calculate(IntermediateLoadSet intermediateValue)
        {
            // Load sets are appended as they come, with no check for duplicates or nulls, so
            // repeated calls add repeated entries.
            this.StructureMember.IntermediateLoadSetList.Add(intermediateValue);
        }
        #endregion
    }
}
