/*
 * Sets up the yielding evaluation screen's option lists and default choices, and turns
 * reference-coordinate and display-range picks into enable flags. It runs the yield calculation
 * behind a progress bar and sends a stress-plot request over the socket service. OnYieldingCheck
 * first checks for the model's .xdb file. The progress bar then runs CalculateYielding, and
 * ContinueWithAfterYieldingCheck posts the plot set-up to the dispatcher. Load cases are passed
 * from LoadCases to LoadCasesList, then to the combo list built by PopulateSelectedLoadCasesIDs,
 * and on into the pipe-delimited segment from ConstructLoadCases. Every step reads or writes the
 * shared m_YieldingEvalutation model.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.IO;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.StrengthAssessmentModule.Views;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities.Model.Stage2Model.SolutionModel;
using FEDataModel = Csrs.DataModel.Entities.FEDataModel;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Events;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;

using LoadCaseXDBAccessor = Csrs.DataModel.Accessor.LoadCaseXDBAccessor;
using Infragistics.Windows.Controls;
using ModelType = Csrs.Common.CommonEntities.ModelType;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class YieldingEvaluationViewModel : BaseViewModel
    {
        /// <summary>
        /// The component default depends on whether m_YieldingEvalutation is null or empty. In that
        /// case it is the normalised yield factor and the controls are made visible; otherwise it
        /// is Plate σx. Each pair repeats the key and text used in PrepareComponents.
        /// </summary>
        private void InitDefaultValues()
        {
            if (Utility.IsObjectNullOrEmpty(m_YieldingEvalutation))
            {
                this.SelectedComponent = new KeyValuePair<Component, string>(Component.NormalisedYieldUtilisationFactor, "Normalised Yield Utilisation factor λy-nor");
            }
            else
            {
                SelectedComponent = new KeyValuePair<Component, string>(Component.PlateSigmaX, "Plate σx");
            }

            if (Utility.IsObjectNullOrEmpty(m_YieldingEvalutation))
            {
                ControlVisibility = true;
            }

            SelectedReferCood = new KeyValuePair<RefCood, string>(RefCood.ByElementLocalAxes, "By Element Local Axis");
            // This assigns the backing field rather than SelectedGlobalAxisOption, so the property
            // setter's logic does not run here.
            m_SelectedGlobalAxisOption = GlobalAxis.X;
            // Model level is the display range that DisplayRangeContext treats as the fall-through
            // case, calling both SetFrameXLoc and SavePanel.
            SelectedDisplayRange = DisplayRange.ModelLevel;
        }

        /// <summary>
        /// These entries pair each RefCood value with the text shown for it; InitDefaultValues and
        /// RefCoodContext select from these values.
        /// </summary>
        private void PrepareRefCood()
        {
            RefCoodList = new List<KeyValuePair<RefCood, string>>();
            RefCoodList.Add(new KeyValuePair<RefCood, string>(RefCood.ByElementLocalAxes, "By Element Local Axis"));
            RefCoodList.Add(new KeyValuePair<RefCood, string>(RefCood.ByPanelDirection, "By Panel Direction"));
            RefCoodList.Add(new KeyValuePair<RefCood, string>(RefCood.ByGlobalAxis, "By Global Axis"));
            RefCoodList.Add(new KeyValuePair<RefCood, string>(RefCood.ByNode, "By Node"));
        }

        private void PrepareComponents()
        {
            ComponentList = new List<KeyValuePair<Component, string>>();
            ComponentList.Add(new KeyValuePair<Component, string>(Component.NormalisedYieldUtilisationFactor, "Normalised Yield Utilisation factor λy-nor"));
            ComponentList.Add(new KeyValuePair<Component, string>(Component.VonMisesStress, "Von mises Stress σvm"));
            ComponentList.Add(new KeyValuePair<Component, string>(Component.AxialStress, "Axial Stress σaxial"));
            ComponentList.Add(new KeyValuePair<Component, string>(Component.YieldUtilisationFactor, "Yield Utilisation Factor λy"));
            ComponentList.Add(new KeyValuePair<Component, string>(Component.PlateSigmaX, "Plate σx"));
            ComponentList.Add(new KeyValuePair<Component, string>(Component.PlateSigmaY, "Plate σy"));
            ComponentList.Add(new KeyValuePair<Component, string>(Component.ShearStress, "Shear Stress τxy"));
        }


        /// <summary>
        /// Each reference coordinate sets IsGlobalAxisSelected and IsNodeSelected together. Every
        /// branch except ByNode also calls RefCoodChanged; ByNode instead sets IsNodeSpecific so
        /// node numbers can be entered.
        /// </summary>
        private void RefCoodContext(RefCood selectedReferCood)
        {
            if (selectedReferCood == RefCood.ByGlobalAxis)
            {
                IsGlobalAxisSelected = true;
                IsNodeSelected = false;

                // A stored axis of 0 falls back to X, and so does null, which Convert.ToInt32
                // turns into 0. Any other number is cast straight to GlobalAxis, so a stored 2
                // becomes (GlobalAxis)2.
                if (Convert.ToInt32(m_YieldingEvalutation.GlobalAxis) == 0)
                {
                    SelectedGlobalAxisOption = GlobalAxis.X;
                }
                else
                {
                    SelectedGlobalAxisOption = (GlobalAxis)(Convert.ToInt32(m_YieldingEvalutation.GlobalAxis));
                }

                RefCoodChanged();
            }
            else if (selectedReferCood == RefCood.ByNode)
            {
                IsGlobalAxisSelected = false;
                IsNodeSelected = false;
                this.SelectedGlobalAxisOption = GlobalAxis.X;
                IsNodeSpecific = true;
            }
            else if (selectedReferCood == RefCood.ByPanelDirection)
            {
                IsGlobalAxisSelected = false;
                RefCoodChanged();
                // For panel direction, IsNodeSelected is set true only after RefCoodChanged has
                // run.
                IsNodeSelected = true;                
            }
            else
            {
                IsGlobalAxisSelected = false;
                IsNodeSelected = false;
                this.SelectedGlobalAxisOption = GlobalAxis.X;
                RefCoodChanged();
            }
        }

        /// <summary>
        /// Turns off node-specific input and passes null for both node numbers through
        /// Utility.EditNullableValue.
        /// </summary>
        private void ClearNodes()
        {
            IsNodeSpecific = false;
            Utility.EditNullableValue(m_YieldingEvalutation.NodeNo1, null);
            Utility.EditNullableValue(m_YieldingEvalutation.NodeNo2, null);
        }

        /// <summary>
        /// Element level turns on element input and calls SavePanel, and frame element turns on
        /// frame input and calls SetFrameXLoc. Any other range, such as the ModelLevel default,
        /// calls both SetFrameXLoc and SavePanel.
        /// </summary>
        private void DisplayRangeContext(DisplayRange selectedDisplayRange)
        {
            if (selectedDisplayRange == DisplayRange.ElementLevel)
            {
                IsElementLevelEnabled = true;
                SavePanel();
            }
            else if (selectedDisplayRange == DisplayRange.FrameElement)
            {
                IsFrameSpecificEnable = true;
                SetFrameXLoc();
            }
            else
            {
                SetFrameXLoc();
                SavePanel();
            }
        }

        /// <summary>
        /// Turns off frame-specific input and passes null for the start and end X coordinates.
        /// </summary>
        private void ClearXLocation()
        {
            IsFrameSpecificEnable = false;
            Utility.EditNullableValue(m_YieldingEvalutation.XCordinatesStart, null);
            Utility.EditNullableValue(m_YieldingEvalutation.XCordinatesEnd, null);
        }

        /// <summary>
        /// Turns off element-level input and passes null for the start and end frame element
        /// numbers.
        /// </summary>
        private void ClearFrNumber()
        {
            IsElementLevelEnabled = false;
            Utility.EditNullableValue(m_YieldingEvalutation.FrElementStart, null);
            Utility.EditNullableValue(m_YieldingEvalutation.FrElementEnd, null);
        }

        private void OnYieldingCheck(object parameter)
        {
            if (IsXDBFileExist(CurrentSolutionAccessor.GetCurrentSolutionModel()))
            {
                // The progress bar gets three actions: the work (CalculateYielding), the cancel
                // handler, and the follow-up that refreshes the plot.
                ProgressBar.InitProgressbar(CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar"), new Action(CalculateYielding), new Action(CancelYieldingCalculation), new Action(ContinueWithAfterYieldingCheck));
            }
            else
            {
                // Without the .xdb file no calculation starts, and only the GYE0023 message is
                // shown.
                m_dialogService.ShowMessageBox("Yielding Evaluation", Utility.GetLocalizedString("GYE0023"), MessageBoxButton.OK, MessageBoxImage.Hand, null);
            }
        }

        /// <summary>
        /// The path is VectorBinaryFilePath + "\l" + ModelName + ".xdb", so model "M1" gives
        /// "&lt;dir&gt;\lM1.xdb". The null check covers the argument, while ModelName is read from
        /// a fresh GetCurrentSolutionModel call.
        /// </summary>
        private bool IsXDBFileExist(SolutionDataModel solutionModel)
        {
            return solutionModel != null
               && File.Exists(solutionModel.VectorBinaryFilePath + "\\l" + Convert.ToString(CurrentSolutionAccessor.GetCurrentSolutionModel().ModelName) + ".xdb");
        }

        /// <summary>
        /// Builds ResultDirectoryPath\&lt;csrsAssessmentIdentifier&gt;\Assessment.h5 and returns
        /// false when dataModel is null.
        /// </summary>
        private bool IsAssessmentH5FileExist(FEDataModel dataModel)
        {
            return dataModel != null
               && File.Exists(Convert.ToString(CurrentSolutionAccessor.GetInstance().ResultDirectoryPath) + "\\" + Convert.ToString(dataModel.csrsAssessmentIdentifier) + "\\Assessment.h5");
        }

        private void ContinueWithAfterYieldingCheck()
        {
            // BeginInvoke queues the refresh on the application dispatcher without waiting, so the
            // view-bound updates run on the dispatcher thread.
            Application.Current.Dispatcher.BeginInvoke(new Action(() =>
            {
                IntializeDataAfterYieldingCheck();
            }));
        }

        private void CancelYieldingCalculation()
        {
        }

        private void CalculateYielding()
        {
            try
            {
                ManagedYieldEval managedYieldeval = new ManagedYieldEval();
                CurrentSolutionAccessor.GetInstance();
                // Controlling load cases and the XDB min/max values are loaded before the
                // evaluator is configured.
                LoadCaseControlModel controllingLoads = LoadCaseXDBAccessor.GetControllingLoads();
                XDBMinMaxAccessor.FetchMinMaxValuesFromXDB();                
                // Wind models use the GetMinMaxValue and GetMinMaxValueY extents and no average
                // sets. Other models use the global X/Y extents plus the selected average sets.
                if (Utility.GetModelType(CurrentSolutionAccessor.GetCurrentSolutionModel().DataModel) == ModelType.Wind)
                {
                    managedYieldeval.setModelXMinXMax(Convert.ToDouble(CaseXDBAccessor.GetMinMaxValue(CurrentSolutionAccessor.GetCurrentSolutionModel())), Convert.ToDouble(CaseXDBAccessor.GetMinMaxValueY(CurrentSolutionAccessor.GetCurrentSolutionModel())));
                }
                else
                {
                    managedYieldeval.setModelXMinXMax(Convert.ToDouble(CaseXDBAccessor.GetMinMaxValueGlobalX(CurrentSolutionAccessor.GetCurrentSolutionModel())), Convert.ToDouble(CaseXDBAccessor.GetMinMaxValueGlobalY(CurrentSolutionAccessor.GetCurrentSolutionModel())));
                    // Only sets whose IsSelected converts to true are passed, as integers; if sets
                    // 1, 2 and 3 exist with 2 and 3 ticked, the evaluator gets [2, 3].
                    managedYieldeval.setAverageSet(m_YieldingEvalutation.AverageSets.Where(y => Convert.ToBoolean(y.IsSelected)).Select(x => Convert.ToInt32(x.AverageSetNumber)).ToList());
                }

                if (controllingLoads.YieldingLoadCases.Count > 0)
                {
                    managedYieldeval.setloadcase(controllingLoads.YieldingLoadCases);
                }
                else
                {
                    // With no yielding load cases, Dispatcher.Invoke shows the GYE0016 warning on
                    // the UI thread and waits for it. The calculation below still runs.
                    Application.Current.Dispatcher.Invoke((Action)delegate
                    {
                        m_dialogService.ShowMessageBox(Utility.GetLocalizedString("GYE0016"), "Yielding Message", MessageBoxButton.OK, MessageBoxImage.Warning, null);
                    });
                }

                // The model type is checked again to choose the routine: CalcLocalYieldUF for
                // wind, Execute otherwise.
                if (Utility.GetModelType(CurrentSolutionAccessor.GetCurrentSolutionModel().DataModel) == ModelType.Wind)
                {
                    managedYieldeval.CalcLocalYieldUF();
                }
                else
                {
                    managedYieldeval.Execute();
                }
                managedYieldeval.Dispose();
            }
            catch (Exception)
            {
                // Any exception in this block ends in the GYE0001 error message instead of
                // propagating to the progress bar.
                Utility.ShowErrorMessage(Utility.GetFormattedMessage("GYE0001", null));
            }
        }

        private void IntializeDataAfterYieldingCheck()
        {
            // A chained assignment sets both LegendRangeChanged and IsYieldingChecked to true.
            LegendRangeChanged = SelectedYieldingEvaluation.IsYieldingChecked = true;
            SelectedComponent = GetComponent(Convert.ToInt16(Component.NormalisedYieldUtilisationFactor));//this is to change the description that appears in the component combobox
            // Plot values are initialised, and the layout updated, before GenerateStressPlot draws
            // with them.
            InitializeStressPlotValues();
            Execute("UpdateControlLayout");
            GenerateStressPlot();
        }

        private void OnDefineSet(object parameter)
        {
            // Only raises the flag that opens the define-set view.
            OpenDefineSetView = true;
        }

        private void OnOpenLoadCaseDetails(object parameter)
        {
            ILoadCaseView loadCaseView = CsrsFrameworkHelper.ResolveContainerObject<ILoadCaseView>("LoadCaseDetailsView");
            // LoadCasesList is filled from LoadCases only when the list is empty and LoadCases has
            // entries, skipping nulls and repeats; LoadCases 3, 3, 5 gives [3, 5]. Otherwise
            // LoadCases is cleared and the number list is kept as is.
            if (m_YieldingEvalutation.LoadCasesList.Count == 0 && m_YieldingEvalutation.LoadCases.Count > 0)
            {
                foreach (LoadCase lc in m_YieldingEvalutation.LoadCases)
                {
                    if (lc != null && !m_YieldingEvalutation.LoadCasesList.Contains(Convert.ToInt32(lc.LoadCaseNumber)))
                        m_YieldingEvalutation.LoadCasesList.Add(Convert.ToInt32(lc.LoadCaseNumber));
                }
            }
            else
            {
                m_YieldingEvalutation.LoadCases.Clear();
            }

            loadCaseView.OpenLoadCaseDetails(m_YieldingEvalutation.LoadCasesList, true, false, m_loadCaseDetailsCallBack, false, true);
            // The combo entries are rebuilt from the list after the details view is opened with
            // m_loadCaseDetailsCallBack.
            PopulateSelectedLoadCasesIDs();
        }

        private void GetSelectedLoadCaseIDs(object param)
        {
            // A null argument leaves the current list unchanged.
            if (param != null)
                m_YieldingEvalutation.LoadCasesList = param as List<int>;
        }

        /// <summary>
        /// The combo list gets each load case number as text, then WORSTLC when there is at least
        /// one case and the evaluation is not empty. For [4, 7] that gives "4", "7", WORSTLC, and
        /// "4" becomes the selected load case. An empty list sets the index to -1.
        /// </summary>
        private void PopulateSelectedLoadCasesIDs()
        {
            m_LoadCaseList.Clear();
            foreach (int loadCase in SelectedYieldingEvaluation.LoadCasesList)
            {
                m_LoadCaseList.Add(loadCase.ToString());
            }

            if (SelectedYieldingEvaluation.LoadCasesList.Count > 0 && !Utility.IsObjectNullOrEmpty(m_YieldingEvalutation))
            {
                m_LoadCaseList.Add(WORSTLC);
            }
            if (SelectedYieldingEvaluation.LoadCasesList.Count == 0)
            {
                SelectedLoadCaseIndex = -1;
            }
            if (SelectedYieldingEvaluation.LoadCasesList.Count > 0)
            {
                Utility.ChangePropertyValue(m_YieldingEvalutation.SelectedLoadCase, m_LoadCaseList[0]);
            }
        }

        private void OnView(object parameter)
        {
            // ResetListAndRefreshMsg runs before the message is built, even when
            // m_YieldingEvalutation is null.
            ResetListAndRefreshMsg();
            if (m_YieldingEvalutation != null)
            {
                // The message is "csrs_yield_assess.stress_plot|" followed by legend range, load
                // cases, colour legend, send type, range count, display options and the selected
                // average set count, each segment closed by "|".
                StringBuilder sendMsg = new StringBuilder("csrs_yield_assess.stress_plot|");
                sendMsg.Append(CalculatedLegendRange);
                sendMsg.Append(ConstructLoadCases());//Used to Populate the Load Cases 
                sendMsg.Append(ColorCodingLegend);
                sendMsg.Append(SendType);
                sendMsg.Append(RangeCount);
                sendMsg.Append(ConstructDisplayOptions());
                sendMsg.Append(SelectedYieldingEvaluation.SelectedAverageSets.Count.ToString() + "|");
                m_SocketServices.Send(sendMsg.ToString());
            }
            
        }

        /// <summary>
        /// Selecting WORSTLC gives the case count and then every case number, so [4, 7] becomes
        /// "2|4|7|". Any other selection gives "1|" plus that case, such as "1|4|".
        /// </summary>
        private string ConstructLoadCases()
        {
            StringBuilder loadCases = new StringBuilder();
            if (!string.IsNullOrEmpty(Convert.ToString(m_YieldingEvalutation.SelectedLoadCase)) && Convert.ToString(m_YieldingEvalutation.SelectedLoadCase).Equals(WORSTLC))
            {
                // The format strings carry no placeholders, so the string.Empty argument is never
                // inserted.
                loadCases.AppendFormat(m_YieldingEvalutation.LoadCasesList.Count.ToString() + "|", string.Empty);
                foreach (int index in m_YieldingEvalutation.LoadCasesList)
                {
                    loadCases.AppendFormat(index.ToString() + "|", string.Empty);
                }
            }
            else
            {
                loadCases.Append("1" + "|");
                loadCases.Append(Convert.ToString(m_YieldingEvalutation.SelectedLoadCase) + "|");
            }
            return loadCases.ToString();          
        }

    }
}
