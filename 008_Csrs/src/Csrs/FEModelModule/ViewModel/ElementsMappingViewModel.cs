/*
 * Runs the elements-mapping step of the local finite-element model by sending pipe-delimited
 * commands through the socket service and showing the outcome in bindable properties.
 * OnNavigatedTo subscribes to the socket events and sends a construct command, and OnNavigatedFrom
 * sends destruct and unsubscribes, so replies are only handled between those two calls. The mesh
 * size edited here is kept in the case data's FEDataModel. Its input type switches between
 * Percentage, meaning 0.8 of the local model length, and CustomConstraints. Mapping sends
 * find_parents and opens a progress indicator, which is closed when the "Parents Found" reply
 * arrives or when building or sending the command throws.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Command;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Input;

namespace Csrs.FEModelModule.ViewModel
{
    public class ElementsMappingViewModel : BaseViewModel
    {
        #region Members
        string editText;
        IDialogService m_dialogService;
        private ISocketServices m_SocketService;
        private IProgressbar bsyIndicator = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
        private bool m_IsEditElements;
        private bool m_IsMappingDone;

        private ElementsMappingModel m_ElementsMappingModel;
        #endregion Members

        #region Constructor
        public ElementsMappingViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketServices, IUnityContainer container, ICsrsApplicationBusyService applicationService, IDialogService dialogService)
            : base(regionManager, eventAggregator)
        {
            CommonMethods.ActivityLog("Elements Mapping", EnumCategory.Info, EnumPriority.High);

            editText = "Edit";
            m_SocketService = socketServices;
            m_dialogService = dialogService;
            // The model comes from the case data, and a new FEDataModel is created only when that
            // is null.
            FEDataModel = CaseData.GetCaseData.FEDataModel;
            if (FEDataModel == null)
            {
                FEDataModel = new FEDataModel();
            }
            // The element length is reset to 0.8 × local model length and marked Percentage in two
            // cases: when it is zero, or when it is marked Percentage but differs from that value
            // at three decimals. For example, a local length of 10 gives 8, so a stored Percentage
            // value of 7.5 becomes 8.
            if (FEDataModel.EditElementLength.Value == 0 || (FEDataModel.EditElementLength != null && FEDataModel.EditElementLength.InputType == EnumInputType.Percentage && Math.Round(FEDataModel.EditElementLength.Value, 3) != Math.Round((FEDataModel.LocalModelLength.Value * 0.8f), 3)))
            {
                FEDataModel.EditElementLength.Value = (FEDataModel.LocalModelLength.Value * 0.8f);
                FEDataModel.EditElementLength.InputType = EnumInputType.Percentage;
            }

            EditCommand = new CSRSDelegateCommand(this.OnEditElements);
            MapElementsCommand = new CSRSDelegateCommand(this.OnMappingElements);
            // IsMappingDone starts from the model's IsEditElementSelected flag rather than from a
            // mapping run in this view.
            IsMappingDone = FEDataModel.IsEditElementSelected;
        }

        #endregion Constructor

        #region Properties
        public string EditText
        {
            get { return editText; }
            set { editText = value; RaisePropertyChanged("EditText"); }
        }

        public FEDataModel FEDataModel
        {
            get;
            set;
        }

        /// <summary>
        /// This is the text form of the element length, and MapElements parses it back to get the
        /// length it sends.
        /// </summary>
        public string MinMeshsize
        {
            get
            {
                return FEDataModel.EditElementLength.Value.ToString();
            }
            set
            {
                float minMeshsize;

                // Text that parses is stored, and its type is set by comparing the text with 0.8 ×
                // local length rounded to three decimals. With length 10, "8" gives Percentage and
                // "6.5" gives CustomConstraints. Text that does not parse restores the default
                // value.
                if (float.TryParse(value, out minMeshsize))
                {
                    FEDataModel.EditElementLength.Value = minMeshsize;

                    if (FEDataModel.EditElementLength.InputType == EnumInputType.Percentage)
                    {
                        if (minMeshsize.ToString() != Math.Round(FEDataModel.LocalModelLength.Value * 0.8, 3).ToString())
                        {
                            FEDataModel.EditElementLength.InputType = EnumInputType.CustomConstraints;
                        }
                    }
                    if (minMeshsize.ToString() == Math.Round(FEDataModel.LocalModelLength.Value * 0.8, 3).ToString())
                    {
                        FEDataModel.EditElementLength.InputType = EnumInputType.Percentage;
                    }
                }
                else
                {
                    FEDataModel.EditElementLength.Value = FEDataModel.LocalModelLength.Value * 0.8f;
                    FEDataModel.EditElementLength.InputType = EnumInputType.Percentage;
                }
                RaisePropertyChanged("MinMeshsize");
            }
        }

        /// <summary>
        /// The flag also sets the button caption ("Accept" while editing, "Edit" otherwise).
        /// OnEditElements reads it to choose between the child-pick and parent-pick commands.
        /// </summary>
        public bool IsEditElements
        {
            get { return m_IsEditElements; }
            set
            {
                m_IsEditElements = value;
                if (m_IsEditElements == true)
                    EditText = "Accept";
                else
                    EditText = "Edit";
                RaisePropertyChanged("IsEditElements");
            }
        }

        public bool IsMappingDone
        {
            get { return m_IsMappingDone; }
            set
            {
                m_IsMappingDone = value;
                RaisePropertyChanged("IsMappingDone");
            }
        }
        #endregion Properties

        #region Command
        public ICommand EditCommand
        {
            get;
            set;
        }

        public ICommand MapElementsCommand
        {
            get;
            set;
        }
        #endregion Command

        #region ICommand Methods
        private void OnEditElements(object param)
        {
            if (IsEditElements)
            {
                // Each command is a name followed by '|' fields; this one has no arguments.
                var cmd = new StringBuilder("csrs_fm_map.manual_pick_childs").Append("|");
                m_SocketService.SendMessage(cmd.ToString());
            }
            else
            {
                var cmd = new StringBuilder("csrs_fm_map.manual_pick_parent").Append("|");
                m_SocketService.SendMessage(cmd.ToString());
            }
        }

        private void OnMappingElements(object param)
        {
            MapElements();
        }

        /// <summary>
        /// The element length is the shown MinMeshsize value. Thickness deviation is fixed at 15,
        /// and trimming distance is 20 × length. For example, a length of 8 sends
        /// "csrs_FM_map.find_parents|8|15|160|".
        /// </summary>
        private void MapElements()
        {
            try
            {
                var ElementLength = float.Parse(MinMeshsize);
                var ThicknessDeviation = 15f;
                var TrimmingDistanceDeviation = 20f * ElementLength;

                var command = new StringBuilder("csrs_FM_map.find_parents");
                command.AppendFormat("|{0}|{1}|{2}|", ElementLength, ThicknessDeviation, TrimmingDistanceDeviation);
                m_SocketService.SendMessage(command.ToString());

                // The indicator opened here is closed by HandleMessageFromPatron when the "Parents
                // Found" reply arrives. The success dialog below is shown right after the send,
                // without waiting for that reply.
                SetPatranBusy("Mapping Elements in progress");
                FEDataModel.LocalmodelMapping = true;
                IsMappingDone = true;
                IsEditElements = false;

                m_dialogService.ShowMessage("Elements Mapping", "Elements mapped successfully!", MessageBoxButton.OK, MessageBoxImage.Information);
            }

            catch
            {
                // Any exception from parsing or sending closes the indicator and clears
                // IsMappingDone, and no message is shown.
                CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").CloseProgressForPatran();
                IsMappingDone = false;
            }
        }

        /// <summary>
        /// Changes to InputType are ignored, so the assignments below do not re-enter this handler.
        /// Any other change compares the exact float with 0.8 × local length, with no rounding,
        /// unlike the MinMeshsize setter.
        /// </summary>
        private void MinimumMeshSize_UD_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "InputType")
            {
                return;
            }
            else
            {
                if (FEDataModel.EditElementLength.Value != FEDataModel.LocalModelLength.Value * 0.8f)
                {
                    FEDataModel.EditElementLength.InputType = EnumInputType.CustomConstraints;
                }
                else
                {
                    FEDataModel.EditElementLength.InputType = EnumInputType.Percentage;
                }
            }
        }

        #endregion ICommand Methods

        #region Navigation
        /// <summary>
        /// The handlers are attached before construct is sent, so its replies can be handled. The
        /// command carries the model's maximum element length:
        /// "csrs_fm_map.construct|&lt;length&gt;|".
        /// </summary>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            m_SocketService.MessageReceived += socketServices_MessageReceived;
            m_SocketService.ErrorDetected += m_SocketService_ErrorDetected;
            var cmd = new StringBuilder("csrs_fm_map.construct").Append("|");
            cmd.AppendFormat("{0}|", FEDataModel.MaximumElementLength);
            m_SocketService.SendMessage(cmd.ToString());
            base.OnNavigatedTo(navigationContext);
        }

        public override void OnNavigatedFrom(NavigationContext navigationContext)
        {
            // Destruct is sent while the handlers are still attached, and they are removed right
            // after.
            var cmd = new StringBuilder("csrs_fm_map.destruct").Append("|");
            m_SocketService.SendMessage(cmd.ToString());
            m_SocketService.MessageReceived -= socketServices_MessageReceived;
            m_SocketService.ErrorDetected -= m_SocketService_ErrorDetected;
            base.OnNavigatedFrom(navigationContext);
        }

        /// <summary>
        /// Handling is marshalled synchronously to the UI dispatcher because it touches the
        /// progress indicator. Nothing happens when Application.Current is null.
        /// </summary>
        private void socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<string>(this.HandleMessageFromPatron), e.Message.ToString());
            }
        }

        private void m_SocketService_ErrorDetected(object sender, MessageEventArgs args)
        {
            // Error messages starting with "PGT" are dropped before dispatch.
            if (Application.Current != null && !args.Message.ToString().StartsWith("PGT"))
            {
                Application.Current.Dispatcher.Invoke(new Action<string>(HandleErrorFromPatran), args.Message.ToString());
            }
        }

        /// <summary>
        /// Replies are matched by case-sensitive substring, and the markers differ in case
        /// ("csrs_FM_map" vs "csrs_fm_map"), so they must match the sender exactly. Of these
        /// branches, only "Parents Found" has an effect here.
        /// </summary>
        private void HandleMessageFromPatron(string message)
        {
            if (message.Contains("csrs_FM_map|childs|child_eids|"))
            {

            }
            else if (message.Contains("csrs_FM_map|parent|parent_eid|"))
            {

            }
            else if (message.Contains("csrs_fm_map|status_msg|"))
            {
                string[] data = message.Split(new[] { '|' });
            }
            else if (message.Contains("csrs_FM_map Parents Found"))
            {
                SetPatranFree();
            }
            else if (message.Contains("csrs_FM_map|destructed|"))
            {

            }
        }
        /// <summary>
        /// The "Progressbar" object is resolved from the container on each call; the bsyIndicator
        /// field is not used.
        /// </summary>
        private static void SetPatranBusy(string message)
        {
            CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").SetProgressForPatran(message);
        }
        private void SetPatranFree()
        {
            CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar").CloseProgressForPatran();
        }

        private void HandleErrorFromPatran(string message)
        {

        }
        #endregion Navigation
    }
}
