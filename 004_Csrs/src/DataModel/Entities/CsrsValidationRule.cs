using System;
using System.Globalization;
using System.Windows.Controls;
using Csrs.Common.Base;
using Csrs.Common.ValidationRules;
using Csrs.Interfaces;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Kinds of check a library field gets: a name that must not be a number, a value that must be
    /// greater than zero.
    /// </summary>
    public enum ValidateLogic
    {
        NonNumeric,
        ZeroNumeric
    }

    /// <summary>
    /// A check of one registered field of a library entry.
    /// </summary>
    public class CsrsValidationRule : Rule
    {
        private readonly ValidateLogic m_logic;

        public CsrsValidationRule(ValidateLogic logic, IDataAttribute field)
            : base(field.PropertyName, field.DisplayFieldName,
                   logic == ValidateLogic.NonNumeric ? "must be a name, not a number" : "must be greater than 0")
        {
            m_logic = logic;
        }

        public override bool ValidateRule(BaseItem item)
        {
            return IsValid(item.GetItem(PropertyName)?.Value);
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            return IsValid(value) ? ValidationResult.ValidResult : new ValidationResult(false, Description);
        }

        private bool IsValid(object value)
        {
            if (m_logic == ValidateLogic.NonNumeric)
            {
                string text = Convert.ToString(value, CultureInfo.InvariantCulture);
                return !string.IsNullOrWhiteSpace(text) && !double.TryParse(text, NumberStyles.Any, CultureInfo.InvariantCulture, out double _);
            }
            return GenericFieldValidators.ValidateForZeroOrNegative(value) == "N0000";
        }
    }

    /// <summary>
    /// Puts checks on an item's fields; the item is valid only when every one of them passes.
    /// </summary>
    public static class ValidationRulesGroup
    {
        public static void OrCondition(BaseItem item, params CsrsValidationRule[] rules)
        {
            foreach (CsrsValidationRule rule in rules)
            {
                item.AddRule(rule);
            }
        }
    }
}
