/*
 * Context-menu item captions as const strings, with spaces between words.
 */
namespace Csrs.Modeler.Constants
{
    public class ContextMenuConstants
    {
        public const string CreateBoundary = "Create Boundary";
        public const string Cancel = "Cancel";
    }
}
