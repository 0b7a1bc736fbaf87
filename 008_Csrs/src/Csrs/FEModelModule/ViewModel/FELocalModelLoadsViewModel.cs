using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Command;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace Csrs.FEModelModule.ViewModel
{
    public class FELocalModelLoadsViewModel : BaseViewModel
    {
        ObservableCollectionExtention<LoadCase> m_selectedLoadCases;
        List<LoadCase> LDCs;
        ISocketServices m_socketService;
        IDialogService m_dialogService;
        public FELocalModelLoadsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IDialogService _dialogservice, ISocketServices socketService)
            : base(regionManager, eventAggregator)
        {
            m_socketService = socketService;
            m_dialogService = _dialogservice;

            m_selectedLoadCases = new ObservableCollectionExtention<LoadCase>();

            // The list is filled once at construction; later changes to the selected load command
            // are not reflected.
            foreach (var lst in GetLoadCaseDetails())
            {
                LoadCaseList.Add(lst);
            }
        }

        #region Get LoadCase Details
        public ObservableCollectionExtention<LoadCase> LoadCaseList
        {
            get
            {
                return m_selectedLoadCases;
            }
            set
            {
                m_selectedLoadCases = value;
            }
        }
        #endregion

        #region Commands

        public DelegateCommand OpenFELocalModelViewCommand { get; set; }
        public DelegateCommand OpenFELocalLoadsViewCommand { get; set; }
        #endregion
        List<LoadCase> GetLoadCaseDetails()
        {
            LDCs = new List<LoadCase>(); 
            bool isLinear = false;
            bool isNonlinear = false;
            FEDataModel model = FEDataModel;
            ObservableCollection<LoadCaseControlModel> fmLoads = SolverControlData.ListOfLoadCaseControlModel; 

            // Load controls are matched to the selected load command by name only; if several
            // share a name, the first is used.
            IEnumerable<LoadCaseControlModel> soLdList = fmLoads.Where(x => x.LoadCommand.Name == model.LoadSettings.SelectedLoadCommand.Name);
           
            if (soLdList.Any())
            {
                ObservableCollectionExtention<LoadCase> linearLdCase = soLdList.FirstOrDefault().LinearLoadCases;
                ObservableCollectionExtention<LoadCase> nonLinearLdCase = fmLoads.Where(x => x.LoadCommand.Name == model.LoadSettings.SelectedLoadCommand.Name).FirstOrDefault().NonLinearLoadCases;
                // Hybrid analysis lists both linear and nonlinear cases; any other analysis value
                // lists none.
                if (soLdList.FirstOrDefault().Analysis.Value == LDCSAnalysisType.Hybrid)
                {
                    isLinear = true;
                    isNonlinear = true;
                }
                else if (soLdList.FirstOrDefault().Analysis.Value == LDCSAnalysisType.Nonlinear)
                {
                    isLinear = false;
                    isNonlinear = true;
                }
                else if (soLdList.FirstOrDefault().Analysis.Value == LDCSAnalysisType.Linear)
                {
                    isLinear = true;
                    isNonlinear = false;
                }
                // Linear cases are added before nonlinear ones, so the returned order follows that
                // grouping.
                if (isLinear && linearLdCase != null && linearLdCase.Any())
                {
                    LDCs.AddRange(linearLdCase);
                }
                if (isNonlinear && nonLinearLdCase != null && nonLinearLdCase.Any())
                {
                    LDCs.AddRange(nonLinearLdCase);
                }

            }
            // Returns an empty list when no load control matches the selected command.
            return LDCs;
        }
    }
}
