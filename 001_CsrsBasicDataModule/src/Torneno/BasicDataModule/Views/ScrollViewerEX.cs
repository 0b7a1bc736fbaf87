/*
 * Extends ScrollViewer so that when a measure pass runs while the computed horizontal scroll bar
 * is visible, it searches its own visual tree for the first visible ScrollBar whose Maximum is 0
 * and collapses it. It then runs the normal ScrollViewer measure.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Media;

namespace Csrs.BasicDataModule.Views
{
    public class ScrollViewerEX : ScrollViewer
    {
        #region Constructor
        public ScrollViewerEX()
            : base()
        {
        }
        #endregion

        protected override Size MeasureOverride(Size constraint)
        {
            if (ComputedHorizontalScrollBarVisibility == System.Windows.Visibility.Visible)
            {
                ScrollBar problemBar = FindProblemScrollbar(this);
                if (problemBar != null)
                {
                    // The bar is collapsed before base.MeasureOverride runs, so the measure below
                    // already leaves out the space that bar would take.
                    problemBar.Visibility = System.Windows.Visibility.Collapsed;
                }
            }
            return base.MeasureOverride(constraint);
        }

        /// <summary>
        /// Depth-first search that returns the first match. Only children that are not ScrollBars
        /// are searched recursively, so the parts inside a ScrollBar that does not match are never
        /// visited. Returns null when nothing matches, including for a node with no children.
        /// </summary>
        private ScrollBar FindProblemScrollbar(Visual node)
        {
            ScrollBar problemBar = null;
            for (int i = 0; i < VisualTreeHelper.GetChildrenCount(node); i++)
            {
                Visual child = VisualTreeHelper.GetChild(node, i) as Visual;
                if (child != null && (child is ScrollBar))
                {
                    ScrollBar isBar = (child as ScrollBar);
                    // A Maximum of 0 means the bar has no range to scroll, for example when the
                    // content is no larger than the viewport.
                    if (isBar.Maximum == 0.0 && isBar.Visibility == System.Windows.Visibility.Visible)
                    {
                        return (child as ScrollBar);
                    }
                }
                else
                {
                    problemBar = FindProblemScrollbar(child);
                    if (problemBar != null)
                    {
                        return problemBar;
                    }
                }
            }
            return problemBar;
        }
    }
}
