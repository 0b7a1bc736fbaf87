/*
 * Works out the transverse stool volume for a cargo hold by handing a cargo hold and section pair
 * to TCBStoolCalculationInfo.CalculateVolume. A negative section ID tells it to look up a section
 * for the hold in the longitudinal model. When no section can be found, vts is left null.
 */
using System.Linq;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.StiffenerLibrary;

namespace Csrs.NonRuleCalculationsModule
{
    /// <summary>
    /// Class to calculate TCB stool volume
    /// </summary>
    public class TCBStoolCalculation
    {
        /// <summary>
        /// Class constructor
        /// </summary>
        public TCBStoolCalculation()
        {
        }
        private TCBStoolCalculationInfo m_CBStoolCalculationInfo { get; set; }

        /// <summary>
        /// class method to calculate stool volume TBC for given SectionID
        /// </summary>  
        /// <param name="cargoHoldId">CargoHold ID</param>
        /// <param name="sectionId">Section ID</param>
        public void CalculateStoolVolume(int cargoHoldId, int sectionId, out double? vts, bool isLoadsCargoHold = false)
        {
            // The out value starts null, so callers see null whenever no volume calculation runs.
            vts = null;
            m_CBStoolCalculationInfo = new TCBStoolCalculationInfo();
            // A negative ID asks for a lookup: the first section in the model whose cargo hold
            // matches the requested one.
            if (sectionId < 0)
            {
                var modelManager = CsrsFrameworkHelper.ResolveContainerObject<IDataQueryAPI>("DataQueryAPI");
                var section = LongModelinglModel.Instance.SectionList.FirstOrDefault(a => modelManager.GetCargoHoldIdBySectionId(a.SectionID.Value) == cargoHoldId);
                // In this mode the matched section is used only if it has fore and aft bulkheads;
                // no later section in the list is tried.
                if (isLoadsCargoHold)
                {
                    if (section != null && section.HasForeAftBhds.Value)
                    {
                        sectionId = section.SectionID.Value;
                    }
                }
                else
                {
                    if (section != null)
                    {
                        sectionId = section.SectionID.Value;
                    }
                }
            }

            // A section ID that is still negative after the lookup, or one that is zero, skips the
            // calculation and leaves vts null.
            if (sectionId > 0)
            {
                m_CBStoolCalculationInfo.CalculateVolume(cargoHoldId, sectionId, out vts);
            }
        }
    }
}
