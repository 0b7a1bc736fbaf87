using System.IO;
using System.Reflection;

namespace Csrs.DataModelModule.Properties
{
    /// <summary>
    /// The module's resources: the rule list (RuleInfo.xml, embedded with the module).
    /// </summary>
    internal static class Resources
    {
        internal static string RuleInfo
        {
            get
            {
                using (Stream stream = Assembly.GetExecutingAssembly().GetManifestResourceStream("Csrs.DataModelModule.RuleInfo.xml"))
                using (var reader = new StreamReader(stream))
                {
                    return reader.ReadToEnd();
                }
            }
        }
    }
}
