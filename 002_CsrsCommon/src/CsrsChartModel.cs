/*
 * Holds one chart point with a numeric x value, an optional y value and a label, and notifies
 * bound listeners through PropertyChanged whenever one of these three is set.
 */
using System.ComponentModel;

namespace Csrs.Common
{
    public class CsrsChartModel : INotifyPropertyChanged
    {
        private double m_xValue;
        /// <summary>
        /// Null marks a point that has no y value.
        /// </summary>
        private double? m_yValue;
        private string m_label;

        public CsrsChartModel()
        {
        }

        /// <summary>
        /// Writes the fields directly, so building a point raises no PropertyChanged; the label
        /// defaults to null.
        /// </summary>
        public CsrsChartModel(double _xValue, double? _yValue, string _label = null)
        {
            this.m_xValue = _xValue;
            this.m_yValue = _yValue;
            this.m_label = _label;
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public double XValue
        {
            get { return this.m_xValue; }
            set
            {
                // The event fires on every set, even when the new value equals the old one.
                this.m_xValue = value;
                this.RaisePropertyChanged(nameof(this.XValue));
            }
        }

        /// <summary>The value of the point, as the report charts' filters read it (0 when it has none).</summary>
        public double X => YValue ?? 0;

        public double? YValue
        {
            get { return this.m_yValue; }
            set
            {
                this.m_yValue = value;
                this.RaisePropertyChanged(nameof(this.YValue));
            }
        }

        public string Label
        {
            get { return this.m_label; }
            set
            {
                this.m_label = value;
                this.RaisePropertyChanged(nameof(this.Label));
            }
        }

        /// <summary>
        /// Design load scenario or loading condition of the series, the legend title
        /// LegendTitleParameterConverter (022) shows.
        /// </summary>
        public string ScenarioName { get; set; }

        /// <summary>
        /// Public so callers can announce a change by name; with no handler attached, the
        /// null-conditional call does nothing.
        /// </summary>
        public void RaisePropertyChanged(string propertyName)
        {
            this.PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
