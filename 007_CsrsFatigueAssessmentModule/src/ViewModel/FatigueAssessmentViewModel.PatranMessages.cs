/*
 * Takes messages and errors from a socket service and answers them on the WPF UI thread. It also
 * fills the beam-location and surface-type choices and sets the beam's input type when a thickness
 * changes. Received text is stored in patranmessage, and HandlePatranMsg passes it to a handler
 * picked by the marker substring it contains. For a FreeEdge segment in pick mode, a GroupUpdated
 * message leads PatranGroupUpdated to send a write_elist command, and the later Elem_ids_written
 * reply ends pick mode and reloads the element. Error messages are matched against fixed codes and
 * logged.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.DataModel.Entities.Enums;
using Csrs.DataModelEntities.Model;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;

using Microsoft.Practices.Prism.Events;

using System.Text;
using TORNENO.RuleEngineWrapper.DAC;
using System.Text.RegularExpressions;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        #region Properties

        /// <summary>
        /// Does nothing when no element is detected. For a CruciformWeb, a missing MinimumWT or
        /// Thickness1 first restores the defaults. A change to InputType leaves Input as it is. Any
        /// other change sets Input by comparing the two values: MinimumWT 12 with Thickness1 14
        /// gives MANUAL, and 12 with 12 gives USERCONFIRMED.
        /// </summary>
        private void Thickness1_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.DetectedElement != null)
            {
                if ((this.DetectedElement.SelectedBeamL.MinimumWT == null || this.Thickness1 == null) && m_type == "CruciformWeb")
                {
                    this.SetDefaultThickness();
                }
                if (e.PropertyName != "InputType")
                {
                    if (this.DetectedElement.SelectedBeamL.MinimumWT != this.Thickness1)
                    {
                        this.DetectedElement.SelectedBeamL.Input = EnumInputType.MANUAL;
                        return;
                    }
                    this.DetectedElement.SelectedBeamL.Input = EnumInputType.USERCONFIRMED;
                }
            }
        }

        #endregion

        #region event Listener
        /// <summary>
        /// Invoke blocks the socket callback until the UI thread has handled the error. When
        /// Application.Current is null the error is dropped and never logged.
        /// </summary>
        private void m_socketService_ErrorDetected(object sender, MessageEventArgs e)
        {
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(HandleErrorFromPatron), e);
            }
        }

        /// <summary>
        /// Codes are checked in a fixed order and only the first match is logged. A message holding
        /// both FTG8862 and FTG8875 is therefore logged under FTG8875. A message that matches no
        /// code is not logged at all. The codes are searched in the raw message, but the trimmed
        /// text is what gets logged.
        /// </summary>
        void HandleErrorFromPatron(MessageEventArgs args)
        {
            string message = args.Message.Trim();

            if (args.Message.Contains("FTG8874"))
            {
                Logger.Log(FormatPatranError("FTG8874", message));
                return;
            }

            if (args.Message.Contains("FTG8875"))
            {
                Logger.Log(FormatPatranError("FTG8875", message));
                return;
            }

            if (args.Message.Contains("FTG8876"))
            {
                Logger.Log(FormatPatranError("FTG8876", message));
                return;
            }

            if (args.Message.Contains("FTG8877"))
            {
                Logger.Log(FormatPatranError("FTG8877", message));
                return;
            }

            if (args.Message.Contains("FTG8878"))
            {
                Logger.Log(FormatPatranError("FTG8878", message));
                return;
            }

            if (args.Message.Contains("FTG8879"))
            {
                Logger.Log(FormatPatranError("FTG8879", message));
                return;
            }

            if (args.Message.Contains("FTG8880"))
            {
                Logger.Log(FormatPatranError("FTG8880", message));
                return;
            }

            if (args.Message.Contains("FTG8881"))
            {
                Logger.Log(FormatPatranError("FTG8881", message));
                return;
            }

            if (args.Message.Contains("FTG8882"))
            {
                Logger.Log(FormatPatranError("FTG8882", message));
                return;
            }

            if (args.Message.Contains("FTG8883"))
            {
                Logger.Log(FormatPatranError("FTG8883", message));
                return;
            }

            if (args.Message.Contains("FTG8884"))
            {
                Logger.Log(FormatPatranError("FTG8884", message));
                return;
            }

            if (args.Message.Contains("FTG8885"))
            {
                Logger.Log(FormatPatranError("FTG8885", message));
                return;
            }

            if (args.Message.Contains("FTG8886"))
            {
                Logger.Log(FormatPatranError("FTG8886", message));
                return;
            }

            if (args.Message.Contains("FTG8887"))
            {
                Logger.Log(FormatPatranError("FTG8887", message));
                return;
            }

            if (args.Message.Contains("FTG8888"))
            {
                Logger.Log(FormatPatranError("FTG8888", message));
                return;
            }

            // FTG8862 and FTG8872 are only checked after the whole FTG8874 to FTG8888 run has
            // failed to match.
            if (args.Message.Contains("FTG8862"))
            {
                Logger.Log(FormatPatranError("FTG8862", message));
                return;
            }

            if (args.Message.Contains("FTG8872"))
            {
                Logger.Log(FormatPatranError("FTG8872", message));
            }
        }

        /// <summary>
        /// Replaces the list on every call, so repeated calls never add duplicates. The order is
        /// EndA, Mid, EndB, each with its display label.
        /// </summary>
        private void PopulateBeamLocation()
        {
            BeamLocations = new List<KeyValuePair<StressLocation, string>>();
            BeamLocations.Add(new KeyValuePair<StressLocation, string>(StressLocation.EndA, "End A"));
            BeamLocations.Add(new KeyValuePair<StressLocation, string>(StressLocation.Mid, "Mid"));
            BeamLocations.Add(new KeyValuePair<StressLocation, string>(StressLocation.EndB, "End B"));
        }

        /// <summary>
        /// Offers Compression, Tension and UNKNOWN. The selection starts from the segment's
        /// SubType, or UNKNOWN when there is none.
        /// </summary>
        void PrepareSurfaceType()
        {
            List<SurfaceType> surfaces = new List<SurfaceType>();
            surfaces.Add(SurfaceType.Compression);
            surfaces.Add(SurfaceType.Tension);
            surfaces.Add(SurfaceType.UNKNOWN);
            PrepareSurfaceType(surfaces);

            if (this.DetectedElement?.SelectedBeamSeg?.SubType != null)
            {
                SelectedSurfaceType = DetectedElement.SelectedBeamSeg.SubType;
            }
            else
            {
                SelectedSurfaceType = SurfaceType.UNKNOWN;
            }

            // CruciformFlange and TypeA segments always get Compression, overriding any SubType
            // chosen above.
            if (this.DetectedElement?.SelectedBeamSeg?.Type != null)
            {
                if ((this.DetectedElement.SelectedBeamSeg.Type == "CruciformFlange" || this.DetectedElement.SelectedBeamSeg.Type == "TypeA"))
                    SelectedSurfaceType = SurfaceType.Compression;
            }
        }

        private void m_socketService_MessageReceived(object sender, MessageEventArgs e)
        {
            if (Application.Current != null)
            {
                // Clears the previous message first, so a dropped message leaves no stale text
                // behind. Invoke runs ProcessMessageFromPatran synchronously on the UI thread.
                patranmessage = String.Empty;
                Application.Current.Dispatcher.Invoke(new Action<string>(ProcessMessageFromPatran), e.Message);
            }
        }

        void ProcessMessageFromPatran(string message)
        {
            patranmessage = message;
            HandlePatranMsg();
        }

        /// <summary>
        /// Routing depends on the segment type. A FreeEdge segment reacts only to the group
        /// messages, and only while m_IsInPickMode is set. Any other segment is routed on the
        /// FatAssess markers. In both cases the first marker found wins and the method returns, and
        /// a message with no known marker is ignored.
        /// </summary>
        void HandlePatranMsg()
        {
            string message = patranmessage;
            if (this.DetectedElement != null && this.DetectedElement?.SelectedBeamSeg?.Type == "FreeEdge")
            {
                if (message.Contains("FatAssess|GroupUpdated|") && m_IsInPickMode)
                {
                    // PatranGroupUpdated is passed as the action given to HideProgressbar, so the
                    // write_elist command is tied to the progress bar being hidden.
                    IProgressbar progresscontainer = CsrsFrameworkHelper.ResolveContainerObject<IProgressbar>("Progressbar");
                    progresscontainer.ShowProgressbar("Processing elements list.....");
                    Action buildAction = new Action(PatranGroupUpdated);
                    progresscontainer.HideProgressbar(buildAction);
                    return;
                }

                // The marker includes the element Id, which is the Id that PatranGroupUpdated sent
                // with the write_elist command.
                if (message.Contains("Group|Elem_ids_written|" + this.DetectedElement.Id.ToString()) && m_IsInPickMode)
                {
                    this.ClearPatranGroup();
                    this.DisconnectSocket();
                    // BeginInvoke queues the window, so it is shown only after this handler
                    // returns. By then pick mode has been cleared and the element has been queried
                    // and reloaded.
                    Application.Current.Dispatcher.BeginInvoke(new Action(() =>
                    {
                        ShowGBWindow();
                    }));
                    m_IsInPickMode = false;
                    this.QueryFatigueAssessmentElement(this.DetectedElement);
                    this.LoadStageContent();
                    return;
                }
            }
            else
            {
                if (message.Contains("FatAssess|Constructed|"))
                {
                    // A Constructed reply is answered by switching picking on for FEM entities.
                    Messenger.Send(m_socketService, "csrs_select.picking|TRUE|FEM|");
                    return;
                }

                if (message.Contains("FatAssess|Selected_NodeID|"))
                {
                    HandleNodeInDB(message);
                    return;
                }

                // Plate and stiffener selections share one handler.
                if (message.Contains("FatAssess|Selected_PlateID|"))
                {
                    HandleBeamAndPlateInDB(message);
                    return;
                }

                if (message.Contains("FatAssess|Selected_StiffID|"))
                {
                    HandleBeamAndPlateInDB(message);
                    return;
                }

                // Both the Flng_Rad_HK and the Flng variants of the cruciform-flange marker go to
                // AddSegment.
                if (message.Contains("FatAssess|Wb_Stf_CrfJnt_Flng_Rad_HK|") || message.Contains("FatAssess|Wb_Stf_CrfJnt_Flng|"))
                {
                    AddSegment(message);
                    return;
                }

                if (message.Contains("FatAssess|Wb_Stf_CrfJnt_Web|"))
                {
                    AddSegmentData(message);
                    return;
                }

                // Wb_Bkt_Toe and Wb_Bent_24 both create a free edge. Wb_Welded_24 goes to
                // AddSegmentData, the same as the cruciform web marker.
                if (message.Contains("FatAssess|Wb_Bkt_Toe|"))
                {
                    CreateFreeEdge(message);
                    return;
                }

                if (message.Contains("FatAssess|Wb_Bent_24|"))
                {
                    CreateFreeEdge(message);
                    return;
                }

                if (message.Contains("FatAssess|Wb_Welded_24|"))
                {
                    AddSegmentData(message);
                    return;
                }
            }
        }

        /// <summary>
        /// Closes the element list through DataAccess before asking for a new write. For element Id
        /// 57 the command is "csrs_group.write_elist|20|57|57|", with a trailing separator. The
        /// matching reply, Group|Elem_ids_written|57, is handled in HandlePatranMsg.
        /// </summary>
        void PatranGroupUpdated()
        {
            new DataAccess().CloseElist();

            StringBuilder command = new StringBuilder("csrs_group.write_elist");
            command.AppendFormat("|{0}", 20);
            command.AppendFormat("|{0}", this.DetectedElement.Id.ToString());
            command.AppendFormat("|{0}|", this.DetectedElement.Id.ToString());

            Messenger.Send(m_socketService, command.ToString());
        }

        #endregion
    }
}
