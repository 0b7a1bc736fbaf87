using System.Windows.Controls;

namespace Csrs.CustomControls
{
  /// <summary>
  /// This extends the Windows radio button, as CsrsButton does the button.
  /// </summary>
  public class CsrsRadioButton : RadioButton
  {
  }
}
