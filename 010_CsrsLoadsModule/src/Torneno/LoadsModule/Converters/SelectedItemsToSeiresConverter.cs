/*
 * Keeps the series on a scatter chart in step with a list of selected load cases, working on the
 * chart directly rather than through the returned value. Each conversion hides every series, then
 * re-shows those already built for a selected item, or builds one line series for each component
 * and value type that has points and binds it to the chart's axes by position. A static helper
 * rebuilds the three axes in the order those positions expect.
 */
using Torneno.UserInterfaceUtil;
using Csrs.DataModel.Entities;
using Infragistics.Controls.Charts;
using Infragistics.Controls.Charts.Util;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;

namespace Torneno.LoadsModule.Converters
{
    public class SelectedItemsToSeiresConverter : IMultiValueConverter
    {
        private NumericXAxis xLAxis;
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // values[0] must be the chart and values[1] the selected items as an IList<object>;
            // each item is used as a SelectableLoadCase.
            XamDataChart chart = values[0] as XamDataChart;
            // Hiding everything first is what removes deselected items from view, because their
            // series are never taken out of the chart; hiding a series also hides the labels of
            // its Y axis.
            foreach (Series s in chart.Series)
            {
                UIElement ue = s as UIElement;
                ue.Visibility = Visibility.Collapsed;
                (ue as ScatterBase).YAxis.LabelSettings.Visibility = Visibility.Collapsed;
            }

            foreach (var item in (values[1] as IList<object>))
            {
                // An item that already has series is matched by DataContext, and all of its series
                // and their Y axis labels are shown again instead of being rebuilt.
                if (chart.Series.Where(s => s.DataContext == item).FirstOrDefault() != null)
                {
                    foreach (Series s in chart.Series.Where(s => s.DataContext == item))
                    {
                        UIElement ue = s as UIElement;
                        ue.Visibility = Visibility.Visible;

                        (ue as ScatterBase).YAxis.LabelSettings.Visibility = Visibility.Visible;
                    }

                    continue;
                }

                // Each component number from 0 to 7 is parsed into a ComponentNames value, and the
                // item's points are filtered by that component.
                for (int i = 0; i < 8; i++)
                {
                    ComponentNames componentName = (ComponentNames)Enum.Parse(typeof(ComponentNames), i.ToString());

                    var results = (item as SelectableLoadCase).SeriesData.Where(a => a.Name == componentName);
                    if (results.Any())
                    {
                        // Every ComponentValueType is tried, so one item can get several series:
                        // points for one component with two value types give two lines, titled
                        // "<component>-<type>".
                        var componentValues = (ComponentValueType[])Enum.GetValues(typeof(ComponentValueType));
                        for (int j = 0; j < componentValues.Length; j++)
                        {
                            var type = componentValues[j];
                            var resultBytype = results.Where(a => a.Type == type);
                            if (resultBytype.Any())
                            {
                                // The collection holds only the points of this component and type;
                                // the first and last points of the item's whole SeriesData are
                                // also flagged IsSingularPoint.
                                DataPointCollection dataPointCollection = new DataPointCollection(componentName, new ObservableCollection<DataPoint>(resultBytype));

                                (item as SelectableLoadCase).SeriesData[0].IsSingularPoint = true;
                                (item as SelectableLoadCase).SeriesData[(item as SelectableLoadCase).SeriesData.Count - 1].IsSingularPoint = true;
                                // The same brush colours both the line and its markers, chosen by
                                // component and value type from the Enhanced group.
                                Brush brush = DiagramColors.GetComponentColorBrush(componentName, type, DiagramColors.ColorsGroup.Enhanced);

                                // Each point supplies XValue and YValue; the tooltip and marker
                                // template come from the chart's resources under "tooltip" and
                                // "markerTemplate".
                                ScatterLineSeries line = new ScatterLineSeries()
                                {
                                    XMemberPath = "XValue",
                                    YMemberPath = "YValue",
                                    Title = componentName.ToString() + '-' + type.ToString(),
                                    ToolTip = chart.Resources["tooltip"],
                                    Brush = brush,
                                    MarkerBrush = brush,
                                    MarkerTemplate = chart.Resources["markerTemplate"] as DataTemplate

                                };
                                // The X axis is the chart's first axis.
                                line.SetBinding(ScatterLineSeries.XAxisProperty, new Binding() { Source = chart.Axes.FirstOrDefault() });

                                // The Y axis is chosen only from the Units of the item's first
                                // point: KN binds to Axes[1] and anything else binds to Axes[2],
                                // so all series of one item share one Y axis.
                                if ((item as SelectableLoadCase).SeriesData[0].Units == UnitTypes.KN)
                                {
                                    line.SetBinding(ScatterLineSeries.YAxisProperty, new Binding() { Source = chart.Axes[1] });
                                }
                                else
                                {
                                    line.SetBinding(ScatterLineSeries.YAxisProperty, new Binding() { Source = chart.Axes[2] });

                                }

                                // This DataContext is what the reuse check at the start of Convert
                                // matches on a later conversion.
                                line.SetBinding(ScatterLineSeries.DataContextProperty, new Binding() { Source = item as SelectableLoadCase });
                                // Binds to the points of this component and value type only.
                                line.SetBinding(ScatterLineSeries.ItemsSourceProperty, new Binding() { Source = dataPointCollection });

                                // Once added, the series stays in the chart; later conversions
                                // only collapse it or show it again.
                                chart.Series.Add(line);


                            }

                        }
                    }
                }


            }
            // The binding target receives null because all of the work is done on the chart
            // itself.
            return null;
        }

        void YAxis_SizeChanged(object sender, SizeChangedEventArgs e)
        {

        }

        void XAxis_RangeChanged(object sender, AxisRangeChangedEventArgs e)
        {
            NumericXAxis axis = (NumericXAxis)sender;

        }

        //// Recreates the axe to update the templates, members and properties consumed after SeriesViewer.Loaded is called
        static void RecreateAxes(XamDataChart chart)
        {
            var xAxis = new NumericXAxis()
            {
                Label = chart.Resources["axisXLabelTemplate"],

                LabelSettings = new AxisLabelSettings() { Location = AxisLabelsLocation.OutsideBottom, Foreground = new SolidColorBrush(Colors.Black)},
            };
            var yAxisKN = new NumericYAxis()
            {
                Label = chart.Resources["axisKNLabelTemplate"],
                LabelSettings = new AxisLabelSettings() { Extent = 100, Location = AxisLabelsLocation.OutsideRight},
            };

            var yAxisKNM = new NumericYAxis()
            {
                Label = chart.Resources["axisKNMLabelTemplate"],
                LabelSettings = new AxisLabelSettings() { Extent = 100, Location = AxisLabelsLocation.OutsideLeft}
            };

            // Clearing first and then adding in this order puts the X axis at index 0, the KN axis
            // at 1 and the KNM axis at 2, the positions Convert binds series to.
            chart.Axes.Clear();
            chart.Axes.Add(xAxis);
            chart.Axes.Add(yAxisKN);
            chart.Axes.Add(yAxisKNM);
        }
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
