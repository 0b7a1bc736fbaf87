/*
 * Builds labelled detail rows from stored panel values and then fills SinglePanelBucklingModel
 * from them. The id/value pairs in m_IdsToValuesPair become named Attribute rows. Labels come from
 * the form attribute lists or commonAttributes, and stored item keys are swapped for display text
 * where an item list exists. The rows are sorted, then read back by label, with display text
 * mapped back to keys through item-source dictionaries. The method edits the shared pair list: the
 * empty-key entry and, before July_2021 rules, the "23" entry are dropped for good, while "22" is
 * set aside and appended again.
 */
using Csrs.Common.Base;
using Csrs.Common.Helpers;
using Infragistics.Documents.Excel;
using Micro = Microsoft.Practices.Unity;
using Csrs.Stage2.Common;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Linq;
using System.Data;
using Csrs.Common;
using Window = System.Windows.Window;
using System.ComponentModel;
using Microsoft.Win32;
using Csrs.Common.CommonEntities.Enumeration;
using Button = System.Windows.Controls.Button;
using Draw = System.Drawing;
namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class QuickBucklingViewModel : BaseViewModel
    {
        /// <summary>
        /// Rebuilds AttributesForShowDetail from m_IdsToValuesPair and then copies named rows into
        /// QuickBucklingData. The copy step finds rows by display name, so renaming a label here
        /// (for example "Panel net thickness (mm)") breaks the lookup further down. Rows such as
        /// "Assessment Method", "Material Type", "Flong" and "Panel Direction" are read with First,
        /// so if a row is missing, the exception is rethrown to the caller.
        /// </summary>
        private void ExecuteShowDetail()
        {
            try
            {
                int intHelpTopicId;
                if (m_IdsToValuesPair != null && m_IdsToValuesPair.Count > 0)
                {
                    // Only the first entry with an empty key is taken out, and it is never put
                    // back, so the shared pair list stays without it. When there is no such entry,
                    // FirstOrDefault hands Remove a default pair whose key and value are both
                    // null. That removes nothing unless an entry with a null key and a null value
                    // exists.
                    m_IdsToValuesPair.Remove(m_IdsToValuesPair.FirstOrDefault(x => x.Key == ""));
                    // Starts as the default pair with a null key, so the restore check after the
                    // loop adds nothing unless a "22" entry was found here.
                    var resultEndTypevalue = new KeyValuePair<string, string>();
                    AttributesForShowDetail = new ObservableCollection<Attribute>();
                    Attribute objPanelIDAttribute = new Attribute(string.Empty);
                    // The Panel ID and Elements List rows are added before any loop row.
                    // collection and seaLoadlist are both the AttributesForShowDetail just
                    // assigned.
                    ObservableCollection<Attribute> collection = AttributesForShowDetail;
                    Attribute objPanelID = new Attribute("Panel ID");
                    objPanelID.Value = PanelIds;
                    collection.Add(objPanelID);
                    ObservableCollection<Attribute> seaLoadlist = AttributesForShowDetail;
                    Attribute objElementList = new Attribute("Elements List");
                    objElementList.Value = ElementIds;
                    seaLoadlist.Add(objElementList);
                    // The "22" entry is copied out and removed so the loop makes no row for it,
                    // then appended again after the loop. It has to be removed here rather than
                    // inside the foreach, because changing the list while it is enumerated throws.
                    // For example, ["1","22","5"] ends as ["1","5","22"].
                    if (m_IdsToValuesPair.Any(x => x.Key == "22"))
                    {
                        resultEndTypevalue = new KeyValuePair<string, string>(m_IdsToValuesPair.FirstOrDefault(x => x.Key == "22").Key,
                        m_IdsToValuesPair.FirstOrDefault(x => x.Key == "22").Value);
                        m_IdsToValuesPair.Remove(m_IdsToValuesPair.FirstOrDefault(x => x.Key == "22"));
                    }
                    // For rule versions before July_2021 the "23" entry is removed from the shared
                    // list and not restored, so a later call sees the list without it.
                    if (m_IdsToValuesPair.Any(x => x.Key == "23") 
                        && Csrs.DataModelModule.ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2021)
                    {
                        m_IdsToValuesPair.Remove(m_IdsToValuesPair.Where(x => x.Key == "23").First());
                    }
                    // Each pair gives at most one row, labelled through one of three paths: key
                    // "1", numeric keys of 2000 or more, and all other numeric keys. The pair list
                    // itself is not changed inside the loop.
                    foreach (var pair  in m_IdsToValuesPair)
                    {
                        string strResultJudgement;
                        objPanelIDAttribute = null;
                        // The row value comes from the selected panel type, not from pair.Value.
                        if (pair.Key == "1") //Panel Type Drop Down
                        {
                            objPanelIDAttribute = new Attribute("Panel Type");
                            strResultJudgement = SelectedPanelType.Name;
                        }
                        else
                        {
                            // A key that doesn't parse, such as "abc", and the key "-1" both give
                            // -1 and return from the whole method, not just this pair. Rows added
                            // so far stay in AttributesForShowDetail, "22" is not put back, no
                            // sorting happens and SinglePanelBucklingModel is left untouched.
                            int itemId = int.TryParse(pair.Key, out itemId) ? itemId : -1;
                            if (itemId == -1) return;

                            // Keys of 2000 and up are read as second-stiffener copies of a
                            // 1000-range id. "2005" becomes 1005, so the label comes from the
                            // commonAttributes entry with Id "1005" and gets "Stf2 ". Key "1005"
                            // itself can reach that same entry through the fallback in the other
                            // branch, where it gets "Stf1 ".
                            if (itemId >= 2000)
                            {
                                itemId = itemId - 1000;
                                // This throws if no stiffener control maps to the id, because
                                // AttributeName is read from a null result. It also throws if any
                                // AttributeName in commonAttributes is absent from
                                // m_ControlTypeToIdDictionary.
                                objPanelIDAttribute = new Attribute(commonAttributes
                                    .FirstOrDefault(x => x.Id == itemId.ToString()).Name);

                                // The unit suffix is added before the prefix, so "Corrosion
                                // Addition" ends as "Stf2 Corrosion Addition (mm)". The rename
                                // acts on a new Attribute, so commonAttributes keeps its own name.
                                if (objPanelIDAttribute.Name.Equals("Corrosion Addition"))
                                {
                                    objPanelIDAttribute.Name = "Corrosion Addition (mm)";
                                }
                                objPanelIDAttribute.Name = "Stf2 " + objPanelIDAttribute.Name;

                                strResultJudgement = pair.Value;

                                // This lookup uses the reduced id, so "2005" reads the items of
                                // "1005". When that list has entries, the stored value is treated
                                // as an item key and replaced by that item's display text.
                                var strValue = m_IdToItemsSourceList.FirstOrDefault(x => x.Key == itemId.ToString()).Value;
                                if (strValue != null && strValue.Count > 0)
                                {
                                    strResultJudgement = strValue.FirstOrDefault(a => a.Key == pair.Value).Value;
                                }
                            }
                            else
                            {
                                // The raw stored value is kept unless the item-source step after
                                // this block replaces it.
                                strResultJudgement = pair.Value;
                                // The "23" text box is added or removed to match Stf2_No, so
                                // panelStiffenerSectionFormVersion8 agrees with the filtering done before the
                                // loop. The Any check keeps it from being added twice.
                                if (Csrs.DataModelModule.ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2021)
                                {
                                    if (!panelStiffenerSectionFormVersion8.Any(x => x.Id == "23"))
                                    {
                                        panelStiffenerSectionFormVersion8.Add(
                                            new Attribute("ltor")
                                            {
                                                Id = "23",
                                                Abbreviation = "LTOR",
                                                Note1 = "<S>l</S><U>tor</U><S></S>"
                                            });
                                    }
                                }
                                if (Csrs.DataModelModule.ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2021)
                                {
                                    if (panelStiffenerSectionFormVersion8.Any(x => x.Id == "23"))
                                    {
                                        panelStiffenerSectionFormVersion8.Remove(panelStiffenerSectionFormVersion8.Where(x => x.Id == "23").First());
                                    }
                                }
                                // The form lists are tried in a fixed order, and the first one
                                // holding the id gives the label, so an id in two lists takes the
                                // earlier list's label. The attribute found is the list's own
                                // object, and only its Name is copied into the new row below, so
                                // list entries are not changed.
                                objPanelIDAttribute = panelStiffenerSectionFormVersion8.FirstOrDefault(x => x.Id == pair.Key);

                                if (objPanelIDAttribute == null)
                                {
                                    objPanelIDAttribute = envelopingPlatePanelFormVersion8.FirstOrDefault(x => x.Id == pair.Key);
                                }

                                if (objPanelIDAttribute == null)
                                {
                                    objPanelIDAttribute = currentInformationFormVersion8.FirstOrDefault(x => x.Id == pair.Key);
                                }

                                if (objPanelIDAttribute == null)
                                {
                                    objPanelIDAttribute = stiffenerSectionFormVersion8.FirstOrDefault(x => x.Id == pair.Key);
                                }

                                if (objPanelIDAttribute == null)
                                {
                                    objPanelIDAttribute = midPlateFormVersion8.FirstOrDefault(x => x.Id == pair.Key);
                                }

                                if (objPanelIDAttribute == null)
                                {
                                    // Reached only when no form list holds the id. As in the
                                    // stiffener 2 branch, an id absent from commonAttributes
                                    // leaves FirstOrDefault null, and reading Name throws. Because
                                    // a new Attribute is built, renaming it leaves
                                    // commonAttributes as it was.
                                    objPanelIDAttribute = new Attribute(commonAttributes.FirstOrDefault(x => x.Id == pair.Key).Name);
                                    if (objPanelIDAttribute.Name.Equals("Corrosion Addition"))
                                    {
                                        objPanelIDAttribute.Name = "Corrosion Addition (mm)";
                                    }
                                    objPanelIDAttribute.Name = "Stf1 " + objPanelIDAttribute.Name;
                                }


                            }

                            // Runs for both numeric branches and tests the original key. For
                            // "2005" it checks "2005" and, when an item list with entries is found
                            // under "2005", replaces any text set from "1005" above. For keys
                            // below 2000 it is the only place where a stored key becomes display
                            // text.
                            if (m_ControlTypeToIdDictionary.ContainsKey(pair.Key))
                            {
                                // To get strResultJudgement
                                var strValue = m_IdToItemsSourceList.FirstOrDefault(x => x.Key == pair.Key).Value;
                                if (strValue != null && strValue.Count > 0)
                                {
                                    strResultJudgement = strValue.FirstOrDefault(a => a.Key == pair.Value).Value;
                                }
                            }
                        }

                        if (objPanelIDAttribute != null)
                        {
                            decimal dRadius;
                            // Only a row named exactly "Radius (mm)" is checked, and only its
                            // first space-separated token is parsed. A value of 99999 or more, or
                            // of 0 or less, is shown as "∞". For example, "100000 mm" and "0"
                            // become "∞", while "2500 mm" stays. Unparsable text is left as it is.
                            // Radius later copies this display text, "∞" included.
                            if (objPanelIDAttribute.Name.Equals("Radius (mm)") && decimal.TryParse(strResultJudgement.Split(new char[] { ' ' })[0], out dRadius))
                            {
                                if (dRadius >= 99999 || dRadius <= 0)
                                {
                                    strResultJudgement = "∞";
                                }
                            }

                            // An exact "Fix" gets a trailing space. The fend_top and fend_btm
                            // lookups below trim the text before matching, so they compare against
                            // "Fix". The other reverse lookups use the text as it stands.
                            if (!string.IsNullOrEmpty(strResultJudgement) && strResultJudgement.Equals("Fix"))
                            {
                                strResultJudgement = "Fix ";
                            }

                            ObservableCollection<Attribute> resultCollection = AttributesForShowDetail;
                            // Each row is a new Attribute holding only the label and the display
                            // value. Other properties of the source attribute, such as Id,
                            // Abbreviation and Note1, are not carried over.
                            Attribute objResult = new Attribute(objPanelIDAttribute.Name);
                            objResult.Value = strResultJudgement;
                            resultCollection.Add(objResult);
                        }

                    }
                    // The held "22" entry goes back only when both its key and value are
                    // non-empty. Otherwise it is lost from the list for good.
                    if (!string.IsNullOrEmpty(resultEndTypevalue.Key) && !string.IsNullOrEmpty(resultEndTypevalue.Value))
                    {
                        m_IdsToValuesPair.Add(new KeyValuePair<string, string>(resultEndTypevalue.Key, resultEndTypevalue.Value));
                    }

                    // Show Stf1_Elements
                    if (!string.IsNullOrEmpty(Stf1List))
                    {
                        // Element list rows are added only for non-empty text, so the matching Any
                        // checks further down can fail and set those model fields to null.
                        ObservableCollection<Attribute> stf1Collection = AttributesForShowDetail;
                        Attribute objDist1 = new Attribute("Stf 1 Elements");
                        objDist1.Value = Stf1List;
                        stf1Collection.Add(objDist1);
                    }

                    // Show Stf2_Elements
                    if (!string.IsNullOrEmpty(Stf2List))
                    {
                        ObservableCollection<Attribute> stf2Collection = AttributesForShowDetail;
                        Attribute objDist2 = new Attribute("Stf 2 Elements");
                        objDist2.Value = Stf2List;
                        stf2Collection.Add(objDist2);
                    }

                    // The returned collection replaces the one just built before any field of the
                    // model is read from it.
                    AttributesForShowDetail = PanelBucklingViewModel.SortShowDetailAttributes(AttributesForShowDetail);
                }
                else
                {
                    // With no pairs only a Panel ID row exists. For "Vert. Stiff. Sideshell" the
                    // "Material Type" lookup below therefore finds no row and its First throws.
                    // For other panel types the "Assessment Method" lookup throws first.
                    AttributesForShowDetail = new ObservableCollection<Attribute>();
                    AttributesForShowDetail.Add(new Attribute("Panel ID")
                    {
                        Value = PanelIds
                    });
                }
                // The list is cleared and refilled on every call, so repeated calls don't stack
                // entries.
                SPBAssessmentMethods.Clear();
                // The assessment methods of the panel types (the list of attribute "6").
                SPBAssessmentMethods.AddRange(stifferProfileNSideItemsSource);

                // The property name is raised explicitly so bindings re-read the list after the
                // in-place refill.
                OnPropertyChanged("SPBAssessmentMethods");

                // PanelID changes only when PanelIds parses as an int, for example "12" gives 12.
                // Any other text leaves the previous PanelID in place.
                if (int.TryParse(PanelIds, out intHelpTopicId))
                {
                    SinglePanelBucklingModel.PanelID.Value = intHelpTopicId;
                }

                SinglePanelBucklingModel.PanelType.Value = SelectedPanelType.Name;

                SinglePanelBucklingModel.PanelElements = ElementIds;
                // For this panel type the method key is found from the fixed text "VSHL" rather
                // than from the rows. Other types map the "Assessment Method" row text back to its
                // key, and First throws if no entry has that text.
                if (SelectedPanelType.Name == "Vert. Stiff. Sideshell")
                {
                    SinglePanelBucklingModel.AssessmentMethod.Value = SPBAssessmentMethods.First(y => y.Value == "VSHL").Key;
                }
                else
                {
                    SinglePanelBucklingModel.AssessmentMethod.Value =
                         SPBAssessmentMethods.First(y => y.Value ==
                           Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Assessment Method").Value)).Key;
                }
                // The row holds display text, so it is mapped back to its dictionary key. Several
                // fields below use the same reverse lookup against materialTypeOptionsItemsSource,
                // the end-type dictionaries, imkItemsSource and endBoundaryItemsSource.
                SinglePanelBucklingModel.MaterialType.Value = materialTypeOptionsItemsSource.First(y => y.Value == Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Material Type").Value)).Key;
                SinglePanelBucklingModel.Length.Value = Convert.ToDouble(AttributesForShowDetail.First(x => x.Name.Contains("a (Panel length)")).Value);
                SinglePanelBucklingModel.Breadth.Value = Convert.ToDouble(AttributesForShowDetail.First(x => x.Name.Contains("b (Panel breadth)")).Value);
                SinglePanelBucklingModel.PltThick.Value = Convert.ToDouble(AttributesForShowDetail.First(x => x.Name == "Panel net thickness (mm)").Value);
                SinglePanelBucklingModel.UF_S.Value = Convert.ToDouble(AttributesForShowDetail.First(x => x.Name == "Allowable Buckling Utilization Factor (S)").Value);
                SinglePanelBucklingModel.UF_SD.Value = Convert.ToDouble(AttributesForShowDetail.First(x => x.Name == "Allowable Buckling Utilization Factor (S+D)").Value);
                // Contains also matches "Stf1 Corrosion Addition (mm)" and similar, so the first
                // matching row in list order wins. That depends on GetAttributesForShowDetailOrder.
                SinglePanelBucklingModel.PltCor.Value = Convert.ToDouble(AttributesForShowDetail.First(x => x.Name.Contains("Corrosion Addition")).Value);
                // Direction and normal are copied as text, without any reverse lookup.
                SinglePanelBucklingModel.PanelDirection.Value = Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Panel Direction").Value);
                SinglePanelBucklingModel.PanelNormal.Value = Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Panel Normal").Value);
                SinglePanelBucklingModel.PSF.Value = Convert.ToDouble(AttributesForShowDetail.First(x => x.Name == "S (Partial Safety Factor)").Value);
                SinglePanelBucklingModel.FLong.Value = Convert.ToDouble(AttributesForShowDetail.First(x => x.Name == "Flong").Value);
                // Any label containing "Radius" counts. With no such row the field gets the text
                // "0.00".
                if (AttributesForShowDetail.Any(x => x.Name.Contains("Radius")))
                {
                    SinglePanelBucklingModel.Radius.Value = Convert.ToString(AttributesForShowDetail.First(x => x.Name.Contains("Radius")).Value);
                }
                else
                {
                    SinglePanelBucklingModel.Radius.Value = "0.00";
                }
                // From here each optional field is set to null, or to 0.00 for the numeric ones,
                // when its row is absent, so a value from an earlier call never carries over.
                if (AttributesForShowDetail.Any(x => x.Name == "Stf 1 Elements"))
                {
                    SinglePanelBucklingModel.Stf1Elems.Value = Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Stf 1 Elements").Value);
                }
                else
                {
                    SinglePanelBucklingModel.Stf1Elems.Value = null;
                }
                if (AttributesForShowDetail.Any(x => x.Name == "Stf 2 Elements"))
                {
                    SinglePanelBucklingModel.Stf2Elems.Value = Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Stf 2 Elements").Value);
                }
                else
                {
                    SinglePanelBucklingModel.Stf2Elems.Value = null;
                }
                // These Stf1 and Stf2 labels are the ones the loop builds by prefixing
                // commonAttributes names. The exact match keeps them apart from the plain
                // "Material Type" row read above.
                if (AttributesForShowDetail.Any(x => x.Name == "Stf1 Material Type"))
                {
                    SinglePanelBucklingModel.Stf1MatType.Value = materialTypeOptionsItemsSource.First(y => y.Value == Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Stf1 Material Type").Value)).Key;
                }
                else
                {
                    SinglePanelBucklingModel.Stf1MatType.Value = null;
                }
                if (AttributesForShowDetail.Any(x => x.Name == "Stf2 Material Type"))
                {
                    SinglePanelBucklingModel.Stf2MatType.Value = materialTypeOptionsItemsSource.First(y => y.Value == Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Stf2 Material Type").Value)).Key;
                }
                else
                {
                    SinglePanelBucklingModel.Stf2MatType.Value = null;
                }
                // Both stiffeners and the plain End Sniped row map through endSnipesItemsSource. A
                // row whose text has no entry there makes First throw.
                if (AttributesForShowDetail.Any(x => x.Name == "Stf1 End Sniped"))
                {
                    SinglePanelBucklingModel.Stf1EndSniped.Value = endSnipesItemsSource.First(y => y.Value == Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Stf1 End Sniped").Value)).Key;
                }
                else
                {
                    SinglePanelBucklingModel.Stf1EndSniped.Value = null;
                }
                if (AttributesForShowDetail.Any(x => x.Name == "Stf2 End Sniped"))
                {
                    SinglePanelBucklingModel.Stf2EndSniped.Value = endSnipesItemsSource.First(y => y.Value == Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Stf2 End Sniped").Value)).Key;
                }
                else
                {
                    SinglePanelBucklingModel.Stf2EndSniped.Value = null;
                }
                // End boundary rows map through webEndBoundaryItemsSource, not the
                // endBoundaryItemsSource used for the fend values.
                if (AttributesForShowDetail.Any(x => x.Name == "Stf1 End Boundary"))
                {
                    SinglePanelBucklingModel.Stf1EndBnd.Value = webEndBoundaryItemsSource.First(y => y.Value == Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Stf1 End Boundary").Value)).Key;
                }
                else
                {
                    SinglePanelBucklingModel.Stf1EndBnd.Value = null;
                }
                if (AttributesForShowDetail.Any(x => x.Name == "Stf2 End Boundary"))
                {
                    SinglePanelBucklingModel.Stf2EndBnd.Value = webEndBoundaryItemsSource.First(y => y.Value == Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Stf2 End Boundary").Value)).Key;
                }
                else
                {
                    SinglePanelBucklingModel.Stf2EndBnd.Value = null;
                }
                if (AttributesForShowDetail.Any(x => x.Name == "Stf1 Corrosion Addition"))
                {
                    SinglePanelBucklingModel.Stf1CorrAddition.Value = Convert.ToDouble(AttributesForShowDetail.First(x => x.Name.Contains("Stf1 Corrosion Addition")).Value);
                }
                else
                {
                    SinglePanelBucklingModel.Stf1CorrAddition.Value = 0.00;
                }
                if (AttributesForShowDetail.Any(x => x.Name == "Stf2 Corrosion Addition"))
                {
                    SinglePanelBucklingModel.Stf2CorrAddition.Value = Convert.ToDouble(AttributesForShowDetail.First(x => x.Name.Contains("Stf2 Corrosion Addition")).Value);
                }
                else
                {
                    SinglePanelBucklingModel.Stf2CorrAddition.Value = 0.00;
                }
                // Stiffener sides are copied as plain text, with no reverse lookup.
                if (AttributesForShowDetail.Any(x => x.Name == "Stf1 Stiffener Side"))
                {
                    SinglePanelBucklingModel.Stf1StiffenerSide.Value = Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Stf1 Stiffener Side").Value);
                }
                else
                {
                    SinglePanelBucklingModel.Stf1StiffenerSide.Value = null;
                }
                if (AttributesForShowDetail.Any(x => x.Name == "Stf2 Stiffener Side"))
                {
                    SinglePanelBucklingModel.Stf2StiffenerSide.Value = Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Stf2 Stiffener Side").Value);
                }
                else
                {
                    SinglePanelBucklingModel.Stf2StiffenerSide.Value = null;
                }
                // Web or Flange maps back to its key through imkItemsSource.
                if (AttributesForShowDetail.Any(x => x.Name == "Web or Flange"))
                {
                    SinglePanelBucklingModel.WebOrFlange.Value = imkItemsSource.First(y => y.Value == Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Web or Flange").Value)).Key;
                }
                else
                {
                    SinglePanelBucklingModel.WebOrFlange.Value = null;
                }
                if (AttributesForShowDetail.Any(x => x.Name == "fend_top"))
                {
                    // fend values are trimmed before the reverse lookup, and both fend_top and
                    // fend_btm map through endBoundaryItemsSource.
                    SinglePanelBucklingModel.F_EndTop.Value = endBoundaryItemsSource.First(y => y.Value == Convert.ToString(AttributesForShowDetail.First(x => x.Name == "fend_top").Value).Trim()).Key;
                }
                else
                {
                    SinglePanelBucklingModel.F_EndTop.Value = null;
                }
                if (AttributesForShowDetail.Any(x => x.Name == "fend_btm"))
                {
                    SinglePanelBucklingModel.F_EndBtm.Value = endBoundaryItemsSource.First(y => y.Value == Convert.ToString(AttributesForShowDetail.First(x => x.Name == "fend_btm").Value).Trim()).Key;
                }
                else
                {
                    SinglePanelBucklingModel.F_EndBtm.Value = null;
                }
                // Ftran defaults to 0.00 when its row is absent, unlike Flong above, whose row is
                // required.
                if (AttributesForShowDetail.Any(x => x.Name == "Ftran"))
                {
                    SinglePanelBucklingModel.Ftran.Value = Convert.ToDouble(AttributesForShowDetail.First(x => x.Name == "Ftran").Value);
                }
                else
                {
                    SinglePanelBucklingModel.Ftran.Value = 0.00;
                }
                // Only this lookup checks the row value for null first. A Stiffener Profile row
                // with no value therefore gives null instead of searching
                // stiffenerProfileItemsSource for the empty string that Convert.ToString returns
                // for null.
                if (AttributesForShowDetail.Any(x => x.Name == "Stiffener Profile"))
                {
                    if (AttributesForShowDetail.First(x => x.Name == "Stiffener Profile").Value != null)
                    {
                        SinglePanelBucklingModel.StiffenerProfile.Value = stiffenerProfileItemsSource.First(y => y.Value == Convert.ToString(AttributesForShowDetail.First(x => x.Name == "Stiffener Profile").Value)).Key;
                    }
                    else
                    {
                        SinglePanelBucklingModel.StiffenerProfile.Value = null;
                    }
                }
                else
                {
                    SinglePanelBucklingModel.StiffenerProfile.Value = null;
                }
                // The unprefixed End Sniped and End Boundary rows share their item sources with
                // the Stf1 and Stf2 rows above.
                if (AttributesForShowDetail.Any(x => x.Name == "End Sniped"))
                {
                    SinglePanelBucklingModel.EndSniped.Value = endSnipesItemsSource.First(y => y.Value == Convert.ToString(AttributesForShowDetail.First(x => x.Name == "End Sniped").Value)).Key;
                }
                else
                {
                    SinglePanelBucklingModel.EndSniped.Value = null;
                }
                if (AttributesForShowDetail.Any(x => x.Name == "End Boundary"))
                {
                    SinglePanelBucklingModel.EndBoundary.Value = webEndBoundaryItemsSource.First(y => y.Value == Convert.ToString(AttributesForShowDetail.First(x => x.Name == "End Boundary").Value)).Key;
                }
                else
                {
                    SinglePanelBucklingModel.EndBoundary.Value = null;
                }
            }
            catch (Exception exShowDetail)
            {
                throw exShowDetail;
            }
        }
    }
}
