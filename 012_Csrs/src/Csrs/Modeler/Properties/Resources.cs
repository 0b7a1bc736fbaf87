using System.Drawing;

namespace Csrs.Modeler.Properties
{
    /// <summary>
    /// The modeler's images: the transverse sketcher's toolbar icons. The images are missing, so
    /// each is a blank 16 x 16 placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static Bitmap offsetlicon => Blank();
        internal static Bitmap Arc => Blank();
        internal static Bitmap Fillet => Blank();
        internal static Bitmap line => Blank();
        internal static Bitmap seamLine => Blank();
        internal static Bitmap stiffenerLine => Blank();
        internal static Bitmap trippingBracket => Blank();
        internal static Bitmap radial_select => Blank();
        internal static Bitmap manual_select => Blank();

        private static Bitmap Blank() => new Bitmap(16, 16);
    }
}
