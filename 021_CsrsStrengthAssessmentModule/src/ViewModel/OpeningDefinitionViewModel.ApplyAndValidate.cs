/*
 * Handles the Apply, Define, Edit and Cancel actions of the opening definition screen and
 * validates the current opening before it is saved. ExecuteApplyCommand runs ApplyFunctionLogic
 * under a progress indicator; that method first checks ValidateData and then creates or modifies
 * the opening panel through ManagedPanelAutomation before it resets the screen state. ValidateData
 * picks single-opening or multiple-opening checks by the number of opening ids, and both paths
 * call OpeningDefinitionsDataContext.ValidateOpeningID. The Define, Edit and Cancel methods switch
 * the popups, the edit-mode flags and ButtonTrigger between states, and the edit and cancel-edit
 * pair share BackUpDataItem.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;
using Csrs.Common;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Logging;
using Infragistics.Windows.DataPresenter;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// View Model for Opening Definition
    /// </summary>
    public partial class OpeningDefinitionViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Apply Command
        /// </summary>
        /// <param name="isNotTriggeredFromApply">Is not Triggered From Apply</param>
        private void ExecuteApplyCommand(object isNotTriggeredFromApply)
        {
            // The progress object is resolved before the try block so that the catch block can
            // close it if saving throws.
            var progressbarObject = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            try
            {
                // DisableButton is raised here and EnableButton in the finally block, so the
                // buttons are re-enabled whether saving succeeds, fails validation or throws.
                this.NotifyPropChanged("DisableButton");
                progressbarObject.SetProgressMessage("Saving changes to Opening Definition.");
                // A null argument counts as triggered from Apply; otherwise the boolean argument
                // is negated, so passing true gives false and passing false gives true.
                m_isTriggeredFromApply = isNotTriggeredFromApply == null ? true : !Convert.ToBoolean(isNotTriggeredFromApply);

                // The result is compared with -1, the value ApplyFunctionLogic returns when
                // ValidateData yields errors; in that case the errors are collected again for the
                // dialog.
                if (progressbarObject.SetIndeterminateProgress(ApplyFunctionLogic) == -1)
                {
                    var errorMessages = ValidateData().ToList();
                    // With two errors A and B the text becomes the header "...following 2
                    // validations..." followed by "\nA\nB", one line per error.
                    string strError = new StringBuilder(string.Format("Please fulfill the following {0} validations to Apply Changes:", errorMessages.Count)).ToString();
                    errorMessages.ForEach(s => strError += string.Format("\n{0}", s));
                    m_dialogService.ShowMessageBox("Opening Definition", strError, MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
            catch { progressbarObject.CloseProgressForPatran(); }
            finally { this.NotifyPropChanged("EnableButton"); }
        }

        /// <summary>
        /// ValidateScreen
        /// </summary>
        /// <returns>flag denoting if entries on the screen are valid</returns>
        private bool ValidateScreen()
        {
            // Collects the same validation errors that Apply uses and shows them in one dialog;
            // returns false only when at least one error exists.
            bool bNoErrors = true;
            var errorMessages = ValidateData().ToList();

            if (errorMessages.Count > 0)
            {
                string strError = new StringBuilder(string.Format("Please fulfill the following {0} validations to Apply Changes:", errorMessages.Count)).ToString();
                errorMessages.ForEach(s => strError += string.Format("\n{0}", s));
                m_dialogService.ShowMessageBox("Opening Definition", strError, MessageBoxButton.OK, MessageBoxImage.Hand);
                bNoErrors = false;
            }

            return bNoErrors;
        }

        /// <summary>
        /// Function to validate Opening
        /// </summary>
        /// <returns>bool flag denoting if validation succeded</returns>
        private bool ValidateOpening()
        {
            // The return value reflects only the create or modify step; the web height and D1/D2
            // calls below do not change it.
            bool bNoErrors = true;
            int iOpngRetVal = -1;

            ManagedPanelAutomation OpeningPnlCmdObj = new ManagedPanelAutomation();

            // An Edit button that currently reads Cancel means an existing opening is being
            // edited, so the opening is modified instead of created.
            if (this.EditButtonContent == EditButtonContentEnum.Cancel.ToString())
            {
                OpeningPnlCmdObj.SetOpnData(CurrentOpeningDefinitionDataItem);
                iOpngRetVal = OpeningPnlCmdObj.ModifyOpngs();
            }
            else
            {
                OpeningPnlCmdObj.SetOpnData(CurrentOpeningDefinitionDataItem);
                // When creation returns -9 the opening is modified instead; any other non-zero
                // code is treated as a failure below.
                iOpngRetVal = OpeningPnlCmdObj.CreateOpnPnl(true);

                if (iOpngRetVal == -9)
                {
                    iOpngRetVal = OpeningPnlCmdObj.ModifyOpngs();
                }
            }

            if (iOpngRetVal != 0)
            {
                OpeningPnlCmdObj.DisplayMessage();
                bNoErrors = false;
            }

            List<int> webNos = new List<int>();
            // The web numbers are the ids of every node in the collection and are passed to both
            // the web height and the D1/D2 queries.
            webNos = CurrentOpeningDefinitionDataItem.NodeCollection.Select(p => p.ID.Value).ToList();

            List<double> listOpeningHeight = new List<double>();
            iOpngRetVal = OpeningPnlCmdObj.GetWebHeight(webNos, listOpeningHeight);

            if (iOpngRetVal == 0)
            {
                // The first height returned becomes the web height; if the list is empty
                // FirstOrDefault gives 0.
                CurrentOpeningDefinitionDataItem.WebHeight.Value = listOpeningHeight.FirstOrDefault();
            }

            List<double> Ps = new List<double>();
            double dWebHeight = (double)CurrentOpeningDefinitionDataItem.WebHeight.Value;
            double dOpeningHeight = (double)CurrentOpeningDefinitionDataItem.OpeningHeight.Value;
            double dOpeningLength = (double)CurrentOpeningDefinitionDataItem.OpeningLength.Value;
            // The configuration value is cast to int here, while the multiple-opening validation
            // passes OpeningModeled instead.
            int iOpeningModeled = (int)CurrentOpeningDefinitionDataItem.OpeningConfiguration.Value;

            iOpngRetVal = OpeningPnlCmdObj.GetD1AndD2(webNos, iOpeningModeled, dWebHeight, dOpeningHeight, dOpeningLength, Ps);

            OpeningPnlCmdObj.Dispose();

            return bNoErrors;
        }

        /// <summary>
        /// Apply button functionality
        /// </summary>
        /// <returns>If function succeedded</returns>
        private int ApplyFunctionLogic()
        {
            // Writes each entered value on its own line; validation and saving below follow the
            // same steps whatever this text holds.
            StringBuilder message = new StringBuilder("The Entered Values are:");

            message.AppendFormat("\nOpeningConfiguration: {0}", CurrentOpeningDefinitionDataItem.OpeningConfiguration.Value);
            message.AppendFormat("\nOpeningId: {0}", CurrentOpeningDefinitionDataItem.OpeningIdString.ToString());
            message.AppendFormat("\nWebHeight: {0}", CurrentOpeningDefinitionDataItem.WebHeight.Value);
            message.AppendFormat("\nEffectiveWebHeight: {0}", CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value);
            message.AppendFormat("\nOpeningHeight: {0}", CurrentOpeningDefinitionDataItem.OpeningHeight.Value);
            message.AppendFormat("\nOpeningLength: {0}", CurrentOpeningDefinitionDataItem.OpeningLength.Value);
            message.AppendFormat("\nD1: {0}", CurrentOpeningDefinitionDataItem.D1.Value);
            message.AppendFormat("\nD2: {0}", CurrentOpeningDefinitionDataItem.D2.Value);
            message.AppendFormat("\nP1: {0}", CurrentOpeningDefinitionDataItem.P1Ref.Value);
            message.AppendFormat("\nP2: {0}", CurrentOpeningDefinitionDataItem.P2Ref.Value);
            message.AppendFormat("\nOpeningModeled: {0}", CurrentOpeningDefinitionDataItem.OpeningModeled.Value);
            message.AppendFormat("\nSequentialOpening: {0}", CurrentOpeningDefinitionDataItem.SequentialOpening.Value);
            message.AppendFormat("\nDistanceBWO: {0}", CurrentOpeningDefinitionDataItem.DistanceBWO.Value);

            // Returns -1 before any panel object is created, so failed validation leaves the model
            // unchanged.
            if (ValidateData().ToList().Count > 0)
            {
                return -1;
            }

            int iOpngRetVal = -1;
            ManagedPanelAutomation OpeningPnlCmdObj = new ManagedPanelAutomation();

            if (this.EditButtonContent == EditButtonContentEnum.Cancel.ToString())
            {
                OpeningPnlCmdObj.SetOpnData(CurrentOpeningDefinitionDataItem);
                iOpngRetVal = OpeningPnlCmdObj.ModifyOpngs();
            }
            else
            {
                OpeningPnlCmdObj.SetOpnData(CurrentOpeningDefinitionDataItem);
                iOpngRetVal = OpeningPnlCmdObj.CreateOpnPnl(false);

                // A negative result falls back to modifying only when Define triggered the action
                // and the code is -9; any other failure goes to DisplayMessage.
                if (iOpngRetVal < 0)
                {
                    if(m_buttonTrigger == DefineButtonContentEnum.Define.ToString() && iOpngRetVal == -9)
                    {
                        iOpngRetVal = OpeningPnlCmdObj.ModifyOpngs();
                    }
                }
            }

            // Only a zero result resets the popups, the button captions and the read-only state.
            if (iOpngRetVal == 0)
            {
                //Navigate the User to Main View
                this.HandleChangedViewAfterEdit();

                IsDefineCellButtonPopupOpen = false;
                ShowOpeningDefinition = true;
                IsEditOpeningButtonPopupOpen = false;

                //Set The Define Cell Button to Define , if the button are in Cancel , when Apply button has been clicked
                if (DefineButtonContent == DefineButtonContentEnum.Cancel.ToString())
                {
                    DefineButtonContent = DefineButtonContentEnum.Define.ToString();
                }

                //Set the Edit Opening Button and Control to Enabled , if the button are in Cancel , when Apply button has been clicked
                if (this.EditButtonContent == EditButtonContentEnum.Cancel.ToString())
                {
                    IsEditOpeningDataInEditMode = true;
                    this.EditButtonContent = EditButtonContentEnum.Edit.ToString();
                }

                // To update the Clear Button to Enabled
                if (CurrentOpeningDefinitionDataItem.OpeningIds.Count == 1)
                {
                    (this.OpeningClearCommand as DelegateCommandBase).RaiseCanExecuteChanged();
                }

                this.EditCancelKeyPressed = EnumInputType.ReadOnly;

                // For a direct Apply the cancel routine also runs, and ButtonTrigger holds "Apply"
                // only for the duration of that call.
                if (m_isTriggeredFromApply)
                {
                    //To Set The Flag
                    this.ButtonTrigger = "Apply";

                    this.CancelFunctionalityCommand();

                    //To Reset The Flag
                    this.ButtonTrigger = string.Empty;
                }
            }
            else
            {
                //Show TheMessages from DataModel
                OpeningPnlCmdObj.DisplayMessage();
            }

            //Dispose the Object
            OpeningPnlCmdObj.Dispose();
            // Returns 0 once validation has passed, whether or not the create or modify call
            // succeeded; failures are reported only through DisplayMessage.
            return 0;
        }

        /// <summary>
        /// Define Button Functionality
        /// </summary>
        private void DefineFunctionality()
        {
            // InitializeControls runs both before and after the data item is refreshed, so the
            // second pass sees the refreshed values.
            EnableDisableDataEntryControls();
            this.IsDefineCellButtonPopupOpen = true;
            this.IsEditOpeningButtonPopupOpen = true;
            InitializeControls();
            RefreshCurrentOpeningDefDataItem();
            InitializeControls();
            this.NotifyPropChanged("DefineCell");
        }

        /// <summary>
        /// Edit Button Functionality
        /// </summary>
        private void EditFunctionality()
        {
            // The item is refreshed before it is backed up, so a later cancel of the edit restores
            // the refreshed values.
            RefreshCurrentOpeningDefDataItem();
            
            // CancelEditFunctionality makes the same call with the arguments swapped, so the two
            // calls move data between the item and the backup in opposite directions.
            CopyDataItem(BackUpDataItem, CurrentOpeningDefinitionDataItem);

            this.IsEditOpeningButtonPopupOpen = true;
            this.IsDefineCellButtonPopupOpen = true;

            // Full lookups are enabled only when the opening id string holds a comma, that is,
            // more than one id.
            FullLookupsModelEnabled = CurrentOpeningDefinitionDataItem.OpeningIdString.ToString().Contains(',');

            SelectionMode = OpeningSelectionModes.EditMode;

            EditCancelKeyPressed = EnumInputType.Editable;

            this.IsEditOpeningDataInEditMode = false;

            // With more than one opening id the edit opening popup is closed again after being
            // opened above.
            if (CurrentOpeningDefinitionDataItem.OpeningIds.Count > 1)
            {
                this.IsEditOpeningButtonPopupOpen = false;
            }
        }

        /// <summary>
        /// Cancel Button Functionality
        /// </summary>
        /// <param name="bOnlyYesNo">If the functionality is triggered , rom Apply Cancel</param>
        /// <returns>False , if the functionality has to be stopped , because of invvalid data or anything</returns>
        private bool CancelFunctionality(bool bOnlyYesNo = false)
        {
            // ButtonTrigger keeps the Cancel text until the end; if the user stops the cancel
            // below, the method returns early and the value stays set.
            this.ButtonTrigger = DefineButtonContentEnum.Cancel.ToString();
            this.IsDefineCellButtonPopupOpen = false;
            this.IsEditOpeningButtonPopupOpen = false;

            //If the Cancel is pressed , when atleast one cell is Selected
            if (this.HasSelectedCells)
            {
                // When cells are selected, the user's answer decides whether cancelling continues;
                // false ends the method with the popups already closed.
                bool cancelToMain = this.CancelCurrentOpeningApply(bOnlyYesNo);

                //End Current Functionality
                if (!cancelToMain)
                {
                    return cancelToMain;
                }
            }
            else
            {
                // Without a selection there is nothing to confirm, so the controls are reset
                // directly.
                InitializeControls();
            }

            this.CancelFunctionalityCommand();

            //Navigate the User to Main View
            this.NavigateToMainView();

            this.EditCancelKeyPressed = EnumInputType.Editable;

            //To Set the Flag for Old Mechanism
            this.ButtonTrigger = string.Empty;
            return true;
        }

        /// <summary>
        /// Cancel Edit Opening Functionality
        /// </summary>
        /// <param name="bOnlyYesNo">Only YES NO4</param>
        /// <returns>status of function call</returns>
        private bool CancelEditFunctionality(bool bOnlyYesNo = false)
        {
            // The user's answer decides whether the edit is dropped; false leaves the current
            // values and the edit mode unchanged.
            bool editCancel = this.CancelCurrentEditOpeningApply(bOnlyYesNo);

            //End Current Functionality
            if (!editCancel)
            {
                return editCancel;
            }

            //Edit Cancel
            this.CopyDataItem(CurrentOpeningDefinitionDataItem, BackUpDataItem);
            this.IsEditOpeningDataInEditMode = true;
            return true;
        }

        /// <summary>
        /// Force Cancel Functionality
        /// </summary>
        /// <returns>status of function call</returns>
        private bool ForceCancelFunctionality()
        {
            // Unlike CancelFunctionality, this asks nothing and always returns true, so it can
            // close the screen regardless of its data.
            this.IsDefineCellButtonPopupOpen = false;
            this.IsEditOpeningButtonPopupOpen = false;
            this.EditCancelKeyPressed = EnumInputType.Editable;
            this.IsEditOpeningDataInEditMode = true;
            this.InitializeControls();
            this.RefreshCurrentOpeningDefDataItem();
            this.CancelFunctionalityCommand();
            // Navigation happens before the three commands re-evaluate CanExecute, so their state
            // reflects the reset screen.
            this.NavigateToMainView();
            (this.OpeningVBACommand as DelegateCommandBase).RaiseCanExecuteChanged();
            (this.OpeningChangePositionCommand as DelegateCommandBase).RaiseCanExecuteChanged();
            (this.OpeningClearCommand as DelegateCommandBase).RaiseCanExecuteChanged();

            this.ButtonTrigger = string.Empty;
            return true;
        }

        /// <summary>
        /// Function to Handle Validation Part
        /// </summary>
        /// <returns>List of Validation Errors</returns>
        #region ValidateData
        private IEnumerable<string> ValidateData()
        {
            // Exactly one id uses the single-opening checks; zero ids or several ids go to the
            // multiple-opening checks.
            if (CurrentOpeningDefinitionDataItem.OpeningIds.Count == 1)
            {

                return ValidateSingleOpening();
            }
            else
            {
                return ValidateMultipleOpenings();
            }
        }

        private IEnumerable<string> ValidateMultipleOpenings()
        {
            // Only nodes with a non-null id greater than zero count as openings.
            var opn = CurrentOpeningDefinitionDataItem.NodeCollection.Where(p => p.ID != null && p.ID > 0).ToList();

            // The invalid id error is stored in OpeningIdError and yielded, but the iterator keeps
            // going with an empty list.
            if (!opn.Any())
            {
                OpeningIdError = new StringBuilder("The Opening Id is Invalid.").ToString();
                yield return OpeningIdError;
            }

            var openingsCollection = opn.Where(p => p.OpeningNumber != null && p.OpeningNumber.Value > 0).ToList();

            // When some openings have a number and some do not, every numbered opening is given
            // the first opening's number; nodes without a number are left unchanged. For numbers 3
            // and 5 plus one unnumbered node, the result is 3, 3 and the unnumbered node.
            if (opn.Count != openingsCollection.Count && openingsCollection.Count > 0)
            {
                var FirstOpeningNumberId = openingsCollection.FirstOrDefault().OpeningNumber.Value;
                openingsCollection.ForEach(p => p.OpeningNumber = FirstOpeningNumberId);
            }

            // Because this is an iterator, the number rewrite above and the data context call run
            // again each time the result is enumerated.
            ObservableCollection<KeyValuePair<int, string>> errors = new ObservableCollection<KeyValuePair<int, string>>();
            int iRetVal = -1;
            List<int> Opngs = (from p in opn select (int)p.ID.Value).ToList();
            double dOpeningHeight = CurrentOpeningDefinitionDataItem.OpeningHeight.Value.Value;
            double dOpeningLength = CurrentOpeningDefinitionDataItem.OpeningLength.Value.Value;
            double dOpeningSpace = CurrentOpeningDefinitionDataItem.DistanceBWO.Value.Value;
            int iOpeningModeled = (int)CurrentOpeningDefinitionDataItem.OpeningModeled.Value;

            // The return code chooses which messages the switch below yields.
            iRetVal = OpeningDefinitionsDataContext.ValidateOpeningID(Opngs, iOpeningModeled, dOpeningHeight, dOpeningSpace, dOpeningLength);

            // Any node whose location differs from the modeled type gives this message; a -36 code
            // below yields the same text again.
            if ((CurrentOpeningDefinitionDataItem.NodeCollection.Where(p => p.OpeningLocation.Value != CurrentOpeningDefinitionDataItem.OpeningModeled.Value)).Count() > 0)
            {
                yield return
                    "The Opening Model Type is inconsistent. Please correct the Opening Data.";
            }

            switch (iRetVal)
            {
                // Codes -1 and -2, and any code not listed, yield no message.
                case -1:
                    break;
                case -2:
                    break;
                case -36:
                    yield return
                        "The Opening Model Type is inconsistent. Please correct the Opening Data.";

                    break;

                case 1:
                case 16:
                    // Length and height are each limited to 10; a length of 12 and a height of 8
                    // yield one message, naming Opening Length only.
                    if ((CurrentOpeningDefinitionDataItem.OpeningLength.Value) > 10)
                    {
                        // The key holds the value truncated to an int; only the display name goes
                        // into the message.
                        errors.Add(new KeyValuePair<int, string>((int)CurrentOpeningDefinitionDataItem.OpeningLength.Value, @"Opening Length"));
                    }
                    if ((CurrentOpeningDefinitionDataItem.OpeningHeight.Value) > 10)
                    {
                        errors.Add(new KeyValuePair<int, string>((int)CurrentOpeningDefinitionDataItem.OpeningHeight.Value, @"Opening Depth"));
                    }

                    if (errors.Count > 0)
                    {
                        foreach (var error in errors)
                        {
                            yield return string.Concat("The value of", " ", CsrsFrameworkHelper.GetDisplayName(error.Value),
                                " should not be greater than 10");
                        }
                    }

                    break;
                // Codes 17, 2, 4 and 48 all yield the same geometry and spacing message.
                case 17:
                case 2:
                case 4:
                case 48:
                    yield return
                        "The Data provided for Opening geometry and the Spacing between Openings is inconsistent. Please correct the Opening Data.";

                    break;
            }
        }

        private IEnumerable<string> ValidateSingleOpening()
        {
            // Starts as two empty strings so that the -4 check and the loop below work even before
            // the data context fills the array.
            var errors = new string[2] { string.Empty, string.Empty };
            var dicResult = new Dictionary<int, string>();

            if (EditButtonContent == EditButtonContentEnum.Cancel.ToString())
            {
                // While editing, the values come from the screen properties rather than from
                // CurrentOpeningDefinitionDataItem.
                errors = OpeningDefinitionsDataContext.ValidateOpeningID(CurrentOpeningDefinitionDataItem.OpeningIdString, CurrentOpeningDefinitionDataItem.NodeCollection.FirstOrDefault().ID.Value, (int)CurrentOpeningDefinitionDataItem.OpeningModeled.Value, CurrentOpeningDefinitionDataItem.OpeningHeight.Value.Value, CurrentOpeningDefinitionDataItem.DistanceBWO.Value.Value,
CurrentOpeningDefinitionDataItem.OpeningLength.Value.Value, out dicResult);
            }
            else
            {
                // The first node's id is passed along with the id string, so the node collection
                // must have at least one entry here.
                errors = OpeningDefinitionsDataContext.ValidateOpeningID(
CurrentOpeningDefinitionDataItem.OpeningIdString, CurrentOpeningDefinitionDataItem.NodeCollection.FirstOrDefault().ID.Value, (int)CurrentOpeningDefinitionDataItem.OpeningModeled.Value,
CurrentOpeningDefinitionDataItem.OpeningHeight.Value.Value, CurrentOpeningDefinitionDataItem.DistanceBWO.Value.Value,
CurrentOpeningDefinitionDataItem.OpeningLength.Value.Value, out dicResult);

                // A second check is considered only when some entry in dicResult is the delete or
                // clear message.
                if (dicResult.ContainsValue(OpeningDefinitionsDataContext.STR_MessageBox_DelClr))
                {
                    // When the result needs a delete or clear and Define triggered the call,
                    // validation runs again with the input type set to disabled; the result for
                    // key 15 in dicResult must match as well.
                    if (m_buttonTrigger == DefineButtonContentEnum.Define.ToString() && dicResult.FirstOrDefault(x => x.Key == 15).Value == OpeningDefinitionsDataContext.STR_MessageBox_DelClr)
                    {
                        errors = OpeningDefinitionsDataContext.ValidateOpeningID(CurrentOpeningDefinitionDataItem.OpeningIdString, CurrentOpeningDefinitionDataItem.NodeCollection.FirstOrDefault().ID.Value, (int)CurrentOpeningDefinitionDataItem.OpeningModeled.Value,
                            CurrentOpeningDefinitionDataItem.OpeningHeight.Value.Value, CurrentOpeningDefinitionDataItem.DistanceBWO.Value.Value,
                            CurrentOpeningDefinitionDataItem.OpeningLength.Value.Value, out dicResult, EnumInputType.ReadOnly);
                    }
                }
            }

            // A first entry of -4 gives an extra invalid id message only when dicResult has entries;
            // the -4 text itself is also returned by the loop below.
            if ((string.Compare(errors[0], "-4", StringComparison.Ordinal) == 0) && (dicResult.Count > 0))
            {
                yield return "The selected opening panel id is invalid.";
            }

            // Empty entries are skipped, so an all-empty array yields no errors and validation
            // passes.
            foreach (var error in errors.Where(s => !string.IsNullOrEmpty(s)))
            {
                yield return error;
            }
        }
        #endregion ValidateData
    }
}
