// Test-only stand-in: the application with no current instance, as the view models name it, and
// the file dialogs (the save dialog accepts its proposed file, the open dialog shows none)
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

        /// <summary>A view's markup is not loaded in the tests: its named parts stay unset.</summary>
        public static void LoadComponent(object component, System.Uri resourceLocator)
        {
        }
    }
}

namespace Microsoft.Win32
{
    /// <summary>A common dialog as the view models use it.</summary>
    public abstract class CommonDialog
    {
        public abstract bool? ShowDialog();
    }

    /// <summary>The file dialog's settings the view models set and read.</summary>
    public abstract class FileDialog : CommonDialog
    {
        public string Filter { get; set; }

        public string Title { get; set; }

        public string InitialDirectory { get; set; }

        public string DefaultExt { get; set; }

        public bool RestoreDirectory { get; set; }

        public string FileName { get; set; }
    }

    /// <summary>
    /// The save file dialog: no one answers it in the tests, so it accepts the proposed file, and,
    /// as the real dialog, gives back its full path (in the initial directory).
    /// </summary>
    public class SaveFileDialog : FileDialog
    {
        public override bool? ShowDialog()
        {
            if (!string.IsNullOrEmpty(FileName) && !System.IO.Path.IsPathRooted(FileName) && !string.IsNullOrEmpty(InitialDirectory))
                FileName = System.IO.Path.Combine(InitialDirectory, FileName);
            return true;
        }

        /// <summary>Creates the chosen file (an untitled one of the default extension when none was proposed).</summary>
        public System.IO.Stream OpenFile()
        {
            return System.IO.File.Create(string.IsNullOrEmpty(FileName) ? System.IO.Path.Combine(InitialDirectory ?? string.Empty, "Untitled." + DefaultExt) : FileName);
        }
    }

    /// <summary>
    /// The open-file dialog a view model holds; no dialog shows in the tests (ShowDialog gives
    /// false). Its settings are FileDialog's, as WPF declares them (the program's calls name
    /// FileDialog).
    /// </summary>
    public class OpenFileDialog : FileDialog
    {
        public override bool? ShowDialog()
        {
            return false;
        }
    }
}
