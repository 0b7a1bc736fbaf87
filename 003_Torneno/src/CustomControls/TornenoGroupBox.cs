using System.Windows.Controls;
using System.Windows;

namespace Torneno.CustomControls
{
  #region Group Box Class
  /// <summary>Customized Group Box</summary>
  public class TornenoGroupBox : GroupBox
  {
    #region constructors
    /// <summary>
    /// Nothing overrides DefaultStyleKey, so the GroupBox theme style still applies.
    /// </summary>
    static TornenoGroupBox()
    {
    }

    /// <summary>Initializes an instance of Torneno.CustomControls.TornenoGroupBox</summary>
    public TornenoGroupBox()
    {

    }
    #endregion
  }
  #endregion
}
