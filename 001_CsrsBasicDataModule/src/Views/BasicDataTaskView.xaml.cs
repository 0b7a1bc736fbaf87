/*
 * Task selection panel for Basic Data, whose radio buttons pick the active task. Unity injects its
 * view model into DataContext. Pressing Return in the stack panel checks the focused radio button
 * if it is not yet checked, then clears focus, so the panel receives no more keys until an element
 * is focused again.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Csrs.Common.Base;
using Microsoft.Practices.Unity;
using Csrs.Common.Interfaces;
using Csrs.CustomControls;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Interaction logic for BasicDataTaskView.xaml
    /// </summary>
    public partial class BasicDataTaskView : BaseView
    {
        #region Constructor
        public BasicDataTaskView()
            : base()
        {
            InitializeComponent();
        }
        #endregion

        #region Properties
        /// <summary>
        /// Unity assigns the view model registered under this name, and the getter returns null if
        /// DataContext is not an IViewModel.
        /// </summary>
        [Dependency("BasicDataModuleTaskNavigation")]
        public override IViewModel ViewModel
        {
            get
            {
                return this.DataContext as IViewModel;
            }
            set
            {
                this.DataContext = value;
            }
        }
        #endregion

        #region Methods
        private void StackPanel_KeyDown(object sender, KeyEventArgs e)
        {
            // The buttons are tested in a fixed order, and the first one that is focused and
            // unchecked is selected. A focused button that is already checked makes Return do
            // nothing. IsChecked.Value throws if a button is in the indeterminate null state.
            if (e.Key == Key.Return)
            {
                if (RdoProjectSetup.IsFocused)
                {
                    if (!RdoProjectSetup.IsChecked.Value)
                    {
                        SetTaskSelection(RdoProjectSetup);
                        return;
                    }
                }

                if (RdoPrincipleParticulars.IsFocused)
                {
                    if (!RdoPrincipleParticulars.IsChecked.Value)
                    {
                        SetTaskSelection(RdoPrincipleParticulars);
                        return;
                    }
                }
                if (RdoFrameTable.IsFocused)
                {
                    if (!RdoFrameTable.IsChecked.Value)
                    {
                        SetTaskSelection(RdoFrameTable);
                        return;
                    }
                }

                if (RdoBHDFrameTable.IsFocused)
                {
                    if (!RdoBHDFrameTable.IsChecked.Value)
                    {
                        SetTaskSelection(RdoBHDFrameTable);
                        return;
                    }
                }
                if (RdoWebFrameTable.IsFocused)
                {
                    if (!RdoWebFrameTable.IsChecked.Value)
                    {
                        SetTaskSelection(RdoWebFrameTable);
                        return;
                    }
                }
                if (RdoBHDInformation.IsFocused)
                {
                    if (!RdoBHDInformation.IsChecked.Value)
                    {
                        SetTaskSelection(RdoBHDInformation);
                        return;
                    }
                }
                if (RdoCompInformation.IsFocused)
                {
                    if (!RdoCompInformation.IsChecked.Value)
                        SetTaskSelection(RdoCompInformation);
                }
            }

        }
        /// <summary>
        /// Elements that are not RadioButtons are ignored. Setting IsChecked raises the button's
        /// Checked event. Focus is then cleared both logically within its focus scope and at the
        /// keyboard.
        /// </summary>
        private void SetTaskSelection(UIElement element)
        {
            if (element is RadioButton)
            {
                RadioButton _rdo = element as RadioButton;
                _rdo.IsChecked = true;
                DependencyObject _scope = FocusManager.GetFocusScope(element);
                FocusManager.SetFocusedElement(_scope, null);
                Keyboard.ClearFocus();
            }
        }


        #endregion



    }
}
