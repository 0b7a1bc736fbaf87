// Test-only stand-in for PresentationCore's Visibility, which the 022 converters return; loaded
// under Mono in place of PresentationCore.
namespace System.Windows
{
    public enum Visibility
    {
        Visible,
        Hidden,
        Collapsed
    }
}
