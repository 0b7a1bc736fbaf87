/*
 * Saves load-case edits through HighLevelDriver on the shared processMaster, and keeps the
 * analysis type in step with the task check items. SaveLDCS writes a working copy of the helper
 * together with the case data, and takes both back only when the error code is 0. SaveLoadPatterns
 * and SaveLoadCases push modified items for STRENGTH analysis. PopulateAnalysisType builds or
 * rewires the TaskItems, and every TaskItem change reruns ComputeAnalysisType.
 */
namespace Csrs.LoadsModule.ViewModels
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows;
    using System.Linq;
    using Csrs.Common.CommonEntities;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.Logging;
    using Csrs.DataModelEntities.Model;
    using Csrs.LDCSDataAccessWrapper;
    using Csrs.Common.Base;
    using AnalysisType = Csrs.DataModelEntities.Model.ModelEnum.AnalysisType;

    public partial class LoadCaseViewModel : BaseViewModel
    {
        public void SaveLDCS()
        {
            // The local copy goes in by ref so the driver can replace it; the view model keeps its
            // old helper unless the write succeeds.
            LDCSHelper ldcsHelperAsTempModel = this.LdcsHelper.LdcsHelper;
            List<LoadCaseData> loadCaseDataList = LDCSBuilder.GetLoadCaseDataList(this.LdcsHelper);

            HighLevelDriver.ProcessWriteLdcsData(Instance().processMaster, ref ldcsHelperAsTempModel, ref loadCaseDataList);

            // On success the written helper and case list are adopted. The method returns here,
            // leaving the code at 0.
            if (Instance().processMaster.LDCSErrorCode == 0)
            {
                this.LdcsHelper.LdcsHelper = ldcsHelperAsTempModel;
                LDCSUpdateBuilder.Update(this.LdcsHelper, loadCaseDataList);
                return;
            }
            else
            {
                // Any other nonzero code except 100 shows a warning. Both failure paths then reset
                // the code to 0, so the next save does not see a stale error.
                if (Instance().processMaster.LDCSErrorCode != 100)
                {
                    MessageBox.Show("SaveLDCS error.", "LoadCase Control Warning", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }

            Instance().processMaster.LDCSErrorCode = 0;
        }

        public void SaveLoadPatterns(List<LoadPattern> unSaved = null)
        {
            // With no list given, it takes modified patterns not marked deleted. Each one is
            // flagged updated, recorded in SavedLoadPatterns and built.
            List<LoadPattern> loLoadPatterns = unSaved ?? this.LdcsHelper.LoadPatterns.Where(x => x.IsModified && !x.Deleted).ToList();

            foreach (var loadPattern in loLoadPatterns)
            {
                loadPattern.IsUpdated = true;
                this.SavedLoadPatterns.Add(loadPattern);
                HighLevelDriver.LoadPatternBuildData(Instance().processMaster, AnalysisType.STRENGTH, loadPattern);
            }
        }

        public void SaveLoadCases(List<LoadCase> unSaved = null)
        {
            // The default selection keeps modified cases that are either live or deleted but
            // already stored. A deleted case that was never stored is skipped entirely.
            List<LoadCase> loGroup = unSaved ?? this.LdcsHelper.LoadCases.Where(x => x.IsModified && (!x.Deleted || x.ExistInDB)).ToList();

            LoadCase reference = null;
            // Live cases are built first and marked ExistInDB, so a later save treats them as
            // stored.
            foreach (var loadCase in loGroup.Where(x => !x.Deleted))
            {
                reference = loadCase;
                HighLevelDriver.LoadCaseBuildData(Instance().processMaster, AnalysisType.STRENGTH, ref reference);
                loadCase.ExistInDB = true;
            }

            // Deleted cases that are stored go through the checked build, and their Deleted flag
            // is then cleared.
            foreach (var loadCase in loGroup.Where(x => x.Deleted && x.ExistInDB))
            {
                reference = loadCase;
                HighLevelDriver.LoadCaseBuildDataWithCheck(Instance().processMaster, AnalysisType.STRENGTH, ref reference);
                loadCase.Deleted = false;
            }

            // Runs after both loops, so the refreshed state reflects this whole save.
            LDCSBuilder.RefreshLoadStateDictionaryByLastSave(this);
        }

        public void DeleteLoadCase(LoadCase loadCase)
        {
            Trace.AssertParameterNotNull(loadCase);
            // The case always leaves the list, but the driver removes it only when its Deleted
            // flag is set.
            this.LdcsHelper.LoadCases.Remove(loadCase);

            if (loadCase.Deleted)
            {
                HighLevelDriver.LoadCaseRemoveData(Instance().processMaster, AnalysisType.STRENGTH, loadCase.ID);
            }
        }

        private void PopulateAnalysisType()
        {
            // Items are created only on the first call; later calls reuse the saved ones.
            if (this.LdcsHelper.TaskItems.Count == 0)
            {
                this.TargetTaskCollection.Clear();
                this.LdcsHelper.TaskItems.Clear();

                Array values = Enum.GetValues(typeof(LDCSAnalysisType));
                // Loop skips None and stops before Both, so Strength and Fatigue get Index 1 and 2
                // (ticking both gives Both); the members after Both are no analysis to tick.
                for (int i = 1; i < (int)LDCSAnalysisType.Both; i++)
                {
                    var loTaskItem = new TaskItem();
                    loTaskItem.Name = values.GetValue(i).ToString();
                    loTaskItem.IsSet = false;
                    // Value is the enum value itself, which lets ComputeAnalysisType add the
                    // ticked values together.
                    loTaskItem.Value = i;
                    loTaskItem.PropertyChanged += new PropertyChangedEventHandler(Taskitem_PropertyChanged);
                    this.TargetTaskCollection.Add(loTaskItem);
                    this.LdcsHelper.TaskItems.Add(loTaskItem);
                }
            }
            else
            {
                // This restores the last saved ticks before the handlers are rewired.
                LoadManager.LoadCaseViewModel_PopulateLastSavedState(this, this.LdcsHelper.TaskItems);
                for (int i = 0; i < this.TargetTaskCollection.Count; i++)
                {
                    // Removing the handler before adding it keeps one subscription per item across
                    // repeated calls, because removing a handler that was never added does
                    // nothing.
                    this.LdcsHelper.TaskItems[i].PropertyChanged -= new PropertyChangedEventHandler(Taskitem_PropertyChanged);
                    this.LdcsHelper.TaskItems[i].PropertyChanged += new PropertyChangedEventHandler(Taskitem_PropertyChanged);

                    this.TargetTaskCollection[i].PropertyChanged -= new PropertyChangedEventHandler(Taskitem_PropertyChanged);
                    this.TargetTaskCollection[i].PropertyChanged += new PropertyChangedEventHandler(Taskitem_PropertyChanged);
                }
            }

            this.ComputeAnalysisType();
        }

        /// <summary>
        /// Any property change on an item, not only IsSet, recomputes the type.
        /// </summary>
        private void Taskitem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            this.ComputeAnalysisType();
        }

        private void ComputeAnalysisType()
        {
            int totalValue = 0;

            foreach (TaskItem taskItem in this.LdcsHelper.TaskItems)
            {
                if (taskItem.IsSet)
                {
                    totalValue += taskItem.Value;
                }
            }

            // With Strength (1) ticked alone the sum is 1. With nothing ticked the sum is 0, which
            // gives the first enum member.
            this.LdcsHelper.AnalysisType.Value = (LDCSAnalysisType)totalValue;
        }
    }
}
