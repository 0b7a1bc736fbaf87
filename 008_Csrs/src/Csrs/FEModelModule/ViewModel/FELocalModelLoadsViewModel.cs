/*
 * Builds the load cases shown for the local FE model from the load-case control data of the model
 * currently active in the case data. The constructor fills LoadCaseList once from
 * GetLoadCaseDetails. That method matches the case model's id against the project's load-case
 * control models, then takes strength cases, fatigue cases or both according to the analysis type.
 */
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
        /// <summary>
        /// This is the backing store of LoadCaseList, and the constructor fills it once.
        /// </summary>
        ObservableCollectionExtention<LoadCase> m_selectedLoadCases;
        List<LoadCase> LDCs;
        ISocketServices m_socketService;
        IDialogService m_dialogService;
        public FELocalModelLoadsViewModel(IRegionManager regionManager, IEventAggregator eventAggregator, IDialogService _dialogservice, ISocketServices socketService)
            : base(regionManager, eventAggregator)
        {
            m_socketService = socketService;
            m_dialogService = _dialogservice;

            // The collection must exist before the loop, because LoadCaseList returns this field
            // and adding to it while it is null would throw.
            m_selectedLoadCases = new ObservableCollectionExtention<LoadCase>();

            foreach (var lst in GetLoadCaseDetails())
            {
                LoadCaseList.Add(lst);
            }
        }

        #region Get LoadCase Details
        /// <summary>
        /// The setter only swaps the field; it raises no change notification.
        /// </summary>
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
            // LDCs is recreated on every call, so repeated calls do not add to earlier results. It
            // stays empty when no control model matches.
            LDCs = new List<LoadCase>(); 
            bool isLinear = false;
            bool isNonlinear = false;
            FEDataModel model = CaseData.GetCaseData.FEDataModel;
            // The control models come from the container's "Root" object, under its LDCS model.
            ObservableCollection<LoadCaseControlModel> fmLoads = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").LDCSModel.LoadCaseControlDataModels; 

            // The load control of the activated model (the project keeps one per model); if
            // several carry its id, the first is used.
            IEnumerable<LoadCaseControlModel> soLdList = fmLoads.Where(x => x.ModelId.Value == model.ModelId.Value);
           
            // With no control model for this model id, nothing is added and an empty list is
            // returned.
            if (soLdList.Any())
            {
                // The strength load cases and the fatigue ones.
                ObservableCollectionExtention<LoadCase> linearLdCase = soLdList.FirstOrDefault().LoadCases;
                // This repeats the same filter, so it reads the fatigue cases of the same first
                // match as soLdList.
                ObservableCollectionExtention<LoadCase> nonLinearLdCase = fmLoads.Where(x => x.ModelId.Value == model.ModelId.Value).FirstOrDefault().FatigueLoadCases;
                // An analysis of both lists the strength and the fatigue cases; any other analysis
                // value than the three lists none.
                if (soLdList.FirstOrDefault().AnalysisType.Value == LDCSAnalysisType.Both)
                {
                    isLinear = true;
                    isNonlinear = true;
                }
                else if (soLdList.FirstOrDefault().AnalysisType.Value == LDCSAnalysisType.Fatigue)
                {
                    isLinear = false;
                    isNonlinear = true;
                }
                else if (soLdList.FirstOrDefault().AnalysisType.Value == LDCSAnalysisType.Strength)
                {
                    isLinear = true;
                    isNonlinear = false;
                }
                // Strength cases are added before fatigue ones, so the returned order follows that
                // grouping.
                if (isLinear && linearLdCase != null && linearLdCase.Any())
                {
                    LDCs.AddRange(linearLdCase);
                }
                // Null or empty lists are skipped. For example, Both with 3 strength and 2 fatigue
                // cases returns 5 entries, with the strength cases first.
                if (isNonlinear && nonLinearLdCase != null && nonLinearLdCase.Any())
                {
                    LDCs.AddRange(nonLinearLdCase);
                }

            }
            return LDCs;
        }
    }
}
