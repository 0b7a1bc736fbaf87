/*
 * Prepares the lookup data and default inputs that a panel-opening view model binds to.
 * FillDropDownLists builds fixed code/label pairs for drop-downs, plus two lookups keyed by
 * attribute id: one gives the control kind and one gives the list that feeds it.
 * GetProjectStiffeners refills the stiffener-name list in place, so lookup entries already
 * pointing at that list see the new names. SetMidHolds chooses the default abscissa range: it uses
 * the stored start and end frames for the current model, or falls back to values derived from the
 * mid-bulkhead positions. A property-change handler on the active panel definition either resets
 * inputs or refreshes enabled states and command availability.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Stage2.Common;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using ModelType = Csrs.Common.CommonEntities.Enumeration.ModelType;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        /// <summary>
        /// Each list pairs a string code (the stored value) with the label shown to the user. The
        /// id lookups at the end keep references to these list objects rather than copies of their
        /// contents, so they must be built after the lists they point to.
        /// </summary>
        private void FillDropDownLists()
        {
            #region Stiffener Profile
            this.StiffenerProfileList = new List<KeyValuePair<string, string>>();
            this.StiffenerProfileList.Add(new KeyValuePair<string, string>("1", "SP-A"));
            this.StiffenerProfileList.Add(new KeyValuePair<string, string>("2", "SP-B"));
            this.StiffenerProfileList.Add(new KeyValuePair<string, string>("3", "UP-A"));
            this.StiffenerProfileList.Add(new KeyValuePair<string, string>("4", "UP-B"));
            this.StiffenerProfileList.Add(new KeyValuePair<string, string>("5", "CBHD"));
            this.StiffenerProfileList.Add(new KeyValuePair<string, string>("6", "VSHL"));
            this.StiffenerProfileList.Add(new KeyValuePair<string, string>("7", "SIDE FRAME"));
            #endregion

            #region Stiffener Supporting Structure

            this.StiffenerSupportingStructureList = new List<KeyValuePair<string, string>>();
            this.StiffenerSupportingStructureList.Add(new KeyValuePair<string, string>("1", "SP-A"));
            this.StiffenerSupportingStructureList.Add(new KeyValuePair<string, string>("2", "SP-B"));
            this.StiffenerSupportingStructureList.Add(new KeyValuePair<string, string>("3", "UP-A"));
            this.StiffenerSupportingStructureList.Add(new KeyValuePair<string, string>("4", "UP-B"));

            #endregion

            #region Stiffener Side = "1000"

            this.StiffenerSideList = new List<KeyValuePair<string, string>>();
            this.StiffenerSideList.Add(new KeyValuePair<string, string>("0", "Web"));
            this.StiffenerSideList.Add(new KeyValuePair<string, string>("1", "Flange"));

            #endregion
            #region Stiffener Supporting Structure Type
            this.StiffenerSupportingStructureTypeList = new List<KeyValuePair<string, string>>();
            this.StiffenerSupportingStructureTypeList.Add(new KeyValuePair<string, string>("0", "Pin"));
            this.StiffenerSupportingStructureTypeList.Add(new KeyValuePair<string, string>("1", "Fix"));

            #endregion
            #region Stiffener Boundary Condition = "1005"

            this.StiffenerBoundaryConditionList = new List<KeyValuePair<string, string>>();
            this.StiffenerBoundaryConditionList.Add(new KeyValuePair<string, string>("0", "Both Ends Fixed"));
            this.StiffenerBoundaryConditionList.Add(new KeyValuePair<string, string>("1", "Both ends simply supported "));
            this.StiffenerBoundaryConditionList.Add(new KeyValuePair<string, string>("2", "One end fixed and one end simply supported "));

            #endregion
            #region Butt Joint = "1004"
            this.ButtJointList = new List<KeyValuePair<string, string>>();
            this.ButtJointList.Add(new KeyValuePair<string, string>("0", "Continuous"));
            this.ButtJointList.Add(new KeyValuePair<string, string>("1", "Sniped at both ends"));
            // CompareTo on the enumeration compares underlying values. The third butt-joint choice
            // is offered only for model types at or after CRSF in that order; earlier types get
            // just the first two choices.
            if (FEDataModel.Instance.FEModelType.Value.CompareTo(ModelType.CRSF) >= 0)
            {
                this.ButtJointList.Add(new KeyValuePair<string, string>("2", "Sniped at one end"));
            }

            #endregion

            #region Material Grade list ="1003"

            this.MaterailGradeList = new List<KeyValuePair<string, string>>();
            this.MaterailGradeList.Add(new KeyValuePair<string, string>("1", "MILD"));
            this.MaterailGradeList.Add(new KeyValuePair<string, string>("2", "HT27"));
            this.MaterailGradeList.Add(new KeyValuePair<string, string>("3", "HT32"));
            this.MaterailGradeList.Add(new KeyValuePair<string, string>("4", "HT34"));
            this.MaterailGradeList.Add(new KeyValuePair<string, string>("5", "HT36"));
            this.MaterailGradeList.Add(new KeyValuePair<string, string>("6", "HT40"));

            #endregion
            #region Curved Plate Definitions

            CurvedPlateDefinitionsList = new List<KeyValuePair<string, string>>();
            #endregion

            #region Flat Plate Definitions

            FlatPlateDefinitionsList = new List<KeyValuePair<string, string>>();
            // Entries display in the order they are added, so the keys run -1, 1, 0 rather than
            // ascending.
            FlatPlateDefinitionsList.Add(new KeyValuePair<string, string>("-1", "Reduction Factor (C)"));
            FlatPlateDefinitionsList.Add(new KeyValuePair<string, string>("1", "General Application"));
            FlatPlateDefinitionsList.Add(new KeyValuePair<string, string>("0", "Curved Single Field"));


            #endregion


            #region  Create the dictionary of control types keyed off of the stiffener attributes ids
            // Dictionary.Add throws on a repeated key, so each attribute id can appear only once
            // in this lookup.
            this.m_ControlTypeToIdDictionary = new Dictionary<string, ControlType>();
            this.m_ControlTypeToIdDictionary.Add("2", ControlType.TextBox);
            this.m_ControlTypeToIdDictionary.Add("3", ControlType.TextBox);
            this.m_ControlTypeToIdDictionary.Add("4", ControlType.TextBox);
            this.m_ControlTypeToIdDictionary.Add("5", ControlType.TextBox);
            this.m_ControlTypeToIdDictionary.Add("6", ControlType.DropDown);
            this.m_ControlTypeToIdDictionary.Add("7", ControlType.TextBox);
            this.m_ControlTypeToIdDictionary.Add("8", ControlType.TextBox);
            this.m_ControlTypeToIdDictionary.Add("9", ControlType.TextBox);
            this.m_ControlTypeToIdDictionary.Add("10", ControlType.TextBox);
            this.m_ControlTypeToIdDictionary.Add("11", ControlType.DropDown);
            this.m_ControlTypeToIdDictionary.Add("12", ControlType.TextBox);
            this.m_ControlTypeToIdDictionary.Add("13", ControlType.TextBox);
            this.m_ControlTypeToIdDictionary.Add("14", ControlType.DropDown);
            this.m_ControlTypeToIdDictionary.Add("15", ControlType.DropDown);
            this.m_ControlTypeToIdDictionary.Add("16", ControlType.DropDown);
            this.m_ControlTypeToIdDictionary.Add("17", ControlType.TextBox);
            this.m_ControlTypeToIdDictionary.Add("18", ControlType.DropDown);
            this.m_ControlTypeToIdDictionary.Add("19", ControlType.DropDown);
            this.m_ControlTypeToIdDictionary.Add("20", ControlType.DropDown);
            this.m_ControlTypeToIdDictionary.Add("21", ControlType.TextBox);
            this.m_ControlTypeToIdDictionary.Add("1001", ControlType.DropDown);
            this.m_ControlTypeToIdDictionary.Add("1003", ControlType.DropDown);
            this.m_ControlTypeToIdDictionary.Add("1004", ControlType.DropDown);
            this.m_ControlTypeToIdDictionary.Add("1005", ControlType.DropDown);
            this.m_ControlTypeToIdDictionary.Add("23", ControlType.TextBox);
            #endregion 

            #region Create the list of KeyValuePair<> between control type and list of strings
            // Every id marked DropDown above has exactly one entry here, and several ids share one
            // list object: ids 15 and 16 both use StiffenerSupportingStructureTypeList, and ids
            // 1001 and 18 both use StiffenersList. Because the entries hold references, later
            // in-place changes to those lists show through without rebuilding this lookup.
            this.m_IdToItemsSourceList = new List<KeyValuePair<string, List<KeyValuePair<string, string>>>>();
            this.m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("6", this.StiffenerProfileList));
            this.m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("11", this.MaterailGradeList));
            this.m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("14", this.StiffenerSideList));
            this.m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("15", this.StiffenerSupportingStructureTypeList));
            this.m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("16", this.StiffenerSupportingStructureTypeList));
            this.m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("1003", this.MaterailGradeList));//Material Grade
            this.m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("1004", this.ButtJointList));
            this.m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("1005", this.StiffenerBoundaryConditionList));
            // StiffenersList may still be empty at this point. Its contents come from
            // GetProjectStiffeners, which refills the same object so that this entry and the one
            // for id 18 stay current.
            this.m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("1001", this.StiffenersList));
            this.m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("18", this.StiffenersList));
            this.m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("19", this.StiffenerBoundaryConditionList));
            this.m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("20", this.ButtJointList));
            #endregion 
        }


        /// <summary>
        /// Rebuilds the stiffener-name drop-down from the project's stiffeners, clearing and
        /// refilling both lists in place instead of replacing them. Replacing StiffenersList would
        /// leave the entries for ids 1001 and 18 pointing at the old list.
        /// </summary>
        private void GetProjectStiffeners()
        {
            if (this.StiffenersList.Count > 0)
            {
                this.StiffenersList.Clear();
            }
            lstStiffeners.Clear();

            // lstStiffeners keeps the full models, while StiffenersList keeps only the names used
            // for display and selection.
            lstStiffeners.AddRange(ModelManager.GetProjectStiffeners());

            // The description serves as both key and label, so the selected value is the
            // stiffener's name. Two stiffeners with the same description produce two identical
            // entries.
            foreach (StiffenersModel model in lstStiffeners)
            {
                //Adding Defined stiffners name into StiffenersList
                this.StiffenersList.Add(new KeyValuePair<string, string>(model.Description.Value, model.Description.Value));
            }


        }
        /// <summary>
        /// Sets the two abscissa texts from the stored panel-buckling range of the current model.
        /// It falls back to SetRangeFromMidHolds in three cases: no repository data, no item for
        /// this model, or a missing start or end frame.
        /// </summary>
        private void SetMidHolds()
        {
            PanelBucklingModel panelBcukling = PanelBucklingDataRepository;
            if (panelBcukling != null && panelBcukling.PanelBucklingDataRepo.Count > 0)
            {
                // Only the first item whose ModelId matches the current model is used.
                PanelBucklingDataItem panelLength = panelBcukling.PanelBucklingDataRepo.FirstOrDefault(x => x.ModelId == FEDataModel.Instance.ModelId.Value);
                if (panelLength != null)
                {
                    // Both frames must be present. A start frame without an end frame, or the
                    // reverse, is ignored in favour of the mid-bulkhead fallback.
                    if (panelLength.StartFrame.HasValue && panelLength.EndFrame.HasValue)
                    {
                        this.Absicssa1Text = Convert.ToString(panelLength.StartFrame.Value);
                        this.Absicssa2Text = Convert.ToString(panelLength.EndFrame.Value);
                    }
                    else
                    {
                        SetRangeFromMidHolds();
                    }
                }
                else
                {
                    SetRangeFromMidHolds();
                }
            }
            else
            {
                SetRangeFromMidHolds();
            }
        }

        /// <summary>
        /// Derives a default abscissa range from the mid-bulkhead positions, widened by two
        /// abscissa positions on each side. If the list of bulkheads is null or empty, both texts
        /// keep their previous values.
        /// </summary>
        private void SetRangeFromMidHolds()
        {
            List<int> ranges = ModelManager.GetMidBulkHeads();
            if (ranges != null && ranges.Count > 0)
            {
                List<int> rangeToEvaluate = new List<int>();
                // With four bulkheads, the inner pair (indices 1 and 2) bounds the range. For
                // example, [10, 20, 30, 40] gives 20 and 30.
                if (ranges.Count == 4)
                {
                    rangeToEvaluate.Add(ranges[1]);
                    rangeToEvaluate.Add(ranges[2]);

                }
                else if (ranges.Count > 2)
                {
                    // With three bulkheads, or more than four, the choice depends on the model
                    // type. CSR_BC takes indices 1 and 2. ESC_Deck takes the two entries before
                    // the last, so with [a, b, c, d, e] it takes c and d.
                    if (FEDataModel.Instance.FEModelType.Value == ModelType.CSR_BC)
                    {
                        rangeToEvaluate.Add(ranges[1]);
                        rangeToEvaluate.Add(ranges[2]);
                    }
                    else if (FEDataModel.Instance.FEModelType.Value == ModelType.ESC_Deck)
                    {
                        rangeToEvaluate.Add(ranges[ranges.Count - 3]);
                        rangeToEvaluate.Add(ranges[ranges.Count - 2]);
                    }
                }
                else
                {
                    // With one or two bulkheads, the values are used as they are.
                    foreach (int item in ranges)
                    {
                        rangeToEvaluate.Add(item);
                    }
                }
                // Each chosen bulkhead must appear in AbscissaValues with at least two positions
                // before it (for the start) or after it (for the end). For example, with
                // AbscissaValues [14, 16, 18, 20, 22, 24, 26, 28, 30, 32, 34] and range 20 to 30:
                // 20 sits at index 3, so the start becomes index 1, giving 16. 30 sits at index 8,
                // so the end becomes index 10, giving 34.
                this.Absicssa1Text = Convert.ToString(AbscissaValues[AbscissaValues.IndexOf(rangeToEvaluate.ToArray()[0]) - 2]);
                this.Absicssa2Text = Convert.ToString(AbscissaValues[AbscissaValues.IndexOf(rangeToEvaluate.ToArray()[1]) + 2]);

            }
        }

        /// <summary>
        /// Reacts to two properties of the active panel definition and ignores all others.
        /// </summary>
        private void ActivePanelDefinition_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            // Inputs are reset only when IsDefault becomes true. Clearing the flag does nothing
            // here.
            if (e.PropertyName.Equals("IsDefault") && this.ActivePanelDefinition.IsDefault)
            {
                ResetOptionToExistingInputs();
            }

            if (e.PropertyName.Equals("ArePanelsGenerated"))
            {
                // Raising these names makes bindings re-read the enabled states that depend on
                // whether panels have been generated. The RaiseCanExecuteChanged calls below make
                // each command's bound controls re-query CanExecute. Each cast requires the
                // command to be a Prism DelegateCommandBase.
                RaisePropertyChanged("IsAttributeValuesEnabled");
                RaisePropertyChanged("IsShowLabelsEnabled");
                RaisePropertyChanged("IsPanelTypeEnabled");
                ((DelegateCommandBase)GeneratePanelsCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)SetDefaultCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)UndoCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)RedoCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)ApplyToCurrentCommand).RaiseCanExecuteChanged();
                ((DelegateCommandBase)ApplyToCheckedCommand).RaiseCanExecuteChanged();
            }


        }

        /// <summary>
        /// Builds a new attribute collection for the stiffener attribute selector, with a prompt
        /// entry followed by the stiffener attributes in display order.
        /// </summary>
        private void FillStiffenerAttributes()
        {

            this.StiffenerAttributes = new ObservableCollection<Attribute>();
            // The first entry is the selection prompt and gets no Id.
            this.StiffenerAttributes.Add(new PanelDefinitionAttribute(SELECTSTRING));

            var stiffenerProfilePanelAttribute = new PanelDefinitionAttribute("Stiffener Profile");
            // Ids 1001, 1003, 1004 and 1005 are also keys in the control-type and items-source
            // lookups built in FillDropDownLists, which mark them as drop-downs with their own
            // lists.
            stiffenerProfilePanelAttribute.Id = "1001";
            this.StiffenerAttributes.Add(stiffenerProfilePanelAttribute);

            var sidePanelAttribute = new PanelDefinitionAttribute("Stiffener Side");
            sidePanelAttribute.Id = "1000";
            this.StiffenerAttributes.Add(sidePanelAttribute);

            var corrosionAttribute = new PanelDefinitionAttribute("Corrosion Addition");
            corrosionAttribute.Id = "1002";
            this.StiffenerAttributes.Add(corrosionAttribute);

            var materialTypeAttribute = new PanelDefinitionAttribute("Material Type");
            materialTypeAttribute.Id = "1003";
            this.StiffenerAttributes.Add(materialTypeAttribute);

            var endSnipedAttribute = new PanelDefinitionAttribute("End Sniped");
            endSnipedAttribute.Id = "1004";
            this.StiffenerAttributes.Add(endSnipedAttribute);

            var endBoundaryAttribute = new PanelDefinitionAttribute("End Boundary");
            endBoundaryAttribute.Id = "1005";
            this.StiffenerAttributes.Add(endBoundaryAttribute);



            var strutAttribute = new PanelDefinitionAttribute("S");
            strutAttribute.Id = "1006";
            this.StiffenerAttributes.Add(strutAttribute);
        }
    }
}
