/*
 * Adds bulk-carrier draught results for a single load set to each of three lists on a Draught: the
 * BC, OT and AP lists. The load set is fixed at construction. Each Calculate call takes the four
 * exempted corrosion additions from the Draught and passes them, with the load set's id, to a
 * DraughtContainer for each of the three calculations.
 */
using System;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    public class DraughtBCCalculator : ADataModelRuleCalculator,IDraughtCalculator
    {
        /// <summary>
        /// Created fresh for each calculator in the constructor and used by every Calculate call.
        /// </summary>
        private DraughtContainer m_draughtCheck;
        private LoadSet m_loadSetId;

        /// <summary>
        /// Parameterized constructor BC
        /// </summary>
        /// <param name="load"></param>
        public DraughtBCCalculator(LoadSet load)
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
        /// overridable function for draught
        /// </summary>
        /// <param name="draught"></param>
        public override void Calculate(Draught draught)
        {
            // Each call appends rather than replaces, so calling Calculate twice for the same
            // Draught adds a second set of three entries.
            draught.DraughtBC.Add(this.DraughtCheck.CalculateDraughtBCIn(Convert.ToInt32(this.LoadSetId.Id),
                draught.ExemptedBottomPlatingCorrosionAdditionLC,
                draught.ExemptedBottomPlatingCorrosionAdditionHC,
                draught.ExemptedInnerSidePlatingCorrosionAdditionLC,
                draught.ExemptedInnerSidePlatingCorrosionAdditionHC));
            draught.DraughtOT.Add(this.DraughtCheck.CalculateDraughtOTIn(Convert.ToInt32(this.LoadSetId.Id),
                draught.ExemptedBottomPlatingCorrosionAdditionLC,
                draught.ExemptedBottomPlatingCorrosionAdditionHC,
                draught.ExemptedInnerSidePlatingCorrosionAdditionLC,
                draught.ExemptedInnerSidePlatingCorrosionAdditionHC));
            // The AP entry uses the same load set id and the same four inputs as the two above;
            // only the container method differs.
            draught.DraughtAP.Add(this.DraughtCheck.CalculateDraughtAPIn(Convert.ToInt32(this.LoadSetId.Id),
                draught.ExemptedBottomPlatingCorrosionAdditionLC,
                draught.ExemptedBottomPlatingCorrosionAdditionHC,
                draught.ExemptedInnerSidePlatingCorrosionAdditionLC,
                draught.ExemptedInnerSidePlatingCorrosionAdditionHC));
        }
    }
}
