/*
 * Loads the stored attribute values into the editors of the panel opening view for the two current
 * selections: SelectedAttribute for the panel web tab and SelectedAttribute1 for the partial
 * safety factor attributes. Stored values are read from m_IdsToValuesPair, keyed by the attribute
 * id as a string. m_ControlTypeToIdDictionary decides whether a drop-down or a text editor is
 * shown, and m_IdToItemsSourceList supplies the drop-down items. The two stiffener partial safety
 * factors on ActivePanelDefinition are also written from the stored values. The refresh ends by
 * updating panel status and re-querying AssessCommand.
 */
using Infragistics.Controls.Editors;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModelEntities;
using Csrs.DataModelEntities.Enums;
using Csrs.Stage2.Common;
using System.Windows;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    /// <summary>
    /// Diplay the panel opening attributes
    /// </summary>
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        /// <summary>
        /// On gui user can edit the below property attribute values
        /// </summary>
        private void UpdateGuiAttributeValues()
        {
            // Cleared for the whole refresh and set again at the end, so any property setter that
            // runs in between sees the flag as false.
            m_IsValueChangedByUser = false;

            //---------Panel Opening tab attribute: Panel Web-------------
            if (SelectedAttribute != null && m_IdsToValuesPair != null)
            {
                // FirstOrDefault on key/value pairs returns a pair with a null Key when nothing
                // matches, so the null-or-empty Key check below is the "no stored value" test.
                var selectedPair = m_IdsToValuesPair.FirstOrDefault(x => x.Key == SelectedAttribute.Id.ToString());

                if (!string.IsNullOrEmpty(selectedPair.Key))
                {
                    var selectedControlType = m_ControlTypeToIdDictionary.FirstOrDefault(x => x.Key == SelectedAttribute.Id.ToString());
                    // The value stored under key "1" drives the special cases below. The value "2"
                    // turns a stored "-1.00" into a blank field.
                    var colWebTypePair = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "1");
                    var selectedItemsSource = m_IdToItemsSourceList.FirstOrDefault(x => x.Key == SelectedAttribute.Id.ToString());

                    if (selectedControlType.Value == PanelOpeningViewModel.ControlType.DropDown)
                    {
                        IsStateEditorVisible = false;
                        IsComboEditorVisible = true;
                        var qvPair = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "1");

                        // Attribute "6" gets the OriginalPanelOpeningCategoryWebTypeApproach items
                        // instead of its own list, but only when key "1" holds "1".
                        if (qvPair.Key != null && qvPair.Value != null && SelectedAttribute.Id.ToString() == "6" && qvPair.Value == "1")
                        {
                            ComboItemsSource = OriginalPanelOpeningCategoryWebTypeApproach;
                        }
                        else
                        {
                            ComboItemsSource = selectedItemsSource.Value;
                        }

                        // Matches the stored value against the item keys. Example: stored "-1.00"
                        // with key "1" holding "2" leaves the field blank. If no item matches, the
                        // default pair's null Key is taken.
                        var colOverlypair = ComboItemsSource.FirstOrDefault(x => x.Key == selectedPair.Value);
                        if (colOverlypair.Key == "-1.00" && colWebTypePair.Value == "2")
                        {
                            StateValue = string.Empty;
                        }
                        else
                        {
                            var value = ComboItemsSource.FirstOrDefault(x => x.Key == selectedPair.Value);
                            StateValue = value.Key;
                        }
                    }
                    else
                    {
                        IsStateEditorVisible = true;
                        IsComboEditorVisible = false;

                        // Applies the same "-1.00" blanking rule as the drop-down path, but to the
                        // stored text directly.
                        if (selectedPair.Value == "-1.00" && colWebTypePair.Value == "2")
                        {
                            StateValue = string.Empty;
                        }
                        else
                        {
                            StateValue = selectedPair.Value;
                        }

                        // Uses the value stored under "22" when present. Otherwise it takes the
                        // Key of the "0" entry, which is "0" when that entry exists and null when
                        // it does not.
                        if (m_IdsToValuesPair != null && m_IdsToValuesPair.Any(x => x.Key == "22"))
                        {
                            var actualScale = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "22");
                            ColumnActualScaleValue = actualScale.Value;
                        }
                        else
                        {
                            var colAct = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "0");
                            ColumnActualScaleValue = colAct.Key;
                        }
                        // This check overrides the StateValue set above. For attribute "23", a
                        // stored "0.00" is shown as the value under key "2"; any other value keeps
                        // the StateValue set above.
                        if (selectedPair.Key == "23" && selectedPair.Value == "0.00")
                        {
                            var webBuildUpPair = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "2");
                            StateValue = webBuildUpPair.Value;
                        }
                        // Raised only on the text-editor path so that the curved panel combo
                        // bindings re-read their state.
                        NotifyPropertyChanged("IsCurvedPanelComboVisible");
                        NotifyPropertyChanged("IsCurvedPanelComboEnabled");
                    }
                }
                else
                {
                    // No stored value exists, so the editor is emptied and only the editor type is
                    // chosen.
                    StateValue = string.Empty;
                    var selectedControlType = m_ControlTypeToIdDictionary.FirstOrDefault(x => x.Key == SelectedAttribute.Id.ToString());
                    var selectedItemsSource = m_IdToItemsSourceList.FirstOrDefault(x => x.Key == SelectedAttribute.Id.ToString());
                    if (selectedControlType.Value == PanelOpeningViewModel.ControlType.DropDown)
                    {
                        IsStateEditorVisible = false;
                        // The combo is switched on only in Panel mode. In other modes
                        // IsComboEditorVisible keeps its previous value.
                        if (ActiveMode == ActiveMode.Panel)
                        {
                            IsComboEditorVisible = true;
                        }
                        ComboItemsSource = selectedItemsSource.Value;
                    }
                    else
                    {
                        // The text editor is not shown while the placeholder SELECTSTRING entry is
                        // selected.
                        if (ActiveMode == ActiveMode.Panel && SelectedAttribute.DisplayName != SELECTSTRING)
                        {
                            IsStateEditorVisible = true;
                        }
                        IsComboEditorVisible = false;
                    }
                }
            }
            //----------PartialSafetyFactor attributes
            if (SelectedAttribute1 != null && m_IdsToValuesPair != null)
            {
                // Both outputs are reset first, so any branch below that does not assign them
                // leaves them empty.
                PartialSelectedValue = string.Empty;
                ComboValue1 = string.Empty;
                var partialSelectedPair = new KeyValuePair<string, string>();
                partialSelectedPair = m_IdsToValuesPair.FirstOrDefault(x => x.Key == SelectedAttribute1.Id.ToString());
                var partialSelectedControlType = m_ControlTypeToIdDictionary.FirstOrDefault(x => x.Key == SelectedAttribute1.Id.ToString());
                var partialSelectedItemsSource = m_IdToItemsSourceList.FirstOrDefault(x => x.Key == SelectedAttribute1.Id.ToString());

                ComboItemsSource1 = partialSelectedItemsSource.Value;
                // With collars, the two stiffener factors are rebuilt before the editor is chosen.
                // Without a frame brace gap or with IsStfYesNoStfGap false, both are cleared.
                if (IsCollarsProvided)
                {
                    if (!string.IsNullOrEmpty(FrameBraceGapDistance) && IsStfYesNoStfGap)
                    {
                        var frameBracePsfValue = "1.00";
                        // Stiffener factor 1 needs DcdfxDistToStfsAsDesigned. The value under
                        // "1006" is copied when that entry exists, and an empty result falls back
                        // to "1.00". Example: no "1006" entry and an empty factor gives "1.00"; a
                        // stored "1.25" gives "1.25".
                        if (!string.IsNullOrEmpty(DcdfxDistToStfsAsDesigned))
                        {
                            var dcdfxDistToStfsAtRichtFieldMin = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "1006");
                            if (dcdfxDistToStfsAtRichtFieldMin.Key != null)
                            {
                                DataAttribute<string> dcdfxDistToStfsAtRichtFieldMinDataAttribute = ActivePanelDefinition.PartialSafetyFactorStiffner1;
                                dcdfxDistToStfsAtRichtFieldMin = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "1006");
                                dcdfxDistToStfsAtRichtFieldMinDataAttribute.SetValue(dcdfxDistToStfsAtRichtFieldMin.Value);
                            }
                            ActivePanelDefinition.PartialSafetyFactorStiffner1.SetValue(string.IsNullOrEmpty(ActivePanelDefinition.PartialSafetyFactorStiffner1.Value) || ActivePanelDefinition.PartialSafetyFactorStiffner1.Value == null ? frameBracePsfValue : ActivePanelDefinition.PartialSafetyFactorStiffner1.Value);
                        }
                        else
                        {
                            // Without that distance the factor is cleared rather than left at an
                            // older value.
                            ActivePanelDefinition.PartialSafetyFactorStiffner1.SetValue("");
                        }
                        // Same rule for stiffener factor 2, using DcdfxMinDistToWeb and key
                        // "2006".
                        if (!string.IsNullOrEmpty(DcdfxMinDistToWeb))
                        {
                            var dcdfxMinDistToWeb = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "2006");
                            if (dcdfxMinDistToWeb.Key != null)
                            {
                                DataAttribute<string> dcdfxMinDistToWebDataAttribute = ActivePanelDefinition.PartialSafetyFactorStiffner2;
                                dcdfxMinDistToWeb = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "2006");
                                dcdfxMinDistToWebDataAttribute.SetValue(dcdfxMinDistToWeb.Value);
                            }
                            ActivePanelDefinition.PartialSafetyFactorStiffner2.SetValue(string.IsNullOrEmpty(ActivePanelDefinition.PartialSafetyFactorStiffner2.Value) || ActivePanelDefinition.PartialSafetyFactorStiffner2.Value == null ? frameBracePsfValue : ActivePanelDefinition.PartialSafetyFactorStiffner2.Value);
                        }
                        else
                        {
                            ActivePanelDefinition.PartialSafetyFactorStiffner2.SetValue("");
                        }
                        // When both distances are given but either stored entry is missing, the
                        // factors could only fall back to "1.00". An error dialog then asks for
                        // the panels to be regenerated.
                        if (!string.IsNullOrEmpty(DcdfxDistToStfsAsDesigned) && !string.IsNullOrEmpty(DcdfxMinDistToWeb))
                        {
                            var distToStfsPair = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "1006");
                            if (distToStfsPair.Key == null || m_IdsToValuesPair.FirstOrDefault(x => x.Key == "2006").Key == null)
                            {
                                m_dialogService.ShowMessage("Invalid Panels", "Re-generate panels to get updated Partial Safety factor values", MessageBoxButton.OK, MessageBoxImage.Error, null);
                            }
                        }
                    }
                    else
                    {
                        ActivePanelDefinition.PartialSafetyFactorStiffner1.SetValue("");
                        ActivePanelDefinition.PartialSafetyFactorStiffner2.SetValue("");
                    }
                }
                if (partialSelectedControlType.Value == PanelOpeningViewModel.ControlType.DropDown)
                {
                    // The combo is shown only in Stiffener mode. The text editor is hidden in
                    // every mode.
                    if (ActiveMode == ActiveMode.Stiffener)
                    {
                        IsComboEditorVisible1 = true;
                    }
                    IsStateEditorVisible1 = false;
                    if (!string.IsNullOrEmpty(partialSelectedPair.Key))
                    {
                        // PartialSelectedValue becomes the matching item key, or null when no item
                        // key equals the stored value.
                        var index = ComboItemsSource1.FirstOrDefault(x => x.Key == partialSelectedPair.Value);
                        PartialSelectedValue = index.Key;
                    }
                    // ComboValue1 gets the same kind of match. This happens only when the id
                    // parses as an integer and TrackedColumn is set.
                    if (int.TryParse(SelectedAttribute1.Id.ToString(), out var stfId) && TrackedColumn != null)
                    {
                        var stfPair = m_IdsToValuesPair.FirstOrDefault(x => x.Key == stfId.ToString());
                        if (!string.IsNullOrEmpty(stfPair.Key))
                        {
                            var stfItem = ComboItemsSource1.FirstOrDefault(x => x.Key == stfPair.Value);
                            ComboValue1 = stfItem.Key;
                        }
                    }
                }
                else
                {
                    IsComboEditorVisible1 = false;
                    if (!string.IsNullOrEmpty(partialSelectedPair.Key))
                    {
                        // Keys "1006", "12" and "2006" are not shown in the text editor. For "12",
                        // PartialSelectedValue stays empty and IsStateEditorVisible1 keeps its
                        // previous value.
                        if (partialSelectedPair.Key != "1006" && partialSelectedPair.Key != "12" && partialSelectedPair.Key != "2006")
                        {
                            PartialSelectedValue = partialSelectedPair.Value;
                            if (ActiveMode == ActiveMode.Stiffener)
                            {
                                IsStateEditorVisible1 = true;
                            }
                        }

                        // The stored factors under "1006" and "2006" go straight onto
                        // ActivePanelDefinition with the editor hidden. This can overwrite the
                        // collar-based values set above.
                        if (partialSelectedPair.Key == "1006")
                        {
                            IsStateEditorVisible1 = false;
                            ActivePanelDefinition.PartialSafetyFactorStiffner1.SetValue(partialSelectedPair.Value);
                        }
                        if (partialSelectedPair.Key == "2006")
                        {
                            IsStateEditorVisible1 = false;
                            ActivePanelDefinition.PartialSafetyFactorStiffner2.SetValue(partialSelectedPair.Value);
                        }
                    }
                    if (int.TryParse(SelectedAttribute1.Id.ToString(), out var parsedId) && TrackedColumn != null)
                    {
                        var stfPair = m_IdsToValuesPair.FirstOrDefault(x => x.Key == parsedId.ToString());
                        // Without collars, ComboValue1 takes the raw stored text, not a matched
                        // item key.
                        if (!IsCollarsProvided && !string.IsNullOrEmpty(stfPair.Key))
                        {
                            ComboValue1 = stfPair.Value;
                        }
                    }
                }
            }
            // Restored only after every editor property has been assigned.
            m_IsValueChangedByUser = true;
            SetPanelsToProcessStatus();
            // Prism's RaiseCanExecuteChanged makes anything bound to AssessCommand re-query
            // whether it can run against the values just loaded.
            AssessCommand.RaiseCanExecuteChanged();
        }
    }
}
