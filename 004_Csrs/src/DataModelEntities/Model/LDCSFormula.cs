/*
 * Pairs a numeric value with its formula text and three bool flags.
 */
namespace Csrs.DataModelEntities.Model
{
    public class LDCSFormula
    {
        public double value;
        public string formula;
        public string SMEDesc;
        public bool isFormula;
        public bool isEditable;
        public bool isNoRuleValue;
    }
}
