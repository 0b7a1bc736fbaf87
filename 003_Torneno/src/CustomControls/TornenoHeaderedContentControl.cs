using System.Windows.Controls;
using System.Windows;

namespace Torneno.CustomControls
{
  #region Headered content control Class
  /// <summary>Custom Headered content control</summary>
  public class TornenoHeaderedContentControl : HeaderedContentControl
  {
    #region constructors
    /// <summary>Initializes an instance of Torneno.CustomControls.TornenoHeaderedContentControl</summary>
    public TornenoHeaderedContentControl()
    {

    }
    #endregion
  }
  #endregion
}
