/*
 * Adds draught results for one load set to a Draught, following the same pattern as the
 * bulk-carrier calculator but writing the OT and AP results to separate OT-prefixed lists. The
 * load set is fixed when the calculator is built. Calculate passes the load set's id, converted to
 * an integer, with the Draught's four exempted bottom and inner side corrosion additions to a
 * DraughtContainer.
 */
using System;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    public class DraughtOTCalculator : ADataModelRuleCalculator, IDraughtCalculator
    {
        /// <summary>
        /// A new container for each instance, set in the constructor so it exists before Calculate
        /// uses it.
        /// </summary>
        private DraughtContainer m_draughtCheck;
        private LoadSet m_loadSetId;

        /// <summary>
        /// Parameterized constructor OT
        /// </summary>
        /// <param name="load"></param>
        public DraughtOTCalculator(LoadSet load)
        {
                this.DraughtCheck = new DraughtContainer();
                this.LoadSetId = load;
        }

        /// <summary>
        /// property for DraughtContainer
        /// </summary>
        private DraughtContainer DraughtCheck
        {
            get { return m_draughtCheck; }
            set { m_draughtCheck = value; }
        }
        
        /// <summary>
        /// property for Loadset
        /// </summary>
        private LoadSet LoadSetId
        {
            get { return m_loadSetId; }
            set { m_loadSetId = value; }
        }

        /// <summary>
        /// Overridible function for Draught calculation
        /// </summary>
        /// <param name="draught"></param>
        public override void Calculate(Draught draught)
        {
                // The BC result goes to the same DraughtBC list that the bulk-carrier calculator
                // fills, so running both calculators on one Draught puts entries from each in that
                // list.
                draught.DraughtBC.Add(this.DraughtCheck.CalculateDraughtBCIn(Convert.ToInt32(this.LoadSetId.Id),
                                        draught.ExemptedBottomPlatingCorrosionAdditionLC,
                                        draught.ExemptedBottomPlatingCorrosionAdditionHC,
                                        draught.ExemptedInnerSidePlatingCorrosionAdditionLC,
                                        draught.ExemptedInnerSidePlatingCorrosionAdditionHC));
                // The OT and AP results here go to OTDraughtOT and OTDraughtAP and are computed by
                // the OT-specific container methods, leaving the DraughtOT and DraughtAP lists
                // untouched.
                draught.OTDraughtOT.Add(this.DraughtCheck.CalculateOTDraughtOTIn(Convert.ToInt32(this.LoadSetId.Id),
                                        draught.ExemptedBottomPlatingCorrosionAdditionLC,
                                        draught.ExemptedBottomPlatingCorrosionAdditionHC,
                                        draught.ExemptedInnerSidePlatingCorrosionAdditionLC,
                                        draught.ExemptedInnerSidePlatingCorrosionAdditionHC));
                draught.OTDraughtAP.Add(this.DraughtCheck.CalculateOTDraughtAPIn(Convert.ToInt32(this.LoadSetId.Id),
                                        draught.ExemptedBottomPlatingCorrosionAdditionLC,
                                        draught.ExemptedBottomPlatingCorrosionAdditionHC,
                                        draught.ExemptedInnerSidePlatingCorrosionAdditionLC,
                                        draught.ExemptedInnerSidePlatingCorrosionAdditionHC));
        }
    }
}
