/*
 * Resets the fatigue view model to its free-edge starting state, offers weld joint categories that
 * depend on m_type, and rebuilds element collections to a set count. PopulateFreeEdgeDefaults
 * seeds the shared FatigueElements list when needed, sets the selection, button and field flags,
 * clears loads, and then re-evaluates the stage 1 material inputs. The three Default* methods all
 * work the same way: clear one collection of the shared _ViewModel, then fill it with fresh
 * elements from InitializeFatigueElement. DefaultElements rebuilds only after a reset or
 * clear-all, and only when the selected mode is not "FreeEdge".
 */
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Runtime;
using System.Windows;
using System.Windows.Resources;

using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    /// <summary>
    ///     Class contains all the bindings for the Fatigue tile.
    /// </summary>
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        #region members

        /// <summary>
        /// Populate Fatigue Elements with Default value
        /// </summary>
        private void PopulateFreeEdgeDefaults()
        {

            ResetElementWeldSelectionValues(false);

            // The list is re-seeded only when it is empty or when no element has a weld joint
            // category yet. If even one element carries a category, the whole list is kept as it
            // is.
            if (_ViewModel.FatigueElements.Count == 0 || _ViewModel.FatigueElements.All(p => !p.WeldJointCategoryID.Value.HasValue))
                InitFatigueElementsListBasedOnElementCount();

            SelectedElementDescription = "";
            NavCurrentFatigueElement = 1;
            // IsFAXtypeSelected has three states. It is null when FSM_FATGUE holds no value, true
            // when FsmFatigueValue is false, and false when FsmFatigueValue is true.
            if (_ViewModel._FSMItemsCache.FSM_FATGUE.HasValue)
            {
                if (!_ViewModel._FSMItemsCache.FsmFatigueValue)
                {
                    IsFAXtypeSelected = true;
                }
                else
                {
                    IsFAXtypeSelected = false;
                }
            }
            else
            {
                IsFAXtypeSelected = null;
            }
            // The loads are cleared on every call, whatever the element count.
            _ViewModel.FatigueLoads.Clear();  //Clear Load data also for multibeam and webstress read out             
            IsStressNominalSelected = false;
            IsApplyEnabled = true;
            // The stress sequence number goes back to the fixed value 1500 on each call.
            SelectedStressSequenceNumber = 1500;

            // This is a WPF pack URI for an image resource in the Csrs.FatigueAssessmentModule
            // assembly.
            SelectedAXorBMimagePath = "/Csrs.FatigueAssessmentModule;component/Images/FreeEdge.png";


            StressResultSummaryApplicable = false;
           
            // Web stress read-out starts selected and multibeam starts unselected. The multibeam
            // toggle is also hidden below.
            IsMultiBeamClicked = false;
            IsWebStresClicked = true;

            IsMultiBeamToggleButtonVisible = false;
            IsWebStreTypeAvailable = true;

            IsDeleteButtonEnabled = false;
            IsDeleteGridButtonEnabled = false;
            IsMultiBeamPopUpsButtonEnabled = true;
            IsAddGridButtonEnabled = false;

            // Only the transverse x and y length fields are locked. Thickness and width stay
            // editable.
            _ViewModel.MaterialThicknesstb1_length_y_trans.IsEnabled = false;
           
            _ViewModel.MaterialThicknesstb1_length_x_trans.IsEnabled = false;
            _ViewModel.MaterialThicknesstb1_thickness_t.IsEnabled = true;
            _ViewModel.MaterialThicknesst1Width.IsEnabled = true;

            // Material processing and the Ts1/Ts2 source marking run only when at least one
            // fatigue element exists.
            if (this._ViewModel != null && this._ViewModel.FatigueElements.Count > 0)
            {
                // It will work only if valid inputs are there
                this.processStage1MaterialsDetails();
                this.processStage1Components();
                // The comparison runs after the two processing calls, so it sees the values those
                // calls leave. A value whose text differs from txt_mat1ts1 is marked FromSystem,
                // and a matching value is marked FromDB.
                if (this._ViewModel.Material1Ts1.Value.ToString() != this.txt_mat1ts1)
                {
                    this._ViewModel.Material1Ts1.ChangeInput(EnumInputType.FromSystem);
                }
                else
                {
                    this._ViewModel.Material1Ts1.ChangeInput(EnumInputType.FromDB);
                }

                // Ts2 follows the same rule against txt_mat1ts2.
                if (this._ViewModel.Material1Ts2.Value.ToString() != this.txt_mat1ts2)
                {
                    this._ViewModel.Material1Ts2.ChangeInput(EnumInputType.FromSystem);
                }
                else
                {
                    this._ViewModel.Material1Ts2.ChangeInput(EnumInputType.FromDB);
                }
            }

            // Cleared last, after all the defaults above have been applied.
            IsAutoPopulationData = false;
        }

        /// <summary>
        /// Set the property to Others
        /// </summary>
        private void PopulateWeldJntCatgryForOthers()
        {
            // A new list is built on each call and assigned to WeldJntCatgryForOthers in every
            // branch. Callers therefore never share or append to an earlier list.
            List<KeyValuePair<WeldJointCategory, string>> dwWeldJCat = new List<KeyValuePair<WeldJointCategory, string>>();
            // The string match is case-sensitive, and any unmatched value, including null, falls
            // to the default branch. For example, "TypeB" yields five entries starting with
            // LongWelds, and "typeb" yields the seven default entries.
            switch (m_type)
            {
                case "Cruciform":
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.Cruciform, "Cruciform"));
                    WeldJntCatgryForOthers = dwWeldJCat;
                    break;
                case "CruciformWeb":
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.TJoint, "T-Joint"));
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.Cruciform, "Cruciform"));
                    WeldJntCatgryForOthers = dwWeldJCat;
                    //Material thickness tb1_length_x, and tb1_length_y  must be equal for this 
                    // fatigue element type.
                    this._ViewModel.MaterialThicknesstb1_length_x.IsEnabled = true;
                    this._ViewModel.MaterialThicknesstb1_length_y.IsEnabled = true;
                    break;
                case "TypeA":
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.Cruciform, "Cruciform"));
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.TJoint, "T-Joint"));
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.LongAttachments, "Longitudinal attachments and doubling plates"));
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.LongAttachmentsSupport, "Longitudinal attachments and doubling plates supported longitudinally"));
                    WeldJntCatgryForOthers = dwWeldJCat;
                    break;
                case "TypeB":
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.LongWelds, "Longitudinal welds or attachments to plate edges"));
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.LongAttachmentsBulb, "Longitudinal attachments on the flat bar or bulb profile"));
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.TJoint, "T-Joint"));
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.Cruciform, "Cruciform"));
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.BTWelds, "Transverse Butt Weld"));
                    WeldJntCatgryForOthers = dwWeldJCat;
                    break;
                default:
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.TJoint, "T-Joint"));
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.TransAttachment, "Trans.Attachment"));
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.BTWelds, "Transverse Butt welds"));
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.LongWelds, "Longitudinal welds or attachments to plate edges"));
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.LongAttachmentsBulb, "Longitudinal attachments on the flat bar or bulb profile"));
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.LongAttachments, "Longitudinal attachments and doubling plates"));
                    dwWeldJCat.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.LongAttachmentsSupport, "Longitudinal attachments and doubling plates supported longitudinally"));
                    WeldJntCatgryForOthers = dwWeldJCat;
                    break;
            }
        }
        /// <summary>
        /// Default Fatigue Elements based on Element Count
        /// </summary>
        private void DefaultElements()
        {
            // Both conditions must hold before the list is rebuilt, otherwise it is left
            // untouched. For example, after Reset All in a mode other than "FreeEdge" with
            // ElementCount 3, the list ends with three new elements.
            if (IsResetAllClicked || IsClearAllClicked)
            {
                if (_ViewModel.SelectedRadioButtonValue.Value != "FreeEdge")
                {
                    this._ViewModel.FatigueElements.Clear();    
                    // A zero or negative ElementCount leaves the list empty after the Clear.
                    for (int i = 0; i < ElementCount; i++)
                    {
                        FatigueElement newFatigueelement = InitializeFatigueElement();
                        _ViewModel.FatigueElements.Add(newFatigueelement);
                    }
                }
            }
        }
        /// <summary>
        /// Default Elements for Multibeam
        /// </summary>
        private void DefaultElementsMultiBeam()
        {
            // The clear happens unconditionally, so any existing element data is dropped before
            // iCounterMultiBeam new elements are added.
            _ViewModel.FatigueElements.Clear();    
            for (int i = 0; i < iCounterMultiBeam; i++)
            {
                FatigueElement newFatigueelement = InitializeFatigueElement();
                _ViewModel.FatigueElements.Add(newFatigueelement);
            }
        }

        /// <summary>
        /// Default Elements for Webstress read out
        /// </summary>
        private void DefaultElementsWebStressReadOut(int elemCount = 0)
        {
            // This fills FatigueRollerWebStresses, not FatigueElements, and its size comes from
            // iCounterWebStressRead.
            _ViewModel.FatigueRollerWebStresses.Clear(); 
            for (int i = 0; i < iCounterWebStressRead; i++)
            {
                // Each slot gets its own element from InitializeFatigueElement, so no two entries
                // share one instance created here.
                FatigueElement newFatigueelement = InitializeFatigueElement();
                _ViewModel.FatigueRollerWebStresses.Add(newFatigueelement);
            }
        }
        #endregion

    }



}
