// Stand-in for Infragistics.Controls.Charts.XamDomainChart: the half that 024's fragment
// (024_InfragisticsControlsCharts/src/XamDomainChart.cs, compiled in here) rests on.
using System.ComponentModel;

namespace Infragistics.Controls.Charts
{
    /// <summary>
    /// Base of the domain charts: a templated control whose template part DataChartElementName is
    /// the XamDataChart it drives.
    /// </summary>
    public abstract partial class XamDomainChart
    {
        internal const string DataChartElementName = "DataChart";

        private readonly DomainChartImplementation implementation = new DomainChartImplementation();

        internal DomainChartImplementation Implementation
        {
            get { return implementation; }
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add { implementation.PropertyChanged += value; }
            remove { implementation.PropertyChanged -= value; }
        }
    }

    /// <summary>The state behind a domain chart: the data chart of its template.</summary>
    internal class DomainChartImplementation
    {
        private XamDataChart dataChart;

        public event PropertyChangedEventHandler PropertyChanged;

        public XamDataChart DataChart
        {
            get { return dataChart; }
            set
            {
                if (dataChart == value) return;
                dataChart = value;
                var handler = PropertyChanged;
                if (handler != null) handler(this, new PropertyChangedEventArgs("DataChart"));
            }
        }
    }
}
