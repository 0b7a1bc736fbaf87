/*
 * Builds pipe-delimited Patran commands for panel buckling plots and sends each one through
 * m_SocketService. Frame numbers are turned into distances from AP by looking them up in the frame
 * table model. Navigating to the view attaches socket message and error handlers, then sends the
 * construct command. Construct also copies the panel item's frame range into CaricatureSettings,
 * and both plot builders later read their start and stop frames from there. Navigating away sends
 * destruct, processes loads and detaches the handlers.
 */
using System;
using System.Linq;
using System.Text;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Constants;
using Csrs.Common.Services;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.StrengthAssessmentModule.ViewModel;

public partial class PanelBucklingViewModel : BaseViewModel
{
    private void CallPatranPlot()
    {
        // Fields in order: start x, stop x, load case count and ids, amplification plus one,
        // start, stop and step frames, then the undeformed flag.
        StringBuilder stringBuilder = new StringBuilder("csrs_pbuck.plot|");
        stringBuilder.AppendFormat("{0}|", GetXLocForFrameNumber((int)CaricatureSettings.CaricatureStart.Value));
        stringBuilder.AppendFormat("{0}|", GetXLocForFrameNumber((int)CaricatureSettings.CaricatureStop.Value));
        // For the worst load case, every entry except the last in LoadCaseIds is sent and
        // the count is Count - 1. With 5 entries, "4|" goes out followed by four ids.
        if (SelectedLoadCaseId.LoadCaseIdString == m_strWorstLC)
        {
            stringBuilder.AppendFormat("{0}|", LoadCaseIds.Count - 1);
            for (int i = 0; i < LoadCaseIds.Count - 1; i++)
            {
                stringBuilder.AppendFormat("{0}|", LoadCaseIds.ToArray()[i].LoadCaseId);
            }
        }
        else
        {
            stringBuilder.AppendFormat("{0}|", 1);
            stringBuilder.AppendFormat("{0}|", SelectedLoadCaseId.LoadCaseId.ToString());
        }
        // The factor is truncated to an int before one is added, so 2.7 is sent as 3.
        stringBuilder.AppendFormat("{0}|", (int)AmplificationFactor.Value + 1);
        stringBuilder.AppendFormat("{0}|", StartFrame);
        stringBuilder.AppendFormat("{0}|", StopFrame);
        stringBuilder.AppendFormat("{0}|", StepFrame);
        // Without settings the flag is sent as False; a bool formats as "True" or "False".
        if (CaricatureSettings != null)
        {
            stringBuilder.AppendFormat("{0}|", CaricatureSettings.ShowUndeformed.IsChecked);
        }
        else
        {
            stringBuilder.AppendFormat("{0}|", false);
        }
        m_SocketService.SendCommand(stringBuilder.ToString());
    }

    /// <summary>
    /// Uses the same layout as CallPatranPlot but writes zeros for a missing selection,
    /// amplification or step, and sends no undeformed flag.
    /// </summary>
    private void CallPatranPlotOnRange()
    {
        StringBuilder stringBuilder = new StringBuilder("csrs_pbuck.plot|");
        stringBuilder.AppendFormat("{0}|", GetXLocForFrameNumber((int)CaricatureSettings.CaricatureStart.Value));
        stringBuilder.AppendFormat("{0}|", GetXLocForFrameNumber((int)CaricatureSettings.CaricatureStop.Value));
        if (SelectedLoadCaseId == null)
        {
            // A null selection sends a count of 0 followed by an empty id field, "0||".
            stringBuilder.AppendFormat("0||");
        }
        else if (SelectedLoadCaseId.LoadCaseIdString == m_strWorstLC)
        {
            stringBuilder.AppendFormat("{0}|", LoadCaseIds.Count - 1);
            for (int i = 0; i < LoadCaseIds.Count - 1; i++)
            {
                stringBuilder.AppendFormat("{0}|", LoadCaseIds.ToArray()[i].LoadCaseId);
            }
        }
        else
        {
            stringBuilder.AppendFormat("{0}|", 1);
            stringBuilder.AppendFormat("{0}|", SelectedLoadCaseId.LoadCaseId.ToString());
        }
        if (AmplificationFactor == null)
        {
            stringBuilder.AppendFormat("0|");
        }
        else
        {
            stringBuilder.AppendFormat("{0}|", (int)AmplificationFactor.Value + 1);
        }
        stringBuilder.AppendFormat("{0}|", StartFrame);
        stringBuilder.AppendFormat("{0}|", StopFrame);
        // A null StepFrame is sent as "0|" rather than as an empty field.
        if (!StepFrame.HasValue)
        {
            stringBuilder.AppendFormat("0|");
        }
        else
        {
            stringBuilder.AppendFormat("{0}|", StepFrame);
        }
        m_SocketService.SendCommand(stringBuilder.ToString());
    }

    private void CallPatranCloseSharedMemory()
    {
        StringBuilder stringBuilder = new StringBuilder("csrs_panels.close_shm");
        // The finished command reads "csrs_panels.close_shm|16|".
        stringBuilder.AppendFormat("|{0}|", 16);
        m_SocketService.SendCommand(stringBuilder.ToString());
    }

    private void CallPatranDestruct()
    {
        StringBuilder stringBuilder = new StringBuilder("csrs_pbuck.destruct|");
        m_SocketService.SendCommand(stringBuilder.ToString());
    }

    private void CallPatranConstruct()
    {
        try
        {
            double arg;
            double arg2;
            // The evaluation range of the activated model's panel buckling item.
            PanelBucklingDataItem panelDefinitionItem = PrimeDataItem;
            if (panelDefinitionItem != null && panelDefinitionItem.StartFrame.HasValue && panelDefinitionItem.EndFrame.HasValue)
            {
                arg = GetXLocForFrameNumber(panelDefinitionItem.StartFrame.Value);
                arg2 = GetXLocForFrameNumber(panelDefinitionItem.EndFrame.Value);
            }
            else
            {
                // The catch below sends this to HandleConstructError, so no construct command is
                // sent and CaricatureSettings keeps its earlier values.
                throw new Exception("Panel Id Item not found");
            }
            StringBuilder stringBuilder = new StringBuilder("csrs_pbuck.construct|");
            stringBuilder.AppendFormat("{0}|", arg);
            stringBuilder.AppendFormat("{0}|", arg2);
            m_SocketService.SendCommand(stringBuilder.ToString());
            // Settings change only after the send returns: SingleFrame takes the start frame and
            // CaricatureStepFrame takes the end frame.
            CaricatureSettings.CaricatureStart.Value = panelDefinitionItem.StartFrame.Value;
            CaricatureSettings.CaricatureStop.Value = panelDefinitionItem.EndFrame.Value;
            CaricatureSettings.SingleFrame.Value = panelDefinitionItem.StartFrame.Value;
            CaricatureSettings.CaricatureStepFrame.Value = panelDefinitionItem.EndFrame.Value;
            Logger.LogMessage("Initiating Patran");
        }
        catch (Exception)
        {
            HandleConstructError();
        }
    }

    private double GetXLocForFrameNumber(int frameNumber)
    {
        // First throws when no frame matches, and .Value throws on a null FrameNumber checked
        // before a match or a null DistanceFromAP; CallPatranConstruct catches these, but the plot
        // builders let them propagate.
        return Csrs.DataModelModule.ModelManager.GetFrameTableModel().FLCollection.Where((Csrs.DataModel.Entities.FrameLocation fl) => fl.FrameNumber.Value == frameNumber).First().DistanceFromAP.Value;
    }

    public override void OnNavigatedFrom(NavigationContext navigationContext)
    {
        // Destruct is sent while the handlers are still attached, and they are detached only after
        // ProcessLoadsInGUI.
        CallPatranDestruct();
        ProcessLoadsInGUI();
        m_SocketService.MessageReceived -= socketServices_MessageReceived;
        m_SocketService.ErrorDetected -= m_SocketService_ErrorDetected;
    }

    public override void OnNavigatedTo(NavigationContext navigationContext)
    {
        // Handlers are attached before construct is sent, so messages and errors that follow it
        // reach these methods.
        m_SocketService.MessageReceived += socketServices_MessageReceived;
        m_SocketService.ErrorDetected += m_SocketService_ErrorDetected;
        CallPatranConstruct();
    }
}
