/*
 * Builds and shows the detail window for the current panel, and handles the edit commands for the
 * panel's opening element and its two stiffeners. ExecuteShowDetail turns m_IdsToValuesPair into
 * named Attribute rows. It resolves each key's label from several attribute lists and each coded
 * value through m_IdToItemsSourceList, then orders the rows with SortShowDetailAttributes. The
 * rows are bound to one ShowDetail window, which is reused while IsShowDetailOpen stays true;
 * detail_Closing clears that flag, so the next call resolves a fresh window. CanEdit and
 * ExecuteEdit share the same three parameter strings and the same parent and child checks, and
 * ExecuteEdit sends a pipe-separated edit command over m_socketServices.
 */
using System;
using Csrs.DataModelModule;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Automation.Peers;
using Csrs.Common.Base;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Logging;
using System.Windows.Input;
using Microsoft.Practices.Unity;
using Csrs.StrengthAssessmentModule.Views;

using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Data;
using Csrs.Common.CommonEntities.Enumeration;


namespace Csrs.StrengthAssessmentModule.ViewModel
{
	public partial class PanelOpeningViewModel : BaseViewModel
    {
        #region Private Methods



        /// <summary>
        /// Rebuilds ShowDetailAttributes from scratch on every call, from m_IdsToValuesPair plus
        /// PanelId, ElementIds, Stf1 and Stf2, then opens the detail window or rebinds the open
        /// one.
        /// </summary>
        private void ExecuteShowDetail()
        {
            
                m_logger.Log("Panel Definition, Show Detail Creation Started", Category.Debug, Priority.Medium);

                if (m_IdsToValuesPair != null && m_IdsToValuesPair.Count > 0)
                {
                // Drops the pair with an empty key first; left in, its key would fail int.TryParse
                // in the loop and end the method before the window is shown.
                m_IdsToValuesPair.Remove(m_IdsToValuesPair.FirstOrDefault(x => x.Key == ""));
                // Holds the key "22" pair while it is out of m_IdsToValuesPair; it stays default,
                // with a null key, when there is none, which the check after the loop relies on.
                KeyValuePair<string, string> keyValuePairStf2 = new KeyValuePair<string, string>();

                

                // ShowDetailAttributes is replaced rather than cleared, so an open window keeps
                // showing the old collection until its DataContext is reassigned at the end.
                ShowDetailAttributes = new ObservableCollection<Attribute>();
                    Attribute tempAttribute = new Attribute(string.Empty);

                    // attributes and attributesStf1 both refer to ShowDetailAttributes, so Panel
                    // ID and Elements List are the first two rows before sorting.
                    ObservableCollection<Attribute> attributes = ShowDetailAttributes;

                    //WE NEED TO ADD PANEL ID ATTRIBUTE WHICH ISN'T IN THE CSV

                    Attribute panelID = new Attribute("Panel ID");
                    panelID.SetValue(PanelId);
                    attributes.Add(panelID);

                    //AS WELL AS ELEMENTS LIST
                    ObservableCollection<Attribute> attributesStf1 = ShowDetailAttributes;
                    Attribute elementsStf1 = new Attribute("Elements List");
                    elementsStf1.SetValue(ElementIds);
                    attributesStf1.Add(elementsStf1);

                    // The key "22" pair is taken out so the loop makes no row for it, and is put
                    // back after the loop, at the end of the collection rather than at its old
                    // position.
                    if (m_IdsToValuesPair.Any(x => x.Key == "22"))
                    {
                    keyValuePairStf2 = new KeyValuePair<string, string>( m_IdsToValuesPair.FirstOrDefault(x => x.Key == "22").Key, m_IdsToValuesPair.FirstOrDefault(x => x.Key == "22").Value);
                    m_IdsToValuesPair.Remove(m_IdsToValuesPair.FirstOrDefault(x => x.Key == "22"));

                    }
                    // Key "23" (added to AttributesList below with the label LTOR) is dropped
                    // from the displayed pairs when the project's rule version is below 8.
                    if (m_IdsToValuesPair.Any(x => x.Key == "23") && ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2021)
                    {
                        // Unlike "22", this pair is not put back later, so m_IdsToValuesPair no
                        // longer holds it on later calls.
                        m_IdsToValuesPair.Remove(m_IdsToValuesPair.Where(x => x.Key == "23").First());

                    }

                    // Key "1" is the panel type, integer keys of 2000 and above belong to the
                    // second stiffener, and every other key is searched for in the attribute
                    // lists.
                    foreach (var pair in m_IdsToValuesPair)
                    {
                        
                        
                        string value;

                        tempAttribute = null;

                        //USE PANEL TYPE ID
                        if (pair.Key == "1")
                        {
                            tempAttribute = new Attribute("Panel Type");
                            // For key "1" the row shows the selected panel type's name instead of
                            // the stored value, so SelectedPanelType must be non-null here.
                            value = SelectedPanelType.GetName();
                        }
                        else
                        {
                        
                            int id = 0;

                            // A key that is not an integer gives -1.
                            id = int.TryParse(pair.Key, out id) ? id : -1;


                            // A non-integer key ends the whole method here, skipping the remaining
                            // rows, the restore of the "22" pair, the Stf rows, the sort and the
                            // window update.
                            if (id == -1)
                                return;

                            // Keys from 2000 map to the stiffener attribute 1000 lower: key "2002"
                            // reads its name from the StiffenerAttributes entry keyed "1002" and
                            // is shown as "Stf2 " plus that name. No matching entry makes GetName
                            // throw.
                            if (id >= 2000)
                            {
                                id = id - 1000;
                                tempAttribute = new Attribute(StiffenerAttributes.FirstOrDefault(x => x.GetKey() == id.ToString()).GetName());

                                if (tempAttribute.GetName().Equals("Corrosion Addition"))
                                {
                                    tempAttribute.SetName("Corrosion Addition (mm)");
                                }


                                tempAttribute.SetName("Stf2 " + tempAttribute.GetName());

                                value = pair.Value;

                                // The choice list is looked up by the reduced key, "1002" in that
                                // example, and the stored value is replaced by the matching
                                // display text; a stored value with no match becomes null.
                                List<KeyValuePair<string, string>> itemsSource = m_IdToItemsSourceList.FirstOrDefault(x => x.Key == id.ToString()).Value;

                                if (itemsSource != null && itemsSource.Count > 0)
                                {
                                    value = itemsSource.FirstOrDefault(x => x.Key == pair.Value).Value;
                                }
                            }
                            else
                            {

                                // The raw value is kept unless the choice-list mapping further
                                // down replaces it.
                                value = pair.Value;

                                // AttributesList gets or loses the "23" entry to match the rule
                                // version on every pass, so a project whose rule version changes
                                // does not keep a stale entry.
                                if (ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2021)
                                {
                                    if (!AttributesList.Any(x => x.GetKey() == "23"))
                                    {
                                        Attribute ltor1 = new Attribute("ltor");
                                        ltor1.SetKey("23");
                                        ltor1.SetLabel("LTOR");
                                        ltor1.SetDisplayLabel("<S>l</S><U>tor</U><S></S>");
                                        ltor1.SetTag("ltor");
                                        AttributesList.Add(ltor1);
                                    }

                                }
                                if (ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2021)
                                {
                                    if (AttributesList.Any(x => x.GetKey() == "23"))
                                    {
                                        AttributesList.Remove(AttributesList.Where(x => x.GetKey() == "23").First());
                                    }
                                }
                                // Labels are searched in a fixed order: AttributesList, EPPList,
                                // CorrugatedBHDList, VertStiffSideshell, SideFrameList. The first
                                // list with a matching key wins, so a key present in two lists
                                // takes the earlier list's label.
                                tempAttribute = AttributesList.FirstOrDefault(x => x.GetKey() == pair.Key);
                                if (tempAttribute == null)
                                {
                                    tempAttribute = EPPList.FirstOrDefault(x => x.GetKey() == pair.Key);
                                }
                                if (tempAttribute == null)
                                {
                                    tempAttribute = CorrugatedBHDList.FirstOrDefault(x => x.GetKey() == pair.Key);
                                }
                                if (tempAttribute == null)
                                {
                                    tempAttribute = VertStiffSideshell.FirstOrDefault(x => x.GetKey() == pair.Key);
                                }
                                if (tempAttribute == null)
                                {
                                    tempAttribute = SideFrameList.FirstOrDefault(x => x.GetKey() == pair.Key);
                                }

                                if (tempAttribute == null)
                                {
                                    // Keys found in none of those lists are treated as
                                    // first-stiffener attributes, named from StiffenerAttributes
                                    // with the "Stf1 " prefix that the sort later groups by; a key
                                    // missing there too makes GetName throw.
                                    tempAttribute = new Attribute(StiffenerAttributes.FirstOrDefault(x => x.GetKey() == pair.Key).GetName());

                                    if (tempAttribute.GetName().Equals("Corrosion Addition"))
                                    {
                                        tempAttribute.SetName("Corrosion Addition (mm)");
                                    }


                                    tempAttribute.SetName("Stf1 " + tempAttribute.GetName());

                                }

                            }

                            // This runs for second-stiffener keys too, with the unreduced key such
                            // as "2002", and replaces the value with the display text from that
                            // key's choice list.
                            if (m_ControlTypeToIdDictionary.ContainsKey(pair.Key))
                            {
                                List<KeyValuePair<string, string>> itemsSource = m_IdToItemsSourceList.FirstOrDefault(x => x.Key == pair.Key).Value;

                                if (itemsSource != null && itemsSource.Count > 0)
                                {
                                    value = itemsSource.FirstOrDefault(x => x.Key == pair.Value).Value;
                                }
                            }
                        }

                        if (tempAttribute != null)
                        {
                            // Radius is read from the first space-separated token: "100000 mm" or
                            // "0" is shown as "∞", "250 mm" is kept, and non-numeric text is left
                            // unchanged.
                            if (tempAttribute.GetName().Equals("Radius (mm)"))
                            {
                                decimal decimalValue;
                                if (decimal.TryParse(value.Split(' ')[0], out decimalValue))
                                {
                                    if (decimalValue >= 99999m || decimalValue <= 0)
                                    {
                                        value = "∞";
                                    }
                                }
                            }

                            // A value of exactly "Fix" is shown with a trailing space; other
                            // values pass through unchanged.
                            if (!string.IsNullOrEmpty(value) && value.Equals("Fix"))
                            {
                                value = "Fix ";
                            }

                            // A new Attribute is made for each row, so the shared entries in
                            // AttributesList and the other lists never have a value set on them.
                            Attribute attribute = new Attribute(tempAttribute.GetName());
                            attribute.SetValue(value);
                            ShowDetailAttributes.Add(attribute);
                        }
                    }

                // The held "22" pair is put back only when both its key and its value are
                // non-empty.
                if (!string.IsNullOrEmpty(keyValuePairStf2.Key) && !string.IsNullOrEmpty(keyValuePairStf2.Value))
                {
                    m_IdsToValuesPair.Add(new KeyValuePair<string, string>(keyValuePairStf2.Key, keyValuePairStf2.Value));
                }

                // The stiffener element lists are added only when set. Their names begin "Stf "
                // with a space, so the sort places them ahead of the "Stf1" and "Stf2" attribute
                // rows.
                if (!string.IsNullOrEmpty(Stf1))
                {
                    Attribute stf1Attribute = new Attribute("Stf 1 Elements");
                    stf1Attribute.SetValue(Stf1);
                    ShowDetailAttributes.Add(stf1Attribute);
                }


                if (!string.IsNullOrEmpty(Stf2))
                {
                    Attribute stf2Attribute = new Attribute("Stf 2 Elements");
                    stf2Attribute.SetValue(Stf2);
                    ShowDetailAttributes.Add(stf2Attribute);
                }

                // The sort returns a new collection and leaves out rows that fit none of its
                // groups.
                ShowDetailAttributes = SortShowDetailAttributes(ShowDetailAttributes);

            }
                else
                {
                    // With no pairs at all, the window shows only the Panel ID row.
                    ShowDetailAttributes = new ObservableCollection<Attribute>();
                    Attribute panelID = new Attribute("Panel ID");
                    panelID.SetValue(PanelId);
                    ShowDetailAttributes.Add(panelID);
                    
                }

                // A single window instance is reused while it is open; after it closes,
                // detail_Closing clears the flag and the next call resolves a new instance from
                // the container.
                if (!IsShowDetailOpen)
                {
                    m_ShowDetailWindow = Container.Resolve<ShowDetail>("ShowDetail");
                    m_ShowDetailWindow.Closing += new CancelEventHandler(detail_Closing);
                    m_ShowDetailWindow.Topmost = true;
                    m_ShowDetailWindow.DataContext = ShowDetailAttributes;
                }
                else
                {
                    m_ShowDetailWindow.DataContext = ShowDetailAttributes;
                }

                // The flag is set in both branches, after the DataContext is bound.
                IsShowDetailOpen = true;
                m_logger.Log("Panel Definition, Show Detail Creation finished", Category.Debug, Priority.Medium);

        }

        /// <summary>
        /// Order is Panel ID, Panel Type, other rows in insertion order, Stf 1 Elements, Stf 2
        /// Elements, the "Stf1" rows, then the "Stf2" rows, using case-insensitive prefix tests.
        /// Rows starting with "stf" that fit no stiffener group are left out, and only the first
        /// row named Panel ID or Panel Type is kept.
        /// </summary>
        private ObservableCollection<Attribute> SortShowDetailAttributes(ObservableCollection<Attribute> attributes)
        {
            ObservableCollection<Attribute> sortedAttributeList = new ObservableCollection<Attribute>();

            SetAttributeIfExists(attributes, sortedAttributeList, "Panel ID");
            SetAttributeIfExists(attributes, sortedAttributeList, "Panel Type");


            foreach (Attribute item in attributes)
            {
                if (item.GetName() != "Panel ID" &&
                    item.GetName() != "Panel Type" &&
                    !item.GetName().StartsWith("stf", System.StringComparison.InvariantCultureIgnoreCase)
                    )
                {
                    sortedAttributeList.Add(item);
                }
            }

            SetAttributeIfExists(attributes, sortedAttributeList, "Stf 1 Elements");
            SetAttributeIfExists(attributes, sortedAttributeList, "Stf 2 Elements");

            foreach (Attribute item in attributes)
                if (item.GetName().StartsWith("stf1", System.StringComparison.InvariantCultureIgnoreCase))
                    sortedAttributeList.Add(item);

            foreach (Attribute item in attributes)
                if (item.GetName().StartsWith("stf2", System.StringComparison.InvariantCultureIgnoreCase))
                    sortedAttributeList.Add(item);

            return sortedAttributeList;
        }

        /// <summary>
        /// Adds only the first attribute whose name matches exactly and case-sensitively, and adds
        /// nothing when none matches.
        /// </summary>
        private static void SetAttributeIfExists(ObservableCollection<Attribute> attributes, ObservableCollection<Attribute> TempCollection, string name)
        {
            Attribute panelID = null;
            panelID = attributes.FirstOrDefault(pair => pair.GetName() == name);
            if (panelID != null)
            {
                TempCollection.Add(panelID);
            }
        }

        /// <summary>
        /// Returns "mm" for the listed keys, both plain keys and the stiffener keys 1002 and 2002,
        /// and an empty string for every other key.
        /// </summary>
        private string GetUnitsById(string id)
        {
            string units = string.Empty;

            if (id == "1002" ||
                 id == "2002" ||
                 id == "2" ||
                 id == "3" ||
                 id == "10" ||
                 id == "9" ||
                 id == "13"
                )
            {
                return "mm";
            }
            return units;
        }

        /// <summary>
        /// The close is not cancelled; only the open flag is cleared.
        /// </summary>
        private void detail_Closing(object sender, CancelEventArgs e)
        {
            IsShowDetailOpen = false;
        }

        /// <summary>
        /// "Plate" selects panel mode and any other string selects stiffener mode; a null argument
        /// throws on Equals.
        /// </summary>
        private void ExecuteGotFocus(string obj)
        {
            if (obj.Equals("Plate"))
            {
                ActiveMode = ActiveMode.Panel;
                return;
            }
            ActiveMode = ActiveMode.Stiffener;
        }


        /// <summary>
        /// Editing needs a selected panel (m_CurrentPanelId not -1), no element gaps, and a panel
        /// type other than "Panel with Opening". After those checks, Element, Stiffener1 and
        /// Stiffener2 are blocked by the parent, child and second-child checks, and any other
        /// argument returns true.
        /// </summary>
        private bool CanEdit(object arg)
        {
            if (m_CurrentPanelId != -1)
            {
                if (m_CurrentPanelId != -1)
                {
                    // Either gap check blocks editing for every part, before the argument is
                    // looked at.
                    bool canEdit = (!IsElementMultipleGaps() && !IsElementSingleGaps());
						
                    if (!canEdit)
                    {
                        return canEdit;
                    }

                    if (SelectedPanelType != null && SelectedPanelType.GetName().Equals("Panel with Opening"))
                    {
                        return false;
                    }

                    // When arg is a string, Equals compares by value; a null arg throws.
                    if (arg.Equals("Element") )
                    {
                       if( this.CheckIfParent())
                        {
                            canEdit = false;
                        }
                        else
                        {
                            canEdit = true;

                        }
                    }
                    if (arg.Equals("Stiffener1"))
                    {
                        if (this.CheckIfChild())
                        {
                            canEdit = false;
                        }
                        else
                        {
                            canEdit = true;

                        }
                    }
                    if (arg.Equals("Stiffener2"))
                    {
                        if (this.CheckIfSecondChild())
                        {
                            canEdit = false;
                        }
                        else
                        {
                            canEdit = true;

                        }
                    }

                    return canEdit;
                }
            }

            return false;
        }

        /// <summary>
        /// For a part that passes its check, that part's edit flag is set and the other two are
        /// cleared. For a part that fails, only its own flag is cleared, and the command is sent
        /// either way.
        /// </summary>
        private void ExecuteEdit(object parameter)
        {
            string modeType = string.Empty;

            if (parameter.Equals("Element"))
            {
                modeType = "plt";
                if (!this.CheckIfParent())
                {
                    this.SetIsOpeningEdit(true);
                    this.SetIsStif2Edit(false);
                    this.SetIsStif1Edit(false);
                }
                else
                {
                    this.SetIsOpeningEdit(false);

                }
            }

            if (parameter.Equals("Stiffener1"))
            {
                modeType = "stf1";
                if (!this.CheckIfChild())
                {
                    this.SetIsStif1Edit(true);
                    this.SetIsOpeningEdit(false);
                    this.SetIsStif2Edit(false);
                }
                else
                {
                    this.SetIsStif1Edit(false);

                }
            }

            if (parameter.Equals("Stiffener2"))
            {
                modeType = "stf2";
                if (!this.CheckIfSecondChild())
                {
                    this.SetIsStif1Edit(false);
                    this.SetIsOpeningEdit(false);
                    this.SetIsStif2Edit(true);
                }
                else
                {
                    this.SetIsStif2Edit(false);

                }
            }

            // "Stiffener1" on panel 42 sends "csrs_panels.edit_panel|stf1|42|"; a parameter that
            // matches none of the three leaves the mode field empty, as in
            // "csrs_panels.edit_panel||42|".
            StringBuilder builder = new StringBuilder("csrs_panels.edit_panel" + "|"  + modeType + "|" + m_CurrentPanelId.ToString()+"|");
            m_socketServices.SendCommand(builder.ToString());

            // The busy message is set after the command is sent.
            bsyIndicator.SetProgressMessage("Creating Edit Panel Mode ...");
        }
        private void ExecuteView()
        {
            // Only sets the ShowDetailView flag; the detail rows are built by ExecuteShowDetail.
            ShowDetailView = true;

        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        private bool CanUndo()
        {
            return false;
        }

        /// <summary>
        /// Always returns false.
        /// </summary>
        private bool CanQuickEdit()
        {
            return false;
        }

        private void ExecuteQuickEdit()
        {
        }

        /// <summary>
        /// Export is allowed exactly when PanelsExists is true.
        /// </summary>
        private bool CanExportAttributes()
        {
            if (PanelsExists)
            {
                    return true;
            }

            return false;
        }

        #endregion

    }


}
