namespace Csrs.Common.UIUtility
{
    /// <summary>
    /// Written from its callers (the draught view's grid labels): the display text of a label that
    /// names an enum value.
    /// </summary>
    public static class Stage3AdminDisplayHelper
    {
        /// <summary>
        /// The UI string the label's key has; false, with no output, for a label that has none.
        /// </summary>
        public static bool TryDisplayTranslationForEnumValue(string label, out object output)
        {
            string text = string.IsNullOrEmpty(label) ? null : LocalizationHelper.GetLocalizedString(label);
            output = string.IsNullOrEmpty(text) || text == label ? null : text;
            return output != null;
        }
    }
}
