/*
 * Builds an end connection item. The constructor registers each field with a key, ValidateData as
 * its callback, a display name and, for dimensions, a unit, then hands the twenty dimension names
 * DW to D1 to Holder096.Run. ValidateObject takes a key and the error info and runs a fixed chain:
 * Holder041 and SingletonHolder0593, then FrameValidatorRunner, then SingletonHolder0516, whose
 * answer it returns.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.DataModelEntities.Model.Resources.Validation;
using Singletons;
using System;

namespace Csrs.DataModel.Entities
{
    public partial class EndConnectionModel
    {
        /// <summary>
        /// Every field is registered first, and AddValidations is called only once all of them hold
        /// their attributes.
        /// </summary>
        public EndConnectionModel()
        {
            // The first nine fields use RegisterNewProperty; from Dwc on, every field uses
            // RegisterNewNullProperty with a unit of mm.
            m_resourceType = RegisterNewProperty<ResourceType>("ResourceType", ValidateData, "ResourceType");
            m_ruleID = RegisterNewProperty<EnumRuleID>("RuleID", ValidateData, "RuleID");
            m_type = RegisterNewProperty<EndConnectionType>("Type", ValidateData, "Type");
            m_endConnectionID = RegisterNewProperty<int>("EndConnectionID", ValidateData, "EndConnectionID");
            m_description = RegisterNewProperty<String>("Description", ValidateData, "Description");
            // The key is "Flip" but the display name is a lowercase "flip". On the next line the
            // key itself is a lowercase "theta", so a lookup by key must use that spelling.
            m_flip = RegisterNewProperty<bool>("Flip", ValidateData, "flip");
            m_theta = RegisterNewProperty<Double>("theta", ValidateData, "Soft Toe Inclination, theta", "deg");
            m_bhd = RegisterNewProperty<Double>("Bhd", ValidateData, "Bracket Heel Depth, bhd", "mm");
            m_bhda = RegisterNewProperty<Double>("Bhda", ValidateData, "Bracket Heel Depth, bhda", "mm");
            // Dwc is registered like the dimensions below, but it is not among the names
            // AddValidations passes on.
            m_dwc = RegisterNewNullProperty<Double>("Dwc", ValidateData, "dwc", "mm");


            // Each dimension key equals the name of its property, which is the form in which
            // nameof hands it on in AddValidations.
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
            // The display text of L2 ends in "lat" rather than "l2", while its key stays "L2".
            m_l2 = RegisterNewNullProperty<Double>("L2", ValidateData, "Bracket Length At Top Aft, lat", "mm");
            m_l3 = RegisterNewNullProperty<Double>("L3", ValidateData, "Reference Distance, l3", "mm");
            m_d1 = RegisterNewNullProperty<Double>("D1", ValidateData, "Horizontal breadth between web stiffer top and soft heel, d1", "mm");
            // This call must stay after the last registration.
            AddValidations();
        }
        /// <summary>
        /// Sends the dimension names to Holder096.Run together with this item.
        /// </summary>
        private void AddValidations()
        {
            // Twenty names, from DW to D1, listed in the same order as they are registered above.
            Holder096.Run(this,
               new string[] { nameof(DW),
                             nameof(RH),
                             nameof(HS),
                             nameof(LH),
                             nameof(LA),
                             nameof(H1),
                             nameof(RA),
                             nameof(LF),
                             nameof(HF),
                             nameof(RF),
                             nameof(H3),
                             nameof(H4),
                             nameof(HB),
                             nameof(R1),
                             nameof(HA),
                             nameof(H2),
                             nameof(L1),
                             nameof(L2),
                             nameof(L3),
                             nameof(D1)
               });
        }

        /// <summary>
        /// This override receives the key to check and the error info; the result it returns comes
        /// only from the last call.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            // The validator from Holder041.Run goes to SingletonHolder0593.Run with this item
            // before any other step runs.
            ResourcesValidator validator = Holder041.Run();
            SingletonHolder0593.Run(this, validator);

            // FrameValidatorRunner.Execute gets what SingletonHolder062.Run returns for this item,
            // along with the key and the item as its arguments.
            FrameValidatorRunner.Execute(SingletonHolder062.Run(this), new object[] { key, this });

            // The result of SingletonHolder0516.Run, given the item, the key and the error info,
            // is the answer of this method.
            return SingletonHolder0516.Run(this, key, ErrorInfo);
        }
    }
}
