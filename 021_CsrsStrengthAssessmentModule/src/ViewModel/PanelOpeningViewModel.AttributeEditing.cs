/*
 * Computes enabled states for the attribute-editing controls of the panel opening view, and
 * records edits in m_IdsToValuesPair, a collection of attribute-id/value string pairs in which key
 * "1" holds the panel type code. Every id that is written is also added to
 * m_UpdatedAttributesList, so that only changed attributes are sent. Stiffener side 1 values are
 * stored under the item id and side 2 values under id + 1000, and id 1004 is mirrored into 1005 or
 * 2005. AddUpdatedAttributeToList then either runs SetBoundary or refreshes SaveCommand. Because
 * KeyValuePair is immutable, every change goes through UpdateKeyValuePairInList.
 */
using Csrs.Common.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Commands;
using System.Windows;
using Csrs.CustomControls;
using System.Windows.Input;
using Csrs.Common;
using System.Windows.Controls;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        /// <summary>
        /// Enabled states for the various present flag textboxs/checkbox controls on 
        /// the panel opening data attributes.
        /// </summary>
        private bool GetIsAttrValueEnabled()
        {
            // Until the panels are constructed, this falls through to the end, which clears
            // IsAttrValueEnabled and returns false.
            if (m_PanelsConstructed)
            {
                if (m_PanelsConstructed)
                {
                    // check becomes true when the panel type code under key "1" parses to
                    // something other than 1, 16 or 17. If m_IdsToValuesPair is null,
                    // PanelCheckBoxState keeps its default of true.
                    bool check = false;
                    bool PanelCheckBoxState = true;
                    if (m_IdsToValuesPair != null)
                    {

                        // FirstOrDefault yields a default pair whose Key and Value are both null
                        // when key "1" is absent, hence the null checks that follow.
                        KeyValuePair<string, string> pair = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "1");
                        short markType = 0;
                        // For example, a value of "2" sets check to true, while "16", "1" or an
                        // unparsable string leaves it false.
                        if (pair.Key != null && pair.Value != null && Int16.TryParse(pair.Value, out markType) && (markType != 1) 
                            && markType != 16 && markType != 17)
                            check = true;

                        bool check1 = false;
                        if (SelectedItem != null && SelectedItem.Name.Equals("Assessment Method"))
                        {
                            check1 = true;
                        }
                        // "Assessment Method" is locked only when the panel type code is not 1, 16
                        // or 17. For code "2" with that item selected, PanelCheckBoxState becomes
                        // false.
                        if(check1 && check)
                        {
                            PanelCheckBoxState = false;
                        }
                        else
                        {
                            PanelCheckBoxState = true;
                        }
                        // "Corrosion Addition" is locked whatever the panel type code, overriding
                        // the result above.
                        if (SelectedItem != null && SelectedItem.Name.Equals("Corrosion Addition"))
                        {
                            PanelCheckBoxState = false;
                        }

                    }

                    // The value may be edited only when none of the six reinforcement or non-EPP
                    // selections is active and the mode's own list has a selection: SelectedItem
                    // in Panel mode, SelectedStifItem otherwise.
                    bool newState = !IsCollarReinfSelected
                                && !IsEndReinfSelected
                                && !IsFullCompReinfSelected
                                && !IsHsmNonEppSelected
                                && !IsMarkNonEppSelected
                                && !IsOpDimNonEppSelected
                                && (ActiveMode == ActiveMode.Panel ? SelectedItem != null : SelectedStifItem != null);

                    // IsAttrValueEnabled is a side effect set from SelectedStifItem alone, even in
                    // Panel mode. These names always disable it.
                    if (SelectedStifItem==null
                        || SelectedStifItem.Name.Equals(SELECTSTRING)
                        || SelectedStifItem.Name.Equals("Corrosion Addition")
                        || SelectedStifItem.Name.Equals("Stiffener Side"))
                        IsAttrValueEnabled = false;
                    else if(SelectedStifItem.Name.Equals("Material Type"))
                    {
                        // "Material Type" is enabled without regard to newState or
                        // IsEndSnipedAllowed.
                        IsAttrValueEnabled = true;
                    }
                    else
                    {
                        bool groupNewState = (SelectedStifItem.Name.Equals("End Sniped") || SelectedStifItem.Name.Equals("End Boundary"));
                        // Any other item is enabled only if it is "End Sniped" or "End Boundary",
                        // newState holds, and IsEndSnipedAllowed is true. For example, "End
                        // Boundary" with a collar reinforcement selected gives false.
                        IsAttrValueEnabled = newState && (groupNewState && IsEndSnipedAllowed);

                    }

                    
                    // The returned state is separate from IsAttrValueEnabled and also requires
                    // CanEditPanelOpeningGroupAttribute.
                    return newState && PanelCheckBoxState && CanEditPanelOpeningGroupAttribute;
                }
            }
            IsAttrValueEnabled = false;
            return false;
        }

        /// <summary>
        /// Enabled state for the present flag checkbox controls. Available only when the 
        /// panel normal comes from the material edit and the given attribute is not the selected one.
        /// </summary>
        private bool GetIsPanelCheckBoxEnabled(string attributeName = "Panel Normal")
        {
            if (m_PanelsConstructed)
            {
                if (m_PanelsConstructed)
                {
                    // True only when the panel normal comes from the material edit and the
                    // selected attribute is not attributeName. A null selection counts as "not the
                    // selected one".
                    if (PanelNormalFromMatEdit)
                    {
                        if (SelectedItem == null)
                        {
                            return true;
                        }
                        else if (!SelectedItem.Name.Equals(attributeName))
                        {
                            return true;
                        }
                        return false;
                    }
                    return false;
                }
            }
            return false;
        }

        private bool IsEPPOrCommonType()
        {
            // Returns true when no panel type is selected or the selected type is named "EPP", and
            // false for any other type.
            if (SelectedPanelType != null)
            {
                if (SelectedPanelType.Name != "EPP")
                    return false;
                else
                    return true;
            }
            return true;
        }

        private bool IsAttributeApplicableToPanelType()
        {
            if (SelectedItem != null && SelectedPanelType != null)
            {
                // An attribute is rejected only when both an item and a panel type are selected
                // and its mode group is neither "Common Attributes" nor the group named after the
                // panel type. In every other case it counts as applicable.
                if (SelectedModeGroup.Name != "Common Attributes" && SelectedPanelType.Name != SelectedModeGroup.Name)
                {
                    return false;
                }
                return true;
            }
            return true;
        }

        /// <summary>
        /// Edit state for the various present flag checkbox controls in the Panel normal identification in Opening dimensions.        
        /// </summary>
        private bool GetIsShowLabelsEnabled()
        {
            if (m_PanelsConstructed)
            {
                if (m_PanelsConstructed)
                {
                    // The result is true only when panels are constructed, the mode is not
                    // Stiffener, SelectedItem is set, and, in Panel mode, PanelNormalFromMatEdit
                    // holds.
                    if (ActiveMode == ActiveMode.Panel && !PanelNormalFromMatEdit)
                    {
                        return false;
                    }
                    else if(ActiveMode == ActiveMode.Stiffener)
                    {
                        return false;
                    }
                    else if(SelectedItem==null)
                    {
                        return false;
                    }
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// used to add the updated attribute to a list so that only the updated attributes are sent
        /// </summary>
        private void AddUpdatedAttributeToList(bool stif1 = false)
        {
            if (m_IdsToValuesPair != null)
            {
                // In Panel mode the edited value is SelectedValue, stored under SelectedItem.Id.
                if (ActiveMode == ActiveMode.Panel && SelectedItem != null)
                {
                    KeyValuePair<string, string> selectedType = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "1");
                    KeyValuePair<string, string> changedAttribute = m_IdsToValuesPair.FirstOrDefault(x => x.Key == SelectedItem.Id);

                    // A missing entry is detected by the default pair's null key and value, and is
                    // added with SelectedValue as is, even if empty.
                    if (changedAttribute.Key == null && changedAttribute.Value == null)
                    {
                        m_IdsToValuesPair.Add(new KeyValuePair<string, string>(SelectedItem.Id, SelectedValue));
                    }
                    else if (String.IsNullOrEmpty(SelectedValue) && selectedType.Value == "2")
                    {
                        // For an existing entry, clearing the value while the panel type code is
                        // "2" stores "-1.00" instead of an empty string.
                        changedAttribute = UpdateKeyValuePairInList(changedAttribute, "-1.00");
                    }
                    else
                    {
                        changedAttribute = UpdateKeyValuePairInList(changedAttribute, SelectedValue);
                    }

                    // The Contains check keeps each id in the updated list at most once.
                    if (!m_UpdatedAttributesList.Contains(SelectedItem.Id))
                    {
                        m_UpdatedAttributesList.Add(SelectedItem.Id);
                    }
                }
                if (ActiveMode == ActiveMode.Stiffener && SelectedStifItem != null)
                {
                    KeyValuePair<string, string> selectedStif = m_IdsToValuesPair.FirstOrDefault(x => x.Key == SelectedStifItem.Id);
                    // stif1 selects side 1, whose value is StifNumber stored under the item id
                    // itself.
                    if (stif1)
                    {
                        if (selectedStif.Key == null && selectedStif.Value == null)
                        {
                            m_IdsToValuesPair.Add(new KeyValuePair<string, string>(SelectedStifItem.Id, StifNumber));
                        }
                        else
                        {
                            selectedStif = UpdateKeyValuePairInList(selectedStif, StifNumber);
                        }

                        // Id 1004 also writes the same number to 1005 and marks 1005 as updated.
                        // Convert.ToInt32 throws if the id is not numeric.
                        if (Convert.ToInt32(SelectedStifItem.Id) == 1004)
                        {
                            KeyValuePair<string, string> bhdSelectedStif = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "1005");

                            if (bhdSelectedStif.Key == null && bhdSelectedStif.Value == null)
                            {
                                m_IdsToValuesPair.Add(new KeyValuePair<string, string>("1005", StifNumber));
                            }
                            else
                            {
                                bhdSelectedStif = UpdateKeyValuePairInList(bhdSelectedStif, StifNumber);
                            }
                            if (!m_UpdatedAttributesList.Contains("1005"))
                            {
                                m_UpdatedAttributesList.Add("1005");
                            }
                        }

                        if (!m_UpdatedAttributesList.Contains(SelectedStifItem.Id))
                        {
                            m_UpdatedAttributesList.Add(SelectedStifItem.Id);
                        }

                        // Records which side was edited last.
                        IsStifSide1Selected = true;
                    }
                    else
                    {
                        int stifSideKey;
                        // Side 2 keys are the item id plus 1000. For example, id "1003" stores
                        // StifSideNumber under "2003", and id "1004" stores it under "2004" and
                        // mirrors it into "2005".
                        if (SelectedStifItem.Id != "1006")
                        {
                            stifSideKey = Convert.ToInt32(SelectedStifItem.Id) + 1000;

                            selectedStif = m_IdsToValuesPair.FirstOrDefault(x => x.Key == stifSideKey.ToString());
                            if (selectedStif.Key == null && selectedStif.Value == null)
                            {
                                m_IdsToValuesPair.Add(new KeyValuePair<string, string>(stifSideKey.ToString(), StifSideNumber));
                            }
                            else
                            {
                                selectedStif = UpdateKeyValuePairInList(selectedStif, StifSideNumber);
                            }
                            if (stifSideKey == 2004)
                            {
                                KeyValuePair<string, string> bhdSelectedStif = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "2005");

                                if (bhdSelectedStif.Key == null && bhdSelectedStif.Value == null)
                                {
                                    m_IdsToValuesPair.Add(new KeyValuePair<string, string>("2005", StifSideNumber));
                                }
                                else
                                {
                                    bhdSelectedStif = UpdateKeyValuePairInList(bhdSelectedStif, StifSideNumber);
                                }
                                if (!m_UpdatedAttributesList.Contains("2005"))
                                {
                                    m_UpdatedAttributesList.Add("2005");
                                }
                            }
                        }
                        else
                        {
                            // Id 1006 writes no value here. Both "1006" and, through the shared
                            // check below, "2006" are only marked as updated.
                            stifSideKey = Convert.ToInt32(SelectedStifItem.Id);
                            if (!m_UpdatedAttributesList.Contains(stifSideKey.ToString()))
                            {
                                m_UpdatedAttributesList.Add(stifSideKey.ToString());
                            }
                            stifSideKey = Convert.ToInt32(SelectedStifItem.Id) + 1000;
                        }
                        if (!m_UpdatedAttributesList.Contains(stifSideKey.ToString()))
                        {
                            m_UpdatedAttributesList.Add(stifSideKey.ToString());
                        }

                        IsStifSide1Selected = false;
                    }
                }

                // When the boundary is selected, SetBoundary re-applies the 1004 number to the
                // boundary entry. Otherwise only the Save command's executable state is refreshed.
                if (IsBoundarySelected)
                {
                    SetBoundary(stif1);
                }
                else
                {
                    ((DelegateCommandBase)SaveCommand).RaiseCanExecuteChanged();
                }
            }

        }

        private void SetBoundary(bool stf1)
        {
            // The boundary entry is "1005" for side 1 and "2005" for side 2. If it does not exist
            // yet, nothing is changed.
            KeyValuePair<string, string> boundary = (stf1) ? m_IdsToValuesPair.FirstOrDefault(x => x.Key == "1005")
            : m_IdsToValuesPair.FirstOrDefault(x => x.Key == "2005");
            if (boundary.Key != null && boundary.Value != null)
            {
                if (stf1)
                {
                    // The three blocks differ only in the number they match, "0", "1" or "2", so
                    // at most one of them fires. This matters because the local boundary copy is
                    // not refreshed after an update. Any other number leaves the boundary entry
                    // untouched.
                    if (SelectedStifItem.Id == "1004" && StifNumber == "0")
                    {
                        UpdateKeyValuePairInList(boundary, "0");
                        if (!m_UpdatedAttributesList.Contains("1005"))
                        {
                            m_UpdatedAttributesList.Add("1005");
                        }
                    }
                }
                else
                {
                    if (SelectedStifItem.Id == "1004" && StifSideNumber == "0")
                    {
                        UpdateKeyValuePairInList(boundary, "0");
                        if (!m_UpdatedAttributesList.Contains("2005"))
                        {
                            m_UpdatedAttributesList.Add("2005");
                        }
                    }
                }
                // Number "1" on side 1 or side 2 is copied to the boundary entry in the same way.
                if (stf1)
                {
                    if (SelectedStifItem.Id == "1004" && StifNumber == "1")
                    {
                        UpdateKeyValuePairInList(boundary, "1");
                        if (!m_UpdatedAttributesList.Contains("1005"))
                        {
                            m_UpdatedAttributesList.Add("1005");
                        }
                    }
                }
                else
                {
                    if (SelectedStifItem.Id == "1004" && StifSideNumber == "1")
                    {
                        UpdateKeyValuePairInList(boundary, "1");
                        if (!m_UpdatedAttributesList.Contains("2005"))
                        {
                            m_UpdatedAttributesList.Add("2005");
                        }
                    }
                }
                // Number "2" is handled in the same way.
                if (stf1)
                {
                    if (SelectedStifItem.Id == "1004" && StifNumber == "2")
                    {
                        UpdateKeyValuePairInList(boundary, "2");
                        if (!m_UpdatedAttributesList.Contains("1005"))
                        {
                            m_UpdatedAttributesList.Add("1005");
                        }
                    }
                }
                else
                {
                    if (SelectedStifItem.Id == "1004" && StifSideNumber == "2")
                    {
                        UpdateKeyValuePairInList(boundary, "2");
                        if (!m_UpdatedAttributesList.Contains("2005"))
                        {
                            m_UpdatedAttributesList.Add("2005");
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Stores the code of the active panel type in the value pairs.
        /// </summary>
        private void SetSelectedPanelinValuePairs()
        {
            // The existing value under key "1" is the fallback, so a panel type name not listed
            // below keeps its current code.
            KeyValuePair<string, string> pair = m_IdsToValuesPair.FirstOrDefault(x => x.Key == "1");
            string attrValue = pair.Value;
            // Maps panel type names to codes: "EPP" is 1, "Corrugated BHD" 2, "Vert. Stiff.
            // Sideshell" 3 and "Side Frame" 4. Code 2 is the one that makes
            // AddUpdatedAttributeToList store "-1.00" for cleared values.
            switch (SelectedPanelType.Name)
            {
                case "EPP":
                    attrValue = "1";
                    break;
                case "Corrugated BHD":
                    attrValue = "2";
                    break;
                case "Vert. Stiff. Sideshell":
                    attrValue = "3";
                    break;
                case "Side Frame":
                    attrValue = "4";
                    break;
            }
            UpdateKeyValuePairInList(pair, attrValue);
            // Unlike the other methods, this adds the key to the updated list without a Contains
            // check.
            m_UpdatedAttributesList.Add(pair.Key);
        }


        /// <summary>
        /// Frequently used method - It checks if a record exists and updates it with the new value
        /// If the record exists, It is removed and added agin with the updated value.
        /// @Params
        /// pair - The KeyValuePair record that needs to be updated
        /// newValue - (string)The value to be assigned to the value property of the KeyValuePair object
        /// </summary>
        private KeyValuePair<string, string> UpdateKeyValuePairInList(KeyValuePair<string, string> pair, string newValue)
        {
            // The stale entry is found by equality of both its key and its value, so the pair
            // passed in must carry the value currently stored. If nothing matches, nothing is
            // removed and the new pair is still added.
            m_IdsToValuesPair.Remove(pair);
            pair = new KeyValuePair<string, string>(pair.Key, newValue);
            // The replacement goes to the end of the collection, so entry order changes with each
            // update.
            m_IdsToValuesPair.Add(pair);

            // Callers that keep working with the pair should use this return value, because their
            // original copy still holds the old value.
            return pair;
        }
    }
}
