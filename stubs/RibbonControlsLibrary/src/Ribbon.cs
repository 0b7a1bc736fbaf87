// Stand-in for Microsoft.Windows.Controls.Ribbon (RibbonControlsLibrary): ribbon, tabs, groups and ribbon buttons as plain WPF controls.
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace Microsoft.Windows.Controls.Ribbon
{
    /// <summary>Window that hosts a ribbon.</summary>
    public class RibbonWindow : Window
    {
    }

    /// <summary>The ribbon: a selector of RibbonTabs with an application menu and a quick access toolbar.</summary>
    public class Ribbon : Selector
    {
        public static readonly DependencyProperty IsMinimizedProperty =
            DependencyProperty.Register("IsMinimized", typeof(bool), typeof(Ribbon), new FrameworkPropertyMetadata(false));

        public static readonly DependencyProperty ApplicationMenuProperty =
            DependencyProperty.Register("ApplicationMenu", typeof(RibbonApplicationMenu), typeof(Ribbon));

        public static readonly DependencyProperty QuickAccessToolBarProperty =
            DependencyProperty.Register("QuickAccessToolBar", typeof(RibbonQuickAccessToolBar), typeof(Ribbon));

        /// <summary>True while only the tab headers are shown.</summary>
        public bool IsMinimized
        {
            get { return (bool)GetValue(IsMinimizedProperty); }
            set { SetValue(IsMinimizedProperty, value); }
        }

        public RibbonApplicationMenu ApplicationMenu
        {
            get { return (RibbonApplicationMenu)GetValue(ApplicationMenuProperty); }
            set { SetValue(ApplicationMenuProperty, value); }
        }

        public RibbonQuickAccessToolBar QuickAccessToolBar
        {
            get { return (RibbonQuickAccessToolBar)GetValue(QuickAccessToolBarProperty); }
            set { SetValue(QuickAccessToolBarProperty, value); }
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new RibbonTab();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is RibbonTab;
        }
    }

    /// <summary>A tab of the ribbon: a header over RibbonGroups.</summary>
    public class RibbonTab : HeaderedItemsControl
    {
    }

    /// <summary>A titled group of ribbon controls.</summary>
    public class RibbonGroup : HeaderedItemsControl
    {
    }

    /// <summary>Controls laid out side by side inside a group.</summary>
    public class RibbonControlGroup : ItemsControl
    {
    }

    public class RibbonQuickAccessToolBar : ItemsControl
    {
    }

    /// <summary>The Label the ribbon buttons show.</summary>
    internal static class RibbonLabel
    {
        public static DependencyProperty Register(Type owner)
        {
            // On each change, the new Label is copied into the button's Content, replacing any
            // content set before. The library's ribbon buttons keep Label as a separate property
            // that their template shows, and leave Content alone.
            return DependencyProperty.Register("Label", typeof(string), owner, new FrameworkPropertyMetadata(null, (d, e) => ((ContentControl)d).Content = e.NewValue));
        }
    }

    public class RibbonButton : Button
    {
        public static readonly DependencyProperty LabelProperty = RibbonLabel.Register(typeof(RibbonButton));

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }
    }

    public class RibbonToggleButton : ToggleButton
    {
        public static readonly DependencyProperty LabelProperty = RibbonLabel.Register(typeof(RibbonToggleButton));

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }
    }

    public class RibbonRadioButton : RadioButton
    {
        public static readonly DependencyProperty LabelProperty = RibbonLabel.Register(typeof(RibbonRadioButton));

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }
    }

    /// <summary>A button with a drop-down list of items; DropDownOpened/Closed follow IsDropDownOpen.</summary>
    public class RibbonMenuButton : MenuBase
    {
        public static readonly DependencyProperty LabelProperty =
            DependencyProperty.Register("Label", typeof(string), typeof(RibbonMenuButton));

        public static readonly DependencyProperty IsDropDownOpenProperty =
            DependencyProperty.Register("IsDropDownOpen", typeof(bool), typeof(RibbonMenuButton),
                new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsDropDownOpenChanged));

        public event EventHandler DropDownOpened;

        public event EventHandler DropDownClosed;

        public string Label
        {
            get { return (string)GetValue(LabelProperty); }
            set { SetValue(LabelProperty, value); }
        }

        public bool IsDropDownOpen
        {
            get { return (bool)GetValue(IsDropDownOpenProperty); }
            set { SetValue(IsDropDownOpenProperty, value); }
        }

        private static void OnIsDropDownOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var button = (RibbonMenuButton)d;
            var handler = (bool)e.NewValue ? button.DropDownOpened : button.DropDownClosed;
            if (handler != null) handler(button, EventArgs.Empty);
        }
    }

    /// <summary>The application (file) menu of the ribbon.</summary>
    public class RibbonApplicationMenu : RibbonMenuButton
    {
    }
}
