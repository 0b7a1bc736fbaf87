/*
 * Draws black lines, two units wide, on every row and column boundary of the grid, including both
 * outer edges, and then does the grid's own rendering.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;

namespace Csrs.CustomControls
{
  /// <summary>
  /// A generic border drawing Grid
  /// </summary>
  public class CsrsBorderGrid : Grid
  {
    #region Constructor
    public CsrsBorderGrid()
      : base()
    {
    }
    #endregion

    #region Overrides
    /// <summary>
    /// Draw the border each time OnRender is called
    /// </summary>
    protected override void OnRender(DrawingContext dc)
    {
      double totHeight = 0;
      double totWidth = 0;

      Pen BlackPen = new Pen(Brushes.Black, 2);
      BlackPen.Freeze();

      // Each line is drawn before that row's height is added, so n rows give n+1 lines; rows 20
      // and 30 high give lines at y=0, 20 and 50.
      foreach (RowDefinition rd in RowDefinitions)
      {
        dc.DrawLine(BlackPen, new Point(0, totHeight), new Point(this.ActualWidth, totHeight));
        totHeight += rd.ActualHeight;
      }
      dc.DrawLine(BlackPen, new Point(0, totHeight), new Point(this.ActualWidth, totHeight));

      foreach (ColumnDefinition cd in ColumnDefinitions)
      {
        dc.DrawLine(BlackPen, new Point(totWidth, 0), new Point(totWidth, this.ActualHeight));
        totWidth += cd.ActualWidth;
      }
      dc.DrawLine(BlackPen, new Point(totWidth, 0), new Point(totWidth, this.ActualHeight));

      base.OnRender(dc);
    }
    #endregion
  }
}
