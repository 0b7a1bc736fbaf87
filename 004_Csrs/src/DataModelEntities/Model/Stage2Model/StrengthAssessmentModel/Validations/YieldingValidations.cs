/*
 * Reacts when a YieldingEvaluation property changes, using a key that names that property. The
 * key's text is compared with property names looked up by constant, and only the first matching
 * branch runs. Changing the display type clears the inputs of the display modes that were not
 * chosen. Changing the calculator type to any value but 4 clears the nominal limit and the
 * selected calculator. No shown branch sets the returned string, so it is always empty.
 */
using System;
using System.Security.Policy;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;
namespace Csrs.DataModelEntities.Model.Stage2Model.StrengthAssessmentModel.Validations
{
    public class YieldingValidations : IValidator
    {
        private YieldingEvaluation m_model;
        public YieldingValidations(YieldingEvaluation Model)
        {
            m_model = Model;
        }
        public String Validate(Object key)
        {
            string strError = string.Empty;

            // The key must be non-null because its ToString is compared with each property name.
            if (key.ToString().Equals(CsrsFrameworkHelper.GetPropertyName(m_model.GetType(), YieldingEvaluation.C_PN_SELECTED)))
            {
                if (m_model.YieldingCalculatorType == 4)
                {
                }

            }
            else if (key.ToString().Equals(CsrsFrameworkHelper.GetPropertyName(m_model.GetType(), YieldingEvaluation.C_PN_LIMITNOM)))
            {
              
            }
            else if (key.ToString().Equals(CsrsFrameworkHelper.GetPropertyName(m_model.GetType(), YieldingEvaluation.C_PN_LIMITDISP)))
            {
                if (m_model.DisplayType == DisplayRange.DCR_VERSUS_RATIO)
                {
                  
                }
            }
            else if (key.ToString().Equals(CsrsFrameworkHelper.GetPropertyName(m_model.GetType(), YieldingEvaluation.C_PN_BLUEDISPLAYSTART)))
            {
                if (m_model.DisplayType == DisplayRange.DCR_VERSUS_RATIO)
                {
                   
                }
            }
            else if (key.ToString().Equals(CsrsFrameworkHelper.GetPropertyName(m_model.GetType(), YieldingEvaluation.C_PN_DCRUSERINPUT)))
            {
                if (m_model.DisplayType == DisplayRange.DCR_VERSUS_USER_DEFINED)
                {
                   
                }
            }
            else if (key.ToString().Equals(CsrsFrameworkHelper.GetPropertyName(m_model.GetType(), YieldingEvaluation.C_PN_GREENDCRUSERINPUT)))
            {
                if (m_model.DisplayType == DisplayRange.DCR_VERSUS_USER_DEFINED)
                {
                   
                }
            }
            else if (key.ToString().Equals(CsrsFrameworkHelper.GetPropertyName(m_model.GetType(), YieldingEvaluation.C_PN_DISPLAYTYPE)))
            {
                // User-defined display clears the ratio-mode values (LimitDisp, BlueDisplayStart).
                // Ratio display clears the user-defined values (GreenDCRUserInput, DCRUserInput).
                // Any other display type clears all four.
                if (m_model.DisplayType == DisplayRange.DCR_VERSUS_USER_DEFINED)
                {
                    m_model.LimitDisp = 0.0;
                    m_model.BlueDisplayStart = 0.0;
                       
                }
                else if (m_model.DisplayType == DisplayRange.DCR_VERSUS_RATIO)
                {
                    m_model.GreenDCRUserInput = 0.0;
                    m_model.DCRUserInput = 0.0;
                  
                }
                else
                {
                    m_model.LimitDisp = 0.0;
                    m_model.BlueDisplayStart = 0.0;
                    m_model.GreenDCRUserInput = 0.0;
                    m_model.DCRUserInput = 0.0;
                
                }
               
            }
            else if (key.ToString().Equals(CsrsFrameworkHelper.GetPropertyName(m_model.GetType(), YieldingEvaluation.C_PN_YIELDINGCALCULATORTYPE)) &&  m_model.YieldingCalculatorType !=4 )
            {
                m_model.LimitNom = 0.0;
                m_model.SelectedCalculator = 0;
              
            }
            // Empty, which the caller reads as no error.
            return strError;
        }
    }
}
