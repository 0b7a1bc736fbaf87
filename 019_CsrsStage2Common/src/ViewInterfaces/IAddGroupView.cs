/*
 * Lets callers open an add-name dialog and read back the entered name.
 */
using System.Windows.Controls;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    public interface IAddGroupView
    {
        void ShowAddGroupDialog(string addNewName, string addNewHeader, string addNewLabel
            , string regEx, ValidationRule validationRule);
        string AddNewName { get; }
    }
}
