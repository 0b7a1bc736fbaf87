// Test-only stand-in: the non-visual WPF types the view models name (message box answers and the
// application with no current instance).
namespace System.Windows
{
    public enum MessageBoxResult { None = 0, OK = 1, Cancel = 2, Yes = 6, No = 7 }

    public enum MessageBoxButton { OK = 0, OKCancel = 1, YesNoCancel = 3, YesNo = 4 }

    public enum MessageBoxImage { None = 0, Hand = 16, Error = 16, Stop = 16, Question = 32, Exclamation = 48, Warning = 48, Asterisk = 64, Information = 64 }

    /// <summary>No application runs in the tests: Current is null.</summary>
    public class Application
    {
        public static Application Current
        {
            get { return null; }
        }
    }
}
