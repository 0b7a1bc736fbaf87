/*
 * Switches the stiffener screen between edit mode and actual mode when a radio button is chosen,
 * reading param as the mode and m_sender as the data source, either the user-defined grid or the
 * project dataset. Edit and Input put the view model into main, subdivided-panel state and
 * recompute field states. Any other value runs the actual path, which checks the user-defined grid
 * or the last project dataset before switching to conventional state. Tapered profiles move
 * PropertiesRegion to another view, and Torus-ellipsoidal profiles toggle divide-panel, PMA and
 * group-1 visibility. Several checks stop early through ResetUserDefinedGridFields instead of
 * switching.
 */
#region Default Namespaces

using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Microsoft.Practices.Prism.Regions;

#endregion

#region User Namespaces

using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.BasicDataModule.Views;

#endregion

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Public Properties

        /// <summary>
        /// Raising  event based on the selection from radio buttons
        /// </summary>
        private void ExecuteRadioButtonSelection(object param)
        {
            // A param that is not a string makes this cast throw. This check sits before the try,
            // so exceptions anywhere in the Edit/Input branch are not handled by the logging catch
            // at the end.
            if ((String)param == "Edit" || (String)param == "Input")
            {
                // Edit mode sets location 1, main and subdivided state; the actual path later
                // turns IsMain off, IsConventional on and location back to 0.
                CurrentStiffenerLocation = 1;
                IsSubdividedPanel = true;
                IsMain = true;
                IsConventional = false;
                StackString = "Edit";

                if (m_sender == "UsrDefined")
                {                    
                    // For user-defined data the field state follows the chosen profile type and
                    // the actual param, so Edit and Input can differ here; the project branch
                    // below always passes Edit.
                    CalculateFieldState(SelectedStiffType, (String)param);

                    // In edit mode Torus-ellipsoidal hides the divide panel and group 1 and shows
                    // the PMA section; the actual path reverses these three flags.
                    if (SelectedStiffType == StiffenerProfileType.TorusEllipsoidal)
                    {
                        IsDividePanelVisibility = false;
                        IsPMAVisibility = true;
                        IsGroup1Visibility = false;
                    }

                    // Tapered errors are cleared and dropdown items rebuilt only when ComboString
                    // is not Edit.
                    if (SelectedStiffType == StiffenerProfileType.Tapered && ComboString != "Edit")
                    {
                        ClearErrorsForStiffenerTapered();
                        ChangeTaperedDropdownItems();
                    }
                }
                else
                {
                    
                    // The project branch works on the last entry of StiffenerDataset, so that
                    // collection must not be empty when Edit or Input is chosen.
                    StiffenersModel currentDataset = StiffenerDataset.Last() as StiffenersModel;

                    if (StiffenerDataCommonMethods.ProfileType(currentDataset.Name) == StiffenerProfileType.TorusEllipsoidal)
                    {
                        IsDividePanelVisibility = false;
                        IsPMAVisibility = true;
                        IsGroup1Visibility = false;
                        // Edit mode clears the distance to NaN, while the actual path sets it to
                        // 530 for Torus-ellipsoidal and Tapered profiles.
                        CurrentDistance = Double.NaN;
                    }

                    if (StiffenerDataCommonMethods.ProfileType(currentDataset.Name) == StiffenerProfileType.Tapered)
                    {
                        CurrentDistance = Double.NaN;
                        IsSubdividedPanel = false;
                        IsMultipleStiffeners = true;
                        // Tapered edit shows MultiStiffenerView in PropertiesRegion, while both
                        // tapered actual paths show PropertiesView; each registers the view before
                        // requesting navigation to it.
                        RegionManagerExtensions.RegisterViewWithRegion(m_regionMgr, "PropertiesRegion", typeof(MultiStiffenerView));
                        m_regionMgr.RequestNavigate("PropertiesRegion", new Uri("MultiStiffenerView", UriKind.RelativeOrAbsolute));
                    }

                    // Runs after either profile-specific step, with the mode fixed to Edit whether
                    // param was Edit or Input.
                    CalculateFieldState(StiffenerDataCommonMethods.ProfileType(currentDataset.Name), "Edit");
                }

                // IsViewFromDataGrid is cleared only on this branch; the actual path leaves it
                // unchanged.
                IsViewFromDataGrid = false;
                return;
            }

            try
            {
                // Any param other than Edit or Input is handled as the actual mode.
                StackString = "Actual";
                StiffenersModel currentDataset = null;

                // Only the Project sender loads currentDataset; the user-defined branch works from
                // SelectedStiffType and the grid collections instead.
                if (m_sender == "Project")
                {
                    DC.EnablePropertyGrid(CurrentPropertyItem);
                    currentDataset = (StiffenersModel)StiffenerDataset.Last();
                }

                if (m_sender == "UsrDefined")
                {
                    if (SelectedStiffType == StiffenerProfileType.TorusEllipsoidal || SelectedStiffType == StiffenerProfileType.Tapered)
                    {
                        DC.EnablePropertyGrid(CurrentPropertyItem);

                        if (SelectedStiffType == StiffenerProfileType.TorusEllipsoidal)
                        {
                            // Torus-ellipsoidal stays out of actual mode when ComparisionFlag is
                            // set or m_pmaCheckForDistance is false; the grid is reset and the
                            // conventional-state assignments at the end are skipped.
                            if (ComparisionFlag || !m_pmaCheckForDistance)
                            {
                                ResetUserDefinedGridFields();
                                return;
                            }

                            ClearErrorsForStiffenerTapered();
                            ChangeTorusEllipsoidalDropdownItems();

                            // The divide panel and group 1 are shown again only when
                            // StiffenerDataset has entries.
                            if (StiffenerDataset.Count > 0)
                            {
                                IsDividePanelVisibility = true;
                                IsPMAVisibility = false;
                                IsGroup1Visibility = true;
                            }
                        }

                        if (SelectedStiffType == StiffenerProfileType.Tapered)
                        {
                            // Counts how many of the height and length fields are enabled. With
                            // both enabled the count is 2, so the switch is refused and the grid
                            // reset; with zero or one enabled it proceeds.
                            int addNumber = 0;

                            if (IsTeStiffenerHeightEnabled)
                            {
                                addNumber++;
                            }

                            if (IsTeStiffenerLengthEnabled)
                            {
                                addNumber++;
                            }

                            if (addNumber == 2)
                            {
                                ResetUserDefinedGridFields();
                                return;
                            }

                            IsSubdividedPanel = false;
                            IsMultipleStiffeners = true;
                            RegionManagerExtensions.RegisterViewWithRegion(m_regionMgr, "PropertiesRegion", typeof(PropertiesView));
                            m_regionMgr.RequestNavigate("PropertiesRegion", new Uri("PropertiesView", UriKind.RelativeOrAbsolute));
                            ClearErrorsForStiffenerTapered();
                            ChangeTaperedDropdownItems();
                            IsMultipleStiffeners = true;
                        }
                    }
                    else if (SelectedStiffType != StiffenerProfileType.Bar && SelectedStiffType != StiffenerProfileType.Tee)
                    {
                        // Profiles other than Bar and Tee only need ComparisionFlag to be clear
                        // before validation runs.
                        if (ComparisionFlag)
                        {
                            ResetUserDefinedGridFields();
                            return;
                        }

                        ClearErrorsForStiffenerTapered();
                        ValidateUserDefiendGridOtherThanTaperedProfiles();
                    }
                    else if (StiffenerLibraryDataset.Count > 0)
                    {
                        // Picks the model whose dimensions decide whether Bar or Tee may switch.
                        // It starts as the common minimum model and becomes the last user-defined
                        // entry when any exist.
                        StiffenersModel minCurrentModel = StiffenerDataCommonMethods.MinCurrentModel();
                        StiffenersModel currentModel = StiffenerLibraryDataset.First();
                        StiffenersModel previousModel = StiffenerLibraryDataset.Last();

                        if (UserDefinedDataSet.Count > 0)
                        {
                            minCurrentModel = UserDefinedDataSet.Last() as StiffenersModel;
                        }

                        if (UserDefinedDataSet.Count == 0 && SelectedStiffType == StiffenerProfileType.Bar)
                        {
                            // With no user-defined rows, a first library row with positive
                            // thickness and height plus an all-zero last row without an SMax value
                            // points to a trailing blank row, so the last complete row is used;
                            // otherwise the last row itself. Example: rows 10x200 with SMax,
                            // 12x250 with SMax, 0x0 without SMax select 12x250. At least one row
                            // must pass the filter, or Last throws.
                            if (StiffenerLibraryDataset.Count > 1 && Convert.ToDouble(currentModel.Thickness) > 0 && Convert.ToDouble(currentModel.Height) > 0 && Convert.ToDouble(previousModel.Thickness) == 0 && Convert.ToDouble(previousModel.Height) == 0 && previousModel.URSStiffenerSMax.Value == null)
                            {
                                minCurrentModel = StiffenerLibraryDataset.Where(p => Convert.ToDouble(p.Thickness) > 0 && Convert.ToDouble(p.Height) > 0 && p.URSStiffenerSMax.Value != null).Last();
                            }
                            else
                            {
                                minCurrentModel = previousModel;
                            }
                        }

                        if (UserDefinedDataSet.Count == 0 && SelectedStiffType == StiffenerProfileType.Tee)
                        {
                            // Same selection for Tee, where flange thickness and flange width must
                            // also be positive on the first row, zero on the last row and positive
                            // on the chosen row.
                            if (StiffenerLibraryDataset.Count > 1 && Convert.ToDouble(currentModel.Thickness) > 0 && Convert.ToDouble(currentModel.Height) > 0 && Convert.ToDouble(currentModel.FlangeThickness) > 0 && Convert.ToDouble(currentModel.FlangeWidth) > 0 && Convert.ToDouble(previousModel.Thickness) == 0 && Convert.ToDouble(previousModel.Height) == 0 && Convert.ToDouble(previousModel.FlangeThickness) == 0 && Convert.ToDouble(previousModel.FlangeWidth) == 0 && previousModel.URSStiffenerSMax.Value == null)
                            {
                                minCurrentModel = StiffenerLibraryDataset.Where(p => Convert.ToDouble(p.Thickness) > 0 && Convert.ToDouble(p.Height) > 0 && Convert.ToDouble(p.FlangeThickness) > 0 && Convert.ToDouble(p.FlangeWidth) > 0 && p.URSStiffenerSMax.Value != null).Last();
                            }
                            else
                            {
                                minCurrentModel = previousModel;
                            }
                        }

                        // If the chosen model has any required dimension at zero, the grid is
                        // reset instead of switching. Bar needs height and thickness; Tee also
                        // needs flange thickness and flange width.
                        if ((SelectedStiffType == StiffenerProfileType.Bar && (Convert.ToDouble(minCurrentModel.Height) == 0 || Convert.ToDouble(minCurrentModel.Thickness) == 0)) || (SelectedStiffType == StiffenerProfileType.Tee && (Convert.ToDouble(minCurrentModel.Height) == 0 || Convert.ToDouble(minCurrentModel.Thickness) == 0 || Convert.ToDouble(minCurrentModel.FlangeThickness) == 0 || Convert.ToDouble(minCurrentModel.FlangeWidth) == 0)))
                        {
                            ResetUserDefinedGridFields();
                            return;
                        }

                        ClearErrorsForStiffenerTapered();
                        ValidateUserDefiendGridOtherThanTaperedProfiles();
                    }

                    // Reached by every user-defined case that did not return early, including Bar
                    // or Tee with an empty library, which skip validation.
                    IsMain = false;
                    IsConventional = true;
                    ClearStiffenerErrors();
                    CurrentStiffenerLocation = 0;
                    RefreshDropdownItems();
                }
                else
                {
                    // For the project dataset, the full switch runs only when ComparisionFlag is
                    // clear and m_pmaCheckForDistance is set. Otherwise Tapered still moves to
                    // PropertiesView and every other type resets the grid.
                    if (!ComparisionFlag && m_pmaCheckForDistance)
                    {
                        IsMain = false;
                        IsConventional = true;

                        if (StiffenerDataCommonMethods.ProfileType(currentDataset.Name) == StiffenerProfileType.TorusEllipsoidal)
                        {
                            // Actual-mode Torus-ellipsoidal uses distance 530 and restores the
                            // divide-panel, PMA and group-1 flags that edit mode swapped.
                            CurrentDistance = 530;
                            ClearErrorsForStiffenerTapered();
                            ChangeTorusEllipsoidalDropdownItems();
                            IsDividePanelVisibility = true;
                            IsPMAVisibility = false;
                            IsGroup1Visibility = true;
                            CurrentStiffenerLocation = 0;
                        }
                        else
                        {
                            ClearStiffenerErrors();
                            // strEvent is a new three-element array of zeros, and qt is read from
                            // the first StiffenerOutput in StiffenersResult. If the collection is
                            // empty or that value is missing, the read throws and the catch below
                            // logs it.
                            double[] strEvent = new double[3];
                            double qt = 0;
                            qt = ((Collection<StiffenerOutput>)StiffenersResult)[0].Value.Value;
                            double qtemp = qt;
                            // Recalculates the user stiffener from the last project dataset with
                            // that value and a null last argument before resetting the location to
                            // 0.
                            CalculateUserStiffener(currentDataset, strEvent, qtemp, null);
                            CurrentStiffenerLocation = 0;
                            RefreshDropdownItems();
                        }
                    }
                    else if (StiffenerDataCommonMethods.ProfileType(currentDataset.Name) == StiffenerProfileType.Tapered)
                    {
                        CurrentDistance = 530;
                        IsSubdividedPanel = false;
                        IsMultipleStiffeners = true;
                        RegionManagerExtensions.RegisterViewWithRegion(m_regionMgr, "PropertiesRegion", typeof(PropertiesView));
                        m_regionMgr.RequestNavigate("PropertiesRegion", new Uri("PropertiesView", UriKind.RelativeOrAbsolute));
                        // Unlike the user-defined tapered path, which enables the property grid
                        // before navigating, this path enables it after navigating.
                        DC.EnablePropertyGrid(CurrentPropertyItem);
                        ClearErrorsForStiffenerTapered();
                        ChangeTaperedDropdownItems();
                    }
                    else
                    {
                        ResetUserDefinedGridFields();
                    }
                }
            }
            catch (Exception ex)
            {
                // Exceptions from the actual path are logged under the method-log category and not
                // rethrown, so any flags set before the failure keep their new values.
                Csrs.Common.LoggingService.Logger.Log(ex, EnumCategory.MethodLog,
                                                      EnumPriority.Category);
            }
        }

        #endregion
    }

}
