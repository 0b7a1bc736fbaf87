using System.Windows.Controls;

namespace Torneno.CustomControls
{
  /// <summary>
  /// This extends the Windows check box
  /// </summary>
  public class TornenoCheckBox : CheckBox
  {
    /// <summary>
    /// Adds nothing yet; it exists as a shared base to extend.
    /// </summary>
    public TornenoCheckBox()
      : base()
    {

    }
  }
}
