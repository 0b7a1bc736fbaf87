/*
 * Passes the clipboard's column count and the destination's column count to paste handlers. Any
 * handler can refuse the paste by setting CanPaste false, since CanPaste starts true.
 */
using System.Windows;

namespace Csrs.Common
{
  public class CsrsRowPastingEventArgs : RoutedEventArgs
  {
    #region Fields
    private bool m_canPaste = true;
    private int m_clipboardColCount;
    private int m_destColCount;
    #endregion

    #region Constructor
    public CsrsRowPastingEventArgs(int sourceColCount, int destColCount)
    {
      this.m_clipboardColCount = sourceColCount;
      this.m_destColCount = destColCount;
    }
    #endregion

    #region Properties
    public int SourceColCount { get { return this.m_clipboardColCount; } }
    public int DestColCount { get { return this.m_destColCount; } }
    public bool CanPaste { get { return this.m_canPaste; } set { this.m_canPaste = value; } }
    #endregion
  }
}
