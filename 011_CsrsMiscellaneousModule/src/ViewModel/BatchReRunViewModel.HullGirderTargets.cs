/*
 * Computes hull girder targets for the current load case by passing project, ship, load case,
 * tank, frame and bulkhead data to a rule-engine wrapper, then turns its result rows into grid
 * entries. CalculateHGTsFromRuleEngine fills the shared m_TGTData list and sets m_IsMidshipModel.
 * MapRuleEngineDataToGUIList reads both, so within one load case it has to run after the
 * calculation. HulgriderTargetCalculate runs a fixed sequence of batch steps and logs any
 * exception instead of rethrowing it. CalculationCompleted fills the report grid, raises the
 * completion flag and then closes the calculation.
 */
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.Interfaces;
using Csrs.LDCSDataAccessWrapper;
using Infragistics.Documents.Excel;
using Microsoft.Practices.Prism.PubSubEvents;
using Microsoft.Practices.Unity;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using Csrs.Common.Base;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Csrs.DataModel.Provider;
using ModelType = Csrs.Common.CommonEntities.ModelType;

namespace Csrs.MiscellaneousModule.ViewModel
{
    public partial class BatchReRunViewModel : BaseViewModel
    {
        /// <summary>
        /// Returns the code from Execute. A non-zero code shows the Fatal message. A zero code with
        /// no result rows shows the same message. m_TGTData is replaced and filled in both cases,
        /// and the wrapper is disposed before returning.
        /// </summary>
        private int CalculateHGTsFromRuleEngine()
        {
            ManagedHGDTarget mngdTGTObj = new ManagedHGDTarget();

            ProjectModel projectModel = _projectDataProvider.ProjectModel;
            PrincipleParticularsModel principleParticularsModel = _projectDataProvider.PrincipleParticularsModel;

            // This flag later decides whether MapRuleEngineDataToGUIList copies single midship
            // moments or per-component moment tables.
            m_IsMidshipModel = (_loadCaseDataProvider.GetModelType(_projectDataProvider.Model.FilePath) == ModelType.Midship);

            mngdTGTObj.setShipData(principleParticularsModel, projectModel, (int)_loadCaseDataProvider.GetModelType(_projectDataProvider.Model.FilePath));

            LoadCaseControlModel loadCaseControlModel = _LoadCaseControlModel;
            mngdTGTObj.setloadcase(loadCaseControlModel.Draft, loadCaseControlModel.TPC.Value);

            // Only tanks whose IsDeleted flag is false reach the rule engine.
            mngdTGTObj.setCompartment(Csrs.DataModel.Provider.TankDataProvider.Instance.Tanks.Where(x => x.IsDeleted == false).ToList());
            mngdTGTObj.setFrames(Csrs.DataModel.Provider.FrameDataProvider.Instance.Frames.ToList());

            // DHOT ships pass the same bulkhead frame list through a separate setter; every other
            // ship type uses setBhdFrames.
            if (projectModel.ShipType == ShipType.DHOT)
            {
                mngdTGTObj.setBhdFramesDHOT(Csrs.DataModel.Provider.BhdFrameDataProvider.Instance.BHDFrames.ToList());
            }
            else
            {
                mngdTGTObj.setBhdFrames(Csrs.DataModel.Provider.BhdFrameDataProvider.Instance.BHDFrames.ToList());
            }

            mngdTGTObj.SetPermissibleData(Csrs.DataModel.Provider.MidShipLoadingConditionDataProvider.Instance.GetMidShipPermissibleData(BMInputType.M),
                Csrs.DataModel.Provider.LoadCaseDataProvider.Instance.GetModelType());

            // The model's longitudinal extent is taken from the X coordinates of the frames
            // numbered FrameMin and FrameMax.
            mngdTGTObj.setModelXMinXMax(Csrs.DataModel.Provider.FrameDataProvider.Instance.GetFrameByNumber(_projectDataProvider.Model.FrameMin).XCoordinate,
                                             Csrs.DataModel.Provider.FrameDataProvider.Instance.GetFrameByNumber(_projectDataProvider.Model.FrameMax).XCoordinate);

            mngdTGTObj.setFrmProp(Csrs.DataModel.Provider.FrameSpaceDataProvider.Instance.BulkReRunExecute());
            mngdTGTObj.SetModelPath(Csrs.DataModel.Provider.LoadCaseDataProvider.Instance.GetModelPath(this));

            // Every setter above has to be called before Execute, because it works only with the
            // data the wrapper received.
            int result = mngdTGTObj.Execute();

            if (result != 0)
            {
                // Dispatcher.Invoke shows the message box on the UI thread and blocks this method
                // until that delegate returns.
                Application.Current.Dispatcher.Invoke(delegate
                {
                    _messageBoxDataProvider.Show(string.Format(Resource_EN_GB.Localization.Fatal), Application.Current.MainWindow, true, false, false, false, false, false, false, false);
                });
            }
            // A fresh list on every run ensures that rows from an earlier load case are not mixed
            // into this result.
            m_TGTData = new List<RuleEngineHGT>();

            mngdTGTObj.PopulateTGTData(m_TGTData);

            // The empty-result check applies only to a successful run, so a failed run does not
            // show the Fatal message twice.
            if (result == 0)
            {
                if (m_TGTData == null || m_TGTData.Count <= 0)
                {
                    Application.Current.Dispatcher.Invoke(delegate
                    {
                        _messageBoxDataProvider.Show(string.Format(Resource_EN_GB.Localization.Fatal), Application.Current.MainWindow, true, false, false, false, false, false, false, false);
                    });
                }
            }
            mngdTGTObj.Dispose();
            return result;
        }

        /// <summary>
        /// Runs PopulateReportIntoGrid through ExtensionMethods.Run, marks the calculation
        /// complete, then asks for user confirmation before EndCalculation, in that order.
        /// </summary>
        private void CalculationCompleted()
        {
            ExtensionMethods.Run(_reportProvider.PopulateReportIntoGrid);
            IsCalculationCompleted = true;
            UserConfirmation();
            EndCalculation();
        }

        /// <summary>
        /// The steps depend on their order: the draft is set before the grid is assigned, the data
        /// is re-run and saved, then exported to CSV. An exception in any step skips the remaining
        /// steps and is only written to the log with high priority.
        /// </summary>
        private void HulgriderTargetCalculate()
        {
            try
            {
                SetDraft();
                SetAssignHGTDataGrid();
                ReRunAndSaveHGTData();
                SaveHGTDataToCSVFile();
            }
            catch (Exception ex)
            {
                _logProvider.WriteEvent("Error : Batch Re-run Hulgrider Target Calculate " + ex.Message, EnumCategory.Database, EnumPriority.High);
            }
        }

        /// <summary>
        /// Builds one HullGirderTarget per rule-engine row under the active HGT. When
        /// updateDefaults is true, each value is also copied into its Default field. When it is
        /// false, the Default fields stay as GetNewHGT created them.
        /// </summary>
        private void MapRuleEngineDataToGUIList(bool updateDefaults = true)
        {
            var activeHGT = _miscellaneousProvider.GetActiveHGT();

            // Creates the collection when it is missing so that the Add calls below have a target.
            if (activeHGT.HullGirderTargets == null)
            {
                activeHGT.HullGirderTargets = new ObservableCollectionExtention<HullGirderTarget>();
            }

            activeHGT.LCID.Value = LoadCaseDataProvider.Instance.CurrentLoadCaseId.Value;

            foreach (RuleEngineHGT item in m_TGTData)
            {
                var newHGT = _miscellaneousProvider.GetNewHGT();

                // HasChanged stays true while the values are written and is cleared at the end,
                // once ResetCalculationStatus has run.
                newHGT.HasChanged = true;
                newHGT.LCID.Value = LoadCaseDataProvider.Instance.CurrentLoadCaseId.Value;
                newHGT.Frame = item.frame;
                newHGT.IsCalculated = true;

                if (m_IsMidshipModel)
                {
                    if (updateDefaults)
                    {
                        newHGT.DefaultBSWCSW.Value = item.MidshipBendingMomentSW;
                        newHGT.DefaultBSWCWV.Value = item.MidshipBendingMomentWV;
                    }

                    newHGT.BSWCWV.Value = item.MidshipBendingMomentWV;
                    newHGT.BSWCSW.Value = item.MidshipBendingMomentSW;
                }
                else
                {
                    // A new collection is requested for each row, so rows never share moment
                    // lists.
                    ObservableCollectionExtention<BendingMoment> bendingMoments = _miscellaneousProvider.GetBendingMoments();

                    // A row without still-water moments is skipped entirely. It is not added to
                    // HullGirderTargets, and its shear, AIT, AIW and deflection values are never
                    // copied.
                    if (item.StillWaterBendingMoment == null || !item.StillWaterBendingMoment.Any())
                    {
                        continue;
                    }

                    foreach (KeyValuePair<int, double> bendingItem in item.StillWaterBendingMoment)
                    {
                        BendingMoment newBendingMoment = _miscellaneousProvider.GetNewBendingMoment();
                        // Each dictionary entry maps a component id to a moment. For example, {3,
                        // 1250.0} becomes a BendingMoment with ComponentID 3 and Moment 1250.0,
                        // and also DefaultBM 1250.0 when updateDefaults is true.
                        newBendingMoment.ComponentID.Value = bendingItem.Key;

                        if (updateDefaults)
                        {
                            newBendingMoment.DefaultBM.Value = bendingItem.Value;
                        }
                        newBendingMoment.Moment.Value = bendingItem.Value;
                        newBendingMoment.HGTID = item.HGTID;
                        bendingMoments.Add(newBendingMoment);
                    }
                    newHGT.BendingMomentsSW = bendingMoments;

                    ObservableCollectionExtention<BendingMoment> bendingMoments1 = _miscellaneousProvider.GetBendingMoments();

                    // If the wave-moment table is empty, the row is dropped here even though its
                    // still-water moments were already attached to newHGT.
                    if (item.SwbdBendingMomentWV == null || !item.SwbdBendingMomentWV.Any())
                    {
                        continue;
                    }

                    foreach (KeyValuePair<int, double> bendingItem in item.SwbdBendingMomentWV)
                    {
                        BendingMoment newBendingMoment = _miscellaneousProvider.GetNewBendingMoment();
                        newBendingMoment.ComponentID.Value = bendingItem.Key;

                        if (updateDefaults)
                        {
                            newBendingMoment.DefaultBM.Value = bendingItem.Value;
                        }
                        newBendingMoment.Moment.Value = bendingItem.Value;
                        newBendingMoment.HGTID = item.HGTID;
                        bendingMoments1.Add(newBendingMoment);
                    }
                    newHGT.BendingMomentsWV = bendingMoments1;
                    // BendingMoments refers to the same collection object as BendingMomentsSW, not
                    // to a copy.
                    newHGT.BendingMoments = bendingMoments;
                }

                if (updateDefaults)
                {
                    newHGT.DefaultTSWCSW.Value = item.StillWaterShearForce;
                }
                newHGT.TSWCSW.Value = item.StillWaterShearForce;

                if (updateDefaults)
                {
                    newHGT.DefaultTSWCWV.Value = item.SwbdShearForceWV;
                }
                newHGT.TSWCWV.Value = item.SwbdShearForceWV;

                newHGT.HGTID.Value = item.HGTID;

                if (updateDefaults)
                {
                    newHGT.DefaultAIT.Value = item.HbmAIT;
                }
                newHGT.AIT.Value = item.HbmAIT;

                if (updateDefaults)
                {
                    newHGT.DefaultAIW.Value = item.HbmAIW;
                }
                newHGT.AIW.Value = item.HbmAIW;

                if (updateDefaults)
                {
                    newHGT.DefaultDeflection.Value = item.Deflection;
                }
                newHGT.Deflection.Value = item.Deflection;

                if (updateDefaults)
                {
                    newHGT.DefaultSEQTSHR.Value = item.SequentialShear;
                }
                newHGT.SEQTSHR.Value = item.SequentialShear;

                if (updateDefaults)
                {
                    newHGT.DefaultSW_TSWC.Value = item.SW_TSWC;
                }
                newHGT.SW_TSWC.Value = item.SW_TSWC;

                if (updateDefaults)
                {
                    newHGT.DefaultWV_TSWC.Value = item.WV_TSWC;
                }
                newHGT.WV_TSWC.Value = item.WV_TSWC;

                if (updateDefaults)
                {
                    newHGT.DefaultSW_BSWC.Value = item.SW_BSWC;
                }
                newHGT.SW_BSWC.Value = item.SW_BSWC;

                if (updateDefaults)
                {
                    newHGT.DefaultWV_BSWC.Value = item.WV_BSWC;
                }
                newHGT.WV_BSWC.Value = item.WV_BSWC;

                // Called only after every value and default has been set.
                newHGT.ResetCalculationStatus();

                newHGT.HasChanged = false;

                activeHGT.HullGirderTargets.Add(newHGT);
            }

            // Removes any existing entry for the current load case id first, so this method leaves
            // exactly one active target for that load case in the grid source.
            GridSource.ActiveTargets.Remove(x => x.LCID.Value == LoadCaseDataProvider.Instance.CurrentLoadCaseId.Value);

            GridSource.ActiveTargets.Add(activeHGT);

            StructuralResultsViewModel producedItem = _miscellaneousProvider.GetStructuralResultsViewModelInstance;

            // Publishes LoadHullGirderTarget with the structural results view model so that
            // subscribers can reload the targets just added.
            _eventAggregatorProvider.PublishEvent<LoadHullGirderTarget>(producedItem);
        }
    }
}
