using System.Windows.Controls;

namespace Csrs.CustomControls
{
  /// <summary>
  /// This extends the Windows check box
  /// </summary>
  public class CsrsCheckBox : CheckBox
  {
    /// <summary>
    /// Adds nothing yet; it exists as a shared base to extend.
    /// </summary>
    public CsrsCheckBox()
      : base()
    {

    }
  }
}
