/*
 * Builds pipe-delimited command strings for the fatigue assessment view model and sends each one
 * through m_socketService in a single Execute call. PassToPCLForFlangeElements chooses an
 * element-set token from the model's structure type, hot-spot location, weld type and m_type, then
 * appends fixed model fields. OnMultiBeamEditStart and OnMultiBeamEditEnd are meant to run as a
 * pair: start switches picking to "STIFF" and records the edited row in m_elemSource, and end
 * switches back to "FEM" and validates the first element ID only when that row was "0". Both
 * picking paths share the m_isElemPick flag, which start sets and end clears.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities.Enums;
using Csrs.Interfaces;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Microsoft.Practices.Unity;
using System;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>
    /// Represents the Fatigue Assessment View Model
    /// </summary>
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {

        #region Socket Services

        /// <summary>
        /// This method is used to pass Flange Elements
        /// </summary>
        /// <param name="obj"></param>
        private void PassToPCLForFlangeElements(object obj)
        {
            try
            {
                // Set before the command is built, so the flag stays set even if building or
                // sending fails; OnMultiBeamEditEnd is the only shown code that clears it.
                m_isElemPick = true;
                StringBuilder _sbAutoPick = new StringBuilder("csrs_fatassess.auto_pick_elements");

                // The number of names declared in FatigueHotSpotLocation selects the branch. With
                // 11 or more names, structure type and hot-spot location are checked; with fewer,
                // only m_type decides the token.
                if(Enum.GetNames(typeof(FatigueHotSpotLocation)).ToArray().Count() >= 11)
                {
                    if (this.Model.StructureType == FatigueStructureDetails.Welded)
                    {
                        // Applies to Welded structures whose hot spot is not BracketToe,
                        // StiffenerHeel or Bulkheadside. Here the weld type's text chooses the
                        // token, and text other than "Welded" or "Bent" appends nothing.
                        if (this.Model.HotSpotLocation != FatigueHotSpotLocation.BracketToe && this.Model.HotSpotLocation != FatigueHotSpotLocation.StiffenerHeel && this.Model.HotSpotLocation != FatigueHotSpotLocation.Bulkheadside)
                        {
                            if (this.Model.TypeofWeld.ToString() == "Welded")
                            {
                                _sbAutoPick.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Web");
                            }
                            if (this.Model.TypeofWeld.ToString() == "Bent")
                            {
                                _sbAutoPick.AppendFormat("|{0}|", "Wb_Bkt_Toe");
                            }
                        }
                        else
                        {
                            // For the three excluded hot spots, m_type picks the token. An m_type
                            // other than the three cases appends nothing, so the empty-token path
                            // below is used.
                            switch (m_type)
                            {
                                case "CruciformFlange":
                                    if (this.Model.StructureType == FatigueStructureDetails.ManufacturedRadius && this.Model.HotSpotLocation == FatigueHotSpotLocation.FreeEdge)
                                        _sbAutoPick.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Flng_Rad_HK");
                                    else
                                        _sbAutoPick.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Flng");
                                    break;
                                case "CruciformWeb":
                                    _sbAutoPick.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Web");
                                    break;
                                case "TypeA":
                                    _sbAutoPick.AppendFormat("|{0}|", "Wb_Bkt_Toe");
                                    break;
                            }
                        }
                    }
                    else if (this.Model.StructureType == FatigueStructureDetails.HopperKnuckle)
                    {
                        // For hopper knuckles, a "CruciformFlange" whose hot spot is FreeEdge gets
                        // the "_Rad_HK" flange token, and any other hot spot gets the plain flange
                        // token.
                        switch (m_type)
                        {
                            case "CruciformFlange":
                                if (this.Model.StructureType == FatigueStructureDetails.ManufacturedRadius && this.Model.HotSpotLocation == FatigueHotSpotLocation.FreeEdge)
                                    _sbAutoPick.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Flng_Rad_HK");
                                else if (this.Model.StructureType == FatigueStructureDetails.HopperKnuckle && this.Model.HotSpotLocation == FatigueHotSpotLocation.FreeEdge)
                                    _sbAutoPick.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Flng_Rad_HK");
                                else
                                    _sbAutoPick.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Flng");
                                break;
                            case "CruciformWeb":
                                _sbAutoPick.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Web");
                                break;
                            case "TypeA":
                                _sbAutoPick.AppendFormat("|{0}|", "Wb_Bkt_Toe");
                                break;
                        }
                    }

                    else
                    {
                        // Structure types other than Welded and HopperKnuckle use the same m_type
                        // mapping as the branch for fewer than 11 hot-spot names.
                        switch (m_type)
                        {
                            case "CruciformFlange":
                                if (this.Model.StructureType == FatigueStructureDetails.ManufacturedRadius && this.Model.HotSpotLocation == FatigueHotSpotLocation.FreeEdge)
                                    _sbAutoPick.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Flng_Rad_HK");
                                else
                                    _sbAutoPick.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Flng");
                                break;
                            case "CruciformWeb":
                                _sbAutoPick.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Web");
                                break;
                            case "TypeA":
                                _sbAutoPick.AppendFormat("|{0}|", "Wb_Bkt_Toe");
                                break;
                        }
                    }
                }

                else if (Enum.GetNames(typeof(FatigueHotSpotLocation)).ToArray().Count() < 11)
                {
                    switch (m_type)
                    {
                        case "CruciformFlange":
                            if (this.Model.StructureType == FatigueStructureDetails.ManufacturedRadius && this.Model.HotSpotLocation == FatigueHotSpotLocation.FreeEdge)
                                _sbAutoPick.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Flng_Rad_HK");
                            else
                                _sbAutoPick.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Flng");
                            break;
                        case "CruciformWeb":
                            _sbAutoPick.AppendFormat("|{0}|", "Wb_Stf_CrfJnt_Web");
                            break;
                        case "TypeA":
                            _sbAutoPick.AppendFormat("|{0}|", "Wb_Bkt_Toe");
                            break;
                    }
                }

                // Fields after the element-set token each end in "|", in a fixed order, for
                // example "csrs_fatassess.auto_pick_elements|Wb_Bkt_Toe|t|h|d|". When no branch
                // appends an element-set token, an empty token is sent in its place.
                if (_sbAutoPick[_sbAutoPick.Length - 1] != '|')
                {
                    _sbAutoPick.Append("||");
                }
                // These three fields are sent for every m_type, in this order, so the receiver can
                // read them by position.
                _sbAutoPick.AppendFormat("{0}|", Convert.ToString(this.Model.HoleDrumTemperature));
                _sbAutoPick.AppendFormat("{0}|", Convert.ToString(this.Model.HotSpotType));
                _sbAutoPick.AppendFormat("{0}|", Convert.ToString(this.Model.TubeOD));
                // Only "CruciformWeb" adds five more fields, after the model has been refreshed
                // from the stress readout.
                if(m_type == "CruciformWeb")
                {
                    ManagedFTGStressReadOut _managedFTGStressReadOut = new ManagedFTGStressReadOut();
                    _managedFTGStressReadOut.FTGData(this.Model);
                    // Results are copied into the model only when Execute returns 0. On any other
                    // return code, the fields below carry whatever values the model already held.
                    if( _managedFTGStressReadOut.Execute() == 0)
                    {
                        _managedFTGStressReadOut.GetResult(this.Model);
                    }

                    // String formatting writes a null argument as an empty string, so a missing
                    // Value still takes its slot between the bars.
                    _sbAutoPick.AppendFormat("{0}|", this.Model.EdgeCutMaterialCategory.Value);
                    _sbAutoPick.AppendFormat("{0}|", this.Model.HotSpotX.Value);
                    _sbAutoPick.AppendFormat("{0}|", this.Model.HotSpotY.Value);
                    _sbAutoPick.AppendFormat("{0}|", this.Model.HotSpotZ.Value);
                    _sbAutoPick.AppendFormat("{0}|", this.Model.HotspotStressRangeCoefficient.Value);

                }

                // The full command goes out in one call. An exception thrown anywhere above is
                // caught and discarded, so in that case nothing is sent and no error reaches the
                // caller.
                m_socketService.Execute(_sbAutoPick.ToString());

            }
            catch (Exception)
            {
            }
        }

        /// <summary>
        /// This method is called when editing of a multi beam element starts
        /// </summary>
        /// <param name="obj"></param>
        private void OnMultiBeamEditStart(object obj)
        {
            // Marks that element picking is active until OnMultiBeamEditEnd clears the flag.
            m_isElemPick = true;
            // obj must be an EditModeStartingEventArgs. With any other type, the as-cast yields
            // null and reading Cell on the next line throws.
            var eventArgs = (obj as EditModeStartingEventArgs);
            // The row index is kept as text for OnMultiBeamEditEnd, which compares it with "0". It
            // is also kept as a number in MultiBeamElemEditStartIndex.
            m_elemSource = eventArgs.Cell.Record.Index.ToString();
            this.MultiBeamElemEditStartIndex = eventArgs.Cell.Record.Index;
            // Produces "csrs_select.picking|true|STIFF|", which switches picking to stiffener mode
            // while the row is being edited.
            StringBuilder _staticStringBuilderObj = new StringBuilder("csrs_select.picking");
            _staticStringBuilderObj.AppendFormat("|{0}", "true");
            _staticStringBuilderObj.AppendFormat("|{0}|", "STIFF");
            m_socketService.Execute(_staticStringBuilderObj.ToString());
        }

        /// <summary>
        /// This method is called when editing of a multi beam element ends
        /// </summary>
        /// <param name="obj"></param>
        private void OnMultiBeamEditEnd(object obj)
        {
            // Undoes the edit-start state: the flag is cleared and picking goes back to "FEM"
            // before any validation runs.
            m_isElemPick = false;
            m_socketService.Execute("csrs_select.picking|TRUE|FEM|");
            // Only the first row of a "FreeEdge" beam is validated. Other rows and beam types just
            // end picking.
            if (this.Model.TypeOfBeam.Value == "FreeEdge" && m_elemSource == "0")
            {
                // Validation runs only when the first element's ID differs from its previous
                // value. An unchanged ID leaves the current validation state as it is.
                if (this.Model.ElementList[0].ElementID.PrevValue != this.Model.ElementList[0].ElementID.Value)
                {
                    // Falls back to workflow 0 when no workflow is registered for the view.
                    var moduleID = Csrs.Common.CsrsManageDependency.GetWorkflowByView("FatigueAssessmentView") ?? 0;
                    // The error is built the same way on both outcomes, so the error added for an
                    // invalid ID is the one removed once the ID is valid.
                    var error = CsrsValidationError.CreateValidationError("Element ID" + this.Model.ElementID.ToString() + "FatigueAssessmentModel", string.Empty,
                                                                         "Please enter a valid Element ID for " + this.Model.ModuleName + " .",
                                                                         "FatigueAssessmentModel", "Fatigue Assessment", true,
                                                                         EnumErrorType.BOTH, EnumErrorCategory.IMPORTANT, string.Empty, "Fatigue Assessment",
                                                                         string.Empty, Common.AppContext.Current.ModelID, moduleID);
                    // The validator is resolved from the Unity container by the name "FEValidator"
                    // on every end of edit.
                    var feValidator = container.Resolve<IFEValidator>("FEValidator");
                        if (!feValidator.IsValidElement(this.Model.ElementList[0].ElementID.Value))
                        {
                            this.IsValidationSuccess = false;
                            ValidationManager.AddError(error);
                            // Both handlers are detached before the stored values are cleared and
                            // notified, so BeamDepth_PropertyChanged and ReH_PropertyChanged do
                            // not run for these resets. A new delegate with the same target and
                            // method removes the existing subscription. Both handlers are attached
                            // again afterwards.
                            this.Model.BeamDepth.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.BeamDepth_PropertyChanged);
                            this.Model.BeamDepth.AddOrUpdateExValue(null);
                            this.Model.BeamDepth.NotifyPropertyChanged();
                            this.Model.ReH.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(this.ReH_PropertyChanged);
                            this.Model.ReH.AddOrUpdateExValue(null);
                            this.Model.ReH.NotifyPropertyChanged();
                            this.Model.BeamDepth.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.BeamDepth_PropertyChanged);
                            this.Model.ReH.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(this.ReH_PropertyChanged);
                            // Returning here skips the input-type update, so an invalid element
                            // leaves BeamDepth and ReH cleared.
                            return;
                    }
                    else
                    {
                        // A valid ID removes the element error and any earlier BeamDepth and ReH
                        // errors before input types are reassigned.
                        this.IsValidationSuccess = true;
                        ValidationManager.RemoveError(error);
                        ClearBeamDepthValidationError();
                        ClearReHValidationError();
                        // The current value is compared as text with the default. Any other text
                        // marks the input LowSensitive, and text equal to BeamDepthDefaultValue
                        // marks it Generic.
                        var BeamDepthValue = this.Model.BeamDepth.Value.ToString();
                        if (BeamDepthValue != this.BeamDepthDefaultValue)
                        {
                            this.Model.BeamDepth.SetInputType(EnumInputType.LowSensitive);
                        }
                        else
                        {
                            this.Model.BeamDepth.SetInputType(EnumInputType.Generic);
                        }
                        // ReH follows the same rule against ReHDefaultValue: a value whose text
                        // matches the default is Generic, and any other value is LowSensitive.
                        var ReHValue = this.Model.ReH.Value.ToString();
                        if (ReHValue != this.ReHDefaultValue)
                        {
                            this.Model.ReH.SetInputType(EnumInputType.LowSensitive);
                        }
                        else
                        {
                            this.Model.ReH.SetInputType(EnumInputType.Generic);
                        }
                    }
                }
            }
        }

        #endregion //Socket Services

    }
}
