/*
 * Code-behind for a ribbon view. The constructor resolves redo and undo controls from the Unity
 * container, adds them to Group1, and hooks keyboard-focus changes so WPF re-queries command
 * states. Load and unload handlers adjust template parts and flip the static
 * ApplicationViewModel.IsRibbonLoaded flag. The project and recent-project handlers read the list
 * from RecentProjectService again each time they run. Two toggle handlers keep each parent toggle
 * and its child toggles in step: the Checked handler pushes a parent's state down to its children,
 * and the Unchecked handler pulls a parent's state up from its children.
 */
using Csrs.Common.HelperUtil;
using Csrs.Common.Services;
using Csrs.UserInterface.ViewModels;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Unity;
using Microsoft.Windows.Controls.Ribbon;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Csrs.UserInterface.Views
{
    /// <summary>
    /// Interaction logic for RibbonMenuView.xaml
    /// </summary>
    public partial class RibbonMenuView
    {
        #region fields

        /// <summary>
        /// Popup found by name in the ribbon's template; it is null until Ribbon_Loaded runs, and
        /// stays null if the template has no part with that name.
        /// </summary>
        private Popup template_PART_ITEMSPRESENTERPOPUP;
        /// <summary>
        /// Border found by name when the ribbon loads; it is used only if the ribbon is minimized
        /// at that moment.
        /// </summary>
        private Border _backgroundBorder;

        #endregion
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="RibbonMenuView"/> class.
        /// </summary>
        public RibbonMenuView()
        {
            InitializeComponent();
            var uc = ServiceLocator.Current.GetInstance<IUnityContainer>();
            // Redo is added before Undo, so Redo sits at index 0 and Undo at index 1, which are
            // the positions the focus handler checks.
            Group1.Items.Add(uc.Resolve<RedoControl>());
            Group1.Items.Add(uc.Resolve<UndoControl>());
            Ribbon.IsKeyboardFocusWithinChanged += Ribbon_IsKeyboardFocusWithinChanged;
        }

        private void Ribbon_IsKeyboardFocusWithinChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            // Re-queries only when both drop-downs are closed and no undo is in progress. If
            // Group1 has fewer than two items, or its first two items are not Redo then Undo,
            // nothing happens. InvalidateRequerySuggested makes WPF raise CanExecuteChanged, so
            // command-bound buttons refresh their enabled state.
            if (Group1.Items.Count > 1 && Group1.Items[0] is RedoControl && !(Group1.Items[0] as RedoControl).btnRedo.IsDropDownOpen
                && Group1.Items[1] is UndoControl && !(Group1.Items[1] as UndoControl).btnUndo.IsDropDownOpen
                && !Csrs.Common.AppContext.Current.IsUndoProgress)
            {
                System.Windows.Input.CommandManager.InvalidateRequerySuggested();
            }
        }
        #endregion

        private void ProjectButton_DropDownOpened(object sender, System.EventArgs e)
        {
            // Expects DataContext to be an ApplicationViewModel. The recent list is fetched again
            // on every opening, so it reflects the service's current contents.
            ApplicationViewModel applicationViewModel = DataContext as ApplicationViewModel;
            applicationViewModel.RecentProjects = RecentProjectService.GetRecentProjects();
        }

        /// <summary>
        /// Ribbons the loaded.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The e.</param>
        private void Ribbon_Loaded(object sender, RoutedEventArgs e)
        {
            // Keep a reference to the ItemsPresenter popup just to resize it
            template_PART_ITEMSPRESENTERPOPUP = VisualHelper.FindChild<Popup>(Ribbon, "PART_ITEMSPRESENTERPOPUP");
            _backgroundBorder = VisualHelper.FindChild<Border>(Ribbon, "BackgroundBorder");
            // The popup gets a fixed height only if the template contains it.
            if (null != template_PART_ITEMSPRESENTERPOPUP)
                template_PART_ITEMSPRESENTERPOPUP.Height = 67;
            // The minimized state is checked only at load time; minimizing or restoring the ribbon
            // later does not change the border here.
            if (Ribbon.IsMinimized)
            {
                _backgroundBorder.BorderThickness = new Thickness(0);
            }
            // Paired with IsRibbonLoaded = false in Ribbon_Unloaded.
            ApplicationViewModel.IsRibbonLoaded = true;
        }

        private void Ribbon_Unloaded(object sender, RoutedEventArgs e)
        {
            // The static flag goes back to false, so code reading IsRibbonLoaded sees the ribbon
            // as gone after unload.
            ApplicationViewModel.IsRibbonLoaded = false;
        }

        /// <summary>
        /// Ribbons the context menu opening.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="System.Windows.Controls.ContextMenuEventArgs"/> instance containing the event data.</param>
        private void Ribbon_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {
            // Marking the event handled keeps the ribbon's own context menu from opening.
            e.Handled = true;
        }

        private void RecentBtn_PreviewMouseLeftButtonDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ApplicationViewModel applicationViewModel = DataContext as ApplicationViewModel;
            // When the recent list is empty, handling the preview mouse-down stops the button from
            // reacting, so its empty drop-down never opens.
            if (RecentProjectService.GetRecentProjects().Count <= 0)
                e.Handled = true;
        }

        private void RecentBtn_DropDownOpened(object sender, System.EventArgs e)
        {
            // The recent list is assigned again on every opening rather than bound once.
            RecentProjMenuBtn.ItemsSource = RecentProjectService.GetRecentProjects();
        }

        /// <summary>
        /// Each group follows one rule. If the parent is checked and every child is unchecked, all
        /// children are checked. If the parent is unchecked and any child is checked, all children
        /// are unchecked. For example, checking btnStiffenerBID while btnStiffProfile is already on
        /// leaves the children as they are, so a partial selection is kept. Comparisons with true
        /// and false on the nullable IsChecked do not match an indeterminate (null) state.
        /// </summary>
        private void btnRibbonMain_Checked(object sender, RoutedEventArgs e)
        {
            if (btnStrakeBID.IsChecked == true)
            {
                if (btnStrakeID.IsChecked == false && btnThickness.IsChecked == false && btnMaterial.IsChecked == false && btnStrkDimension.IsChecked == false)
                {
                    btnStrakeID.IsChecked = btnThickness.IsChecked = btnMaterial.IsChecked = btnStrkDimension.IsChecked = true;
                }
            }
            if (btnStrakeBID.IsChecked == false)
            {
                if (btnStrakeID.IsChecked == true || btnThickness.IsChecked == true || btnMaterial.IsChecked == true || btnStrkDimension.IsChecked == true)
                {
                    btnStrakeID.IsChecked = btnThickness.IsChecked = btnMaterial.IsChecked = btnStrkDimension.IsChecked = false;
                }
            }

            if (btnStiffenerBID.IsChecked == true)
            {
                if (btnStiffenerID.IsChecked == false && btnStiffProfile.IsChecked == false && btnStiffMaterial.IsChecked == false)
                {
                    btnStiffenerID.IsChecked = btnStiffProfile.IsChecked = btnStiffMaterial.IsChecked = true;
                }
            }
            if (btnStiffenerBID.IsChecked == false)
            {
                if (btnStiffenerID.IsChecked == true || btnStiffProfile.IsChecked == true || btnStiffMaterial.IsChecked == true)
                {
                    btnStiffenerID.IsChecked = btnStiffProfile.IsChecked = btnStiffMaterial.IsChecked = false;
                }
            }

            if (btnEPPBID.IsChecked == true)
            {
                if (btnEppID.IsChecked == false && btnEppDimension.IsChecked == false)
                {
                    btnEppID.IsChecked = btnEppDimension.IsChecked = true;
                }
            }
            if (btnEPPBID.IsChecked == false)
            {
                if (btnEppID.IsChecked == true || btnEppDimension.IsChecked == true)
                {
                    btnEppID.IsChecked = btnEppDimension.IsChecked = false;
                }
            }

            // btnStiffenerC is always checked here, but btnStrakeCID is checked only when
            // btnStrakeBID is enabled, so this group can end with only one child on.
            if (btnCorrosionBID.IsChecked == true)
            {
                if (btnStiffenerC.IsChecked == false && btnStrakeCID.IsChecked == false)
                {
                    btnStiffenerC.IsChecked = true;
                    if (btnStrakeBID.IsEnabled)
                    {
                        btnStrakeCID.IsChecked = true;
                    }
                }
            }
            if (btnCorrosionBID.IsChecked == false)
            {
                if (btnStiffenerC.IsChecked == true || btnStrakeCID.IsChecked == true)
                {
                    btnStiffenerC.IsChecked = btnStrakeCID.IsChecked = false;
                }
            }

            // The node group has a single child, so btnNodeID simply mirrors btnNodeBID.
            if (btnNodeBID.IsChecked == true)
            {
                if (btnNodeID.IsChecked == false)
                {
                    btnNodeID.IsChecked = true;
                }
            }
            if (btnNodeBID.IsChecked == false)
            {
                if (btnNodeID.IsChecked == true)
                {
                    btnNodeID.IsChecked = false;
                }
            }
        }
        /// <summary>
        /// This is the reverse direction: a parent becomes checked if any of its children is
        /// checked, and unchecked only if all of them are unchecked. For example, unchecking
        /// btnThickness while btnMaterial is still on keeps btnStrakeBID checked. Unchecking the
        /// last checked child clears the parent. If a child is null and the rest are false, neither
        /// condition holds, and the parent stays as it was.
        /// </summary>
        private void SubBtnUnchecked_Unchecked(object sender, RoutedEventArgs e)
        {
            if (btnStrakeID.IsChecked == true || btnThickness.IsChecked == true || btnMaterial.IsChecked == true || btnStrkDimension.IsChecked == true)
            {
                btnStrakeBID.IsChecked = true;
            }
            if (btnStrakeID.IsChecked == false && btnThickness.IsChecked == false && btnMaterial.IsChecked == false && btnStrkDimension.IsChecked == false)
            {
                btnStrakeBID.IsChecked = false;
            }

            if (btnStiffenerID.IsChecked == true || btnStiffProfile.IsChecked == true || btnStiffMaterial.IsChecked == true)
            {
                btnStiffenerBID.IsChecked = true;
            }
            if (btnStiffenerID.IsChecked == false && btnStiffProfile.IsChecked == false && btnStiffMaterial.IsChecked == false)
            {
                btnStiffenerBID.IsChecked = false;
            }

            if (btnEppID.IsChecked == true || btnEppDimension.IsChecked == true)
            {
                btnEPPBID.IsChecked = true;
            }
            if (btnEppID.IsChecked == false && btnEppDimension.IsChecked == false)
            {
                btnEPPBID.IsChecked = false;
            }

            // The parent btnCorrosionBID follows the same any-checked and all-unchecked rule over
            // its two children, btnStiffenerC and btnStrakeCID.
            if (btnStiffenerC.IsChecked == true || btnStrakeCID.IsChecked == true)
            {
                btnCorrosionBID.IsChecked = true;
            }
            if (btnStiffenerC.IsChecked == false && btnStrakeCID.IsChecked == false)
            {
                btnCorrosionBID.IsChecked = false;
            }

            // With one child, btnNodeBID takes the checked state of btnNodeID directly.
            if (btnNodeID.IsChecked == true)
            {
                btnNodeBID.IsChecked = true;
            }
            if (btnNodeID.IsChecked == false)
            {
                btnNodeBID.IsChecked = false;
            }
        }

        private void RibbonControlGroup_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
