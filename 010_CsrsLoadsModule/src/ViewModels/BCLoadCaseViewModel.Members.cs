using System.Collections.ObjectModel;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Members of the BC load case control view model that its methods call, written from those
    /// callers.
    /// </summary>
    public partial class BCLoadCaseViewModel
    {
        /// <summary>The holder of the process master (the base's Model is a name).</summary>
        private new DACWrapperInstance Model => DACWrapperInstance.Instance;

        /// <summary>The screen's title.</summary>
        public string DisplayName { get { return Header; } set { Header = value; } }

        /// <summary>Set when the screen's steps are traced.</summary>
        public bool IsTraceable { get; set; }

        /// <summary>The id of the model selected last (OnModelActivated).</summary>
        public int ModelId { get; set; }

        /// <summary>The activated FE model (its kind).</summary>
        private static FEDataModel DesignCriteria => DataModelService.FEDataModel;

        /// <summary>The load case control of the activated model.</summary>
        private static LoadCaseControlModel ActiveLoadCaseControlModel => DataModelService.CurrentLoadCaseControlModel;

        /// <summary>The compartments of the project's compartment information.</summary>
        private ObservableCollection<CompartmentInformation> ActiveCompartmentData => m_compartmentInformationModel.Compartments;

        /// <summary>The helper of the base calculation the screen keeps, and the one shared by the screens.</summary>
        private BaseCalcHelper CalcHelper { get; set; }
        private static BaseCalcHelper SharedCalcHelper { get; set; }

        private void InvokePropertyChanged(string propertyName)
        {
            RaisePropertyChanged(propertyName);
        }

        /// <summary>Clears the load cases and patterns the process master holds for the screen.</summary>
        private void ClearLoadCaseCache()
        {
            Model.processMaster.LstGuiLoadPatterns.Clear();
            Model.processMaster.LstGuiLoadCases.Clear();
        }

        /// <summary>Raises the properties the regenerated patterns and cases change.</summary>
        private void RefreshView()
        {
            RaisePropertyChanged("LoadCaseControlModel");
            RaisePropertyChanged("BCCargoHoldMassCondtnMap");
        }

        /// <summary>Keeps the id of the model selected.</summary>
        private void OnProcessSetSelectedModel(int modelID)
        {
            ModelId = modelID;
        }

        /// <summary>Stops listening to the analysis type check boxes (PopulateAnalysisType listens).</summary>
        private void RemoveAnalysisChange()
        {
            foreach (TaskItem analysisType in LstAnalysisType)
                analysisType.PropertyChanged -= AnalysisType_Changed;
        }

        /// <summary>After a save the screen counts as unchanged.</summary>
        private void ResetDirtyState()
        {
            IsDirty = false;
        }
    }

    /// <summary>The helper of the base calculation the BC load case control keeps (nothing asks it anything).</summary>
    public class BaseCalcHelper
    {
    }
}
