/*
 * Adds a nested frame filter to the yielding evaluation view model; it holds one frame number and
 * tests other numbers against it, while the end-X error matcher part declared here is empty.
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
        }

        /// <summary>
        /// Selects frames by exact number; set frameNumber before calling MatchesFrameNumber.
        /// </summary>
        internal sealed class FrameFilter
        {
            /// <summary>
            /// Defaults to zero, so an unset filter matches only frame 0.
            /// </summary>
            public int frameNumber;

            /// <summary>
            /// No setup is done here, so callers assign the public field directly after
            /// construction.
            /// </summary>
            public FrameFilter()
            {
            }

            internal bool MatchesFrameNumber(int number)
            {
                // Plain integer equality with no range or tolerance, e.g. with frameNumber 12, 12
                // matches while 11 and 13 do not.
                return number == frameNumber;
            }
        }
    }
}
