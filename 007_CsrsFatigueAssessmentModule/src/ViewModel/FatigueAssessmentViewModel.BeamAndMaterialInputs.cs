/*
 * Fills the fatigue structure's beam depth and ReH inputs from property data looked up for the
 * selected assembly, and builds the option lists for burr grinding, environment and post-weld
 * treatment. Each populate method looks up values by property id and shows the first value as the
 * property text. It copies that value into the input only when the input is still empty, or, for
 * ReH, when an auto-pick is pending. When a lookup returns nothing after an earlier successful
 * one, the input is cleared and switched back to auto-calculation. The flags m_IsvalidBDCalc and
 * m_IsvalidReHCalc carry that "last lookup succeeded" state between calls.
 */
using TORNENO.RuleEngineWrapper.DAC;
using TORNENO.RuleEngineWrapper.Utils;
using Csrs.CustomControls;
using Csrs.Interfaces;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Controls.Grids;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.DataModel.Entities.Enums;
using System.Resources;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : Csrs.Common.Base.BaseViewModel, IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// Looks up beam depth from the assembly's own PropertyId. A PropertyId of zero skips the
        /// lookup, so only the input type changes. Any exception stops the method, leaving fields
        /// as far as they were set.
        /// </summary>
        private void PopulateSingleBeamDepth()
        {
            try
            {
                using (DataAccess Dac = new DataAccess())
                {
                    // The input type becomes Manual before any lookup, so it is Manual even when
                    // no value is found.
                    this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth.InputType = EnumInputType.Manual;
                    List<float> values = new List<float>();
                    List<int> propids = new List<int>();
                    if (this.m_EnvironmentViewModel.FatigueStress_Structure.SelectedAssembly.PropertyId != 0)
                    {
                        propids.Add(this.m_EnvironmentViewModel.FatigueStress_Structure.SelectedAssembly.PropertyId);
                        // The lookup fills the passed-in values list; only its first entry is used
                        // below.
                        Utilities.GetStiffenerThickness(propids, m_DataEntitiesKeyhandler.DataModelKeyHandlerObj.GetId(), values);
                        if (values.Count > 0)
                        {
                            m_IsvalidBDCalc = true;
                            this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth_Property = null;
                            this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth_Property = values[0].ToString();
                            double? BeamDepth = this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth.Value;
                            // A depth already entered is kept: for example, 12.5 stays 12.5, while
                            // null or 0 is replaced by values[0] and BeamDepthBoolean is set to
                            // true.
                            if (BeamDepth == null || BeamDepth.Value == 0d)
                            {
                                this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth.Value = (double?)values[0];
                                this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepthBoolean = true;
                            }
                        }
                        else if (this.m_EnvironmentViewModel.FatigueStress_Structure.SelectedAssembly.Type == "TypeB" && m_IsvalidBDCalc)
                        {
                            // This branch runs only when the previous lookup succeeded. Clearing
                            // the flag makes the reset happen once per change from found to not
                            // found, not on every empty lookup.
                            m_IsvalidBDCalc = false;
                            this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth_Property = null;
                            this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth.Value = null;
                            // After the value and property text are cleared, the field is handed
                            // back to its auto-calculated filling.
                            this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth.FillAutoCalcField();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Used for assemblies made of several fatigue elements. The lookup runs if at least one
        /// element has a non-zero PropertyId, and the ids of all elements, zeros included, are
        /// passed to it.
        /// </summary>
        private void PopulateMultiBeamDepth()
        {
            try
            {
                using (DataAccess Dac = new DataAccess())
                {
                    this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth.InputType = EnumInputType.Manual;
                    // When every element's PropertyId is zero, nothing beyond the Manual input
                    // type changes.
                    if (this.m_EnvironmentViewModel.FatigueStress_Structure.SelectedAssembly.FatigueElements.Any(x => x.PropertyId != 0))
                    {
                        var propids = this.m_EnvironmentViewModel.FatigueStress_Structure.SelectedAssembly.FatigueElements.Select(p => p.PropertyId).ToList();
                        List<float> values = new List<float>();
                        List<int> propidss = new List<int>();
                        propidss.Add(propids[0]);
                        Utilities.GetStiffenerThickness(propids, m_DataEntitiesKeyhandler.DataModelKeyHandlerObj.GetId(), values);
                        if (values.Count > 0)
                        {
                            // A found value is applied only when m_type is "FreeEdge"; for other
                            // types the result is dropped and the flag is left as it was.
                            if (m_type == "FreeEdge")
                            {
                                m_IsvalidBDCalc = true;
                                this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth_Property = null;
                                this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth_Property = values[0].ToString();
                                double? BeamDepth = this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth.Value;
                                // As in the single-beam case, only a null or zero depth is
                                // overwritten with the looked-up value.
                                if (BeamDepth == null || BeamDepth.Value == 0d)
                                {
                                    this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth.Value = (double?)values[0];
                                    this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepthBoolean = true;
                                }
                            }
                        }
                        else if (m_type == "FreeEdge" && m_IsvalidBDCalc)
                        {
                            // The reset also depends on m_type being "FreeEdge" and on the
                            // previous lookup having succeeded.
                            m_IsvalidBDCalc = false;
                            this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth_Property = null;
                            this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth.Value = null;
                            this.m_EnvironmentViewModel.FatigueStress_Structure.BeamDepth.FillAutoCalcField();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }
        /// <summary>
        /// Looks up the material ReH for one property id. When m_type is "TypeB" that id is the
        /// assembly's own PropertyId; otherwise it is the first fatigue element's id.
        /// </summary>
        private void PopulateMateriaReH()
        {
            try
            {
                using (DataAccess Dac = new DataAccess())
                {
                    var propids = this.m_EnvironmentViewModel.FatigueStress_Structure.SelectedAssembly.FatigueElements.Select(p => p.PropertyId).ToList();
                    List<float> values = new List<float>();
                    List<int> propidss = new List<int>();
                    if (m_type == "TypeB")
                    {
                        propidss.Add(this.m_EnvironmentViewModel.FatigueStress_Structure.SelectedAssembly.PropertyId);
                    }
                    else
                    {
                        propidss.Add(propids[0]);
                    }
                    // GetMaterial fills values from the single id in propidss; only values[0] is
                    // used.
                    Dac.GetMaterial(propidss, values);
                    // Unlike beam depth, the input type is set to Manual only after the lookup has
                    // run.
                    this.m_EnvironmentViewModel.FatigueStress_Structure.ReH.InputType = EnumInputType.Manual;
                    if (values.Count > 0)
                    {
                        m_IsvalidReHCalc = true;
                        this.m_EnvironmentViewModel.FatigueStress_Structure.ReH_Property = null;
                        this.m_EnvironmentViewModel.FatigueStress_Structure.ReH_Property = values[0].ToString();
                        double? ReH = this.m_EnvironmentViewModel.FatigueStress_Structure.ReH.Value;
                        // A zero ReH is kept unless an auto-pick is pending; a null value or a
                        // pending auto-pick lets the looked-up value replace it.
                        if (ReH == null || m_IsAutoPick)
                        {
                            this.m_EnvironmentViewModel.FatigueStress_Structure.ReH.Value = (double?)values[0];
                            this.m_EnvironmentViewModel.FatigueStress_Structure.ReHBoolean = true;
                            // Resetting the flag makes the auto-pick one-shot, so the next call
                            // keeps whatever value is then present.
                            m_IsAutoPick = false;
                        }
                    }
                    else if (this.m_EnvironmentViewModel.FatigueStress_Structure.SelectedAssembly.Type == "TypeB" && m_IsvalidReHCalc)
                    {
                        // As with beam depth, the reset runs only right after a successful lookup,
                        // so repeated empty lookups leave the field alone.
                        m_IsvalidReHCalc = false;
                        this.m_EnvironmentViewModel.FatigueStress_Structure.ReH_Property = null;
                        this.m_EnvironmentViewModel.FatigueStress_Structure.ReH.Value = null;
                        this.m_EnvironmentViewModel.FatigueStress_Structure.ReH.FillAutoCalcField();
                    }
                }
            }
            catch (Exception ex)
            {
            }
        }

        /// <summary>
        /// Gets or sets list of BurrGrinding
        /// </summary>
        public List<KeyValuePair<BurrGrinding, string>> BurrGrindingList { get; set; }

        /// <summary>
        /// Replaces the list with a new instance on each call, holding Yes then No in that order.
        /// </summary>
        private void PrepareBurrGrinding()
        {
            this.BurrGrindingList = new List<KeyValuePair<BurrGrinding, string>>();

            this.BurrGrindingList.Add(new KeyValuePair<BurrGrinding, string>(BurrGrinding.Yes, "Yes"));
            this.BurrGrindingList.Add(new KeyValuePair<BurrGrinding, string>(BurrGrinding.No, "No"));

        }

        /// <summary>
        /// Builds a new list each call, and its contents depend on the project's ship type. Bulk
        /// carriers get four entries, including the two cargo-hold areas; every other ship type
        /// gets three entries, ending with oil cargo tank.
        /// </summary>
        private void PrepareEnvironmentList()
        {
            this.EnvironmentList = new List<KeyValuePair<FatigueEnvironment, string>>();

            if (CurrentProject().GetShipType() == ShipType.BulkCarrier)
            {
                this.EnvironmentList.Add(new KeyValuePair<FatigueEnvironment, string>(FatigueEnvironment.BulkCargoHoldWaterBallastHoldExceptLowerPart, "Bulk Cargo Hold and Water Ballast hold except lower part"));
                this.EnvironmentList.Add(new KeyValuePair<FatigueEnvironment, string>(FatigueEnvironment.LowerPartOfBulkCargoHoldWaterBallastTank, "Lower part of bulk cargo hold and water ballast hold"));
                this.EnvironmentList.Add(new KeyValuePair<FatigueEnvironment, string>(FatigueEnvironment.WaterBallastTank, "Water Ballast Tank"));
                this.EnvironmentList.Add(new KeyValuePair<FatigueEnvironment, string>(FatigueEnvironment.VoidSpacesOtherAreas, "Void Spaces / Other areas"));
            }
            else
            {
                // Water ballast tank and void spaces appear for every ship type; only the oil
                // cargo tank entry is exclusive to non-bulk ships.
                this.EnvironmentList.Add(new KeyValuePair<FatigueEnvironment, string>(FatigueEnvironment.WaterBallastTank, "Water Ballast Tank"));
                this.EnvironmentList.Add(new KeyValuePair<FatigueEnvironment, string>(FatigueEnvironment.VoidSpacesOtherAreas, "Void Spaces / Other areas"));
                this.EnvironmentList.Add(new KeyValuePair<FatigueEnvironment, string>(FatigueEnvironment.OilCargoTank, "Oil Cargo tank"));
            }

        }

        /// <summary>
        /// Replaces the list with a new instance holding Yes then No, in the same order as the burr
        /// grinding options.
        /// </summary>
        private void PreparePostWeldTreated()
        {
            this.PostWeldTreatedList = new List<KeyValuePair<PostWeldTreated, string>>();

            this.PostWeldTreatedList.Add(new KeyValuePair<PostWeldTreated, string>(PostWeldTreated.Yes, "Yes"));
            this.PostWeldTreatedList.Add(new KeyValuePair<PostWeldTreated, string>(PostWeldTreated.No, "No"));            
            
        }
    }
}
