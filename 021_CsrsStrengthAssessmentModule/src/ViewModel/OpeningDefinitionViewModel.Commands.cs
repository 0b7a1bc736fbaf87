/*
 * Holds the helpers and command handlers of the opening-definition view model. D1, D2 and web
 * height are computed through ManagedPanelAutomation from the selected node IDs and the item's
 * dimensions. A PropertyChanged handler guarded by m_restrictCalls copies item values into string
 * properties without re-entering itself. The Edit/Cancel, Define/Cancel, Copy, Unmark and Preview
 * commands share the button caption strings, ButtonTrigger and the selected opening IDs, and their
 * CanExecute predicates read those same captions.
 */
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Commands;
using System.ComponentModel;
using Csrs.DataModel.Entities;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.StrengthAssessmentModule.Views;


namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class OpeningDefinitionViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region view Model Properties
        /// <summary>
        /// Fills D1 and D2 from the automation wrapper; web height, opening height and thickness
        /// that are unset are passed as 0. When the call returns state 0, D1 takes the first entry
        /// of lsD and D2 the last, and both are flagged Calculated. On any other state only values
        /// that were previously Calculated are cleared and reset to None, so D1 or D2 typed in by
        /// the user survive a failed calculation.
        /// </summary>
        private void UpdateD1andD2()
        {
            TORNENO.RuleEngineWrapper.RuleEngineCommand.ManagedPanelAutomation automation = new ManagedPanelAutomation();
            List<int> lsNodes = new List<int>();
            // The node list stays empty unless at least one node carries an ID.
            if (CurrentOpeningDefinitionDataItem.NodeCollection.Any(p => p.ID != null))
            {
                lsNodes = CurrentOpeningDefinitionDataItem.NodeCollection.Select(p => p.ID.Value).ToList<int>();
            }
            List<Double> lsD = new List<Double>();
            Double WebHeightValue = 0;
            Double OpeningHeightValue = 0;
            Double Thickness = 0;
            Int32 ModelDirection = 0;
            if (CurrentOpeningDefinitionDataItem.WebHeight.DataValue != null)
            {
                WebHeightValue = CurrentOpeningDefinitionDataItem.WebHeight.DataValue.Value;
            }
            if (CurrentOpeningDefinitionDataItem.OpeningHeight.DataValue != null)
            {
                OpeningHeightValue = CurrentOpeningDefinitionDataItem.OpeningHeight.DataValue.Value;
            }
            if (CurrentOpeningDefinitionDataItem.WebThickness.DataValue != null)
            {
                Thickness = CurrentOpeningDefinitionDataItem.WebThickness.DataValue.Value;
            }

            ModelDirection = (Int32)CurrentOpeningDefinitionDataItem.ModelDirection.DataValue;


            // lsD is filled by this call; only state 0 is treated as success here.
            int state = automation.GetD1AndD2(lsNodes, ModelDirection, WebHeightValue, OpeningHeightValue, Thickness, lsD);
            if (state == 0)
            {
                CurrentOpeningDefinitionDataItem.D1.DataValue = lsD.First();
                CurrentOpeningDefinitionDataItem.D1.IsCalculated = EnumInputType.Calculated;
                CurrentOpeningDefinitionDataItem.D2.DataValue = lsD.Last();
                CurrentOpeningDefinitionDataItem.D2.IsCalculated = EnumInputType.Calculated;
            }
            else
            {
                if (CurrentOpeningDefinitionDataItem.D1.IsCalculated == EnumInputType.Calculated)
                {
                    CurrentOpeningDefinitionDataItem.D1.DataValue = null;
                    CurrentOpeningDefinitionDataItem.D1.IsCalculated = EnumInputType.None;
                }
                if (CurrentOpeningDefinitionDataItem.D2.IsCalculated == EnumInputType.Calculated)
                {
                    CurrentOpeningDefinitionDataItem.D2.DataValue = null;
                    CurrentOpeningDefinitionDataItem.D2.IsCalculated = EnumInputType.None;
                }
            }

            
        }

        /// <summary>
        /// Computes web height from the node IDs alone. On success it overwrites the value only
        /// when it is empty or already Calculated, so a user-entered height is kept. FirstOrDefault
        /// yields 0 when lsD comes back empty. On failure only a Calculated value is cleared, and
        /// unlike UpdateD1andD2 the Calculated flag is left in place.
        /// </summary>
        private void UpdateWebHeight()
        {
            TORNENO.RuleEngineWrapper.RuleEngineCommand.ManagedPanelAutomation automation = new ManagedPanelAutomation();
            List<int> lsNodes = new List<int>();

            lsNodes = CurrentOpeningDefinitionDataItem.NodeCollection.Select(p => p.ID.Value).ToList<int>();

            List<Double> lsD = new List<Double>();

            int state = automation.GetWebHeight(lsNodes, lsD);
            if (state == 0)
            {
                if (CurrentOpeningDefinitionDataItem.WebHeight.DataValue == null || CurrentOpeningDefinitionDataItem.WebHeight.IsCalculated == EnumInputType.Calculated)
                {
                    CurrentOpeningDefinitionDataItem.WebHeight.DataValue = lsD.FirstOrDefault();
                    CurrentOpeningDefinitionDataItem.WebHeight.IsCalculated = EnumInputType.Calculated;
                }
            }
            else
            {
                if (CurrentOpeningDefinitionDataItem.WebHeight.IsCalculated == EnumInputType.Calculated)
                {
                    CurrentOpeningDefinitionDataItem.WebHeight.DataValue = null;
                }
            }

        }
        #endregion

        #region Workaround Fix

        /// <summary>
        /// Reacts to changes on the current data item. OpeningHeight or OpeningLength triggers a
        /// D1/D2 recalculation. WebHeight, D1 and D2 are copied as text into WebHeight, Dimension1
        /// and Dimension2, with null when unset. m_restrictCalls is raised around those setters so
        /// that any notification they cause back into this handler returns at once, and the finally
        /// block lowers it even if a setter throws.
        /// </summary>
        private void CurrentOpeningDefinitionDataItem_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            try
            {
                if (m_restrictCalls)
                    return;
                if (e.PropertyName.Equals("OpeningHeight") || e.PropertyName.Equals("OpeningLength"))
                {
                    UpdateD1andD2();
                }
                else if (e.PropertyName.Equals("WebHeight"))
                {
                    m_restrictCalls = true;
                    WebHeight = CurrentOpeningDefinitionDataItem.WebHeight.DataValue.HasValue ? CurrentOpeningDefinitionDataItem.WebHeight.DataValue.Value.ToString() : null;
                    m_restrictCalls = false;

                }
                else if (e.PropertyName.Equals("D1"))
                {
                    m_restrictCalls = true;
                    Dimension1 = CurrentOpeningDefinitionDataItem.D1.DataValue.HasValue ? CurrentOpeningDefinitionDataItem.D1.DataValue.Value.ToString() : null;
                    m_restrictCalls = false;

                }
                else if (e.PropertyName.Equals("D2"))
                {
                    m_restrictCalls = true;
                    Dimension2 = CurrentOpeningDefinitionDataItem.D2.DataValue.HasValue ? CurrentOpeningDefinitionDataItem.D2.DataValue.Value.ToString() : null;
                    m_restrictCalls = false;
                }


            }
            finally
            {
                m_restrictCalls = false;
            }
        }

        /// <summary>
        /// A Calculated opening ID makes the name NotAnInput. An ID equal to the backup's sets
        /// Calculated instead, and because this check runs second it wins when both hold. Web
        /// height is recomputed only when m_buttonTrigger is null or empty, so the recalculation is
        /// skipped while a button action is in progress.
        /// </summary>
        private void OnOpeningIDChanged()
        {
            if (CurrentOpeningDefinitionDataItem.OpeningIdString.IsCalculated == EnumInputType.Calculated)
                OpeningNameInputType = EnumInputType.NotAnInput;

            if (CurrentOpeningDefinitionDataItem.OpeningIdString.DataValue == BackUpDataItem.OpeningIdString.DataValue)
            {
                OpeningNameInputType = EnumInputType.Calculated;
            }

            if (string.IsNullOrEmpty(m_buttonTrigger))
            {
                UpdateWebHeight();
            }
        }

        private void CopyApplyHappend(bool value)
        {
            if (value)
            {
                // Invoke through the application dispatcher so the dialog is closed on the UI
                // thread whatever thread reports the apply.
                Application.Current.Dispatcher.Invoke(new Action(() => { m_CopyDialog.Close(); }));
            }
        }
        #endregion

        /// <summary>
        /// Resolves the view in "ModelGridRegion" once and caches it in m_currentView for later
        /// calls.
        /// </summary>
        private void CreateViewInstance()
        {
            if (m_currentView == null)
            {
                m_currentView = GetCurrentViewInMainRegion("ModelGridRegion");
            }
        }

        /// <summary>
        /// Passes args to the cached view, creating the cache first if needed.
        /// </summary>
        private void CallViewFunction(object args)
        {
            CreateViewInstance();
            m_currentView.CalledFromViewModel(args);
        }

        /// <summary>
        /// Edit is enabled only with at least one selected opening ID while the Define button shows
        /// Define; during a definition it shows Cancel.
        /// </summary>
        private bool CanExecuteEditCommand()
        {
            if (CurrentOpeningDefinitionDataItem.OpeningIds.Count > 0)
            {
                if (DefineButtonContent == DefineButtonContentEnum.Define.ToString())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Unmark adds to the Edit rule the condition that the Edit button shows Edit, so it is
        /// disabled during editing as well as during definition.
        /// </summary>
        private bool CanExecuteUnmark()
        {
            if (CurrentOpeningDefinitionDataItem.OpeningIds.Count > 0)
            {
                if (EditButtonContent == EditButtonContentEnum.Edit.ToString() && DefineButtonContent == DefineButtonContentEnum.Define.ToString())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Opens the copy dialog, resolved from the container by the name "CopyDefinition" and
        /// owned by the main window. The grid is editable while the dialog is open. When the dialog
        /// closes, the grid becomes read-only again and the done-picking command string is sent.
        /// </summary>
        private void ExecuteCopyCommand()
        {
            m_CopyDialog = Container.Resolve<CopyDefinitionDialog>("CopyDefinition");
            m_CopyDialog.ShowInTaskbar = false;
            m_CopyDialog.Topmost = true;
            m_CopyDialog.Owner = Application.Current.MainWindow;
            m_CopyDialog.WindowStartupLocation = WindowStartupLocation.Manual;
            // Aligns the dialog's bottom edge with the owner's: an owner at Top 100 and Height 800
            // with a dialog of Height 300 gives Top 600.
            m_CopyDialog.Top = m_CopyDialog.Owner.Top + m_CopyDialog.Owner.Height - m_CopyDialog.Height;
            m_CopyDialog.Left = (m_CopyDialog.Owner.Left + m_CopyDialog.Owner.Width) / 2 - m_CopyDialog.Width / 2;
            m_CopyDialog.Show();

            IsGridReadOnly = false;

            m_CopyDialog.Closed += new EventHandler((object sender, EventArgs args) =>
            {
                IsGridReadOnly = true;
                StringBuilder builder = new StringBuilder("csrs_panels.done_picking_nodes|");
                SendPatranCommand(builder.ToString());
            });

        }

        /// <summary>
        /// Copy requires both buttons to be idle (showing Define and Edit), an opening ID string,
        /// and exactly one selected opening ID.
        /// </summary>
        private bool CanExecuteCopyCommand()
        {
            if (DefineButtonContent == DefineButtonContentEnum.Define.ToString() && CurrentOpeningDefinitionDataItem.OpeningIdString.DataValue != null)
            {
                if (EditButtonContent == EditButtonContentEnum.Edit.ToString() && CurrentOpeningDefinitionDataItem.OpeningIds.Count == 1)
                {
                    return true;
                }
            }
            return false;
        }

        private void ExecutePanelKeyedCommand(KeyEventArgs args)
        {
        }

        /// <summary>
        /// Toggles between Edit and Cancel. Edit records the trigger, switches the caption to
        /// Cancel and enters edit mode. On Cancel, the caption returns to Edit only if
        /// CancelEditFunctionality(false) returns true; otherwise the caption stays Cancel and
        /// ButtonTrigger is set back to Edit. Any exception is caught after PreviousRecord is
        /// lowered.
        /// </summary>
        private void ExecuteEditCommand()
        {
            try
            {
                if (EditButtonContent == EditButtonContentEnum.Edit.ToString())
                {
                    ButtonTrigger = EditButtonContentEnum.Edit.ToString();
                    EditButtonContent = EditButtonContentEnum.Cancel.ToString();
                    EditFunctionality();
                }
                else
                {
                    ButtonTrigger = EditButtonContentEnum.Cancel.ToString();
                    // PreviousRecord is raised only while CancelEditFunctionality(false) runs on cancel
                    // and is lowered on every path, including the catch.
                    PreviousRecord = true;
                    if (CancelEditFunctionality(false))
                        EditButtonContent = EditButtonContentEnum.Edit.ToString();
                    else
                        ButtonTrigger = EditButtonContentEnum.Edit.ToString();

                    PreviousRecord = false;
                }
                // Prism DelegateCommand does not requery on its own; the captions just changed, so
                // the predicates must be re-evaluated here.
                EditCommand.RaiseCanExecuteChanged();
                UnmarkCommand.RaiseCanExecuteChanged();
            }
            catch (Exception )
            {
                PreviousRecord = false;
            }
        }

        /// <summary>
        /// Unmarks the opening, refreshes all commands and clears the preview. It then resets
        /// IsCancel and IsExistMarkedModel and requeries Edit, Copy and Unmark, whose predicates
        /// depend on the current state.
        /// </summary>
        private void ExecuteUnmarkCommand()
        {
            CallPatranUnmarkOpening();
            RefreshAllCommands();
            CallPatranClearPreview();
            IsCancel = false;
            IsExistMarkedModel = false;
            EditCommand.RaiseCanExecuteChanged();
            CopyDefinitionCommand.RaiseCanExecuteChanged();
            UnmarkCommand.RaiseCanExecuteChanged();
        }

        private void ExecutePreviewCommand()
        {
            // Preview is sent only when the panel has changed and a marked model exists.
            if (IsPanelChanged && IsExistMarkedModel)
                CallPatranPreviewOpening();
        }

        /// <summary>
        /// Toggles between Define and Cancel. In EditMode or NodeMode the running edit is cancelled
        /// first; if the cancel is refused, ButtonTrigger returns to Edit and no definition starts.
        /// The Define path saves the open panel, switches the caption to Cancel and starts the
        /// definition. The Cancel path copies the caption into ButtonTrigger, restores Define and
        /// resets the progress, name-input and changed flags.
        /// </summary>
        public void ExecuteDefineCommand()
        {
            bool bEvent = false;
            try
            {
                if (SelectionMode == OpeningSelectionModes.EditMode || SelectionMode == OpeningSelectionModes.NodeMode)
                {
                    ButtonTrigger = EditButtonContentEnum.Cancel.ToString();
                    if (!CancelEditFunctionality(false))
                    {
                        ButtonTrigger = EditButtonContentEnum.Edit.ToString();
                        return;
                    }
                    EditButtonContent = EditButtonContentEnum.Edit.ToString();
                }

                if (DefineButtonContent == DefineButtonContentEnum.Define.ToString())
                {
                    // Save Currently Opened Panel
                    ButtonTrigger = DefineButtonContentEnum.Define.ToString();

                    DefineButtonContent = DefineButtonContentEnum.Cancel.ToString();

                    CallPatranSaveOpening();
                    IsPanelChanged = false;
                    bEvent = true;

                    CallPatranDefine();
                }
                else
                {
                    // Cancel current modifications
                    ButtonTrigger = DefineButtonContent;

                    DefineButtonContent = DefineButtonContentEnum.Define.ToString();

                    IsDefinitionInProgress = false;

                    OpeningNameInputType = EnumInputType.None;

                    IsPanelChanged = true;

                }
                EditCommand.RaiseCanExecuteChanged();
                UnmarkCommand.RaiseCanExecuteChanged();
                CopyDefinitionCommand.RaiseCanExecuteChanged();

                // Sent only on the Define path, after the commands have been requeried against the
                // new Cancel caption.
                if (bEvent)
                {
                    SendPatranCommand("Initiate Panel Definition");
                }
            }
            catch (Exception )
            {
                // Clearing ButtonTrigger lets OnOpeningIDChanged resume recomputing web height
                // after a failed define or cancel.
                ButtonTrigger = string.Empty;
            }
        }

    }
}
