/*
 * Supplies the hull girder loads view model with sample rule-engine inputs, balancing and loading
 * database reads, load-case selection state, and a UI-thread chart refresh. SimulateRE fills a
 * BalancingDTO with fixed lists and replaces m_ReHGTsSim with 20 generated RuleEngineHGT records.
 * UpdateSelectedComponents and IsOneLoadCaseSelected scan both the LoadCollection and
 * HoldForLoadViewCheckList display cases; the former recomputes the shared flags
 * m_OneLoadCaseSelected and m_OnePlotSelected, which set CanDisplayGraph. CheckIfLoadsDataPresent
 * maps the analysis type to the direct/simplified flags and then calls LoadCasesDataFound, which
 * queries the balancing database once per load case. It also reports or clears a validation error
 * keyed by "AnalysisType" plus modelBasedRemKey.
 */
using System;
using TORNENO.RuleEngineWrapper;
using System.Collections.Generic;
using Csrs.DataModelEntities.Model;
using System.Linq;
using System.Collections.ObjectModel;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Logging;
using System.Windows.Shell;
using System.Windows;
using Microsoft.Practices.Prism.Regions;
using Infragistics;
using Csrs.LDCSDataAccessWrapper;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Interfaces;
using Csrs.Common.Base;
using Csrs.UserinterfaceUtil;
using Csrs.DataModel.Entities;
using Csrs.Common;
using DataAccess = TORNENO.RuleEngineWrapper.DAC.DataAccess;

namespace Csrs.LoadsModule.ViewModels {
    public partial class HullGirderLoadsViewModel : BaseViewModel {
        /// <summary>
        /// Simulate the RE values for the 3 left(minus) and 3rd right(plus) positions for HGT view.
        /// </summary>
        private void SimulateRE(BalancingDTO dto)
        {
            // Simulate Mf
            dto.MfNA = (new List<double> { 0, -842630.00, -927728.00, -984383.00, -995915.00, 0 });

            // Simulate Temp
            dto.TempL = new List<double> { 0.125, 0.1259, 0.135, 0.14, 0.145, 0.15 };
            // Each Temp list holds six entries, one per position, lining up index for index with
            // the six MfNA values above, whose first and last entries are zero.
            dto.TempR = new List<double> { 0.126, 0.1259, 0.135, 0.14, 0.145, 0.15 };
            dto.TempDiffLa = new List<double> { 0.127, 0.1259, 0.135, 0.14, 0.145, 0.15 };
            dto.TempDiffRa = new List<double> { 0.128, 0.1259, 0.135, 0.14, 0.145, 0.15 };
            dto.TempDiffPa = new List<double> { 0.129, 0.1259, 0.135, 0.14, 0.145, 0.15 };
            dto.TempDiffLb = new List<double> { 0.125, 0.1259, 0.135, 0.14, 0.145, 0.15 };
            dto.TempDiffRb = new List<double> { 0.125, 0.1259, 0.135, 0.14, 0.145, 0.15 };
            // TempRef is the only integer list; its six values still follow the same positional
            // order as the double lists.
            dto.TempRef = new List<int> { 49, 58, 61, 64, 66, 74 };
            dto.TempEffLa = new List<double> { 0.140, 0.1359, 0.145, 0.15, 0.155, 0.16 };
            dto.TempEffRa = new List<double> { 0.125, 0.1259, 0.135, 0.14, 0.145, 0.15 };
            dto.TempEffPa = new List<double> { 0.125, 0.1259, 0.135, 0.14, 0.145, 0.15 };
            dto.TempEffLb = new List<double> { 0.125, 0.1259, 0.135, 0.14, 0.145, 0.15 };

            // Records are collected here and assigned to m_ReHGTsSim only after all 20 are built,
            // so the field switches to the complete list in one step.
            List<RuleEngineHGT> tempList = new List<RuleEngineHGT>();

            // i runs from 0 to 19, so Idx values are 1 to 20.
            for (int i = 0; i < 20; i++)
            {
                RuleEngineHGT tempHGTObj = new RuleEngineHGT();
                // HGT.Idx
                tempHGTObj.Idx = i + 1;

                // HGT.UnbalW
                tempHGTObj.UnballastWeight = 20;

                // HGT.UnbalCgNA
                tempHGTObj.UnballastCgNA = 30;

                // HGT.CustomPtNA
                tempHGTObj.CustomPointNA = 50;

                // HGTLdcfA
                tempHGTObj.HgtLdcfA = 45.14f;

                //HGTAN
                tempHGTObj.A = "A";

                //HGTCN
                tempHGTObj.C = "C";

                //HGTDN
                tempHGTObj.D = "N";

                //HGTHN
                tempHGTObj.H = "N";

                // Every generated record gets the same fixed weights, points, factor and flags;
                // only Idx and BallastCalculation vary with i.
                tempHGTObj.ZeroGirderBallast = false;

                // Each record gets new list instances rather than a shared one, so changing one
                // record's list does not affect the others.
                tempHGTObj.BalladstLevelList = new List<KeyValuePair<int, double>>();
                tempHGTObj.BalladstLevelList.Add(new KeyValuePair<int, double>(11, 30.3));
                tempHGTObj.BalladstLevelList.Add(new KeyValuePair<int, double>(15, 50.5));
                tempHGTObj.BalladstLevelList.Add(new KeyValuePair<int, double>(20, 60.6));
                tempHGTObj.BalladstLevelList.Add(new KeyValuePair<int, double>(25, 69.69));

                // The volume list uses the same four keys (11, 15, 20, 25) as the level list, so
                // entries pair up by key.
                tempHGTObj.BalladstVolumeList = new List<KeyValuePair<int, double>>();
                tempHGTObj.BalladstVolumeList.Add(new KeyValuePair<int, double>(11, 35));
                tempHGTObj.BalladstVolumeList.Add(new KeyValuePair<int, double>(15, 55));
                tempHGTObj.BalladstVolumeList.Add(new KeyValuePair<int, double>(20, 65));
                tempHGTObj.BalladstVolumeList.Add(new KeyValuePair<int, double>(25, 75));
                
                // i % 3 == 0 holds for i = 0, 3, 6, 9, 12, 15, 18, so seven records (Idx 1, 4, …,
                // 19) get "Method 1" and the other thirteen get "Method 2".
                if (i%3==0)
                {
                    tempHGTObj.BallastCalculation = "Method 1";
                }
                else
                {
                    tempHGTObj.BallastCalculation = "Method 2";
                }

                tempList.Add(tempHGTObj);
            }
            m_ReHGTsSim = tempList;
        }

        private void GetAfterAdjustmentData(BalancingDTO dto)
        {
            // The DTO is filled only when openBalDB reports success; closeBalDB runs whether or
            // not the open succeeded.
            DataAccess dbDateAccess = new DataAccess();
            if (dbDateAccess.openBalDB())
            {
                dbDateAccess.getBalData(dto);
            }
            dbDateAccess.closeBalDB();
        }
        //Method to Get Actual Bal Data
        private void GetPreAdjustmentData(BalancingDTO dto)
        {
            // Mirrors GetAfterAdjustmentData, but uses the loading database calls openLtgDB,
            // getLtgData and closeLtgDB.
            DataAccess dbDateAccess = new DataAccess();
            if (dbDateAccess.openLtgDB())
            {
                dbDateAccess.getLtgData(dto);
            }
            dbDateAccess.closeLtgDB();
        }

        /// <summary>
        /// All three optional arguments must be non-null for a selection change to be applied; with
        /// no arguments the method only rescans and recomputes the flags. For example, (type, name,
        /// true) marks every data point matching both the value type and the name as selected, in
        /// both collections.
        /// </summary>
        public void UpdateSelectedComponents(ComponentValueType? type = null, ComponentNames? name = null, bool? selected = null)
        {
            // Both flags are cleared first so a value left over from an earlier scan cannot keep
            // CanDisplayGraph true.
            m_OneLoadCaseSelected = m_OnePlotSelected = false;
            bool bAnalysisTypeNotSelected = false;
            if (LoadCaseControlModel != null)
            {
                // When either analysis type is selected, this local becomes true, and at the end
                // it alone is enough to make CanDisplayGraph true.
                if (LoadCaseControlModel.IsSimplifiedAnalysisSelected || LoadCaseControlModel.IsDirectAnalysisSelected)
                {
                    bAnalysisTypeNotSelected = true;
                }

                if (LoadCaseControlModel.LoadCollection?.DisplayLoadCases != null && LoadCaseControlModel.LoadCollection.DisplayLoadCases.Count > 0)
                {
                    foreach (var loadCase in LoadCaseControlModel.LoadCollection.DisplayLoadCases)
                    {
                        if (loadCase.IsLoadActive)
                        {
                            m_OneLoadCaseSelected = true;
                        }
                        // The loop visits every data point even after the flags are set, because
                        // it must also apply the requested selection to every match.
                        foreach (var dataPoint in loadCase.DataPoints)
                        {
                            if (type != null && name != null && selected != null)
                            {
                                if (dataPoint.ValueType == type && dataPoint.Name == name)
                                {
                                    dataPoint.IsSelected = (bool)selected;
                                }
                            }
                            if (dataPoint.IsSelected)
                            {
                                m_OnePlotSelected = true;
                            }
                        }
                    }
                }

                // This repeats the same scan and selection update for the hold list, so a match in
                // either collection counts toward the flags.
                if (LoadCaseControlModel.HoldForLoadViewCheckList?.DisplayLoadCases != null && LoadCaseControlModel.HoldForLoadViewCheckList.DisplayLoadCases.Count > 0)
                {
                    foreach (var loadCase in LoadCaseControlModel.HoldForLoadViewCheckList.DisplayLoadCases)
                    {
                        if (loadCase.IsLoadActive)
                        {
                            m_OneLoadCaseSelected = true;
                        }
                        foreach (var dataPoint in loadCase.DataPoints)
                        {
                            if (type != null && name != null && selected != null)
                            {
                                if (dataPoint.ValueType == type && dataPoint.Name == name)
                                {
                                    dataPoint.IsSelected = (bool)selected;
                                }
                            }
                            if (dataPoint.IsSelected)
                            {
                                m_OnePlotSelected = true;
                            }
                        }
                    }
                }

                // Example with no analysis type selected: an active load case plus one selected
                // point gives true; an active case with no selected point gives false.
                LoadCaseControlModel.CanDisplayGraph = (m_OneLoadCaseSelected && m_OnePlotSelected) || bAnalysisTypeNotSelected;
            }
        }

        /// <summary>
        /// Checks if at least one load case is selected
        /// </summary>
        /// <returns>True if at least one load case is active</returns>
        private Boolean IsOneLoadCaseSelected()
        {
            // Unlike UpdateSelectedComponents, this dereferences LoadCaseControlModel without a
            // null check, so it needs a non-null model. It stops at the first active case and
            // returns false when both collections are null or empty.
            if (LoadCaseControlModel.LoadCollection?.DisplayLoadCases != null && LoadCaseControlModel.LoadCollection.DisplayLoadCases.Count > 0)
            {
                foreach (var loadCase in LoadCaseControlModel.LoadCollection.DisplayLoadCases)
                {
                    if (loadCase.IsLoadActive)
                    {
                        return true;
                    }
                }
            }
            if (LoadCaseControlModel.HoldForLoadViewCheckList?.DisplayLoadCases != null && LoadCaseControlModel.HoldForLoadViewCheckList.DisplayLoadCases.Count > 0)
            {
                foreach (var loadCase in LoadCaseControlModel.HoldForLoadViewCheckList.DisplayLoadCases)
                {
                    if (loadCase.IsLoadActive)
                    {
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Checks if atleast one LC is having Load data. Changes the Banner text accordingly. 
        /// </summary>
        private bool CheckIfLoadsDataPresent()
        {
            // The analysis type is read from the service's model, while the selection flags are
            // written through the view model's LoadCaseControlModel property.
            m_logger.Log("Checking if Load Data Exists in HullGirderLoadsViewModel started", Category.Debug, Priority.Medium);
            LoadCaseControlModel loadCaseControlModel = Services.LoadsDataService.LoadCaseControlModel;
            // ACROSS_BHD selects direct analysis and checks SelectableLoadCases; WITHIN_BHD
            // selects simplified analysis and checks DisplayLoadCases; BOTH_BHD selects both and
            // checks the two lists together.
            if (loadCaseControlModel.AnalysisType == LDCSAnalysisType.ACROSS_BHD)
            {
                // Any earlier "no analysis type" error is cleared before the flags are set, so a
                // valid type removes the warning.
                RemoveAnalysisTypeError();
                LoadCaseControlModel.IsDirectAnalysisSelected = true;
                LoadCaseControlModel.IsSimplifiedAnalysisSelected = false;
                LoadCaseControlModel.HoldForLoadViewCheckList.CheckComponentSelected = true;
                return LoadCaseControlModel.LoadCollection != null && LoadCasesDataFound(loadCaseControlModel.SelectableLoadCases);
            }	
            else if (loadCaseControlModel.AnalysisType == LDCSAnalysisType.WITHIN_BHD)
            {
                RemoveAnalysisTypeError();
                LoadCaseControlModel.IsSimplifiedAnalysisSelected = true;
                LoadCaseControlModel.IsDirectAnalysisSelected = false;
                LoadCaseControlModel.HoldForLoadViewCheckList.CheckComponentSelected = false;
                return LoadCaseControlModel.LoadCollection != null && LoadCasesDataFound(loadCaseControlModel.DisplayLoadCases);
            }	
            else if (loadCaseControlModel.AnalysisType == LDCSAnalysisType.BOTH_BHD)
            {
                RemoveAnalysisTypeError();
                LoadCaseControlModel.IsSimplifiedAnalysisSelected = true;
                LoadCaseControlModel.IsDirectAnalysisSelected = true;
                // The combined collection holds the selectable cases followed by the display
                // cases, so its count is the sum of both.
                ObservableCollection<LoadCase> combinedCases = new ObservableCollection<LoadCase>();
                combinedCases.AddRange(loadCaseControlModel.SelectableLoadCases);
                combinedCases.AddRange(loadCaseControlModel.DisplayLoadCases);
                LoadCaseControlModel.HoldForLoadViewCheckList.CheckComponentSelected = true;
                return LoadCaseControlModel.LoadCollection != null && LoadCasesDataFound(combinedCases);
            }
            else
            {
                // With no recognised analysis type, both flags are cleared, an error is reported,
                // and execution falls through to return false.
                LoadCaseControlModel.IsSimplifiedAnalysisSelected = false;
                LoadCaseControlModel.IsDirectAnalysisSelected = false;
               
                // The key built here is the same string RemoveAnalysisTypeError searches for, so a
                // later call with a valid type removes this error.
                DataService.Current.ReportError(DataService.Current.createErrorObject("AnalysisType" + modelBasedRemKey, string.Empty, "No Analysis Type Selected in Local Loads", "HullGirderLoadsModel", GetType().Name, false,
                    EnumErrorType.BUSINESS, EnumErrorCategory.BUSINESS, null, GetType().Name, null, GuidResources.Instance.GuidHullGirderLoadsModalViewCanvasLoadsViewVerticalScrollBar.ToString()));
            }

            return false;
        }

        private void RemoveAnalysisTypeError()
        {
            // Matching uses Contains on the key, and only the first matching error is removed per
            // call.
            var existingError = DataService.ValidationErrors.FirstOrDefault(x => x.Key.Contains("AnalysisType" + modelBasedRemKey));
            if (existingError != null)
            {
                DataService.Current.RemoveError(existingError);
            }
        }

        /// <summary>
        /// Checks if Load Data is found for ALL provided Load Cases
        /// </summary>
        /// <param name="loadCases">Selectable LoadCases</param>
        /// <returns>True If Data is Found, False Otherwise</returns>
        private bool LoadCasesDataFound(ObservableCollection<LoadCase> loadCases)
        {
            // The result starts as true and is set to false by any case without data or by an
            // exception.
            bool isLCDataPresent = true;
            int numCases = 0;
            try
            {
                if (LoadCaseControlModel != null && LoadCaseControlModel.LoadCollection != null && LoadCaseControlModel.LoadCollection.DisplayLoadCases != null && LoadCaseControlModel.LoadCollection.DisplayLoadCases.Count > 0)
                    numCases += LoadCaseControlModel.LoadCollection.DisplayLoadCases.Count;

                if (LoadCaseControlModel.HoldForLoadViewCheckList?.DisplayLoadCases != null && LoadCaseControlModel.HoldForLoadViewCheckList.DisplayLoadCases.Count > 0)
                    numCases += LoadCaseControlModel.HoldForLoadViewCheckList.DisplayLoadCases.Count;

                // The given cases must equal, in number, the LoadCollection and hold-list display
                // cases together. With 4 and 2 display cases, a 6-case input goes on to the
                // database, while a 5-case input returns false without touching it.
                if (loadCases.Count != numCases)
                {
                    return false;
                }

                // One balancing connection and one DTO are reused for every case; only LoadCaseId
                // is overwritten before each getBalData call.
                DataAccess dbDateAccess = new DataAccess();
                dbDateAccess.openBalDB();
                BalancingDTO dto = Hydration.BalancingUnitOptimizer();
                if (loadCases != null && loadCases.Count > 0)
                {
                    foreach (LoadCase lc in loadCases)
                    {
                        // A nonzero return from getBalData counts as missing data. The loop does
                        // not stop, so every case is queried and a single miss makes the result
                        // false.
                        dto.LoadCaseId = lc.LoadCaseId;
                        //get only load data with existing load cases
                        if (0 != dbDateAccess.getBalData(dto))
                        {
                            isLCDataPresent = false;
                        }
                    }
                    dbDateAccess.closeBalDB();
                    return isLCDataPresent;
                }
                else
                    return false;
            }
            catch (Exception)
            {
                // Any exception during the counts or the queries is turned into a false result
                // instead of being rethrown.
                isLCDataPresent = false;
            }
            return isLCDataPresent;
        }

        /// <summary>
        /// Refreshes the UI for Multi Plot.
        /// </summary>
        private void RefreshOnUI()
        {
            // Dispatcher.Invoke runs RefreshCharts synchronously on the UI thread, so this can be
            // called from a background thread and the "ended" log is written only after the charts
            // have refreshed.
            m_logger.Log("Refreshing Charts in HullGirderLoadsViewModel started", Category.Debug, Priority.Medium);
            Application.Current.Dispatcher.Invoke((Action)(() =>
                  {
                      RefreshCharts();
                  }));
            m_logger.Log("Refreshing Charts in HullGirderLoadsViewModel ended", Category.Debug, Priority.Medium);
        }
    }
}
