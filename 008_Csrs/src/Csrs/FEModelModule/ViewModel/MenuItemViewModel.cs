using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// One entry of a group tree context menu: its text, the command it runs with its parameter,
    /// and the entries of its submenu (a header without a command only opens them).
    /// </summary>
    public class MenuItemViewModel
    {
        public MenuItemViewModel()
        {
            ChildMenuItems = new ObservableCollection<MenuItemViewModel>();
        }

        public string Text { get; set; }

        public ICommand Command { get; set; }

        public object CommandParameter { get; set; }

        public ObservableCollection<MenuItemViewModel> ChildMenuItems { get; private set; }
    }
}
