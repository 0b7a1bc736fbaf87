using System.Windows.Controls.Primitives;

namespace Csrs.CustomControls
{
  /// <summary>
  /// This extends the Windows toggle button
  /// </summary>
  public class CsrsToggleButton : ToggleButton
  {
  }
}
