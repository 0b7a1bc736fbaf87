/*
 * Part of the buckling view's window class: checks whether a profile type string is one the
 * single-panel buckling check accepts, treating missing or blank input as acceptable.
 */
using Csrs.Common;
using Csrs.Common.Constants;
using Csrs.Common.Helpers;
using Csrs.Common.Services;
using Csrs.DataModelEntities;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Grids.Primitives;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Helpers;
using Infragistics.Windows.Licensing;
using Infragistics.Windows.Tools;
using Microsoft.Practices.Unity;
using System;
using System.Windows;
using static Csrs.Common.Constants.DBConstants;
using System.ComponentModel;
using DataPresenterBase = Infragistics.Windows.DataPresenter.DataPresenterBase;
using System.Runtime.CompilerServices;
using System.Runtime.ConstrainedExecution;
using System.Security.Policy;

namespace Csrs.StrengthAssessmentModule.Views
{
    /// <summary>
    /// Interaction logic for SinglePanelBucklingView.xaml
    /// </summary>
    public partial class SinglePanelBucklingView : Window, INotifyPropertyChanged
    {
        /// <summary>
        /// Returns true for null, blank or whitespace-only input, or an exact case-sensitive match
        /// of a listed label after trimming; for example " L3 " passes but "l3" fails.
        /// </summary>
        private bool ValidateForOriginalProfType(string _Type)
        {
            bool isValid = false;
            // Returns before the Trim call, which would throw on null.
            if (_Type == null)
            {
                return true;
            }

            switch (_Type.Trim())
            {
                case "L3":
                case "L2 Angled":
                case "L3 Angled":
                // Whitespace-only input trims to this case and is accepted.
                case "":
                    isValid = true;
                    break;
            }

            return isValid;
        }
    }
}
