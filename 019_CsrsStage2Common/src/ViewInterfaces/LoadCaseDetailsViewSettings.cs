using System;
using System.Collections.Generic;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    /// <summary>
    /// Options for showing the load case list; any property the caller leaves unset keeps the
    /// default given here.
    /// </summary>
    public class LoadCaseDetailsViewSettings
    {
        public LoadCaseDetailsViewSettings()
        {
            // Default options for displaying the Load Case list and allowing selections
            IsSelectionEnabled = true;
            SelectOptions = Enumerations.LCDSelection.None;

            // Set defaults for the rest of the public fields.
            // If any of these are not set by the caller, these defaults are utilized.
            SelectedLoadCaseIds = new List<int>();
            ShowStrengthLC = true;
            ShowFatigueLC = false;
            NotifyScreenEvents = false;
            IsModuleDialog = false;
            // When left null, no callback is made after a load case is selected.
            CallBack = null;
        }

        /// <summary>
        /// Selected Load Case Ids
        /// </summary>
        public List<int> SelectedLoadCaseIds { get; set; }

        /// <summary>
        /// Show Strength Load cases. defaults to true
        /// </summary>
        public bool ShowStrengthLC { get; set; }

        /// <summary>
        /// Show Fatigue Load cases. defaults to false.
        /// </summary>
        public bool ShowFatigueLC { get; set; }

        /// <summary>
        /// Notify further selections or of the delection of an LC row
        /// via Patran IPCs. 
        /// defaults to false
        /// </summary>
        public bool NotifyScreenEvents { get; set; }

        /// <summary>
        /// Indicate that this is launched from CSRS module, not as a
        /// child window within another module.
        /// Used to close the menu window on selection of a Load Case. defaults to false
        /// </summary>
        public bool IsModuleDialog { get; set; }

        /// <summary>
        /// Call back to parent view model to notify after the selection of an LC.
        /// Passes back the selected Load Case Id.
        /// Defaults to Null
        /// </summary>
        public Action<object> CallBack { get; set; }

        /// <summary>
        /// Enable Selection of Load cases. defaults to true.
        /// </summary>
        public bool IsSelectionEnabled { get; set; }

        /// <summary>
        /// The Options that indicate how multiple load case selections are handled.
        /// Defaults to Enumerations.LCDSelection.None
        /// </summary>
        public Enumerations.LCDSelection SelectOptions { get; set; }

        /// <summary>
        /// Closing with no load case ticked is refused (with a message) when set.
        /// </summary>
        public bool IsLDCSelectionValidationReqd { get; set; }

        /// <summary>
        /// Size and place of the window; NaN keeps the window's own.
        /// </summary>
        public double WindowHeight { get; set; } = double.NaN;
        public double WindowWidth { get; set; } = double.NaN;
        public double WindowLeft { get; set; } = double.NaN;
        public double WindowTop { get; set; } = double.NaN;
        public bool WindowPositionOnTop { get; set; }

        // The forms the hull girder loads screen writes: the ids shown, a list that cannot be
        // changed, and the call back on a change of the selection.
        public List<int> loadCasesIDList { get => SelectedLoadCaseIds; set => SelectedLoadCaseIds = value; }
        public bool IsReadOnlyMode { get; set; }
        public Action<object> UnSelectLoadCaseCallBack { get => CallBack; set => CallBack = value; }
    }

    /// <summary>
    /// The application a load case details window is shown for.
    /// </summary>
    public enum CurrentApplication
    {
        HULLSCANTLING
    }

    /// <summary>
    /// Reads the window placement of the load case details settings.
    /// </summary>
    public static class WindowSetting
    {
        public static double GetWindowHeightProperty(LoadCaseDetailsViewSettings settings) { return settings.WindowHeight; }
        public static double GetWindowWidthProperty(LoadCaseDetailsViewSettings settings) { return settings.WindowWidth; }
        public static bool GetWindowPositionOnTopProperty(LoadCaseDetailsViewSettings settings) { return settings.WindowPositionOnTop; }
        public static double GetWindowLeftProperty(LoadCaseDetailsViewSettings settings) { return settings.WindowLeft; }
        public static double GetWindowTopProperty(LoadCaseDetailsViewSettings settings) { return settings.WindowTop; }
    }
}
