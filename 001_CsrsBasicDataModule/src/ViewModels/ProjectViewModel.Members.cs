using System;
using System.Windows;
using Csrs.Common.Validation;
using Csrs.DataModelModule;
using Microsoft.Practices.Prism.Interactivity.InteractionRequest;
using Microsoft.Practices.Prism.Regions;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Csrs.DataModel.Entities;

namespace Csrs.BasicDataModule.ViewModels
{
    /// <summary>
    /// The project set-up's members that its file reads and no piece holds.
    /// </summary>
    public partial class ProjectViewModel
    {
        private Visibility m_sdcdVisibility = Visibility.Collapsed;

        public Visibility SdcdVisibility
        {
            get { return m_sdcdVisibility; }
            set { m_sdcdVisibility = value; OnPropertyChanged("SdcdVisibility"); }
        }

        /// <summary>True while an opened project is shown (its preloaded data offered).</summary>
        public bool IsPopUpMode { get; set; }

        /// <summary>0: leaving the screen forward saves the project; any other mode cancels the move.</summary>
        public int SaveMode { get; set; }

        /// <summary>Set once the project's name or folder changed, so the project file is saved on leaving the screen.</summary>
        public bool SaveFileChanged { get; set; }

        public IInteractionRequest ConfirmationRequest { get; } = new InteractionRequest<Confirmation>();

        /// <summary>The project's name or folder changed: ask whether an existing file may be overwritten, and save on leaving.</summary>
        private void FileNameStatusChanged()
        {
            this.CheckFileExistence();
            this.SaveFileChanged = true;
        }

        /// <summary>Saves the project through the program's project save and goes on only when it is saved.</summary>
        private void InvokeStagingSave(NavigationContext navigationContext, Action<bool> continuationCallback)
        {
            continuationCallback(m_overrideFileStatus ? ModelManager.SaveOverrideProject() : ModelManager.SaveProject());
        }

        /// <summary>Generates the panels of the hull plating through the rule engine's panel automation, at a new panel definition's tolerance;
        /// the panels are made of the active imported FE model, so there is nothing to generate before one is.</summary>
        private void GenerateHullPlateCalculation()
        {
            if (ModelManager.GetActivatedFEModel() == null || ModelManager.GetActive_ImportFEModelInfoModel() == null)
                return;
            ManagedPanelAutomation panelAutomation = new ManagedPanelAutomation();
            if (panelAutomation.GeneratePanels(new PanelDefinitionItem().Tolerance.Value) != 0)
            {
                panelAutomation.DisplayMessage();
            }
            panelAutomation.Dispose();
        }

        private void SetValidationError(CsrsValidationError error)
        {
            ValidationManager.AddError(error);
        }

        private void RemoveValidationError(CsrsValidationError error)
        {
            ValidationManager.RemoveError(error);
        }
    }
}
