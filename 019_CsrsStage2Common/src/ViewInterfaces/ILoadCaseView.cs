using System;
using Csrs.Stage2.Common.Interactions;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.Stage2.Common.ViewInterfaces
{
    /// <summary>
    /// Interface used for Loadcase configuration.
    /// </summary>
    public interface ILoadCaseView
    {
        /// <summary>
        /// Shows Loca Case details view without even selection.
        /// </summary>
        /// <param name="showStrengthLC"></param>
        /// <param name="showFatigueLC"></param>
        /// <param name="callBack">call back method </param>
        /// <param name="bNotifyScreenEvents">notify for this screen event</param>
        void ShowLoadCaseDetailsWithoutSelection(bool showStrengthLC, bool showFatigueLC,
            Action<object> callBack = null, bool bNotifyScreenEvents = false,bool isModuleDialog =true);

        /// <summary>
        /// Show load case details view, without select loadcase.
        /// </summary>
        /// <param name="selectedLoadCaseIds"></param>
        /// <param name="showStrengthLC"></param>
        /// <param name="showFatigueLC"></param>
        /// <param name="callBack">call back method </param>
        void ShowLoadCaseDetails(List< int > selectedLoadCaseIds,bool showStrengthLC, bool showFatigueLC, 
            Action<object> callBack,bool bNotifyScreenEvents = false,bool isModuleDialog = true);

        /// <summary>
        /// Select given Row
        /// </summary>
        /// <param name="iLoadCaseID"></param>
        void SelectRow(int iLoadCaseID);

        /// <summary>
        /// Close loadcase details view
        /// </summary>
        void CloseLoadCaseDetails();

        /// <summary>
        /// Show Loadcase details view with LCDViewSetting class
        /// </summary>
        /// <param name="args"></param>
        void ShowLoadCaseDetails(LoadCaseDetailsViewSettings args);

        /// <summary>
        /// To Freeze the window
        /// </summary>
        void FreezeWindow();

        /// <summary>
        /// Reverses FreezeWindow; every freeze should be paired with this call, or the window stays
        /// frozen.
        /// </summary>
        void UnFreezeWindow();

        /// <summary>
        /// Read and written during the close sequence so that code reacting to the window can tell
        /// that it is already closing.
        /// </summary>
        Boolean IsWindowClosing { get; set; }

        /// <summary>
        /// Shows the load case details window modally (the report screens' form); the flags below
        /// pick the mode it opens in.
        /// </summary>
        bool? ShowDialog();

        /// <summary>
        /// Hides the window without closing it.
        /// </summary>
        void Hide();

        /// <summary>
        /// Opened to combine load cases.
        /// </summary>
        bool IsOpenedForLoadCaseCombinations { get; set; }

        /// <summary>
        /// Opened from the fatigue assessment report options.
        /// </summary>
        bool IsOpenedFromFatigueAssessmentReportWindow { get; set; }

        /// <summary>
        /// What the window is opened for; null when opened for none in particular.
        /// </summary>
        object ViewOpenedFor { get; set; }

        /// <summary>
        /// Whether the fatigue assessment group list is refreshed when the window closes.
        /// </summary>
        bool refreshFatigueAssessmentGroupList { get; set; }
    }
}
