using Csrs.Common.Base;
using System.Linq;
using System.Windows.Input;
namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class PanelOpeningViewModel : BaseViewModel
    {
        #region Private Methods

        /// <summary>
        /// Sets the attribute list based on the selected attribute group.
        /// </summary>
        private void SetAttributesList()
        {
            // When no key matches, FirstOrDefault gives a default pair, so AttributesList becomes
            // null.
            var selectedAttribute = m_AttributeIDDictionary.FirstOrDefault(x => x.Key == m_SelectedAttributeGroup.ToString());
            AttributesList = selectedAttribute.Value;
        }

        /// <summary>
        /// A check to see if one or more than one value is selected for a attribute
        /// </summary>
        /// <returns></returns>
        private bool IsNoneOrMoreThanOneSelected()
        {
            if (SelectedAttribute == null)
                return true;
            // A comma in the text is taken as several values chosen at once. The "Greater than 50"
            // option is treated like an empty choice, so either one makes this return true.
            if (SelectedAttribute.ToString().Contains("Greater than 50") || SelectedAttribute.ToString().Contains(',') || string.IsNullOrEmpty(SelectedAttribute.ToString()))
                return true;
            return false;
        }
        #endregion
    }
}
