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
using Button = System.Windows.Controls.Button;
using Draw = System.Drawing;
namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class QuickBucklingViewModel : BaseViewModel
    {
        /// <summary>
        /// Rebuilds ElementsList from m_IdsToValuesPair and then copies named rows into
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
                    // Drops an entry whose key is empty before the loop. If there is no such
                    // entry, FirstOrDefault yields a default pair, which matches nothing, so the
                    // Remove does nothing.
                    m_IdsToValuesPair.Remove(m_IdsToValuesPair.FirstOrDefault(x => x.Key == ""));
                    var resultEndTypevalue = new KeyValuePair<string, string>();
                    ElementsList = new ObservableCollection<Attribute>();
                    Attribute objPanelIDAttribute = new Attribute(string.Empty);
                    ObservableCollection<Attribute> collection = ElementsList;
                    Attribute objPanelID = new Attribute("Panel ID");
                    objPanelID.AttributeValue = drpPanelIDText;
                    collection.Add(objPanelID);
                    ObservableCollection<Attribute> seaLoadlist = ElementsList;
                    Attribute objElementList = new Attribute("Elements List");
                    objElementList.AttributeValue = drpPanels;
                    seaLoadlist.Add(objElementList);
                    // Key "22" is taken out before the loop so it gets no row, then added back
                    // after the loop. Afterwards it sits at the end of m_IdsToValuesPair instead
                    // of its first position.
                    if (m_IdsToValuesPair.Any(x => x.Key == "22"))
                    {
                        resultEndTypevalue = new KeyValuePair<string, string>(m_IdsToValuesPair.FirstOrDefault(x => x.Key == "22").Key,
                        m_IdsToValuesPair.FirstOrDefault(x => x.Key == "22").Value);
                        m_IdsToValuesPair.Remove(m_IdsToValuesPair.FirstOrDefault(x => x.Key == "22"));
                    }
                    // Key "23" is listed only when Stf2_No is 8 or more. Below 8 it is removed
                    // from the source pairs for good, and unlike "22" it is never restored.
                    if (m_IdsToValuesPair.Any(x => x.Key == "23") 
                        && (int)SharedQuickBucklingData.StiffenerPropertyData.Stf2_No < 8)
                    {
                        m_IdsToValuesPair.Remove(m_IdsToValuesPair.Where(x => x.Key == "23").First());
                    }
                    foreach (var pair  in m_IdsToValuesPair)
                    {
                        string strResultJudgement;
                        // Reset on every pair. A null here means no row is added for this key.
                        objPanelIDAttribute = null;
                        if (pair.Key == "1") //Panel Type Drop Down
                        {
                            objPanelIDAttribute = new Attribute("Panel Type");
                            strResultJudgement = drpPanelType.AttributeName;
                        }
                        else
                        {
                            // A non-numeric key ends the whole method with return, not just this
                            // pair. When that happens, the assessment methods and
                            // QuickBucklingData are not refreshed, and "22" is not restored.
                            int itemId = int.TryParse(pair.Key, out itemId) ? itemId : -1;
                            if (itemId == -1) return;

                            // Keys of 2000 and above belong to the second stiffener. Subtracting
                            // 1000 maps them onto the id used by the matching first-stiffener
                            // control. For example, 2005 becomes 1005, which is looked up in
                            // m_ControlTypeToIdDictionary and shown with an "Stf2 " prefix.
                            if (itemId >= 2000)
                            {
                                itemId = itemId - 1000;
                                // This throws if no stiffener control maps to the id, because
                                // AttributeName is read from a null result. It also throws if any
                                // AttributeName in StiffenerElementList is absent from
                                // m_ControlTypeToIdDictionary.
                                objPanelIDAttribute = new Attribute(StiffenerElementList
                                    .FirstOrDefault(x => m_ControlTypeToIdDictionary[x.AttributeName].ToString() == itemId.ToString()).AttributeName);

                                if (objPanelIDAttribute.AttributeName.Equals("Corrosion Addition"))
                                {
                                    objPanelIDAttribute.AttributeName = "Corrosion Addition (mm)";
                                }
                                // The "Stf2 " prefix must match the names looked up later, such as
                                // "Stf2 Material Type" and "Stf2 End Sniped".
                                objPanelIDAttribute.AttributeName = "Stf2 " + objPanelIDAttribute.AttributeName;

                                strResultJudgement = pair.Value;

                                var strValue = m_IdToItemsSourceList.FirstOrDefault(x => x.Key == itemId.ToString()).Value;
                                if (strValue != null && strValue.Count > 0)
                                {
                                    // Replaces the stored code with its display text from the item
                                    // source. If the code is not in the list, FirstOrDefault gives
                                    // a null value.
                                    strResultJudgement = strValue.FirstOrDefault(a => a.Key == pair.Value).Value;
                                }
                            }
                            else
                            {
                                strResultJudgement = pair.Value;
                                // The "23" text box is added or removed to match Stf2_No, so
                                // TextBoxElementList agrees with the filtering done before the
                                // loop. The Any check keeps it from being added twice.
                                if ((int)SharedQuickBucklingData.StiffenerPropertyData.Stf2_No >= 8)
                                {
                                    if (!TextBoxElementList.Any(x => x.AttributeKey == "23"))
                                    {
                                        TextBoxElementList.Add(
                                            new Attribute("ltor")
                                            {
                                                AttributeKey = "23",
                                                DisplayName = "LTOR",
                                                IHTextBoxText = "<S>l</S><U>tor</U><S></S>",
                                                IHTextBoxDisplayName = "ltor"
                                            });
                                    }
                                }
                                if ((int)SharedQuickBucklingData.StiffenerPropertyData.Stf2_No < 8)
                                {
                                    if (TextBoxElementList.Any(x => x.AttributeKey == "23"))
                                    {
                                        TextBoxElementList.Remove(TextBoxElementList.Where(x => x.AttributeKey == "23").First());
                                    }
                                }
                                // Search order is text boxes, drop-downs, radius, extended member,
                                // then edge lists. The first list holding the key decides the row
                                // label.
                                objPanelIDAttribute = TextBoxElementList.FirstOrDefault(x => x.AttributeKey == pair.Key);

                                if (objPanelIDAttribute == null)
                                {
                                    objPanelIDAttribute = DropDownElementList.FirstOrDefault(x => x.AttributeKey == pair.Key);
                                }

                                if (objPanelIDAttribute == null)
                                {
                                    objPanelIDAttribute = RadiusElementList.FirstOrDefault(x => x.AttributeKey == pair.Key);
                                }

                                if (objPanelIDAttribute == null)
                                {
                                    objPanelIDAttribute = ExtendedMemberElementList.FirstOrDefault(x => x.AttributeKey == pair.Key);
                                }

                                if (objPanelIDAttribute == null)
                                {
                                    objPanelIDAttribute = EdgeElementList.FirstOrDefault(x => x.AttributeKey == pair.Key);
                                }

                                // The fallback treats the key as a first-stiffener control id and
                                // adds the "Stf1 " prefix. Like the Stf2 branch, it throws if no
                                // control maps to the key.
                                if (objPanelIDAttribute == null)
                                {
                                    objPanelIDAttribute = new Attribute(StiffenerElementList.FirstOrDefault(x => m_ControlTypeToIdDictionary[x.AttributeName].ToString() == pair.Key).AttributeName);
                                    if (objPanelIDAttribute.AttributeName.Equals("Corrosion Addition"))
                                    {
                                        objPanelIDAttribute.AttributeName = "Corrosion Addition (mm)";
                                    }
                                    objPanelIDAttribute.AttributeName = "Stf1 " + objPanelIDAttribute.AttributeName;
                                }


                            }

                            // For keys bound to a drop-down source, the raw value is swapped for
                            // its display text. This applies to both the Stf1 and non-stiffener
                            // paths.
                            if (m_ControlTypeToIdDictionary.ContainsKey(pair.Key))
                            {
                                // To get strResultJudgement
                                var strValue = m_IdToItemsSourceList.FirstOrDefault(x => x.Key == m_ControlTypeToIdDictionary[pair.Key].ToString()).Value;
                                if (strValue != null && strValue.Count > 0)
                                {
                                    strResultJudgement = strValue.FirstOrDefault(a => a.Key == pair.Value).Value;
                                }
                            }
                        }

                        if (objPanelIDAttribute != null)
                        {
                            decimal dRadius;
                            // Only the first space-separated token is parsed, so a value like
                            // "5000 mm" reads as 5000. A radius of 0 or below, or 99999 or above,
                            // is shown as "∞", so the Radius value copied later is that symbol
                            // rather than a number.
                            if (objPanelIDAttribute.AttributeName.Equals("Radius (mm)") && decimal.TryParse(strResultJudgement.Split(new char[] { ' ' })[0], out dRadius))
                            {
                                if (dRadius >= 99999 || dRadius <= 0)
                                {
                                    strResultJudgement = "∞";
                                }
                            }

                            // "Fix" becomes "Fix " with a trailing space. The display text in the
                            // end-type dictionaries is compared exactly, without Trim, so this
                            // padded form is what has to match there.
                            if (!string.IsNullOrEmpty(strResultJudgement) && strResultJudgement.Equals("Fix"))
                            {
                                strResultJudgement = "Fix ";
                            }

                            ObservableCollection<Attribute> resultCollection = ElementsList;
                            Attribute objResult = new Attribute(objPanelIDAttribute.AttributeName);
                            objResult.AttributeValue = strResultJudgement;
                            resultCollection.Add(objResult);
                        }

                    }
                    // Puts the "22" pair back into m_IdsToValuesPair so later calls still see it.
                    if (!string.IsNullOrEmpty(resultEndTypevalue.Key) && !string.IsNullOrEmpty(resultEndTypevalue.Value))
                    {
                        m_IdsToValuesPair.Add(new KeyValuePair<string, string>(resultEndTypevalue.Key, resultEndTypevalue.Value));
                    }

                    // Show Stf1_Elements
                    if (!string.IsNullOrEmpty(drpStf1_Elements))
                    {
                        ObservableCollection<Attribute> stf1Collection = ElementsList;
                        Attribute objDist1 = new Attribute("Stf 1 Elements");
                        objDist1.AttributeValue = drpStf1_Elements;
                        stf1Collection.Add(objDist1);
                    }

                    // Show Stf2_Elements
                    if (!string.IsNullOrEmpty(drpStf2_Elements))
                    {
                        ObservableCollection<Attribute> stf2Collection = ElementsList;
                        Attribute objDist2 = new Attribute("Stf 2 Elements");
                        objDist2.AttributeValue = drpStf2_Elements;
                        stf2Collection.Add(objDist2);
                    }

                    // The order is applied after all rows, including the stiffener element rows,
                    // have been added.
                    ElementsList = GetElementsListOrder(ElementsList);
                }
                else
                {
                    // With no stored pairs, only the Panel ID row exists. The named lookups below
                    // then fail on their First calls and the exception is rethrown.
                    ElementsList = new ObservableCollection<Attribute>();
                    ElementsList.Add(new Attribute("Panel ID")
                    {
                        AttributeValue = drpPanelIDText
                    });
                }
                // The methods list is refilled before the Assessment Method lookup below, because
                // that lookup matches on its values.
                SPBAssessmentMethods.Clear();
                if (m_isFromLegacy)
                {
                    SPBAssessmentMethods.AddRange(GetAssessmentMethodForPurview());
                }
                else
                {
                    SPBAssessmentMethods.AddRange(GetAssessmentMethodForPanelPlate());
                }

                // This is raised by hand, since Clear and AddRange change the contents of
                // SPBAssessmentMethods without replacing the property.
                OnPropertyChanged("SPBAssessmentMethods");

                // PanelId is set only when the text parses as an integer. Otherwise it keeps its
                // earlier value.
                if (int.TryParse(drpPanelIDText, out intHelpTopicId))
                {
                    QuickBucklingData.PanelId.Value = intHelpTopicId;
                }

                QuickBucklingData.PanelType.Value = drpPanelType.AttributeName;

                QuickBucklingData.Elements = drpPanels;
                // This panel type always uses the "VSHL" method, whatever the Assessment Method
                // row says, and it throws if "VSHL" is not among the loaded methods.
                if (drpPanelType.AttributeName == "Vert. Stiff. Sideshell")
                {
                    QuickBucklingData.StrengthAssessmentMethod.Value = SPBAssessmentMethods.First(y => y.Value == "VSHL").Key;
                }
                else
                {
                    QuickBucklingData.StrengthAssessmentMethod.Value =
                         SPBAssessmentMethods.First(y => y.Value ==
                           Convert.ToString(ElementsList.First(x => x.AttributeName == "Assessment Method").AttributeValue)).Key;
                }
                // The row holds display text, so it is mapped back to its dictionary key. Several
                // fields below use the same reverse lookup against drpStf1_MaterialTypeDictionay,
                // the end-type dictionaries, drpWebOrFlangeDictionary and drpFendTopDictionary.
                QuickBucklingData.MaterialType.Value = drpStf1_MaterialTypeDictionay.First(y => y.Value == Convert.ToString(ElementsList.First(x => x.AttributeName == "Material Type").AttributeValue)).Key;
                QuickBucklingData.PanelLength.Value = Convert.ToDouble(ElementsList.First(x => x.AttributeName.Contains("a (Panel length)")).AttributeValue);
                QuickBucklingData.PanelBreadth.Value = Convert.ToDouble(ElementsList.First(x => x.AttributeName.Contains("b (Panel breadth)")).AttributeValue);
                QuickBucklingData.Thk.Value = Convert.ToDouble(ElementsList.First(x => x.AttributeName == "Panel net thickness (mm)").AttributeValue);
                QuickBucklingData.AllowBucklingUtilFactorS.Value = Convert.ToDouble(ElementsList.First(x => x.AttributeName == "Allowable Buckling Utilization Factor (S)").AttributeValue);
                QuickBucklingData.AllowBucklingUtilFactorS_D.Value = Convert.ToDouble(ElementsList.First(x => x.AttributeName == "Allowable Buckling Utilization Factor (S+D)").AttributeValue);
                // Contains also matches "Stf1 Corrosion Addition (mm)" and similar, so the first
                // matching row in list order wins. That depends on GetElementsListOrder.
                QuickBucklingData.Corrosion_Addition.Value = Convert.ToDouble(ElementsList.First(x => x.AttributeName.Contains("Corrosion Addition")).AttributeValue);
                QuickBucklingData.Direction.Value = Convert.ToString(ElementsList.First(x => x.AttributeName == "Panel Direction").AttributeValue);
                QuickBucklingData.Normal.Value = Convert.ToString(ElementsList.First(x => x.AttributeName == "Panel Normal").AttributeValue);
                QuickBucklingData.PartialSafetyFactor.Value = Convert.ToDouble(ElementsList.First(x => x.AttributeName == "S (Partial Safety Factor)").AttributeValue);
                QuickBucklingData.Flong.Value = Convert.ToDouble(ElementsList.First(x => x.AttributeName == "Flong").AttributeValue);
                // A missing radius row is stored as the text "0.00".
                if (ElementsList.Any(x => x.AttributeName.Contains("Radius")))
                {
                    QuickBucklingData.Radius.Value = Convert.ToString(ElementsList.First(x => x.AttributeName.Contains("Radius")).AttributeValue);
                }
                else
                {
                    QuickBucklingData.Radius.Value = "0.00";
                }
                if (ElementsList.Any(x => x.AttributeName == "Stf 1 Elements"))
                {
                    QuickBucklingData.Stf1_Elements.Value = Convert.ToString(ElementsList.First(x => x.AttributeName == "Stf 1 Elements").AttributeValue);
                }
                else
                {
                    QuickBucklingData.Stf1_Elements.Value = null;
                }
                if (ElementsList.Any(x => x.AttributeName == "Stf 2 Elements"))
                {
                    QuickBucklingData.Stf2_Elements.Value = Convert.ToString(ElementsList.First(x => x.AttributeName == "Stf 2 Elements").AttributeValue);
                }
                else
                {
                    QuickBucklingData.Stf2_Elements.Value = null;
                }
                if (ElementsList.Any(x => x.AttributeName == "Stf1 Material Type"))
                {
                    QuickBucklingData.Stf1_MaterialType.Value = drpStf1_MaterialTypeDictionay.First(y => y.Value == Convert.ToString(ElementsList.First(x => x.AttributeName == "Stf1 Material Type").AttributeValue)).Key;
                }
                else
                {
                    QuickBucklingData.Stf1_MaterialType.Value = null;
                }
                if (ElementsList.Any(x => x.AttributeName == "Stf2 Material Type"))
                {
                    QuickBucklingData.Stf2_MaterialType.Value = drpStf1_MaterialTypeDictionay.First(y => y.Value == Convert.ToString(ElementsList.First(x => x.AttributeName == "Stf2 Material Type").AttributeValue)).Key;
                }
                else
                {
                    QuickBucklingData.Stf2_MaterialType.Value = null;
                }
                if (ElementsList.Any(x => x.AttributeName == "Stf1 End Sniped"))
                {
                    QuickBucklingData.Stf1_End_Sniped.Value = drpStf1_EndTypeDictionay.First(y => y.Value == Convert.ToString(ElementsList.First(x => x.AttributeName == "Stf1 End Sniped").AttributeValue)).Key;
                }
                else
                {
                    QuickBucklingData.Stf1_End_Sniped.Value = null;
                }
                if (ElementsList.Any(x => x.AttributeName == "Stf2 End Sniped"))
                {
                    QuickBucklingData.Stf2_End_Sniped.Value = drpStf1_EndTypeDictionay.First(y => y.Value == Convert.ToString(ElementsList.First(x => x.AttributeName == "Stf2 End Sniped").AttributeValue)).Key;
                }
                else
                {
                    QuickBucklingData.Stf2_End_Sniped.Value = null;
                }
                if (ElementsList.Any(x => x.AttributeName == "Stf1 End Boundary"))
                {
                    QuickBucklingData.Stf1_End_Boundary.Value = drpStf2_EndTypeDictionay.First(y => y.Value == Convert.ToString(ElementsList.First(x => x.AttributeName == "Stf1 End Boundary").AttributeValue)).Key;
                }
                else
                {
                    QuickBucklingData.Stf1_End_Boundary.Value = null;
                }
                if (ElementsList.Any(x => x.AttributeName == "Stf2 End Boundary"))
                {
                    QuickBucklingData.Stf2_End_Boundary.Value = drpStf2_EndTypeDictionay.First(y => y.Value == Convert.ToString(ElementsList.First(x => x.AttributeName == "Stf2 End Boundary").AttributeValue)).Key;
                }
                else
                {
                    QuickBucklingData.Stf2_End_Boundary.Value = null;
                }
                // The Stf corrosion checks use an exact name, but rows were renamed to "...
                // Corrosion Addition (mm)". Only an exact "Stf1 Corrosion Addition" row passes
                // here.
                if (ElementsList.Any(x => x.AttributeName == "Stf1 Corrosion Addition"))
                {
                    QuickBucklingData.Stf1_Corrosion_Addition.Value = Convert.ToDouble(ElementsList.First(x => x.AttributeName.Contains("Stf1 Corrosion Addition")).AttributeValue);
                }
                else
                {
                    QuickBucklingData.Stf1_Corrosion_Addition.Value = 0.00;
                }
                if (ElementsList.Any(x => x.AttributeName == "Stf2 Corrosion Addition"))
                {
                    QuickBucklingData.Stf2_Corrosion_Addition.Value = Convert.ToDouble(ElementsList.First(x => x.AttributeName.Contains("Stf2 Corrosion Addition")).AttributeValue);
                }
                else
                {
                    QuickBucklingData.Stf2_Corrosion_Addition.Value = 0.00;
                }
                if (ElementsList.Any(x => x.AttributeName == "Stf1 Stiffener Side"))
                {
                    QuickBucklingData.Stf1_Side.Value = Convert.ToString(ElementsList.First(x => x.AttributeName == "Stf1 Stiffener Side").AttributeValue);
                }
                else
                {
                    QuickBucklingData.Stf1_Side.Value = null;
                }
                if (ElementsList.Any(x => x.AttributeName == "Stf2 Stiffener Side"))
                {
                    QuickBucklingData.Stf2_Side.Value = Convert.ToString(ElementsList.First(x => x.AttributeName == "Stf2 Stiffener Side").AttributeValue);
                }
                else
                {
                    QuickBucklingData.Stf2_Side.Value = null;
                }
                if (ElementsList.Any(x => x.AttributeName == "Web or Flange"))
                {
                    QuickBucklingData.Stf_Type.Value = drpWebOrFlangeDictionary.First(y => y.Value == Convert.ToString(ElementsList.First(x => x.AttributeName == "Web or Flange").AttributeValue)).Key;
                }
                else
                {
                    QuickBucklingData.Stf_Type.Value = null;
                }
                if (ElementsList.Any(x => x.AttributeName == "fend_top"))
                {
                    // fend values are trimmed before the reverse lookup, and both fend_top and
                    // fend_btm map through drpFendTopDictionary.
                    QuickBucklingData.Fend_Top.Value = drpFendTopDictionary.First(y => y.Value == Convert.ToString(ElementsList.First(x => x.AttributeName == "fend_top").AttributeValue).Trim()).Key;
                }
                else
                {
                    QuickBucklingData.Fend_Top.Value = null;
                }
                if (ElementsList.Any(x => x.AttributeName == "fend_btm"))
                {
                    QuickBucklingData.FEnd_Btm.Value = drpFendTopDictionary.First(y => y.Value == Convert.ToString(ElementsList.First(x => x.AttributeName == "fend_btm").AttributeValue).Trim()).Key;
                }
                else
                {
                    QuickBucklingData.FEnd_Btm.Value = null;
                }
                if (ElementsList.Any(x => x.AttributeName == "Ftran"))
                {
                    QuickBucklingData.Ftran.Value = Convert.ToDouble(ElementsList.First(x => x.AttributeName == "Ftran").AttributeValue);
                }
                else
                {
                    QuickBucklingData.Ftran.Value = 0.00;
                }
                if (ElementsList.Any(x => x.AttributeName == "Stiffener Profile"))
                {
                    // A profile row with a null value stores null instead of attempting the
                    // lookup.
                    if (ElementsList.First(x => x.AttributeName == "Stiffener Profile").AttributeValue != null)
                    {
                        QuickBucklingData.Stf_ProfileName.Value = drpStfProfileDictionay.First(y => y.Value == Convert.ToString(ElementsList.First(x => x.AttributeName == "Stiffener Profile").AttributeValue)).Key;
                    }
                    else
                    {
                        QuickBucklingData.Stf_ProfileName.Value = null;
                    }
                }
                else
                {
                    QuickBucklingData.Stf_ProfileName.Value = null;
                }
                if (ElementsList.Any(x => x.AttributeName == "End Sniped"))
                {
                    QuickBucklingData.End_Sniped.Value = drpStf1_EndTypeDictionay.First(y => y.Value == Convert.ToString(ElementsList.First(x => x.AttributeName == "End Sniped").AttributeValue)).Key;
                }
                else
                {
                    QuickBucklingData.End_Sniped.Value = null;
                }
                if (ElementsList.Any(x => x.AttributeName == "End Boundary"))
                {
                    QuickBucklingData.End_Boundary.Value = drpStf2_EndTypeDictionay.First(y => y.Value == Convert.ToString(ElementsList.First(x => x.AttributeName == "End Boundary").AttributeValue)).Key;
                }
                else
                {
                    QuickBucklingData.End_Boundary.Value = null;
                }
            }
            catch (Exception exShowDetail)
            {
                // Rethrowing this way resets the stack trace to this method.
                throw exShowDetail;
            }
        }
    }
}
