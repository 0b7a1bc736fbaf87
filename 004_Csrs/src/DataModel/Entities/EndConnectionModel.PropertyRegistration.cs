/*
 * Registers every field of an end connection item in its constructor. The nine base values use
 * RegisterNewProperty, and the dimensions, plate thicknesses and cut-out values use
 * RegisterNewNullProperty. Each field gets a key equal to its property name, ValidateData as its
 * callback, a display name and, where given, a unit. The base and dimension attributes go to
 * backing fields and the plate and cut-out attributes go to auto-properties. The constructor
 * attaches no field-list checks.
 */
using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// The constructor of EndConnectionModel as its callers use it: the first-commit constructor ends in
    /// AddValidations, which rests on obfuscated holders (EndConnectionModel.Holder.cs, not built), so
    /// this one registers the same properties without those checks, and the lug and collar values.
    /// </summary>
    [Serializable]
    public partial class EndConnectionModel
    {
        /// <summary>
        /// Nothing runs after the registrations here, so each attribute is simply stored as it
        /// comes back from registration.
        /// </summary>
        public EndConnectionModel()
        {
            // ResourceType, RuleID and Type are registered as enum values, EndConnectionID as an
            // int and Description as a string, and none of these five has a unit.
            m_resourceType = RegisterNewProperty<ResourceType>("ResourceType", ValidateData, "ResourceType");
            m_ruleID = RegisterNewProperty<EnumRuleID>("RuleID", ValidateData, "RuleID");
            m_type = RegisterNewProperty<EndConnectionType>("Type", ValidateData, "Type");
            m_endConnectionID = RegisterNewProperty<int>("EndConnectionID", ValidateData, "EndConnectionID");
            m_description = RegisterNewProperty<String>("Description", ValidateData, "Description");
            m_flip = RegisterNewProperty<bool>("Flip", ValidateData, "flip");
            // theta is the only field measured in degrees; every field after it uses mm.
            m_theta = RegisterNewProperty<Double>("theta", ValidateData, "Soft Toe Inclination, theta", "deg");
            m_bhd = RegisterNewProperty<Double>("Bhd", ValidateData, "Bracket Heel Depth, bhd", "mm");
            m_bhda = RegisterNewProperty<Double>("Bhda", ValidateData, "Bracket Heel Depth, bhda", "mm");
            // From Dwc on, every registration goes through RegisterNewNullProperty, whose result
            // the properties below hold as NDataAttribute<Double>.
            m_dwc = RegisterNewNullProperty<Double>("Dwc", ValidateData, "dwc", "mm");
            // The keys from DW to D1 equal their property names, so nameof of such a property
            // yields its key.
            m_dw = RegisterNewNullProperty<Double>("DW", ValidateData, "Web Stiffener Depth, dw", "mm");
            m_rh = RegisterNewNullProperty<Double>("RH", ValidateData, "Web Stiffener heel radius , rh", "mm");
            m_hs = RegisterNewNullProperty<Double>("HS", ValidateData, "Web Stiffener Heel Height, hs", "mm");
            m_lh = RegisterNewNullProperty<Double>("LH", ValidateData, "Soft toe length, lh", "mm");
            m_la = RegisterNewNullProperty<Double>("LA", ValidateData, "Bracket Length(Aft of web), la", "mm");
            m_h1 = RegisterNewNullProperty<Double>("H1", ValidateData, "Toe Height At Bottom, h1", "mm");
            m_ra = RegisterNewNullProperty<Double>("RA", ValidateData, "Bracket Radius(Aft of web), ra", "mm");
            m_lf = RegisterNewNullProperty<Double>("LF", ValidateData, "Bracket Length(Forward), lf", "mm");
            m_hf = RegisterNewNullProperty<Double>("HF", ValidateData, "Bracket Height(Forward)", "mm");
            m_rf = RegisterNewNullProperty<Double>("RF", ValidateData, "Bracket Radius(Forward), rf", "mm");
            m_h3 = RegisterNewNullProperty<Double>("H3", ValidateData, "Toe Height At Bottom(Forward), h3", "mm");
            m_h4 = RegisterNewNullProperty<Double>("H4", ValidateData, "Toe Height At Top(Forward), h4", "mm");
            m_hb = RegisterNewNullProperty<Double>("HB", ValidateData, "Bracket Heel Height(Forward), hb", "mm");
            m_r1 = RegisterNewNullProperty<Double>("R1", ValidateData, "Bracket heel radius, r1", "mm");
            m_ha = RegisterNewNullProperty<Double>("HA", ValidateData, "Bracket Height(Aft), ha", "mm");
            m_h2 = RegisterNewNullProperty<Double>("H2", ValidateData, "Toe Height At Top(Aft), h2", "mm");
            m_l1 = RegisterNewNullProperty<Double>("L1", ValidateData, "Bracket Length At Bottom(Aft), l1", "mm");
            // The display text of L2 is "lat", not "l2"; any lookup must still use the key "L2".
            m_l2 = RegisterNewNullProperty<Double>("L2", ValidateData, "Bracket Length At Top Aft, lat", "mm");
            m_l3 = RegisterNewNullProperty<Double>("L3", ValidateData, "Reference Distance, l3", "mm");
            m_d1 = RegisterNewNullProperty<Double>("D1", ValidateData, "Horizontal breadth between web stiffer top and soft heel, d1", "mm");
            // The three plate thicknesses go straight into their public properties rather than
            // into backing fields.
            TWebThickness = RegisterNewNullProperty<Double>("TWebThickness", ValidateData, "Web plate thickness", "mm");
            TTopThickness = RegisterNewNullProperty<Double>("TTopThickness", ValidateData, "Top plate thickness", "mm");
            TBotThickness = RegisterNewNullProperty<Double>("TBotThickness", ValidateData, "Bottom plate thickness", "mm");
            // Four reduced breadth values, which the display names describe as the entered value,
            // a calculated one, a preferred one and a preferred maximum.
            B_RedValue = RegisterNewNullProperty<Double>("B_RedValue", ValidateData, "Reduced breadth b", "mm");
            B_RedCalc = RegisterNewNullProperty<Double>("B_RedCalc", ValidateData, "Reduced breadth b, calculated", "mm");
            B_RedPreferred = RegisterNewNullProperty<Double>("B_RedPreferred", ValidateData, "Reduced breadth b, preferred", "mm");
            B_RedPrefMax = RegisterNewNullProperty<Double>("B_RedPrefMax", ValidateData, "Reduced breadth b, preferred maximum", "mm");
            // Cut-out values c1 to c8 come in order. After them come C9CValue, CMValue, BSValue,
            // C5SValue and C8CValue, whose display texts are c9, cm, bs, c5s and c8c.
            C1Value = RegisterNewNullProperty<Double>("C1Value", ValidateData, "Cut-out value c1", "mm");
            C2Value = RegisterNewNullProperty<Double>("C2Value", ValidateData, "Cut-out value c2", "mm");
            C3Value = RegisterNewNullProperty<Double>("C3Value", ValidateData, "Cut-out value c3", "mm");
            C4Value = RegisterNewNullProperty<Double>("C4Value", ValidateData, "Cut-out value c4", "mm");
            C5Value = RegisterNewNullProperty<Double>("C5Value", ValidateData, "Cut-out value c5", "mm");
            C6Value = RegisterNewNullProperty<Double>("C6Value", ValidateData, "Cut-out value c6", "mm");
            C7Value = RegisterNewNullProperty<Double>("C7Value", ValidateData, "Cut-out value c7", "mm");
            C8Value = RegisterNewNullProperty<Double>("C8Value", ValidateData, "Cut-out value c8", "mm");
            // The key C9CValue carries a C that its display text "c9" lacks, so a lookup by key
            // needs the full name.
            C9CValue = RegisterNewNullProperty<Double>("C9CValue", ValidateData, "Cut-out value c9", "mm");
            CMValue = RegisterNewNullProperty<Double>("CMValue", ValidateData, "Cut-out value cm", "mm");
            BSValue = RegisterNewNullProperty<Double>("BSValue", ValidateData, "Cut-out value bs", "mm");
            C5SValue = RegisterNewNullProperty<Double>("C5SValue", ValidateData, "Cut-out value c5s", "mm");
            C8CValue = RegisterNewNullProperty<Double>("C8CValue", ValidateData, "Cut-out value c8c", "mm");
        }

        // Plate and cut-out values of the lug and collar end connections the resource view draws
        // (ResourceViewport.SetEndConnectionData).
        public NDataAttribute<Double> TWebThickness { get; set; }
        /// <summary>
        /// Each of these properties starts as the attribute the constructor registered under the
        /// same name; setting one changes only this property's reference.
        /// </summary>
        public NDataAttribute<Double> TTopThickness { get; set; }
        public NDataAttribute<Double> TBotThickness { get; set; }
        /// <summary>
        /// B_RedValue leads a group of four reduced breadth values, registered in this same order.
        /// </summary>
        public NDataAttribute<Double> B_RedValue { get; set; }
        public NDataAttribute<Double> B_RedCalc { get; set; }
        public NDataAttribute<Double> B_RedPreferred { get; set; }
        public NDataAttribute<Double> B_RedPrefMax { get; set; }
        /// <summary>
        /// Cut-out values c1 to c8 share one naming pattern: C, then the digit, then Value.
        /// </summary>
        public NDataAttribute<Double> C1Value { get; set; }
        public NDataAttribute<Double> C2Value { get; set; }
        public NDataAttribute<Double> C3Value { get; set; }
        public NDataAttribute<Double> C4Value { get; set; }
        public NDataAttribute<Double> C5Value { get; set; }
        public NDataAttribute<Double> C6Value { get; set; }
        public NDataAttribute<Double> C7Value { get; set; }
        public NDataAttribute<Double> C8Value { get; set; }
        /// <summary>
        /// The last five names break that pattern; keep them as they are spelled, because the
        /// constructor's keys use the same text.
        /// </summary>
        public NDataAttribute<Double> C9CValue { get; set; }
        public NDataAttribute<Double> CMValue { get; set; }
        public NDataAttribute<Double> BSValue { get; set; }
        public NDataAttribute<Double> C5SValue { get; set; }
        /// <summary>
        /// C8CValue is the last field registered. A new field needs a property here and a
        /// registration in the constructor under the same key.
        /// </summary>
        public NDataAttribute<Double> C8CValue { get; set; }
    }
}
