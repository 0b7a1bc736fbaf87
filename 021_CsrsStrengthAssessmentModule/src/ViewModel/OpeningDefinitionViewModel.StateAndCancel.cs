using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Stage2.Common;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>Published once the copies of an opening were applied (true): the copy dialog closes.</summary>
    public class CopyOpeningEvent : CompositePresentationEvent<bool>
    {
    }

    /// <summary>The captions of the Define button: Define, or Cancel while a definition is in progress.</summary>
    public enum DefineButtonContentEnum
    {
        Define,
        Cancel
    }

    /// <summary>The captions of the Edit button: Edit, or Cancel while an opening is edited.</summary>
    public enum EditButtonContentEnum
    {
        Edit,
        Cancel
    }

    /// <summary>
    /// The checks of the opening ids and sizes before an opening is applied.
    /// </summary>
    public static class OpeningDefinitionsDataContext
    {
        /// <summary>The result that asks for the opening to be deleted or cleared first.</summary>
        public const string STR_MessageBox_DelClr = "DelClr";

        /// <summary>
        /// The checks of one opening: [0] the id ("-4" for an id that is no positive number, the
        /// panel id then invalid), [1] the sizes; results holds each failed check by number (15:
        /// an opening of this id exists already and is to be cleared before it is defined again).
        /// </summary>
        public static string[] ValidateOpeningID(Csrs.Common.Base.DataAttribute<string> openingIds, int? firstNode, int openingModeled, double openingHeight, double spacing, double openingLength, out Dictionary<int, string> results, EnumInputType mode = EnumInputType.Editable)
        {
            results = new Dictionary<int, string>();
            var errors = new string[2] { string.Empty, string.Empty };
            if (!int.TryParse(openingIds.Value, out int id) || id <= 0 || firstNode == null)
            {
                errors[0] = "-4";
                results[4] = errors[0];
            }
            else if (mode != EnumInputType.ReadOnly && CSRS.DAC.PanelDb.Openings.ContainsKey(id))
            {
                results[15] = STR_MessageBox_DelClr;
            }
            if (openingHeight <= 0 || openingLength <= 0 || spacing < 0)
            {
                errors[1] = "The Opening Height, Length and the Spacing between Openings must be greater than 0.";
                results[16] = errors[1];
            }
            return errors;
        }

        /// <summary>
        /// The checks of several openings together: 0 when they fit, -2 without openings, 16 when
        /// a size is not positive, 2 when they overlap (spacing below the length).
        /// </summary>
        public static int ValidateOpeningID(List<int> openings, int openingModeled, double openingHeight, double spacing, double openingLength)
        {
            if (openings.Count == 0)
                return -2;
            if (openingHeight <= 0 || openingLength <= 0)
                return 16;
            return spacing < openingLength ? 2 : 0;
        }
    }

    /// <summary>
    /// Members of opening definition that its pieces use and no piece declares, written from their
    /// callers: the screen's state, the Patran messages and the steps of Define, Edit and Cancel.
    /// </summary>
    public partial class OpeningDefinitionViewModel
    {
        public string ButtonTrigger
        {
            get { return m_buttonTrigger; }
            set { m_buttonTrigger = value; }
        }

        /// <summary>A message for Patran: assigning it sends it.</summary>
        public string PokeString
        {
            get { return m_PokeString; }
            set
            {
                m_PokeString = value;
                SendPatranCommand(value);
            }
        }

        private string m_PokeString;

        public bool IsValidationSuccessful { get; set; }
        public bool IsKeyProcessing { get; set; }
        public bool IsNavigating { get; set; }
        public bool IsGridReadOnly { get; set; } = true;
        public bool IsCancel { get; set; }
        public bool IsExistMarkedModel { get; set; }
        public bool IsPanelChanged { get; set; }
        public bool IsDefinitionInProgress { get; set; }
        public bool PreviousRecord { get; set; }
        public bool ShowOpeningDefinition { get; set; }
        public bool IsDefineCellButtonPopupOpen { get; set; }
        public bool IsEditOpeningButtonPopupOpen { get; set; }
        public bool IsEditOpeningDataInEditMode { get; set; } = true;
        public bool IsShowInRelocatedState { get; set; }
        public bool FullLookupsModelEnabled { get; set; }
        public bool ChangeButtonVisbility { get; set; }
        public bool BusyEdit { get; set; }
        public bool OpeningIdContentColor { get; set; }
        public string OpeningIdError { get; set; }
        public EnumInputType OpeningNameInputType { get; set; }
        public EnumInputType EditCancelKeyPressed { get; set; }
        public EnumInputType EdgeDistanceTypeMode { get; set; }
        public EnumInputType IsModelDirty { get; set; }
        public object PanelPointsIndex { get; set; }
        public object ClosingVSize { get; set; }
        public object ClosingWSize { get; set; }

        /// <summary>Whether any corner of the opening has a node.</summary>
        private bool HasSelectedCells => CurrentOpeningDefinitionDataItem.NodeCollection.Any(n => n.ID != null);

        public DelegateCommand CancelCommand => m_CancelCommand ?? (m_CancelCommand = new DelegateCommand(() => CancelFunctionality()));
        private DelegateCommand m_CancelCommand;
        public DelegateCommand OpeningClearCommand => UnmarkCommand;
        public DelegateCommand OpeningChangePositionCommand => EditCommand;
        public DelegateCommand OpeningVBACommand => PreviewCommand;

        /// <summary>Patran's replies reach the screen (they are published on the socket).</summary>
        private void ListenToStage2HostPropertyChanged()
        {
            if (m_SocketService != null)
                OnNavigatedTo();
        }

        private void StopListeningToStage2HostPropertyChanged()
        {
            if (m_SocketService != null)
            {
                m_SocketService.MessageReceived -= socketServices_MessageReceived;
                m_SocketService.ErrorDetected -= m_SocketService_ErrorDetected;
            }
        }

        /// <summary>The notifications the view acts on (cell selection, masks, buttons) go to the view.</summary>
        private void OpeningDefinitionViewModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "SelectCell":
                case "DefineCell":
                case "SetRowIndex":
                case "SetMaskas9Digits":
                case "SetMaskasString":
                case "DisableButton":
                case "EnableButton":
                    if (Application.Current != null)
                        CallViewFunction(e.PropertyName);
                    break;
            }
        }

        private void RefreshAllCommands()
        {
            DefineCommand?.RaiseCanExecuteChanged();
            EditCommand?.RaiseCanExecuteChanged();
            UnmarkCommand?.RaiseCanExecuteChanged();
            CopyDefinitionCommand?.RaiseCanExecuteChanged();
            m_CancelCommand?.RaiseCanExecuteChanged();
        }

        private void QueryXamlRefresh()
        {
            RefreshAllCommands();
        }

        private void RefreshOpeningData()
        {
            OnPropertyChanged("CurrentOpeningDefinitionDataItem");
            RefreshAllCommands();
        }

        /// <summary>Ends the define or edit: node picking done, both buttons back to Define and Edit.</summary>
        private void CancelFunctionalityCommand()
        {
            CallPatranDonePickingNodes();
            SelectionMode = OpeningSelectionModes.PanelMode;
            DefineButtonContent = DefineButtonContentEnum.Define.ToString();
            EditButtonContent = EditButtonContentEnum.Edit.ToString();
            RefreshAllCommands();
        }

        /// <summary>A pending define is given up: changes made are saved or dropped as the user answers; false when the user cancels.</summary>
        private bool CancelCurrentOpeningApply(bool bOnlyYesNo)
        {
            return !AreAnyChangesMade() || AskForSave(bOnlyYesNo);
        }

        private bool CancelCurrentEditOpeningApply(bool bOnlyYesNo)
        {
            return CancelCurrentOpeningApply(bOnlyYesNo);
        }

        private bool ConfirmCancel(bool bOnlyYesNo = false)
        {
            return CancelCurrentOpeningApply(bOnlyYesNo);
        }

        /// <summary>Data entry opens for a define.</summary>
        private void EnableDisableDataEntryControls()
        {
            IsEverythingEnabled = true;
            IsNodeGridEnabled = true;
        }

        private void InitializeControls()
        {
            IsNodeGridEnabled = DefineButtonContent == DefineButtonContentEnum.Cancel.ToString() || EditButtonContent == EditButtonContentEnum.Cancel.ToString();
        }

        /// <summary>Back to the opening list: data entry closes.</summary>
        private void NavigateToMainView()
        {
            IsEverythingEnabled = false;
            IsNodeGridEnabled = false;
        }

        private void HandleChangedViewAfterEdit()
        {
            IsPanelChanged = false;
            NavigateToMainView();
        }

        private static string GetPanelProtectObjectsCommand(int level)
        {
            return "csrs_panels.protect_objects|" + level + "|";
        }

        private static string GetPanelUnProtectObjectsCommand(int level)
        {
            return "csrs_panels.unprotect_objects|" + level + "|";
        }
    }
}
