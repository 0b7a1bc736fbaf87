/*
 * Exchanges pipe-delimited text messages with the peer behind m_SocketService and applies them to
 * the opening definition form. OnNavigatedTo subscribes to the service's MessageReceived and
 * ErrorDetected events and OnNavigatedFrom unsubscribes them. Between those calls, each message is
 * marshalled to the UI dispatcher and routed by its prefix to a handler that fills
 * CurrentOpeningDefinitionDataItem and re-raises property and command notifications.
 * IsKeyProcessing and m_restrictCalls are raised around bulk field writes and reset afterwards.
 * m_buttonTrigger, set through SetGUIOPerationStatus and during OnNavigatedFrom, decides whether
 * panel selection messages are processed.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Practices.Unity;

using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Common;
using Csrs.Common.Interfaces;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.CommonEntities;
using Csrs.Stage2.Common;
using Csrs.CustomControls;
using Infragistics.Documents.Excel;
using Infragistics.Controls.Grids;
using Csrs.StrengthAssessmentModule.Views;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Windows;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Controls.Primitives;
using System.ComponentModel.DataAnnotations;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class OpeningDefinitionViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region PRIVATE METHODS
        /// <summary>
        /// Resolves the progress indicator from the container under the key "Progressbar" on every
        /// call rather than caching it, and shows the given message through it.
        /// </summary>
        private static void SetPatranBusy(string message)
        {
            IProgressbar progressbarObject = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            progressbarObject.SetProgressForPatran(message);
        }

        /// <summary>
        /// Closes the indicator opened by SetPatranBusy; OpeningDefintionNavigationHappened uses
        /// the two as a pair.
        /// </summary>
        private void SetPatranFree()
        {
            IProgressbar progressbarObject = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
            progressbarObject.CloseProgressForPatran();
        }

        private void SendPatranCommand(string strCommand)
        {
            m_SocketService.SendCommand(strCommand);
        }
        #endregion
        #region Socket Callbacks

        private void m_SocketService_ErrorDetected(object sender, MessageEventArgs e)
        {


            // Dispatcher.Invoke runs the handler synchronously on the UI thread, so the raising
            // thread waits until handling finishes.
            Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(HandleErrorFromPatron), e);
        }

        private void socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            // Application.Current is null once the application object is gone, and this check
            // stops the dispatcher call from throwing in that case.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(HandleMessageFromPatron), e);
            }

        }

        private void HandleErrorFromPatron(MessageEventArgs args)
        {

        }

        private void HandleMessageFromPatron(MessageEventArgs args)
        {
            // Each prefix is tested independently, so one message can reach at most one handler
            // per matching prefix. OpeningData messages are dropped while m_buttonTrigger holds
            // the Define text.
            if (args.Message.StartsWith("csrs_panels|OpeningData|") && m_buttonTrigger != DefineButtonContentEnum.Define.ToString())
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(ProcessPanelSelection), args);
            if (args.Message.StartsWith("csrs_panels|NewOpening|"))
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(ProcessPanelCreation), args);
            if (args.Message.StartsWith("csrs_panels|NewIDTyped"))
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(ProcessNewIdTyped), args);

            if (args.Message.StartsWith("csrs_panels|NodeID|"))
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(ProcessGetNodeId), args);

        }

        /// <summary>
        /// Expects "csrs_panels|NodeID|&lt;id&gt;"; when field 2 is not an integer the message is
        /// ignored and no state changes.
        /// </summary>
        private void ProcessGetNodeId(MessageEventArgs args)
        {

            int nodeId;
            var messageString = args.Message.Split('|');
            if (Int32.TryParse(messageString[2], out nodeId))
            {
                // IsKeyProcessing is raised only around the SetRowIndex notification, so listeners
                // see it set while that notification runs.
                IsKeyProcessing = true;
                NotifyPropChanged("SetRowIndex");
                IsKeyProcessing = false;
                // The parsed ID goes into the node at NodeSelectedIndex, the node the user is
                // currently mapping.
                CurrentOpeningDefinitionDataItem.NodeCollection[NodeSelectedIndex].ID = nodeId;

                //Logic to Select Row Only When
                //All Nodes Mapped
                if (CurrentOpeningDefinitionDataItem != null && CurrentOpeningDefinitionDataItem.NodeCollection != null)
                {
                    // The opening is requested by IDs only once every node has one; with four
                    // nodes holding 12, 15, null and 20, nothing is sent until the third node is
                    // filled.
                    if (CurrentOpeningDefinitionDataItem.NodeCollection.All(p => p.ID != null))
                    {
                        CallPatranGetOpeningByIds();
                    }
                }


                NotifyPropChanged("SelectCell");
                // After a node pick the selection mode returns to panel mode.
                SelectionMode = OpeningSelectionModes.PanelMode;
            }
        }

        /// <summary>
        /// The message content is not read; the handler only resets OpeningIdContentColor and
        /// re-raises notifications so the fill colour and the Define and Copy availability are
        /// re-evaluated.
        /// </summary>
        private void ProcessNewIdTyped(MessageEventArgs obj)
        {
            IsKeyProcessing = true;
            OpeningIdContentColor = false;
            QueryXamlRefresh();
            NotifyPropChanged("AssignedFillColor");
            NotifyPropChanged("CanExecuteDefinition");
            NotifyPropChanged("CanExecuteCopy");
        }

        private void ProcessPanelCreation(MessageEventArgs args)
        {
            try
            {
                // Expects "csrs_panels|NewOpening|<openingId>|<panelId>", so field 2 is the
                // opening and field 3 the panel.
                var messageString = args.Message.Split('|');

                IsKeyProcessing = true;
                CurrentOpeningDefinitionDataItem.PanelIdString.Value = messageString[3];
                EdgeDistanceTypeMode = EnumInputType.None;
                CurrentOpeningDefinitionDataItem.OpeningIdString.Value = messageString[2];
                IsKeyProcessing = false;

                // BackUpDataItem receives the same two identifiers, so it stays aligned with the
                // current item before RefreshOpeningData runs.
                BackUpDataItem.PanelIdString.Value = messageString[3];
                BackUpDataItem.OpeningIdString.Value = messageString[2];

                RefreshOpeningData();

            }
            finally
            {
                // Runs even when a missing field throws, so IsKeyProcessing is never left set by
                // this method.
                IsKeyProcessing = false;
            }

        }

        private void ProcessPanelSelection(MessageEventArgs args)
        {
            try
            {
                m_restrictCalls = true;
                // Field layout: 2 opening ID, 3 panel ID, 4 to 7 node IDs, 8 configuration, 9 to
                // 14 dimensions, 15 to 17 integer flags, 18 sequential flag, 19 distance between
                // openings.
                var messageString = args.Message.Split('|').ToArray();
                // An empty FL id means nothing is selected. The form is cleared only while
                // DefineButtonContent holds the Define text.
                if (messageString[2] == string.Empty)
                {
                    if (DefineButtonContent == DefineButtonContentEnum.Define.ToString())
                    {
                        RefreshCurrentOpeningDefDataItem();
                    }

                    return;
                }

                // A define or edit in progress must be confirmed as cancelled first; when the user
                // declines, the selection is dropped and the form keeps its unsaved values.
                if (DefineButtonContent == DefineButtonContentEnum.Cancel.ToString())
                {
                    if (!ConfirmCancel())
                    {
                        return;
                    }
                    else
                    {
                        DefineButtonContent = DefineButtonContentEnum.Define.ToString();
                    }
                }
                if (EditButtonContent == EditButtonContentEnum.Cancel.ToString())
                {
                    if (!ConfirmCancel())
                    {
                        return;
                    }
                    else
                    {
                        EditButtonContent = EditButtonContentEnum.Edit.ToString();
                    }
                }

                ChangeButtonVisbility = true;

                IsKeyProcessing = true;
                CurrentOpeningDefinitionDataItem.OpeningIdString.Value = messageString[2];
                CurrentOpeningDefinitionDataItem.PanelIdString.Value = messageString[3];

                // A comma in the panel ID marks a relocated opening, for example "101,102" sets
                // IsShowInRelocatedState while "101" clears it.
                IsShowInRelocatedState = CurrentOpeningDefinitionDataItem.PanelIdString.Value.Contains(',');

                IsKeyProcessing = false;
                EdgeDistanceTypeMode = EnumInputType.Default;

                List<int> pid = new List<int>();
                // With exactly one entry in NodeCollection, fields 4 to 7 are parsed into pid;
                // otherwise every node ID is cleared and pid stays empty, so the copy loop below
                // does nothing.
                if (CurrentOpeningDefinitionDataItem.NodeCollection.Count == 1)
                {
                    for (int i = 4; i <= 7; i++)
                    {
                        pid.Add(int.Parse(messageString[i]));
                    }
                }
                else
                {
                    CurrentOpeningDefinitionDataItem.NodeCollection.ToList().ForEach(a => a.ID = null);
                }
                // Copies pid into the nodes by position, first ID to first node.
                for (Int32 i = 0; i < pid.ToArray().Length; i++)
                {
                    CurrentOpeningDefinitionDataItem.NodeCollection.ToArray()[i].ID = pid.ToArray()[i];
                }

                // "0" maps to Type1, "1" to Type2 and -1 to None; any other integer, such as "2"
                // or "00", leaves the configuration unchanged, and non-numeric text makes
                // int.Parse throw.
                if (messageString[8] == 0.ToString())
                    CurrentOpeningDefinitionDataItem.OpeningConfiguration.Value = OpeningConfiguration.Type1;
                else if (messageString[8] == 1.ToString())
                    CurrentOpeningDefinitionDataItem.OpeningConfiguration.Value = OpeningConfiguration.Type2;
                else if (int.Parse(messageString[8]) == -1)
                    CurrentOpeningDefinitionDataItem.OpeningConfiguration.Value = OpeningConfiguration.None;

                // double.Parse uses the current culture, so the decimal separator in the message
                // must match it.
                CurrentOpeningDefinitionDataItem.WebHeight.Value = double.Parse(messageString[9]);
                CurrentOpeningDefinitionDataItem.EffectiveWebHeight.Value = double.Parse(messageString[10]);
                CurrentOpeningDefinitionDataItem.OpeningHeight.Value = double.Parse(messageString[11]);
                CurrentOpeningDefinitionDataItem.OpeningLength.Value = double.Parse(messageString[12]);
                CurrentOpeningDefinitionDataItem.D1.Value = double.Parse(messageString[13]);
                CurrentOpeningDefinitionDataItem.D2.Value = double.Parse(messageString[14]);

                CurrentOpeningDefinitionDataItem.P1Ref.Value = int.Parse(messageString[15]);
                CurrentOpeningDefinitionDataItem.P2Ref.Value = int.Parse(messageString[16]);
                CurrentOpeningDefinitionDataItem.OpeningModeled.Value = int.Parse(messageString[17]);

                CurrentOpeningDefinitionDataItem.SequentialOpening.Value = int.Parse(messageString[18]);
                // Field 19 is read only when the sequential flag is 1; for any other value the
                // distance is cleared and the field is not parsed.
                if (CurrentOpeningDefinitionDataItem.SequentialOpening.Value == 1)
                {
                    CurrentOpeningDefinitionDataItem.DistanceBWO.Value = double.Parse(messageString[19]);
                }
                else
                {
                    CurrentOpeningDefinitionDataItem.DistanceBWO.Value = null;
                }

                // Command availability depends on the fields just written, so the CanExecute state
                // is refreshed last.
                EditCommand.RaiseCanExecuteChanged();
                DefineCommand.RaiseCanExecuteChanged();
                CancelCommand.RaiseCanExecuteChanged();
            }
            finally
            {
                // Resets m_restrictCalls on every exit path, including the early returns and any
                // parse exception.
                m_restrictCalls = false;
            }
        }

        #endregion

        #region OVERRIDES
        /// <summary>
        /// Called from Navigation queue when navigation to this View is requested.
        /// </summary>
        private void OnNavigatedTo()
        {
            NotifyPropChanged("GridFlush");
            // Handlers are attached each time the view is shown and detached in OnNavigatedFrom,
            // so messages are only handled while the view is active.
            m_SocketService.MessageReceived += new EventHandler<MessageEventArgs>(socketServices_MessageReceived);
            m_SocketService.ErrorDetected += new EventHandler<MessageEventArgs>(m_SocketService_ErrorDetected);
        }
        private void OnNavigatedFrom()
        {

            // A pending define is cancelled without further prompting and the button text is
            // restored; m_buttonTrigger holds the Cancel text while this runs and is cleared
            // further down.
            if (DefineButtonContent == DefineButtonContentEnum.Cancel.ToString())
            {
                m_buttonTrigger = DefineButtonContentEnum.Cancel.ToString();
                ConfirmCancel(true);
                DefineButtonContent = DefineButtonContentEnum.Define.ToString();
            }
            if (EditButtonContent == EditButtonContentEnum.Cancel.ToString())
            {
                m_buttonTrigger = DefineButtonContentEnum.Cancel.ToString();
                // A pending edit is abandoned through BusyEdit and the Edit text is restored.
                BusyEdit = true;
                EditButtonContent = EditButtonContentEnum.Edit.ToString();
            }
            
            

            QueryXamlRefresh();
            NotifyPropChanged("AssignedFillColor");
            NotifyPropChanged("CanExecuteDefinition");
            EditCommand.RaiseCanExecuteChanged();
            DefineCommand.RaiseCanExecuteChanged();
            CancelCommand.RaiseCanExecuteChanged();

            m_buttonTrigger = String.Empty;
            if (m_CopyDialog != null)
            {
                // The copy dialog is closed when the view is left so it does not outlive it.
                m_CopyDialog.Close();
            }

            // A new delegate still removes the earlier subscription because delegate equality
            // compares the target and the method.
            m_SocketService.MessageReceived -= new EventHandler<MessageEventArgs>(socketServices_MessageReceived);
            m_SocketService.ErrorDetected -= new EventHandler<MessageEventArgs>(m_SocketService_ErrorDetected);

        }

        private void OpeningDefintionNavigationHappened(bool value)
        {
            // Entering shows the busy indicator before the protect command is sent; leaving sends
            // the unprotect command before the indicator is closed.
            if (value)
            {
                SetPatranBusy(CsrsFrameworkHelper.GetDisplayName("WaitingForPatran"));
                SendPatranCommand(GetPanelProtectObjectsCommand(1));
            }

            if (!value)
            {
                SendPatranCommand(GetPanelUnProtectObjectsCommand(1));
                SetPatranFree();
            }
        }

        public void SetGUIOPerationStatus(string sOperation)
        {
            // HandleMessageFromPatron compares this value with the Define text to decide whether
            // OpeningData messages are applied.
            m_buttonTrigger = sOperation;
        }


        private void CallFromPanelOpening(object args)
        {
            if (args == null)
            {
                return;
            }
            // Only a string array with at least two elements and "ViewNavigating" first is acted
            // on; any other argument is ignored.
            var argsString = args as String[];
            if (argsString == null || argsString.Length < 2)
            {
                return;
            }

            if (argsString[0].Equals("ViewNavigating"))
            {
                // bool.ToString yields "True", and Equals is case-sensitive, so only "True" sets
                // IsNavigating and any other text, including "true", clears it.
                IsNavigating = argsString[1].Equals(true.ToString()) ? true : false;
            }

        }
        #endregion

        #region INPC IMPL
        public event PropertyChangedEventHandler PropertyChanged;

        public virtual void NotifyPropChanged(string propName)
        {
            // Raises the event only when someone is subscribed, passing the given name unchecked.
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

        #endregion
    }
}
