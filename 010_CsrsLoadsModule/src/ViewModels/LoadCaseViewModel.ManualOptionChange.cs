/*
 * Turns the manual option checkboxes in ProcessParameter.MinimumOTLoadOriginalUserOptions into one
 * combined load selection, and keeps the enabled state of those options consistent with each
 * other. It also handles leaving the view: it sends a teardown notification, swaps the model's
 * data set, and checks the input. It also refreshes which panels are enabled and visible, and
 * clears the view's collections. The same three-part test appears in several places and picks the
 * July 2020 behaviour: ship type DHOT, hull type DoubleHull, and rule version at least July_2020.
 * m_IsOptionChangeInProcess is shared state that guards the option handler against re-entry.
 */
using System;
using static Csrs.DataModelEntities.Model.ModelEnum;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model;
using Csrs.Interfaces;
using Csrs.LDCSDataAccessWrapper;
using Csrs.Modeler;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.UserinterfaceUtil;
using Infragistics.Windows.DockManager;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Regions;
using CSRSController = Csrs.LoadsModule.ViewModels.DACWrapperInstance;
using ShipType = Csrs.Common.CommonEntities.Enumeration.ShipType;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class LoadCaseViewModel : BaseViewModel
    {
        /// <summary>
        /// Builds a selection code by adding up the Value of the selected options, so each option's
        /// Value acts as a component of the sum, then passes the total to SelectOTLoading.
        /// </summary>
        private void OTManualOptionChanged(object sender, PropertyChangedEventArgs e)
        {
            int uvalue = 0;
            int lqvalue = 0;
            int lsvalue = 0;

            // Setting IsSelected or IsEnabled below can raise this change event again, and the
            // flag makes those nested calls return at once. The flag is cleared only when the
            // method reaches its end.
            if (m_IsOptionChangeInProcess)
            {
                return;
            }

            m_IsOptionChangeInProcess = true;

            // Option lists of three or more are handled index by index. A single-option list only
            // contributes option 0, and any other count leaves every component at zero.
            if ((ProcessParameter.MinimumOTLoadOriginalUserOptions).Count >= 3)
            {
                
                // When option 1 is selected, it adds nothing to the sum, and option 2 is disabled
                // unless the analysis is Fatigue.
                if ((ProcessParameter.MinimumOTLoadOriginalUserOptions)[1].IsSelected)
                {
                    var x = ApplicationUtilities.SelectedAnalysis(ProcessParameter);
                    // Compares the name of the selected analysis, so the Fatigue case leaves
                    // options 2 and 3 exactly as they are.
                    if (x.ToString() != "Fatigue")
                    {
                        if (ApplicationUtilities.SelectedShipType(CSRSController.Instance.processMaster) == ShipType.DHOT && ApplicationUtilities.SelectedHullType(CSRSController.Instance.processMaster) == HullType.DoubleHull && (int)ApplicationUtilities.SelectedSTF4Mod(CSRSController.Instance.processMaster) >= (int)EnumRuleVersions.July_2020)
                        {
                            // Under the July 2020 rules, the state of option 3 is stored in
                            // m_isPrevUnevenLoading2020 and option 2 is left selected as it is.
                            m_isPrevUnevenLoading2020 = (ProcessParameter.MinimumOTLoadOriginalUserOptions)[3].IsSelected;
                            (ProcessParameter.MinimumOTLoadOriginalUserOptions)[3].IsSelected = m_isPrevUnevenLoading2020;
                        }
                        else
                        {
                            // Under the other rules, option 2's selection is stored in
                            // m_isPrevUnevenLoading before it is forced off.
                            m_isPrevUnevenLoading = (ProcessParameter.MinimumOTLoadOriginalUserOptions)[2].IsSelected;

                            (ProcessParameter.MinimumOTLoadOriginalUserOptions)[2].IsSelected = false;
                        }

                        (ProcessParameter.MinimumOTLoadOriginalUserOptions)[2].IsEnabled = false;


                        // Option 3 is enabled only for Strength or Both analyses, and only under
                        // the July 2020 rules.
                        if (ApplicationUtilities.SelectedShipType(CSRSController.Instance.processMaster) == ShipType.DHOT && ApplicationUtilities.SelectedHullType(CSRSController.Instance.processMaster) == HullType.DoubleHull && (int)ApplicationUtilities.SelectedSTF4Mod(CSRSController.Instance.processMaster) >= (int)EnumRuleVersions.July_2020)
                        {
                            if (ApplicationUtilities.SelectedAnalysis(ProcessParameter) == LDCSAnalysisType.Both || ApplicationUtilities.SelectedAnalysis(ProcessParameter) == LDCSAnalysisType.Strength)
                            {
                                (ProcessParameter.MinimumOTLoadOriginalUserOptions)[3].IsEnabled = true;
                            }
                            else
                            {
                                (ProcessParameter.MinimumOTLoadOriginalUserOptions)[3].IsEnabled = false;
                            }
                        }
                        
                    }

                    // Option 1 being selected means it contributes zero to the sum.
                    uvalue = 0;
                }
                else
                {
                    // Inside this branch option 1 is already unselected, so only its IsEnabled
                    // flag decides whether its Value is counted and option 2 is enabled again.
                    if (!(ProcessParameter.MinimumOTLoadOriginalUserOptions)[1].IsSelected && (ProcessParameter.MinimumOTLoadOriginalUserOptions)[1].IsEnabled)
                    {
                        uvalue = (ProcessParameter.MinimumOTLoadOriginalUserOptions)[1].Value;
                        (ProcessParameter.MinimumOTLoadOriginalUserOptions)[2].IsEnabled = true;
                    }
                }

                // A selected option 0 always adds its Value, whichever branch was taken above.
                if ((ProcessParameter.MinimumOTLoadOriginalUserOptions)[0].IsSelected)
                {
                    lqvalue = (ProcessParameter.MinimumOTLoadOriginalUserOptions)[0].Value;
                }

                var ship = ApplicationUtilities.SelectedShipType(CSRSController.Instance.processMaster);
                // Under the July 2020 rules, option 3 being selected is what brings in option 2's
                // Value. Otherwise option 2's own selection decides.
                if (ship == ShipType.DHOT && ApplicationUtilities.SelectedHullType(CSRSController.Instance.processMaster) == HullType.DoubleHull && (int)ApplicationUtilities.SelectedSTF4Mod(CSRSController.Instance.processMaster) >= (int)EnumRuleVersions.July_2020)    
                {
                    if((ProcessParameter.MinimumOTLoadOriginalUserOptions)[3].IsSelected)
                    {
                        lsvalue = (ProcessParameter.MinimumOTLoadOriginalUserOptions)[2].Value;
                    }

                }
                else if ((ProcessParameter.MinimumOTLoadOriginalUserOptions)[2].IsSelected)
                {
                    lsvalue = (ProcessParameter.MinimumOTLoadOriginalUserOptions)[2].Value;
                }
            }
            else if ((ProcessParameter.MinimumOTLoadOriginalUserOptions).Count == 1 && (ProcessParameter.MinimumOTLoadOriginalUserOptions)[0].IsSelected)
            {
                    lqvalue = (ProcessParameter.MinimumOTLoadOriginalUserOptions)[0].Value;
            }

            // Example: if only option 0 is selected, the sum is option 0's Value, and that number
            // is cast directly to OTLoadingManual.
            var val = uvalue + lsvalue + lqvalue;
            if (val == 0)
            {
                // With nothing contributing, the selection is set to NAOTLMD rather than to a cast
                // of zero.
                ApplicationUtilities.SelectOTLoading(ProcessParameter.LCMinOTLoadSelection, OTLoadingManual.NAOTLMD);
            }
            else
            {
                // A sum of 5 is sent as 8, and every other sum is cast to OTLoadingManual
                // unchanged.
                if (val == 5) val = 8;
                ApplicationUtilities.SelectOTLoading(ProcessParameter.LCMinOTLoadSelection, (OTLoadingManual)val);

            }
            m_IsOptionChangeInProcess = false;

        }


        #region Navigation Functions

        /// <summary>
        /// When leaving the view, the model's data set is removed and the GUI is reset before
        /// validation. A new LoadCaseDataset is registered only if CheckLDCSInput does not throw.
        /// </summary>
        public override void OnNavigatedFrom(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            // The destruct notification goes to the socket service only when the navigation Uri
            // text differs from OTLoadCaseControlView.
            if (navigationContext.Uri.ToString() != "OTLoadCaseControlView")
            {
                StringBuilder sb = new StringBuilder("csrs_lc_control.destruct|");
                m_SocketService.SendNotification(sb.ToString());
            }
            CSRSController.Instance.processMaster.ldcsDataIntegration.RemoveDatasetWithID(ModelID);
            ResetGUIPatterns();

            try
            {
                CSRSController.Instance.processMaster.CheckLDCSInput();
            }
            catch (LDCSInputException ldcsEx)
            {
                // When validation fails, the error is shown and the method returns. No data set is
                // re-registered for ModelID, and the navigation button is left as it was.
                this.m_dialogService.ShowMessageBox(
                   "Load Case",
                   ldcsEx.Message,
                   MessageBoxButton.OK,
                   MessageBoxImage.Error,
                   null);

                return;
            }

            


            CSRSController.Instance.processMaster.ldcsDataIntegration.RegisterDataSet(new LoadCaseDataset(ModelID));
            WindowProperties.DesactivateNavigationButton(CSRSController.Instance.processMaster);
        }

        /// <summary>
        /// Delegate function to populate all attached property values
        /// with entities as per currently selected model
        /// </summary>
        /// <param name="modelID"></param>
        public override void OnModelActivated(int modelID)
        {
            // Raises the FEModelType change first so that bindings refresh before ShowGUIList
            // fills the lists for the new model.
            RaisePropertyChanged("FEModelType");
            ShowGUIList(modelID);
        }
        #endregion

        /// <summary>
        /// A panel is enabled only when the analysis type covers it and its load pattern list is
        /// not empty. Example: a Strength analysis with no strength patterns leaves both panels
        /// disabled.
        /// </summary>
        private void RefreshIsEnabled()
        {
            bool fatigueHasLoadPattern = ProcessParameter.LoadPatternsForFatigue.Any();
            bool strHasLoadPattern = ProcessParameter.LoadPatternsForStrength.Any();            

            bool isStatOrStrength = ApplicationUtilities.SelectedAnalysis(ProcessParameter).Equals(LDCSAnalysisType.Strength) || ApplicationUtilities.SelectedAnalysis(ProcessParameter).Equals(LDCSAnalysisType.Both);
            bool isFatFatSTr = ApplicationUtilities.SelectedAnalysis(ProcessParameter).Equals(LDCSAnalysisType.Fatigue) || ApplicationUtilities.SelectedAnalysis(ProcessParameter).Equals(LDCSAnalysisType.Both);

            IsStrengthEnabled = isStatOrStrength && strHasLoadPattern;
            IsFatigueEnabled = isFatFatSTr && fatigueHasLoadPattern;

            var ship = ApplicationUtilities.SelectedShipType(CSRSController.Instance.processMaster);
            // Exactly one of the two manual selection areas is Visible: the OT area under the July
            // 2020 rules, and the default area otherwise.
            if (ship == ShipType.DHOT && ApplicationUtilities.SelectedHullType(CSRSController.Instance.processMaster) == HullType.DoubleHull && (int)ApplicationUtilities.SelectedSTF4Mod(CSRSController.Instance.processMaster) >= (int)EnumRuleVersions.July_2020)
            {
                this.IsVisibleOTManualSelection = Visibility.Visible;
                this.IsVisibleDefaultManualSelection = Visibility.Hidden;
            }
            else
            {
                this.IsVisibleOTManualSelection = Visibility.Hidden;
                this.IsVisibleDefaultManualSelection = Visibility.Visible;
            }
        }

        /// <summary>
        /// Clears the load case and pattern selections in processMaster, then empties whichever
        /// view collections exist. Collections that are null are skipped.
        /// </summary>
        private void ResetGUIPatterns()
        {
            CSRSController.Instance.processMaster.ResetLoadCaseSelection();
            ApplicationUtilities.DeselectAllPattern(CSRSController.Instance.processMaster);

            if (FE_Models != null)
                FE_Models.Clear();
            if (LoadPatternForStrength != null)
                LoadPatternForStrength.Clear();
            if (ImageList != null)
                ImageList.Clear();
            if (ArrLoadCase != null)
                ArrLoadCase.Clear();
            if (LoadPatternForFatigue != null)
                LoadPatternForFatigue.Clear();

            // For Both, selectedAnalysisType ends up holding FATIGUE, because the second
            // assignment replaces the first. Any other analysis value leaves the field unchanged.
            if (ApplicationUtilities.SelectedAnalysis(ProcessParameter) == LDCSAnalysisType.Strength)
            {
                this.selectedAnalysisType = AnalysisType.STRENGTH;
            }
            else if (ApplicationUtilities.SelectedAnalysis(ProcessParameter) == LDCSAnalysisType.Both)
            {
                this.selectedAnalysisType = AnalysisType.STRENGTH;
                this.selectedAnalysisType = AnalysisType.FATIGUE;
            }
            else if (ApplicationUtilities.SelectedAnalysis(ProcessParameter) == LDCSAnalysisType.Fatigue)
            {
                this.selectedAnalysisType = AnalysisType.FATIGUE;
            }
        }
    }
}
