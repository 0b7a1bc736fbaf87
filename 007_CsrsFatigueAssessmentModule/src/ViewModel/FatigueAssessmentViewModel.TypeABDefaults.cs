/*
 * Switches the fatigue assessment screen between the type A and type B weld layouts by resetting
 * view-model visibility flags, field labels, the diagram image path and input-group visibility on
 * the shared CurrentFatigueAssessment. Both methods follow the same core sequence: save the weld
 * joint category, clear the selected index, call InitializeLifeTypesDropdown, write the category
 * back, then reselect its position in WeldJointCategoryCollection. Type A uses Global stress and
 * strength axes, angle entry type 8 and break angle on. Type B uses Decals axes and angle entry
 * type 0, clears the arrow list and first resolves the two default thickness input types from the
 * stored Thickness1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Input;
using System.Windows.Threading;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.Interfaces;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Action = System.Action;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>
    /// This Class is ViewModel for FatigueAssessment.xaml.
    ///                 This handles all different events occur in view as well as calculations.
    /// </summary>
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        #region Methods to Populate Types regarding FatigueAssessment.cs

        /// <summary>
        /// Applies the type A layout; it reads InputData for the weld joint category and weld angle
        /// but changes no input values other than the two axis types.
        /// </summary>
        private void PopulateTypeADefaults()
        {
            // FirstOrDefault gives null when no tree node has this header, so
            // SelectedTreeViewModel can end up null.
            CurrentFatigueAssessment.SelectedTreeViewModel = (TreeViewModel)_treeModelCollection.FirstOrDefault(f => f.Header == "Element Selection");

            CurrentFatigueAssessment.WmSelection = 1;

            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.Thickness1Field.Label = "t1n50, mm";

            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.Thickness2Field.Label = "Thickness2, mm";

            // The category is copied before InitializeLifeTypesDropdown runs, and the index is set
            // to -1, so the dropdown has no position until the restored category is looked up
            // again below.
            WeldJointCategory? weldjointSelected = null;
            if (CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldJointCategory.HasValue)
                weldjointSelected = CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldJointCategory.Value;
            CurrentFatigueAssessment.CurrentFatigueAssessmentSelectedIndex = -1;
            CurrentFatigueAssessment.InitializeLifeTypesDropdown();
            // Retain the dropdown selection of weld joint category unless RESET or NEW
            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldJointCategory = weldjointSelected;


            // The index comes from the pair whose key matches the category; for example, if that
            // pair is the third entry, the index is 2. If no key matches, FirstOrDefault returns a
            // default pair and IndexOf normally gives -1. With no category at all, the first entry
            // (index 0) is selected.
            if (CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldJointCategory != null)
                CurrentFatigueAssessment.CurrentFatigueAssessmentSelectedIndex =
                    WeldJointCategoryCollection.ToList().IndexOf(WeldJointCategoryCollection.ToList().FirstOrDefault((KeyValuePair<WeldJointCategory, string> p) =>
                      p.Key == CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldJointCategory));
            else
                CurrentFatigueAssessment.CurrentFatigueAssessmentSelectedIndex = 0;

            // WeldAngleValue is only overwritten when the model holds an angle; otherwise its
            // previous value stays.
            if (CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldAngle != null)
                WeldAngleValue = CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldAngle;

            CurrentFatigueAssessment.AngleEntryType = 8;

            IsBreakAngle = true;

            CurrentFatigueAssessment.ImageFilePath =
                       @"/Csrs.FatigueAssessmentModule;component/Images/TypeA.png";

            IsPlotModel = false;

            IsWeldJointDetailsVisible();

            // A null category makes both Equals calls false, so the pre-machined member option is
            // hidden.
            if (CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldJointCategory.Equals
                (WeldJointCategory.DoubleSidedSingle) ||
                CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldJointCategory.Equals
                (WeldJointCategory.SingleSidedSupported))
            {
                IsVisibleMemberPreMachined = true;
            }
            else
            {
                IsVisibleMemberPreMachined = false;
            }

            // Type A shows member temperature and hides process temperature, the reverse of type
            // B, and sets every preheat-related error text flag to true.
            IsPreapredMemberWeldvisible = false;
            IsSequenceHeatInputVisible = true;
            IsPWHTVisible = true;
            IsPreheatMemberNumberVisible = false;
            IsMembertemperatureVisible = true;
            IsProcessTemperatureVisible = false;
            IsWeldPreheatTemperatureVisible = false;
            IsPreheatToleranceTemprVisible = false;
            IserrorPreheatMemberNumtext = true;
            IserrorMembertemperaturetext = true;
            IserrorPreheatTemperaturetext = true;
            IserrorWeldPreheatTemperaturetext = true;
            IserrorPreheatTolerancetext = true;
            IsPreheatErrormessageVisible = false;
            IsLimitsExceedVisible = false;
            IsLimitsPWHTVisible = false;
            IsLimitsHeatInputVisible = false;

            // Only the type A input group and its weld angle group are shown; the type B and
            // alternative groups are hidden.
            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.TypeAInput.IsVisible = true;
            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.TypeAWeldAngleInput.IsVisible = true;
            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.TypeBInput.IsVisible = false;
            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.AlternativeInput.IsVisible = false;
            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.StressAxisDefinition.AxisType = DefineAxisType.Global;
            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.FatigueStrengthDefinition.AxisType = DefineAxisType.Global;
        }

        /// <summary>
        /// Applies the type B layout; unlike type A, it also updates thickness input types,
        /// CurrentWeldJointCategory and the arrow list.
        /// </summary>
        private void PopulateTypeBDefaults()
        {
            // PopulateThickness ends up true only when Thickness1 has a value.
            CurrentFatigueAssessment.PopulateThickness = true;
            // Recall from the data model.
            if (!CurrentFatigueAssessment.FatigueAssessmentModel.InputData.Thickness1.HasValue)
            {
                CurrentFatigueAssessment.PopulateThickness = false;
            }
            else if (CurrentFatigueAssessment.FatigueAssessmentModel.InputData != null)
            {
                if (CurrentFatigueAssessment.FatigueAssessmentModel.InputData.Thickness1.HasValue)
                {
                    // The default thickness types are populated and then updated before their
                    // InputType is compared below.
                    CurrentFatigueAssessment.PopulateDefaultThicknessType();
                    CurrentFatigueAssessment.UpdateDefaultThicknessType();
                    // When the text of the current input type equals thicknessSelectiontype, it
                    // becomes Default. Any other text, including when that field is null, makes it
                    // Certificated.
                    if (Convert.ToString(CurrentFatigueAssessment.FatigueAssessmentModel.InputData.
                        DefaultThicknessType.InputType) != thicknessSelectiontype)
                    {
                        CurrentFatigueAssessment.FatigueAssessmentModel.InputData.DefaultThicknessType.InputType =
                                             EnumInputType.Certificated;
                    }
                    else
                    {
                        CurrentFatigueAssessment.FatigueAssessmentModel.InputData.DefaultThicknessType.InputType =
                                           EnumInputType.Default;
                    }
                    // The second thickness type is resolved the same way, against
                    // thicknessSelectiontype1.
                    if (Convert.ToString(CurrentFatigueAssessment.FatigueAssessmentModel.InputData.
                                                   DefaultThicknessType1.InputType) != thicknessSelectiontype1)
                    {
                        CurrentFatigueAssessment.FatigueAssessmentModel.InputData.
                            DefaultThicknessType1.InputType = EnumInputType.Certificated;
                    }
                    else
                    {
                        CurrentFatigueAssessment.FatigueAssessmentModel.InputData.
                            DefaultThicknessType1.InputType = EnumInputType.Default;
                    }
                }
            }

            // Same save and restore of the weld joint category as in type A, so the call to
            // InitializeLifeTypesDropdown does not lose the user's choice.
            WeldJointCategory? weldjointSelected = null;
            if (CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldJointCategory.HasValue)
                weldjointSelected = CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldJointCategory.Value;
            CurrentFatigueAssessment.CurrentFatigueAssessmentSelectedIndex = -1;

            CurrentFatigueAssessment.SelectedTreeViewModel = (TreeViewModel)_treeModelCollection.FirstOrDefault(f => f.Header == "Element Selection");

            CurrentFatigueAssessment.WmSelection = 1;

            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.Thickness1Field.Label = "Thickness1, mm";
            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.Thickness2Field.Label = "Thickness2, mm";

            CurrentFatigueAssessment.InitializeLifeTypesDropdown();
            // Retain the dropdown selection of weld joint category unless RESET or NEW
            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldJointCategory = weldjointSelected;
            // The restored category is also mirrored into CurrentWeldJointCategory, a step the
            // type A path does not take.
            CurrentWeldJointCategory = CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldJointCategory;

            // Index lookup as in type A: the matching pair's position, normally -1 when no key
            // matches, and 0 when the category is null.
            if (CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldJointCategory != null)
                CurrentFatigueAssessment.CurrentFatigueAssessmentSelectedIndex =
                    WeldJointCategoryCollection.ToList().IndexOf(WeldJointCategoryCollection.ToList().FirstOrDefault((KeyValuePair<WeldJointCategory, string> p) =>
                      p.Key == CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldJointCategory));
            else
                CurrentFatigueAssessment.CurrentFatigueAssessmentSelectedIndex = 0;

            // The lifted == comparison is false for a null category, giving the same hidden result
            // as the Equals form in type A.
            if (CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldJointCategory == WeldJointCategory.DoubleSidedSingle ||
                CurrentFatigueAssessment.FatigueAssessmentModel.InputData.WeldJointCategory == WeldJointCategory.SingleSidedSupported)
            {
                IsVisibleMemberPreMachined = true;
            }
            else
            {
                IsVisibleMemberPreMachined = false;
            }
            // Type B uses angle entry type 0 and turns break angle off, where type A uses 8 and
            // turns it on.
            CurrentFatigueAssessment.AngleEntryType = 0;

            // Any arrows left over from an earlier layout are removed; ArrowList must be non-null
            // here because Count is read directly.
            if (CurrentFatigueAssessment.FatigueAssessmentModel.InputData.ArrowList.Count > 0)
            {
                CurrentFatigueAssessment.FatigueAssessmentModel.InputData.ArrowList.Clear();
            }

            IsBreakAngle = false;

            IsPlotModel = false;

            CurrentFatigueAssessment.ImageFilePath =
                       @"/Csrs.FatigueAssessmentModule;component/Images/TypeB.png";

            // Type B shows process temperature instead of member temperature. It sets only some of
            // the error and limit flags, so IserrorMembertemperaturetext,
            // IserrorWeldPreheatTemperaturetext, IserrorPreheatTolerancetext and
            // IsLimitsPWHTVisible keep whatever values they already had.
            IsPreapredMemberWeldvisible = false;
            IsSequenceHeatInputVisible = true;
            IsPWHTVisible = true;
            IsPreheatMemberNumberVisible = false;
            IsMembertemperatureVisible = false;
            IsProcessTemperatureVisible = true;
            IsWeldPreheatTemperatureVisible = false;
            IsPreheatToleranceTemprVisible = false;
            IserrorPreheatMemberNumtext = false;
            IsPreheatErrormessageVisible = false;
            IsLimitsExceedVisible = false;
            IsLimitsHeatInputVisible = false;
            IserrorPreheatTemperaturetext = false;

            // Both the stress axis and the fatigue strength axis switch to Decals, where type A
            // sets them to Global.
            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.StressAxisDefinition.AxisType = DefineAxisType.Decals;
            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.FatigueStrengthDefinition.AxisType = DefineAxisType.Decals;
            // Only the type B input group is shown; both type A groups and the alternative group
            // are hidden.
            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.TypeAInput.IsVisible = false;
            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.TypeAWeldAngleInput.IsVisible = false;
            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.TypeBInput.IsVisible = true;
            CurrentFatigueAssessment.FatigueAssessmentModel.InputData.AlternativeInput.IsVisible = false;
        }
        #endregion
    }
}
