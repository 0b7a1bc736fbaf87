namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Text of a message code of the program, as the modelling entities and validators look it up:
    /// hands on to CsrsFrameworkHelper.GetErrorMessage (the Errors resources).
    /// </summary>
    public static class ApplicationHelper
    {
        public static string GetResourceString(string code)
        {
            return Csrs.Common.CsrsFrameworkHelper.GetErrorMessage(code);
        }
    }

    /// <summary>
    /// The same lookup under the name the modelling validators use.
    /// </summary>
    public static class CSRSTextFileReader
    {
        public static string GetString(string code)
        {
            return ApplicationHelper.GetResourceString(code);
        }
    }
}
