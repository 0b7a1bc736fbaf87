using System.Collections.Generic;
using System.ComponentModel;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities.Model;
using AnalysisType = Csrs.DataModelEntities.Model.ModelEnum.AnalysisType;

namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// Members of the BC local load case view model that its methods call, written from those
    /// callers.
    /// </summary>
    public partial class BCLocalLoadCaseViewModel
    {
        /// <summary>Set while the screen's inputs are to be validated.</summary>
        public bool ValidationFlag { get; set; }

        /// <summary>The analysis type the patterns were generated for, and the one selected.</summary>
        public string DefaultAnalysisType { get; set; }
        public string SelectedAnalysisType { get; set; }

        /// <summary>The id of the activated model.</summary>
        public int ModelId { get; set; }

        /// <summary>Refills the screen from the activated model's load case control.</summary>
        private void PopulateUI()
        {
            LoadCaseControlModel = Csrs.DataModel.DataModelService.CurrentLoadCaseControlModel;
            NotifyWhenAnyPropertyIsModified();
            PopulateAnalysisType();
            RefreshIsEnabled();
            PopulateLoadCaseOptions();
        }

        /// <summary>Marks the view model dirty when a property of its load case control changes.</summary>
        private void NotifyWhenAnyPropertyIsModified()
        {
            LoadCaseControlModel.PropertyChanged -= LoadCaseControlModel_PropertyChanged;
            LoadCaseControlModel.PropertyChanged += LoadCaseControlModel_PropertyChanged;
        }

        private void LoadCaseControlModel_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            IsDirty = true;
        }

        // The screen's names for the load case control's lists and state (BCLoadCaseLocalView).
        public ObservableCollectionExtention<LoadPattern> LstLoadPattern => LoadCaseControlModel.LstHydroStaticPattern;
        public ObservableCollectionExtention<LoadPattern> LstFatigueLoadPattern => LoadCaseControlModel.LstHydroDynamicPattern;
        public ObservableCollectionExtention<LoadCase> LstLoadCase => LoadCaseControlModel.LstHydrostaticLoadCase;
        public ObservableCollectionExtention<LoadCase> LstFatigueLoadCase => LoadCaseControlModel.LstHydroDynamicLoadCase;
        public List<string> LstHidePattern => LoadCaseControlModel.LstHidePattern;
        public ObservableCollectionExtention<TaskItem> LstLoadTask => LoadCaseControlModel.LstLoadTask;
        public DataAttribute<BCLoadingManual> LoadingManual => LoadCaseControlModel.BCManualLoading;

        /// <summary>The load case data shown for the analysis type ticked.</summary>
        public List<LoadCaseData> LstLoadCaseData
        {
            get { return LoadCaseControlModel.SelectedLstCase; }
            set { LoadCaseControlModel.SelectedLstCase = value; }
        }

        /// <summary>The analysis type of the loading case input.</summary>
        public AnalysisType CurrAnalysisType
        {
            get { return LoadCaseControlModel.LdcsInputs.AType; }
            set { LoadCaseControlModel.LdcsInputs.AType = value; }
        }

        public LoadPattern SelectedLoadingPattern
        {
            get { return SelLoadPattern; }
            set { SelLoadPattern = value; }
        }

        public LoadCase SelectedLoadingCase
        {
            get { return SelLoadCase; }
            set { SelLoadCase = value; }
        }

        public bool IsStrenthRadioBtnSelected
        {
            get { return IsStrengthEnabled; }
            set { IsStrengthEnabled = value; }
        }

        public bool IsFatigueRadioBtnSelected
        {
            get { return IsFatigueEnabled; }
            set { IsFatigueEnabled = value; }
        }

        /// <summary>The load case data of an analysis type (LoadCaseService.FilterLoadCaseData).</summary>
        public static List<LoadCaseData> AcceptedLoadCaseData(string analysisType, List<LoadCaseData> loadCaseData)
        {
            return LoadCaseService.FilterLoadCaseData(analysisType, loadCaseData);
        }

        /// <summary>True when a strength pattern has an error (the model's ValidateLoadPatterns).</summary>
        public bool IsStrengthLoadPatternValid(bool allowNavigate)
        {
            return LoadCaseControlModel.ValidateLoadPatterns(allowNavigate);
        }

        /// <summary>Empties the strength patterns and load cases.</summary>
        public void ClearAll()
        {
            LoadCaseControlModel.ClearPatterns();
            LoadCaseControlModel.ClearLoadCases();
        }

        /// <summary>Tells the pattern and load case grids that their lists changed.</summary>
        public void ReLoadLoadingPatternTables()
        {
            RaisePropertyChanged("LstLoadPattern");
            RaisePropertyChanged("LstLoadCase");
        }
    }
}
