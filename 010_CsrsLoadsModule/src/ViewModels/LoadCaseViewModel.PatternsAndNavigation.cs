/*
 * Builds load patterns for the chosen analysis type, prepares the load case view whenever
 * navigation arrives at it, and offers helpers for listing patterns, sending a socket request and
 * asking for confirmation. OnNavigatedTo does most of the work. It first lines the main view model
 * up with the global one and loads compartment data. It then picks the analysis type from midship
 * pre-data or the rule year and makes sure LDCS input exists. Next it hooks change events, writes
 * the input file and requests the load case. Last, it sets ribbon menu visibility and starts a
 * timer.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Runtime.CompilerServices;
using System.Windows.Documents;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities.Model;
using Csrs.DataModel.Entities;
using Csrs.LoadsModule.Views;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using AnalysisType = Csrs.DataModelEntities.Model.ModelEnum.AnalysisType;
using GlobalData = Csrs.LoadsModule.ViewModels.DACWrapperInstance;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class LoadCaseViewModel : BaseViewModel
    {
        /// <summary>
        /// GeneratePatterns
        /// </summary>
        public void GeneratePatterns(AnalysisType aType)
        {
            // Stays at its initial value for any analysis type other than LM or CSR, and that
            // value then goes to both the still water and wave bending analysis types.
            string currentCase = "";

            if (aType == AnalysisType.LM)
            {
                // Assign the load case for vertical moment
                VerMomentModel.GeneratePatterns(MainViewModel);

                // Assign the load case for torsion patterns
                TorsionModel.GeneratePatterns(MainViewModel);

                currentCase = LDCSAnalysisType.LM.ToString();
            }
            else if (aType == AnalysisType.CSR)
            {
                // CSR is recorded as the OTM LDCS analysis type, not as CSR.
                currentCase = LDCSAnalysisType.OTM.ToString();
                OMITrimPattern.LDCSRulePatterns(this, true);
            }

            // Assign the load case for still water pattern
            StillWaterModel.GeneratePatterns(GlobalData.Current.processMaster, aType, MainViewModel);
            // Still water and wave bending always receive the same analysis type string.
            StillWaterLDCSAnalysisType = currentCase;
            WaveBendingLDCSAnalysisType = currentCase;
            if (aType == AnalysisType.LM)
            {
                // LM wave bending pressure patterns are built only after the still water patterns
                // exist.
                VerticalLoadModel.WaveBendingPressure(this, true);
            }
            else if (aType == AnalysisType.CSR)
            {
                OMITrimPattern.LDCSRulePatterns(this, true);
            }

            // Runs for every analysis type, on the load case view model held by ViewModelSource
            // rather than on this instance.
            PStillWaterMGearPatternModel.LDCSRulePatterns(ViewModelSource.Current.LoadCaseViewModel);
        }

        /// <summary>
        /// Rebuilds the shared options collection from copies, so the source items never receive
        /// the OTManualOptionChanged handler. Only title, number, rule-year flag, parent number and
        /// sequence are carried over.
        /// </summary>
        private void GetRuleYearOTMLOptions(ObservableCollectionExtention<TaskItem> lmOptions)
        {
            MainViewModel.OptionsCollection.Clear();
            foreach (TaskItem item in lmOptions)
            {
                TaskItem lmOption = new TaskItem();
                lmOption.TaskTitle = item.TaskTitle;
                lmOption.TaskNumber = item.TaskNumber;
                lmOption.OptionChanged += OTManualOptionChanged;
                lmOption.IsRuleYear = item.IsRuleYear;
                lmOption.ParentTaskNumber = item.ParentTaskNumber;
                lmOption.Seq = item.Seq;
                MainViewModel.OptionsCollection.Add(lmOption);
            }
        }

        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            this.GoToActiveView("Load Case Control");
            IsModelerMenuEnabled = false;

            // Clears any option change left in progress when the view was last active.
            m_IsOptionChangeInProcess = false;

            // Hide OpenHullMenu
            LibMainRibbonMenu_OpenHullMenu = Visibility.Hidden;
            LibMainRibbonMenu_OMILMMenu = Visibility.Visible;

            // Reference comparison. When the global main view model has been replaced, modeler
            // data is refreshed before the swap. The process master is then reread from the folder
            // of the executing assembly, and ReadXML takes the path by reference.
            if (MainViewModel != GlobalData.MainViewModel)
            {
                CommonFunctions.UpdateGlobalModelerData(GlobalData.Current.processMaster);
                MainViewModel = GlobalData.MainViewModel;

                string tempPath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location);

                GlobalData.Current.processMaster = CsrsProcessMaster.ReadXML(ref tempPath);
                saveModelDataToUserFolder();
            }

            bool hasPreData = false;

            MainViewModel.LMInputPreModel.RuleYear = ProjectData.Current.RuleInput.RuleYear;

            InitializePrerequisites();

            // Uses the cached compartment data when present and loads it only when the cache is
            // null.
            CompartmentData = CompartmentDataCache.Current ?? CompartmentDataCache.Load();

            if (m_compartmentInformationModel.HasChanges)
            {
                MainViewModel.UpdateCompartmentInformation(CompartmentDataCache.Snapshot);
            }

            // SetMidshipLocationModel fills hasPreData through ref. The Excel pre-data file is
            // reset only when pre-data was found.
            if (ViewModelLocator.SetMidshipLocationModel(GlobalData.Current.processMaster, MainViewModel, ref hasPreData))
            {
                SetLoadingManualInputPreDataFromExcel();
                if (hasPreData)
                {
                    ResetLMExcelFile();
                }
            }
            else if ((int)ProjectData.Current.RuleInput.RuleYear >= (int)EnumRuleVersions.July_2020)
            {
                // Rule years are compared as integers, so any enum value ordered at or after
                // July_2020 switches a CSR or LM selection to LM.
                if (MainViewModel.LoadingManualViewModel.CurrentLDCSAnalysisType == LDCSAnalysisType.CSR || MainViewModel.LoadingManualViewModel.CurrentLDCSAnalysisType == LDCSAnalysisType.LM)
                {
                    SwitchLDCSAnalysisType(AnalysisType.LM);
                }
            }
            else if ((int)MainViewModel.LMInputPreModel.RuleYear >= (int)EnumRuleVersions.July_2020)
            {
                if (MainViewModel.LoadingManualViewModel.CurrentLDCSAnalysisType == LDCSAnalysisType.CSR || MainViewModel.LoadingManualViewModel.CurrentLDCSAnalysisType == LDCSAnalysisType.LM)
                {
                    SwitchLDCSAnalysisType(AnalysisType.LM);
                }
            }

            // A null or empty LDCS input is seeded from the previous input with no analysis type.
            if (MainViewModel.LdcsInput == null || MainViewModel.LdcsInput.Count == 0)
            {
                CommonFunctions.InitializeLdcsInput(MainViewModel.PrevLdcsInput, AnalysisType.None);
            }

            // Hook the events for LDCSInputModel class so that the output files will
            // be updated whenever LDCS model has been changed
            GlobalData.Current.processMaster.ldcsDataIntegration.AddChangedEventHandler(MainViewModel);

            // Generate data input file
            GenerateDataInputFile();

            // Run LDCS program since the parameters have been changed
            RequestLoadCase();

            // Saved again so that the user folder reflects the load case just requested.
            saveModelDataToUserFolder(); // For FEA tool

            // Cleared before LoadCaseProper, so later visits no longer count as the first one.
            GlobalData.Current.isFirstTymToLoads = false;
            LoadCaseProper();

            // The open hull menu is shown only for a DHOT double hull vessel under rule year
            // July_2020 or later. Otherwise the OMI LM menu is shown.
            if (ProjectData.Current.VesselInput.ShipType == ShipType.DHOT && ProjectData.Current.HullInput.HullType == HullType.DoubleHull && (int)ProjectData.Current.RuleInput.RuleYear >= (int)EnumRuleVersions.July_2020)
            {
                LibMainRibbonMenu_OpenHullMenu = Visibility.Visible;
                LibMainRibbonMenu_OMILMMenu = Visibility.Hidden;
            }
            else
            {
                LibMainRibbonMenu_OpenHullMenu = Visibility.Hidden;
                LibMainRibbonMenu_OMILMMenu = Visibility.Visible;
            }

            setTimer();
        }



        /// <summary>
        /// Get LDCS patterns that should be used for generating psudo input
        /// </summary>
        public void RefreshUserDefinedPatterns()
        {
            // Cleared first so that repeated calls do not accumulate duplicates.
            UserDefinedPatterns.Clear();
            // Patterns whose names are in the hide list are removed. Of the rest, only
            // user-defined patterns that were saved are listed.
            List<LoadPattern> lstFilteredPatterns = new List<LoadPattern>(MainViewModel.LstLoadPattern.Where(lp => MainViewModel.LstHidePattern.Contains(lp.LoadPatternID.Value)));
            // For example, take pattern A (hidden), B (user-defined and saved) and C (user-defined
            // but unsaved): only B is listed. LoadPatternID is read through Value, so every
            // pattern needs an ID.
            UserDefinedPatterns.AddRange(MainViewModel.LstLoadPattern.Except(lstFilteredPatterns).Where(x => x.IsUserDefined && x.IsPatternSaved));
        }

        /// <summary>
        /// Send a construct patran call to the LCML Dataservice via a socket call
        /// </summary>
        public void ConstructPatranCall()
        {
            // The hull number comes from global data at call time.
            string selectedHullNumber = GlobalData.Current.SelectedHullNumber;
            m_SocketService.ConstructPatranCall(selectedHullNumber);
        }
        
        public Boolean ConfirmLoadingManualChange()
        {
            Boolean isYes = false;

            // Only a Yes answer returns true. Any other dialog result leaves the method returning
            // false.
            if (m_dialogService.ShowDialog("Contoso CSR FEA", "Changing loading manual options would affect related load patterns. Do you wish to continue?", MessageBoxButton.YesNo, MessageBoxImage.Exclamation) == System.Windows.MessageBoxResult.Yes)
            {
                isYes = true;
            }
            return isYes;
        }
    }
}
