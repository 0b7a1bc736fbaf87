namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Text of a message code of the program (the Errors resources of Csrs.Resources), as the
    /// modelling entities and validators look it up; an unknown code gives the code itself.
    /// </summary>
    public static class ApplicationHelper
    {
        public static string GetResourceString(string code)
        {
            return Csrs.Resources.Errors.ResourceManager.GetString(code) ?? code;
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
