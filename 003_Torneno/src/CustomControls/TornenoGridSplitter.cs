using System.Windows.Controls;
using System.Windows;

namespace Csrs.CustomControls
{
  #region Project Class

  /// <summary>Customized GridSplitter</summary>
  public class CsrsGridSplitter : GridSplitter
  {
    /// <summary>Initializes an instance of Csrs.CustomControls.CsrsGridSplitter</summary>
    public CsrsGridSplitter()
    {

    }
  }
  #endregion
}
