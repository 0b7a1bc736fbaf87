using System.Windows.Controls;
using System.Windows;

namespace Torneno.CustomControls
{
  #region Project Class

  /// <summary>Customized GridSplitter</summary>
  public class TornenoGridSplitter : GridSplitter
  {
    /// <summary>Initializes an instance of Torneno.CustomControls.TornenoGridSplitter</summary>
    public TornenoGridSplitter()
    {

    }
  }
  #endregion
}
