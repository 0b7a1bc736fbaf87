using System.Collections.Generic;
using System.Linq;
using System.Windows;
using Infragistics;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Editors.Events;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.UserinterfaceUtil;
using Csrs.NonRuleCalculationsModule;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.DataModelEntities.Model;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// The ViewModel class for Hull Girder Loads
    /// </summary>
    public partial class HullGirderLoadsViewModel : BaseViewModel
    {
        /// <summary>
        /// Enables Disable Calcover or Mid MidOn depending on Result type for multiple selected load conditions
        /// </summary>
        public void EnableDisableMid(bool multipleSelected = false, List<int> loadCaseIds = null)
        {
            bool slpOrC3 = false;
            bool others = false;

            // A single selection, or no id list, always enables the option without looking at
            // result types.
            if (multipleSelected && loadCaseIds != null && loadCaseIds.Count > 1)
            {
                // Without balancing data the flags keep their previous values.
                if (m_BalancingDTOsAdj != null)
                {
                    foreach (var id in loadCaseIds)
                    {
                        // Ids with no matching balancing entry are skipped; if none match, neither
                        // flag changes.
                        var balDTO = m_BalancingDTOsAdj.FirstOrDefault(x => x.LoadCaseId == id);
                        if (balDTO != null)
                        {
                            // Result type is compared by exact, case-sensitive string.
                            if (balDTO.ResultType == "SLP" || balDTO.ResultType == "C3")
                            {
                                slpOrC3 = true;
                            }
                            else
                            {
                                others = true;
                            }
                        }
                    }

                    // Mixed SLP/C3 and other result types disable both options; this is the only
                    // branch that touches CanEnableMidMidOn, so the other branches leave it as it
                    // was.
                    if (slpOrC3 && others)
                    {
                        CanEnableMidMidOn = CanEnableCalcOverOrMidMidOn = false;
                    }

                    // A uniform selection, all non-SLP/C3 or all SLP/C3, enables only the CalcOver
                    // option.
                    if (!slpOrC3 && others)
                    {
                        CanEnableCalcOverOrMidMidOn = true;
                    }

                    if (slpOrC3 && !others)
                    {
                        CanEnableCalcOverOrMidMidOn = true;
                    }
                }
            }
            else
            {
                CanEnableCalcOverOrMidMidOn = true;

            }
            // Resultclass for case compare. In case compare, Numeric updown is disabled not all active field. so below reset for all active cell
            if (loadCaseIds != null && loadCaseIds.Count >= 0 && activeHullGirderLoadDTO != null)
            {
                // Cell enablement is refreshed for every non-null id list, single or multiple,
                // because in case compare only the numeric up-down is disabled, not the whole
                // active field.
                activeHullGirderLoadDTO.EnabledDisabledCellData(loadCaseIds);
            }
        }

        /// <summary>
        /// Refreshes Grid on navigating away from content.
        /// </summary>
        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Detaching before leaving stops edits on the DTO from reaching this view model;
            // activeHullGirderLoadDTO must be non-null here.
            activeHullGirderLoadDTO.PropertyChanged -= ActiveHullGirderLoadItem_PropertyChanged;
            Balancing = null;
            base.OnNavigatedFrom(navigationContext);
        }

        /// <summary>
        /// returns bool value to get Stop continues updation to view in all cell.
        /// </summary>
        /// <returns></returns>
        public bool GetValueUpdatingStatus()
        {
            return m_bValueUpdating;
        }

        /// <summary>
        /// To Stop continues updation to view in all cell.
        /// </summary>
        public void SetValueUpdatingStatus()
        {
            // While set, cell updates to the view are paused until ResetValueUpdatingStatus is
            // called.
            m_bValueUpdating = true;
        }

        /// <summary>
        /// To Stop continues updation to view in all cell.
        /// </summary>
        public void ResetValueUpdatingStatus()
        {
            m_bValueUpdating = false;
        }
    }
}
