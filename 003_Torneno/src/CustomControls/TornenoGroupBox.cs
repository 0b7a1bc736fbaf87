using System.Windows.Controls;
using System.Windows;

namespace Csrs.CustomControls
{
  #region Group Box Class
  /// <summary>Customized Group Box</summary>
  public class CsrsGroupBox : GroupBox
  {
    #region constructors
    /// <summary>
    /// Nothing overrides DefaultStyleKey, so the GroupBox theme style still applies.
    /// </summary>
    static CsrsGroupBox()
    {
    }

    /// <summary>Initializes an instance of Csrs.CustomControls.CsrsGroupBox</summary>
    public CsrsGroupBox()
    {

    }
    #endregion
  }
  #endregion
}
