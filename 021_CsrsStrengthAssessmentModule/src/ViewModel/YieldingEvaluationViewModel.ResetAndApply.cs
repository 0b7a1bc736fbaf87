/*
 * Resets and applies the yielding evaluation inputs for this view model. Both commands first check
 * Result_Changed; when earlier results exist, the user must confirm through the dialog service
 * before those results and the Yielding.h5 file are discarded. Each path that goes ahead writes a
 * pipe-delimited command to m_SocketServices and sets isApplied, IsEdited and IsDirty. Inputs are
 * written both through the m_YieldingEvalutation field and the YieldingEvaluation property in
 * chained assignments. WeldAdjElements and FatigueFactor mark the model dirty and notify bindings
 * only when their value actually changes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Editors.Events;
using Infragistics.Windows.Themes;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.ServiceLocation;
using Component = Csrs.Common.CommonEntities.Enumeration.Component;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    ///     Name: YieldingEvaluationViewModel.
    /// </summary>
    public partial class YieldingEvaluationViewModel : BaseViewModel
    {
        #region Properties

        /// <summary>
        ///     ApplicableEnums
        /// </summary>
        public IDictionary<EnumApplicability, string> ApplicableEnums
        {
            // Only code inside this class can replace this dictionary; bindings can only read it.
            get;
            private set;
        }

        /// <summary>
        ///     YesNoEnums.
        /// </summary>
        public IDictionary<EnumYesNo, string> YesNoEnums
        {
            get;
            private set;
        }

        /// <summary>
        ///     Weld element grid view number
        /// </summary>
        public int WeldAdjElements
        {
            get
            {
                return m_WeldAdjElements;
            }
            set
            {
                // Writing the current value again does nothing: IsDirty is not set and no change
                // notification is raised.
                if (m_WeldAdjElements != value)
                {
                    m_WeldAdjElements = value;
                    IsDirty = true;
                    OnPropertyChanged("WeldAdjElements");
                }
            }
        }

        /// <summary>
        ///     Fatigue Grid View number
        /// </summary>
        public int FatigueFactor
        {
            get
            {
                return m_FatigueFactor;
            }
            set
            {
                if (m_FatigueFactor != value)
                {
                    m_FatigueFactor = value;
                    IsDirty = true;
                    OnPropertyChanged("FatigueFactor");
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        ///     Delegate Command to reset the yielding evaluation values.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void OnReset(object obj)
        {
            // If the user answers No, the method returns here, so no state changes and no reset
            // command goes to the socket.
            if (YieldingEvaluation.Result_Changed)
            {
                if (CsrsFrameworkHelper.ResolveContainerObject<IDialogService>(null).ShowDialog("Yielding Evaluation", "Yielding results will be deleted. Do you want to continue?", MessageBoxButton.YesNo, MessageBoxImage.Question, null) == MessageBoxResult.Yes)
                {
                    // These setters set IsDirty to true, but the last line of the method clears it
                    // again.
                    WeldAdjElements = 1;
                    FatigueFactor = 0;
                    // The chained assignment writes the same default to the object held by the
                    // field and to the one reached through the property.
                    m_YieldingEvalutation.EnumApplicability.Value = YieldingEvaluation.EnumApplicability.Value = EnumApplicability.unspecified;
                    m_YieldingEvalutation.YieldingTestGrid.Value = YieldingEvaluation.YieldingTestGrid.Value = EnumYesNo.n;
                    m_YieldingEvalutation.Result_Changed = YieldingEvaluation.Result_Changed = false;
                   
                    // The project name and data model name are joined with no separator, then
                    // "\\Yielding.h5" is added; for example, project "P" and model "M" give
                    // "PM\Yielding.h5".
                    var h5Name = CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT).Project.ProjectName.ToString() + DataModelContext.Current.DataModelName.ToString() + "\\Yielding.h5";

                    // The results file is deleted only if it exists.
                    if (File.Exists(h5Name))
                    {
                        File.Delete(h5Name);
                    }
                }//end if resultOFDialog
                else
                {
                    return;
                }
            }
            else
            {
                // When there are no earlier results, the same defaults are applied without a
                // prompt and no file is deleted.
                WeldAdjElements = 1;
                FatigueFactor = 0;
                m_YieldingEvalutation.EnumApplicability.Value = YieldingEvaluation.EnumApplicability.Value = EnumApplicability.unspecified;
                m_YieldingEvalutation.YieldingTestGrid.Value = YieldingEvaluation.YieldingTestGrid.Value = EnumYesNo.n;
                m_YieldingEvalutation.Result_Changed = YieldingEvaluation.Result_Changed = false;
            }//end else

            // Both paths that go ahead reach this point. The reset command ends with a pipe, just
            // like the apply command built in OnApply.
            m_SocketServices.Write("csrs_yield_assess.reset_adj2wld_fatfact_data|");
            isApplied = false;
            m_YieldingEvalutation.IsEdited = false;
            // m_LoadCaseList must contain at least one entry; indexing an empty list throws here.
            m_YieldingEvalutation.LoadCaseName.Value = m_LoadCaseList[0];
            InitPlateXcombi();
            // These backing fields are assigned directly, so no property-change notification is
            // raised for them.
            m_SelectedGlobalAxisOption = GlobalAxis.None;
            m_SelectedDisplayRange = DisplayRange.Curve;

            /*Yield Surface*/
            YieldingEvaluation.YieldSurfaceValue.Value = 0.00;

            #region YieldSurfacePlot

            // The plot display goes back to its first selection, the plate σx component and the
            // element local axis.
            SelectedIndex = 0;

            /*Yield Results*/
            SelectedComponent = new KeyValuePair<Component, string>(Component.PsignX, "Plate σx");
            SelectedRefCood = new KeyValuePair<RefCood, string>(RefCood.Element, "By Element Local Axis");
            SelectedResultOption = DisplayRange.Curve;
            SelectedExportOption = ExportOption.None;
            ViewOptions = YieldingViewOptions.None;
            YieldingEvaluation.ShowTerms.IsChecked = false;
            YieldingEvaluation.PositiveMoment.IsChecked = false;
            YieldingEvaluation.NegativeMoment.IsChecked = false;
            UpdateControlLayout = false;
            // The change notification is raised explicitly after UpdateControlLayout is assigned.
            RaisePropertyChanged("UpdateControlLayout");
            #endregion YieldSurfacePlot

            #region YieldControl
            IsIntermediate = false;
            #endregion YieldControl

            // IsDirty is cleared last so that it overrides the true value set earlier by the
            // WeldAdjElements and FatigueFactor setters.
            IsDirty = false;
        }

        /// <summary>
        ///     Delegate Command to Apply values to the model.
        /// </summary>
        /// <param name="obj">The obj.</param>
        private void OnApply(object obj)
        {
            // When results exist, answering Yes clears the display selections and the results file
            // and then sends the apply command. Answering No resets the inputs to their defaults
            // and sends nothing.
            if (YieldingEvaluation.Result_Changed)
            {
                if (CsrsFrameworkHelper.ResolveContainerObject<IDialogService>(null).ShowDialog("Yielding Evaluation", "Yielding results will be deleted. Do you want to continue?", MessageBoxButton.YesNo, MessageBoxImage.Question, null) == MessageBoxResult.Yes)
                {
                    SelectedComponent = new KeyValuePair<Component, string>(Component.PsignX, "Plate σx");
                    SelectedRefCood = new KeyValuePair<RefCood, string>(RefCood.Element,
                                                                        "By Element Local Axis");

                    m_YieldingEvalutation.LoadCaseName.Value = m_LoadCaseList[0];
                    InitPlateXcombi();
                    m_SelectedGlobalAxisOption = GlobalAxis.None;
                    m_SelectedDisplayRange = DisplayRange.Curve;
                    /*Yield Surface*/
                    YieldingEvaluation.YieldSurfaceValue.Value = 0.00;
                    SelectedIndex = 0;
                    SelectedResultOption = DisplayRange.Curve;
                    SelectedExportOption = ExportOption.None;
                    ViewOptions = YieldingViewOptions.None;
                    YieldingEvaluation.ShowTerms.IsChecked = false;
                    YieldingEvaluation.PositiveMoment.IsChecked = false;
                    YieldingEvaluation.NegativeMoment.IsChecked = false;
                    IsIntermediate = false;

                    #region YieldSurfacePlot
                    var h5Name = CsrsFrameworkHelper.ResolveContainerObject<Root>(ROOT).Project.ProjectName.ToString() + DataModelContext.Current.DataModelName.ToString() + "\\Yielding.h5";

                    if (File.Exists(h5Name))
                    {
                        File.Delete(h5Name);
                    }
                    // Clearing Result_Changed means the next apply skips this prompt until the
                    // flag is set again.
                    m_YieldingEvalutation.Result_Changed = false;
                    isApplied = true;
                    m_YieldingEvalutation.IsEdited = true;
                    // applyFatigue is 1 only when YieldingTestGrid is y, and enableWA is 1 only
                    // when the applicability is applicable; every other value, unspecified
                    // included, gives 0.
                    int applyFatigue;
                    if (m_YieldingEvalutation.YieldingTestGrid.Value == EnumYesNo.y)
                        applyFatigue = 1;
                    else
                        applyFatigue = 0;
                    int enableWA;
                    if (m_YieldingEvalutation.EnumApplicability.Value == EnumApplicability.applicable)
                        enableWA = 1;
                    else
                        enableWA = 0;
                    // The null string argument produces an empty builder. If the test grid is y
                    // and the applicability is not applicable, the message sent is
                    // "csrs_yield_assess.adj2wld_fatfact_apply|1|0|".
                    StringBuilder sb = new StringBuilder(null as String);
                    sb.Append("csrs_yield_assess.adj2wld_fatfact_apply|");
                    sb.Append(applyFatigue.ToString() + "|");
                    sb.Append(enableWA.ToString() + "|");
                    m_SocketServices.Write(sb.ToString());
                    #endregion

                    #region YieldControl
                    // Unlike OnReset, a successful apply leaves the model marked dirty.
                    IsDirty = true;
                    UpdateControlLayout = false;
                    RaisePropertyChanged("UpdateControlLayout");
                    #endregion YieldControl
                }//end if resultOfDialog
                else
                {
                    // On No, the inputs go back to the same defaults that OnReset uses.
                    // WeldAdjElements and FatigueFactor set IsDirty if their values change.
                    // Result_Changed stays true and isApplied is left untouched.
                    WeldAdjElements = 1;
                    FatigueFactor = 0;
                    m_YieldingEvalutation.EnumApplicability.Value = YieldingEvaluation.EnumApplicability.Value = EnumApplicability.unspecified;
                    m_YieldingEvalutation.YieldingTestGrid.Value = YieldingEvaluation.YieldingTestGrid.Value = EnumYesNo.n;
                    m_YieldingEvalutation.IsEdited = YieldingEvaluation.IsEdited = false;
                }
            }
            else
            {
                // With no earlier results, the apply command is sent at once, without resetting
                // the display selections or touching the results file.
                isApplied = true;
                m_YieldingEvalutation.IsEdited = true;
                int applyFatigue;
                if (m_YieldingEvalutation.YieldingTestGrid.Value == EnumYesNo.y)
                    applyFatigue = 1;
                else
                    applyFatigue = 0;
                int enableWA;
                if (m_YieldingEvalutation.EnumApplicability.Value == EnumApplicability.applicable)
                    enableWA = 1;
                else
                    enableWA = 0;
                StringBuilder sb = new StringBuilder(null as String);
                sb.Append("csrs_yield_assess.adj2wld_fatfact_apply|");
                sb.Append(applyFatigue.ToString() + "|");
                sb.Append(enableWA.ToString() + "|");
                m_SocketServices.Write(sb.ToString());
                IsDirty = true;
            }
        }

        #endregion
    }
}
