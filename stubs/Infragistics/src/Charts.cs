// Stand-in for Infragistics.Controls.Charts (XamDataChart): chart, axes, scatter line series and legend as plain WPF controls.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Markup;

[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Charts")]
[assembly: XmlnsDefinition("http://schemas.infragistics.com/xaml", "Infragistics.Controls.Menus")]

namespace Infragistics.Controls
{
    public delegate void RefreshCompletedEventHandler(object sender, EventArgs e);
}

namespace Infragistics.Controls.Charts
{
    /// <summary>The chart: its Axes and Series.</summary>
    public class XamDataChart : Control
    {
        public XamDataChart()
        {
            Axes = new AxisCollection();
            Series = new ObservableCollection<Series>();
        }

        public AxisCollection Axes { get; set; }

        public ObservableCollection<Series> Series { get; set; }

        public static readonly DependencyProperty LegendProperty =
            DependencyProperty.Register("Legend", typeof(Legend), typeof(XamDataChart));

        /// <summary>The legend the series are listed in.</summary>
        public Legend Legend
        {
            get { return (Legend)GetValue(LegendProperty); }
            set { SetValue(LegendProperty, value); }
        }

        public event EventHandler<ChartMouseEventArgs> SeriesMouseEnter;
        public event EventHandler<ChartMouseEventArgs> SeriesMouseLeave;
        public event Infragistics.Controls.RefreshCompletedEventHandler RefreshCompleted;
    }

    /// <summary>The chart's axes; an axis is also found by its name.</summary>
    public class AxisCollection : ObservableCollection<Axis>
    {
        public Axis this[string name] => this.FirstOrDefault(a => a.Name == name);
    }

    public abstract class Axis : Control
    {
        public AxisLabelSettings LabelSettings { get; set; } = new AxisLabelSettings();

        /// <summary>The label template or format of the axis.</summary>
        public object Label { get; set; }
    }

    /// <summary>Where an axis draws its labels and the room they take.</summary>
    public class AxisLabelSettings
    {
        public double Extent { get; set; }
        public AxisLabelsLocation Location { get; set; }
        public Visibility Visibility { get; set; }
        public System.Windows.Media.Brush Foreground { get; set; }
    }

    /// <summary>A numeric axis: its range (MinimumValue..MaximumValue) and Interval.</summary>
    public abstract class NumericAxisBase : Axis
    {
        public static readonly DependencyProperty MinimumValueProperty =
            DependencyProperty.Register("MinimumValue", typeof(double), typeof(NumericAxisBase), new FrameworkPropertyMetadata(double.NaN));

        public static readonly DependencyProperty MaximumValueProperty =
            DependencyProperty.Register("MaximumValue", typeof(double), typeof(NumericAxisBase), new FrameworkPropertyMetadata(double.NaN));

        public static readonly DependencyProperty IntervalProperty =
            DependencyProperty.Register("Interval", typeof(double), typeof(NumericAxisBase), new FrameworkPropertyMetadata(double.NaN));

        public double MinimumValue
        {
            get { return (double)GetValue(MinimumValueProperty); }
            set { SetValue(MinimumValueProperty, value); }
        }

        public double MaximumValue
        {
            get { return (double)GetValue(MaximumValueProperty); }
            set { SetValue(MaximumValueProperty, value); }
        }

        public double Interval
        {
            get { return (double)GetValue(IntervalProperty); }
            set { SetValue(IntervalProperty, value); }
        }
    }

    public class NumericXAxis : NumericAxisBase
    {
    }

    /// <summary>The visible range an axis hands its tick mark source before it asks for the ticks.</summary>
    public class TickmarkValuesInitializationParameters
    {
        public double VisibleMinimum { get; set; }

        public double VisibleMaximum { get; set; }
    }

    /// <summary>Where an axis draws its major and minor tick marks (none unless a subclass says).</summary>
    public class TickmarkValues : DependencyObject
    {
        public virtual void Initialize(TickmarkValuesInitializationParameters initializationParameters)
        {
        }

        public virtual System.Collections.Generic.IEnumerable<double> MajorValues()
        {
            return new double[0];
        }

        public virtual System.Collections.Generic.IEnumerable<double> MinorValues()
        {
            return new double[0];
        }
    }

    /// <summary>The event an axis raises when its range changes.</summary>
    public class AxisRangeChangedEventArgs : EventArgs
    {
    }

    public class NumericYAxis : NumericAxisBase
    {
    }

    public abstract class Series : Control
    {
        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register("ItemsSource", typeof(IEnumerable), typeof(Series));

        public static readonly DependencyProperty TitleProperty =
            DependencyProperty.Register("Title", typeof(object), typeof(Series));

        public static readonly DependencyProperty LegendProperty =
            DependencyProperty.Register("Legend", typeof(Legend), typeof(Series));

        public IEnumerable ItemsSource
        {
            get { return (IEnumerable)GetValue(ItemsSourceProperty); }
            set { SetValue(ItemsSourceProperty, value); }
        }

        public object Title
        {
            get { return GetValue(TitleProperty); }
            set { SetValue(TitleProperty, value); }
        }

        public Legend Legend
        {
            get { return (Legend)GetValue(LegendProperty); }
            set { SetValue(LegendProperty, value); }
        }

        /// <summary>The line's brush, thickness and dashes, and the markers' brush and template.</summary>
        public System.Windows.Media.Brush Brush { get; set; }
        public double Thickness { get; set; } = 1.5;
        public System.Windows.Media.DoubleCollection DashArray { get; set; }
        public System.Windows.Media.Brush MarkerBrush { get; set; }
        public DataTemplate MarkerTemplate { get; set; }
    }

    /// <summary>Points (XMemberPath, YMemberPath) of the items.</summary>
    public class ScatterSeries : Series
    {
    }

    /// <summary>A series of points (XMemberPath, YMemberPath) on an X and a Y axis.</summary>
    public abstract class ScatterBase : Series
    {
        public static readonly DependencyProperty XAxisProperty =
            DependencyProperty.Register("XAxis", typeof(NumericXAxis), typeof(ScatterBase));

        public static readonly DependencyProperty YAxisProperty =
            DependencyProperty.Register("YAxis", typeof(NumericYAxis), typeof(ScatterBase));

        public NumericXAxis XAxis
        {
            get { return (NumericXAxis)GetValue(XAxisProperty); }
            set { SetValue(XAxisProperty, value); }
        }

        public NumericYAxis YAxis
        {
            get { return (NumericYAxis)GetValue(YAxisProperty); }
            set { SetValue(YAxisProperty, value); }
        }

        public string XMemberPath { get; set; }

        public string YMemberPath { get; set; }
    }

    /// <summary>Points (XMemberPath, YMemberPath) of the items joined by lines.</summary>
    public class ScatterLineSeries : ScatterBase
    {
    }

    public class ChartMouseEventArgs : EventArgs
    {
        public ChartMouseEventArgs(Series series, object item) { Series = series; Item = item; }
        public Series Series { get; private set; }
        public object Item { get; private set; }
    }

    /// <summary>Where an axis draws its labels.</summary>
    public enum AxisLabelsLocation { OutsideTop, OutsideBottom, OutsideLeft, OutsideRight, InsideTop, InsideBottom, InsideLeft, InsideRight }

    public class Legend : ContentControl
    {
    }
}
