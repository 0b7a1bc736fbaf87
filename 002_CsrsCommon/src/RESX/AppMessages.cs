namespace Csrs.Common.RESX
{
    /// <summary>The application's messages by code (the exception messages resource).</summary>
    public static class AppMessages
    {
        public static string GetString(string key)
        {
            return CsrsFrameworkHelper.GetErrorMessage(key);
        }
    }
}
