using System.Collections.ObjectModel;
using System.Linq;
using System.Windows.Controls;
using Csrs.Common;
using Csrs.DataModel.Entities;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public class ColumnSectionNameValidator : ValidationRule
    {
        public ColumnSectionNameValidator()
        {
        }

        /// <summary>
        /// Rejects null or empty names, and names of the open project's column sections, compared
        /// case-insensitively. When that list is null, any non-empty name passes.
        /// </summary>
        public override ValidationResult Validate(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string strValue = (string)value;
            if (string.IsNullOrEmpty(strValue))
            {
                return new ValidationResult(false, "Cross section name can not be empty.");
            }
            else
            {
                ObservableCollection<ColumnSectionDefinition> SectionCol = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ColumnBucklingModel.ColumnSections;
                if (SectionCol != null && SectionCol.Any(s => s.Name.Value.ToLower().Equals(strValue.ToLower())))
                {
                    return new ValidationResult(false, "This name is already in use. Please give different name.");
                }
            }
            return new ValidationResult(true, "");
        }
    }
}
