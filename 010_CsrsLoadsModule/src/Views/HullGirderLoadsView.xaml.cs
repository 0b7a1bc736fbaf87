using System;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.LoadsModule.ViewModels;
using System.Windows.Controls;
using System.Windows;
using System.Collections.Generic;
using System.Windows.Input;
using Microsoft.Practices.Unity;
using Infragistics.Controls.Charts;
using Csrs.CustomControls;
using System.Windows.Media.Animation;
using BaseClass = Csrs.Common.Base;

namespace Csrs.LoadsModule.Views
{
       /// <summary>
        /// Interaction logic for HullGirderLoadsView.xaml
        /// </summary>
        public partial class HullGirderLoadsView : BaseView
        {
        #region Properties
        private CsrsMultiRuler Multiruler;
        private HullGirderLoadsViewModel m_viewModel;

        /// <summary>
        /// Local variable to maintain the axis change and used to highlight the rulers
        /// </summary>
        private List<string> m_lstStrAxis = new List<string>() { };

        #endregion

        #region Constructor
        /// <summary>
        /// Intializes a new Intance of the <see cref="HullGirderLoadsView"/> class 
        /// </summary>
        public HullGirderLoadsView()
        {
            InitializeComponent();

            // The callback to the view model is attached on Loaded rather than here, because
            // DataContext is set by injection after construction.
            this.Loaded += HullGirderLoadsView_Loaded;
        }
        #endregion
        
        #region ViewModel
        /// <summary>
        ///  This property retrieves the value of the HullGirder character model used in rendering the graph for Cumulative view.
        /// </summary>
        [Dependency("HullGirderLoadsViewModel")]
        public override IViewModel ViewModel 
        { 
            get 
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
                // This keeps a typed reference for the Loaded handler. It is null when the value
                // is not a HullGirderLoadsViewModel.
                m_viewModel = this.DataContext as HullGirderLoadsViewModel;
            }

        }
        #endregion

        #region IView members 

        /// <summary>
        /// On loaded event this sets the call back to update the UI
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">EventArgs</param>
        private void HullGirderLoadsView_Loaded(object sender, RoutedEventArgs e)
        {
            if (m_viewModel != null)
                m_viewModel.CallToView = CallFromViewModel;
        }
        #endregion 

        #region Animation

        /// <summary>
        /// Method to animate property.
        /// </summary>
        /// <param name="target">Target dependency object</param>
        /// <param name="targetValue">The value to be animated to</param>
        /// <param name="propertyName">Property name to be animated</param>
        /// <param name="seconds">Property change animation duration in seconds</param>
        private void AnimatePropertyTo(
                  DependencyObject target,
                  double targetValue,
                  string propertyName,
                  double seconds)
        {
            // construct the animation
            var anim = new DoubleAnimation
            {
                To = targetValue,
                Duration = System.TimeSpan.FromSeconds(seconds)
            };

            // construct the animation board
            var sb = new Storyboard
            {
                Duration = System.TimeSpan.FromSeconds(seconds)
            };

            sb.Children.Add(anim);

            // set the target and the property to animate
            Storyboard.SetTarget(anim, target);
            // The path string is resolved against the target, so propertyName has to be a
            // dependency property of the series, for example "Opacity".
            Storyboard.SetTargetProperty(anim, new PropertyPath(propertyName, new object[] { }));

            // initiate the animation
            sb.Begin();
        }

        /// <summary>
        /// Highlight the series and animate the opacity.
        /// </summary>
        /// <param name="series">The instance for series to be animated.</param>
        private void HighlightSeries(Series series)
        {
            // highlight - set the opacity and thickness
            AnimatePropertyTo(series, 0.6, "Opacity", 0.4);
            // Thickness uses a zero-second duration, so it jumps to 4 at once while opacity fades
            // over 0.4 s to 0.6.
            AnimatePropertyTo(series, 4, "Thickness", 0);
        }

        /// <summary>
        /// Unhighlight the series and animate the opacity.
        /// </summary>
        /// <param name="series">series The instance for series to be animated.</param>
        private void UnHighlightSeries(Series series)
        {
            // lowlight - set the opacity and thickness
            AnimatePropertyTo(series, 1, "Opacity", 0.4);
            // This restores the values used before highlighting: full opacity and thickness 2.
            AnimatePropertyTo(series, 2, "Thickness", 0);
        }

        /// <summary>
        /// Mouse move over event triggered on the chart for series animation
        /// </summary>
        /// <param name="sender">Parameter that has the dragged item.</param>
        /// <param name="e">Mouse event args</param>
        private void OnSeriesMouseEnter(object sender, Infragistics.Controls.Charts.ChartMouseEventArgs e)
        {
            // Mouse events over empty chart space carry no series, so nothing is animated then.
            if (e.Series != null)
                HighlightSeries(e.Series);
        }

        /// <summary>
        /// On series mouse leave move for the chart for series animation
        /// </summary>
        /// <param name="sender">Parameter that has the dragged item.</param>
        /// <param name="e">Mouse event args</param>
        private void OnSeriesMouseLeave(object sender, Infragistics.Controls.Charts.ChartMouseEventArgs e)
        {
            if (e.Series != null)
                UnHighlightSeries(e.Series);
        }

        #endregion

        #region Event
        /// <summary>
        /// Hooks the instance of multi ruler to view model
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">EventArg args</param>
        private void hRuler_Loaded(object sender, RoutedEventArgs e)
        {
            // The ruler lives inside a ControlTemplate, so this reference is only available once
            // the template's Loaded event has fired.
            HullGirderLoadsViewModel viewModel = (HullGirderLoadsViewModel)this.DataContext;
            if (viewModel != null)
            {
                // The chart is assigned again here because this handler can run before or after
                // mainGrid_Loaded.
                viewModel.Chart = this.chart;
                viewModel.SetRuler(sender as CsrsMultiRuler);
                // The view works with whatever instance the view model returns, not necessarily
                // the sender.
                Multiruler = viewModel.GetRuler();
                // This aligns the ruler with the chart width at load time; later size changes are
                // handled by OnSizeChanged.
                Multiruler.Width = chart.ActualWidth;
                Multiruler.Margin = chart.Margin;
                Multiruler.InvalidateVisual();
                Multiruler.UpdateLayout();
            }
        }

        /// <summary>
        /// HullGirderLoadsView: Loaded event of Main Grid
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">EventArg args</param>
        private void mainGrid_Loaded(object sender, RoutedEventArgs e)
        {
            HullGirderLoadsViewModel viewModel = (HullGirderLoadsViewModel)this.DataContext;
            if (viewModel != null)
            {
                viewModel.Chart = chart;
            }
        }

        /// <summary>
        /// HullGirderLoadsView: Selection changed event for load cases.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void loadcases_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            HullGirderLoadsViewModel viewModel = (HullGirderLoadsViewModel)this.DataContext;
            // Changes in selection are ignored while the view model reports IsInitialized, so
            // selection changes made while it is set up do not add plots.
            if (viewModel != null && !viewModel.IsInitialized)
            {
                var list = new List<int>();
                var selectedItems = ((ListBox)sender).SelectedItems;
                // The cast assumes every list item is a SelectableLoadCase.
                foreach (SelectableLoadCase item in selectedItems)
                {
                    list.Add(item.LoadCaseNumber);
                }
                // Track if BM or SF only.
                if (((ListBox)sender).SelectedItems.Count > 1)
                {
                    viewModel.AddBoxPlot(true, list);
                }
                else
                {
                    viewModel.AddBoxPlot(false, list);
                }
                viewModel.OnHgToggleButtonClick();
            }
        }

        /// <summary>
        /// Resizes the ruler to the width of the chart canvas when it changes.
        /// </summary>
        /// <param name="sender">The chart canvas.</param>
        /// <param name="e">SizeChangedEventArgs</param>
        private void OnSizeChanged(object sender, SizeChangedEventArgs e)
        {
            Canvas canvas = sender as Canvas;
            // The width comparison skips repeated layout passes when the width is unchanged. This
            // handler fires for every Canvas inside the chart, since the style targets all of
            // them.
            if (Multiruler != null && Multiruler.Width != canvas.ActualWidth)
            {
                Multiruler.Width = canvas.ActualWidth;
                Multiruler.Margin = canvas.Margin;
                Multiruler.InvalidateVisual();
                Multiruler.UpdateLayout();
            }
        }

        /// <summary>
        /// Re-aligns the ruler to the changed axes and shows it again once the chart has refreshed.
        /// </summary>
        /// <param name="sender">sender.</param>
        /// <param name="e">EventArgs</param>
        private void chart_RefreshCompleted(object sender, EventArgs e)
        {
            if (Multiruler != null)
            {
                // Each axis recorded so far is applied again, because a refresh can undo the ruler
                // margins set earlier.
                foreach (string strAxis in m_lstStrAxis)
                {
                    CallFromViewModel(strAxis);
                }
                // CallFromViewModel collapses the ruler, so it is shown again only after the chart
                // has finished refreshing.
                Multiruler.Visibility = Visibility.Visible;
            }
        }
        #endregion
        #region Methods
        /// <summary>
        /// Method to invalidate the View when chart is scrolled or zoomed.
        /// </summary>
        private void UpdateChartRuler()
        {
            // Lines are added on to the ruler within visible region.
            if (Multiruler != null)
            {
                Multiruler.InvalidateVisual();
                Multiruler.UpdateLayout();
            }
        }

        /// <summary>
        ///  Call To View method which gets loading loading instance and set the margin for the ruler
        /// </summary>
        /// <param name="args">axes Name</param>
        public void CallFromViewModel(object args)
        {
            double dValue = 0;
            if (Multiruler != null && args != null)
            {
                // Chart change modify ruler.
                Multiruler.Visibility = Visibility.Collapsed;
                // Thickness is a struct, so this copy must be assigned back to Margin before the
                // change takes effect.
                Thickness th = Multiruler.Margin;

                String strAxis = args?.ToString();
                // Initially the alignemnt set to stretch. If both axes have changed then it will be set to stretch as default is only for right alignment.
                Multiruler.HorizontalAlignment = HorizontalAlignment.Stretch;

                // Axis names are recorded only once; the count of distinct names decides the
                // alignment below.
                if (!m_lstStrAxis.Contains(strAxis))
                {
                    m_lstStrAxis.Add(strAxis);
                }
                // The zAxis extent sets the left margin; any other axis name sets the right margin
                // from yAxis. For example, an extent of 40 gives a margin of 40 on that side.
                if (strAxis.Equals(zAxis.Name))
                {
                    Multiruler.HorizontalAlignment = m_lstStrAxis.Count == 1 ? HorizontalAlignment.Left : HorizontalAlignment.Left;
                    dValue = zAxis.LabelSettings.Extent;
                    AxisLabelsLocation eLocation = zAxis.LabelSettings.Location;
                    th.Left = dValue;
                }
                else
                {
                    // With only one axis recorded the ruler aligns right; once a second axis is
                    // recorded it aligns left.
                    Multiruler.HorizontalAlignment = m_lstStrAxis.Count == 1 ? HorizontalAlignment.Right : HorizontalAlignment.Left;
                    dValue = yAxis.LabelSettings.Extent;
                    AxisLabelsLocation eLocation = yAxis.LabelSettings.Location;
                    th.Right = dValue;
                }
                Multiruler.Margin = th;

                UpdateChartRuler();

            }
        }
        /// <summary>
        /// Set Margin for the given position.
        /// </summary>
        /// <param name="thickMargin">Thickness margin</param>
        /// <param name="Location">AxisLabelsLocation Enum</param>
        /// <param name="dValue">Width for which the margin should be set</param>
        private void SetMargin(Thickness thickMargin, AxisLabelsLocation Location, double dValue)
        {
            // Thickness is passed by value, so these assignments change only the local copy.
            if (Location == AxisLabelsLocation.OutsideLeft)
            {
                thickMargin.Left = dValue;
            }
            if (Location == AxisLabelsLocation.OutsideRight)
            {
                thickMargin.Right = dValue;
            }
        }
        #endregion 
    }
}
