using Csrs.Common;
using Csrs.Common.Undo;
using System.Windows;
using Infragistics.Controls.Charts;
using Csrs.Common.Interfaces;
using System.Windows.Controls;

namespace Csrs.CustomControls
{
    /// <summary>
    /// Plain subclass of XamDataChart; all behaviour comes from the base chart.
    /// </summary>
    public class CsrsXamDataChart : XamDataChart
    {
        public CsrsXamDataChart()
        {
            
        }
    
        /// <summary>Brings the chart's layout up to date with its series (the report charts call it before each capture).</summary>
        public void Flush()
        {
            UpdateLayout();
        }
}
}
