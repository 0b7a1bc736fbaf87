using Csrs.Common.Base;
using Csrs.Interfaces;
using System.Windows;
using System.Windows.Data;

namespace Csrs.CustomControls
{
  /// <summary>
  /// Lookups the field editors share: the data attribute behind a binding, the names and tooltip
  /// shown for it, and the editors' undo settings.
  /// </summary>
  internal static class EditorExtensions
  {
    /// <summary>The data attribute behind the binding of a property: the bound BaseItem's attribute named by the path.</summary>
    public static IDataAttribute GetBindingAttribute(this FrameworkElement element, DependencyProperty property)
    {
      BindingExpression expr = element.GetBindingExpression(property);
      BaseItem item = expr != null ? expr.DataItem as BaseItem : null;
      return item != null ? item.GetProperty(expr.GetPath(item)) : null;
    }

    /// <summary>The bound property name: the last path step, without a trailing ".Value".</summary>
    public static string GetPath(this BindingExpression expr, object dataItem)
    {
      string path = expr.ParentBinding != null && expr.ParentBinding.Path != null ? expr.ParentBinding.Path.Path : string.Empty;
      path = path.Replace(".Value", null);
      return path.Substring(path.LastIndexOf('.') + 1);
    }

    /// <summary>The name of the bound field: the attribute's display name when it has one, else the property name.</summary>
    public static string GetDisplayName(this BindingExpression expr, object dataItem)
    {
      string propName = expr.GetPath(dataItem);
      BaseItem item = dataItem as BaseItem;
      IDataAttribute attr = item != null ? item.GetProperty(propName) : null;
      return attr != null && !string.IsNullOrEmpty(attr.DisplayName) ? attr.DisplayName : propName;
    }

    /// <summary>The tooltip of a field: its display name, else its property name.</summary>
    public static string GetToolTipText(this IDataAttribute attribute)
    {
      return string.IsNullOrEmpty(attribute.DisplayName) ? attribute.PropName : attribute.DisplayName;
    }

    /// <summary>Shows the text as the element's tooltip (none for an empty text).</summary>
    public static void SetToolTipText(this string text, FrameworkElement element)
    {
      element.ToolTip = string.IsNullOrEmpty(text) ? null : text;
    }

    public static string DisplayName(this CsrsComboBox combo) { return CsrsComboBox.GetDisplayName(combo); }

    public static string DisplayName(this CsrsDatePicker picker) { return CsrsDatePicker.GetDisplayName(picker); }

    /// <summary>Whether the editor records its changes for undo (attached CanUndo).</summary>
    public static bool HasUndoFeature(this CsrsComboBox combo) { return CsrsComboBox.GetCanUndo(combo); }

    public static bool HasUndoFeature(this CsrsDatePicker picker) { return CsrsDatePicker.GetCanUndo(picker); }
  }
}
