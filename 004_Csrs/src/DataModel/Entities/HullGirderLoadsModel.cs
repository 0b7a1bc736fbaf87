using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// HullGirderLoads Model Class
    /// </summary>
    [Serializable()]
    public class HullGirderLoadsModel : BaseItem
    {
        #region Private Fields

        /// <summary>
        /// Hull girder loads
        /// </summary>
        private ObservableCollection<HullGirderLoadItem> m_Loads;

        /// <summary>
        /// Holds the raw value last assigned, or the current time when a past value was assigned
        /// outside application loading.
        /// </summary>
        private DateTime m_lastUpdateTS;

        #endregion //Private Variables

        #region Constructor

        /// <summary>
        /// Constructor to initialise the variables
        /// </summary>
        public HullGirderLoadsModel()
        {
            // Starts with an empty collection so IsValid can query HullGirderLoads without a null
            // check.
            HullGirderLoads = new ObservableCollection<HullGirderLoadItem>();
        }

        #endregion //Constructor

        #region Properties

        /// <summary>
        /// HullGirderLoad List Collection
        /// </summary>
        public ObservableCollection<HullGirderLoadItem> HullGirderLoads
        {
            get
            {
                return m_Loads;
            }
            set
            {
                m_Loads = value;
                // Raised only when the whole collection is replaced; adding or removing items is
                // reported by the collection itself.
                RaisePropertyChanged("HullGirderLoads");
            }
        }

        /// <summary>
        /// This method will return the last updated timestamp for this model
        /// </summary>
        public override DateTime LastUpdateTS
        {
            get
            {
                return m_lastUpdateTS;
            }

            set
            {
                m_lastUpdateTS = value;

                //Logic to move a past timestamp up to the current time while the application is not loading
                if (DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0 && !CsrsFrameworkHelper.DisableTSDateCheck())
                {
                    m_lastUpdateTS = DateTime.Now;
                }
            }
        }

        #endregion //Properties

        #region public methods

        /// <summary>
        /// With the adjusted model type and no hogging/sagging choice, the unadjusted model is
        /// returned; true picks the adjusted model and false the unadjusted one. Any other model
        /// type always gets the adjusted model.
        /// </summary>
        public override BaseItem GetDependentModel()
        {
            Root objroot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

            // The adjusted and the unadjusted loads are items of the one hull girder loads model.
            return objroot.HullGirderLoadsModel;
        }

        /// <summary>
        /// This method validate model
        /// </summary>
        /// <returns></returns>
        /// <summary>
        /// The id of the FE model the loads are adjusted for: the activated one (0 when none is).
        /// </summary>
        private int GetShipId()
        {
            return ValidationSupportAPI.GetActivatedFEModel()?.ModelId.Value ?? 0;
        }

        public override bool IsValid()
        {
            // When not activated this model always reports invalid, and no error is queued or
            // removed.
            if ((ValidationSupportAPI.GetActivatedFEModel() != null))
            {
                string theKey = this.GetType().Name + GetShipId();
                // Looks for the load item whose load case id matches the ship id; a missing item
                // is treated the same as one that was never adjusted.
                HullGirderLoadItem itemHullGirder = HullGirderLoads.Where(x => x.ModelId.Value == GetShipId()).FirstOrDefault();
                if (itemHullGirder == null || !itemHullGirder.IsLoadsAdjusted)
                {
                    string actionMessgae = "Hull girder loads adjustment results are not available. Please visit Hull Girder Loads task and adjust hull girder loads to proceed further.";
                    // The error key is the type name followed by theKey, which itself starts with
                    // the type name, so the same composite string must be used when removing it
                    // below.
                    CsrsValidationError myErrObj = new CsrsValidationError(GetType().Name + theKey, null, actionMessgae, "Hull Girder Loads Model",
                                                                                "Loads - Hull Girder Loads", false, EnumErrorType.NONE,
                                                                                EnumErrorCategory.INPUT, null, "Hull Girder Loads", null,
                                                                                GetShipId(), 0);
                    LogError(myErrObj);
                    return false;
                }
                // Clears any earlier "not adjusted" error under the same key before reporting the
                // remaining validity state.
                ClearSharedError(GetType().Name + theKey);
                return !HaveErrors();
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// This method checks the Model has Error
        /// if model has validation errors, returns true
        /// else false.
        /// </summary>
        /// <returns>True or False</returns>
        public override bool HasModelError()
        {
            // Only the root instance reports errors, and only input-category errors filed for the
            // current ship id count.
            if ((ValidationSupportAPI.GetActivatedFEModel() != null) && this == CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").HullGirderLoadsModel && GetValidationErrors().Any(S => S.ErrorCategory == EnumErrorCategory.INPUT && S.ModelId == GetShipId()))
            {
                return true;
            }
            else
            {
                return false;
            }
        }

        #endregion
    
        // The forms the hull girder loads screen writes (written from its calls): the strength,
        // fatigue and simulated load cases it balances, the load cases chosen in the details
        // window, whether all are selected, and the largest shear force and bending moment found.
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<SelectableLoadCase> LoadCaseProp { get; set; } = new ObservableCollection<SelectableLoadCase>();
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<SelectableLoadCase> LoadCaseFatigueProp { get; set; } = new ObservableCollection<SelectableLoadCase>();
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<SelectableLoadCase> LoadCaseSimulatedProp { get; set; } = new ObservableCollection<SelectableLoadCase>();
        [Newtonsoft.Json.JsonIgnore]
        public List<int> SelectedParentLoadCases { get; set; } = new List<int>();
        public bool IsAllLoadCasesSelected { get; set; }
        public double MaximumShearForce { get; set; }
        public double MaximumBendingMoment { get; set; }

        /// <summary>The selector of the load cases (this model: ApplySelection).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public HullGirderLoadsModel LoadCaseSelector => this;

        /// <summary>When all load cases are selected, selects every strength, fatigue and simulated case.</summary>
        public void ApplySelection()
        {
            if (!IsAllLoadCasesSelected)
                return;
            foreach (SelectableLoadCase loadCase in LoadCaseProp.Concat(LoadCaseFatigueProp).Concat(LoadCaseSimulatedProp))
                loadCase.IsSelected = true;
        }

        /// <summary>The cases under the names the balancing targets and contract rules read them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<SelectableLoadCase> StaticLoadCases => LoadCaseProp;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<SelectableLoadCase> DynamicLoadCases => LoadCaseFatigueProp;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<SelectableLoadCase> VesselContractRule_Cache => LoadCaseProp;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<SelectableLoadCase> FatigueVesselContractRule_Cache => LoadCaseFatigueProp;

        /// <summary>The items, as the report charts read them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<HullGirderLoadItem> HullGirderLoadItems => HullGirderLoads;

        /// <summary>The project's hull girder loads, as the hull girder targets screen reads them.</summary>
        public static HullGirderLoadsModel GetSingletonModel() => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").HullGirderLoadsModel;
}
}
