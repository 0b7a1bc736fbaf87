using System.Windows.Controls;

namespace Torneno.CustomControls
{
  /// <summary>
  /// This extends the Windows button
  /// </summary>
  public class TornenoButton : Button
  {
    /// <summary>
    /// Adds nothing yet; it exists as a shared base to extend.
    /// </summary>
    public TornenoButton() 
      : base()
    {

    }
  }
}
