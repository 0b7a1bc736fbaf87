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
