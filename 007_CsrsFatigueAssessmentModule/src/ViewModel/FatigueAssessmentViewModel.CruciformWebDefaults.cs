/*
 * Sets up the view model for the cruciform web detail: it resets element counters, shows the
 * cruciform web image and option, and enables the web spacing and web stiffener frames while
 * hiding the hot spot, stress and result panels. For both weld joints it turns the stored
 * CategoryId into a Category and a list index for the category selector, looked up in
 * WeldJointCategoryId after GetAllWeldJointCategoryId runs.
 */
namespace Csrs.FatigueAssessmentModule.ViewModel
{
    using Csrs.Common.Base;
    using Csrs.DataModel.Entities.Enums;
    using Csrs.Stage2.Common.ViewInterfaces;
    using System.Linq;

    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        private void PopulateCruciformWebDefaults()
        {
            // With no element info entries the element count is zeroed; otherwise NoOfElements
            // keeps its current value.
            if (this.DetailModel.ElementInfoViewModels.Count == 0)
            {
                this.NoOfElements = 0;
            }

            this.SelectedInfoPanel = "Element Selection";
            this.Noelementschanged = 1;
            this.NoOfStiffenerElements = 4;
            this.IsCruciformChecked = true;
            this.ElementInfoImagePath = "/Csrs.FatigueAssessmentModule;component/Images/CruciformWeb.png";
            // StiffenerLength is nullable, so a missing length leaves WebStiffenerLength
            // unchanged.
            if (this.DetailModel.SelectedElement.StiffenerLength != null)
            {
                this.WebStiffenerLength = (double)this.DetailModel.SelectedElement.StiffenerLength;
            }

            if (this.DetailModel.Fatigue.FatigueStructureDetail == FatigueStructureDetails.Through ||
                this.DetailModel.Fatigue.FatigueStructureDetail == FatigueStructureDetails.Connection3D)
            {
                // The category is read from CategoryId before GetAllWeldJointCategoryId runs and
                // written back to Category after it, so Category matches the stored CategoryId
                // whatever that call has done.
                WeldJointCategory? category = null;
                if (this.DetailModel.FirstWeldJoint.CategoryId != null)
                {
                    category = (WeldJointCategory)this.DetailModel.FirstWeldJoint.CategoryId;
                }

                // -1 is held while the category list is fetched; below it is replaced by a real
                // index or 0.
                this.LoadWeldJointConsequenceCategory = -1;
                this.GetAllWeldJointCategoryId();
                this.DetailModel.FirstWeldJoint.Category = category;
                if (this.DetailModel.FirstWeldJoint.CategoryId != null)
                {
                    // The result is the position of the entry whose Key equals the joint's
                    // category. For example, with keys A, B, C and category B the index is 1. With
                    // no match, FirstOrDefault yields the default entry and IndexOf gives -1,
                    // which the next check turns into 0.
                    this.LoadWeldJointConsequenceCategory = this.WeldJointCategoryId.IndexOf(
                        this.WeldJointCategoryId.FirstOrDefault(p => p.Key == this.DetailModel.FirstWeldJoint.Category));
                    if (this.LoadWeldJointConsequenceCategory == -1)
                    {
                        this.LoadWeldJointConsequenceCategory = 0;
                    }
                }
                else
                {
                    // A joint without a stored category selects the first entry.
                    this.LoadWeldJointConsequenceCategory = 0;
                }

                // The second weld joint repeats the capture, fetch, restore and lookup steps,
                // keeping its index in SecondWeldJointCategory.
                WeldJointCategory? weldSecondCategory = null;
                if (this.DetailModel.SecondWeldJoint.CategoryId != null)
                {
                    weldSecondCategory = (WeldJointCategory)this.DetailModel.SecondWeldJoint.CategoryId;
                }

                this.SecondWeldJointCategory = -1;
                this.GetAllWeldJointCategoryId();
                this.DetailModel.SecondWeldJoint.Category = weldSecondCategory;
                if (this.DetailModel.SecondWeldJoint.CategoryId != null)
                {
                    this.SecondWeldJointCategory = this.WeldJointCategoryId.IndexOf(
                        this.WeldJointCategoryId.FirstOrDefault(p => p.Key == this.DetailModel.SecondWeldJoint.Category));
                    if (this.SecondWeldJointCategory == -1)
                    {
                        this.SecondWeldJointCategory = 0;
                    }
                }
                else
                {
                    this.SecondWeldJointCategory = 0;
                }

                this.FatigueAssessmentDetailsEnabled = false;
            }
            else
            {
                // Structure details other than Through and Connection3D use the same capture and
                // lookup for both joints.
                WeldJointCategory? category = null;
                if (this.DetailModel.FirstWeldJoint.CategoryId != null)
                {
                    category = (WeldJointCategory)this.DetailModel.FirstWeldJoint.CategoryId;
                }

                this.LoadWeldJointConsequenceCategory = -1;
                this.GetAllWeldJointCategoryId();
                this.DetailModel.FirstWeldJoint.Category = category;
                if (this.DetailModel.FirstWeldJoint.CategoryId != null)
                {
                    this.LoadWeldJointConsequenceCategory = this.WeldJointCategoryId.IndexOf(
                        this.WeldJointCategoryId.FirstOrDefault(p => p.Key == this.DetailModel.FirstWeldJoint.Category));
                }
                else
                {
                    this.LoadWeldJointConsequenceCategory = 0;
                }

                WeldJointCategory? weldSecondCategory = null;
                if (this.DetailModel.SecondWeldJoint.CategoryId != null)
                {
                    weldSecondCategory = (WeldJointCategory)this.DetailModel.SecondWeldJoint.CategoryId;
                }

                this.SecondWeldJointCategory = -1;
                this.GetAllWeldJointCategoryId();
                this.DetailModel.SecondWeldJoint.Category = weldSecondCategory;
                if (this.DetailModel.SecondWeldJoint.CategoryId != null)
                {
                    this.SecondWeldJointCategory = this.WeldJointCategoryId.IndexOf(
                        this.WeldJointCategoryId.FirstOrDefault(p => p.Key == this.DetailModel.SecondWeldJoint.Category));
                }
                else
                {
                    this.SecondWeldJointCategory = 0;
                }

                // These details also enable the weld profile and category selector, and the
                // category list is fetched once more.
                this.FatigueAssessmentDetailsEnabled = false;
                this.WeldProfileControlEnabled = true;
                this.LoadWeldJointConsequenceCategoryEnabled = true;
                this.GetAllWeldJointCategoryId();
            }

            // Flange, bracket and collar frames are off, and the hot spot, stress and result
            // panels stay hidden until later steps.
            this.IsInitialized = true;
            this.IsHeaderVisible = true;
            this.WebSpacingFrameEnabled = true;
            this.FlangeFrameEnabled = false;
            this.BracketFrameEnabled = false;
            this.CollarFrameEnabled = false;
            this.WebStiffenerFrameEnabled = true;
            this.WeldDetailsVisible = true;
            this.AxisDefinitionVisible = true;
            this.HotSpotDetailsVisible = false;
            this.StressDetailsVisible = false;
            this.ResultDetailsVisible = false;
            this.IsInfoVisible = false;
            // Only the cruciform web option among the four joint options is checked, and both axes
            // start as Normal.
            this.DetailModel.CruciformWebOption.IsChecked = true;
            this.DetailModel.CruciformFlangeOption.IsChecked = false;
            this.DetailModel.TJointOption.IsChecked = false;
            this.DetailModel.ButtJointOption.IsChecked = false;
            this.DetailModel.AxisX.DirectionType = DefineAxisType.Normal;
            this.DetailModel.AxisY.DirectionType = DefineAxisType.Normal;
            this.IsCruciformInfoControl = false;
        }
    }
}
