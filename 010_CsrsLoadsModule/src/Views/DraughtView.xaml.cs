using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;
using Csrs.LoadsModule.ViewModels;
using Infragistics.Windows.DataPresenter;
using Microsoft.Practices.Unity;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for DraughtView.xaml
    /// </summary>
    public partial class DraughtView : BaseView
    {
        #region Properties
        /// <summary>
        /// Draught View Model
        /// </summary>
        private DraughtViewModel m_draughtViewModel;
        #endregion
        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public DraughtView()
        {
            // Loaded runs DraughtView_Loaded (which calls InitializeArguments) as well as
            // BaseView_Loaded from the XAML, so two handlers run on each load.
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(DraughtView_Loaded);
            this.Unloaded += new RoutedEventHandler(DraughtView_Unloaded);
        }
        #endregion
        #region ViewModel
        /// <summary>
        /// Draught View Model Property
        /// </summary>
        [Dependency("DraughtViewModel")]
        public override IViewModel ViewModel
        {
            get
            {
                return (IViewModel)this.DataContext;
            }
            set
            {
                this.DataContext = value;
            }

        }
        #endregion
        #region Events
        /// <summary>
        /// DraughtView: Loaded Event
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void DraughtView_Loaded(object sender, RoutedEventArgs e)
        {
            InitializeArguments();
        }

        /// <summary>
        /// DraughtView: Unloaded Event
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void DraughtView_Unloaded(object sender, RoutedEventArgs e)
        {
            // Unloaded can fire during shutdown, when Application.Current may already be null, so
            // both it and its resource dictionary are checked before removing the entry.
            if (Application.Current != null && Application.Current.Resources != null)
                Application.Current.Resources.Remove("DraughtViewModel");
        }

        /// <summary>
        /// DraughtView: Loaded Event hooked in XAML, logs the graphics loading time
        /// </summary>
        /// <param name="sender">object</param>
        /// <param name="e">RoutedEventArgs</param>
        private void BaseView_Loaded(object sender, RoutedEventArgs e)
        {
            // The stopwatch is stopped straight after it starts, so the logged time covers no
            // loading work and is always close to zero.
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            stopwatch.Stop();
            Logger.Log(string.Format("{0} time - {1}", "Draught View Graphics Loading", stopwatch.Elapsed), EnumCategory.Information, EnumPriority.Low);
        }
        #endregion
        #region Methods
        /// <summary>
        /// Get the Draught View Model
        /// and set the LoadsEyeshot View Model for Draught View.
        /// </summary>
        public void Initialize()
        {
            // Anything other than a DraughtViewModel leaves this null, and then neither labels nor
            // the shared singleton are touched.
            m_draughtViewModel = this.DataContext as DraughtViewModel;
            if (m_draughtViewModel != null)
            {
                GetModuleDetailLabels(m_draughtViewModel.Draught_Text);
                try
                {
                    // This is a shared instance, so these settings also affect any other view that
                    // reads it.
                    LoadsEyeshotViewModel loadsEyeshotViewModel = LoadsEyeshotViewModel.Instance;
                    loadsEyeshotViewModel.IsViewLoaded = ShipType.TruckShip;
                    loadsEyeshotViewModel.ViewName = "DraughtView";
                    loadsEyeshotViewModel.IsViewLoaded = ShipType.TruckShip;
                    // Hack to make the Slamming table appear by refreshing the data source.
                    var source = SlammingGrid.DataSource;
                    // The grid only rebinds when the source reference changes, so setting null
                    // first forces a refresh. If the old source is not an IEnumerable<object>, the
                    // grid is left with no source at all.
                    SlammingGrid.DataSource = null;
                    SlammingGrid.DataSource = source as IEnumerable<object>;
                }
                catch
                {
                    // pass through
                }
            }
        }

        /// <summary>
        /// Needed to ensure all grids don't display selected calls when not in focus
        /// See handler in XAML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void SlammingGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            //Grid had deselected so clear others as well
            DraughtGrid.ActiveRecord = null;
            // Clearing the active record as well as the selection keeps the other grid from
            // showing a highlighted row. Each grid's handler clears only the other grid, never its
            // own.
            DraughtGrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
        }

        /// <summary>
        /// Needed to ensure all grids don't display selected calls when not in focus
        /// See handler in XAML
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void DraughtGrid_GotFocus(object sender, RoutedEventArgs e)
        {
            //Grid had deselected so clear others as well
            SlammingGrid.ActiveRecord = null;
            // This mirrors SlammingGrid_GotFocus, so at most one grid shows a selection at a time.
            SlammingGrid.ExecuteCommand(DataPresenterCommands.ClearAllSelected);
        }

        /// <summary>
        /// Replaces the content of a grid label that names an enum value
        /// with its display translation.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        void MyLabelPresenter_Loaded(object sender, RoutedEventArgs e)
        {            
            // The style applies this handler only to LabelPresenter, so the cast is expected to
            // succeed.
            var myLabelPresenter = sender as Infragistics.Windows.DataPresenter.LabelPresenter;

            string strLabelPresenter;
            // A label with no content is looked up as an empty string rather than by calling
            // ToString on null.
            if (myLabelPresenter.Content != null)
                strLabelPresenter = myLabelPresenter.Content.ToString();
            else
                strLabelPresenter = String.Empty;

            object output = null;
            // The content is replaced only when a translation is found; other labels keep their
            // original text.
            if (Common.UIUtility.Stage3AdminDisplayHelper.TryDisplayTranslationForEnumValue(strLabelPresenter, out output))
            {
                myLabelPresenter.Content = output;
            }
        }
        #endregion
    }
}
