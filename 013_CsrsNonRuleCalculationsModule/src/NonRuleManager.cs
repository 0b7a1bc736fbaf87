using Csrs.Common;
using Csrs.DataModelModule;

namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// Holds the calculations that are not driven by the classification rules.
    /// </summary>
    public class NonRuleManager : INonRuleManager
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public NonRuleManager()
        {
            // All four calculation helpers are created here, so the properties hold instances from
            // construction on.
            this.FrameSpaceInfo = new FrameSpaceCalculationInfo();
            this.SectionalProperties = new StiffenerSectionModulus();
            this.TCBCalculation = new TCBStoolCalculation();
            this.LCBCalculation = new LCBCalculationInfo();
        }

        /// <summary>
        /// Frame Space Property.
        /// </summary>
        public FrameSpaceCalculationInfo FrameSpaceInfo { get; set; }

        /// <summary>
        /// Sectional Properties.
        /// </summary>
        public StiffenerSectionModulus SectionalProperties { get; set; }


        /// <summary>
        /// TCB Calculation.
        /// </summary>
        public TCBStoolCalculation TCBCalculation { get; set; }

        /// <summary>
        /// The nodes of a section and the moulded lines at it, which the rule manager prepares a
        /// section with.
        /// </summary>
        public Section2NodesManager Section2NodesManager { get; } = new Section2NodesManager();
        /// <summary>The bulkheads bounding a position for the minimum still water shear force.</summary>
        public ShearForceManager ShearForceManager => new ShearForceManager(FrameSpaceInfo);

        public MProofFactorCalculator MProofFactorCalculator { get; } = new MProofFactorCalculator();

        /// <summary>
        /// LCB Calculation.
        /// </summary>
        public LCBCalculationInfo LCBCalculation { get; set; }
    }
}
