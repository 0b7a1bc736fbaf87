/*
 * Connects the fatigue assessment view's commands to their handlers and implements several of
 * those handlers on this partial view model. IntiCommands builds Prism DelegateCommands; some have
 * can-execute predicates, and some handlers serve more than one command. The ReH and beam depth
 * lost-focus handlers mark the edit dirty. When the fatigue view has a BeamID validation error,
 * they also clear the field while their own change handler is detached. The auto-calculate handler
 * raises the pick-completed flag only around MarkEditDirty. The arrow handler builds a
 * pipe-delimited argument string and sends it through the socket service.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Helpers;
using Csrs.Common.Validation;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using Unity = Microsoft.Practices.Unity;
using System.Runtime.CompilerServices;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using System.Windows.Controls;
using DataPresenter = Infragistics.Windows.DataPresenter;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// Assigns every command property in one pass. ElementEditStart backs two edit-start
        /// commands and OnElemPickEnded backs two pick-end commands. OnWeldCategoryChanged backs
        /// the weld category, web weld category and welder type commands, so a change there affects
        /// all three.
        /// </summary>
        private void IntiCommands()
        {

            // The second delegate is the CanExecute predicate. Prism re-evaluates it only when
            // RaiseCanExecuteChanged is called on the command, so state changes the predicate
            // reads must be followed by that call.
            CalculateFatigueCommand = new DelegateCommand<object>(OnCaluculateFatigue, CanCaluculateFatigue);
            FolderChangedCommand = new DelegateCommand<object>(OnFolderChanged);
            DetailChangedCommand = new DelegateCommand<object>(OnDetailChanged);
            LocationChangedCommand = new DelegateCommand<object>(OnLocationChanged);
            OkFolderAddedCommand = new DelegateCommand<object>(OnOkFolderAdded, CanOk);
            CancelCommand = new DelegateCommand<object>(OnCancel);
            JoinTypeSelectedCommand = new DelegateCommand<object>(HandleJointTypeSelection);
            SelectedHotSpotLocationCommand = new DelegateCommand<object>(OnSelectedHotSpotLocation);
            HotSpotAddedCommand = new DelegateCommand<object>(OnHotSpotAdded, CanAddHotSpot);
            HotSpotCancelCommand = new DelegateCommand<object>(OnHotSpotCancel);
            PickElementsCommand = new DelegateCommand<object>(OnPickElements);
            DeleteFolderCommand = new DelegateCommand<object>(OnDeleteFolder, CanDeleteFolder);
            BeamDepthLostFocusCommand = new DelegateCommand<object>(OnBeamDepthLostFocus);
            ReHLostFocusCommand = new DelegateCommand<object>(OnReHLostFocus);
            DeleteHotSpotCommand = new DelegateCommand<object>(OnDeleteHotSpot, CanDeleteHotSpot);
            RenameFolderCommand = new DelegateCommand<object>(OnRenameFolder, CanRenameFolder);
            RenameHotspotCommand = new DelegateCommand<object>(OnRenameHotSpot, CanRenameHotSpot);
            NodeEditStartCommand = new DelegateCommand<object>(NodeEditStart);
            DisplayContextMenuCommand = new DelegateCommand<object>(DisplayContextMenu);
            DisplaymultiBeamContextMenuCommand = new DelegateCommand<object>(DisplayMultiBeamContextMenu);
            FltDtlElemPickEditStartCommand = new DelegateCommand<object>(ElementEditStart);
            PaintingFltDtlElemPickEditStartCommand = new DelegateCommand<object>(ElementEditStart);
            ResFldrChngCmd = new DelegateCommand<object>(OnResFldrChange);
            PlateAngleEditCompletedCmd = new DelegateCommand<object>(OnPlateAngleEditCompleted);
            PlateAngleEditStartCmd = new DelegateCommand<object>(OnPlateAngleEditStart);
            PlateEditStartCmd = new DelegateCommand<object>(OnPlateEditStart);
            WebPlateEditStartCmd = new DelegateCommand<object>(OnWebPlateEditStart);
            PlateEditEndCommand = new DelegateCommand<object>(OnPlateEditEnd);
            WPlateEditEndCommand = new DelegateCommand<object>(OnWebPlateEditEnd);
            NodeEditEndCommand = new DelegateCommand<object>(OnNodeEditEnded);
            ElemPickEndCmd = new DelegateCommand<object>(OnElemPickEnded);
            ElemPickEndCommand = new DelegateCommand<object>(OnElemPickEnded);
            GetFatigueHotspotRuleCommand = new DelegateCommand<object>(GetFatigueAssessmentResults);
            WeldCategoryChangedCmd = new DelegateCommand<object>(OnWeldCategoryChanged);
            WebWeldCategoryChangedCmd = new DelegateCommand<object>(OnWeldCategoryChanged);
            WelderTypeChangedCmd = new DelegateCommand<object>(OnWeldCategoryChanged);
            MultiBeamEditStartCmd = new DelegateCommand<object>(OnMultiBeamEditStart);
            MultibeamEditEndedCmd = new DelegateCommand<object>(OnMultiBeamEditEnd);
            AutoCalThickEndCmd = new DelegateCommand<object>(OnAutoCalculateElemets);
            ShowArrowChangedCommand = new DelegateCommand<object>(OnShowArrowOnTop);
            ShowCruciChangedCommand = new DelegateCommand<object>(OnShowCruciTJoint);
            ShowResultChangedCommand = new DelegateCommand<object>(OnShowResultSummary);
            PasteCommand = new DelegateCommand<object>(OnCellValuePasting);
        }

        /// <summary>
        /// Handles leaving the ReH field. MarkEditDirty runs with false first. ReH is cleared only
        /// when a BeamID-related validation error is recorded for the fatigue assessment view.
        /// </summary>
        private void OnReHLostFocus(object obj)
        {
            if (FatigueAssmntVM != null)
            {
                FatigueAssmntVM.MarkEditDirty(false);

                // Contains is a substring test, so any property name that includes "BeamID"
                // matches, not only an exact "BeamID". The view name is looked up again for each
                // error checked.
                if (ValidationErrors.Any(x => x.PropertyName.Contains("BeamID") && x.ViewName == CSHelper.FindViewNameByType("FatigueAssessmentView").Value))
                {
                    // ReH_PropertyChanged is detached before the null assignment and the
                    // notification, so clearing the value does not run that handler. Reattaching
                    // it afterwards restores handling of later user edits; dropping the reattach
                    // would silence it for good.
                    FatigueAssmntVM.ReH.PropertyChanged -= ReH_PropertyChanged;
                    FatigueAssmntVM.ReH.InputValue = null;
                    FatigueAssmntVM.ReH.NotifyValueChanged();
                    FatigueAssmntVM.ReH.PropertyChanged += ReH_PropertyChanged;
                }
            }
        }

      

        /// <summary>
        /// Event handler for the BeamDepthLostFocus event in the Fatigue Assessment View Model.
        /// This method is called when the BeamDepth property loses focus.
        /// It clears the beam depth value and re-raises its notification when a matching validation error exists.
        /// </summary>
        /// <param name="obj">The sender object.</param>
        private void OnBeamDepthLostFocus(object obj)
        {
            // Follows the same steps as the ReH handler but targets BeamDepth and its own change
            // handler.
            if (FatigueAssmntVM != null)
            {
                FatigueAssmntVM.MarkEditDirty(false);

                if (ValidationErrors.Any(x => x.PropertyName.Contains("BeamID") && x.ViewName == CSHelper.FindViewNameByType("FatigueAssessmentView").Value))
                {
                    // The detach and reattach around the reset keep BeamDepth_PropertyChanged from
                    // reacting to this programmatic clear, while still letting the view see the
                    // cleared value through NotifyValueChanged.
                    FatigueAssmntVM.BeamDepth.PropertyChanged -= BeamDepth_PropertyChanged;
                    FatigueAssmntVM.BeamDepth.InputValue = null;
                    FatigueAssmntVM.BeamDepth.NotifyValueChanged();
                    FatigueAssmntVM.BeamDepth.PropertyChanged += BeamDepth_PropertyChanged;
                }
            }
        }

        /// <summary>
        /// Enables plate angle editing on the currently selected beam and flags that beam as
        /// edited, so it is treated as changed.
        /// </summary>
        private void OnPlateAngleEditStart(object obj)
        {
            FatigueAssmntVM.SelectedBeam.SetPlateAngleEditAllowed();
            FatigueAssmntVM.SelectedBeam.MarkEdited();
        }

        /// <summary>
        /// PickCompletedState is true only while MarkEditDirty runs, so anything that reads it
        /// during that call sees a completed pick. m_IsAutoPick is set to true and stays true after
        /// this method returns.
        /// </summary>
        private void OnAutoCalculateElemets(object obj)
        {
            FatigueAssmntVM.PickCompletedState.Value = true;
            m_IsAutoPick = true;
            var result = FatigueAssmntVM.MarkEditDirty(false);
            FatigueAssmntVM.PickCompletedState.Value = false;
            // When MarkEditDirty returns null, the to-id, to-type and from-type pick values are
            // refreshed from the current element ids. The from-id pick value is cleared.
            if (result == null)
            {
                ToIdPickValue = CSHelper.GetElementIds(FatigueAssmntVM.ToID);
                ToTypePickValue = CSHelper.GetElementIds(FatigueAssmntVM.ToType);
                FromTypePickValue = CSHelper.GetElementIds(FatigueAssmntVM.FromType);
                FromIdPickValue = null;
            }
        }

        /// <summary>
        /// Shows or hides the arrow on top of the joint visual based on the arrow control state.
        /// </summary>
        /// <param name="obj">Event arguments.</param>
        private void OnShowArrowOnTop(object obj)
        {
            // The script command string is the call name, then the arrow flag, then to_id,
            // to_type, from_type and the first from-intersection element ID. Each field is
            // followed by "|". For example, with the flag on and converted values 12, 3, 5 and 40,
            // the string ends in "|true|12|3|5|40|".
            StringBuilder strPythonScriptArgs = new StringBuilder("    csrs_fatassess.plot_erase_arrow|");

            if (FatigueAssmntVM.ArrowOnTopState.Value)
            {
                strPythonScriptArgs.AppendFormat("{0}|", "true");
            }
            else
            {
                strPythonScriptArgs.AppendFormat("{0}|", "false");
            }

            // Appending the to_id, to_type and from_type parameters
            strPythonScriptArgs.AppendFormat("{0}|", CSHelper.GetDecimalStringToInt(FatigueAssmntVM.ToID));
            strPythonScriptArgs.AppendFormat("{0}|", CSHelper.GetDecimalStringToInt(FatigueAssmntVM.ToType));
            strPythonScriptArgs.AppendFormat("{0}|", CSHelper.GetDecimalStringToInt(FatigueAssmntVM.FromType));

            // Only element [0] of SelectedFrominterSectElems is used, so the list must hold at
            // least one entry or indexing throws. string.Join over one value returns that value
            // unchanged.
            string strBeamIDString = string.Join("|", CSHelper.GetDecimalStringToInt(FatigueAssmntVM.SelectedFrominterSectElems[0].ElementID));
            strPythonScriptArgs.Append(strBeamIDString + "|");
            // The assembled string is handed to the socket service, which issues the plot or erase
            // request for the arrow.
            Socket.OnGenerateGraphs(m_socketService, strPythonScriptArgs.ToString());
            FatigueAssmntVM.ArrowOnTopState.Value = FatigueAssmntVM.ArrowOnTopState.Value;
        }

        /// <summary>
        /// Handler for ShowCruciChangedCommand.
        /// </summary>
        /// <param name="obj">Parameter for the command handler, usually empty.</param>
        private void OnShowCruciTJoint(object obj)
        {
            // Assigns only when the T-joint flag is already off. When it is on, this handler
            // leaves the state untouched.
            if (!FatigueAssmntVM.ShowCruciTJointState.Value)
            {
                FatigueAssmntVM.ShowCruciTJointState.Value = false;
            }
        }

        /// <summary>
        /// Resets the result summary flag when it is not set.
        /// </summary>
        /// <param name="obj">Event arguments.</param>
        private void OnShowResultSummary(object obj)
        {
            // Like the T-joint handler, this writes false only when the summary flag is already
            // false. A true flag is left as it is.
            if (!FatigueAssmntVM.ShowResultSummaryState.Value)
            {
                FatigueAssmntVM.ShowResultSummaryState.Value = false;
            }
        }
    }
}
