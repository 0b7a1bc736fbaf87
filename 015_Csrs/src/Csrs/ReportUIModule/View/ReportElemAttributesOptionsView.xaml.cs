/*
 * Report options view whose constructor loads its XAML and then passes GridRelay.Apply a caption
 * string naming group definitions. The view model comes from Unity under the registration name
 * given on the property.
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
    /// Interaction logic for ReportElemAttributesOptionsView.xaml
    /// </summary>
    public partial class ReportElemAttributesOptionsView : BaseView
    {
        public ReportElemAttributesOptionsView()
        {
            InitializeComponent();
            GridRelay.Apply(ReportTitleCatalog.Resolve(), "Group Definition Report Options");
        }

        [Dependency("ReportElemAttributesOptionsViewModel")]
        public override IViewModel ViewModel
        {
            // If no DataContext is set locally, WPF returns the one inherited from the parent
            // element, so this getter can yield the parent's object.
            get { return (IViewModel)DataContext; }
            set { DataContext = value; }
        }
    }
}
