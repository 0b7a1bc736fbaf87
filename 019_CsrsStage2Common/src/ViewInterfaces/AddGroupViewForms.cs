/*
 * Extension methods on IAddGroupView that give the add-group dialog further names. Three of them
 * open it through ShowAddGroupDialog, passing the same five arguments in order, and one reads back
 * AddNewName.
 */
using System.Windows.Controls;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    /// <summary>
    /// The other names under which callers open the add-group dialog and read the name it took.
    /// </summary>
    public static class AddGroupViewForms
    {
        public static void ShowAdd(this IAddGroupView view, string addNewName, string addNewHeader, string addNewLabel, string regEx, ValidationRule validationRule)
            => view.ShowAddGroupDialog(addNewName, addNewHeader, addNewLabel, regEx, validationRule);

        /// <summary>
        /// Reads AddNewName straight from the view and stores nothing here.
        /// </summary>
        public static string AddGroupedResult(this IAddGroupView view) => view.AddNewName;
        public static void InitializeAddNewPopUp(this IAddGroupView view, string addNewName, string addNewHeader, string addNewLabel, string regEx, ValidationRule validationRule) => view.ShowAddGroupDialog(addNewName, addNewHeader, addNewLabel, regEx, validationRule);

        /// <summary>
        /// If the view's own type declares an instance Show with these parameters, C# calls that
        /// instead of this extension.
        /// </summary>
        public static void Show(this IAddGroupView view, string addNewName, string addNewHeader, string addNewLabel, string regEx, ValidationRule validationRule)
            => view.ShowAddGroupDialog(addNewName, addNewHeader, addNewLabel, regEx, validationRule);
    }
}
