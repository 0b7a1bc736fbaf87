/*
 * Code-behind for the loads task view. When the view is loaded, it shows one of two radio buttons
 * based on the current ship type, and it sets the header text and the hull girder and hatch cover
 * panels based on the selected model's type. The ViewModel property is injected by Unity under a
 * navigation constant and is stored in DataContext, so XAML bindings resolve against it.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Csrs.Common;
using Csrs.Common.Interfaces;
using Csrs.Common.Base;
using Csrs.CustomControls;
using Microsoft.Practices.Unity;
using Csrs.Common.CommonEntities;

namespace Csrs.LoadsModule.Views
{
    /// <summary>
    /// Interaction logic for LoadsTaskView.xaml
    /// </summary>
    public partial class LoadsTaskView : BaseView
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="LoadsTaskView"/> class
        /// </summary>
        public LoadsTaskView()
        {
            InitializeComponent();
            // Visibility is worked out on each Loaded event, so it reflects the ship type and
            // selected model at that moment rather than at construction.
            this.Loaded += LoadsTaskView_Loaded;
        }

        private void LoadsTaskView_Loaded(object sender, RoutedEventArgs e)
        {
            // Exactly one radio button stays visible: RdoBCLDCS for bulk carriers, RdoOTLDCS for
            // every other ship type.
            if (Csrs.Common.AppContext.Current.ShipType == Csrs.Common.CommonEntities.Enumeration.ShipType.BulkCarrier)
            {
                RdoBCLDCS.Visibility = Visibility.Visible;
                RdoOTLDCS.Visibility = Visibility.Collapsed;
            }
            else
            {
                RdoOTLDCS.Visibility = Visibility.Visible;
                RdoBCLDCS.Visibility = Visibility.Collapsed;
            }

            // For example, an LCF model on a bulk carrier gives "Tank Loads", hides
            // HullGirderTargets and shows HatchCoverLoads; any other model type gives "Local
            // Loads" and always hides HatchCoverLoads.
            if (ModelComponentEntity.GetInstance().SelectedModel.ModelType == ModelType.LCF)
            {
                loadstxt.Text = "Tank Loads";
                HullGirderTargets.Visibility = Visibility.Collapsed;
                if (Csrs.Common.AppContext.Current.ShipType == Csrs.Common.CommonEntities.Enumeration.ShipType.BulkCarrier)
                {
                    HatchCoverLoads.Visibility = Visibility.Visible;
                }
                else
                {
                    HatchCoverLoads.Visibility = Visibility.Collapsed;
                }
            }
            else
            {
                loadstxt.Text = "Local Loads";
                HullGirderTargets.Visibility = Visibility.Visible;
                HatchCoverLoads.Visibility = Visibility.Collapsed;
            }
        }

        #endregion

        #region Properties

        /// <summary>
        /// ViewModel associated with LoadsTaskView.
        /// </summary>
        [Dependency(Csrs.Common.Constants.Navigation.LoadsTaskNavigation)]
        public override IViewModel ViewModel
        {
            get
            {
                // A null DataContext returns null; a non-IViewModel DataContext throws
                // InvalidCastException.
                return (IViewModel)DataContext;
            }
            set
            {
                DataContext = value;
            }
        }

        #endregion

        #region Event handlers

        #region StackPanel events


        private void StackPanel_KeyDown(object sender, KeyEventArgs e)
        {

        }


        #endregion

        #endregion

        #region Other Methods

        /// <summary>
        /// To Select Loads Selection
        /// </summary>
        /// <param name="element">UIElement</param>
        private void SetTaskSelection(UIElement element)
        {
            // Elements that are not radio buttons are ignored.
            if (element is RadioButton)
            {
                (element as RadioButton).IsChecked = true;
                // After the button is checked, logical focus in its focus scope and keyboard focus
                // are both cleared, so the button is not left focused.
                FocusManager.SetFocusedElement(FocusManager.GetFocusScope(element), null);
                Keyboard.ClearFocus();
            }
        }
        #endregion
    }
}
