/*
 * Builds the attribute catalogue used by the panel-with-opening view model. FillAttributesList
 * first fills the group drop-down according to the project's ship type. It then creates one
 * Attribute collection per group, where each entry carries a string Id, an Abbreviation, a tagged
 * Note1 label and sometimes a Description. The common list also gains or loses the ltor entry
 * depending on the project's applied rule version. FillAttributeIDDictionary must run afterwards,
 * because it stores references to the collections that exist at that moment and keys them by the
 * same group names shown in the drop-down.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using Csrs.DataModelModule;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        /// <summary>
        /// Reads the project model from ModelManager twice, once for ShipType and once for
        /// RuleVersionApplied. It reassigns every group collection, so callers bound to the old
        /// instances need the new references.
        /// </summary>
        private void FillAttributesList()
        {
            AttributesList = new ObservableCollection<Attribute>();
            // EnumListInDropDownList is appended to, not cleared, so the group names always follow
            // whatever entries it already held.
            EnumListInDropDownList.Add(new Attribute(SELECT_ATTRIBUTE_GROUP));
            ShipType? shipType = ModelManager.GetProjectModel().ShipType.Value;
            // Tanker and bulk carrier produce the same three groups. Every other ship type,
            // including a null ship type (which fails both comparisons), also gets Vert. Stiff.
            // Sideshell and Side Frame.
            if (shipType?.ToShipType() == ShipType.Tanker)
            {
                EnumListInDropDownList.Add(new Attribute("Common Attributes"));
                EnumListInDropDownList.Add(new Attribute("EPP"));
                EnumListInDropDownList.Add(new Attribute("Corrugated BHD"));
            }
            else if (shipType == ShipType.BulkCarrier)
            {
                EnumListInDropDownList.Add(new Attribute("Common Attributes"));
                EnumListInDropDownList.Add(new Attribute("EPP"));
                EnumListInDropDownList.Add(new Attribute("Corrugated BHD"));
            }
            else
            {
                EnumListInDropDownList.Add(new Attribute("Common Attributes"));
                EnumListInDropDownList.Add(new Attribute("EPP"));
                EnumListInDropDownList.Add(new Attribute("Corrugated BHD"));
                EnumListInDropDownList.Add(new Attribute("Vert. Stiff. Sideshell"));
                EnumListInDropDownList.Add(new Attribute("Side Frame"));
               
            }
            // Group is a separate copy, so the removals below leave the drop-down intact. For a
            // tanker with an initially empty drop-down, the copy is [select, Common Attributes,
            // EPP, Corrugated BHD], and the two RemoveAt(0) calls leave [EPP, Corrugated BHD].
            Group = new ObservableCollection<Attribute>(EnumListInDropDownList.ToList());
            Group.RemoveAt(0); // remove instruction text
          
            Group.RemoveAt(0);
            // SortedGroup is copied before "Panel with Opening" is appended to Group, so only
            // Group contains that entry.
            SortedGroup = new ObservableCollection<Attribute>(Group);
            Group.Add(new Attribute("Panel with Opening"));
          
            // Replaces the collection created at the start of the method, so the common list is
            // built from empty here.
            AttributesList = new ObservableCollection<Attribute>();

            // Common attributes start *************************************
            Attribute attribute1 = new Attribute(SELECTSTRING);
            attribute1.Note1 = "<S>Select</S>";
            AttributesList.Add(attribute1);

            // Ids are strings, and every Id used across the five lists is distinct. Note1 wraps
            // text in <S> segments; symbols with a suffix, such as t and net, are written as
            // <S>symbol</S><U>suffix</U><S></S>.
            Attribute attribute = new Attribute("a (Panel length) (mm)");
            attribute.Id = "2";
            attribute.Abbreviation = "LENGTH";
            attribute.Note1 = "<S>a</S>";
            attribute.Description = "For curved panel, this is the length of side parallel to cylindrical axis. For other panels, length of longer side of plate panel";
            AttributesList.Add(attribute);

            Attribute attribute2 = new Attribute("b (Panel breadth) (mm)");
            attribute2.Id = "3";
            attribute2.Abbreviation = "BREADTH";
            attribute2.Note1 = "<S>b</S>";
            attribute2.Description = "Length of shorter side of plate panel";
            AttributesList.Add(attribute2);

            Attribute attribute3 = new Attribute("Panel Direction");
            attribute3.Id = "4";
            attribute3.Abbreviation = "DIR";
            attribute3.Note1 = "<S>Direction</S>";
            attribute3.Description = "Unit vector along longer side of idealized panel. However for curved panel, this is parallel to the axis of cylinder.";
            AttributesList.Add(attribute3);

            Attribute attribute4 = new Attribute("Panel Normal");
            attribute4.Id = "5";
            attribute4.Abbreviation = "NORMAL";
            attribute4.Note1 = "<S>Normal</S>";
            AttributesList.Add(attribute4);

            Attribute attribute6 = new Attribute("Assessment Method");
            attribute6.Id = "6";
            attribute6.Abbreviation = "BUCKMET";
            attribute6.Note1 = "<S>Assessment Method</S>";
            attribute6.Description = "Additionally, EPPs will be checked against curved panel criteria if R/tp <= 2500";
            AttributesList.Add(attribute6);

            Attribute attribute7 = new Attribute("Allowable Buckling Utilization Factor (S)");
            attribute7.Id = "7";
            attribute7.Abbreviation = "PS";
            attribute7.Note1 = "<S>η</S><U>all</U><S>(S)</S>";
            attribute7.Description = "Allowable Buckling Utilization Factor (S)";
            AttributesList.Add(attribute7);

            Attribute attribute8 = new Attribute("Allowable Buckling Utilization Factor (S+D)");
            attribute8.Id = "8";
            attribute8.Abbreviation = "PSD";
            attribute8.Note1 = "<S>η</S><U>all</U><S>(S+D)</S>";
            attribute8.Description = "Allowable Buckling Utilization Factor (S+D)";
            AttributesList.Add(attribute8);

            Attribute attribute9 = new Attribute("Panel net thickness (mm)");
            attribute9.Id = "9";
            attribute9.Abbreviation = "PLTTHK";
            attribute9.Note1 = "<S>t</S><U>net</U><S></S>";
            AttributesList.Add(attribute9);

            Attribute attribute10 = new Attribute("Corrosion Addition (mm)");
            attribute10.Id = "10";
            attribute10.Abbreviation = "PLTCOR";
            attribute10.Note1 = "<S>Corrosion Addition</S>";
            AttributesList.Add(attribute10);

            Attribute attribute11 = new Attribute("Material Type");
            attribute11.Id = "11";
            attribute11.Abbreviation = "PLTMAT";
            attribute11.Note1 = "<S>Material Type</S>";
            AttributesList.Add(attribute11);

            // Flong (Id 21) is added between Ids 11 and 12. The display order follows the order of
            // the Add calls, not the numeric Id.
            Attribute attribute21 = new Attribute("Flong");
            attribute21.Id = "21";
            attribute21.Abbreviation = "FLONG";
            attribute21.Note1 = "<S>F</S><U>long</U><S></S>";
            attribute21.Description = "Correction factor";
            AttributesList.Add(attribute21);

            Attribute attribute12 = new Attribute("S (Partial Safety Factor)");
            attribute12.Id = "12";
            attribute12.Abbreviation = "PARSAFFAC";
            attribute12.Note1 = "<S>S</S>";
            attribute12.Description = "Partial Safety Factor";
            AttributesList.Add(attribute12);

            // This check and the one below use >= and < against July_2021, so exactly one of them
            // runs for any applied rule version.
            if (ModelManager.GetProjectModel().RuleVersionApplied.Value >= EnumRuleVersions.July_2021)
            {
                // The Id lookup keeps ltor from being added twice.
                if (!AttributesList.Any(x => x.Id == "23"))
                {
                    Attribute attribute23 = new Attribute("ltor");
                    attribute23.Id = "23";
                    attribute23.Abbreviation = "LTOR";
                    attribute23.Note1 = "<S>l</S><U>tor</U><S></S>";
                    attribute23.Description = "ltor";
                    AttributesList.Add(attribute23);
                }
            }

            if (ModelManager.GetProjectModel().RuleVersionApplied.Value < EnumRuleVersions.July_2021)
            {
                if (AttributesList.Any(x => x.Id == "23"))
                {
                    // Removes only the first entry whose Id is "23".
                    AttributesList.Remove(AttributesList.Where(x => x.Id == "23").First());
                }
            }

            // Common attributes end *************************************

            // EPP attributes start ***************************************
            EPPList = new ObservableCollection<Attribute>();

            Attribute attribute15 = new Attribute(SELECTSTRING);
            attribute15.Note1 = "<S>Select</S>";
            EPPList.Add(attribute15);

            // The EPP group holds a single real attribute after its placeholder.
            Attribute attribute13 = new Attribute("Radius (mm)");
            attribute13.Id = "13";
            attribute13.Abbreviation = "RADIUS";
            attribute13.Note1 = "<S>Radius</S>";
            attribute13.Description = "EPPs with R/tp <= 2500 will will also be checked against curved panel buckling criteria.";
            EPPList.Add(attribute13);
            // EPP attributes end ***************************************

            // Corrugated BHD attributes start *************************************
            CorrugatedBHDList = new ObservableCollection<Attribute>();

            Attribute attribute16 = new Attribute(SELECTSTRING);
            attribute16.Note1 = "<S>Select</S>";
            CorrugatedBHDList.Add(attribute16);

            // The corrugated bulkhead attributes use Ids 14 to 16.
            Attribute attribute14 = new Attribute("Web or Flange");
            attribute14.Id = "14";
            attribute14.Abbreviation = "WEBFLANGE";
            attribute14.Note1 = "<S>Web or Flange</S>";
            CorrugatedBHDList.Add(attribute14);

            Attribute attribute17 = new Attribute("fend_top");
            attribute17.Id = "15";
            attribute17.Abbreviation = "FEND_TOP";
            attribute17.Note1 = "<S>f</S><U>end_top</U><S></S>";
            CorrugatedBHDList.Add(attribute17);

            Attribute attribute18 = new Attribute("fend_btm");
            attribute18.Id = "16";
            attribute18.Abbreviation = "FEND_BTM";
            attribute18.Note1 = "<S>f</S><U>end_btm</U><S></S>";
            CorrugatedBHDList.Add(attribute18);
            // Corrugated BHD attributes end *************************************

            // Side Frame attributes start *************************************
            SideFrameList = new ObservableCollection<Attribute>();

            Attribute attribute19 = new Attribute(SELECTSTRING);
            attribute19.Note1 = "<S>Select</S>";
            SideFrameList.Add(attribute19);

            // Side Frame entries set Id and Note1 but no Abbreviation, unlike the other groups.
            Attribute attribute41 = new Attribute("Stiffener Profile");
            attribute41.Id = "18";
            attribute41.Note1 = "<S>Stiffener Profile</S>";
            SideFrameList.Add(attribute41);

            Attribute attribute42 = new Attribute("End Boundary");
            attribute42.Id = "19";
            attribute42.Note1 = "<S>End Boundary</S>";
            SideFrameList.Add(attribute42);

            Attribute attribute43 = new Attribute("End Sniped");
            attribute43.Id = "20";
            attribute43.Note1 = "<S>End Sniped</S>";
            SideFrameList.Add(attribute43);
            // Side Frame attributes end *************************************

            // Vert. Stiff. Sideshell attributes start *************************************
            VertStiffSideshell = new ObservableCollection<Attribute>();

            Attribute attribute20 = new Attribute(SELECTSTRING);
            attribute20.Note1 = "<S>Select</S>";
            VertStiffSideshell.Add(attribute20);

            // Ftran takes Id 17, which falls between the corrugated Ids (14–16) and the side frame
            // Ids (18–20).
            Attribute attribute22 = new Attribute("Ftran");
            attribute22.Id = "17";
            attribute22.Abbreviation = "FTRAN";
            attribute22.Note1 = "<S>F</S><U>tran</U><S></S>";
            VertStiffSideshell.Add(attribute22);
            // Vert. Stiff. Sideshell attributes end *************************************
        }

        /// <summary>
        /// Maps each group name to its attribute collection, so text picked from the drop-down can
        /// be used as the lookup key. It captures the current collection instances, so it has to be
        /// called after FillAttributesList; if that method runs again, the dictionary keeps the
        /// previous collections until this one is rerun.
        /// </summary>
        private void FillAttributeIDDictionary()
        {
            // A fresh dictionary is created on each call, so the five Add calls cannot hit
            // duplicate keys.
            m_AttributeIDDictionary = new Dictionary<string, ObservableCollection<Attribute>>();
            m_AttributeIDDictionary.Add("Common Attributes", AttributesList);
            m_AttributeIDDictionary.Add("EPP", EPPList);
            m_AttributeIDDictionary.Add("Corrugated BHD", CorrugatedBHDList);
            // The Side Frame and Vert. Stiff. Sideshell keys are added for every ship type, even
            // when the drop-down does not offer those groups. "Panel with Opening" has no key
            // here.
            m_AttributeIDDictionary.Add("Side Frame", SideFrameList);
            m_AttributeIDDictionary.Add("Vert. Stiff. Sideshell", VertStiffSideshell);
        }
    }
}
