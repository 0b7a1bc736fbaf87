using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using System;

namespace Csrs.DataModelEntities.Model.Modeling.Validations
{
    /// <summary>
    /// Validates one strake property per call. Returns the message for the first failed rule, or an
    /// empty string when the value passes or the rule does not apply.
    /// </summary>
    public class StrakeValidation : IValidator
    {
        private StrakeModel m_model;
        public StrakeValidation(StrakeModel Model)
        {
            m_model = Model;
        }

        private const string m_sWidth = "StrakeWidth";
        private const string m_sEY = "EndY";
        private const string m_sEZ = "EndZ";
        private const string m_sMT = "MemberType";
        private const string m_sMaterial = "MaterialID";
        private const string m_sThickness = "Thickness";
        private const string m_sSN = "StrakeName";
        private const string m_sBE = "BendingCapacity";
        private const string m_sSE = "ShearCapacity";
        public string Validate(Object value)
        {
            // The value must be an object[] holding { property name, item }. The name picks which
            // rule below runs.
            object[] args = value as object[];
            string sArg = args[0] as string;
            BaseItem bItem = args[1] as BaseItem;
            int id = 1;
            String sMsg = string.Empty;
            if (bItem != null)
            {
                if (bItem is StrakeModel)
                {
                    StrakeModel btModule = bItem as StrakeModel;

                    Root oRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                      // The id is the 1-based position of the strake in Root.Components, used in
                      // messages. A strake not in the list gets id 0, because IndexOf returns -1.
                      id = oRoot.Components.IndexOf(btModule) + 1;

                    if (sArg == m_sMT)
                    {
                        if (btModule.ComponentType == null)
                        {
                            sMsg = StringTable.GS00075 + id.ToString();
                            return CsrsFrameworkHelper.GetPropertyDisplayName(btModule.GetType(), StrakeModel.C_PN_MEMBERTYPE) + " " + sMsg;
                        }
                        // Every member type except Brace and Pileup must have a nonzero Y3.
                        if (!((btModule.ComponentType == StrakeTypes.Brace) || (btModule.ComponentType == StrakeTypes.Pileup)))
                        {
                            if (btModule.Y3 == 0)
                            {
                                sMsg = StringTable.GS00075 + id.ToString();
                                return CsrsFrameworkHelper.GetPropertyDisplayName(btModule.GetType(), StrakeModel.C_PN_Y3) + " " + sMsg + "," + CsrsFrameworkHelper.GetPropertyDisplayName(btModule.GetType(), StrakeModel.C_PN_Y3);
                            }
                        }
                        // For Brace and Pileup, a zero Y3 is not reported. It is replaced with
                        // 100, so this validation also changes the model.
                        if ((btModule.ComponentType == StrakeTypes.Brace) || (btModule.ComponentType == StrakeTypes.Pileup))
                        {
                            if (btModule.Y3 == 0)
                            {
                                btModule.Y3 = 100;
                            }
                        }
                        return string.Empty; 
                    }
                    else if (sArg == m_sThickness)
                    {
                        // A rafter-shape member may leave Thickness unset. For it, only the upper
                        // bound below would apply.
                        if ((btModule.Thickness == null) && (btModule.ComponentType == StrakeTypes.StructuralMemberRafterShape))
                        {
                            return string.Empty;
                        }
                        if (!((btModule.ComponentType == StrakeTypes.Brace) || (btModule.ComponentType == StrakeTypes.Pileup)) && (btModule.ComponentType != StrakeTypes.StructuralMemberRafterShape))
                        {
                            // For other types except Brace and Pileup, a null or zero thickness is
                            // rejected.
                            if ((btModule.Thickness == null) || (btModule.Thickness == 0))
                            {
                                sMsg = StringTable.GS00076 + id.ToString();
                                return CsrsFrameworkHelper.GetPropertyDisplayName(btModule.GetType(), StrakeModel.C_PN_THICKNESSFIELD) + " " + sMsg;
                            }
                        }
                        // The 250 limit applies to every type. A null Thickness compares false
                        // here, so it passes.
                        if (btModule.Thickness > 250)
                        {
                            sMsg = String.Format(StringTable.GS00079, id);
                            return sMsg;
                        }
                        return string.Empty;
                    }
                    else if (sArg == m_sMaterial)
                    {
                        // An empty string form of MaterialId counts as no material. Rafter-shape
                        // members may have none.
                        if (btModule.MaterialId.ToString().Length == 0 && btModule.ComponentType == StrakeTypes.StructuralMemberRafterShape)
                        {
                            return string.Empty;
                        }
                        if (btModule.MaterialId.ToString().Length == 0)
                        {
                            sMsg = StringTable.GS00075 + id.ToString();
                            return CsrsFrameworkHelper.GetPropertyDisplayName(btModule.GetType(), StrakeModel.C_PN_MATERIALID) + " " + sMsg;
                        }
                        return string.Empty;
                    }
                    else if (sArg == m_sBE)
                    {
                        // Only 0 or 100 are accepted, so a value such as 50 is reported. The shear
                        // check below uses the same rule.
                        if (btModule.BendingCapacity != 0 && btModule.BendingCapacity != 100)
                        {
                            sMsg = StringTable.GS00075 + id.ToString();
                            return CsrsFrameworkHelper.GetPropertyDisplayName(btModule.GetType(), StrakeModel.C_PN_BE) + " " + sMsg;
                        }
                        return string.Empty;
                    }
                    else if (sArg == m_sSE)
                    {
                        if (btModule.ShearCapacity != 0 && btModule.ShearCapacity != 100)
                        {
                            sMsg = StringTable.GS00075 + id.ToString();
                            return CsrsFrameworkHelper.GetPropertyDisplayName(btModule.GetType(), StrakeModel.C_PN_SE) + " " + sMsg;
                        }
                        return string.Empty;
                    }


                    return string.Empty;
                }
            }
            return string.Empty;


        }
    }
}
