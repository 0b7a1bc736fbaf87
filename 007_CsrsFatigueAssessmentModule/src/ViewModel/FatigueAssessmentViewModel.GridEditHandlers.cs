using Csrs.Common.Base;
using Csrs.Common.Helpers;
using Csrs.Common.Interfaces;
using Csrs.Common.Services;
using Csrs.FatigueAssessmentModule.Views;
using Csrs.Interfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Unity;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>
    /// Fatigue Assessment View Model
    /// This viewmodel performs the operation for Fatigue Assessment module like Unit,Geom Assign&FE set creation and Model Configuration.
    /// Communicate with Rulebase engine for generating forces and response events.
    /// </summary>
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        #region Plate Evend



        /// <summary>
        /// Ends element picking, sends the first and last assembled element IDs to the graphics
        /// program, then returns its picking to FEM mode.
        /// </summary>
        private void OnElemPickEnded(object obj)
        {
            m_isElemPick = false;
            StringBuilder nodeBuilder = new StringBuilder("csrs_fatassess.done_picking_elements|");
            nodeBuilder.Append(FEMObject.BridgeID.ToString() + "|");
            // Joining a one-element array yields just that ID. First() and Last() throw if
            // ASMElementList is empty. With BridgeID 3 and element IDs 10 to 42, the message is
            // "csrs_fatassess.done_picking_elements|3|10|42|".
            string startIds = string.Join(",", new string[] { FEMObject.FEModel.ASMElementList.First().Value.ID.ToString() });
            nodeBuilder.Append(startIds + "|");
            string endIds = string.Join(",", new string[] { FEMObject.FEModel.ASMElementList.Last().Value.ID.ToString() });
            nodeBuilder.Append(endIds + "|");
            m_socketService.sendString(nodeBuilder.ToString());
            ((Csrs.CustomControls.CsrsXamDataGrid)ElementsList).ExecuteCommand(DataPresenterCommands.EndEditModeAndAcceptChanges);
            // Sent last, after the range message and after the grid edit has ended.
            m_socketService.sendString("csrs_select.picking|TRUE|FEM|");
        }


        #endregion Plate Evend

        #region Node Pick Events

        /// <summary>
        /// Called when [node edit ended].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnNodeEditEnded(object obj)
        {
            m_isNodePick = false;
            // Each edit-end handler clears its pick flag and sends this same command, putting
            // picking back into FEM mode.
            m_socketService.sendString("csrs_select.picking|TRUE|FEM|");
        }

        #endregion Node Pick Events

        #region Plate Pick Events

        /// <summary>
        /// Called when [plate edit end].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnPlateEditEnd(object obj)
        {
            m_isElemPick = false;
            m_socketService.sendString("csrs_select.picking|TRUE|FEM|");
        }

        /// <summary>
        /// Called when [web plate edit end].
        /// </summary>
        /// <param name="obj">The object.</param>
        private void OnWebPlateEditEnd(object obj)
        {
            m_isElemPick = false;
            m_socketService.sendString("csrs_select.picking|TRUE|FEM|");
        }


        /// <summary>
        /// Handles picking event in the plate
        /// </summary>
        /// <param name="obj"></param>
        private void OnPlateEditStart(object obj)
        {
            m_isElemPick = true;
            EditModeStartingEventArgs e = obj as EditModeStartingEventArgs;
            // The row index is stored both as text in m_elemSource and as a number in
            // SelectedElementSource. Both must refer to the same row.
            m_elemSource = ((Record)(e.Cell.Record)).Index.ToString();
            FatigueModel.SelectedElementSource = ((Record)(e.Cell.Record)).Index;
            // Builds "csrs_select.picking|true|PLATE|", which switches the graphics program to
            // plate picking.
            StringBuilder startPickingText = new StringBuilder("csrs_select.picking");
            startPickingText.AppendFormat("|{0}", "true");
            startPickingText.AppendFormat("|{0}|", "PLATE");
            m_socketService.sendString(startPickingText.ToString());
        }


        /// <summary>
        /// Handles picking event in the web plate
        /// </summary>
        /// <param name="obj"></param>
        private void OnWebPlateEditStart(object obj)
        {
            m_isElemPick = true;
            EditModeStartingEventArgs e = obj as EditModeStartingEventArgs;
            // Identical to OnPlateEditStart, so web plate rows also start picking in PLATE mode.
            m_elemSource = ((Record)(e.Cell.Record)).Index.ToString();
            FatigueModel.SelectedElementSource = ((Record)(e.Cell.Record)).Index;
            StringBuilder startPickingText = new StringBuilder("csrs_select.picking");
            startPickingText.AppendFormat("|{0}", "true");
            startPickingText.AppendFormat("|{0}|", "PLATE");
            m_socketService.sendString(startPickingText.ToString());
        }


        #endregion Plate Pick Events

    }
}
