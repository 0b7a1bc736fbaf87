/*
 * Builds, or on later calls refreshes, the manual loading option list of the current load case as
 * TaskItem objects, then sets which options are visible and enabled. On the first call, ship type
 * DHOT with hull type DoubleHull gets a range of OTLoadingManual values, each labelled from its
 * LocalizeAttribute. Any other ship or hull combination gets one fixed item. Each new item is
 * added to both LoadCase.OTOptions and OtLoadingManualOptions, so the two lists share instances.
 * OTManualOptionChanged hears changes on every item, and the selected rule version decides
 * visibility by list position.
 */
using System;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model;
using CSRSController = Csrs.LoadsModule.ViewModels.DACWrapperInstance;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class LoadCaseViewModel : BaseViewModel
    {
        /// <summary>
        /// Chooses between first population and refresh by whether LoadCase.OTOptions is empty.
        /// Visibility is later set by position, so the DHOT double hull branches need at least four
        /// items.
        /// </summary>
        private void PopulateOTManualLoadingOptions()
        {
            if (this.LoadCase.OTOptions.Count == 0)
            {
                this.LoadCase.OTOptions.Clear();
                this.OtLoadingManualOptions.Clear();
                Array valuesOTLoadingManual = Enum.GetValues(typeof(OTLoadingManual));

                // Only a DHOT ship with a double hull gets the full option set and turns
                // IsOTManualLoading on.
                if (ApplicationUtilities.SelectedShipType(CSRSController.Instance.processMaster) == ShipType.DHOT &&
                    ApplicationUtilities.SelectedHullType(CSRSController.Instance.processMaster) == HullType.DoubleHull)
                {
                    // 0106 Tank Ship Double Hull Starts here
                    for (int i = 1; i <= Array.IndexOf(valuesOTLoadingManual, OTLoadingManual.AOTLMD2020); i++)
                    {
                        var taskItem = new TaskItem();
                        // Reads the label from the LocalizeAttribute on the enum field. A member
                        // in range without that attribute makes the [0] access throw.
                        taskItem.TaskDescription = ((LocalizeAttribute[])valuesOTLoadingManual.GetValue(i).GetType()
                            .GetField(valuesOTLoadingManual.GetValue(i).ToString())
                            .GetCustomAttributes(typeof(LocalizeAttribute), false))[0].Description;
                        // The task id is the underlying number of the enum value, not its position
                        // in the list.
                        taskItem.TaskId = Convert.ToInt32(valuesOTLoadingManual.GetValue(i));
                        taskItem.PropertyChanged += OTManualOptionChanged;
                        this.OtLoadingManualOptions.Add(taskItem);
                        this.LoadCase.OTOptions.Add(taskItem);
                    }

                    this.IsOTManualLoading = true;

                    // From the July 2020 rule version on, item 3 is shown in place of items 1 and
                    // 2; older versions show 1 and 2 and hide 3.
                    if ((int)ApplicationUtilities.SelectedSTF4Mod(CSRSController.Instance.processMaster) >= (int)EnumRuleVersions.July_2020)
                    {
                        this.LoadCase.OTOptions[1].DynamicVisible = false;
                        this.LoadCase.OTOptions[2].DynamicVisible = false;
                        this.LoadCase.OTOptions[3].DynamicVisible = true;
                    }
                    else
                    {
                        this.LoadCase.OTOptions[1].DynamicVisible = true;
                        this.LoadCase.OTOptions[2].DynamicVisible = true;
                        this.LoadCase.OTOptions[3].DynamicVisible = false;
                    }
                }
                else
                {
                    // Other ships get one option with the fixed id 2, and manual loading stays
                    // off.
                    var taskItem = new TaskItem();
                    taskItem.TaskDescription = "Ballast Water filled in cargo tank case B7 included.";
                    taskItem.TaskId = 2;
                    taskItem.PropertyChanged += OTManualOptionChanged;
                    this.OtLoadingManualOptions.Add(taskItem);
                    this.LoadCase.OTOptions.Add(taskItem);
                    this.IsOTManualLoading = false;
                }
            }
            else
            {
                if (ApplicationUtilities.SelectedShipType(CSRSController.Instance.processMaster) == ShipType.DHOT &&
                    ApplicationUtilities.SelectedHullType(CSRSController.Instance.processMaster) == HullType.DoubleHull)
                {
                    this.IsOTManualLoading = true;

                    // Appends the item with id 5 when an earlier list lacks it, which keeps
                    // positions 1 to 3 usable below.
                    if (!(this.LoadCase.OTOptions.Any(x => x.TaskId == 5)))
                    {
                        var taskItem = new TaskItem();
                        // Takes its label from the enum value at position 4, chosen by place in
                        // the enum, not by the number 5.
                        taskItem.TaskDescription = ((LocalizeAttribute[])Enum.GetValues(typeof(OTLoadingManual)).GetValue(4).GetType()
                            .GetField(Enum.GetValues(typeof(OTLoadingManual)).GetValue(4).ToString())
                            .GetCustomAttributes(typeof(LocalizeAttribute), false))[0].Description;
                        taskItem.TaskId = 5;
                        taskItem.PropertyChanged += OTManualOptionChanged;
                        this.OtLoadingManualOptions.Add(taskItem);
                        this.LoadCase.OTOptions.Add(taskItem);
                    }

                    if ((int)ApplicationUtilities.SelectedSTF4Mod(CSRSController.Instance.processMaster) >= (int)EnumRuleVersions.July_2020)
                    {
                        this.LoadCase.OTOptions[1].DynamicVisible = false;
                        this.LoadCase.OTOptions[2].DynamicVisible = false;
                        this.LoadCase.OTOptions[3].DynamicVisible = true;
                    }
                    else
                    {
                        this.LoadCase.OTOptions[1].DynamicVisible = true;
                        this.LoadCase.OTOptions[2].DynamicVisible = true;
                        this.LoadCase.OTOptions[3].DynamicVisible = false;
                    }
                }
                else
                {
                    this.IsOTManualLoading = false;
                }

                // Binds the view to the list kept on the load case rather than to a new one.
                this.TaskItemsCollectionViewSource = this.LoadCase.OTOptions;

                // Walks both lists with one index, so LoadCase.OTOptions must hold at least as
                // many items as OtLoadingManualOptions. Each item is detached before it is
                // attached again.
                for (int i = 0; i < this.OtLoadingManualOptions.Count; i++)
                {
                    this.LoadCase.OTOptions[i].PropertyChanged -= OTManualOptionChanged;
                    this.OtLoadingManualOptions[i].PropertyChanged -= OTManualOptionChanged;
                    this.LoadCase.OTOptions[i].PropertyChanged += OTManualOptionChanged;
                    this.OtLoadingManualOptions[i].PropertyChanged += OTManualOptionChanged;
                }
            }

            // Both branches leave at least one item, so index 0 exists here. It is never shown
            // dynamically, and its check box follows OTVisible.
            this.LoadCase.OTOptions[0].DynamicVisible = false;
            this.LoadCase.OTOptions[0].IsCheckEnabled = this.OTVisible;

            // Under newer rules on a DHOT double hull ship, item 3 is treated apart from the
            // others.
            if (ApplicationUtilities.SelectedShipType(CSRSController.Instance.processMaster) == ShipType.DHOT && ApplicationUtilities.SelectedHullType(CSRSController.Instance.processMaster) == HullType.DoubleHull &&
                (int)ApplicationUtilities.SelectedSTF4Mod(CSRSController.Instance.processMaster) >= (int)EnumRuleVersions.July_2020)
            {
                // For the acceptance and manual analysis types, item 3 is hidden outright, and the
                // early return skips the locking below.
                if (this.LoadCase.AnalysisType.Value == LDCSAnalysisType.OTAcceptance || this.LoadCase.AnalysisType.Value == LDCSAnalysisType.OTManual)
                {
                    this.LoadCase.OTOptions[3].IsHidden = true;
                    return;
                }

                // For other analysis types, item 3 stays in view but cannot be checked.
                this.LoadCase.OTOptions[3].IsCheckEnabled = false;
                this.LoadCase.OTOptions[3].IsHidden = false;
            }
        }
    }
}
