using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using Csrs.Modeler;
using Csrs.NonRuleCalculationsModule;
using System;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class InternalPressure
    {
        /// <summary>
        /// get the filling level of the adjacent hold
        /// </summary>
        /// <param name="sectionId"></param>
        /// <param name="index"></param>
        /// <returns></returns>
        public EnumLoadingCondition GetAdjacentHoldFillingLevel(int sectionId, int index)
        {
            // Filling levels default to light load, so any hold or level that cannot be found is
            // treated as light load.
            AdjacentHoldContext context = new AdjacentHoldContext();
            BulkheadFrameTableModel bulkheadFrameTable;
            CargoHoldBC currentCargoHold;
            AdditionalHold currentAdditionalHold = null;
            AdditionalHold adjCargoAdditionalHold = null;
            EnumFillingLevel currentHoldFilling = EnumFillingLevel.LightLoad;
            EnumFillingLevel adjHoldFilling = EnumFillingLevel.LightLoad;

            EnumLoadingCondition result = default(EnumLoadingCondition);

            try
            {
                // get the current section from corrosion sections
                context._section = InternalPressureHelper.GetSectionFromKey(sectionId);
                if (context._section != null)
                {
                    // Cargo hold BCs are refreshed before the bulkhead frame table and current
                    // hold are read, so both see up to date hold data.
                    InternalPressureHelper.RefreshCargoHoldBCs();
                    bulkheadFrameTable = InternalPressureHelper.GetBulkheadFrameTable();

                    currentCargoHold = ModelerHelper.Instance.CargoHoldBC();
                    if (currentCargoHold != null && currentCargoHold.CHBC != null && currentCargoHold.CHBC.AdditionalHolds != null && currentCargoHold.CHBC.AdditionalHolds.Count > 0)
                    {
                        // find the cargo hold of this section
                        context._currentCargoHold = bulkheadFrameTable.Vessel.CargoHolds.FirstOrDefault(context.IsBeyondSection);
                        // FirstOrDefault may return null here; the indexing below then throws and
                        // is caught, leaving result at its default.
                        currentAdditionalHold = currentCargoHold.CHBC.AdditionalHolds.FirstOrDefault(context.IsInCurrentHold);

                        // get the filling level
                        currentHoldFilling = currentAdditionalHold.CHLoadConditions[index - 1].Filling.Level.HasValue ? currentAdditionalHold.CHLoadConditions[index - 1].Filling.FillingLevel : EnumFillingLevel.LightLoad;

                        // find adjacent hold to see its filling level
                        // check the next hold, then the previous one; if no hold is found, the filling level stays light load
                        context._adjCargoHold = bulkheadFrameTable.Vessel.CargoHolds.FirstOrDefault(context.IsNextHold);

                        // The next hold takes precedence; the previous hold is used only when no
                        // next hold exists, e.g. for the foremost or aftmost hold.
                        if (context._adjCargoHold == null)
                        {
                            context._adjCargoHold = bulkheadFrameTable.Vessel.CargoHolds.FirstOrDefault(context.IsPreviousHold);
                        }

                        // The adjacent hold's filling is only read when the current hold has
                        // adjacent holds; otherwise it stays light load, as if the neighbour were
                        // empty.
                        if (context._adjCargoHold != null && currentCargoHold.CHBC.AdjacentHolds.Count != 0)
                        {
                            // need to find the additional hold of the adjacent hold since its filling level is used.
                            adjCargoAdditionalHold = currentCargoHold.CHBC.AdditionalHolds.FirstOrDefault(context.IsInAdjacentHold);
                            // Unlike the current hold, the adjacent lookup checks that index - 1
                            // is within CHLoadConditions, so a shorter list keeps the light load
                            // default.
                            if (adjCargoAdditionalHold != null && index - 1 < adjCargoAdditionalHold.CHLoadConditions.Count)
                            {
                                adjHoldFilling = adjCargoAdditionalHold.CHLoadConditions[index - 1].Filling.Level.HasValue ? adjCargoAdditionalHold.CHLoadConditions[index - 1].Filling.FillingLevel : EnumFillingLevel.LightLoad;
                            }
                        }

                        // Both keys come from the filling levels; a pair absent from the decision
                        // table leaves result at default(EnumLoadingCondition) rather than
                        // throwing.
                        if (sm_loadingConditionDecTable.ContainsKey(Tuple.Create(currentHoldFilling, adjHoldFilling)))
                        {
                            // get the loading mode from decision table
                            result = sm_loadingConditionDecTable[Tuple.Create(currentHoldFilling, adjHoldFilling)];
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                CsrsLogger.WriteLog("Dry bulk cargo pressure - getting adjacent hold filling level calculation error", ex, EnumCategory.Defect, EnumPriority.High);
            }
            // On any failure the default loading condition is returned, and the error is logged
            // instead.
            return result;
        }
    }
}
