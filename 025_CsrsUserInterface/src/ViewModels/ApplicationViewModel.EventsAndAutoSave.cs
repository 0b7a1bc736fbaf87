/*
 * Holds the event, autosave, dialog, localization and ribbon-reset logic of the application view
 * model. SubscripeEvents wires event-aggregator messages to handlers that forward their flags to
 * the menu setters or to OnNavigation. Autosave is a timer-style callback that starts a
 * BackgroundWorker to save a temporary project; the shared sm_InProgress flag and the worker's
 * IsBusy state keep saves from overlapping. SetLocalizeAttributeResource must run before
 * GetLocalizeAttributeDescription, because it stores the resource provider that the lookup reads.
 * ResetRibbonMenuVisibility publishes a ribbon event that hides every listed label option and
 * disables database load and save.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Unity;


using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.Common.Interfaces;
using Csrs.Common.Services;
using Csrs.Common.Base;
using Microsoft.Win32;
using System.Windows.Xps.Packaging;
using System.Windows.Documents.Serialization;
using System.Windows.Xps;
using System.Printing;

namespace Csrs.UserInterface.ViewModels
{
    public partial class ApplicationViewModel : BaseViewModel
    {
        /// <summary>
        /// Method to dispose the Loads objects
        /// </summary>
        void DisposeLoadsObject()
        {
            // Each report singleton is checked for null and disposed on its own, so a view model
            // that was never created is simply skipped. The order of the checks has no effect on
            // the result.
            if (FEAModelBuilderViewModel.Instance != null)
            {
                FEAModelBuilderViewModel.Instance.Dispose();
            }

            if (AdjustedThicknessReportViewModel.Instance != null)
            {
                AdjustedThicknessReportViewModel.Instance.Dispose();
            }

            if (BucklingReportViewModel.Instance != null)
            {
                BucklingReportViewModel.Instance.Dispose();
            }

            if (AllExpandableReportViewModel.Instance != null)
            {
                AllExpandableReportViewModel.Instance.Dispose();
            }

            if (LRCDesignReportViewModel.Instance != null)
            {
                LRCDesignReportViewModel.Instance.Dispose();
            }

            if (TabularListReportViewModel.Instance != null)
            {
                TabularListReportViewModel.Instance.Dispose();
            }

            if (TransverseFramingDesignReportViewModel.Instance != null)
            {
                TransverseFramingDesignReportViewModel.Instance.Dispose();
            }

            if (UnstiffenedEnvelopeViewModel.Instance != null)
            {
                UnstiffenedEnvelopeViewModel.Instance.Dispose();
            }

            if (InputsReportViewModel.Instance != null)
            {
                InputsReportViewModel.Instance.Dispose();
            }

            if (UnstiffenedThicknessReportViewModel.Instance != null)
            {
                UnstiffenedThicknessReportViewModel.Instance.Dispose();
            }

            if (TransverseFramingSpacingReportViewModel.Instance != null)
            {
                TransverseFramingSpacingReportViewModel.Instance.Dispose();
            }

            if (FlexureDeliverabilityThicknessReportViewModel.Instance != null)
            {
                FlexureDeliverabilityThicknessReportViewModel.Instance.Dispose();
            }

            if (SXConvergenceReportViewModel.Instance != null)
            {
                SXConvergenceReportViewModel.Instance.Dispose();
            }

            if (ShearDeliverabilityThicknessReportViewModel.Instance != null)
            {
                ShearDeliverabilityThicknessReportViewModel.Instance.Dispose();
            }

            if (ThicknessSuitabilityReportViewModel.Instance != null)
            {
                ThicknessSuitabilityReportViewModel.Instance.Dispose();
            }

            if (OptimumSpacingReportViewModel.Instance != null)
            {
                OptimumSpacingReportViewModel.Instance.Dispose();
            }

            if (FEAInputReportViewModel.Instance != null)
            {
                FEAInputReportViewModel.Instance.Dispose();
            }

            if (CompartmentFramingDesignReportViewModel.Instance != null)
            {
                CompartmentFramingDesignReportViewModel.Instance.Dispose();
            }

            if (TransverseFramingDesignTableViewModel.Instance != null)
            {
                TransverseFramingDesignTableViewModel.Instance.Dispose();
            }

            if (TransverseFramingInputReportViewModel.Instance != null)
            {
                TransverseFramingInputReportViewModel.Instance.Dispose();
            }

            if (LongitudinalFramingSpacingReportViewModel.Instance != null)
            {
                LongitudinalFramingSpacingReportViewModel.Instance.Dispose();
            }
        }

        /// <summary>
        /// attaching and invoking the events
        /// </summary>
        private void SubscripeEvents()
        {
            // Only the NavPane subscription token is kept in m_subscriptionToken; the other
            // subscriptions are not stored. ThreadOption.UIThread marshals navigation onto the UI
            // thread, while the later Subscribe calls use Prism's default publisher thread.
            NavPaneEvent e = m_eventAggregator.GetEvent<NavPaneEvent>();

            m_subscriptionToken = e.Subscribe(NavPaneEventHandler, ThreadOption.UIThread);

            RibbonMenuEvent ribbonMenuEvent = this.EventAggregator.GetEvent<RibbonMenuEvent>();

            ribbonMenuEvent.Subscribe(SetRibbonMenuVisibilityHandler);

            //Print
            PrintOptionsEnableEvent printOptionsEnableEvent = m_eventAggregator.GetEvent<PrintOptionsEnableEvent>();

            printOptionsEnableEvent.Subscribe(PrintOptionsEnableEventHandler);

            //Import
            ImportEnableEvent importEnableEvent = m_eventAggregator.GetEvent<ImportEnableEvent>();

            importEnableEvent.Subscribe(ImportEnableEventHandler);

            //Save
            SaveEnableEvent saveEnableEvent = m_eventAggregator.GetEvent<SaveEnableEvent>();

            saveEnableEvent.Subscribe(SaveEnableEventHandler);
        }

        private void ImportEnableEventHandler(ImportEventArgs obj)
        {
            // The import menu state follows the publisher's flag directly; no other state is
            // consulted.
            SetImportMenuMode(obj.EnableImportMenu);
        }

        private void PrintOptionsEnableEventHandler(PrintEventArgs param)
        {
            // One print event drives two menus: the option-menu flag controls print and the
            // report-menu flag controls reports, and each is applied independently.
            SetPrintMenuMode(param.EnableOptionMenu);
            SetReportsMenuMode(param.EnableReportMenu);
        }

        private void ViewTabInitialize()
        {
            // Sets the starting view-tab state: the membrane tab is visible, the spacing tab is
            // hidden, both radio buttons are shown and flat rim starts unchecked.
            CanShowMembraneTab = true;
            CanShowSpacingTab = false;
            ShowMembraneRadioButton = true;
            ShowSpacingRadioButton = true;
            FlatRimRadioButtonChecked = false;

            // All three commands share CanSelect, so one predicate decides whether selection,
            // viewport and dimension commands can run.
            SelectionChangedCommand = new DelegateCommand<string>(OnSelect, CanSelect);
            ViewportCommandSelect = new DelegateCommand<string>(OnViewportCommandSelect, CanSelect);
            DimentionCommandSelect = new DelegateCommand<string>(OnDimentionCommandSelect, CanSelect);
        }

        /// <summary>
        /// NavPane event handler. Invokes to control the views navigation
        /// </summary>
        /// <param name="arg">NavEventArg</param>
        private void NavPaneEventHandler(NavEventArg arg)
        {
            // A null argument is ignored, so a publish without arguments causes no navigation.
            if (arg != null)
            {
                OnNavigation(arg.ViewToLoad);
            }
        }

        /// <summary>
        /// Programmed save all.
        /// </summary>
        /// <param name="sender">The object that raises this event.</param>
        /// <param name="e">The arguments.</param>
        private void AutoSave(object sender, EventArgs e)
        {
            // Both guards are needed: sm_InProgress is set before the worker starts, and
            // RunWorkerAsync throws InvalidOperationException if the worker is already busy. A
            // tick that arrives while a save is running is dropped, not queued.
            if (!sm_InProgress && !autoSaveWorker.IsBusy)
            {
                sm_InProgress = true;
                autoSaveWorker.RunWorkerAsync();
            }
        }

        /// <summary>
        /// Raises autosave operation completed event.
        /// </summary>
        /// <remarks>
        /// This method would be raised by backgroung worker when the worker's autosave process is completed so 
        /// that this class is aware that the completion of the background worker.
        /// </remarks>
        /// <param name="sender">The object that raises this event.</param>
        /// <param name="e">The arguments.</param>
        private void bw_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // BackgroundWorker raises this even when DoWork throws, and e.Error is not examined.
            // The flag is therefore cleared after a failed save as well, so the next AutoSave call
            // can try again.
            sm_InProgress = false;
        }

        /// <summary>
        /// Raises do work event.
        /// </summary>
        /// <remarks>
        /// This method would raise the autosave backgroung worker thread.
        /// </remarks>
        /// <param name="sender">The object that raises this event.</param>
        /// <param name="e">The event arguments.</param>
        private void bw_DoWork(object sender, DoWorkEventArgs e)
        {
            // Runs on a thread-pool thread, so the temporary-project save happens off the UI
            // thread while the user keeps working.
            Csrs.DataModelModule.ModelManager.SaveTempProject();
        }

        /// <summary>
        /// Handles the ApplyTheme event.
        /// </summary>
        /// <param name="theme">The event argument.</param>
        public void ApplyTheme(object theme)
        {
            (Application.Current as CsrsApplication).ApplyTheme(theme.ToString());
            // The theme is applied first and then written to user preferences and saved, so the
            // choice persists. A null theme fails at ToString before anything is stored.
            UserPreferenceService.UserPreferences.ApplicationTheme = theme.ToString();
            UserPreferenceService.Save();
        }

        /// <summary>
        /// Can Apply Theme.
        /// </summary>
        /// <param name="theme">The event argument.</param>
        /// <returns>if true, Apply Theme</returns>
        public bool CanApplyTheme(object theme)
        {
            // Always true, so the apply-theme command is never disabled.
            return true;
        }

        /// <summary>
        /// Raises the Confirmation request
        /// </summary>
        /// <param name="_sTitle">The title for window.</param>
        /// <param name="_sContent">The messages for window.</param>
        /// <returns>The dialog result</returns>
        private bool OnRaiseConfirmation(string _sTitle, string _sContent)
        {
            // Defaults to false, so the method returns false unless the callback has set Confirmed
            // by the time Raise returns.
            bool _bResult = false;

            // A confirmation marks the activity for the report, while both notification paths
            // clear the same flag.
            IsActivityInLogForReport = true;

            // Confirmation must actually be an InteractionRequest<Confirmation>; otherwise the
            // as-cast yields null and the Raise call fails.
            var confirmation = Confirmation as InteractionRequest<Confirmation>;

            confirmation.Raise(
                new Confirmation { Content = _sContent, Title = _sTitle },
                (c) =>
                {
                    _bResult = c.Confirmed;
                });

            return _bResult;
        }

        /// <summary>
        /// Raises the notification request
        /// </summary>
        /// <param name="_sTitle">The title for window.</param>
        /// <param name="_sContent">The messages for window.</param>
        /// <returns>The activity log flag</returns>
        private bool OnRaiseNotification(string _sTitle, string _sContent)
        {
            IsActivityInLogForReport = false;

            // Shows an OK-only message box with the asterisk icon; the button pressed is not
            // captured.
            m_dialogService.ShowMessageBox(_sTitle, _sContent,
                MessageBoxButton.OK, MessageBoxImage.Asterisk, null);

            // Returns the activity-log flag, not a dialog result, so callers get IsActivityInLog
            // regardless of the user's action.
            return IsActivityInLog;
        }

        /// <summary>
        /// Raises the notification request
        /// </summary>
        /// <param name="_sTitle">The title for window.</param>
        /// <param name="_sContent">The messages for window.</param>
        /// <returns>The activity log flag</returns>
        private bool OnRaiseOpenNotification(string _sTitle, string _sContent)
        {
            IsActivityInLogForReport = false;

            var confirmation = Confirmation as InteractionRequest<Confirmation>;

            // Raised without a callback, so the user's response is discarded, unlike
            // OnRaiseConfirmation.
            confirmation.Raise(
                new Confirmation { Content = _sContent, Title = _sTitle });

            return IsActivityInLog;
        }

        #region Enum Binding

        /// <summary>
        /// Sets the Localization attribute converter resource file
        /// </summary>
        /// <param name="_EnumFile">The enumeration file</param>
        private void SetLocalizeAttributeResource(string _EnumFile)
        {
            // Resolves the provider from the container on every call and caches it in
            // m_ResourceProvider, which GetLocalizeAttributeDescription depends on.
            m_ResourceProvider = Common.Base.ModuleContainer.Container.Resolve<IResourceProvider>();
            LocalizeDictionary.Instance.SetResourceFile(m_ResourceProvider, _EnumFile);
        }

        /// <summary>
        /// Gets the localized description for an enumeration
        /// </summary>
        /// <param name="_Key">The key value</param>
        /// <returns>The localized description</returns>
        private string GetLocalizeAttributeDescription(string _Key)
        {
            if (m_ResourceProvider != null)
            {
                // The looked-up object is converted with ToString, so a key with no localized
                // value must not return null here.
                return LocalizeDictionary.Instance.GetLocalizedObject(m_ResourceProvider, _Key).ToString();
            }

            // Returned when SetLocalizeAttributeResource has not run yet, so an early lookup
            // yields an empty description rather than an error.
            return string.Empty;
        }

        #endregion

        #region Ribbon menu Visibility

        /// <summary>
        /// Reset all the menu visibility handler.
        /// </summary>
        private void ResetRibbonMenuVisibility()
        {
            // Builds a dictionary of eleven label options, all false, so every listed ribbon label
            // is hidden. Dictionary.Add throws if the same option is added twice.
            RibbonMenuEventArgs ribbonMenuEventArgs = new RibbonMenuEventArgs();

            ribbonMenuEventArgs.LabelVisibilityDictionary = new Dictionary<EnumLabelOptions, bool>();

            ribbonMenuEventArgs.LabelVisibilityDictionary.Add(EnumLabelOptions.Cases, false);

            ribbonMenuEventArgs.LabelVisibilityDictionary.Add(EnumLabelOptions.Additionalforces, false);

            ribbonMenuEventArgs.LabelVisibilityDictionary.Add(EnumLabelOptions.PSM, false);

            ribbonMenuEventArgs.LabelVisibilityDictionary.Add(EnumLabelOptions.StiffenerInput, false);

            ribbonMenuEventArgs.LabelVisibilityDictionary.Add(EnumLabelOptions.Stiffenerdimension, false);

            ribbonMenuEventArgs.LabelVisibilityDictionary.Add(EnumLabelOptions.Materials, false);

            ribbonMenuEventArgs.LabelVisibilityDictionary.Add(EnumLabelOptions.Thermal, false);

            ribbonMenuEventArgs.LabelVisibilityDictionary.Add(EnumLabelOptions.Postview, false);

            ribbonMenuEventArgs.LabelVisibilityDictionary.Add(EnumLabelOptions.TransverseFraming, false);

            ribbonMenuEventArgs.LabelVisibilityDictionary.Add(EnumLabelOptions.Contours, false);

            ribbonMenuEventArgs.LabelVisibilityDictionary.Add(EnumLabelOptions.UltimateEnvelope, false);

            RibbonMenuEvent ribbonMenuEvent = m_eventAggregator.GetEvent<RibbonMenuEvent>();

            // A second args object is published. It carries the same dictionary and also disables
            // database load and save, so the first object serves only to build the dictionary.
            RibbonMenuEventArgs args = new RibbonMenuEventArgs();

            args.LoadFromDBEnable = false;

            args.SaveToDBEnabled = false;

            args.LabelVisibilityDictionary = ribbonMenuEventArgs.LabelVisibilityDictionary;

            // Subscribers to RibbonMenuEvent on m_eventAggregator receive the reset. These include
            // SetRibbonMenuVisibilityHandler when EventAggregator and m_eventAggregator are the
            // same aggregator.
            ribbonMenuEvent.Publish(args);
        }
        #endregion
    }
}
