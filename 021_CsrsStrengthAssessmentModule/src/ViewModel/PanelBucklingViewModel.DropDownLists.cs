/*
 * Builds the fixed option lists and attribute definitions for the panel buckling view model. Each
 * Attribute carries a repository entity id string, and the same ids key
 * m_ControlTypeToIdDictionary, which picks a text box or drop-down. They also key
 * m_IdToItemsSourceList, which supplies the option pairs for a drop-down. Several option lists are
 * shared by reference between two ids, and two entries depend on the project's applied rule
 * version, read from the project model at each check. FillDropDownLists assigns a new instance to
 * every field it fills, so a second call replaces earlier collections rather than appending to
 * them.
 */
using Csrs.Common.Base;
using Microsoft.Practices.Prism.Commands;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Csrs.CustomControls;
using Csrs.DataModelEntities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.StrengthAssessmentModule.ViewModel {
    public partial class PanelBucklingViewModel : BaseViewModel {
        /// <summary>
        /// Needs ModelManager to return a project model, because three rule-version checks read
        /// GetProjectModel().RuleVersionApplied.Value. The option lists must be assigned before
        /// m_IdToItemsSourceList is built, because that list stores whatever the fields hold at
        /// that moment; moving it higher would store null references.
        /// </summary>
        private void FillDropDownLists() {
            m_Attributes = new ObservableCollection<Attribute>();
            // Att is reused as a cursor, and a new Attribute is created before each Add, so every
            // entry is a distinct object. Adding again without a new instance would put the same
            // object in twice, and later setter calls would change both entries.
            Attribute Att = new Attribute("Stiffener Profile");
            // The repository entity name is the id used for the control and option lookups below;
            // for example 1003 maps to a drop-down fed by m_MaterialItems.
            Att.SetRepositoryEntityName("1001");
            m_Attributes.Add(Att);

            Att = new Attribute("Stiffener Side");
            Att.SetRepositoryEntityName("1000");
            m_Attributes.Add(Att);

            Att = new Attribute("Corrosion Addition");
            Att.SetRepositoryEntityName("1002");
            m_Attributes.Add(Att);

            Att = new Attribute("Material Type");
            Att.SetRepositoryEntityName("1003");
            m_Attributes.Add(Att);

            Att = new Attribute("End Sniped");
            Att.SetRepositoryEntityName("1004");
            m_Attributes.Add(Att);

            Att = new Attribute("End Boundary");
            Att.SetRepositoryEntityName("1005");
            m_Attributes.Add(Att);

            Att = new Attribute("S");
            Att.SetRepositoryEntityName("1006");
            m_Attributes.Add(Att);

            // Each option is a pair of a string key and display text. Keys in this list run 1 to
            // 7, while the side, boundary and snipe lists below start at 0.
            m_PanelTypeItems = new List<KeyValuePair<string, string>>();
            m_PanelTypeItems.Add(new KeyValuePair<string, string>("1", "SP-A"));
            m_PanelTypeItems.Add(new KeyValuePair<string, string>("2", "SP-B"));
            m_PanelTypeItems.Add(new KeyValuePair<string, string>("3", "UP-A"));
            m_PanelTypeItems.Add(new KeyValuePair<string, string>("4", "UP-B"));
            m_PanelTypeItems.Add(new KeyValuePair<string, string>("5", "CBHD"));
            m_PanelTypeItems.Add(new KeyValuePair<string, string>("6", "VSHL"));
            m_PanelTypeItems.Add(new KeyValuePair<string, string>("7", "SIDE FRAME"));

            // Holds the same first four entries as the panel type list but is a separate instance,
            // so adding an option to one does not change the other.
            m_StiffenerTypeItems = new List<KeyValuePair<string, string>>();
            m_StiffenerTypeItems.Add(new KeyValuePair<string, string>("1", "SP-A"));
            m_StiffenerTypeItems.Add(new KeyValuePair<string, string>("2", "SP-B"));
            m_StiffenerTypeItems.Add(new KeyValuePair<string, string>("3", "UP-A"));
            m_StiffenerTypeItems.Add(new KeyValuePair<string, string>("4", "UP-B"));

            m_StiffnerSideItems = new List<KeyValuePair<string, string>>();
            m_StiffnerSideItems.Add(new KeyValuePair<string, string>("0", "Web"));
            m_StiffnerSideItems.Add(new KeyValuePair<string, string>("1", "Flange"));

            m_EndBoundaryListItems = new List<KeyValuePair<string, string>>();
            m_EndBoundaryListItems.Add(new KeyValuePair<string, string>("0", "Pin"));
            m_EndBoundaryListItems.Add(new KeyValuePair<string, string>("1", "Fix"));

            m_FlangeProVariableTitleItems = new List<KeyValuePair<string, string>>();
            m_FlangeProVariableTitleItems.Add(new KeyValuePair<string, string>("0", "Both Ends Fixed"));
            m_FlangeProVariableTitleItems.Add(new KeyValuePair<string, string>("1", "Both ends simply supported "));
            m_FlangeProVariableTitleItems.Add(new KeyValuePair<string, string>("2", "One end fixed and one end simply supported "));

            m_EndSnipeListItems = new List<KeyValuePair<string, string>>();
            m_EndSnipeListItems.Add(new KeyValuePair<string, string>("0", "Continuous"));
            m_EndSnipeListItems.Add(new KeyValuePair<string, string>("1", "Sniped at both ends"));

            // The third snipe option exists only from rule version July_2018 on. Under an older
            // version the list holds keys 0 and 1 only. This one instance serves ids 1004 and 20,
            // so both drop-downs gain or lack the option together.
            if (Csrs.DataModelModule.ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2018)
            {
                m_EndSnipeListItems.Add(new KeyValuePair<string, string>("2", "Sniped at one end"));
            }

            m_MaterialItems = new List<KeyValuePair<string, string>>();
            m_MaterialItems.Add(new KeyValuePair<string, string>("1", "MILD"));
            m_MaterialItems.Add(new KeyValuePair<string, string>("2", "HT27"));
            m_MaterialItems.Add(new KeyValuePair<string, string>("3", "HT32"));
            m_MaterialItems.Add(new KeyValuePair<string, string>("4", "HT34"));
            m_MaterialItems.Add(new KeyValuePair<string, string>("5", "HT36"));
            m_MaterialItems.Add(new KeyValuePair<string, string>("6", "HT40"));

            // Created empty; this method adds no items to it.
            m_SideLoadItems = new List<KeyValuePair<string, string>>();

            //make control type dictionary
            m_ControlTypeToIdDictionary = new Dictionary<string, ControlType>();
            // Each id may appear once here, because Dictionary.Add throws ArgumentException on a
            // duplicate key, and the throw would stop the method before the item-source list and
            // the attribute collections are built. Ids 2 to 21 and 23 cover the group attributes
            // set below, and 1001 and 1003 to 1005 cover common attributes.
            m_ControlTypeToIdDictionary.Add("2", ControlType.TextBox);
            m_ControlTypeToIdDictionary.Add("3", ControlType.TextBox);
            m_ControlTypeToIdDictionary.Add("4", ControlType.TextBox);
            m_ControlTypeToIdDictionary.Add("5", ControlType.TextBox);
            m_ControlTypeToIdDictionary.Add("6", ControlType.DropDown);
            m_ControlTypeToIdDictionary.Add("7", ControlType.TextBox);
            m_ControlTypeToIdDictionary.Add("8", ControlType.TextBox);
            m_ControlTypeToIdDictionary.Add("9", ControlType.TextBox);
            m_ControlTypeToIdDictionary.Add("10", ControlType.TextBox);
            m_ControlTypeToIdDictionary.Add("11", ControlType.DropDown);
            m_ControlTypeToIdDictionary.Add("12", ControlType.TextBox);
            m_ControlTypeToIdDictionary.Add("13", ControlType.TextBox);
            m_ControlTypeToIdDictionary.Add("14", ControlType.DropDown);
            m_ControlTypeToIdDictionary.Add("15", ControlType.DropDown);
            m_ControlTypeToIdDictionary.Add("16", ControlType.DropDown);
            m_ControlTypeToIdDictionary.Add("17", ControlType.TextBox);
            m_ControlTypeToIdDictionary.Add("18", ControlType.DropDown);
            m_ControlTypeToIdDictionary.Add("19", ControlType.DropDown);
            m_ControlTypeToIdDictionary.Add("20", ControlType.DropDown);
            m_ControlTypeToIdDictionary.Add("21", ControlType.TextBox);
            m_ControlTypeToIdDictionary.Add("1001", ControlType.DropDown);
            m_ControlTypeToIdDictionary.Add("1003", ControlType.DropDown);
            m_ControlTypeToIdDictionary.Add("1004", ControlType.DropDown);
            m_ControlTypeToIdDictionary.Add("1005", ControlType.DropDown);
            m_ControlTypeToIdDictionary.Add("23", ControlType.TextBox);

            //make item source list
            m_IdToItemsSourceList = new List<KeyValuePair<string, List<KeyValuePair<string, string>>>>();
            // Unlike the control dictionary, this is a list of pairs, so a duplicate key would not
            // throw; each id appears once. Entries hold references to the option lists, not
            // copies. Ids 11 and 1003 share m_MaterialItems, 15 and 16 share
            // m_EndBoundaryListItems, 1005 and 19 share m_FlangeProVariableTitleItems, 1001 and 18
            // share m_StiffenerTypeItems, and 1004 and 20 share m_EndSnipeListItems.
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("6", this.m_PanelTypeItems));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("11", this.m_MaterialItems));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("14", this.m_StiffnerSideItems));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("15", this.m_EndBoundaryListItems));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("16", this.m_EndBoundaryListItems));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("1003", this.m_MaterialItems));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("1004", this.m_EndSnipeListItems));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("1005", this.m_FlangeProVariableTitleItems));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("1001", this.m_StiffenerTypeItems));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("18", this.m_StiffenerTypeItems));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("19", this.m_FlangeProVariableTitleItems));
            m_IdToItemsSourceList.Add(new KeyValuePair<string, List<KeyValuePair<string, string>>>("20", this.m_EndSnipeListItems));

            // A List keeps insertion order, so the entries stay in the order -1, 1, 0 and are not
            // sorted by key.
            m_DecisionSourceList = new List<KeyValuePair<string, string>>();
            m_DecisionSourceList.Add(new KeyValuePair<string, string>("-1", "Reduction Factor (C)"));
            m_DecisionSourceList.Add(new KeyValuePair<string, string>("1", "General Application"));
            m_DecisionSourceList.Add(new KeyValuePair<string, string>("0", "Curved Single Field"));
            //make for attribute lists
            m_AttributeTitles = new ObservableCollection<Attribute>();
            // These title Attributes get no repository id, so they match no control type or option
            // list.
            m_AttributeTitles.Add(new Attribute("Common Attributes"));
            m_AttributeTitles.Add(new Attribute("EPP"));
            m_AttributeTitles.Add(new Attribute("Corrugated BHD"));
            m_AttributeTitles.Add(new Attribute("Vert. Stiff. Sideshell"));
            m_AttributeTitles.Add(new Attribute("Side Frame"));
            //EPP
            m_Epp_Attributes = new ObservableCollection<Attribute>();
            // Each EPP attribute sets an id for the lookups, an attribute path string, and a BOF
            // format name written in S and U tag markup; some also set a description. Panel
            // length, id 2, maps to a text box and has no item source.
            Att = new Attribute("a (Panel length) (mm)");
            Att.SetRepositoryEntityName("2");
            Att.SetAttributePath("LENGTH");
            Att.SetBOFFormatName("<S>a</S>");
            Att.SetDescription("For curved panel, this is the length of side parallel to cylindrical axis. For other panels, length of longer side of plate panel");
            m_Epp_Attributes.Add(Att);
            Att = new Attribute("b (Panel breadth) (mm)");
            Att.SetRepositoryEntityName("3");
            Att.SetAttributePath("BREADTH");
            Att.SetBOFFormatName("<S>b</S>");
            Att.SetDescription("Length of shorter side of plate panel");
            m_Epp_Attributes.Add(Att);
            Att = new Attribute("Panel Direction");
            Att.SetRepositoryEntityName("4");
            Att.SetAttributePath("DIR");
            Att.SetBOFFormatName("<S>Direction</S>");
            Att.SetDescription("Unit vector along longer side of idealized panel. However for curved panel, this is parallel to the axis of cylinder.");
            m_Epp_Attributes.Add(Att);
            Att = new Attribute("Panel Normal");
            Att.SetRepositoryEntityName("5");
            Att.SetAttributePath("NORMAL");
            Att.SetBOFFormatName("<S>Normal</S>");
            m_Epp_Attributes.Add(Att);
            Att = new Attribute("Assessment Method");
            // Id 6 is a drop-down fed by m_PanelTypeItems, so it offers the seven keys 1 to 7.
            Att.SetRepositoryEntityName("6");
            Att.SetAttributePath("BUCKMET");
            Att.SetBOFFormatName("<S>Assessment Method</S>");
            Att.SetDescription("Additionally, EPPs will be checked against curved panel criteria if R/tp <= 2500");
            m_Epp_Attributes.Add(Att);
            Att = new Attribute("Allowable Buckling Utilization Factor (S)");
            Att.SetRepositoryEntityName("7");
            Att.SetAttributePath("PS");
            Att.SetBOFFormatName("<S>η</S><U>all</U><S>(S)</S>");
            Att.SetDescription("Allowable Buckling Utilization Factor (S)");
            m_Epp_Attributes.Add(Att);
            Att = new Attribute("Allowable Buckling Utilization Factor (S+D)");
            Att.SetRepositoryEntityName("8");
            Att.SetAttributePath("PSD");
            Att.SetBOFFormatName("<S>η</S><U>all</U><S>(S+D)</S>");
            Att.SetDescription("Allowable Buckling Utilization Factor (S+D)");
            m_Epp_Attributes.Add(Att);
            Att = new Attribute("Panel net thickness (mm)");
            Att.SetRepositoryEntityName("9");
            Att.SetAttributePath("PLTTHK");
            Att.SetBOFFormatName("<S>t</S><U>net</U><S></S>");
            m_Epp_Attributes.Add(Att);
            Att = new Attribute("Corrosion Addition (mm)");
            Att.SetRepositoryEntityName("10");
            Att.SetAttributePath("PLTCOR");
            Att.SetBOFFormatName("<S>Corrosion Addition</S>");
            m_Epp_Attributes.Add(Att);
            Att = new Attribute("Material Type");
            // Id 11 resolves to m_MaterialItems, the same list instance as common attribute 1003.
            Att.SetRepositoryEntityName("11");
            Att.SetAttributePath("PLTMAT");
            Att.SetBOFFormatName("<S>Material Type</S>");
            m_Epp_Attributes.Add(Att);
            Att = new Attribute("Flong");
            // Flong, id 21, is added before the partial safety factor, id 12, so collection order,
            // not id order, decides their position.
            Att.SetRepositoryEntityName("21");
            Att.SetAttributePath("FLONG");
            Att.SetBOFFormatName("<S>F</S><U>long</U><S></S>");
            Att.SetDescription("Correction factor");
            m_Epp_Attributes.Add(Att);

            Att = new Attribute("S (Partial Safety Factor)");
            Att.SetRepositoryEntityName("12");
            Att.SetAttributePath("PARSAFFAC");
            Att.SetBOFFormatName("<S>S</S>");
            Att.SetDescription("Partial Safety Factor");
            m_Epp_Attributes.Add(Att);

            // The ltor entry, id 23, is appended last and only from rule version July_2021 on, and
            // the Any check keeps at most one entry with that id. Id 23 is registered as a text
            // box in the control dictionary whatever the version.
            if (Csrs.DataModelModule.ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2021)
            {
                if (!m_Epp_Attributes.Any(x => x.GetRepositoryEntityName() == "23"))
                {
                    Att = new Attribute("ltor");
                    Att.SetRepositoryEntityName("23");
                    Att.SetAttributePath("LTOR");
                    Att.SetBOFFormatName("<S>l</S><U>tor</U><S></S>");
                    Att.SetDescription("ltor");
                    m_Epp_Attributes.Add(Att);
                }
            }
            // For older rule versions any id 23 entry is removed, and Where(...).First() runs only
            // after Any has found a match. With both branches, the EPP list ends with 12 entries
            // before July_2021 and 13 from then on.
            if (Csrs.DataModelModule.ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2021)
            {
                if (m_Epp_Attributes.Any(x => x.GetRepositoryEntityName() == "23"))
                {
                    m_Epp_Attributes.Remove(m_Epp_Attributes.Where(x => x.GetRepositoryEntityName() == "23").First());
                }
            }

            //Curved Panel
            m_CurvedPanel_Attributes = new ObservableCollection<Attribute>();
            // Radius, id 13, maps to a text box and has no option list.
            Att = new Attribute("Radius (mm)");
            Att.SetRepositoryEntityName("13");
            Att.SetAttributePath("RADIUS");
            Att.SetBOFFormatName("<S>Radius</S>");
            Att.SetDescription("EPPs with R/tp <= 2500 will will also be checked against curved panel buckling criteria.");
            m_CurvedPanel_Attributes.Add(Att);
            //Corrugated BHD
            m_CorrugatedBHD_Attributes = new ObservableCollection<Attribute>();
            Att = new Attribute("Web or Flange");
            // Id 14 is a drop-down fed by m_StiffnerSideItems (0 Web, 1 Flange). The fend_top and
            // fend_btm entries below, ids 15 and 16, both draw from the same Pin/Fix list.
            Att.SetRepositoryEntityName("14");
            Att.SetAttributePath("WEBFLANGE");
            Att.SetBOFFormatName("<S>Web or Flange</S>");
            m_CorrugatedBHD_Attributes.Add(Att);
            Att = new Attribute("fend_top");
            Att.SetRepositoryEntityName("15");
            Att.SetAttributePath("FEND_TOP");
            Att.SetBOFFormatName("<S>f</S><U>end_top</U><S></S>");
            m_CorrugatedBHD_Attributes.Add(Att);
            Att = new Attribute("fend_btm");
            Att.SetRepositoryEntityName("16");
            Att.SetAttributePath("FEND_BTM");
            Att.SetBOFFormatName("<S>f</S><U>end_btm</U><S></S>");
            m_CorrugatedBHD_Attributes.Add(Att);
            //Vert. Stiff. Sideshell
            m_VsSidePanel_Attributes = new ObservableCollection<Attribute>();
            //Stiffener profile
            Att = new Attribute("Stiffener Profile");
            // The three side-shell attributes set an id and a format name but no attribute path.
            // Id 18 reuses m_StiffenerTypeItems, so it offers the four profile types of common
            // attribute 1001.
            Att.SetRepositoryEntityName("18");
            Att.SetBOFFormatName("<S>Stiffener Profile</S>");
            m_VsSidePanel_Attributes.Add(Att);
            //boundaries
            Att = new Attribute("End Boundary");
            Att.SetRepositoryEntityName("19");
            Att.SetBOFFormatName("<S>End Boundary</S>");
            m_VsSidePanel_Attributes.Add(Att);

            Att = new Attribute("End Sniped");
            // Id 20 shares its snipe list with 1004, so it shows "Sniped at one end" only when the
            // July_2018 branch above added that option.
            Att.SetRepositoryEntityName("20");
            Att.SetBOFFormatName("<S>End Sniped</S>");
            m_VsSidePanel_Attributes.Add(Att);
            //side frame
            m_SideFrame_Attributes = new ObservableCollection<Attribute>();
            Att = new Attribute("Ftran");
            // Ftran, id 17, maps to a text box and is the only side-frame attribute.
            Att.SetRepositoryEntityName("17");
            Att.SetAttributePath("FTRAN");
            Att.SetBOFFormatName("<S>F</S><U>tran</U><S></S>");
            m_SideFrame_Attributes.Add(Att);
        }
    }
}
