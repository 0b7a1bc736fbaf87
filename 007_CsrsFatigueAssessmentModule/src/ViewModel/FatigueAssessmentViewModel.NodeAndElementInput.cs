/*
 * Handles node and element picks that arrive as pipe-separated strings, and chooses a bracket toe
 * image and a default plate thickness from the picked data. AssignNodeInput and AssignElementInput
 * act only while their pick flags are set, and read the picked number from the string's third
 * field. They choose the target field of FatigueInputData from m_nodeSource or m_elemSource, and
 * after an accepted pick they usually send a close command through SendCommandForSHMClose.
 * BindBracketToeImages compares the selected analysis rows against the filtered rows.
 * PopulateDefaultThickness looks up the thickness of the first selected element through
 * DataAccess.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Text;
using System.Linq;

using Csrs.Common.Base;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.DataModel.Entities;


using TORNENO.RuleEngineWrapper.DAC;
using Infragistics.Documents.Excel;
using Csrs.Stage2.Common;
using System.Xaml;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    #region Class

    /// <summary>
    /// FatigueAssessmentViewModel is the ViewModel target class for FatigueAssessment and main View.
    /// </summary>
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// Method to bind Bracket Toe Images
        /// </summary>
        private void BindBracketToeImages()
        {
            // Only exactly eight selected rows are considered; with any other count
            // BracketToeImage keeps whatever value it already had.
            if (this.FatigueInputData.SelectedFatigueAnalysisData.Count == 8)
            {
                // A selected row with ElementId 0 blocks both images, and at least eight filtered
                // rows are needed so that indices 0 to 7 can be read.
                if (!(this.FatigueInputData.SelectedFatigueAnalysisData.Any(x => x.ElementId.Value == 0)) && this.FatigueInputData.FilteredFatigueAnalysisData.Count >= 8)
                {
                    // The selected rows must equal the first eight filtered rows position by
                    // position, compared with the row type's == operator.
                    if (this.FatigueInputData.SelectedFatigueAnalysisData[0] == this.FatigueInputData.FilteredFatigueAnalysisData[0] &&
                        this.FatigueInputData.SelectedFatigueAnalysisData[1] == this.FatigueInputData.FilteredFatigueAnalysisData[1] &&
                        this.FatigueInputData.SelectedFatigueAnalysisData[2] == this.FatigueInputData.FilteredFatigueAnalysisData[2] &&
                        this.FatigueInputData.SelectedFatigueAnalysisData[3] == this.FatigueInputData.FilteredFatigueAnalysisData[3] &&
                        this.FatigueInputData.SelectedFatigueAnalysisData[4] == this.FatigueInputData.FilteredFatigueAnalysisData[4] &&
                        this.FatigueInputData.SelectedFatigueAnalysisData[5] == this.FatigueInputData.FilteredFatigueAnalysisData[5] &&
                        this.FatigueInputData.SelectedFatigueAnalysisData[6] == this.FatigueInputData.FilteredFatigueAnalysisData[6] &&
                        this.FatigueInputData.SelectedFatigueAnalysisData[7] == this.FatigueInputData.FilteredFatigueAnalysisData[7])
                    {
                        // For example, if the selection is filtered[0] through filtered[7] in that
                        // order, BT1 is chosen.
                        BracketToeImage = "/Csrs.FatigueAssessmentModule;component/Images/BT1.png";
                        // Returning here keeps the BT2 window from being tested once BT1 has
                        // matched.
                        return;
                    }
                    else if (this.FatigueInputData.FilteredFatigueAnalysisData.Count >= 12 &&
                        this.FatigueInputData.SelectedFatigueAnalysisData[0] == this.FatigueInputData.FilteredFatigueAnalysisData[4] &&
                        this.FatigueInputData.SelectedFatigueAnalysisData[1] == this.FatigueInputData.FilteredFatigueAnalysisData[5] &&
                        this.FatigueInputData.SelectedFatigueAnalysisData[2] == this.FatigueInputData.FilteredFatigueAnalysisData[6] &&
                        this.FatigueInputData.SelectedFatigueAnalysisData[3] == this.FatigueInputData.FilteredFatigueAnalysisData[7] &&
                        this.FatigueInputData.SelectedFatigueAnalysisData[4] == this.FatigueInputData.FilteredFatigueAnalysisData[8] &&
                        this.FatigueInputData.SelectedFatigueAnalysisData[5] == this.FatigueInputData.FilteredFatigueAnalysisData[9] &&
                        this.FatigueInputData.SelectedFatigueAnalysisData[6] == this.FatigueInputData.FilteredFatigueAnalysisData[10] &&
                        this.FatigueInputData.SelectedFatigueAnalysisData[7] == this.FatigueInputData.FilteredFatigueAnalysisData[11])
                    {
                        // The second window is shifted by four: selected[0..7] must equal
                        // filtered[4..11], so at least twelve filtered rows are required. If
                        // neither window matches, the image is not changed.
                        BracketToeImage = "/Csrs.FatigueAssessmentModule;component/Images/BT2.png";
                    }
                }
            }
        }

        /// <summary>
        /// Method to send SHM close cmd
        /// </summary>
        private void SendCommandForSHMClose()
        {
            // Produces the message "csrs_group.close_shm|20" and passes it to the socket service;
            // the number is appended as a separate pipe field.
            StringBuilder resultList = new StringBuilder("csrs_group.close_shm");
            resultList.AppendFormat("|{0}", 20);
            m_socketService.SendCommandSTPServer(resultList.ToString());
        }

        /// <summary>
        /// Method to Assign Selected Node ID value
        /// </summary>
        /// <param name="value"></param>
        private void AssignNodeInput(string value)
        {
            // Picks that arrive while node picking is off are ignored completely.
            if (m_isNodePick)
            {
                // The string must have at least three pipe-separated fields, because index 2 is
                // read without a length check.
                String[] launchStr = value.Split('|');

                if (!string.IsNullOrEmpty(launchStr[2]))
                {
                    // int.Parse throws on non-numeric text; for example "a|b|42" yields node 42.
                    int nodeNo = int.Parse(launchStr[2]);
                    // m_nodeSource chooses which node field receives the number. Any other value
                    // assigns nothing and sends no close command.
                    switch (m_nodeSource)
                    {
                        case "Node":
                            {
                                // Each case calls UpdateInputData before writing the new id and
                                // sends the close command after it.
                                UpdateInputData(this.FatigueInputData);
                                this.FatigueInputData.NodeId.Value = nodeNo;
                                SendCommandForSHMClose();
                            }
                            break;
                        case "XNode":
                            {
                                UpdateInputData(this.FatigueInputData);
                                this.FatigueInputData.XNodeId.Value = nodeNo;
                                SendCommandForSHMClose();
                            }
                            break;
                        case "YNode":
                            {
                                UpdateInputData(this.FatigueInputData);
                                this.FatigueInputData.YNodeId.Value = nodeNo;
                                SendCommandForSHMClose();
                            } break;
                    }
                }
            }
        }

        /// <summary>
        /// Method to Assign Selected Element ID value
        /// </summary>
        /// <param name="value"></param>
        private void AssignElementInput(string value)
        {
            // Picks that arrive while element picking is off are ignored completely.
            if (m_isElemPick)
            {
                String[] launchStr = value.Split('|');
                // As with nodes, the element number is the third pipe field, and it must be
                // present and numeric.
                if (!string.IsNullOrEmpty(launchStr[2]))
                {
                    int elementNo = int.Parse(launchStr[2]);
                    // m_elemSource is either a named target ("Beam", "Plate") or a row index into
                    // SelectedFatigueAnalysisData given as text.
                    switch (m_elemSource)
                    {
                        case "Beam":
                            {
                                UpdateInputData(this.FatigueInputData);
                                // A TypeB structure holds one beam, so its id replaces BeamId and
                                // the plate dimension and output data are rebuilt right away.
                                // Other types append the id to the BeamIds list instead.
                                if (this.FatigueInputData.TypeOfStructure.Value == "TypeB")
                                {
                                    this.FatigueInputData.BeamId.Value = elementNo;
                                    GetPlateDimensionForTypeB();
                                    CreateFatigueOutputData();
                                }
                                else
                                {
                                    this.FatigueInputData.BeamIds.Add(Convert.ToString(elementNo));
                                }
                                SendCommandForSHMClose();
                            }
                            break;
                        case "Plate":
                            {
                                // A plate pick sets PlateId only and triggers no recalculation.
                                UpdateInputData(this.FatigueInputData);
                                this.FatigueInputData.PlateId.Value = elementNo;
                                SendCommandForSHMClose();
                            }
                            break;
                        // Row 0 is the only index case that also refreshes the default thickness
                        // and output data. PopulateDefaultThickness looks only at row 0's element,
                        // so a change to any other row would not affect it.
                        case "0":
                            {
                                UpdateInputData(this.FatigueInputData);
                                this.FatigueInputData.SelectedFatigueAnalysisData[0].ElementId.Value = elementNo;
                                // ViewCall(null) runs after the row's ElementId has been updated.
                                ViewCall(null);
                                SendCommandForSHMClose();
                                // For FreeEdge structures each picked row element is also appended
                                // to BeamIds. Picking again adds another entry rather than
                                // replacing the earlier one.
                                if (this.FatigueInputData.TypeOfStructure.Value == "FreeEdge")
                                {
                                    this.FatigueInputData.BeamIds.Add(Convert.ToString(elementNo));
                                }
                                PopulateDefaultThickness();
                                CreateFatigueOutputData();
                            }
                            break;
                        // Rows 1 to 3 repeat the row 0 steps except for the thickness and output
                        // refresh.
                        case "1":
                            {
                                UpdateInputData(this.FatigueInputData);
                                this.FatigueInputData.SelectedFatigueAnalysisData[1].ElementId.Value = elementNo;
                                ViewCall(null);
                                SendCommandForSHMClose();
                                if (this.FatigueInputData.TypeOfStructure.Value == "FreeEdge")
                                {
                                    this.FatigueInputData.BeamIds.Add(Convert.ToString(elementNo));
                                }
                            }
                            break;
                        case "2":
                            {
                                UpdateInputData(this.FatigueInputData);
                                this.FatigueInputData.SelectedFatigueAnalysisData[2].ElementId.Value = elementNo;
                                ViewCall(null);
                                SendCommandForSHMClose();
                                if (this.FatigueInputData.TypeOfStructure.Value == "FreeEdge")
                                {
                                    this.FatigueInputData.BeamIds.Add(Convert.ToString(elementNo));
                                }
                            }
                            break;
                        case "3":
                            {
                                UpdateInputData(this.FatigueInputData);
                                this.FatigueInputData.SelectedFatigueAnalysisData[3].ElementId.Value = elementNo;
                                ViewCall(null);
                                SendCommandForSHMClose();
                                if (this.FatigueInputData.TypeOfStructure.Value == "FreeEdge")
                                {
                                    this.FatigueInputData.BeamIds.Add(Convert.ToString(elementNo));
                                }
                            }
                            break;
                        // Any other source text is treated as a row index. Non-numeric text makes
                        // Convert.ToInt32 throw, and an index past the selection's end throws when
                        // the row is accessed.
                        default:
                            {
                                // The index is added to lst_BeamIds before the row itself is
                                // updated.
                                lst_BeamIds.Add(Convert.ToInt32(m_elemSource));
                                UpdateInputData(this.FatigueInputData);
                                this.FatigueInputData.SelectedFatigueAnalysisData[Convert.ToInt32(m_elemSource)].ElementId.Value = elementNo;
                                ViewCall(null);
                                SendCommandForSHMClose();
                                if (this.FatigueInputData.TypeOfStructure.Value == "FreeEdge")
                                {
                                    this.FatigueInputData.BeamIds.Add(Convert.ToString(elementNo));
                                }
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Method to populate Default PlateThickness
        /// </summary>
        private void PopulateDefaultThickness()
        {
            // The DataAccess instance is disposed when the using block ends, including on an early
            // return.
            using (DataAccess dataAccess = new DataAccess())
            {

                // Default thickness applies only to structure types other than TypeB and FreeEdge;
                // for those two nothing is changed, not even reset.
                if ((this.FatigueInputData.TypeOfStructure.Value != "TypeB") && (this.FatigueInputData.TypeOfStructure.Value != "FreeEdge"))
                {
                    // An empty selection returns before the three thickness properties are
                    // cleared, so they keep their old values.
                    if (this.FatigueInputData.SelectedFatigueAnalysisData.Count == 0)
                    {
                        return;
                    }

                    // Only lstBeams[0] is used below; the other element ids are collected but not
                    // read.
                    List<int> lstBeams = this.FatigueInputData.SelectedFatigueAnalysisData.Select(p => p.ElementId.Value).ToList();
                    List<float> lstPlateThickness = new List<float>();
                    List<int> lstBeamId = new List<int>();
                    // Clearing these three properties first means that a failed or ambiguous
                    // lookup leaves them null instead of showing a stale thickness.
                    this.CruciformFlangePlateThickness = null;
                    this.TypeAPlateThickness = null;
                    this.CruciformWebPlateThickness = null;

                    // A first element id of zero or less skips the lookup, so the thicknesses stay
                    // null.
                    if (lstBeams[0] > 0)
                    {
                        lstBeamId.Add(lstBeams[0]);
                        // lstPlateThickness is read straight after this call, so the call is
                        // expected to fill it with the thicknesses for lstBeamId.
                        dataAccess.GetPlateThickness(lstBeamId, lstPlateThickness);
                        // A value is applied only when every returned thickness is the same. For
                        // example, [12.5, 12.5] gives 12.5, while an empty list (zero distinct
                        // values) or [12, 14] applies nothing.
                        if (lstPlateThickness.Distinct().Count() == 1)
                        {
                            // m_type chooses which girder part receives the thickness; any other
                            // m_type assigns nothing.
                            if (m_type == "TypeA")
                            {
                                this.FatigueInputData.TypeAGirderPanel.PlateThickness = lstPlateThickness[0];
                                this.TypeAPlateThickness = this.FatigueInputData.TypeAGirderPanel.PlateThickness;
                            }
                            else if (m_type == "CruciformWeb")
                            {
                                this.FatigueInputData.CruciformWebGirderWeb.PlateThickness = lstPlateThickness[0];
                                this.CruciformWebPlateThickness = this.FatigueInputData.CruciformWebGirderWeb.PlateThickness;
                            }
                            else if (m_type == "CruciformFlange")
                            {
                                this.FatigueInputData.CruciformFlangePlateGirderFlange.PlateThickness = lstPlateThickness[0];
                                // Only the CruciformFlange branch sets IsEnabled to true.
                                IsEnabled = true;
                                this.CruciformFlangePlateThickness = this.FatigueInputData.CruciformFlangePlateGirderFlange.PlateThickness;
                            }
                        }
                    }
                }
            }
        }
        
    }
    #endregion Class

}
