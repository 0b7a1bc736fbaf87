/*
 * Defines WPF attached properties for grids. Four of them (cell drag permission, edit mask, data
 * type and script flag) are plain value holders, each with get/set accessors and no change logic.
 * IgnoreMouseWheel has a change callback that hooks or unhooks a preview wheel handler on a
 * CsrsXamDataGrid. While that flag is on, wheel input over the grid is swallowed and re-raised as
 * a bubbling MouseWheel event from the grid itself, so enclosing elements scroll instead of the
 * grid.
 */
using System;
using System.Windows;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Infragistics.Shared;
using Infragistics.Controls.Editors;
using System.ComponentModel.DataAnnotations;
using Csrs.Common.Helpers;
using System.Windows.Controls;
using Infragistics.Controls.Interactions;
using Csrs.Common.HelperUtil;

namespace Csrs.CustomControls
{
    public class CsrsXamDataGridUtil
    {
        /// <summary>
        /// Attaches to any DependencyObject and defaults to true. Nothing in this class reacts to
        /// changes, so readers must query it through GetAllowCellDrag.
        /// </summary>
        public static readonly DependencyProperty AllowCellDragProperty =
            DependencyProperty.RegisterAttached("AllowCellDrag", typeof(bool), typeof(CsrsXamDataGridUtil),
                new UIPropertyMetadata(true));
        public static readonly DependencyProperty OnEditMask =
            DependencyProperty.RegisterAttached("OnEditMask", typeof(string), typeof(CsrsXamDataGridUtil),
                new UIPropertyMetadata(null));
        /// <summary>
        /// Defaults to typeof(string), so an element without an explicit value reports string.
        /// </summary>
        public static readonly DependencyProperty DataTypeProperty =
            DependencyProperty.RegisterAttached("DataType", typeof(Type), typeof(CsrsXamDataGridUtil),
                new UIPropertyMetadata(typeof(string)));
        public static readonly DependencyProperty IsScriptProperty =
            DependencyProperty.RegisterAttached("IsScript", typeof(bool), typeof(CsrsXamDataGridUtil),
                new UIPropertyMetadata(false));
        /// <summary>
        /// Only grids of type CsrsXamDataGrid react to this flag; on any other element the
        /// change callback returns early.
        /// </summary>
        public static readonly DependencyProperty IgnoreMouseWheelProperty =
            DependencyProperty.RegisterAttached("IgnoreMouseWheel", typeof(bool), typeof(CsrsXamDataGridUtil),
            new UIPropertyMetadata(false, OnIgnoreMouseWheelChanged));

        public static bool GetAllowCellDrag(DependencyObject obj)
        {
            return (bool)obj.GetValue(AllowCellDragProperty);
        }

        public static void SetAllowCellDrag(DependencyObject obj, bool value)
        {
            obj.SetValue(AllowCellDragProperty, value);
        }

        public static string GetOnEditMask(DependencyObject obj)
        {
            return (string)obj.GetValue(OnEditMask);
        }

        public static void SetOnEditMask(DependencyObject obj, string value)
        {
            obj.SetValue(OnEditMask, value);
        }

        public static Type GetDataType(DependencyObject obj)
        {
            return (Type)obj.GetValue(DataTypeProperty);
        }

        public static void SetDataType(DependencyObject obj, Type value)
        {
            obj.SetValue(DataTypeProperty, value);
        }

        public static bool GetIsScript(DependencyObject obj)
        {
            return (bool)obj.GetValue(IsScriptProperty);
        }

        public static void SetIsScript(DependencyObject obj, bool value)
        {
            obj.SetValue(IsScriptProperty, value);
        }

        /// <summary>
        /// Unlike the other accessors these take a CsrsXamDataGrid, so the flag can only be set
        /// from code or XAML on that grid type.
        /// </summary>
        public static bool GetIgnoreMouseWheel(CsrsXamDataGrid gridItem)
        {
            return (bool)gridItem.GetValue(IgnoreMouseWheelProperty);
        }

        public static void SetIgnoreMouseWheel(CsrsXamDataGrid gridItem, bool value)
        {
            gridItem.SetValue(IgnoreMouseWheelProperty, value);
        }

        /// <summary>
        /// WPF only calls this when the stored value actually changes. Setting true twice therefore
        /// does not subscribe the handler twice, and each true/false transition pairs one += with
        /// one -=.
        /// </summary>
        private static void OnIgnoreMouseWheelChanged(DependencyObject depObj, DependencyPropertyChangedEventArgs e)
        {
            if (!(depObj is CsrsXamDataGrid grid)) return;
            if (!(e.NewValue is bool)) return;
            if ((bool)e.NewValue)
            {
                grid.PreviewMouseWheel += OnPreviewMouseWheel;
            }
            else
            {
                grid.PreviewMouseWheel -= OnPreviewMouseWheel;
            }
        }

        /// <summary>
        /// The handler is static and shared by every grid. It finds the grid through sender, so it
        /// keeps no per-instance state.
        /// </summary>
        private static void OnPreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            // Marking the tunnelling preview event handled stops the grid's own MouseWheel
            // handling, so the grid does not scroll.
            e.Handled = true;

            // A fresh MouseWheel event with the same device, timestamp and delta is raised from
            // the grid and bubbles to its ancestors, letting an enclosing scroll container scroll
            // instead.
            var e2 = new MouseWheelEventArgs(e.MouseDevice, e.Timestamp, e.Delta)
            {
                RoutedEvent = UIElement.MouseWheelEvent
            };

            if (sender is CsrsXamDataGrid grid)
            {
                grid.RaiseEvent(e2);
            }
        }
    }
}
