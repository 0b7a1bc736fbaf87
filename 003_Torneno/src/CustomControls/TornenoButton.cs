using System.Windows.Controls;

namespace Csrs.CustomControls
{
  /// <summary>
  /// This extends the Windows button
  /// </summary>
  public class CsrsButton : Button
  {
    /// <summary>
    /// Adds nothing yet; it exists as a shared base to extend.
    /// </summary>
    public CsrsButton() 
      : base()
    {

    }
  }
}
