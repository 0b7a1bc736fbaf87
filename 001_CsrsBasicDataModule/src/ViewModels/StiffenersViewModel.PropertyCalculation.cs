namespace Csrs.BasicDataModule.ViewModels
{
    using System;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Linq;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;
    using Csrs.DataModelModule;
    using Csrs.Modeler.Sketcher;
    using Csrs.StiffenerLibrary;
    using Csrs.StiffenerLibrary.Enumerations;
    using CommonProfileType = Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType;
    using StiffenerProfileType = Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType;

    /// <summary>
    /// The purpose of the Stiffeners library is to compute the section properties of a beam-column with varying end profiles,
    /// plates and some structural sections based on either user specified or default values provided.
    /// </summary>
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        /// <summary>
        /// Call the library to calculate the stiffener properties.
        /// </summary>
        public void CalculateStiffenerProperties()
        {
            // The whole calculation and preview sit in one try block, so an exception at any step
            // skips every later step.
            try
            {
                // lineLength is passed to every library call as the line length, independent of
                // the profile being calculated.
                double lineLength;
                // This default is kept when the sender matches no branch, or when Project has no
                // defaults, and the preview below then uses it.
                StiffenerProfileType profileType = Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType.Location_6_TO_Web_Stiffener;

                // With no stiffener outputs yet, the line length falls back to 90; otherwise it
                // follows the HwThreeNotch of the first output.
                if (this.StiffenerOutputs.Count == 0)
                {
                    /*Default to same length as stiffener webs if the stiffeners have not yet been defined*/
                    lineLength = 90;
                }
                else
                {
                    // The first output's HwThreeNotch is reused as the line length, whichever
                    // profile is selected.
                    lineLength = this.StiffenerOutputs[0].HwThreeNotch.Value;
                }

                // This stays null unless a project or master profile is chosen, and the null is
                // passed on to the preview overload.
                StiffenersModel profileToDisplay = null;

                /* If the sender is a project default.*/
                if (this.m_sender != null && this.m_sender != "UsrDefined")
                {
                    /*If the sender is a project default and project default stiffeners are found.*/
                    if (this.m_sender == "Project" && this.ProjectDefaultStiffeners.Count > 0)
                    {
                        // Only the most recently added project default is shown and calculated.
                        // The section dimensions still come from WebStiffener, while only the
                        // profile type is taken from this entry.
                        profileToDisplay = this.ProjectDefaultStiffeners.Last() as StiffenersModel;
                        // The model's profile type is converted to the library enumeration, so
                        // later steps, including the plate check below, use the converted value.
                        profileType = ViewModelConstants.ToStiffenerProfileType(profileToDisplay.ProfileType);

                        ////Set the profile type based on whether it's end profile or middle profile.
                        this.m_viewport.EndProfile(true, (CommonProfileType)ViewModelConstants.ToStiffenerProfileType(profileToDisplay.ProfileType));

                        //// Calculate the profile's properties.
                        this.InternalApplication.CalculateProperties(
                            profileType,
                            this.WebStiffener.EndRadius.UnitValue,
                            this.WebStiffener.CutoutRadius.UnitValue,
                            this.WebStiffener.TopCornerRadius.UnitValue,
                            this.WebStiffener.TopCornerNotch.UnitValue,
                            this.WebStiffener.HwThreeNotch.UnitValue,
                            this.WebStiffener.BottomCornerRadius.UnitValue,
                            this.WebStiffener.BottomCornerNotch.UnitValue,
                            lineLength,
                            this.WebStiffener.FlangeWidth.UnitValue,
                            this.WebStiffener.TW.UnitValue);

                        ////Create new collection of displayed stiffeners.
                        this.DisplayedStiffeners = new ObservableCollection<StiffenersModel>();
                        // DisplayedStiffeners is replaced with a new collection instead of being
                        // cleared, so bindings see a new instance holding just this profile.
                        this.DisplayedStiffeners.Add(profileToDisplay);

                        ////Clear the libraries output collection.
                        this.LibraryOutput.Clear();

                        ////Get the instance to the sqllite database object.
                        SqliteDBManager dbManager = SqliteDBManager.Instance;

                        ////Convert input object to array of bytes.
                        byte[] inputByteArray = dbManager.ConvertObjectToBytes(profileToDisplay);

                        ////Set the isIn of the library to indicate that the value has been imported.
                        ViewModelConstants.IsInFlagActivator(true);

                        ////Convert the array of bytes back to Stiffener model.
                        StiffenersModel profile = dbManager.ConvertByteToObject(inputByteArray, typeof(StiffenersModel)) as StiffenersModel;

                        ////Reset the isIn of the library to indicate that the value has been consumed.
                        ViewModelConstants.IsInFlagActivator(false);

                        //// Add the profile to library out.
                        this.LibraryOutput.Add(profile);
                    }

                    /*If the sender is master.*/
                    if (this.m_sender == "Master")
                    {
                        // With no master stiffeners, the viewport is reset to no profile and
                        // refreshed, then the method returns early, so neither the calculation nor
                        // the preview runs.
                        if (this.MasterStiffeners.Count == 0)
                        {
                            // Nul tells the viewport there is no profile to draw.
                            this.m_viewport.EndProfile(false /*not a end profile*/, CommonProfileType.Nul);

                            /*Refresh the detail view.*/
                            this.DetailViewBoxElement.Refresh();
                            return;
                        }

                        // The master path, unlike the project path, passes every dimension from
                        // the selected master profile and marks it as not an end profile.
                        profileToDisplay = this.MasterStiffeners.Last() as StiffenersModel;
                        profileType = ViewModelConstants.ToStiffenerProfileType(profileToDisplay.ProfileType);

                        ////Set the profile type based on whether it's end profile or middle profile.
                        this.m_viewport.EndProfile(false /*not a end profile*/, (CommonProfileType)ViewModelConstants.ToStiffenerProfileType(profileToDisplay.ProfileType));

                        //// Calculate the profile's properties.
                        this.InternalApplication.CalculateProperties(
                            profileType,
                            profileToDisplay.EndRadius.UnitValue,
                            profileToDisplay.CutoutRadius.UnitValue,
                            profileToDisplay.TopCornerRadius.UnitValue,
                            profileToDisplay.TopCornerNotch.UnitValue,
                            profileToDisplay.HwThreeNotch.UnitValue,
                            profileToDisplay.BottomCornerRadius.UnitValue,
                            profileToDisplay.BottomCornerNotch.UnitValue,
                            lineLength,
                            profileToDisplay.FlangeWidth.UnitValue,
                            profileToDisplay.TW.UnitValue);
                    }
                }

                /* If the sender is a user defined.*/
                if (this.m_sender == "UsrDefined")
                {
                    // For user-defined profiles, the type comes from the current selection rather
                    // than a stored model, and profileToDisplay stays null on this path.
                    profileType = this.SelectedWebStiffener;
                    this.m_viewport.EndProfile(true /* End Profile*/, (CommonProfileType)this.SelectedWebStiffener);

                    // This is set only on the bearing-stiffener paths, from the last flange
                    // stiffener or from the last bearing stiffener that passes the filter.
                    StiffenersModel profileOpt = null;

                    // Bearing-stiffener types take their end, cutout and top-corner values from a
                    // stored profile rather than from WebStiffener; the remaining dimensions still
                    // come from WebStiffener.
                    if (profileType == Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType.Location_6_TO_Bearing_Stiffener || profileType == Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType.Location_7_TO_Bearing_Stiffener)
                    {
                        /*Continuous Beam*/
                        if (this.ProjectFlangeStiffeners.Count > 0)
                        {
                            // Get the last flange stiffener.
                            profileOpt = this.ProjectFlangeStiffeners.Last() as StiffenersModel;

                            //// Calculate the profile's properties.
                            this.InternalApplication.CalculateProperties(
                                profileType,
                                profileOpt.EndRadius.UnitValue,
                                profileOpt.CutoutRadius.UnitValue,
                                profileOpt.TopCornerRadius.UnitValue,
                                profileOpt.TopCornerNotch.UnitValue,
                                this.WebStiffener.HwThreeNotch.UnitValue,
                                this.WebStiffener.BottomCornerRadius.UnitValue,
                                this.WebStiffener.BottomCornerNotch.UnitValue,
                                lineLength,
                                this.WebStiffener.FlangeWidth.UnitValue,
                                this.WebStiffener.TW.UnitValue);
                        }
                        else
                        {
                            // Only the first bearing stiffener is tested before filtering, so when
                            // it fails the check no calculation runs, even if a later entry would
                            // pass. First() throws on an empty BearingStiffeners, which the catch
                            // below swallows.
                            if (this.BearingStiffeners.First().CutoutRadius.UnitValue > 0
                                && this.BearingStiffeners.First().EndRadius.UnitValue > 0
                                && this.BearingStiffeners.First().FilletRadius.Unit != null)
                            {
                                // Last() here cannot throw, because the first element has already
                                // passed the same filter.
                                profileOpt = this.BearingStiffeners
                                    .Where(p => p.CutoutRadius.UnitValue > 0
                                        && p.EndRadius.UnitValue > 0
                                        && p.FilletRadius.Unit != null)
                                    .Last();

                                //// Calculate the profile's properties.
                                this.InternalApplication.CalculateProperties(
                                    profileType,
                                    profileOpt.EndRadius.UnitValue,
                                    profileOpt.CutoutRadius.UnitValue,
                                    profileOpt.TopCornerRadius.UnitValue,
                                    profileOpt.TopCornerNotch.UnitValue,
                                    this.WebStiffener.HwThreeNotch.UnitValue,
                                    this.WebStiffener.BottomCornerRadius.UnitValue,
                                    this.WebStiffener.BottomCornerNotch.UnitValue,
                                    lineLength,
                                    this.WebStiffener.FlangeWidth.UnitValue,
                                    this.WebStiffener.TW.UnitValue);
                            }
                        }
                    }
                    else
                    {
                        //// Calculate the profile's properties.
                        this.InternalApplication.CalculateProperties(
                            profileType,
                            this.WebStiffener.EndRadius.UnitValue,
                            this.WebStiffener.CutoutRadius.UnitValue,
                            this.WebStiffener.TopCornerRadius.UnitValue,
                            this.WebStiffener.TopCornerNotch.UnitValue,
                            this.WebStiffener.HwThreeNotch.UnitValue,
                            this.WebStiffener.BottomCornerRadius.UnitValue,
                            this.WebStiffener.BottomCornerNotch.UnitValue,
                            lineLength,
                            this.WebStiffener.FlangeWidth.UnitValue,
                            this.WebStiffener.TW.UnitValue);
                    }
                }

                // If profile type is plate type then no preview will be shown.
                if (profileType != Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType.PlateII_Shear1 && profileType != Csrs.StiffenerLibrary.Enumerations.StiffenerProfileType.PlateI_Shear4)
                {
                    ////Reset the collection.
                    this.InternalApplication.UnSelectionPointsReset(new double[3]);

                    ////Define the profile's points.
                    this.InternalApplication.DefineProperties();

                    ////Preview the viewport.
                    this.PreviewViewport();

                    ////Define the library points to view.
                    double[] point1Coordinates = new double[] { 0, 0, -this.StiffenerOutputs[0].WebDepth.Value / 2 };
                    // This indexes StiffenerOutputs[0] with no count check, unlike the line-length
                    // fallback above, so the preview step throws when the collection is empty and
                    // the exception ends up in the catch below.
                    double lineLength1 = this.StiffenerOutputs[0].HwThreeNotch.Value;

                    ////Apply the preview of the viewport.
                    this.CalculateStiffenerProperties(profileToDisplay, point1Coordinates, lineLength1, null);
                }
            }
            catch (Exception ex)
            {
                // Every failure above is traced and not rethrown, so callers cannot tell whether
                // the calculation or preview took place.
                ExceptionHandlingManager.TraceException(ex, EnumCategory.Default, EnumPriority.Normal);
            }
        }
    }
}
