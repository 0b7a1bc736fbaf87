using System.Collections.ObjectModel;
using System.Windows;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using ModelType = Csrs.Common.CommonEntities.Enumeration.ModelType;

namespace Csrs.FEModelModule.ViewModel
{
    /// <summary>
    /// The add model screen (registered as "AddModelViewModel", and as the IGTDeleteModel the model
    /// tree tells of deleted models): a new model of the given name, a global model or a local model
    /// under the parent the model tree or the navigation pane handed on.
    /// </summary>
    public class AddModelViewModel : BaseViewModel, IGTDeleteModel
    {
        private readonly IAddModelSharedService m_sharedService;
        private readonly IDialogService m_dialogService;
        private string m_modelName = string.Empty;

        public AddModelViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IAddModelSharedService sharedService, IDialogService dialogService)
            : base(regionManager, eventAggregator)
        {
            m_sharedService = sharedService;
            m_dialogService = dialogService;
            Header = "Add Model";
            AddCommand = new DelegateCommand(AddModel, () => !string.IsNullOrWhiteSpace(ModelName));
            CancelCommand = new DelegateCommand(() => ModelName = string.Empty);
            RefreshModels();
        }

        public string ModelName
        {
            get { return m_modelName; }
            set
            {
                m_modelName = value;
                RaisePropertyChanged("ModelName");
                AddCommand.RaiseCanExecuteChanged();
            }
        }

        /// <summary>Whether the model holds the hatch coaming.</summary>
        public bool IsHatchStructure { get; set; }

        /// <summary>The project's models (the parents a model may be added under).</summary>
        public ObservableCollection<FEDataModel> Models { get; private set; }

        public DelegateCommand AddCommand { get; private set; }

        public DelegateCommand CancelCommand { get; private set; }

        public void RefreshModels()
        {
            Models = ModelManager.GetAllFEDataModels();
            RaisePropertyChanged("Models");
        }

        /// <summary>
        /// Adds the model unless another model carries its name (GMT0002): a local model under the
        /// parent model, else a global model.
        /// </summary>
        private void AddModel()
        {
            FEDataModel parent = m_sharedService.ParentModel ?? new FEDataModel { ModelId = new DataAttribute<int>(-1) };
            bool isLocal = parent.ModelId.Value > 0;
            var candidate = new FEDataModel();
            candidate.FEModelType.Value = isLocal ? ModelType.LOCAL_MODEL : ModelType.FullShipModel;
            if (ModelManager.CheckModelNameAlreadyExists(ModelName, candidate))
            {
                m_dialogService.ShowMessage("Add Model", CsrsFrameworkHelper.GetExceptionErrorMessage("GMT0002"), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            ModelManager.AddFEDataModel(ModelName.Trim(), candidate.FEModelType.Value, parent, null, IsHatchStructure);
            ModelName = string.Empty;
            RefreshModels();
        }
    }
}
