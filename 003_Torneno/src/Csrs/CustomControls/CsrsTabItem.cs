using System.Windows.Controls;

namespace Csrs.CustomControls
{
  /// <summary>
  /// This extends the Windows tab item
  /// </summary>
  public class CsrsTabItem : TabItem
  {
  }
}
