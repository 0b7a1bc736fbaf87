using System.Windows.Controls;
using System.Windows;

namespace Csrs.CustomControls
{
  #region Headered content control Class
  /// <summary>Custom Headered content control</summary>
  public class CsrsHeaderedContentControl : HeaderedContentControl
  {
    #region constructors
    /// <summary>Initializes an instance of Csrs.CustomControls.CsrsHeaderedContentControl</summary>
    public CsrsHeaderedContentControl()
    {

    }
    #endregion
  }
  #endregion
}
