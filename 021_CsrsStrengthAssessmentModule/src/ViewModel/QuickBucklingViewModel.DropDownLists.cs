/*
 * Builds the lookup data behind the quick buckling input form: key/value option lists for the
 * drop-downs, a map from attribute key to control kind, a list pairing attribute keys with their
 * option lists, and the attribute collections for each form section. FillDropDownLists assigns
 * each of these fields a newly created collection, so calling it again discards what an earlier
 * call built. Two results depend on the project's applied rule version: the "Sniped at one end"
 * option from July_2018 on, and the ltor attribute from July_2021 on. RefreshAttributeValues is
 * called only after every section collection exists.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Data;
using System.Linq;
using System.Windows;
using Csrs.Common.Base;
using Csrs.DataModelEntities;
using System.Windows.Documents;

using System.Windows.Controls;
using Infragistics.Documents.Excel;
using Csrs.Common.CommonEntities.Enumeration;


using ControlType = Csrs.StrengthAssessmentModule.ViewModel.PanelOpeningViewModel.ControlType;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class QuickBucklingViewModel : BaseViewModel
    {
        /// <summary>
        /// Populates all option lists, lookup tables and section attribute collections in one pass.
        /// Order matters within it: each option list is created before m_IdToItemsSourceList stores
        /// it, and RefreshAttributeValues runs last.
        /// </summary>
        private void FillDropDownLists()
        {
            // A new collection each call, so entries from an earlier call never pile up.
            commonAttributes = new ObservableCollection<Attribute>();

            #region Fill common attributes
            // The common attributes use keys "1000" to "1006". Stiffener Profile ("1001") is added
            // before Stiffener Side ("1000"), so collection order is not key order.
            Attribute stiffenerProfile = new Attribute("Stiffener Profile");
            stiffenerProfile.SetKey("1001");
            commonAttributes.Add(stiffenerProfile);

            Attribute stiffenerSide = new Attribute("Stiffener Side");
            stiffenerSide.SetKey("1000");
            commonAttributes.Add(stiffenerSide);

            Attribute corrosionAddition = new Attribute("Corrosion Addition");
            corrosionAddition.SetKey("1002");
            commonAttributes.Add(corrosionAddition);

            Attribute materialType = new Attribute("Material Type");
            materialType.SetKey("1003");
            commonAttributes.Add(materialType);

            Attribute endSniped = new Attribute("End Sniped");
            endSniped.SetKey("1004");
            commonAttributes.Add(endSniped);

            Attribute endBoundary = new Attribute("End Boundary");
            endBoundary.SetKey("1005");
            commonAttributes.Add(endBoundary);

            // Of these common keys, only "1001", "1003", "1004" and "1005" also appear in
            // m_ControlTypeToIdDictionary and m_IdToItemsSourceList. A lookup there for "1000",
            // "1002" or "1006" finds no entry.
            Attribute s = new Attribute("S");
            s.SetKey("1006");
            commonAttributes.Add(s);
            #endregion


            #region Stiffener Profile and Stiffener Side List
            // Each pair holds a string code as Key and display text as Value. The codes run "1" to
            // "7", so a selection made in the UI is stored as one of those strings.
            stifferProfileNSideItemsSource = new List<KeyValuePair<string, string>>();
            stifferProfileNSideItemsSource.Add(new KeyValuePair<string, string>("1", "SP-A"));
            stifferProfileNSideItemsSource.Add(new KeyValuePair<string, string>("2", "SP-B"));
            stifferProfileNSideItemsSource.Add(new KeyValuePair<string, string>("3", "UP-A"));
            stifferProfileNSideItemsSource.Add(new KeyValuePair<string, string>("4", "UP-B"));
            stifferProfileNSideItemsSource.Add(new KeyValuePair<string, string>("5", "CBHD"));
            stifferProfileNSideItemsSource.Add(new KeyValuePair<string, string>("6", "VSHL"));
            stifferProfileNSideItemsSource.Add(new KeyValuePair<string, string>("7", "SIDE FRAME"));
            #endregion


            #region Corrosion Addition Options
            // Uses the same codes and texts as the first four stiffener profile entries ("1" to
            // "4").
            corrosionAdditionItemsSource = new List<KeyValuePair<string, string>>();
            corrosionAdditionItemsSource.Add(new KeyValuePair<string, string>("1", "SP-A"));
            corrosionAdditionItemsSource.Add(new KeyValuePair<string, string>("2", "SP-B"));
            corrosionAdditionItemsSource.Add(new KeyValuePair<string, string>("3", "UP-A"));
            corrosionAdditionItemsSource.Add(new KeyValuePair<string, string>("4", "UP-B"));
            #endregion


            #region IMK Options
            // Codes here start at "0": "0" is Web and "1" is Flange. This list serves key "14"
            // (Web or Flange).
            imkItemsSource = new List<KeyValuePair<string, string>>();
            imkItemsSource.Add(new KeyValuePair<string, string>("0", "Web"));
            imkItemsSource.Add(new KeyValuePair<string, string>("1", "Flange"));
            #endregion


            #region End Boundary
            // This single list instance backs both key "15" and key "16" (fend_top and fend_btm),
            // so any change to it shows up in both drop-downs.
            endBoundaryItemsSource = new List<KeyValuePair<string, string>>();
            endBoundaryItemsSource.Add(new KeyValuePair<string, string>("0", "Pin"));
            endBoundaryItemsSource.Add(new KeyValuePair<string, string>("1", "Fix"));
            #endregion


            #region Web Stiffener End Boundary Condition
            // Backs keys "1005" and "19". Two of the display texts end with a trailing space, so a
            // match on the Value text must include that space.
            webEndBoundaryItemsSource = new List<KeyValuePair<string, string>>();
            webEndBoundaryItemsSource.Add(new KeyValuePair<string, string>("0", "Both Ends Fixed"));
            webEndBoundaryItemsSource.Add(new KeyValuePair<string, string>("1", "Both ends simply supported "));
            webEndBoundaryItemsSource.Add(new KeyValuePair<string, string>("2", "One end fixed and one end simply supported "));
            #endregion


            #region End Snipes
            // Shared by keys "1004" and "20", so the rule-version check below affects both
            // drop-downs.
            endSnipesItemsSource = new List<KeyValuePair<string, string>>();
            endSnipesItemsSource.Add(new KeyValuePair<string, string>("0", "Continuous"));
            endSnipesItemsSource.Add(new KeyValuePair<string, string>("1", "Sniped at both ends"));

            // The applied rule version is an enum and is compared by order. For example, a project
            // at July_2018 or later gets three options (codes "0", "1", "2"), while an earlier
            // project gets only "0" and "1".
            if (Csrs.DataModelModule.ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2018)
            {
                endSnipesItemsSource.Add(new KeyValuePair<string, string>("2", "Sniped at one end"));
            }
            #endregion


            #region Material Type
            // Material codes run "1" to "6". The same list backs plate material (key "11") and
            // common material (key "1003").
            materialTypeOptionsItemsSource = new List<KeyValuePair<string, string>>();
            materialTypeOptionsItemsSource.Add(new KeyValuePair<string, string>("1", "MILD"));
            materialTypeOptionsItemsSource.Add(new KeyValuePair<string, string>("2", "HT27"));
            materialTypeOptionsItemsSource.Add(new KeyValuePair<string, string>("3", "HT32"));
            materialTypeOptionsItemsSource.Add(new KeyValuePair<string, string>("4", "HT34"));
            materialTypeOptionsItemsSource.Add(new KeyValuePair<string, string>("5", "HT36"));
            materialTypeOptionsItemsSource.Add(new KeyValuePair<string, string>("6", "HT40"));
            #endregion


            #region Reduction Factor Options
            // Created but left empty here, so anything bound to it shows no options until
            // something else fills it.
            reductionFactorOptionsItemsSource = new List<KeyValuePair<string, string>>();
            #endregion


            #region Control type dictionary
            // Maps each attribute key to the kind of control that edits it. Dictionary.Add throws
            // ArgumentException on a repeated key, so each key may appear only once. Keys are
            // compared as exact strings, so "2" and "02" are different keys.
            m_ControlTypeToIdDictionary = new Dictionary<string, ControlType>();
            m_ControlTypeToIdDictionary.Add("2", ControlType.TextBox); //Panel Length
            m_ControlTypeToIdDictionary.Add("3", ControlType.TextBox); //Panel Breadth
            m_ControlTypeToIdDictionary.Add("4", ControlType.TextBox); //Panel Direction
            m_ControlTypeToIdDictionary.Add("5", ControlType.TextBox); //Panel Normal
            m_ControlTypeToIdDictionary.Add("6", ControlType.DropDown);//Assessment Method
            m_ControlTypeToIdDictionary.Add("7", ControlType.TextBox); //Allowable Buckling Utilization Factor (S)
            m_ControlTypeToIdDictionary.Add("8", ControlType.TextBox); //Allowable Buckling Utilization Factor (S+D)
            m_ControlTypeToIdDictionary.Add("9", ControlType.TextBox); //Panel Net Thickness
            m_ControlTypeToIdDictionary.Add("10", ControlType.TextBox); //Corrosion Addition
            m_ControlTypeToIdDictionary.Add("11", ControlType.DropDown);//Material Type
            m_ControlTypeToIdDictionary.Add("12", ControlType.TextBox); //Partial Safety Factor
            m_ControlTypeToIdDictionary.Add("13", ControlType.TextBox); //Radius
            m_ControlTypeToIdDictionary.Add("14", ControlType.DropDown);//Web or Flange
            m_ControlTypeToIdDictionary.Add("15", ControlType.DropDown);//fend_top
            m_ControlTypeToIdDictionary.Add("16", ControlType.DropDown);//fend_btm
            m_ControlTypeToIdDictionary.Add("17", ControlType.TextBox); //Ftran
            m_ControlTypeToIdDictionary.Add("18", ControlType.DropDown);//Stiffener Profile
            m_ControlTypeToIdDictionary.Add("19", ControlType.DropDown);//End Boundary
            m_ControlTypeToIdDictionary.Add("20", ControlType.DropDown);//End Sniped
            m_ControlTypeToIdDictionary.Add("21", ControlType.TextBox); //Flong
            // The common attribute keys sit next to the form keys. "1001", "1003", "1004" and
            // "1005" are all drop-downs.
            m_ControlTypeToIdDictionary.Add("1001", ControlType.DropDown);//Stiffener Profile
            m_ControlTypeToIdDictionary.Add("1003", ControlType.DropDown);//Material Type
            m_ControlTypeToIdDictionary.Add("1004", ControlType.DropDown);//EndSniped
            m_ControlTypeToIdDictionary.Add("1005", ControlType.DropDown);//EndBoundary
            // Key "23" is always registered as a TextBox, even for rule versions where the ltor
            // attribute is removed from the section below.
            m_ControlTypeToIdDictionary.Add("23", ControlType.TextBox); //ltor, Form Version 8
            #endregion


            #region Id to list source
            // A List of pairs rather than a dictionary, so a repeated key would not throw, and
            // finding a key takes a linear scan. Each Value is a reference to the option list
            // object itself, not a copy. For example, the third end-snipe option added above is
            // visible through both "1004" and "20".
            m_IdToItemsSourceList = new List<KeyValuePair<string, List<KeyValuePair<string, string>>>>();
            // Key "6" is the Assessment Method drop-down (see the control type map). It is paired
            // here with the stiffener profile list.
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("6", stifferProfileNSideItemsSource));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("11", materialTypeOptionsItemsSource));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("14", imkItemsSource));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("15", endBoundaryItemsSource));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("16", endBoundaryItemsSource));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("1003", materialTypeOptionsItemsSource));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("1004", endSnipesItemsSource));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("1005", webEndBoundaryItemsSource));
            // Stores whatever list stiffenerProfileItemsSource refers to when this line runs.
            // Later changes to that list object show through here, but reassigning the field
            // afterwards does not change this entry.
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("1001", stiffenerProfileItemsSource));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("18", stiffenerProfileItemsSource));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("19", webEndBoundaryItemsSource));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("20", endSnipesItemsSource));
            #endregion


            #region Assessment Method Options
            // The codes are not in ascending order: "-1" comes first as Reduction Factor (C), then
            // "1" and "0". Display order follows the order in which the entries are added.
            assessmentMethodOptionsItemsSource = new List<KeyValuePair<string, string>>();
            assessmentMethodOptionsItemsSource.Add(new KeyValuePair<string, string>("-1", "Reduction Factor (C)"));
            assessmentMethodOptionsItemsSource.Add(new KeyValuePair<string, string>("1", "General Application"));
            assessmentMethodOptionsItemsSource.Add(new KeyValuePair<string, string>("0", "Curved Single Field"));
            #endregion

            #region Message Service Handling For Form Version 8

            // These message type options carry only a name. No key is set on them, unlike the
            // section attributes.
            currentMessageTypeOptionsFormVersion = new ObservableCollection<Attribute>();
            currentMessageTypeOptionsFormVersion.Add(new Attribute("Common Attributes"));
            currentMessageTypeOptionsFormVersion.Add(new Attribute("EPP"));
            currentMessageTypeOptionsFormVersion.Add(new Attribute("Corrugated BHD"));
            currentMessageTypeOptionsFormVersion.Add(new Attribute("Vert. Stiff. Sideshell"));
            currentMessageTypeOptionsFormVersion.Add(new Attribute("Side Frame"));


            // Each attribute has four parts: a key that must match an entry in
            // m_ControlTypeToIdDictionary, a short label code, a display label made of <S>/<U>
            // tagged segments, and an optional tooltip-style tag. The collection keeps the order
            // in which items are added.
            panelStiffenerSectionFormVersion8 = new ObservableCollection<Attribute>();

            // Key "2" maps to a TextBox, so the panel length is typed in rather than picked from a
            // list.
            Attribute panelLength = new Attribute("a (Panel length) (mm)");
            panelLength.SetKey("2");
            panelLength.SetLabel("LENGTH");
            panelLength.SetDisplayLabel("<S>a</S>");
            panelLength.SetTag("For curved panel, this is the length of side parallel to cylindrical axis. For other panels, length of longer side of plate panel");
            panelStiffenerSectionFormVersion8.Add(panelLength);
            
            Attribute panelBreadth = new Attribute("b (Panel breadth) (mm)");
            panelBreadth.SetKey("3");
            panelBreadth.SetLabel("BREADTH");
            panelBreadth.SetDisplayLabel("<S>b</S>");
            panelBreadth.SetTag("Length of shorter side of plate panel");
            panelStiffenerSectionFormVersion8.Add(panelBreadth);
            
            // The direction and normal (keys "4" and "5") are TextBox entries as well, even though
            // they describe vectors.
            Attribute panelDirection = new Attribute("Panel Direction");
            panelDirection.SetKey("4");
            panelDirection.SetLabel("DIR");
            panelDirection.SetDisplayLabel("<S>Direction</S>");
            panelDirection.SetTag("Unit vector along longer side of idealized panel. However for curved panel, this is parallel to the axis of cylinder.");
            panelStiffenerSectionFormVersion8.Add(panelDirection);
            
            Attribute panelNormal = new Attribute("Panel Normal");
            panelNormal.SetKey("5");
            panelNormal.SetLabel("NORMAL");
            panelNormal.SetDisplayLabel("<S>Normal</S>");
            panelStiffenerSectionFormVersion8.Add(panelNormal);
            
            // Key "6" is the only drop-down in this section apart from Material Type (key "11").
            Attribute assesmentMethod = new Attribute("Assessment Method");
            assesmentMethod.SetKey("6");
            assesmentMethod.SetLabel("BUCKMET");
            assesmentMethod.SetDisplayLabel("<S>Assessment Method</S>");
            assesmentMethod.SetTag("Additionally, EPPs will be checked against curved panel criteria if R/tp <= 2500");
            panelStiffenerSectionFormVersion8.Add(assesmentMethod);
            
            // In the display labels, the η symbol is split into <S> and <U> segments, for example
            // "<S>η</S><U>all</U><S>(S)</S>".
            Attribute pss = new Attribute("Allowable Buckling Utilization Factor (S)");
            pss.SetKey("7");
            pss.SetLabel("PS");
            pss.SetDisplayLabel("<S>η</S><U>all</U><S>(S)</S>");
            pss.SetTag("Allowable Buckling Utilization Factor (S)");
            panelStiffenerSectionFormVersion8.Add(pss);

            Attribute psd = new Attribute("Allowable Buckling Utilization Factor (S+D)");
            psd.SetKey("8");
            psd.SetLabel("PSD");
            psd.SetDisplayLabel("<S>η</S><U>all</U><S>(S+D)</S>");
            psd.SetTag("Allowable Buckling Utilization Factor (S+D)");
            panelStiffenerSectionFormVersion8.Add(psd);

            Attribute pltThk = new Attribute("Panel net thickness (mm)");
            pltThk.SetKey("9");
            pltThk.SetLabel("PLTTHK");
            pltThk.SetDisplayLabel("<S>t</S><U>net</U><S></S>");
            panelStiffenerSectionFormVersion8.Add(pltThk);

            Attribute pltCor = new Attribute("Corrosion Addition (mm)");
            pltCor.SetKey("10");
            pltCor.SetLabel("PLTCOR");
            pltCor.SetDisplayLabel("<S>Corrosion Addition</S>");
            panelStiffenerSectionFormVersion8.Add(pltCor);
            
            Attribute pltMat = new Attribute("Material Type");
            pltMat.SetKey("11");
            pltMat.SetLabel("PLTMAT");
            pltMat.SetDisplayLabel("<S>Material Type</S>");
            panelStiffenerSectionFormVersion8.Add(pltMat);

            // Flong (key "21") is added between Material Type ("11") and Partial Safety Factor
            // ("12"). The section's display order therefore differs from its key order.
            Attribute flong = new Attribute("Flong");
            flong.SetKey("21");
            flong.SetLabel("FLONG");
            flong.SetDisplayLabel("<S>F</S><U>long</U><S></S>");
            flong.SetTag("Correction factor");
            panelStiffenerSectionFormVersion8.Add(flong);

            Attribute parSafeFactor = new Attribute("S (Partial Safety Factor)");
            parSafeFactor.SetKey("12");
            parSafeFactor.SetLabel("PARSAFFAC");
            parSafeFactor.SetDisplayLabel("<S>S</S>");
            parSafeFactor.SetTag("Partial Safety Factor");
            panelStiffenerSectionFormVersion8.Add(parSafeFactor);


            // For July_2021 or later, ltor is appended after the Partial Safety Factor. The Any
            // check keeps key "23" from being added twice. For example, a July_2021 project ends
            // with 13 attributes here, and an earlier one ends with 12.
            if (Csrs.DataModelModule.ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2021)
            {
                if (!panelStiffenerSectionFormVersion8.Any(x => x.GetKey() == "23"))
                {
                    Attribute ltors = new Attribute("ltor");
                    ltors.SetKey("23");
                    ltors.SetLabel("LTOR");
                    ltors.SetDisplayLabel("<S>l</S><U>tor</U><S></S>");
                    ltors.SetTag("ltor");
                    panelStiffenerSectionFormVersion8.Add(ltors);
                }
            }

            // This condition is the exact complement of the one above, so exactly one of the two
            // branches runs on each call.
            if (Csrs.DataModelModule.ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2021)
            {
                if (panelStiffenerSectionFormVersion8.Any(x => x.GetKey() == "23"))
                {
                    // Calling First after Any cannot throw, because a match is known to exist.
                    // Only the first attribute with key "23" is removed.
                    panelStiffenerSectionFormVersion8.Remove(panelStiffenerSectionFormVersion8.Where(x => x.GetKey() == "23").First());
                }
            }
            
            
            // This section holds only Radius (key "13"), a TextBox.
            currentInformationFormVersion8 = new ObservableCollection<Attribute>();
            
            Attribute radius = new Attribute("Radius (mm)");
            radius.SetKey("13");
            radius.SetLabel("RADIUS");
            radius.SetDisplayLabel("<S>Radius</S>");
            radius.SetTag("EPPs with R/tp <= 2500 will will also be checked against curved panel buckling criteria.");
            currentInformationFormVersion8.Add(radius);
            
            // Web or Flange, fend_top and fend_btm are all drop-downs. Their option lists come
            // from keys "14", "15" and "16" in m_IdToItemsSourceList.
            envelopingPlatePanelFormVersion8 = new ObservableCollection<Attribute>();
            
            Attribute webFlange = new Attribute("Web or Flange");
            webFlange.SetKey("14");
            webFlange.SetLabel("WEBFLANGE");
            webFlange.SetDisplayLabel("<S>Web or Flange</S>");
            envelopingPlatePanelFormVersion8.Add(webFlange);
            
            Attribute fendTop = new Attribute("fend_top");
            fendTop.SetKey("15");
            fendTop.SetLabel("FEND_TOP");
            fendTop.SetDisplayLabel("<S>f</S><U>end_top</U><S></S>");
            envelopingPlatePanelFormVersion8.Add(fendTop);

            Attribute fendBtm = new Attribute("fend_btm");
            fendBtm.SetKey("16");
            fendBtm.SetLabel("FEND_BTM");
            fendBtm.SetDisplayLabel("<S>f</S><U>end_btm</U><S></S>");
            envelopingPlatePanelFormVersion8.Add(fendBtm);
            
            
            // Unlike the attributes in the other sections, these three never call SetLabel. They
            // use keys "18" to "20", which pair with the stiffener profile, web end boundary and
            // end snipe lists.
            stiffenerSectionFormVersion8 = new ObservableCollection<Attribute>();
            
            Attribute stiffenerProfile1 = new Attribute("Stiffener Profile");
            stiffenerProfile1.SetKey("18");
            stiffenerProfile1.SetDisplayLabel("<S>Stiffener Profile</S>");
            stiffenerSectionFormVersion8.Add(stiffenerProfile1);
            
            Attribute stiffenerEndBoundary = new Attribute("End Boundary");
            stiffenerEndBoundary.SetKey("19");
            stiffenerEndBoundary.SetDisplayLabel("<S>End Boundary</S>");
            stiffenerSectionFormVersion8.Add(stiffenerEndBoundary);
            
            Attribute stiffenerEndSniped = new Attribute("End Sniped");
            stiffenerEndSniped.SetKey("20");
            stiffenerEndSniped.SetDisplayLabel("<S>End Sniped</S>");
            stiffenerSectionFormVersion8.Add(stiffenerEndSniped);
            
            // Ftran (key "17") is a TextBox and is the only attribute in this section.
            midPlateFormVersion8 = new ObservableCollection<Attribute>();
            
            Attribute flangeFactor = new Attribute("Ftran");
            flangeFactor.SetKey("17");
            flangeFactor.SetLabel("FTRAN");
            flangeFactor.SetDisplayLabel("<S>F</S><U>tran</U><S></S>");
            midPlateFormVersion8.Add(flangeFactor);
            
            // Runs after every section collection has been created and filled, so it can reach all
            // the attributes built above.
            RefreshAttributeValues();
            #endregion

        }
    }
}
