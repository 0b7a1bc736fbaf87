/*
 * Checks one named property of a strake and returns an error message, or an empty string when the
 * value passes. Validate gets a two-element array holding the property name and the item. It only
 * acts when the item is a StrakeModel. The strake's 1-based position in its parent section's
 * StrakeList numbers the message. Each check builds its text from the property's display name and
 * a message read from the text file by key. Validating MemberType can also change the model: a
 * Brace or Pileup strake with zero width gets a width of 100.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
using System;

namespace Csrs.DataModelEntities.Model.Modeling.Validations
{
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
            // The argument must be an object array: element 0 is the property name and element 1
            // is the item to check.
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
                      // The parent must be a SectionModel whose StrakeList holds this strake. For
                      // example, the third strake in the list (index 2) gives id 3. A strake
                      // missing from the list gives IndexOf -1, so id is 0.
                      id = (btModule.Parent as SectionModel).StrakeList.IndexOf(btModule) + 1;

                    if (sArg == m_sMT)
                    {
                        if (btModule.MemberType.Value == null)
                        {
                            sMsg = CSRSTextFileReader.GetString("G00075") + id.ToString();
                            return CsrsFrameworkHelper.GetPropertyDisplayName(btModule.GetType(), m_sMT) + " " + sMsg;
                        }
                        // Every type except Brace and Pileup needs a width. The message adds a
                        // comma and the width's display name a second time after the text and id.
                        if (!((btModule.MemberType.Value == StrakeTypes.Brace) || (btModule.MemberType.Value == StrakeTypes.Pileup)))
                        {
                            if (btModule.StrakeWidth.Value == 0)
                            {
                                sMsg = CSRSTextFileReader.GetString("G00075") + id.ToString();
                                return CsrsFrameworkHelper.GetPropertyDisplayName(btModule.GetType(), m_sWidth) + " " + sMsg + "," + CsrsFrameworkHelper.GetPropertyDisplayName(btModule.GetType(), m_sWidth);
                            }
                        }
                        // Brace and Pileup strakes with no width are given 100 during validation,
                        // so the check has a side effect.
                        if ((btModule.MemberType.Value == StrakeTypes.Brace) || (btModule.MemberType.Value == StrakeTypes.Pileup))
                        {
                            if (btModule.StrakeWidth.Value == 0)
                            {
                                btModule.StrakeWidth.Value = 100;
                            }
                        }
                        return string.Empty; 
                    }
                    else if (sArg == m_sThickness)
                    {
                        // A rafter-shape strake may leave the thickness empty.
                        if ((btModule.Thickness.Value == null) && (btModule.MemberType.Value == StrakeTypes.StructuralMemberRafterShape))
                        {
                            return string.Empty;
                        }
                        // All types except Brace, Pileup and rafter shape need a thickness that is
                        // set and not zero.
                        if (!((btModule.MemberType.Value == StrakeTypes.Brace) || (btModule.MemberType.Value == StrakeTypes.Pileup)) && (btModule.MemberType.Value != StrakeTypes.StructuralMemberRafterShape))
                        {
                            if ((btModule.Thickness.Value == null) || (btModule.Thickness.Value == 0))
                            {
                                sMsg = CSRSTextFileReader.GetString("G00076") + id.ToString();
                                return CsrsFrameworkHelper.GetPropertyDisplayName(btModule.GetType(), m_sThickness) + " " + sMsg;
                            }
                        }
                        // This upper limit applies to every type. An unset thickness compares
                        // false here, so it passes.
                        if (btModule.Thickness.Value > 250)
                        {
                            // The message text is a format string, and the strake id fills its
                            // placeholder.
                            sMsg = String.Format(CSRSTextFileReader.GetString("G00079"), id);
                            return sMsg;
                        }
                        return string.Empty;
                    }
                    else if (sArg == m_sMaterial)
                    {
                        // A null material is treated as empty. Only a rafter-shape strake may
                        // leave it empty.
                        if ((btModule.Material.Value ?? string.Empty).Length == 0 && btModule.MemberType.Value == StrakeTypes.StructuralMemberRafterShape)
                        {
                            return string.Empty;
                        }
                        if ((btModule.Material.Value ?? string.Empty).Length == 0)
                        {
                            sMsg = CSRSTextFileReader.GetString("G00075") + id.ToString();
                            return CsrsFrameworkHelper.GetPropertyDisplayName(btModule.GetType(), m_sMaterial) + " " + sMsg;
                        }
                        return string.Empty;
                    }
                    else if (sArg == m_sBE)
                    {
                        // Only 0 and 100 are accepted. A value such as 50 returns the error.
                        if (btModule.StrakeBMCapacity.Value != 0 && btModule.StrakeBMCapacity.Value != 100)
                        {
                            sMsg = CSRSTextFileReader.GetString("G00075") + id.ToString();
                            return CsrsFrameworkHelper.GetPropertyDisplayName(btModule.GetType(), m_sBE) + " " + sMsg;
                        }
                        return string.Empty;
                    }
                    else if (sArg == m_sSE)
                    {
                        // The same two accepted values, 0 and 100, apply to the shear capacity.
                        if (btModule.StrakeShearCapacity.Value != 0 && btModule.StrakeShearCapacity.Value != 100)
                        {
                            sMsg = CSRSTextFileReader.GetString("G00075") + id.ToString();
                            return CsrsFrameworkHelper.GetPropertyDisplayName(btModule.GetType(), m_sSE) + " " + sMsg;
                        }
                        return string.Empty;
                    }


                    // Property names that none of the checks cover pass.
                    return string.Empty;
                }
            }
            // Items that are null or are not StrakeModel pass without any check.
            return string.Empty;


        }
    }
}
