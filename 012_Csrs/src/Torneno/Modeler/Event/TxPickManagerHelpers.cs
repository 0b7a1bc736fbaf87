using System.Drawing;

namespace Csrs.Modeler
{
    /// <summary>The transverse sketcher's error texts (written from the selection manager, which logs them).</summary>
    internal static class MessageProvider
    {
        internal static string TransverseErrorMessage(string message, string title) => Modeler2DView.CreateErrorMessage(message, title);
    }

    /// <summary>
    /// The images of the transverse sketcher's menus. The program's image files are missing, so
    /// each is a blank placeholder.
    /// </summary>
    internal static class CustomResourceManager
    {
        internal static Image GetDeleteImage() => new Bitmap(16, 16);
    }
}
