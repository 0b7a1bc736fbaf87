namespace Csrs.Common
{
    /// <summary>
    /// The display text of a model name, as the tanking study's entities name the screen of an
    /// error: hands on to CsrsFrameworkHelper.GetLocalizedDisplayNameForModel.
    /// </summary>
    public static class ResourceService
    {
        public static string GetValue(string key)
        {
            return CsrsFrameworkHelper.GetLocalizedDisplayNameForModel(key);
        }
    }
}
