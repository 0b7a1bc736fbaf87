/*
 * Loads a newly selected fatigue hot spot into the view model's editable state. The setter stores
 * the hot spot, raises the change notification, and sends a clear-selection message over the
 * socket service. Unless the value is null, named "Add New", or set during a batch rerun, it then
 * does three things: it subscribes property-change handlers on the hot spot and its sub-objects,
 * maps each nullable stored input to an index in its lookup list, and recalculates values that
 * depend on the hot spot. BatchRerun is always reset at the end, so it suppresses loading for one
 * assignment only.
 */
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.Common.Base;
using Csrs.Common.Services;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using System;
using System.Linq;
using System.Runtime;


namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {

        public FatigueHotSpotDefinition SelectedHotSpot
        {
            get { return m_SelectedHotSpot; }
            set
            {
                this.m_SelectedHotSpot = value;
                NotifyPropertyChanged("SelectedHotSpot");
                // The clear message goes out before the null and "Add New" checks, so it is sent
                // for every assignment, including clearing the selection.
                m_socketService.SendMessage("csrs_fatassess.clear_all_prev_sel|");
                if (this.SelectedHotSpot != null && !this.SelectedHotSpot.HotSpotName.Equals("Add New") && !BatchRerun)
                {
                    // Each handler is removed before it is added, so selecting the same hot spot
                    // again never attaches a handler twice.
                    this.SelectedHotSpot.PropertyChanged -= SelectedHotSpot_PropertyChanged;
                    this.SelectedHotSpot.PropertyChanged += SelectedHotSpot_PropertyChanged;
                    this.SelectedHotSpot.Material.MaterialProperties.PropertyChanged -= CuttingProcess_PropertyChanged;
                    this.SelectedHotSpot.Material.MaterialProperties.PropertyChanged += CuttingProcess_PropertyChanged;
                    this.SelectedHotSpot.FatigueHotSpotInput.PropertyChanged -= IsEdgeTreament_PropertyChanged;
                    this.SelectedHotSpot.FatigueHotSpotInput.PropertyChanged += IsEdgeTreament_PropertyChanged;
                    if (this.SelectedHotSpot.HotSpotInput.StructureDetails.HasValue)
                    {
                        m_isExisting = true;
                        // Stored keys are turned into list positions by finding the first entry
                        // with a matching Key and taking its index; the view binds to these
                        // indices rather than to the keys.
                        this.Detail = ListStructDetails.IndexOf(ListStructDetails.FirstOrDefault(
                                p => p.Key == this.SelectedHotSpot.HotSpotInput.StructureDetails.Value));
                    }
                    else
                    {
                        m_isExisting = false;
                    }

                    // m_isExisting is assigned again here, so after this block its value depends
                    // only on whether HSSectionLocation has a value, not on StructureDetails.
                    if (this.SelectedHotSpot.HotSpotInput.HSSectionLocation.HasValue)
                    {
                        m_isExisting = true;
                        this.HotSpotLoc = ListHotSpotLoc.IndexOf(ListHotSpotLoc.FirstOrDefault(
                               p => p.Key == this.SelectedHotSpot.HotSpotInput.HSSectionLocation.Value));
                    }
                    else
                    {
                        m_isExisting = false;
                    }

                    if (this.SelectedHotSpot.EnvironmentInput.Environment.HasValue)
                    {
                        this.SelectedNominalStress = ListNominalStress.IndexOf(ListNominalStress.FirstOrDefault(
                               p => p.Key == this.SelectedHotSpot.EnvironmentInput.Environment.Value));
                    }
                    else
                    {
                        // With no stored environment, the nominal stress index is set to -1, while
                        // the weld treatment and burr grinding fallbacks below use index 1.
                        this.SelectedNominalStress = -1;
                    }

                    if (this.SelectedHotSpot.HotSpotInput.SurfaceType.HasValue)
                    {
                        this.SelectedSurfaceType = this.SelectedHotSpot.HotSpotInput.SurfaceType.Value;
                    }
                    else
                    {
                        this.SelectedSurfaceType = SurfaceType.Select;
                    }

                    if (this.SelectedHotSpot.HotSpotInput.IsWeldTreated.HasValue)
                    {
                        this.SelectedWeldTreatment = ListWeldTreatment.IndexOf(ListWeldTreatment.FirstOrDefault(
                               p => p.Key == this.SelectedHotSpot.HotSpotInput.IsWeldTreated.Value));
                    }
                    else
                    {
                        this.SelectedWeldTreatment = 1;
                    }

                    if (this.SelectedHotSpot.HotSpotInput.BurrGrinding.HasValue)
                    {
                        this.SelectedBurrGrinding = ListBurrGrinding.IndexOf(ListBurrGrinding.FirstOrDefault(
                               p => p.Key == this.SelectedHotSpot.HotSpotInput.BurrGrinding.Value));
                    }
                    else
                    {
                        this.SelectedBurrGrinding = 1;
                    }

                    // The raw nullable category is copied before the index lookup, so
                    // CurrentWeldJointCategory is set even when the category is null.
                    this.CurrentWeldJointCategory = this.SelectedHotSpot.HotSpotInput.WeldJointCategory;
                    if (this.SelectedHotSpot.HotSpotInput.WeldJointCategory.HasValue)
                    {
                        this.SelectedWeldJointCategory = ListWeldJointCategory.IndexOf(ListWeldJointCategory.FirstOrDefault(
                               p => p.Key == this.SelectedHotSpot.HotSpotInput.WeldJointCategory.Value));
                        // Secondary and tertiary categories are only reloaded when a primary
                        // category exists. They also need the current secondary index to be
                        // something other than -1 and a stored secondary value; otherwise the
                        // index falls back to 0.
                        if (this.SelectedHotSpot != null && this.SelectedWeldJointCategory2 != -1 && this.SelectedHotSpot.SecondaryHotSpotInput.WeldJointCategory.HasValue)
                        {
                            // Looks up the index of this hot spot's stored secondary category, then
                            // writes that key back into its secondary input.
                            this.SelectedWeldJointCategory2 = ListWeldJointCategory.IndexOf(ListWeldJointCategory.FirstOrDefault(
                                   p => p.Key == this.SelectedHotSpot.SecondaryHotSpotInput.WeldJointCategory.Value));
                            if (this.SelectedWeldJointCategory2 != -1)
                            {
                                this.SelectedHotSpot.SecondaryHotSpotInput.WeldJointCategory = ListWeldJointCategory[this.SelectedWeldJointCategory2].Key;
                            }
                        }
                        else
                        {
                            this.SelectedWeldJointCategory2 = 0;
                        }

                        // Mirrors the secondary-category handling for the tertiary input: the
                        // index is looked up, the matched key is written back, and the index falls
                        // back to 0.
                        if (this.SelectedHotSpot != null && this.SelectedWeldJointCategory3 != -1 && this.SelectedHotSpot.TertiaryHotSpotInput.WeldJointCategory.HasValue)
                        {
                            this.SelectedWeldJointCategory3 = ListWeldJointCategory.IndexOf(ListWeldJointCategory.FirstOrDefault(
                                   p => p.Key == this.SelectedHotSpot.TertiaryHotSpotInput.WeldJointCategory.Value));
                            if (this.SelectedWeldJointCategory3 != -1)
                            {
                                this.SelectedHotSpot.TertiaryHotSpotInput.WeldJointCategory = ListWeldJointCategory[this.SelectedWeldJointCategory3].Key;
                            }
                        }
                        else
                        {
                            this.SelectedWeldJointCategory3 = 0;
                        }
                    }


                    if (this.SelectedHotSpot.HotSpotInput.WeldJointCat != null)
                    {
                        // An empty WeldJointCat list disables the category selector. Even when it
                        // is enabled, the selector is hidden for CruciformFlange and TypeA
                        // details.
                        this.EnableWeldJointCategory = (this.SelectedHotSpot.HotSpotInput.WeldJointCat.Count > 0);
                        if (this.EnableWeldJointCategory)
                        {
                            if (this.SelectedHotSpot.HotSpotInput.StructDetailType != "CruciformFlange" && this.SelectedHotSpot.HotSpotInput.StructDetailType != "TypeA")
                            {
                                this.IsWeldJointCategoryVisible = true;
                            }
                            else
                            {
                                this.IsWeldJointCategoryVisible = false;
                            }
                        }
                        else
                        {
                            this.IsWeldJointCategoryVisible = false;
                        }
                    }
                    else
                    {
                        this.EnableWeldJointCategory = false;
                        this.IsWeldJointCategoryVisible = false;
                    }

                    // Toe distance only applies to TypeB details. m_isToeDistExisting records
                    // whether a stored value was loaded and is left unchanged for other detail
                    // types.
                    if (this.SelectedHotSpot.HotSpotInput.StructDetailType == "TypeB")
                    {
                        if (this.SelectedHotSpot.DistanceOfToe.HasValue)
                        {
                            // DistOfToe is only overwritten when a stored value exists, so a TypeB
                            // hot spot without one keeps whatever DistOfToe held from the previous
                            // selection.
                            this.DistOfToe = Convert.ToDouble(this.SelectedHotSpot.DistanceOfToe);
                            this.m_isToeDistExisting = true;
                        }
                        else
                        {
                            this.m_isToeDistExisting = false;
                        }
                    }


                    // These subscriptions follow the same remove-then-add pattern. The
                    // type-specific ones below depend on m_type, while the earlier checks use the
                    // hot spot's own StructDetailType.
                    this.SelectedHotSpot.Reinforcement.PropertyChanged -= ReH_PropertyChanged;
                    this.SelectedHotSpot.Reinforcement.PropertyChanged += ReH_PropertyChanged;
                    this.SelectedHotSpot.Material.MaterialProperties.PropertyChanged -= BeamDepth_PropertyChanged;
                    this.SelectedHotSpot.Material.MaterialProperties.PropertyChanged += BeamDepth_PropertyChanged;
                    if (this.SelectedHotSpot.HotSpotInput.StructDetailType == "TypeB")
                    {
                        this.SelectedHotSpot.TypeBBeamProperties.PropertyChanged -= BeamID_PropertyChanged;
                        this.SelectedHotSpot.TypeBBeamProperties.PropertyChanged += BeamID_PropertyChanged;
                    }
                    this.SelectedHotSpot.Material.MaterialProperties.PropertyChanged -= PlateAngle_PropertyChanged;
                    this.SelectedHotSpot.Material.MaterialProperties.PropertyChanged += PlateAngle_PropertyChanged;
                    if (this.m_type == "TypeA")
                    {
                        this.SelectedHotSpot.Material.PropertyChanged -= Thickness2_PropertyChanged;
                        this.SelectedHotSpot.Material.PropertyChanged += Thickness2_PropertyChanged;
                    }
                    if (this.m_type == "CruciformFlange")
                    {
                        this.SelectedHotSpot.Material.MaterialProperties.PropertyChanged -= PltThcknessOnCrack_PropertyChanged;
                        this.SelectedHotSpot.Material.MaterialProperties.PropertyChanged += PltThcknessOnCrack_PropertyChanged;
                    }
                    if (this.m_type != "TypeB" && this.m_type != "FreeEdge")
                    {
                        // When any of length, width or height is exactly 0.0, the dimensions are
                        // fetched through ManagedFTGStressReadOut. The call fills it with the hot
                        // spot's data and runs it, and results are copied back into the hot spot
                        // only when Execute returns 0. Any other return leaves the zero dimensions
                        // as they were.
                        if (this.SelectedHotSpot.Material.MaterialProperties.Length == 0.0 || this.SelectedHotSpot.Material.MaterialProperties.Width == 0.0 || this.SelectedHotSpot.Material.MaterialProperties.Height == 0.0)
                        {
                            ManagedFTGStressReadOut managedFTGStressReadOut = new ManagedFTGStressReadOut();
                            managedFTGStressReadOut.FTGData(this.SelectedHotSpot);
                            if (managedFTGStressReadOut.Execute() == 0)
                            {
                                managedFTGStressReadOut.GetResult(this.SelectedHotSpot);
                            }
                        }
                        // Runs for every m_type except TypeB and FreeEdge, after any dimension
                        // read-out above, so it sees the updated dimensions.
                        this.CheckEdgeDefectOrPlate();
                    }
                    if (this.m_type == "CruciformWeb")
                    {
                        this.SelectedHotSpot.Material.PropertyChanged -= Thickness1_PropertyChanged;
                        this.SelectedHotSpot.Material.PropertyChanged += Thickness1_PropertyChanged;
                        // The stress range angle is only calculated when the hot spot has exactly
                        // four entries in HotSpotList; any other count skips it.
                        if (this.SelectedHotSpot.HotSpotList.Count == 4)
                        {
                            this.CalculateStressRangeAngel();
                        }
                    }

                    // The material view is pointed at the hot spot before the critical fatigue
                    // calculation runs, once all the indices and dimensions above have been
                    // loaded.
                    this.MaterialViewModel = this.SelectedHotSpot;
                    this.CalculateCriticalFatigue();
                    // For TypeA and CruciformFlange details with any stored weld-treatment value,
                    // true or false, the surface type is forced to Ground. This overrides the
                    // value loaded from SurfaceType earlier and happens after
                    // CalculateCriticalFatigue has already run.
                    if (this.SelectedHotSpot.HotSpotInput.IsWeldTreated.HasValue)
                    {
                        if (this.SelectedHotSpot.HotSpotInput.StructDetailType == "TypeA" || this.SelectedHotSpot.HotSpotInput.StructDetailType == "CruciformFlange")
                        {
                            this.SelectedSurfaceType = SurfaceType.Ground;
                        }
                    }
                }
                // Reset on every assignment, including null and "Add New". A batch rerun that sets
                // the flag therefore skips the reload for only the next selection.
                this.BatchRerun = false;
            }
        }

    }
}
