using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Csrs.Common.Base;
using Csrs.Common.Undo;
using Csrs.Common.Interfaces;
using Csrs.Common;
using System.Windows.Data;
using Csrs.Interfaces;
using System.CodeDom.Compiler;
using System.Windows.Controls.Primitives;
using System.Windows.Automation;

namespace Csrs.CustomControls
{
  /// <summary>
  /// Custom date picker
  /// </summary>
  public class CsrsDatePicker : DatePicker
  {
    #region private variables
    IDataAttribute             m_bindingAttribute;
    Object                     m_valueBeforeEdit;
    Object                     m_valueAfterEdit;
    List<FrameworkElement>     _parents;
    #endregion

    #region Attached Dependency Properties

    // Using a DependencyProperty as the backing store for DisplayName.
    /// <summary>
    /// DependencyProperty for DisplayName
    /// </summary>
    public static readonly DependencyProperty DisplayNameProperty = DependencyProperty.RegisterAttached("DisplayName", typeof(string), typeof(CsrsDatePicker), new UIPropertyMetadata(string.Empty));

    // Using a DependencyProperty as the backing store for IsUndoOverride.
    /// <summary>
    /// DependencyProperty for IsUndoOverride
    /// </summary>
    public static readonly DependencyProperty IsUndoOverrideProperty = DependencyProperty.RegisterAttached("IsUndoOverride", typeof(bool), typeof(CsrsDatePicker), new UIPropertyMetadata(false));

    // Using a DependencyProperty as the backing store for CanUndo.
    /// <summary>
    /// DependencyProperty for CanUndo
    /// </summary>
    public static readonly DependencyProperty CanUndoProperty = DependencyProperty.RegisterAttached("CanUndo", typeof(bool), typeof(CsrsDatePicker), new UIPropertyMetadata(true));

    /// <summary>
    /// This method is used to get display name
    /// </summary>
    /// <param name="Item">instance of CsrsDatePicker</param>
    /// <returns>Display Name</returns>
    public static string GetDisplayName(CsrsDatePicker Item)
    {
      return (string)Item.GetValue(DisplayNameProperty);
    }

    /// <summary>
    /// This method is used to set display name
    /// </summary>
    /// <param name="Item">instance of CsrsDatePicker</param>
    /// <param name="value">Display Name</param>
    public static void SetDisplayName(CsrsDatePicker Item, string value)
    {
      Item.SetValue(DisplayNameProperty, value);
    }

    /// <summary>
    /// Checks if override is enabled
    /// </summary>
    /// <param name="Item">instance of CsrsDatePicker</param>
    /// <returns>indication</returns>
    public static bool GetIsUndoOverride(CsrsDatePicker Item)
    {
      return (bool)Item.GetValue(IsUndoOverrideProperty);
    }

    // Set IsUndoOverride
    /// <summary>
    /// For override of undo enabled or diabled
    /// </summary>
    /// <param name="Item">instance of CsrsDatePicker</param>
    /// <param name="value">indiaction of checked or not</param>
    public static void SetIsUndoOverride(CsrsDatePicker Item, bool value)
    {
      Item.SetValue(IsUndoOverrideProperty, value);
    }

    /// <summary>
    /// Gets if undo can be performed or not
    /// </summary>
    /// <param name="Item">instance of CsrsDatePicker</param>
    /// <returns>indication</returns>
    public static bool GetCanUndo(CsrsDatePicker Item)
    {
      return (bool)Item.GetValue(CanUndoProperty);
    }

    /// <summary>
    /// Set if udo can be achieved or not
    /// </summary>
    /// <param name="Item">instance of CsrsDatePicker</param>
    /// <param name="value">indicatino</param>
    public static void SetCanUndo(CsrsDatePicker Item, bool value)
    {
      Item.SetValue(CanUndoProperty, value);
    }

    #endregion

    /// <summary>
    /// To ensure user changes only.
    /// </summary>
    public bool isUserChanged = false;

    /// <summary>
    /// Constructor
    /// </summary>
    public CsrsDatePicker() : base()
    {
      // SelectedDateChanged is what records undo entries; PreviewKeyDown marks the change as
      // coming from the user.
      TargetUpdated += CsrsDatePicker_TargetUpdated;
      SelectedDateChanged += CsrsDatePicker_OnEditModeEnded;
      PreviewKeyDown += CsrsDatePicker_PreviewKeyDown;
    }

    /// <summary>
    /// Prview KeyDown event
    /// </summary>
    /// <param name="sender">instance of CsrsDatePicker</param>
    /// <param name="e">Event arguments</param>
    void CsrsDatePicker_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
    {
      // Any key press marks the next date change as a user change, even a key that changes
      // nothing. The flag is cleared only after a change passes the user check below.
      isUserChanged = true;
    }

    /// <summary>
    /// Target Updated event
    /// </summary>
    /// <param name="sender">instance of CsrsDatePicker</param>
    /// <param name="e">Event arguments</param>
    void CsrsDatePicker_TargetUpdated(object sender, DataTransferEventArgs e) //Rev WIXB-124 Rev22
    {
      // TargetUpdated fires only for bindings with NotifyOnTargetUpdated set.
      this.SetBindingAttribute();
    }

    /// <summary>Method is used to set binding attribute </summary>
    private void SetBindingAttribute()

    {
      //If binding attribute is null, get from UI
      m_bindingAttribute = m_bindingAttribute ?? this.GetBindingAttribute(SelectedDateProperty);

      // The attribute from the SelectedDate binding is cached once found; while it is missing,
      // each target update tries the lookup again.
      if (m_bindingAttribute != null)
      {
        m_bindingAttribute.GetToolTipText().SetToolTipText(this);
      }
    }

    /// <summary>
    /// Method is used to register undo when value changes
    /// </summary>
    /// <param name="sender">Instance of userControl</param>
    /// <param name="e">Event arguments</param>
    void CsrsDatePicker_OnEditModeEnded(object sender, SelectionChangedEventArgs e)
    {
      string screenName = string.Empty;

      if (!this.HasUndoFeature())
      {
        return; // Undos are disabled
      }

      // The before and after values are taken on every change. An entry is recorded only when the
      // calendar is open or a key was pressed since the last checked change, so a date change from
      // the binding alone adds nothing. Items are boxed DateTime values, and null means no date.
      m_valueAfterEdit = (e.AddedItems.Count > 0) ? e.AddedItems[0] : null;
      m_valueBeforeEdit = (e.RemovedItems.Count > 0) ? e.RemovedItems[0] : null;
      // Check IsDropDownOpen - Its marked true only when the Calender opens
      if (IsDropDownOpen || isUserChanged)
      {
        //If the newly selected and previously selected value isnt same, register a undo else return
        if (!object.Equals(m_valueAfterEdit, m_valueBeforeEdit))
        {
          // The history label comes from the DisplayName attached property, otherwise from the
          // display name derived from the SelectedDate binding.
          if (!String.IsNullOrEmpty(this.DisplayName()))
          {
            screenName = this.DisplayName();
          }
          else
          {
            BindingExpression bindingExp = this.GetBindingExpression(DatePicker.SelectedDateProperty) ?? this.GetBindingExpression(SelectedDateProperty);
            screenName = bindingExp != null ? bindingExp.GetDisplayName(bindingExp.DataItem) : string.Empty;
          }

          // Nothing is recorded while the undo manager is processing or suspended.
          if (!UndoManager.InUndo && !UndoManager.InRedo && !UndoManager.isLoading())
          {
            // The description shows the new date in the first pattern from GetDateTimeFormats for
            // the current culture, or 'Select a date' when the date was cleared.
            bool outerSet = UndoManager.HasSet();
            UndoManager.BeginChangeSet("Value Change '" + (SelectedDate.HasValue ? Convert.ToDateTime(SelectedDate).GetDateTimeFormats()[0].ToString() : "Select a date") + "' in " + screenName, null, ChangeType.Data, ScreenType.Section);
            // Both actions go back to the owning form first, then restore the captured date. The
            // cast is needed because the event items are boxed.
            this.RegisterUndo("ValueChange", null, new Action(() =>
            {
              SelectParentItem();
              if (e.RemovedItems.Count > 0)
              {
                this.SelectedDate = (DateTime)e.RemovedItems[0];
              }
              else
              {
                this.SelectedDate = null;
              }

            }),
                        new Action(() =>
                        {
                          SelectParentItem();

                          if (e.AddedItems.Count > 0)
                          {
                            SelectedDate = (DateTime)e.AddedItems[0];
                          }
                          else
                          {
                            this.SelectedDate = null;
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
        // Reset only when the user check passed, whether or not an entry was recorded.
        isUserChanged = false;
      }
    }

    /// <summary>
    /// Registers Undo
    /// </summary>
    /// <param name="operation">type of operation</param>
    /// <param name="value">operation content</param>
    /// <param name="undoAction">action to be taken for undo</param>
    /// <param name="redoAction">action to be taken for redo</param>
    private void RegisterUndo(string operation, string value, Action undoAction, Action redoAction)
    {
      // Every entry is recorded as a Data change on a Section screen.
      UndoManager.Register(new Change(operation, this.DisplayName(), value, undoAction, redoAction, null, ChangeType.Data, ScreenType.Section));
    }

    #region Select Parent Item Functionality

    /// <summary>
    /// Gets parents of current item 
    /// </summary>
    /// <returns>Parent list</returns>
    public List<System.Windows.FrameworkElement> GetParents()
    {
      // Built once and cached; later changes in the logical tree are not reflected.
      if (_parents == null)
      {
        _parents = _parents ?? new List<System.Windows.FrameworkElement>();

        FrameworkElement parent = this.Parent as System.Windows.FrameworkElement;
        while (parent != null)
        {
          // Every ancestor found is added; callers filter the entries by type.
          _parents.Add(parent);
          parent = parent.Parent as System.Windows.FrameworkElement;
        }
      }

      return _parents;
    }

    /// <summary>
    /// Select parent item
    /// </summary>
    private void SelectParentItem()
    {
      INavigationMediator navMediator = CsrsFrameworkHelper.ResolveContainerObject<INavigationMediator>();

      string screenName = string.Empty; // Store the screen Display Name
      string viewName = string.Empty; // Store the View Name

      // Nearest ancestor view first. The first one that maps to a BaseItem in the active domain
      // decides: there is no navigation if it is already the current view, otherwise its form is
      // opened. Views with no BaseItem are passed over.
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

            navMediator.SelectTask(CsrsManageDependency.GetModuleKey(screenName), CsrsManageDependency.GetTaskNameKey(screenName));

            return;
          }
        }
      }
    }


    #endregion Select Parent Item Functionality
  }
}
