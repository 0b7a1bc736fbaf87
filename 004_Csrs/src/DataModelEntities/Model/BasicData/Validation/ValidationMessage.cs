using Csrs.Common;

namespace Csrs.DataModelEntities.Model.BasicData.Validation
{
    /// <summary>
    /// The messages of the frame checks by code, as FrameRangeValidator reads them (the messages
    /// of the Errors table, see CsrsFrameworkHelper.GetErrorMessage).
    /// </summary>
    public class ValidationMessage
    {
        public static ValidationMessage Instance { get; } = new ValidationMessage();

        public string GetMessage(string code)
        {
            return CsrsFrameworkHelper.GetErrorMessage(code);
        }
    }

    /// <summary>
    /// FrameRangeValidator looks for an earlier message in the text of a frame number cell: the
    /// number's text holds it or not.
    /// </summary>
    internal static class FrameNumberText
    {
        public static bool Contains(this int value, string text)
        {
            return value.ToString().Contains(text);
        }

        public static bool Contains(this double value, string text)
        {
            return value.ToString().Contains(text);
        }
    }
}
