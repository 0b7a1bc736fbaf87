namespace Csrs.Common
{
    /// <summary>
    /// The text of a message code of the program (the Errors resources), as the strength
    /// fine-mesh screening looks it up: hands on to CsrsFrameworkHelper.GetErrorMessage.
    /// </summary>
    public static class StringResourceHelper
    {
        public static string GetString(string code)
        {
            return CsrsFrameworkHelper.GetErrorMessage(code);
        }
    }
}
