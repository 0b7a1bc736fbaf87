/*
 * Modal window that asks for a group name, either a new one or a rename of an existing one, and
 * binds to its own properties because DataContext is itself. ShowAddGroupDialog sets the captions
 * and mode, optionally replaces the name box's validation rule, then blocks in ShowDialog, and the
 * caller reads AddNewName after it returns. OK is enabled through CanOk and closes only when the
 * binding reports no error. Cancel restores the name the caller passed, or empties it for a new
 * name.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Csrs.Common.Command;
using Csrs.Stage2.Common.ViewInterfaces;

namespace Csrs.FEModelModule.Views
{
    public partial class AddGroupTreeNodeView : Window, IAddGroupView
    {
        /// <summary>
        /// Set on each call from whether a starting name was given; CanOk and OnCancel both read
        /// it.
        /// </summary>
        private bool m_IsRename = false;
        /// <summary>
        /// Name as passed in for a rename, used to block OK on an unchanged name and to restore it
        /// on cancel.
        /// </summary>
        private string m_OrgName = string.Empty;

        public AddGroupTreeNodeView()
        {
            InitializeComponent();
            DataContext = this;
            OkCommand = new CSRSDelegateCommand(OnOk, CanOk);
            CancelCommand = new BaseCommand(OnCancel);
        }

        public string AddNewName
        {
            get;
            set;
        }

        public string AddNewLabel
        {
            get;
            set;
        }

        public string AddNewHeader
        {
            get;
            set;
        }

        public string RegExForName
        {
            get;
            set;
        }

        public CSRSDelegateCommand OkCommand { get; private set; }

        public BaseCommand CancelCommand { get; private set; }


        public void ShowAddGroupDialog(string addNewName, string addNewHeader, string addNewLabel, string regEx, ValidationRule validationRule)
        {
            // A null or empty name means add mode, and AddNewName then keeps whatever it held
            // before.
            m_IsRename = !String.IsNullOrEmpty(addNewName);

            if (m_IsRename)
            {
                AddNewName = addNewName;
                m_OrgName = AddNewName;
            }

            AddNewLabel = addNewLabel;
            AddNewHeader = addNewHeader;
            RegExForName = regEx;

            // A supplied rule replaces all rules already on the name box's Text binding rather
            // than adding to them.
            if (validationRule != null)
            {
                Binding b = BindingOperations.GetBinding(TxBoxName, TextBox.TextProperty);
                b.ValidationRules.Clear();
                b.ValidationRules.Add(validationRule);
            }

            Owner = Application.Current.MainWindow;
            WindowStartupLocation = WindowStartupLocation.CenterOwner;

            ShowDialog();
        }

        /// <summary>
        /// A blank name, "Add New" in any case, or the unchanged original each disable OK. The
        /// check against the original is case-sensitive after trimming, so renaming "Deck" to "Deck
        /// " stays disabled while "deck" is allowed.
        /// </summary>
        private bool CanOk(object args)
        {
            if (string.IsNullOrEmpty(TxBoxName.Text.Trim()))
            {
                return false;
            }

            if (TxBoxName.Text.Trim().Equals("Add New", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            if (m_IsRename && TxBoxName.Text.Trim().Equals(m_OrgName))
            {
                return false;
            }

            // Pushing the text to the source runs the binding's validation rules, so HasError
            // reflects the current text; this write happens on every check.
            BindingExpression be = TxBoxName.GetBindingExpression(TextBox.TextProperty);
            be.UpdateSource();

            return !be.HasError;
        }

        private void OnOk(object args)
        {
            // Validation runs again here, and the window stays open while the binding has an
            // error.
            BindingExpression be = TxBoxName.GetBindingExpression(TextBox.TextProperty);
            be.UpdateSource();

            if (!be.HasError)
            {
                Close();
            }
        }

        private void OnCancel(object args)
        {
            if (!m_IsRename)
            {
                AddNewName = string.Empty;
            }
            else
            {
                AddNewName = m_OrgName;
            }

            Close();
        }

        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            TxBoxName.Focus();
        }
    }
}
