// Test-only stand-in for the non-visual PresentationCore types the view models name.
namespace System.Windows
{
    public enum Visibility { Visible = 0, Hidden = 1, Collapsed = 2 }
}
