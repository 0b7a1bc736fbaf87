/*
 * Code-behind for a stiffeners screen with library toggle buttons: user-defined, rule-defined and
 * import. It reaches views in other Prism regions through the injected region manager. Button
 * clicks and Alt+letter shortcuts pass choices to the view model, clear selections in the project,
 * master-library or user-defined grids, and move focus. Size changes push a derived height into
 * the view model and cap the heights of grids in neighbouring views. The view model arrives
 * through Unity property injection and is also published as an application resource until the view
 * unloads.
 */
using Csrs.Common.Base;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using Csrs.BasicDataModule.ViewModels;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using Microsoft.Practices.Prism.Modularity;
using Csrs.CustomControls;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for StiffenersView.xaml
    /// </summary>
    public partial class StiffenersView : BaseView
    {
        IRegionManager m_regionmgr;
        /// <summary>
        /// Set by an Alt key press and cleared by the very next key press, so it links an Alt press
        /// to the key that follows it.
        /// </summary>
        private bool AltKeyPressed;
        /// <summary>
        /// InitializeComponent loads the markup here; the view model arrives later through the Unity
        /// dependency on ViewModel.
        /// </summary>
        public StiffenersView(IRegionManager _region)
        {
            InitializeComponent();
            m_regionmgr = _region;
            this.Unloaded += new RoutedEventHandler(StiffenersView_Unloaded);
        }
        /// <summary>
        /// Removing the resource lets the next instance's ViewModel setter register its own view
        /// model, because the setter only adds the key when it is absent.
        /// </summary>
        void StiffenersView_Unloaded(object sender, RoutedEventArgs e)
        {
            Application.Current.Resources.Remove("StiffenersViewModel");
        }
        [Dependency("StiffenersViewModel")]
        public override Common.Interfaces.IViewModel ViewModel
        {
            get
            {
                return (Common.Interfaces.IViewModel)DataContext;
            }
            // When the key is already present, the existing resource is kept and this view model
            // is only set as the DataContext. SetStiffenersViewHieght runs after DataContext is
            // assigned.
            set
            {
                DataContext = value;
                if (!Application.Current.Resources.Contains("StiffenersViewModel"))
                    Application.Current.Resources.Add("StiffenersViewModel", DataContext);
                SetStiffenersViewHieght();
            }
        }

        /// <summary>
        /// Checks Import, unchecks and whitens the other two library buttons, then clears selection
        /// and scrolls to the top in every project library grid. A sender that is not a
        /// TornenoToggleButton throws on the Focusable check.
        /// </summary>
        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            CsrsToggleButton _toggleButton = sender as CsrsToggleButton;
            if (_toggleButton.Focusable)
            {
                _toggleButton.IsChecked = true;
                btnUserDefined.IsChecked = false;
                btnRuleDefined.IsChecked = false;
                btnUserDefined.Foreground = new SolidColorBrush(Colors.White);
                btnRuleDefined.Foreground = new SolidColorBrush(Colors.White);
                _toggleButton.Foreground = new SolidColorBrush(Colors.Black);
                foreach (object activeView in m_regionmgr.Regions["ProjectLibraryRegion"].ActiveViews)
                {
                    ProjectLibrary projectLibrary = (ProjectLibrary)activeView;
                    // Selection is cleared and the grid is scrolled back to the top, so the newly
                    // chosen library opens at the start with nothing selected.
                    projectLibrary.dgProjectItems.ExecuteCommand(DataPresenterCommands.ClearAllSelected); // Cleared all the selected cells in the page, while switching to Import library
                    projectLibrary.dgProjectItems.ScrollInfo.SetVerticalOffset(0);
                }
            }
        }

        /// <summary>
        /// Makes the sender the checked button with black text, and makes btnRuleDefined and
        /// btnImport unchecked with white text. Every active project library grid has its selection
        /// cleared and is scrolled to the top. Unlike the Import click, it then recomputes the view
        /// height.
        /// </summary>
        private void btnUserDefined_Click(object sender, RoutedEventArgs e)
        {
            CsrsToggleButton _toggleButton = sender as CsrsToggleButton;
            if (_toggleButton.Focusable)
            {
                _toggleButton.IsChecked = true;
                btnRuleDefined.IsChecked = false;
                btnImport.IsChecked = false;
                btnRuleDefined.Foreground = new SolidColorBrush(Colors.White);
                btnImport.Foreground = new SolidColorBrush(Colors.White);
                _toggleButton.Foreground = new SolidColorBrush(Colors.Black);
                #region Cleared all the selected cells in the page, while switching the library 
                foreach (object activeView in m_regionmgr.Regions["ProjectLibraryRegion"].ActiveViews)
                {
                    ProjectLibrary projectLibrary = (ProjectLibrary)activeView;
                    projectLibrary.dgProjectItems.ExecuteCommand(DataPresenterCommands.ClearAllSelected); 
                    projectLibrary.dgProjectItems.ScrollInfo.SetVerticalOffset(0);
                }
                #endregion
                SetStiffenersViewHieght();
            }
        }

        /// <summary>
        /// Same steps as the user-defined click, but the buttons turned off are btnUserDefined and
        /// btnImport.
        /// </summary>
        private void btnMasterLibrary_Click(object sender, RoutedEventArgs e)
        {
            CsrsToggleButton _toggleButton = sender as CsrsToggleButton;
            if (_toggleButton.Focusable)
            {
                _toggleButton.IsChecked = true;
                btnUserDefined.IsChecked = false;
                btnImport.IsChecked = false;
                btnUserDefined.Foreground = new SolidColorBrush(Colors.White);
                btnImport.Foreground = new SolidColorBrush(Colors.White);
                _toggleButton.Foreground = new SolidColorBrush(Colors.Black);
                #region Cleared all the selected cells in the page, while switching the library 
                foreach (object activeView in m_regionmgr.Regions["ProjectLibraryRegion"].ActiveViews)
                {
                    ProjectLibrary projectLibrary = (ProjectLibrary)activeView;
                    projectLibrary.dgProjectItems.ExecuteCommand(DataPresenterCommands.ClearAllSelected); 
                    projectLibrary.dgProjectItems.ScrollInfo.SetVerticalOffset(0);
                }
                #endregion
                SetStiffenersViewHieght();
            }
        }

        /// <summary>
        /// WPF reports keys pressed while Alt is held through SystemKey, which is why SystemKey is
        /// tested. With the flag set, the key is handled and the flag cleared before any letter
        /// check. So any key after Alt uses up the flag, even one with no matching letter. For
        /// example, Alt then M sends "M" to the view model and clears selection in every project
        /// library grid.
        /// </summary>
        private void BaseView_KeyDown(object sender, KeyEventArgs e)
        {
            if (AltKeyPressed)
            {
                // The DataContext is expected to be a StiffenersViewModel whenever a shortcut
                // arrives.
                StiffenersViewModel _stiffenersViewModel = DataContext as StiffenersViewModel;
                AltKeyPressed = false;
                if (e.SystemKey == Key.A)
                {
                    _stiffenersViewModel.CaptureKeyPress("A");
                }
                if (e.SystemKey == Key.S)
                {
                    _stiffenersViewModel.CaptureKeyPress("S");
                }
                if (e.SystemKey == Key.C)
                {
                    _stiffenersViewModel.CaptureKeyPress("C");
                }
                if (e.SystemKey == Key.E)
                {
                    _stiffenersViewModel.CaptureKeyPress("E");
                }
                if (e.SystemKey == Key.N)
                {
                    _stiffenersViewModel.CaptureKeyPress("N");
                }
                if (e.SystemKey == Key.D)
                {
                    _stiffenersViewModel.CaptureKeyPress("D");
                }
                if (e.SystemKey == Key.T)
                {
                    _stiffenersViewModel.CaptureKeyPress("T");
                }
                if (e.SystemKey == Key.M)  //Master Library
                {
                    _stiffenersViewModel.CaptureKeyPress("M");
                    if (m_regionmgr.Regions.ContainsRegionWithName("ProjectLibraryRegion"))
                    {
                        foreach (object activeView in m_regionmgr.Regions["ProjectLibraryRegion"].ActiveViews)
                        {
                            ProjectLibrary projectLibrary = (ProjectLibrary)activeView;
                            projectLibrary.dgProjectItems.ExecuteCommand(DataPresenterCommands.ClearAllSelected); // Cleared all the selected cells in the page, while switching to Master Library
                        }
                    }

                }
                if (e.SystemKey == Key.U)  //UsersDefined library
                {
                    _stiffenersViewModel.CaptureKeyPress("U");
                    if (m_regionmgr.Regions.ContainsRegionWithName("UserDefinedView"))
                    {
                        foreach (object activeView in m_regionmgr.Regions["UserDefinedView"].ActiveViews)
                        {
                            UserDefinedView usrDefinedView = (UserDefinedView)activeView;
                            usrDefinedView.grdUserDefined.ExecuteCommand(DataPresenterCommands.ClearAllSelected); // Cleared all the selected cells in the page, while switching to User Defined library
                        }
                    }
                }
                // The focus move in OnimportCancel only happens when the view model's
                // m_importCancel is false after CaptureKeyPress("I") has run.
                if (e.SystemKey == Key.I)  //Import library
                {
                    _stiffenersViewModel.CaptureKeyPress("I");
                    if (!_stiffenersViewModel.m_importCancel)
                    {
                        OnimportCancel();
                    }
                }
            }
            // This check comes after the shortcut handling. A second Alt press therefore first
            // clears the flag and then sets it again, so Alt, Alt, S still sends "S".
            if (e.SystemKey == Key.LeftAlt || e.SystemKey == Key.RightAlt)
            {
                AltKeyPressed = true;
            }
        }

        /// <summary>
        /// The selection collections are cleared directly and any active cell is deactivated,
        /// instead of running the grid's clear command. The switch then maps the CommandParameter
        /// to a button: "Master" focuses btnRuleDefined, "UsrDefined" focuses btnUserDefined and
        /// "Import" focuses btnImport. Any other value leaves focus where it is.
        /// </summary>
        private void SetFocusOnButtons(object sender, RoutedEventArgs e)
        {
            CsrsToggleButton _clicked = sender as CsrsToggleButton;
            #region Cleared all the selected cells, while switching between the library
            if (m_regionmgr.Regions.FirstOrDefault(p => p.Name == "ProjectLibraryRegion") != null) 
                foreach (object activeView in m_regionmgr.Regions["ProjectLibraryRegion"].ActiveViews)
                {
                    ProjectLibrary projectLibrary = (ProjectLibrary)activeView;
                    projectLibrary.dgProjectItems.SelectedItems.Records.Clear();
                    projectLibrary.dgProjectItems.SelectedItems.Cells.Clear();
                    projectLibrary.dgProjectItems.SelectedItems.Fields.Clear();
                    if (projectLibrary.dgProjectItems.ActiveCell != null)
                        projectLibrary.dgProjectItems.ActiveCell.IsActive = false;
                }
            #endregion
            switch (_clicked.CommandParameter.ToString())
            {
                case "Master":
                    btnRuleDefined.Focus();
                    break;
                case "UsrDefined":
                    btnUserDefined.Focus();
                    break;
                case "Import":
                    btnImport.Focus();
                    break;
            }

        }

        /// <summary>
        /// Moves focus back into the master library region only when the view model's explorerBar
        /// has at least one entry.
        /// </summary>
        private void btnImport_Unchecked(object sender, RoutedEventArgs e)
        {
            
            StiffenersViewModel _stiffenerViewModel = DataContext as StiffenersViewModel;
            if (_stiffenerViewModel.explorerBar.Count > 0)
            {
                OnimportCancel();
            }

        }

        /// <summary>
        /// Active views in MasterLibraryRegion are recognised by comparing their ToString result
        /// with a full type name. A StiffenerSelectedView has its Edit control made focusable and
        /// focused. A MasterLibraryView has its dgMasterLibrary grid made focusable and focused.
        /// Nothing happens when the region is not registered.
        /// </summary>
        private void OnimportCancel()
        {
            if (m_regionmgr.Regions.ContainsRegionWithName("MasterLibraryRegion"))
            {
                foreach (object viewInactive in m_regionmgr.Regions["MasterLibraryRegion"].ActiveViews)
                {
                    if (viewInactive != null && viewInactive.ToString() == "Csrs.BasicDataModule.Views.StiffenerSelectedView")
                    {
                        StiffenerSelectedView stifSelectedView = (StiffenerSelectedView)viewInactive;
                        stifSelectedView.Edit.Focusable = true;
                        stifSelectedView.Edit.Focus();
                    }
                    if (viewInactive != null && viewInactive.ToString() == "Csrs.BasicDataModule.Views.MasterLibraryView")
                    {
                        MasterLibraryView mstselView = (MasterLibraryView)viewInactive;
                        mstselView.dgMasterLibrary.Focusable = true;
                        mstselView.dgMasterLibrary.Focus();
                    }
                }
            }
        }

        /// <summary>
        /// The view model height is stored as a string of the window height minus 176. For example,
        /// an ActualHeight of 800 gives "624".
        /// </summary>
        private void BaseView_SizeChanged(object sender, SizeChangedEventArgs e)
        {

            StiffenersViewModel _stiffenerViewModel = DataContext as StiffenersViewModel;
            _stiffenerViewModel.Height = (stiffWindow.ActualHeight - 176).ToString();
           
            // When the view shrinks, vScroll goes back to the top, so an offset that fits only the
            // larger size is not kept.
            if (e.NewSize.Height < e.PreviousSize.Height)
                vScroll.ScrollToVerticalOffset(0);
            // The properties tab control and the user-defined grid are each capped at half the
            // window height. For example, 800 gives a MaxHeight of 400. Each region is skipped
            // when it is not registered.
            if (m_regionmgr.Regions.ContainsRegionWithName("PropertiesRegion"))
            {
                foreach (object viewInactive in m_regionmgr.Regions["PropertiesRegion"].ActiveViews)
                {
                    if (viewInactive != null && viewInactive.ToString() == "Csrs.BasicDataModule.Views.PropertiesView")
                    {
                        PropertiesView propView = (PropertiesView)viewInactive;
                        propView.pmaTabControl.MaxHeight = ((stiffWindow.ActualHeight)/ 2);
                    }
                }
            }
            if (m_regionmgr.Regions.ContainsRegionWithName("MasterLibraryRegion"))
            {
                foreach (object viewInactive in m_regionmgr.Regions["MasterLibraryRegion"].ActiveViews)
                {

                    if (viewInactive != null && viewInactive.ToString() == "Csrs.BasicDataModule.Views.UserDefinedView")
                    {
                        UserDefinedView UserDefinedView = (UserDefinedView)viewInactive;
                        UserDefinedView.grdUserDefined.MaxHeight = ((stiffWindow.ActualHeight) / 2);
                    }
                }
            }
        }
        /// <summary>
        /// Clears the selection of the grid in each MasterLibraryView that is active in
        /// MasterLibraryRegion.
        /// </summary>
        private void TornenoButton_Click(object sender, RoutedEventArgs e)
        {

            if (m_regionmgr.Regions.ContainsRegionWithName("MasterLibraryRegion"))
            {
                foreach (object viewInactive in m_regionmgr.Regions["MasterLibraryRegion"].ActiveViews)
                {
                    if (viewInactive != null && viewInactive.ToString() == "Csrs.BasicDataModule.Views.MasterLibraryView")
                    {
                        MasterLibraryView Mstlibrary = (MasterLibraryView)viewInactive;
                        Mstlibrary.dgMasterLibrary.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
                    }

                }
            }
        }
        /// <summary>
        /// Starts the outer scroll viewer at its left edge each time the view is loaded.
        /// </summary>
        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            vScroll.ScrollToHorizontalOffset(0d);
        }

        /// <summary>
        /// Sends a null payload for each of two message types, RuleEngineUtility and SaveUndoRedo,
        /// through MessengerInstance.
        /// </summary>
        private void ClearUndoRedoList()
        {
            MessengerInstance.Send<RuleEngineUtility>(null);
            MessengerInstance.Send<SaveUndoRedo>(null);
        }
    }
}
