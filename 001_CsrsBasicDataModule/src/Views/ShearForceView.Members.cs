using System.Collections.Generic;
using Csrs.Common.Validation;

namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// The application's error list as the shear force view names it: the harbour envelope
    /// messages are listed, added and removed there.
    /// </summary>
    public partial class ShearForceView
    {
        private static IEnumerable<CsrsValidationError> GetErrors()
        {
            return ValidationManager.ErrorList;
        }

        private static void AddError(CsrsValidationError error)
        {
            ValidationManager.AddError(error);
        }

        private static void RemoveError(CsrsValidationError error)
        {
            ValidationManager.RemoveError(error);
        }
    }
}
