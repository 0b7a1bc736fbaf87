using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Controls.Primitives;
using Csrs.Common.Undo;
using Csrs.Common;
using Csrs.Common.Interfaces;
using Csrs.Common.Base;
using Csrs.Interfaces;

namespace Csrs.CustomControls
{
  /// <summary>
  ///  Custom ComboBox For Undo/Redo  
  /// </summary>
  public class CsrsComboBox : ComboBox
  {
    #region private variables
    IDataAttribute                      m_bindingAttribute;
    Object                              m_valueBeforeEdit;
    Object                              m_valueAfterEdit;
    List<FrameworkElement>              _parents;
    #endregion

    #region constructor

    /// <summary>   ComboBox Constructor </summary>
    public CsrsComboBox()
    {
      // All three handlers are attached here; SelectionChanged is the one that records undo
      // entries, despite the handler's name.
      KeyDown += CsrsComboBox_KeyDown;
      TargetUpdated += CsrsComboBox_TargetUpdated;
      SelectionChanged += CsrsComboBox_OnEditModeEnded;
    }

    // Using a DependencyProperty as the backing store for DisplayName.
    public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.RegisterAttached("DisplayName", typeof(string), typeof(CsrsComboBox), new UIPropertyMetadata(string.Empty));

    // Using a DependencyProperty as the backing store for IsUndoOverride.
    public static readonly DependencyProperty IsUndoOverrideProperty = DependencyProperty.RegisterAttached("IsUndoOverride", typeof(bool), typeof(CsrsComboBox), new UIPropertyMetadata(false));

    // Using a DependencyProperty as the backing store for CanUndo.
    public static readonly DependencyProperty CanUndoProperty = DependencyProperty.RegisterAttached("CanUndo", typeof(bool), typeof(CsrsComboBox), new UIPropertyMetadata(true));

    /// <summary> This method is used to get DisplayName by passing comboItem as input</summary>
    /// <param name="comboItem"> instance of CsrsComboBox</param>
    /// <returns> returns the display name </returns>
    public static string GetDisplayName(CsrsComboBox comboItem)
    {
      return (string)comboItem.GetValue(DisplayNameProperty);
    }

    /// <summary>   This Method is used to SetDisplayName</summary>
    /// <param name="comboItem">    Instance of Csrs.CustomControls.CsrsComboBox    </param>
    /// <param name="value">  Display name  </param>
    public static void SetDisplayName(CsrsComboBox comboItem, string value)
    {
      comboItem.SetValue(DisplayNameProperty, value);
    }

    /// <summary>   This Method is used to GetIsUndoOverride   </summary>
    /// <param name="comboItem">    Instance Of CsrsComboBox   </param>
    /// <returns>    true/false value </returns>
    public static bool GetIsUndoOverride(CsrsComboBox comboItem)
    {
      return (bool)comboItem.GetValue(IsUndoOverrideProperty);
    }

    /// <summary>   This Method is used to SetIsUndoOverride   </summary>
    /// <param name="comboItem">    Instance Of CsrsComboBox   </param>
    /// <param name="value"> value of override </param>
    public static void SetIsUndoOverride(CsrsComboBox comboItem, bool value)
    {
      comboItem.SetValue(IsUndoOverrideProperty, value);
    }

    /// <summary>   This Method is used to check or override CanUndo   </summary>
    /// <param name="Item">    Instance Of CsrsComboBox   </param>
    /// <returns> return true/false value of  Item type</returns>
    public static bool GetCanUndo(CsrsComboBox Item)
    {
      return (bool)Item.GetValue(CanUndoProperty);
    }

    /// <summary>   This Method is used to check or override CanUndo   </summary>
    /// <param name="Item">   Instance Of CsrsComboBox   </param>
    /// <param name="value">  value of override    </param>
    public static void SetCanUndo(CsrsComboBox Item, bool value)
    {
      Item.SetValue(CanUndoProperty, value);
    }

    /// <summary>Method called when Target binding to Data layer is updated </summary>
    /// <param name="sender">instance of CsrsComboBox</param>
    /// <param name="e">Event arguments</param>
    void CsrsComboBox_TargetUpdated(object sender, DataTransferEventArgs e) //Rev WIXB-124 Rev22
    {
      // TargetUpdated is raised only for bindings that set NotifyOnTargetUpdated, so the tooltip
      // is refreshed only through such bindings.
      SetBindingAttribute();
    }

    /// <summary>Opens the drop down when Enter is pressed</summary>
    /// <param name="sender">instance of CsrsComboBox</param>
    /// <param name="e">Event arguments</param>
    void CsrsComboBox_KeyDown(object sender, System.Windows.Input.KeyEventArgs e) //Rev WIXB-285
    {
      // Opening the drop-down on Enter matters for undo: a selection change is recorded only while
      // the drop-down is open, so keyboard selection after Enter is recorded.
      if (e.Key == System.Windows.Input.Key.Enter)
      {
        this.IsDropDownOpen = true;
      }
    }

    /// <summary>method is to set bind attribute </summary>
    private void SetBindingAttribute()
    {
      //if binding attribute is null, get binding attribuute
      m_bindingAttribute = m_bindingAttribute ?? this.GetBindingAttribute(Selector.SelectedIndexProperty);

      // The attribute from the SelectedIndex binding is cached once found; while it is missing,
      // every target update tries the lookup again.
      if (m_bindingAttribute != null)
      {
        m_bindingAttribute.GetToolTipText().SetToolTipText(this);
      }
    }

    /// <summary>to register undos when value changes in the combo box</summary>
    /// <param name="sender">instance of CsrsComboBox</param>
    /// <param name="e">Event arguments</param>
    void CsrsComboBox_OnEditModeEnded(object sender, SelectionChangedEventArgs e)
    {
      string screenName = string.Empty;

      if (!this.HasUndoFeature())
      {
        return; // Undos are disabled
      }

      // Only changes made while the drop-down is open are recorded. Any selection change while it
      // is closed, such as a value pushed in by the binding, adds no entry.
      if (this.IsDropDownOpen)
      {
        // Only the first added and first removed items are kept; null stands for no selection.
        m_valueAfterEdit = (e.AddedItems.Count > 0) ? e.AddedItems[0] : null;
        m_valueBeforeEdit = (e.RemovedItems.Count > 0) ? e.RemovedItems[0] : null;
        //If the newly selected and previously selected value isnt same, register a undo else return
        if (!object.Equals(m_valueAfterEdit, m_valueBeforeEdit))
        {
          // The label shown in the history comes from the DisplayName attached property. Otherwise
          // it falls back to the display name derived from the SelectedIndex binding, then from
          // the SelectedItem binding.
          if (!String.IsNullOrEmpty(this.DisplayName()))
            screenName = this.DisplayName();
          else
          {
            BindingExpression bindingExp = this.GetBindingExpression(Selector.SelectedIndexProperty) ?? this.GetBindingExpression(Selector.SelectedItemProperty);
            screenName = bindingExp != null ? bindingExp.GetDisplayName(bindingExp.DataItem) : string.Empty;
          }

          // Nothing is recorded while the undo manager is processing or suspended. Each recorded
          // change follows this order: BeginChangeSet, RegisterUndo, then
          // EndChangeSet when no outer change set was open.
          if (!UndoManager.InUndo && !UndoManager.InRedo && !UndoManager.isLoading())
          {
            // The description uses the ToString text of the newly selected item.
            bool outerSet = UndoManager.HasSet();
            UndoManager.BeginChangeSet("Value Change '" + SelectedItem.ToString() + "' in " + screenName, null, ChangeType.Data, ScreenType.Section);
            // Undo and redo capture the event arguments. Each one first returns to the owning form
            // through SelectParentItem, then restores the removed or added item, or clears the
            // selection when there was none.
            this.RegisterUndo("ValueChange", null, new Action(() =>
            {
              SelectParentItem();
              if (e.RemovedItems.Count > 0)
              {
                SelectedItem = e.RemovedItems[0];
              }
              else
              {
                SelectedItem = null;
              }
            }),
                        new Action(() =>
                        {
                          SelectParentItem();

                          if (e.AddedItems.Count > 0)
                          {
                            SelectedItem = e.AddedItems[0];
                          }
                          else
                          {
                            SelectedItem = null;
                          }
                        }));

            // A change set the caller opened stays open for the caller to close; otherwise the set
            // is closed here as one entry.
            if (!outerSet)
            {
              UndoManager.EndChangeSet();
            }

          }
        }
      }
    }
    /// <summary> This function registers undo </summary>
    /// <param name="operation"> type of operation undo,redo</param>
    /// <param name="value">operation Content </param>
    /// <param name="undoAction"> action to be taken for undo</param>
    /// <param name="redoAction"> action to be takenfor redo</param>
    private void RegisterUndo(string operation, string value, Action undoAction, Action redoAction)
    {
      // Every entry is recorded as a Data change on a Section screen.
      UndoManager.Register(new Change(operation, this.DisplayName(), value, undoAction, redoAction, null, ChangeType.Data, ScreenType.Section));
    }

    #endregion

    #region Select Parent Item Functionality

    /// <summary> gets the parents of the combobox </summary>
    /// <returns>returns list of parents</returns>
    public List<System.Windows.FrameworkElement> GetParents()
    {
      // The ancestor list is built on the first call and then cached, so later moves in the
      // logical tree are not reflected.
      if (_parents == null)
      {
        _parents = _parents ?? new List<System.Windows.FrameworkElement>();

        // Walks the logical Parent chain, not the visual tree.
        FrameworkElement parent = this.Parent as FrameworkElement;
        while (parent != null)
        {
          // Every ancestor found is added, and callers filter the entries by type.
          _parents.Add(parent);
          parent = parent.Parent as System.Windows.FrameworkElement;
        }
      }

      return _parents;
    }

    /// <summary>Selects a parent list item</summary>
    private void SelectParentItem()
    {
      INavigationMediator navMediator = CsrsFrameworkHelper.ResolveContainerObject<INavigationMediator>();

      string screenName = string.Empty; // Store the screen Display Name
      string viewName = string.Empty; // Store the View Name

      // Views are checked nearest first. The first BaseView ancestor that maps to a BaseItem in
      // the active domain decides the outcome: if it is already the current view nothing happens,
      // otherwise its form is opened. Ancestors with no matching BaseItem are skipped.
      List<FrameworkElement> parentList = this.GetParents().FindAll(E => E is BaseView);

      if (parentList != null)
      {
        for (int i = 0; i < parentList.Count; i++)
        {
          viewName = parentList[i].GetType().Name;

          BaseItem parentItem = CsrsManageDependency.GetModelByView(viewName);

          // Corresponding BaseItem type found
          if (parentItem != null)
          {
            screenName = CsrsManageDependency.GetModelNameByView(viewName);

            // Get the view name of the currently selected form
            string currentViewName = GlobalParameters.Instance.CurrentView;

            // No navigation needed when the parent view is already the current view
            if (currentViewName == viewName)
              break;

            // The screen name comes from the BaseItem's type name and the view name from the
            // ancestor view's type name.
            navMediator.SelectTask(CsrsManageDependency.GetModuleKey(screenName), CsrsManageDependency.GetTaskNameKey(screenName));

            return;
          }
        }
      }
    }


    #endregion Select Parent Item Functionality

    private void RegisterTextBoxUndo(object undovalue, object redovalue)
    {
      this.RegisterUndo("ValueChange", undovalue.ToString(), new Action(() =>
      {
        SelectParentItem();
        Text = undovalue.ToString();
      }), new Action(() =>
      {
        SelectParentItem();
        Text = redovalue.ToString();
      }));
    }
  }

  /// <summary> Custom combo box item </summary>
  public class CsrsComboBoxItem : ComboBoxItem
  {
    /// <summary>Default constructorinitializes the object</summary>
    public CsrsComboBoxItem()
    {

    }
  }

  /// <summary> Customized ContextMenu </summary>
  public class CsrsContextMenu : ContextMenu
  {
    /// <summary>Initializes an object </summary>
    public CsrsContextMenu()
    {

    }
  }
}
