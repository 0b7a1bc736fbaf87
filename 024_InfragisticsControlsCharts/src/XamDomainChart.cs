using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using Infragistics.Controls;
using System.Windows.Controls.Primitives;
using Infragistics.Controls.Charts;

namespace Infragistics.Controls.Charts
{
	/// <summary>
	/// The based class for settings to configure a chart within <see cref="XamDataChart"/> instance.
	/// </summary>
	public abstract partial class XamDomainChart : Control, INotifyPropertyChanged
	{
		#region Members

		/// <summary>
		/// Occurs when a template is applied.
		/// </summary>
		public override void OnApplyTemplate()
		{
			base.OnApplyTemplate();

			// GetTemplateChild with "as" yields null when the template lacks the named part or it
			// is not a XamDataChart, so Implementation.DataChart is cleared rather than kept from
			// an earlier template.
			this.Implementation.DataChart = this.GetTemplateChild(DataChartElementName) as XamDataChart;
		}

		#endregion Members

		#region Properties

		#region DataChart

		/// <summary>
		/// Gets a reference to the parent chart when the series is added.
		/// </summary>
		[Browsable(false)]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public XamDataChart DataChart
		{
			// Reads through to Implementation, so this stays null until a template has been
			// applied.
			get
			{
				return this.Implementation.DataChart;
			}
		}

		#endregion DataChart

		#endregion Properties
	}
}
