namespace Csrs.CustomControls
{
    #region Using Directives

    using Csrs.Common.Base;
    using Csrs.Interfaces;
    using Infragistics.Windows.DataPresenter;
    using Infragistics.Windows.Editors;
    using System.Windows;
    using System.Windows.Data;
    using System.Windows.Media;

    #endregion

    /// <summary>
    /// The helpers of CsrsNumericTextBox that its main piece calls.
    /// </summary>
    public partial class CsrsNumericTextBox
    {
        /// <summary>
        /// Gets a value indicating whether edits of this box are recorded for undo (attached CanUndo).
        /// </summary>
        public bool CanUndo
        {
            get { return GetCanUndo(this); }
        }

        /// <summary>
        /// Switches the focused template on or off.
        /// </summary>
        /// <param name="isFocused">true when the box itself got focus.</param>
        private void SetTemplateProperty(bool isFocused)
        {
            this.IsGotFocused = isFocused;
        }

        /// <summary>
        /// After the bound value is refreshed, takes over the read-only state and the error state of
        /// the bound data attribute.
        /// </summary>
        private void CsrsTextBox_TargetUpdated()
        {
            this.SetBindingAttribute();
            this.HasError = m_bindingAttribute != null && m_bindingAttribute.HasError;
        }

        /// <summary>
        /// The data attribute behind the binding of a property.
        /// </summary>
        private IDataAttribute GetAttribute(DependencyProperty property)
        {
            return this.GetBindingAttribute(property);
        }

        /// <summary>
        /// A read-only field takes no input.
        /// </summary>
        /// <param name="readOnly">Whether the bound attribute is read-only.</param>
        private void IsMaxLengthEnabled(bool readOnly)
        {
            this.IsReadOnly = readOnly;
        }

        /// <summary>
        /// The name the box is shown under (its DisplayName).
        /// </summary>
        private string GetFieldName()
        {
            return this.DisplayName;
        }

        /// <summary>
        /// The name of the bound field (the attribute's display name, else the property name).
        /// </summary>
        private static string GetBoundedFieldName(BindingExpression expr, object dataItem)
        {
            return expr.GetDisplayName(dataItem);
        }

        /// <summary>
        /// Whether the box sits in a report view, whose edits run through its OnEditEnding/Ended commands.
        /// </summary>
        private bool IsReportTextBox()
        {
            return this.GetParents().Exists(p => p is BaseView && p.GetType().Namespace != null && p.GetType().Namespace.Contains("Report"));
        }

        /// <summary>
        /// Whether the box is the editor of a grid cell that holds no data record (a filter cell).
        /// </summary>
        private bool IsFilter()
        {
            CellValuePresenter cell = FindAncestor<CellValuePresenter>(this);
            return cell != null && cell.Record == null;
        }

        /// <summary>
        /// Whether the box is one of several selected grid cells cleared at once; the grid records
        /// that clear as one undo entry.
        /// </summary>
        private bool IsMultiClear()
        {
            DataPresenterBase grid = FindAncestor<DataPresenterBase>(this);
            return grid != null && grid.SelectedItems.Cells.Count > 1;
        }

        /// <summary>
        /// Marks the bound data item as changed.
        /// </summary>
        private void RecordFieldDataChange()
        {
            BindingExpression expr = this.GetBindingExpression(XamNumericEditor.ValueProperty);
            BaseItem item = expr != null ? expr.DataItem as BaseItem : null;
            if (item != null)
            {
                item.IsDirty = true;
            }
        }

        /// <summary>
        /// The nearest visual ancestor of the given type.
        /// </summary>
        private static T FindAncestor<T>(DependencyObject element) where T : DependencyObject
        {
            DependencyObject parent = element is Visual ? VisualTreeHelper.GetParent(element) : null;
            while (parent != null && !(parent is T))
            {
                parent = VisualTreeHelper.GetParent(parent);
            }

            return parent as T;
        }
    }
}
