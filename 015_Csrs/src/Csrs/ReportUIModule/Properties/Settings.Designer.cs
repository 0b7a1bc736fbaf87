namespace Csrs.ReportUIModule.Properties
{
    using System.Configuration;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;

    [CompilerGenerated, GeneratedCode("Microsoft.VisualStudio.Editors.SettingsDesigner.SettingsSingleFileGenerator", "14.0.0.0")]
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        public Settings()
        {
        }

        private static Settings defaultInstance = ((Settings)(Synchronized(new Settings())));

        public static Settings Default
        {
            get
            {
                Settings result = defaultInstance;
                return result;
            }
        }
    }
}
