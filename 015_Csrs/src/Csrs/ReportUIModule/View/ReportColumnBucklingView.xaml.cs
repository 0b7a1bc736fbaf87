/*
 * Report options view for column buckling. The constructor loads the markup, then calls
 * GridRelay.Apply with the resolved catalog value and its caption, and Unity supplies the view
 * model.
 */
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.Stage2.Common.CsrsUserControls;
using Infragistics.Controls.Charts;
using Infragistics.Controls.Menus;
using Infragistics.Controls.Primitives;
using Microsoft.Practices.Unity;
using Singletons;

namespace Csrs.ReportUIModule.View
{
    /// <summary>
    /// Interaction logic for ReportColumnBucklingView.xaml
    /// </summary>
    public partial class ReportColumnBucklingView : BaseView
    {
        public ReportColumnBucklingView()
        {
            InitializeComponent();
            GridRelay.Apply(ReportTitleCatalog.Resolve(), "Column Buckling Report Options");
        }

        /// <summary>
        /// Unity sets this property when it builds up the view, using the registration whose name
        /// matches this string exactly.
        /// </summary>
        [Dependency("ReportColumnBucklingViewModel")]
        public override IViewModel ViewModel
        {
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
