/*
 * Decides whether a validation error belongs to the end x input. The key that SharedHolder43 reads
 * from the error must equal EndXKey followed by the status code of the current value, written as
 * text.
 */
using System;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using Csrs.Common.Validation;
using Infragistics.Documents.Excel;
using Infragistics.Windows.Controls;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.Editors;
using Infragistics.Windows.Editors.Events;
using Infragistics.Windows.Themes;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using BaseViewModel = Csrs.Common.Base.BaseViewModel;
using Point = System.Windows.Point;

namespace Csrs.StrengthAssessmentModule.ViewModel
{
    public partial class YieldingEvaluationViewModel : BaseViewModel
    {
        internal sealed partial class EndXErrorMatcher
        {
            internal bool MatchesEndXError(CsrsValidationError error)
            {
                // This is an exact, case-sensitive string equality. For example, if EndXKey is
                // "EndX" and the status code is 2, only an error keyed "EndX2" matches.
                return Holders.SharedHolder43.GetKey(error).Equals(EndXKey + Holders.EnumValueConverter.ToStatusCode(Holders.SharedInstanceHolder116.GetValue(Holders.InstanceHolder0122.GetCurrent())).ToString());
            }
        }
    }
}
