/*
 * A WPF window shows load cases in a grid and keeps the grid's selection in step with the view
 * model's SelectedLoadCase in both directions. A view model change selects the matching grid
 * record. A grid selection change writes the chosen case number back to the view model. The sync
 * flag and the unsubscribe/resubscribe around the write stop each direction from triggering the
 * other. On closing, the window clears IsPressureLoadCaseViewOpen and detaches its handler.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Windows;
using Csrs.LoadsModule.ViewModels;
using Infragistics.Windows.DataPresenter;
using Csrs.DataModelEntities.Model;
using System.Collections.ObjectModel;

namespace Csrs.LoadsModule.Views
{
	/// <summary>
	/// Interaction logic for PressureLoadCaseView.xaml
	/// </summary>
	public partial class PressureLoadCaseView : Window
	{
        /// <summary>
        /// Stays null when the window is built with either of the other constructors, which turns
        /// off both sync directions.
        /// </summary>
        private LocalLoadsViewModel _localLoadVM;
        private bool m_IsSyncInProgress = false;

        public PressureLoadCaseView()
		{
			this.InitializeComponent();
		}

		public PressureLoadCaseView(LocalLoadsViewModel localLoadVM)
		{
            InitializeComponent();
            _localLoadVM = localLoadVM;

            // Changes the LoadCase objects in place, so a pressureLoadCaseYN of "null" in any
            // letter case becomes "NA" everywhere those objects are used.
            foreach (LoadCase c in _localLoadVM.LstLoadCases.Select(x => x.Key).ToList())
            {
                if (c.pressureLoadCaseYN.ToUpper() == "NULL")
                {
                    c.pressureLoadCaseYN = "NA";
                }
            }

            // The grid gets a snapshot list of the keys, so cases added to LstLoadCases later do
            // not appear.
            xdg_OTFatigueLoadCases.DataSource = _localLoadVM.LstLoadCases.Select(x => x.Key).ToList();

            this.Subscribe();
            this.Closing += new CancelEventHandler(PressureLoadCaseView_Closing);
        }

        /// <summary>
        /// This constructor subscribes to nothing and adds no closing handler, so the grid is
        /// display-only.
        /// </summary>
        public PressureLoadCaseView(ObservableCollection<LoadCase> LoadCasesToShow)
        {
            InitializeComponent();
            xdg_OTFatigueLoadCases.DataSource = LoadCasesToShow;
        }

        private void Subscribe()
		{
            _localLoadVM.PropertyChanged += new PropertyChangedEventHandler(LocalLoadsModel_PropertyChanged);
        }
		private void Unsubscribe()
		{
            if (_localLoadVM != null && _localLoadVM != null)
            {
                _localLoadVM.PropertyChanged -= new PropertyChangedEventHandler(LocalLoadsModel_PropertyChanged);
            }
        }

		private void LocalLoadsModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			if (e.PropertyName.Equals("SelectedLoadCase"))
			{
                m_IsSyncInProgress = true;
                // Clearing first leaves at most one record selected.
                xdg_OTFatigueLoadCases.SelectedItems.Records.Clear();
                if (xdg_OTFatigueLoadCases.Records != null)
                {
                    foreach (DataRecord datarecord in xdg_OTFatigueLoadCases.Records)
                    {
                        // Takes the first cell as the load case number. The first match is
                        // selected and scrolled to; if nothing matches, the selection stays empty.
                        if ((int)datarecord.Cells.FirstOrDefault().Value == _localLoadVM.SelectedLoadCase)
                        {
                            datarecord.IsSelected = true;
                            xdg_OTFatigueLoadCases.BringIntoView();
                            break;
                        }
                    }
                }
                m_IsSyncInProgress = false;
            }
		}

        private void _tsGrid_SelectedItemsChanged(object sender, Infragistics.Windows.DataPresenter.Events.SelectedItemsChangedEventArgs e)
		{
            if (m_IsSyncInProgress)
            {
                return;
            }

			ObservableCollection<object> oSelItems = new ObservableCollection<object>(((Csrs.CustomControls.CsrsXamDataGrid)sender).SelectedItems.Records.Select(r => r.DataItem));

			if (oSelItems != null && oSelItems.Count > 0 && _localLoadVM != null)
			{
				// Only the first selected record is used.
				LoadCase lc = oSelItems.FirstOrDefault() as LoadCase;

                // Detaching the handler keeps the PropertyChanged raised by this write from
                // reselecting the grid.
                this.Unsubscribe();
				_localLoadVM.SelectedLoadCase = lc.Number.Value;
                this.Subscribe();
            }
        }

		private void PressureLoadCaseView_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// if the loadViewModel is not null then set the IsPressureLoadCaseViewOpen property to false indicating that the window is closed.
			if (_localLoadVM != null)
			{
              _localLoadVM.IsPressureLoadCaseViewOpen = false;
              // Removes the handler so the view model no longer calls into the closed window.
              this.Unsubscribe();
			}
		}

		public bool? ShowWindowDialog()
		{
			Owner = Application.Current.MainWindow;
			return ShowDialog();
		}
	}

}
