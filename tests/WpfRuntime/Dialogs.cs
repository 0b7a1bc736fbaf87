// Test-only stand-in: the application with no current instance, as the view models name it
// (the message box enums stand in ValidationRule.cs).
namespace System.Windows
{
    /// <summary>No application runs in the tests: Current is null.</summary>
    public class Application
    {
        public static Application Current
        {
            get { return null; }
        }
    }
}

namespace Microsoft.Win32
{
    /// <summary>The open-file dialog a view model holds; no dialog shows in the tests (ShowDialog gives false).</summary>
    public class OpenFileDialog
    {
        public string Filter { get; set; }
        public string DefaultExt { get; set; }
        public string InitialDirectory { get; set; }
        public bool RestoreDirectory { get; set; }
        public string FileName { get; set; }

        public bool? ShowDialog()
        {
            return false;
        }
    }
}
