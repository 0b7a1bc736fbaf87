/*
 * Builds pipe-delimited drawing commands from the model's values and sends them through
 * m_socketService to draw a reference line and an element stress polygon. It also reacts to
 * property-change events on the model. A cutting process other than Mechanized clears the
 * edge-treatment inputs, and switching IsEdgeTreament on or off sets or clears EdgeTreatment.
 * Changes on the selected hot spot are passed to UpdateSelectedHotSpotAttribute, except for four
 * property names. ClearInputBasedOnType resets a different set of inputs for each drawing type.
 */
#region Region using

using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.Interfaces;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Microsoft.Practices.Prism.Commands;
using System.Windows;
using System.Text;
using Csrs.Common.Base;
using Csrs.Stage2.Common.ViewInterfaces;
#endregion



namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        #region GT interaction
        /// <summary>
        /// Sends the command only when all four values differ from zero. NegativeSrptRadialLocation
        /// is assigned null elsewhere, so it is nullable, and a null value compares unequal to 0,
        /// passes the check and is appended as an empty field.
        /// </summary>
        private void HighLightSRP()
        {
            if (this.ModelObject.NegativeSrptRadialLocation != 0 && this.ModelObject.OptionalPlatePointCount != 0d &&
                this.ModelObject.AllPointsCount != 0d && this.ModelObject.SrpnhSCFPointCount != 0d)
            {
                // Every value is followed by '|', so the text ends with a separator. For example,
                // location 5 and counts 3, 10 and 2 give
                // "csrs_fatassess.draw_srp_n_srpnhs_line|Wb_Stf_CrfJnt_Web|5|3|10|2|".
                StringBuilder graphicCommand = new StringBuilder("csrs_fatassess.draw_srp_n_srpnhs_line|");
                graphicCommand.Append("Wb_Stf_CrfJnt_Web|");
                graphicCommand.Append($"{this.ModelObject.NegativeSrptRadialLocation}|");
                graphicCommand.Append($"{this.ModelObject.OptionalPlatePointCount}|");
                graphicCommand.Append($"{this.ModelObject.AllPointsCount}|");
                graphicCommand.Append($"{this.ModelObject.SrpnhSCFPointCount}|");
                m_socketService.SendData(graphicCommand.ToString());
            }
        }
        /// <summary>
        /// Has no guard, unlike HighLightSRP, so it sends whatever values are set. ElementShapes
        /// must hold at least four entries, or the indexing below throws before anything is sent.
        /// </summary>
        private void DrawElementPolygon()
        {
            StringBuilder graphicCommand = new StringBuilder("csrs_fatassess.draw_stress_polygon");
            // The separator goes before the tag here because the base string has no trailing pipe,
            // so the fields line up as in HighLightSRP.
            graphicCommand.Append("|Wb_Stf_CrfJnt_Web|");
            graphicCommand.Append($"{this.ModelObject.NegativeSrptRadialLocation}|");
            graphicCommand.Append($"{this.ModelObject.OptionalPlateRMin}|");
            graphicCommand.Append($"{this.ModelObject.OptionalPlateRMax}|");
            graphicCommand.Append($"{this.ModelObject.OptionalPlatePointCount}|");
            graphicCommand.Append($"{this.ModelObject.AllPointsCount}|");
            graphicCommand.Append($"{this.ModelObject.SrpnhSCFPointCount}|");
            // Appends the ids of the first four element shapes in index order. Any entries after
            // the fourth are ignored.
            graphicCommand.Append($"{this.ModelObject.ElementShapes[0].ElementId}|");
            graphicCommand.Append($"{this.ModelObject.ElementShapes[1].ElementId}|");
            graphicCommand.Append($"{this.ModelObject.ElementShapes[2].ElementId}|");
            graphicCommand.Append($"{this.ModelObject.ElementShapes[3].ElementId}|");
            m_socketService.SendData(graphicCommand.ToString());
        }
        #endregion

        #region Attributes modification handling
        /// <summary>
        /// Ignores sender and the event arguments and reads the model's current state, so it runs
        /// the same check whichever property raised the event.
        /// </summary>
        private void CuttingProcess_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.ModelObject != null)
            {
                // A null cutting process leaves the edge-treatment fields untouched. Every
                // non-null value except Mechanized clears them.
                if (this.ModelObject.CuttingProcess != null && this.ModelObject.CuttingProcess != CuttingProcess.Mechanized)
                {
                    this.ModelObject.IsEdgeTreament = false;
                    this.ModelObject.EdgeTreatment = null;
                    // Sets IsAttributesEmptied to true. The handler never resets it to false.
                    this.IsAttributesEmptied = true;
                }
            }
        }
        private void IsEdgeTreament_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (this.ModelObject != null)
            {
                // A null IsEdgeTreament leaves EdgeTreatment unchanged.
                if (this.ModelObject.IsEdgeTreament != null)
                {
                    if ((bool)this.ModelObject.IsEdgeTreament == true)
                    {
                        // Turning edge treatment on always selects PAndNL, replacing any value set
                        // before.
                        this.ModelObject.EdgeTreatment = EdgeTreatment.PAndNL;
                    }
                    else
                    {
                        this.ModelObject.EdgeTreatment = null;
                    }
                }
            }
        }
        #endregion

        #region Select hotspot

        private void SelectedHotSpot_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only when at least one hot spot is selected.
            if (this.ModelObject != null && this.ModelObject.SelectedHotSpot != null && this.ModelObject.SelectedHotSpot.Count > 0)
            {
                switch (e.PropertyName)
                {
                    case "NodeStatus":
                    case "DisplayText":
                    case "StructureDetail":
                    case "HotSpotLocation":
                        // Changes to these four properties are not copied to the selected hot
                        // spots.
                        return;
                }
                // Every other property name is forwarded as the attribute to update.
                this.UpdateSelectedHotSpotAttribute(e.PropertyName);
            }
        }

    
        #endregion

        private void ClearInputBasedOnType()
        {
            // The match uses the enum member's name as text. A drawing type that is not listed, or
            // a renamed member, falls through and leaves every input as it is.
            string drawingType = this.ModelObject.DrawingType.ToString();

           
            switch (drawingType)
            {
                case "CruciformFlange":
                    this.ModelObject.NegativeSrptRadialLocation = null;
                    this.ModelObject.OptionalPlateRMin = null;
                    this.ModelObject.OptionalPlateRMax = null;
                    // Beta and Kappa are strings, so they are reset to string.Empty instead of
                    // null.
                    this.ModelObject.Beta = string.Empty;
                    this.ModelObject.Kappa = string.Empty;
                    this.ModelObject.JointCategory = null;
                    this.ModelObject.Ht = null;
                    this.ModelObject.Hq = null;
                    this.ModelObject.Y = null;
                    this.ModelObject.Hl = null;
                    this.ModelObject.Hk = null;
                    break;
                case "CruciformWeb":
                    this.ModelObject.NegativeSrptRadialLocation = null;
                    this.ModelObject.Y = null;
                    this.ModelObject.Hw = null;
                    this.ModelObject.JointCategory = null;
                    this.ModelObject.Ht = null;
                    this.ModelObject.Hq = null;
                    break;
                // TypeA and TypeB also clear FatigueEnvironment, which the two cruciform cases
                // keep.
                case "TypeA":                  
                    this.ModelObject.FatigueEnvironment = null;
                    this.ModelObject.NegativeSrptRadialLocation = null;
                    this.ModelObject.OptionalPlateRMin = null;
                    this.ModelObject.OptionalPlateRMax = null;
                    this.ModelObject.Beta = string.Empty;
                    this.ModelObject.Kappa = string.Empty;
                    this.ModelObject.JointCategory = null;
                    this.ModelObject.Ht = null;
                    this.ModelObject.Hq = null;
                    break;
                case "TypeB":
                    this.ModelObject.FatigueEnvironment = null;
                    this.ModelObject.OptionalPlateRnh = null;
                    this.ModelObject.NegativePlateHuckRadialGap = null;
                    this.ModelObject.NegativeSrptRadialLocation = null;
                    this.ModelObject.Y = null;
                    this.ModelObject.JointCategory = null;
                    this.ModelObject.Ht = null;
                    this.ModelObject.Hq = null;
                    break;
                // FreeEdge keeps NegativeSrptRadialLocation and the joint values. It clears the
                // stress location, the edge treatment and the cutting process instead.
                case "FreeEdge":
                    this.ModelObject.FatigueEnvironment = null;
                    this.ModelObject.OptionalPlateRnh = null;
                    this.ModelObject.NegativePlateHuckRadialGap = null;
                    this.ModelObject.StressLocation = null;
                    this.ModelObject.IsEdgeTreament = null;
                    this.ModelObject.EdgeTreatment = null;
                    this.ModelObject.CuttingProcess = null;
                    
                    break;
            }
        }
      
    }
}
