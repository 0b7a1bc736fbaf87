// Test-only stand-in for WindowsFormsIntegration's WindowsFormsHost (the viewports' fields name
// it); loaded under Mono in place of WindowsFormsIntegration.
namespace System.Windows.Forms.Integration
{
    public class WindowsFormsHost : System.Windows.FrameworkElement
    {
        public System.Windows.Forms.Control Child { get; set; }
    }
}
