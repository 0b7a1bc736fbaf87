/*
 * Groups calculation objects behind one interface, so callers reach each through a single
 * implementing instance.
 */
namespace Csrs.NonRuleCalculationsModule
{
    public interface INonRuleManager
    {
        #region Properties
        FrameSpaceCalculationInfo FrameSpaceInfo { get; set; }
        StiffenerSectionModulus SectionalProperties { get; set; }
        TCBStoolCalculation TCBCalculation { get; set; }
        LCBCalculationInfo LCBCalculation { get; set; }
        /// <summary>
        /// Unlike the four settable properties above, these three are get-only, so callers cannot
        /// replace them through this interface.
        /// </summary>
        Section2NodesManager Section2NodesManager { get; }
        ShearForceManager ShearForceManager { get; }
        MProofFactorCalculator MProofFactorCalculator { get; }
        #endregion
    }
}
