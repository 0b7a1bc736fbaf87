using System.Windows.Controls;

namespace Csrs.CustomControls
{
  /// <summary>
  /// This extends the Windows tab control
  /// </summary>
  public class CsrsTabControl : TabControl
  {
  }
}
