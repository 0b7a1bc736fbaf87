/*
 * Holds the view-model logic that builds the loading-condition choices and fills the hot-spot name
 * list from the fatigue assessment tree, using the result folder and assessment type. It also sets
 * which FE attribute fields are enabled or visible, and their labels, from the weld category,
 * geometry type and plate angle, and it tears down socket use when the view is left. These methods
 * share state on the partial class, chiefly FEAttributesModel, HotSpotNames and several
 * enable/visibility flags, which the bound view reads. Property-change handlers are attached with
 * a remove-then-add pair, so repeated calls keep one subscription each.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using Csrs.Interfaces;
using Csrs.DataModelEntities;
using Csrs.DataModel.Entities;
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities.Enums;
using Csrs.Common;
using Csrs.Stage2.Common;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.Stage2.Common.ViewInterfaces;
using Infragistics.Windows.DataPresenter;
using Csrs.Common.Helpers;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        #region Private Methods
        /// <summary>
        /// Populate Loading Condition values
        /// Some values are not valid all the time, hence hard coding is required
        /// </summary>
        private void PopulateLoadingCondition()
        {
            // The list is rebuilt only while no condition is selected; once a selection exists,
            // the current source list is left as it is.
            if (!SelectedLoadingCondition.HasValue)
            {
                // A fresh list replaces the old one rather than being appended to, so repeated
                // calls never duplicate entries.
                LoadingConditionSource = new List<LoadingCondition>();
                // With the FE load flag the list gets three entries, or four when near the
                // superstructure (HoggingStaticBending is inserted second); without it the list
                // has just two.
                if (IsFeLoadFlagSet)
                {
                    LoadingConditionSource.Add(LoadingCondition.ShipSag);
                    if (IsNearSuperStructureChecked)
                    {
                        LoadingConditionSource.Add(LoadingCondition.HoggingStaticBending);
                    }
                    LoadingConditionSource.Add(LoadingCondition.SaggingStaticBending);
                    LoadingConditionSource.Add(LoadingCondition.HoggingStaticBendingSeaPressure);
                }
                else
                {
                    LoadingConditionSource.Add(LoadingCondition.ImposedAtPoint);
                    LoadingConditionSource.Add(LoadingCondition.SaggingStaticBending);
                }
            }
        }

        /// <summary>
        /// Function to be called when the resfolder is changed
        /// </summary>
        /// <param name="objValue"></param>
        private void OnResFldrChange(object objValue)
        {
            // Without a result folder the list is reset to the single "All" entry before the tree
            // is read; with a folder set, existing names are kept and only added to.
            if (ResFolder == null)
            {
                HotSpotNames.Clear();
                HotSpotNames.Add("All");
            }
            FatigueAssessmentRootFolderDefinition fatigueAssessmentRootFolder = (FatigueAssessmentRootFolderDefinition)FatigueAssessmentsDefinitionP.FirstOrDefault(x => x.Name.Equals("Fatigue Assessment"));
            // A null assessment type ends the method here, so after a reset the list holds only
            // "All".
            if (AssessmentType == null)
            {
                return;
            }
            // This walks two levels under the root: hot spots that sit directly under it, plus the
            // children of each assessment folder directly under it.
            if (ResFolder == null && AssessmentType.Equals("Fatigue Assessment"))
            {
                foreach (GroupNodeModel item in fatigueAssessmentRootFolder.Children)
                {
                    if (item is FatigueHotSpotDefinition)
                    {
                        HotSpotNames.Add(item.Name);
                    }
                    if (item is FatigueAssessmentFolderDefinition)
                    {
                        foreach (GroupNodeModel itemChild in (item as FatigueAssessmentFolderDefinition).Children)
                        {
                            HotSpotNames.Add(itemChild.Name);
                        }
                    }
                }
            }
            else
            {
                // Otherwise only the child folder whose name equals AssessmentType is used, and
                // names already in the list are skipped; e.g. a list of "All","HS1" and a folder
                // with HS1,HS2 gains only HS2.
                GroupNodeModel fatigueAssessFolder = fatigueAssessmentRootFolder.Children.FirstOrDefault(p => p.Name.Equals(AssessmentType));
                if (fatigueAssessFolder != null)
                {
                    foreach (GroupNodeModel item in (fatigueAssessFolder as FatigueAssessmentFolderDefinition).Children)
                    {
                        if (!HotSpotNames.Contains(item.Name))
                        {
                            HotSpotNames.Add(item.Name);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Method fired when weld category changes
        /// </summary>
        private void OnWeldCategoryChanged(object objValue)
        {
            // Reset first, so toe distance stays disabled unless the TypeB branch below turns it
            // back on.
            ToeDistEnable = false;

            if (FEAttributesModel != null)
            {
                if (FEAttributesModel.GeometryType.Label == "TypeA" ||
                    FEAttributesModel.GeometryType.Label == "TypeB")
                {
                    // Modelled T2 applies only to the MediumFatigue and MaterialMedium weld
                    // categories; any other category clears a stored value and disables the field.
                    if (FEAttributesModel.WeldJointCategory.Value != WeldJointCategory.MediumFatigue &&
                    FEAttributesModel.WeldJointCategory.Value != WeldJointCategory.MaterialMedium)
                    {
                        if (FEAttributesModel.ModelledT2.NullableValue.HasValue)
                        {
                            FEAttributesModel.ModelledT2.NullableValue = null;
                        }
                        IsModelledT2Enabled = false;
                    }
                    else
                    {
                        IsModelledT2Enabled = true;
                    }

                    // For TypeA, measured-datum visibility is driven by PlateCategory, not by the
                    // weld joint category, and hiding it also clears the toe distance.
                    if (FEAttributesModel.GeometryType.Label == "TypeA")
                    {
                        if (FEAttributesModel.PlateCategory.Value == WeldJointCategory.MediumFatigue ||
                        FEAttributesModel.PlateCategory.Value == WeldJointCategory.HotSpotMediumFatigue)
                        {
                            IsMeasuredDatumVisible = true;
                        }
                        else
                        {
                            IsMeasuredDatumVisible = false;
                            FEAttributesModel.ToeDist.NullableValue = null;
                        }
                    }
                    if (FEAttributesModel.GeometryType.Label == "TypeB")
                    {
                        // Any existing toe distance is copied into ModelT6 and flagged before the
                        // else-branch below may clear it, so the earlier value is not lost.
                        if (FEAttributesModel.ToeDist.NullableValue.HasValue)
                        {
                            ModelT6 = FEAttributesModel.ToeDist.Value;
                            m_isToeDistExisting = true;
                        }
                        else
                        {
                            m_isToeDistExisting = false;
                        }

                        // TypeB toe distance stays editable only for MediumFatigue or
                        // HotSpotMediumFatigue; other categories disable the measured toe distance
                        // and clear its value.
                        if (FEAttributesModel.WeldJointCategory.Value == WeldJointCategory.MediumFatigue ||
                        FEAttributesModel.WeldJointCategory.Value == WeldJointCategory.HotSpotMediumFatigue)
                        {
                            ToeDistEnable = true;
                        }
                        else
                        {
                            ToeDistEnable = false;
                            FEAttributesModel.MeasuredToeDist.IsEnabled = false;
                            FEAttributesModel.ToeDist.NullableValue = null;
                        }
                    }
                    // Removing before adding keeps exactly one ReH and BeamDepth subscription
                    // however often the weld category changes, because delegates with the same
                    // target and method compare equal.
                    FEAttributesModel.ReH.PropertyChanged -= new PropertyChangedEventHandler(ReH_PropertyChanged);
                    FEAttributesModel.ReH.PropertyChanged += new PropertyChangedEventHandler(ReH_PropertyChanged);
                    FEAttributesModel.BeamDepth.PropertyChanged -= new PropertyChangedEventHandler(BeamDepth_PropertyChanged);
                    FEAttributesModel.BeamDepth.PropertyChanged += new PropertyChangedEventHandler(BeamDepth_PropertyChanged);
                    if (FEAttributesModel.GeometryType.Label == "TypeB")
                    {
                        // BeamID changes are watched only for TypeB geometry.
                        FEAttributesModel.BeamID.PropertyChanged -= new PropertyChangedEventHandler(BeamID_PropertyChanged);
                        FEAttributesModel.BeamID.PropertyChanged += new PropertyChangedEventHandler(BeamID_PropertyChanged);
                    }
                }
            }

            // FreeEdge geometry gets the same ReH and BeamDepth handlers as TypeA and TypeB.
            if (FEAttributesModel != null && FEAttributesModel.GeometryType.Label == "FreeEdge")
            {
                FEAttributesModel.ReH.PropertyChanged -= new PropertyChangedEventHandler(ReH_PropertyChanged);
                FEAttributesModel.ReH.PropertyChanged += new PropertyChangedEventHandler(ReH_PropertyChanged);
                FEAttributesModel.BeamDepth.PropertyChanged -= new PropertyChangedEventHandler(BeamDepth_PropertyChanged);
                FEAttributesModel.BeamDepth.PropertyChanged += new PropertyChangedEventHandler(BeamDepth_PropertyChanged);
            }

            // Labels written by PopulateThicknessLabel, such as "t2n50, mm", pass this test, so
            // the handlers are also attached when the T2n50 label is set and does not mention
            // t3n50.
            if (FEAttributesModel != null &&
                FEAttributesModel.T2n50.Label != null && (!FEAttributesModel.T2n50.Label.Contains("t3n50")))
            {
                FEAttributesModel.ReH.PropertyChanged -= new PropertyChangedEventHandler(ReH_PropertyChanged);
                FEAttributesModel.ReH.PropertyChanged += new PropertyChangedEventHandler(ReH_PropertyChanged);
                FEAttributesModel.BeamDepth.PropertyChanged -= new PropertyChangedEventHandler(BeamDepth_PropertyChanged);
                FEAttributesModel.BeamDepth.PropertyChanged += new PropertyChangedEventHandler(BeamDepth_PropertyChanged);
            }

            // Runs last, so a CruciformFlange type shows the measured datum even if the TypeA
            // branch above hid it.
            if (m_type == "CruciformFlange")
            {
                IsMeasuredDatumVisible = true;
            }
        }
        
        private void OnPlateAngleEditCompleted(object objValue)
        {
        }

        /// <summary>
        /// Populate Thickness label depending on the WeldJoint Category selection
        /// </summary>
        private void PopulateThicknessLabel()
        {
            // Only these three weld categories use the two-thickness labels; any other category
            // gets the single "tn50" label and disables the measured beam category.
            if (FEAttributesModel.WeldJointCategory.Value == WeldJointCategory.MediumFatigue ||
                FEAttributesModel.WeldJointCategory.Value == WeldJointCategory.MaterialMedium ||
                FEAttributesModel.WeldJointCategory.Value == WeldJointCategory.HotSpotMediumFatigue)
            {
                // Compared exactly, so 90 gives the t1n50/t2n50 pair while 89.9 falls to the
                // else-branch.
                if (FEAttributesModel.PlateAngle.Value == 90d)
                {
                    FEAttributesModel.Tn50.Label = "t1n50, mm";
                    FEAttributesModel.T2n50.Label = "t2n50, mm";
                    FEAttributesModel.MeasuredBeamCategory.IsEnabled = true;
                }
                else
                {
                    // A CruciformFlange keeps whatever Tn50 label it already has when the angle is
                    // not 90.
                    if (FEAttributesModel.GeometryType.Label != "CruciformFlange")
                    {
                        FEAttributesModel.Tn50.Label = "tn50, mm";
                    }
                    // TypeA and TypeB still show the t2n50 label and keep the measured beam
                    // category enabled at any angle.
                    if (FEAttributesModel.GeometryType.Label == "TypeA" ||
                        FEAttributesModel.GeometryType.Label == "TypeB")
                    {
                        FEAttributesModel.T2n50.Label = "t2n50, mm";
                        FEAttributesModel.MeasuredBeamCategory.IsEnabled = true;
                    }
                    else
                    {
                        FEAttributesModel.MeasuredBeamCategory.IsEnabled = false;
                    }
                }
            }
            else
            {
                // T2n50's label is not touched here, so it keeps its previous value.
                FEAttributesModel.Tn50.Label = "tn50, mm";
                FEAttributesModel.MeasuredBeamCategory.IsEnabled = false;
            }
        }
        #endregion Private Methods

        #region Public Methods
        /// <summary>
        /// OnNavigatedFrom
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedFrom(Microsoft.Practices.Prism.Regions.NavigationContext navigationContext)
        {
            ViewStateEnum viewState;
            viewState = m_viewStateService.GetState("FatigueAssessmentView").Value;
            // Only validation errors tagged with this view's current state are removed, so errors
            // belonging to other views remain.
            var errorList = ValidationErrorList.Where(item => item.Control == viewState);
            if (errorList != null)
            {
                ClearValidationErrorList(errorList);
            }
            // Clearing the selection means a return to the view does not start with a stale FE
            // attribute.
            this.SelectedFEAttribute = null;
            NavigationContext = navigationContext;
            // The destruct command is sent while the socket handlers are still attached; they are
            // detached right after.
            m_socketService.TransmitAndRecieve("csrs_fatassess.destruct|");
            // After unsubscribing, socket messages and errors no longer reach this view model once
            // it has been left.
            m_socketService.MessageReceived -= new EventHandler<MessageEventArgs>(m_socketService_MessageReceived);
            m_socketService.ErrorDetected -= new EventHandler<MessageEventArgs>(m_socketService_ErrorDetected);
        }
        #endregion Public Methods
    }   
}
