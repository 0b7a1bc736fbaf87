/*
 * Builds a right-click menu for a CsrsXamDataGrid from a GridContextMenu flag value and keeps the
 * enabled state of its items in step with the grid. The constructor loads localized strings, then
 * CreateContextMenu adds the chosen items in a fixed order, with separators between groups and
 * Insert Above and Insert Below nested under Insert. A right-button preview handler later reads
 * the grid's records, its image mode and its ShowContextMenu flags to enable or disable items.
 * OnOpened hides Insert Above when the grid is empty. Clicking most items records the clicked one
 * in m_selectedItem, which GetSelectedMenuItem returns to callers.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using Csrs.Common;
using Csrs.Common.Interfaces;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows;
using System.Windows.Input;

namespace Csrs.CustomControls
{
    /// <summary>
    /// Context menu for a CsrsXamDataGrid whose items are built once from a GridContextMenu flag
    /// set and then enabled or disabled each time the grid is right-clicked.
    /// </summary>
    public class CsrsXamDataGridContextMenu : CsrsContextMenu
    {
        /// <summary>
        /// Grid whose records and flags drive item state. It is set in the constructor and read by
        /// every handler, including class-handler calls raised by other grids.
        /// </summary>
        private CsrsXamDataGrid m_grid;
        /// <summary>
        /// Source of localized headers; it must be initialized before CreateContextMenu reads from
        /// it.
        /// </summary>
        private IResourceProvider m_resourceProvider;

        //Menu items
        private MenuItem m_cutMenuItem;
        /// <summary>
        /// Item fields stay null when their flag was not set, which is why every handler checks for
        /// null before touching one.
        /// </summary>
        private MenuItem m_copyMenuItem;
        private MenuItem m_pasteMenuItem;
        private MenuItem m_insertMenuItem;
        private MenuItem m_deleteMenuItem;
        private MenuItem m_fixColMenuItem;
        private MenuItem m_clearContentsMenuItem;
        private MenuItem m_selectAllMenuItem;
        private MenuItem m_fixRowMenuItem;
        private MenuItem m_insertAboveMenuItem;
        private MenuItem m_insertBelowMenuItem;
        /// <summary>
        /// Last clicked item among those subscribed through AddItem. It is null until the first
        /// such click and is not cleared when the menu closes.
        /// </summary>
        private MenuItem m_selectedItem;

        /// <summary>
        /// showContextMenu decides which items exist and is used only here, not stored. The enable
        /// logic later reads grid.ShowContextMenu instead.
        /// </summary>
        public CsrsXamDataGridContextMenu(GridContextMenu showContextMenu, CsrsXamDataGrid grid) : base()
        {
            // Resolved from the application container and pointed at the grid resource set before
            // any header is looked up; CreateContextMenu below relies on this order.
            m_resourceProvider = CsrsFrameworkHelper.ResolveContainerObject<IResourceProvider>();
            m_resourceProvider.Initialize("Csrs.Resources.Grid");

            m_grid = grid;
            this.CreateContextMenu(showContextMenu);

            // This is a class handler, so it runs for a right-click on every CsrsXamDataGrid,
            // not only m_grid, and one more is registered for each menu constructed. Every handler
            // added this way stays registered for the life of the application.
            EventManager.RegisterClassHandler(typeof(CsrsXamDataGrid), UIElement.PreviewMouseRightButtonDownEvent, new MouseButtonEventHandler(CsrsXamDataGrid_ContextMenuOpening));
        }

        /// <summary>
        /// Sets IsEnabled on existing items only, and nothing is reset between calls. An item
        /// disabled in one branch stays disabled until a later call assigns it again, and the
        /// normal path reassigns only Copy and SelectAll. Whatever grid sender is, the state read
        /// is always m_grid's.
        /// </summary>
        internal void CsrsXamDataGrid_ContextMenuOpening(Object sender, MouseButtonEventArgs e)
        {
            // Walks up from the element actually hit, so a click anywhere inside a header label
            // resolves to its LabelPresenter. It is null when the click landed outside one.
            LabelPresenter lp = Utilities.GetAncestorFromType(e.OriginalSource as DependencyObject, typeof(LabelPresenter), true) as LabelPresenter;
            // For labels laid out above their values, Copy is turned off, and Select All only when
            // there are no records. Other items keep their current state.
            if (lp != null && lp.Field.CellContentAlignmentResolved == CellContentAlignment.LabelAboveValueAlignLeft)
            {
                if (m_copyMenuItem != null)
                {
                    m_copyMenuItem.IsEnabled = false;
                }
                if (m_grid.Records.Count == 0)
                {
                    if (m_selectAllMenuItem != null)
                    {
                        m_selectAllMenuItem.IsEnabled = false;
                    }
                }
            }
            else
            {
                // On an image-mode grid, each built item except Fix Row and Clear Contents is
                // disabled, and the return skips the recalculation below.
                if (m_grid.IsImageControl())
                {
                    if (m_copyMenuItem != null)
                    {
                        m_copyMenuItem.IsEnabled = false;
                    }
                    if (m_insertBelowMenuItem != null)
                    {
                        m_insertBelowMenuItem.IsEnabled = false;
                    }
                    if (m_cutMenuItem != null)
                    {
                        m_cutMenuItem.IsEnabled = false;
                    }
                    if (m_pasteMenuItem != null)
                    {
                        m_pasteMenuItem.IsEnabled = false;
                    }
                    if (m_insertMenuItem != null)
                    {
                        m_insertMenuItem.IsEnabled = false;
                    }
                    if (m_deleteMenuItem != null)
                    {
                        m_deleteMenuItem.IsEnabled = false;
                    }
                    if (m_fixColMenuItem != null)
                    {
                        m_fixColMenuItem.IsEnabled = false;
                    }
                    if (m_insertAboveMenuItem != null)
                    {
                        m_insertAboveMenuItem.IsEnabled = false;
                    }
                    if (m_selectAllMenuItem != null)
                    {
                        m_selectAllMenuItem.IsEnabled = false;
                    }
                    return;
                }
                if (m_copyMenuItem != null)
                {
                    // Copy needs both the grid's current Copy flag and at least one record. For
                    // example, flags Copy|SelectAll with 0 records give Copy disabled and Select
                    // All enabled.
                    m_copyMenuItem.IsEnabled = m_grid.ShowContextMenu.HasFlag(GridContextMenu.Copy) && m_grid.Records.Count > 0;
                }
                if (m_selectAllMenuItem != null)
                {
                    m_selectAllMenuItem.IsEnabled = m_grid.ShowContextMenu.HasFlag(GridContextMenu.SelectAll);
                }
            }
        }

        /// <summary>
        /// Finds a top-level item whose Name equals the enum value's name, so GridContextMenu.Copy
        /// finds the item named "Copy". Nested items such as Insert Above are not searched, and a
        /// value that names no built item, such as All, returns null.
        /// </summary>
        public MenuItem GetMenuItem(GridContextMenu showContextMenu)
        {
            MenuItem selected = null;
            if (Items != null && Items.Count > 0)
                selected = Items.OfType<MenuItem>()
                               .FirstOrDefault(MI => MI.Name == showContextMenu.ToString());


            return selected;
        }

        /// <summary>
        /// Returns the item recorded by MenuItem_Click, or null if none has been clicked yet.
        /// </summary>
        public MenuItem GetSelectedMenuItem()
        {
            return m_selectedItem;
        }

        /// <summary>
        /// Appends items for each flag set, with All selecting every group. The order is Cut, Copy,
        /// Paste, separator, Insert with its two sub-items, Delete, Fix Column, Fix Row, Clear
        /// Contents, separator, Select All. Calling it again adds a second set of items and
        /// repoints the fields at the new ones.
        /// </summary>
        public void CreateContextMenu(GridContextMenu showContextMenu)
        {
            if (showContextMenu.HasFlag(GridContextMenu.Cut)
                || showContextMenu.HasFlag(GridContextMenu.All))
            {
                //Cut
                m_cutMenuItem = new MenuItem();
                // Named with the enum name so that GetMenuItem can find this item later.
                m_cutMenuItem.Name = GridContextMenu.Cut.ToString();
                m_cutMenuItem.Header = m_resourceProvider.GetString("Cut");
                // Relative pack URI into the Csrs.CustomControls assembly, so the icon comes from
                // that assembly's resources.
                m_cutMenuItem.Icon = new Image
                {
                    Source = new BitmapImage(new Uri("/Csrs.CustomControls;component/CsrsIcons/Cut.png", System.UriKind.Relative)),
                    Height = 17,
                    Width = 17
                };
                // A MenuItem bound to a command is also greyed out while the command cannot
                // execute. Setting IsEnabled to true in the right-click handler does not override
                // that.
                m_cutMenuItem.Command = DataPresenterCommands.Cut;
                // Looked up by key in application resources. If the key is missing, the cast
                // yields null and the default menu item style applies.
                m_cutMenuItem.Style = Application.Current.Resources["MenuItemStyle"] as System.Windows.Style;
                AddItem(m_cutMenuItem, subScribeClick: true);
            }

            if (showContextMenu.HasFlag(GridContextMenu.Copy)
                || showContextMenu.HasFlag(GridContextMenu.All))
            {
                //Copy
                m_copyMenuItem = new MenuItem();
                m_copyMenuItem.Header = m_resourceProvider.GetString("Copy");
                m_copyMenuItem.Name = GridContextMenu.Copy.ToString();
                m_copyMenuItem.Icon = new Image
                {
                    Source = new BitmapImage(new Uri("/Csrs.CustomControls;component/CsrsIcons/Copy.png", System.UriKind.Relative)),
                    Height = 17,
                    Width = 17
                };
                m_copyMenuItem.Command = DataPresenterCommands.Copy;
                m_copyMenuItem.Style = Application.Current.Resources["MenuItemStyle"] as System.Windows.Style;
                AddItem(m_copyMenuItem, subScribeClick: true);
            }

            if (showContextMenu.HasFlag(GridContextMenu.Paste)
                || showContextMenu.HasFlag(GridContextMenu.All))
            {
                //Paste
                m_pasteMenuItem = new MenuItem();
                m_pasteMenuItem.Header = m_resourceProvider.GetString("Paste");
                m_pasteMenuItem.Name = GridContextMenu.Paste.ToString();
                m_pasteMenuItem.Icon = new Image
                {
                    Source = new BitmapImage(new Uri("/Csrs.CustomControls;component/CsrsIcons/Paste.png", System.UriKind.Relative)),
                    Height = 17,
                    Width = 17
                };
                m_pasteMenuItem.Command = DataPresenterCommands.Paste;
                m_pasteMenuItem.Style = Application.Current.Resources["MenuItemStyle"] as System.Windows.Style;
                AddItem(m_pasteMenuItem, subScribeClick: true);
            }

            if (showContextMenu.HasFlag(GridContextMenu.Insert)
                || showContextMenu.HasFlag(GridContextMenu.Delete)
                || showContextMenu.HasFlag(GridContextMenu.FixColumn)
                || showContextMenu.HasFlag(GridContextMenu.ClearContents)
                || showContextMenu.HasFlag(GridContextMenu.All))
            {

                // A separator is added only when the clipboard group above produced an item, so
                // the menu never begins with a line.
                if (showContextMenu.HasFlag(GridContextMenu.Cut)
                    || showContextMenu.HasFlag(GridContextMenu.Copy)
                    || showContextMenu.HasFlag(GridContextMenu.Paste)
                    || showContextMenu.HasFlag(GridContextMenu.All))
                {
                    Separator separator2 = new Separator();
                    separator2.BorderBrush = Brushes.DimGray;
                    Items.Add(separator2);
                }

                // Insert and both of its children all use ApplicationCommands.Paste and are told
                // apart only by CommandParameter ("Insert", "Insert_Above", "Insert_Below"). A
                // Paste handler learns which one was chosen only through that parameter.
                if (showContextMenu.HasFlag(GridContextMenu.Insert)
                    || showContextMenu.HasFlag(GridContextMenu.All))
                {
                    //Insert header
                    m_insertMenuItem = new MenuItem();
                    m_insertMenuItem.Header = m_resourceProvider.GetString("Insert");
                    m_insertMenuItem.Name = GridContextMenu.Insert.ToString();
                    m_insertMenuItem.Command = ApplicationCommands.Paste;
                    m_insertMenuItem.CommandParameter = "Insert";
                    m_insertMenuItem.Style = Application.Current.Resources["MenuItemStyle"] as System.Windows.Style;

                    // The header is not subscribed to Click, so m_selectedItem is never set to it.
                    // A click on a child runs only that child's own handler.
                    AddItem(m_insertMenuItem, subScribeClick: false);
                    //insert Above
                    m_insertAboveMenuItem = new MenuItem();
                    m_insertAboveMenuItem.Header = m_resourceProvider.GetString("Insert_Above");
                    m_insertAboveMenuItem.Background = Brushes.White;
                    m_insertAboveMenuItem.BorderBrush = Brushes.White;
                    m_insertAboveMenuItem.BorderThickness = new Thickness(0);
                    // This is a plain string, not an enum name; OnOpened finds Insert Above by
                    // this exact text.
                    m_insertAboveMenuItem.Name = "Insert_Above";
                    m_insertAboveMenuItem.Icon = new Image
                    {
                        Source = new BitmapImage(new Uri("/Csrs.CustomControls;component/CsrsIcons/InsertAbove.png", System.UriKind.Relative)),
                        Height = 16,
                        Width = 16
                    };
                    m_insertAboveMenuItem.Command = ApplicationCommands.Paste;
                    m_insertAboveMenuItem.CommandParameter = "Insert_Above";
                    m_insertAboveMenuItem.Style = Application.Current.Resources["MenuItemStyle"] as System.Windows.Style;
                    // Nested under Insert; subScribeClick keeps its default of true, so clicks on
                    // it are recorded.
                    AddItem(m_insertAboveMenuItem, m_insertMenuItem);

                    //insert below
                    m_insertBelowMenuItem = new MenuItem();
                    m_insertBelowMenuItem.Header = m_resourceProvider.GetString("Insert_Below");
                    m_insertBelowMenuItem.Background = Brushes.White;
                    m_insertBelowMenuItem.BorderBrush = Brushes.White;
                    m_insertBelowMenuItem.CommandParameter = "Insert_Below";
                    m_insertBelowMenuItem.BorderThickness = new Thickness(0);
                    m_insertBelowMenuItem.Name = "Insert_Below";
                    m_insertBelowMenuItem.Icon = new Image
                    {
                        Source = new BitmapImage(new Uri("/Csrs.CustomControls;component/CsrsIcons/InsertBelow.png", System.UriKind.Relative)),
                        Height = 16,
                        Width = 16
                    };
                    m_insertBelowMenuItem.Command = ApplicationCommands.Paste;
                    m_insertBelowMenuItem.Style = Application.Current.Resources["MenuItemStyle"] as System.Windows.Style;
                    AddItem(m_insertBelowMenuItem, m_insertMenuItem);

                }

                if (showContextMenu.HasFlag(GridContextMenu.Delete)
                    || showContextMenu.HasFlag(GridContextMenu.All))
                {
                    //Delete
                    m_deleteMenuItem = new MenuItem();
                    m_deleteMenuItem.Header = m_resourceProvider.GetString("Delete");
                    m_deleteMenuItem.Name = GridContextMenu.Delete.ToString();
                    m_deleteMenuItem.Icon = new Image
                    {
                        Source = new BitmapImage(new Uri("/Csrs.CustomControls;component/CsrsIcons/Delete.png", System.UriKind.Relative)),
                        Height = 15,
                        Width = 15
                    };
                    // Uses the grid's built-in DeleteRecord command rather than
                    // CsrsDataPresenterCommands.Delete.
                    m_deleteMenuItem.Command = DataPresenterCommands.DeleteRecord;
                    m_deleteMenuItem.Style = Application.Current.Resources["MenuItemStyle"] as System.Windows.Style;
                    AddItem(m_deleteMenuItem, subScribeClick: true);
                }

                if (showContextMenu.HasFlag(GridContextMenu.FixColumn)
                || showContextMenu.HasFlag(GridContextMenu.All))
                {
                    m_fixColMenuItem = new MenuItem();
                    m_fixColMenuItem.Header = m_resourceProvider.GetString("FixColumn");
                    m_fixColMenuItem.Name = GridContextMenu.FixColumn.ToString();
                    m_fixColMenuItem.Icon = new Image
                    {
                        Source = new BitmapImage(new Uri("/Csrs.CustomControls;component/CsrsIcons/Fix_column.png", System.UriKind.Relative)),
                        Height = 15,
                        Width = 15
                    };
                    // These commands are new RoutedCommand instances, so the item acts only where
                    // a command binding for that instance is registered.
                    m_fixColMenuItem.Command = CsrsDataPresenterCommands.FixColumn;
                    m_fixColMenuItem.Style = Application.Current.Resources["MenuItemStyle"] as System.Windows.Style;
                    AddItem(m_fixColMenuItem, subScribeClick: true);
                }

                if (showContextMenu.HasFlag(GridContextMenu.FixRow)
                    || showContextMenu.HasFlag(GridContextMenu.All))
                {
                    //Fix Rows
                    m_fixRowMenuItem = new MenuItem();
                    m_fixRowMenuItem.Header = m_resourceProvider.GetString("FixRow");
                    m_fixRowMenuItem.Name = GridContextMenu.FixRow.ToString();
                    m_fixRowMenuItem.Icon = new Image
                    {
                        Source = new BitmapImage(new Uri("/Csrs.CustomControls;component/CsrsIcons/Fix_row.png", System.UriKind.Relative)),
                        Height = 16,
                        Width = 16
                    };
                    m_fixRowMenuItem.Command = CsrsDataPresenterCommands.FixRow;
                    m_fixRowMenuItem.Style = Application.Current.Resources["MenuItemStyle"] as System.Windows.Style;
                    AddItem(m_fixRowMenuItem, subScribeClick: true);
                }

                if (showContextMenu.HasFlag(GridContextMenu.ClearContents)
                                  || showContextMenu.HasFlag(GridContextMenu.All))
                {
                    //Clear Contents
                    m_clearContentsMenuItem = new MenuItem();
                    m_clearContentsMenuItem.Header = m_resourceProvider.GetString("ClearContents");
                    m_clearContentsMenuItem.Name = GridContextMenu.ClearContents.ToString();
                    m_clearContentsMenuItem.Icon = new Image
                    {
                        Source = new BitmapImage(new Uri("/Csrs.CustomControls;component/CsrsIcons/Clear_contents.png", System.UriKind.Relative)),
                        Height = 16,
                        Width = 16
                    };
                    m_clearContentsMenuItem.Command = DataPresenterCommands.ClearCellContents;
                    m_clearContentsMenuItem.Style = Application.Current.Resources["MenuItemStyle"] as System.Windows.Style;
                    AddItem(m_clearContentsMenuItem, subScribeClick: true);
                }
            }

            // Select All sits last, preceded by a separator only when a flag of the edit group is
            // set.
            if (showContextMenu.HasFlag(GridContextMenu.SelectAll)
                || showContextMenu.HasFlag(GridContextMenu.All))
            {
                if (showContextMenu.HasFlag(GridContextMenu.Insert)
                    || showContextMenu.HasFlag(GridContextMenu.Delete)
                    || showContextMenu.HasFlag(GridContextMenu.FixColumn)
                    || showContextMenu.HasFlag(GridContextMenu.FixRow)
                    || showContextMenu.HasFlag(GridContextMenu.ClearContents)
                    || showContextMenu.HasFlag(GridContextMenu.All))
                {
                    Separator separator = new Separator();
                    separator.BorderBrush = Brushes.DimGray;
                    Items.Add(separator);
                }
                //Select all
                m_selectAllMenuItem = new MenuItem();
                m_selectAllMenuItem.Header = m_resourceProvider.GetString("SelectAll");
                m_selectAllMenuItem.Name = GridContextMenu.SelectAll.ToString();
                m_selectAllMenuItem.Icon = new Image
                {
                    Source = new BitmapImage(new Uri("/Csrs.CustomControls;component/CsrsIcons/Select_all.png", System.UriKind.Relative)),
                    Height = 16,
                    Width = 16
                };
                // This command carries the Ctrl+A gesture, which the menu item shows as its
                // shortcut text.
                m_selectAllMenuItem.Command = CsrsDataPresenterCommands.SelectAll;
                m_selectAllMenuItem.Style = Application.Current.Resources["MenuItemStyle"] as System.Windows.Style;
                AddItem(m_selectAllMenuItem, subScribeClick: true);
            }
        }

        /// <summary>
        /// Adds the item to the menu root, or under parentItem when one is given. When
        /// subScribeClick is true it hooks MenuItem_Click, so a click is recorded; named arguments
        /// let callers skip parentItem.
        /// </summary>
        private void AddItem(MenuItem _item, MenuItem parentItem = null, bool subScribeClick = true)
        {
            if (subScribeClick)
            {
                _item.Click += MenuItem_Click;
            }

            if (parentItem == null)
            {
                this.Items.Add(_item);
            }
            else
            {
                parentItem.Items.Add(_item);
            }
        }

        /// <summary>
        /// sender is the item whose handler fired, which is the subscribed item itself.
        /// </summary>
        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {
            m_selectedItem = sender as MenuItem;
        }

        protected override void OnOpened(RoutedEventArgs e)
        {
            MenuItem insert = GetMenuItem(GridContextMenu.Insert);
            if (insert != null)
            {
                // Insert Above is created together with Insert, so subMenu is not null whenever
                // insert is found. Insert Below is left visible even for an empty grid.
                MenuItem subMenu = insert.Items.OfType<MenuItem>().FirstOrDefault(MI => MI.Name == "Insert_Above");
                // With 0 records Insert Above is Collapsed, with 3 it is Visible; a null Records
                // also collapses it.
                if (m_grid.Records != null && m_grid.Records.Count > 0)
                {
                    subMenu.Visibility = Visibility.Visible;
                }
                else
                {
                    subMenu.Visibility = Visibility.Collapsed;
                }
            }
            // Visibility is set before base.OnOpened raises Opened, so Opened handlers see the
            // final layout.
            base.OnOpened(e);
        }
    }
}
