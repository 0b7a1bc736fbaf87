/*
 * Fills the fatigue assessment view model with the defaults for a cruciform flange detail: a fixed
 * structural detail and S-N class, an element count, thickness column headers, an element-type
 * image, and a closing set of enable and visibility flags. The structural element type, read as an
 * integer, picks one of two blocks that cannot both run. Each block checks the current structural
 * detail and hot spot location. A match locks the grid into a default-load layout with only
 * removal allowed; otherwise the grid opens for editing with a butt weld category. Both paths set
 * the member outer diameter to 90 when no usable value is stored.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.DataModel.Entities.Enums;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
		/// <summary>
		/// Expects assessment and ElementGrid to be set, as both are read directly. Every path ends
		/// in the same flag block at the bottom.
		/// </summary>
		private void PopulateCrucifromFlangeDefaults()
        {
            this.StructuralDetailSelectedValue = "Element Selection";
            this.SnCurveClassSelectedValue = 1;
            // An empty grid defaults to four elements; otherwise the count follows the existing
            // rows, so a grid with 6 rows gives 6.
            if (this.ElementGrid.ElementGrid.Count == 0)
            {
                this.NumberOfElements = 4;
            }
            else
            {
                this.NumberOfElements = this.ElementGrid.ElementGrid.Count;
            }
            this.EvalUsingStressTensorCheckBoxChecked = true;
            // Points the element-type picture at an image resource inside this module's assembly.
            this.ElementTypeDescmLinkText = "/Csrs.FatigueAssessmentModule;component/Images/CruciformFlange.png";
            this.ElementGrid.GTThickness1D.Header = "t1n50, mm";
            this.ElementGrid.GTThickness2D.Header = "t2n50, mm";
            // Types below 11 and types at 11 or above are handled by two blocks; as the tests are
            // complementary, exactly one of them runs.
            if ((int)assessment.StructuralElement.StructuralElementType < 11)
            {
                // Because && binds tighter than ||, this matches the tube attachment detail at
                // intersection 1 or 2, or Reinforcement at any hot spot location.
                if (this.ElementGrid.StructuralDetailsGrid.StructuralDetails == FatigueStructureDetails.AttachmentWeldSwingsWithTubesEndOfButtWeldOrFilletWelds &&
                    this.ElementGrid.HotSpotLocationGrid.HotSpotLocation == FatigueHotSpotLocation.AtIntersection1 ||
                    (this.ElementGrid.StructuralDetailsGrid.StructuralDetails == FatigueStructureDetails.AttachmentWeldSwingsWithTubesEndOfButtWeldOrFilletWelds &&
                    this.ElementGrid.HotSpotLocationGrid.HotSpotLocation == FatigueHotSpotLocation.AtIntersection2 ||
                    this.ElementGrid.StructuralDetailsGrid.StructuralDetails == FatigueStructureDetails.Reinforcement))
                {
                    // Matched details get a fixed element set: rows can be removed but not added,
                    // and editing is switched off further down.
                    this.AddElementEnabled = false;
                    this.RemoveElementEnabled = true;
                    // The current weld joint category is captured before
                    // GeneralTubularDetailViewModel runs and written back after it, so the prior
                    // choice replaces whatever that call leaves; a null category stays null.
                    WeldJointCategory? eGTWeldJointCategory = null;
                    var eGTWeldJointCategoryLocal = this.ElementGrid.GeneralTubularDetails.WeldJointCategory;
                    if (eGTWeldJointCategoryLocal != null)
                    {
                        eGTWeldJointCategoryLocal = this.ElementGrid.GeneralTubularDetails.WeldJointCategory;
                        eGTWeldJointCategory = new WeldJointCategory?((WeldJointCategory)eGTWeldJointCategoryLocal);
                    }

                    // Reset to -1 before the call, then resolved afterwards to the index of the
                    // entry whose Key equals SelectedWeldJointCategory, or to 0 when the category
                    // is null or the lookup yields -1.
                    this.WeldCategoryIndex = -1;
                    this.GeneralTubularDetailViewModel();
                    this.ElementGrid.GeneralTubularDetails.WeldJointCategory = eGTWeldJointCategory;
                    eGTWeldJointCategoryLocal = this.ElementGrid.GeneralTubularDetails.WeldJointCategory;
                    if (eGTWeldJointCategoryLocal != null)
                    {
                        this.WeldCategoryIndex = this.WeldCategories.IndexOf(this.WeldCategories.FirstOrDefault(p => p.Key == this.ElementGrid.GeneralTubularDetails.SelectedWeldJointCategory));
                        if (this.WeldCategoryIndex == -1)
                        {
                            this.WeldCategoryIndex = 0;
                        }
                    }
                    else
                    {
                        this.WeldCategoryIndex = 0;
                    }

                    this.DefaultLoad = true;
                    this.AllowEditing = false;
                    // Only the CruciformFlange type raises the flag here; the closing block sets
                    // it true again on every path.
                    if (m_type == "CruciformFlange") 
                    { 
                        this.EnableCrucifromFlangeDefaults = true;
                    }
                    this.AllowElementEditing = false;
                    this.PanelsVisibility = true;
                    // Mirrors the current number of grid rows.
                    this.AddElementCount = this.ElementGrid.ElementGrid.Count;
                    this.GTMemberOuterDUnit = this.ElementGrid.GTMemberOuterD.Unit;
                    double? gTMemberOuterD = this.ElementGrid.GTMemberOuterD.Value;
                    double iGTZeroCheck = 0d;
                    bool outerDAvailable = false;
                    // The stored diameter counts as available only when it has a value, that value
                    // is not 0, and the view model's own GTMemberOuterD is not 0. For example,
                    // null or 0 in the grid falls through to the 90 default, 120 with a nonzero
                    // GTMemberOuterD is kept, and 120 with GTMemberOuterD at 0 is replaced by 90.
                    if (!(gTMemberOuterD.GetValueOrDefault() == iGTZeroCheck & gTMemberOuterD.HasValue) && this.GTMemberOuterD != 0d)
                    {
                        gTMemberOuterD = this.ElementGrid.GTMemberOuterD.Value;
                        outerDAvailable = gTMemberOuterD.HasValue;
                    }

                    if (!outerDAvailable)
                    {
                        // The default is written both as display text, "90", and as the grid's
                        // numeric value, so the two agree.
                        this.StrictDimValue = Convert.ToString(90d);
                        this.ElementGrid.GTMemberOuterD.Value = 90d;
                    }
                }
                else
                {
                    // Editable path: the tubular details are rebuilt without saving the weld joint
                    // category, and the grid is then switched to a butt weld.
                    this.GeneralTubularDetailViewModel();
                    this.GTMemberOuterDUnit = this.ElementGrid.GTMemberOuterD.Unit;
                    double? gTMemberOuterD = this.ElementGrid.GTMemberOuterD.Value;
                    double iGTZeroCheck = 0d;
                    bool outerDAvailable = false;
                    if (!(gTMemberOuterD.GetValueOrDefault() == iGTZeroCheck & gTMemberOuterD.HasValue) && this.GTMemberOuterD != 0d)
                    {
                        gTMemberOuterD = this.ElementGrid.GTMemberOuterD.Value;
                        outerDAvailable = gTMemberOuterD.HasValue;
                    }

                    if (!outerDAvailable)
                    {
                        double de = 90d;
                        this.StrictDimValue = Convert.ToString(de);
                        this.ElementGrid.GTMemberOuterD.Value = 90d;
                    }

                    // The Butt entry must exist in WeldCategories before JointCategory is set to
                    // it, so the list is repopulated when that entry is missing.
                    if (!this.WeldCategories.Any(p => p.Key == WeldJointCategory.Butt))
                    {
                        PopulateWeldJointCategories();
                    }

                    this.ElementGrid.WeldCategoryDetails.JointCategory = WeldJointCategory.Butt;
                    // Editing and adding rows are enabled, removal is disabled and the
                    // default-load panels are hidden, the reverse of the matched branch.
                    this.WeldTypeIndex = 0;
                    this.AllowEditing = true;
                    this.AddElementEnabled = true;
                    this.RemoveElementEnabled = false;
                    this.AddElementCount = this.ElementGrid.ElementGrid.Count;
                    this.DefaultLoad = false;
                    this.AllowElementEditing = true;
                    this.PanelsVisibility = false;
                }
            }

            // Same structure as the block above, except that Reinforcement matches only at
            // intersection 1 or 2; Reinforcement at any other hot spot goes to the editable
            // branch.
            if ((int)assessment.StructuralElement.StructuralElementType >= 11)
            {
                if (this.ElementGrid.StructuralDetailsGrid.StructuralDetails == FatigueStructureDetails.AttachmentWeldSwingsWithTubesEndOfButtWeldOrFilletWelds &&
                    this.ElementGrid.HotSpotLocationGrid.HotSpotLocation == FatigueHotSpotLocation.AtIntersection1 ||
                    (this.ElementGrid.StructuralDetailsGrid.StructuralDetails == FatigueStructureDetails.AttachmentWeldSwingsWithTubesEndOfButtWeldOrFilletWelds &&
                    this.ElementGrid.HotSpotLocationGrid.HotSpotLocation == FatigueHotSpotLocation.AtIntersection2 ||
                    (this.ElementGrid.StructuralDetailsGrid.StructuralDetails == FatigueStructureDetails.Reinforcement &&
                    this.ElementGrid.HotSpotLocationGrid.HotSpotLocation == FatigueHotSpotLocation.AtIntersection1 ||
                    this.ElementGrid.StructuralDetailsGrid.StructuralDetails == FatigueStructureDetails.Reinforcement &&
                    this.ElementGrid.HotSpotLocationGrid.HotSpotLocation == FatigueHotSpotLocation.AtIntersection2)))
                {
                    this.AddElementEnabled = false;
                    this.RemoveElementEnabled = true;
                    
                    // Same save and restore of the weld joint category around
                    // GeneralTubularDetailViewModel as in the lower-type block.
                    WeldJointCategory? eGTWeldJointCategory;
                    eGTWeldJointCategory = null;
                    var eGTWeldJointCategoryLocal = this.ElementGrid.GeneralTubularDetails.WeldJointCategory;
                    if (eGTWeldJointCategoryLocal != null)
                    {
                        eGTWeldJointCategoryLocal = this.ElementGrid.GeneralTubularDetails.WeldJointCategory;
                        eGTWeldJointCategory = new WeldJointCategory?((WeldJointCategory)eGTWeldJointCategoryLocal);
                    }

                    this.WeldCategoryIndex = -1;
                    this.GeneralTubularDetailViewModel();
                    this.ElementGrid.GeneralTubularDetails.WeldJointCategory = eGTWeldJointCategory;
                    eGTWeldJointCategoryLocal = this.ElementGrid.GeneralTubularDetails.WeldJointCategory;
                    if (eGTWeldJointCategoryLocal != null)
                    {
                        this.WeldCategoryIndex = this.WeldCategories.IndexOf(this.WeldCategories.FirstOrDefault(p => p.Key == this.ElementGrid.GeneralTubularDetails.SelectedWeldJointCategory));
                        if (this.WeldCategoryIndex == -1)
                        {
                            this.WeldCategoryIndex = 0;
                        }
                    }
                    else
                    {
                        this.WeldCategoryIndex = 0;
                    }

                    this.DefaultLoad = true;
                    this.AllowEditing = false;
                    if (m_type == "CruciformFlange") 
                    { 
                        this.EnableCrucifromFlangeDefaults = true;
                    }
                    this.AllowElementEditing = false;
                    this.PanelsVisibility = true;
                    this.AddElementCount = this.ElementGrid.ElementGrid.Count;
                    this.GTMemberOuterDUnit = this.ElementGrid.GTMemberOuterD.Unit;
                    double? gTMemberOuterD = this.ElementGrid.GTMemberOuterD.Value;
                    double iGTZeroCheck = 0d;
                    bool outerDAvailable = false;
                    // Same availability test as above: a null or zero grid value, or a zero
                    // GTMemberOuterD, leads to the 90 default.
                    if (!(gTMemberOuterD.GetValueOrDefault() == iGTZeroCheck & gTMemberOuterD.HasValue) && this.GTMemberOuterD != 0d)
                    {
                        gTMemberOuterD = this.ElementGrid.GTMemberOuterD.Value;
                        outerDAvailable = gTMemberOuterD.HasValue;
                    }

                    if (!outerDAvailable)
                    {
                        this.StrictDimValue = Convert.ToString(90d);
                        this.ElementGrid.GTMemberOuterD.Value = 90d;
                    }
                }
                else
                {
                    // Editable path for the higher element types, matching the one in the
                    // lower-type block.
                    this.GeneralTubularDetailViewModel();
                    this.GTMemberOuterDUnit = this.ElementGrid.GTMemberOuterD.Unit;
                    double? gTMemberOuterD = this.ElementGrid.GTMemberOuterD.Value;
                    double iGTZeroCheck = 0d;
                    bool outerDAvailable = false;
                    if (!(gTMemberOuterD.GetValueOrDefault() == iGTZeroCheck & gTMemberOuterD.HasValue) && this.GTMemberOuterD != 0d)
                    {
                        gTMemberOuterD = this.ElementGrid.GTMemberOuterD.Value;
                        outerDAvailable = gTMemberOuterD.HasValue;
                    }

                    if (!outerDAvailable)
                    {
                        double de = 90d;
                        this.StrictDimValue = Convert.ToString(de);
                        this.ElementGrid.GTMemberOuterD.Value = 90d;
                    }

                    if (!this.WeldCategories.Any(p => p.Key == WeldJointCategory.Butt))
                    {
                        PopulateWeldJointCategories();
                    }

                    this.ElementGrid.WeldCategoryDetails.JointCategory = WeldJointCategory.Butt;
                    this.WeldTypeIndex = 0;
                    this.AllowEditing = true;
                    this.AddElementEnabled = true;
                    this.RemoveElementEnabled = false;
                    this.AddElementCount = this.ElementGrid.ElementGrid.Count;
                    this.DefaultLoad = false;
                    this.AllowElementEditing = true;
                    this.PanelsVisibility = false;
                }
            }

            // The thickness correction exponent is copied only when present; a null grid value
            // leaves TCorrectionExpm unchanged.
            double? stressRangeThicknessExponent = this.ElementGrid.StressRangeThicknessExponent.Value;
            if (stressRangeThicknessExponent.HasValue)
            {
                this.TCorrectionExpm = this.ElementGrid.StressRangeThicknessExponent.Value;
            }
			
            // Applied after either branch. Of the flags the branches set, only
            // EnableCrucifromFlangeDefaults is set again here, so it always ends true.
            this.TCorrectionEdit = true;
            this.StructuralDetailEnabled = false;
            this.EnableCrucifromFlangeDefaultsCheck = true;
            this.CruciformFlangeStructDetailsEnabled = false;
            // The structural detail, S-N class, hot spot and weld category selectors are locked,
            // so the defaults set above cannot be changed from the view.
            this.SnCurveClassEnabled = false;
            this.HotSpotLocationEnabled = false;
            this.ElementTypeImageVisibility = true;
            this.ThicknessColumnsVisibility = true;
            this.StressTensorVisibility = true;
            this.ElementInputVisibility = true;
            this.WeldCategoryEnabled = false;
            this.InfoVisibility = false;
            this.EnableCrucifromFlangeDefaults = true;
            // Only the elements panel is shown; the tubular, loads and results panels are hidden.
            this.ElementGrid.ElementsPanel.IsVisible = true;
            this.ElementGrid.GeneralTubularPanel.IsVisible = false;
            this.ElementGrid.LoadsPanel.IsVisible = false;
            this.ElementGrid.ResultsPanel.IsVisible = false;
            // Both the local and the global axes are defined per element.
            this.ElementGrid.LocalAxis.AxisType = DefineAxisType.ByElement;
            this.ElementGrid.GlobalAxis.AxisType = DefineAxisType.ByElement;
        }
    }
}
