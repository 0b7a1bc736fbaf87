/*
 * Code-behind for the duct keel details view: it builds the XAML-defined controls and reads a
 * spacing setting from application configuration.
 */
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using System.Collections.Generic;
using System.Configuration;
using System.Windows;
using System.Windows.Controls;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Infragistics.Windows.Editors;
using Csrs.BasicDataModule.ViewModels;
using Csrs.Common.CommonEntities;

namespace Csrs.BasicDataModule.Views.DetailsViewPage
{
    /// <summary>
    /// Interaction logic for DuctKeelView.xaml
    /// </summary>
    public partial class DuctKeelView : UserControl
    {
        /// <summary>
        /// Read on construction, so the view can only be created when the "Spacing" application
        /// setting exists.
        /// </summary>
        private string _spacing = ConfigurationManager.AppSettings["Spacing"].ToString();
        List<string> myCollectionSource;
        public DuctKeelView()
        {
            InitializeComponent();
        }        
    }
}
