using System;
using System.IO;
using System.Linq;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.DataModel.Entities;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Stage2.Common.Stage2Constants;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// The import FE model screen (registered as "ImportFEModelDialogViewModel"): the model file of
    /// the activated model (.nas, .bdf or .dat), its conventions and longitudinal translation go to
    /// Patran (csrs_import_model); Patran's FileImported reply marks the model imported.
    /// </summary>
    public class ImportFEModelDialogViewModel : BaseViewModel
    {
        private static readonly string[] ModelFileFormats = { ".nas", ".bdf", ".dat" };
        private readonly ISocketServices m_socket;
        private readonly IDialogService m_dialogService;
        private string m_modelFilePath = string.Empty;

        public ImportFEModelDialogViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketServices, IDialogService dialogService)
            : base(regionManager, eventAggregator)
        {
            m_socket = socketServices;
            m_dialogService = dialogService;
            Header = "Import FE Model";
            ImportCommand = new DelegateCommand(Import, () => File.Exists(ModelFilePath));
            ViewModelFileCommand = new DelegateCommand(() => System.Diagnostics.Process.Start(ModelFilePath), () => File.Exists(ModelFilePath));
            m_socket.MessageReceived += OnPatranMessage;
        }

        public string ModelFilePath
        {
            get { return m_modelFilePath; }
            set
            {
                m_modelFilePath = value ?? string.Empty;
                RaisePropertyChanged("ModelFilePath");
                ImportCommand.RaiseCanExecuteChanged();
                ViewModelFileCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>Whether the model follows the CSR conventions (else its own).</summary>
        public bool IsCsrConvention { get; set; } = true;

        /// <summary>The distance (m) the model is moved along the ship.</summary>
        public double LongitudinalTranslationDistance { get; set; }

        public DelegateCommand ImportCommand { get; private set; }

        public DelegateCommand ViewModelFileCommand { get; private set; }

        /// <summary>Asks Patran to import the file into the activated model, unless its format is no FE model file.</summary>
        private void Import()
        {
            if (!ModelFileFormats.Contains(Path.GetExtension(ModelFilePath).ToLowerInvariant()))
            {
                m_dialogService.ShowMessage(Header, "The model file must be a .nas, .bdf or .dat file.", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            CaseData.GetCaseData.FEDataModel.ModelFileName = new DataAttribute<string>(ModelFilePath);
            m_socket.SendCommand(string.Format("{0}|{1}|{2}|{3}|", PatranCommands.CSRSImportModel, ModelFilePath, IsCsrConvention ? "CSR" : "OTHER", LongitudinalTranslationDistance));
        }

        private void OnPatranMessage(object sender, MessageEventArgs e)
        {
            FEDataModel model = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root") == null ? null : CaseData.GetCaseData.FEDataModel;
            if (model != null && e.Message.Contains(IPCMessagesConstants.FEModelImported) && model.ModelFileName != null)
            {
                model.ModelState.Value = FEDataModelState.Imported;
                EventAggregator.GetEvent<ModelImportedEvent>().Publish(new ModelImportedEventArgs());
            }
        }
    }

    /// <summary>The import screen of a local FE model (registered as "ImportFELocalModelDialogViewModel").</summary>
    public class ImportFELocalModelDialogViewModel : ImportFEModelDialogViewModel
    {
        public ImportFELocalModelDialogViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, ISocketServices socketServices, IDialogService dialogService)
            : base(regionManager, eventAggregator, socketServices, dialogService)
        {
            Header = "Import FE Local Model";
        }
    }
}
