/*
 * Sets up the yielding evaluation model and its view state for the view model. InitModel looks in
 * the shared Root container for the evaluation whose ID matches the current evaluation ID, or else
 * creates and registers a default one, then raises UI notifications and subscribes to the model's
 * changes. M_YieldingEvalutation_PropertyChanged turns model property names into view-model
 * notifications. InitView pushes stored selections to the view while change suppression is on,
 * using GetRefCood and GetComponent to turn stored integers into enum/label pairs. InitView and
 * InitLoadCaseDetails read m_YieldingEvalutation, so they rely on InitModel having assigned it.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class YieldingEvaluationViewModel : BaseViewModel
    {
        #region Method

        /// <summary>
        /// Root is resolved from the container on every access, and a null YieldingEvaluations is
        /// replaced by an empty collection so the Count, Any and Add calls below never see null.
        /// </summary>
        private void InitModel()
        {
            CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT).YieldingEvaluations = CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT).YieldingEvaluations ?? new ObservableCollection<YieldingEvaluation>();
            if (CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT).YieldingEvaluations.Count > 0)
            {
                // The current ID is fetched again for each element inside Any and again inside
                // First, so matching depends on it returning the same value each time.
                if (CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT).YieldingEvaluations.Any(x => x.YieldingEvaluationID == CskhaiHelper.GetCurrentYieldingEvaluationIDAndAssure()))
                {
                    // An existing evaluation is reused as it is, and observers get the Loaded
                    // event rather than Created.
                    m_YieldingEvalutation = CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT).YieldingEvaluations.First(x => x.YieldingEvaluationID == CskhaiHelper.GetCurrentYieldingEvaluationIDAndAssure());
                    OnYieldingEvaluationLoaded(this);
                }
                else
                {
                    // Defaults for a new evaluation are one AverageSet numbered 1 and DisplayRange
                    // File; adding it to Root lets later lookups by the same ID find it.
                    m_YieldingEvalutation = new YieldingEvaluation();
                    m_YieldingEvalutation.YieldingEvaluationID = CskhaiHelper.GetCurrentYieldingEvaluationIDAndAssure();
                    m_YieldingEvalutation.AverageSets = new ObservableCollection<AverageSet>();
                    m_YieldingEvalutation.DisplayRange = DisplayRange.File;
                    AverageSet averageSet = new AverageSet();
                    averageSet.AverageSetNo = 1;
                    m_YieldingEvalutation.AverageSets.Add(averageSet);
                    CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT).YieldingEvaluations.Add(m_YieldingEvalutation);
                    OnYieldingEvaluationCreated(this);
                }
            }
            else
            {
                // An empty collection gets the same defaults as the no-match branch above, so both
                // paths end with exactly one evaluation for the current ID in Root.
                m_YieldingEvalutation = new YieldingEvaluation();
                m_YieldingEvalutation.YieldingEvaluationID = CskhaiHelper.GetCurrentYieldingEvaluationIDAndAssure();
                m_YieldingEvalutation.AverageSets = new ObservableCollection<AverageSet>();
                m_YieldingEvalutation.DisplayRange = DisplayRange.File;
                AverageSet averageSet = new AverageSet();
                averageSet.AverageSetNo = 1;
                m_YieldingEvalutation.AverageSets.Add(averageSet);
                CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT).YieldingEvaluations.Add(m_YieldingEvalutation);
                OnYieldingEvaluationCreated(this);
            }

            //UI
            OnPropertyChanged(this, m_YieldingEvalutation != null ? m_YieldingEvalutation.IsRoundResults : false);
            OnPropertyChanged(this);
            OnPropertyChangedResultsList(this);

            //UI Layout
            this.SelectInformationList = new ObservableCollection<object> { };

            // The subscription is made after the initial notifications, so only model changes made
            // from here on reach the handler.
            m_YieldingEvalutation.PropertyChanged += M_YieldingEvalutation_PropertyChanged;
        }


        /// <summary>
        /// Dispatches on PropertyName by exact string match, and names not listed are ignored;
        /// nameof already yields a string, so the ToString calls below compare the same text.
        /// </summary>
        private void M_YieldingEvalutation_PropertyChanged(
          object sender,
          System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName.Equals(nameof(m_YieldingEvalutation.YieldingPerformance)))
            {
                OnPropertyChangedSelectedSetPerformanceIndicator(this);
            }
            else if (e.PropertyName.Equals(nameof(m_YieldingEvalutation.YieldingPreconditions)))
            {
                OnPropertyChangedSelectedSetPrecondition(this);
            }
            else if (e.PropertyName.Equals(nameof(m_YieldingEvalutation.SelectedConditionsSet)))
            {
                OnPropertyChangedPanelDirectionX(this);
            }
            else if (e.PropertyName.Equals(nameof(m_YieldingEvalutation.SelectedCriterionSet)))
            {
                OnPropertyChangedPanelDirectionY(this);
            }
            else if (e.PropertyName.Equals(nameof(m_YieldingEvalutation.SelectedLimitState)))
            {
                OnPropertyChangedSelectedLimitState(this);
            }
            else if (e.PropertyName.Equals(nameof(m_YieldingEvalutation.SelectedLoadCaseId)))
            {
                OnPropertyChangedSelectedLoadCaseId(this);
            }
            else if (e.PropertyName.Equals(nameof(m_YieldingEvalutation.RootLocalAxis)))
            {
                // A new RootLocalAxis refreshes the component and results lists, then asks for a
                // layout update.
                OnPropertyChangedElementComponentList(this, this.ElementComponentList(this));
                OnPropertyChangedResultsList(this);
                // SelectedCriterionSet is dereferenced only when a specific load case (non-empty
                // and not WORSTLC) is selected; in that case a modified norm criterion flag is
                // cleared.
                if (!String.IsNullOrEmpty(m_YieldingEvalutation.SelectedLoadCaseId)
                    && !m_YieldingEvalutation.SelectedLoadCaseId.Equals(WORSTLC)
                    && m_YieldingEvalutation.SelectedCriterionSet.IsNormCriterionModified)
                {
                    m_YieldingEvalutation.SelectedCriterionSet.IsNormCriterionModified = false;
                }
                this.OnYieldingEvaluationChanged(this, "UpdateControlLayout");
            }
            else if (e.PropertyName.Equals(nameof(m_YieldingEvalutation.SelectedComponent).ToString()))
            {
                OnPropertyChangedElementComponentList(this, this.ElementComponentList(this));
            }
            else if (e.PropertyName.Equals(nameof(m_YieldingEvalutation.IsRoundResults).ToString()))
            {
                // Changing either the rounding switch or the number of decimal places triggers the
                // same rounding refresh.
                OnPropertyChangeIsRoundingResults(this, true);
            }
            else if (e.PropertyName.Equals(nameof(m_YieldingEvalutation.RoundingResultsDP).ToString()))
            {
                OnPropertyChangeIsRoundingResults(this, true);
            }
        }


        private void InitView()
        {
            try
            {
                // Change suppression stays on while stored values are pushed to the view, and the
                // finally block turns it off even if a step throws.
                SuppressChangeController.SetSuppressChange(true);

                CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT).YieldingEvaluations = CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT).YieldingEvaluations ?? new ObservableCollection<YieldingEvaluation>();


                if (CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT).YieldingEvaluations.Count > 0)
                {
                    // Nothing is pushed unless the current ID exists in Root; the code then
                    // assumes m_YieldingEvalutation is that evaluation, as InitModel sets it.
                    if (CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT).YieldingEvaluations.Any(x => x.YieldingEvaluationID == CskhaiHelper.GetCurrentYieldingEvaluationIDAndAssure()))
                    {
                        OnPropertyChangedSelectElementComponent(this, GetComponent(m_YieldingEvalutation.ComponentIndex));
                        OnPropertyChangedRefCood(this, GetRefCood(m_YieldingEvalutation.YieldingPreconditions));
                        // The value 3 is the one GetRefCood maps to ByGlobalAxis, so the root
                        // local axis is only pushed for the global-axis reference.
                        if (m_YieldingEvalutation.YieldingPreconditions == 3)
                        {
                            OnPropertyChangedRootLocalAxis(this, (GlobalAxis)m_YieldingEvalutation.RootLocalAxis);
                        }
                        // Display range fallback: if it is unset and DisplayRangeSettingIndex is,
                        // for example, 2, the range becomes (DisplayRange)2; if unset and the
                        // index is 0, it becomes File.
                        if (!m_YieldingEvalutation.DisplayRange.HasValue && m_YieldingEvalutation.DisplayRangeSettingIndex != 0)
                        {
                            m_YieldingEvalutation.DisplayRange = (DisplayRange)m_YieldingEvalutation.DisplayRangeSettingIndex;
                        }
                        else if (!m_YieldingEvalutation.DisplayRange.HasValue)
                        {
                            m_YieldingEvalutation.DisplayRange = DisplayRange.File;
                        }
                        OnPropertyChangedDisplayRange(this, m_YieldingEvalutation.DisplayRange);
                        OnPropertyChangedTSCoordComboBox(this, (m_YieldingEvalutation.TriadOrientation));
                        OnPropertyChangedPanelDirectionComboBox(this, (m_YieldingEvalutation.SelectedComboBoxPanelDirection));
                    }
                }
            }
            finally
            {
                SuppressChangeController.SetSuppressChange(false);
            }
        }

        /// <summary>
        /// Maps 1 to 4 onto reference coordinate choices with their labels; any other value,
        /// including 0, falls back to the same pair as 1.
        /// </summary>
        private KeyValuePair<RefCood, String> GetRefCood(int refCood)
        {
            switch (refCood)
            {
                case (1):
                    return (new KeyValuePair<RefCood, string>(RefCood.ByElementLocalAxis, "By Element Local Axis"));
                case (2):
                    return (new KeyValuePair<RefCood, string>(RefCood.ByPanelDirection, "By Panel Direction"));
                case (3):
                    return (new KeyValuePair<RefCood, string>(RefCood.ByGlobalAxis, "By Global Axis"));
                case (4):
                    return (new KeyValuePair<RefCood, string>(RefCood.ByNode, "By Node"));
                default:
                    return (new KeyValuePair<RefCood, string>(RefCood.ByElementLocalAxis, "By Element Local Axis"));
            }
        }
        /// <summary>
        /// Maps 1 to 9 onto result components with display labels; out-of-range values such as 0 or
        /// 10 fall back to LambdaYNor, the same as 1.
        /// </summary>
        private KeyValuePair<Component, System.String> GetComponent(int component)
            {
                switch (component)
                {
                    case 1:
                        return (new KeyValuePair<Component, string>(Component.LambdaYNor, "Normalised Yield Utilisation factor λy-nor"));
                    case 2:
                        return (new KeyValuePair<Component, string>(Component.SigmaVm, "Von mises Stress σvm"));
                    case 3:
                        return (new KeyValuePair<Component, string>(Component.SigmaAxial, "Axial Stress σaxial"));
                    case 4:
                        return (new KeyValuePair<Component, string>(Component.LambdaY, "Yield Utilisation Factor λy"));
                    case 5:
                        return (new KeyValuePair<Component, string>(Component.SigmaX, "Plate σx"));
                    case 6:
                        return (new KeyValuePair<Component, string>(Component.SigmaY, "Plate σy"));
                    case 7:
                        return (new KeyValuePair<Component, string>(Component.TauXY, "Shear Stress τxy"));
                    case 8:
                        return (new KeyValuePair<Component, string>(Component.WorstLCBasedOnSigmaVm, "Worst LC ID based on σvm"));
                    case 9:
                        return (new KeyValuePair<Component, string>(Component.WorstLCBasedOnLambdaYNor, "Worst LC ID based on λy-nor"));
                    default:
                        return (new KeyValuePair<Component, string>(Component.LambdaYNor, "Normalised Yield Utilisation factor λy-nor"));
                }
            }

            /// <summary>
            /// When the worst load case is selected and the selected component is SigmaX, the
            /// selection is switched to LambdaYNor; other components are left as they are.
            /// </summary>
            private void LoadCaseId_PropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
            {
                if (!String.IsNullOrEmpty(m_YieldingEvalutation.SelectedLoadCaseId)
                && m_YieldingEvalutation.SelectedLoadCaseId.Equals(WORSTLC) 
                && this.SelectElementComponent(this) != null)
                {
                    if (((KeyValuePair<Component, string>)this.SelectElementComponent(this)).Key == Component.SigmaX)
                    {
                        OnPropertyChangedSelectElementComponent(this, new KeyValuePair<Component, string>(Component.LambdaYNor, "Normalised Yield Utilisation factor λy-nor"));
                    }
                }
            }

        private void InitLoadCaseDetails()
        {
            // With saved IDs, the list follows Root's load case order rather than the saved order,
            // and saved IDs not found in Root are dropped. For example, Root cases 1, 2, 3 with
            // saved {3, 1} give "1", "3", then WORSTLC.
            List<Csrs.DataModelEntities.Model.LoadCase> loadCases = CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT).GetLoadCases().ToList();
            if (m_YieldingEvalutation.SelectedLoadCaseIds.Count > 0)
            {
                foreach (Csrs.DataModelEntities.Model.LoadCase loadCase in loadCases)
                {
                    if (m_YieldingEvalutation.SelectedLoadCaseIds.Contains(loadCase.LoadCaseID))
                    {
                        m_LoadCaseList.Add(loadCase.LoadCaseID.ToString());
                    }
                }
            }
            else
            {
                // With no saved selection, every load case is selected in both the model and the
                // load case entity, so a later call takes the branch above.
                foreach (Csrs.DataModelEntities.Model.LoadCase loadCase in CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT).GetLoadCases())
                {
                    //Initial Setting
                    m_YieldingEvalutation.SelectedLoadCaseIds.Add(loadCase.LoadCaseID);
                    m_LoadCaseList.Add(loadCase.LoadCaseID.ToString());
                    loadCase.IsSelected = true;
                }
            }
            //Worst Load Case
            if (m_LoadCaseList.Count > 0)
            {
                // The worst load case entry is appended only when at least one load case was
                // listed; m_LoadCaseList is not cleared here, so entries are added to whatever it
                // already holds.
                m_LoadCaseList.Add(WORSTLC);
            }
        }

        #endregion
    }
}
