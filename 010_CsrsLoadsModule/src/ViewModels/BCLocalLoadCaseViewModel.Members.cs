using System.ComponentModel;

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
    }
}
