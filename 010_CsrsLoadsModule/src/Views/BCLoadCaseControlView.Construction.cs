using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Infragistics.Windows.Behaviors;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Csrs.UserinterfaceUtil;
using Csrs.LoadsModule.ViewModels;
using System.Collections.Generic;
using DataModelEntities = Csrs.DataModelEntities;
using Csrs.DataModelEntities.Model;
using Csrs.DataModelEntities;
using Csrs.CustomControls;
using Infragistics.Windows.Editors;
using Base = Csrs.Common.Base;
using Infragistics.Collections;
using System.Windows.Automation.Peers;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for BCLoadCaseControlView.xaml
    /// </summary>
    public partial class BCLoadCaseControlView : Base.BaseView
    {
        public BCLoadCaseControlView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Supplies the view's own automation peer to UI automation clients.
        /// </summary>
        protected override AutomationPeer OnCreateAutomationPeer()
        {
            return new BCLoadCaseControlViewAutomationPeer(this);
        }

        /// <summary>
        /// Refereshes the editors if the yiled  condition is changed to update yiled margin
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void _xdg_BulkCStrengthLoadPattern_SelectedItemsChanged(object sender, SelectedItemsChangedEventArgs e)
        {
           // Editors are refreshed so that displayed values derived from the selected pattern are
           // recomputed.
           _gridStrLoadPattern.RefreshEditors(); 
        }      
        /// <summary>
        /// Strength load pattern clear filter clicked in context menu of datagrid
        /// </summary>
        /// <param name="clickedItem"></param>
        public void StrLoadPatternClearFilter(string clickedItem)
        {
            (DataContext as BCLoadCaseViewModel).StrengthClearFilters(clickedItem);           
        }

        #region Strength Load
        /// <summary>
        /// strength load pattern clear filter
        /// </summary>
        /// <param name="clickedItem"></param>
        public void BCStrengthLoadCaseclearfilter(string clickedItem)
        {
            (DataContext as BCLoadCaseViewModel).StrengthLoadCaseClearFilters(clickedItem);            
        }

        #endregion
        private void BC_CargoHoldMassCondition_Changed_Save(object sender, RoutedEventArgs e)
        {
            (DataContext as BCLoadCaseViewModel).CargoMassCondition_Cond = e.OriginalSource.ToString().Substring(e.OriginalSource.ToString().LastIndexOf(':') + 2);
        }

    }
}
