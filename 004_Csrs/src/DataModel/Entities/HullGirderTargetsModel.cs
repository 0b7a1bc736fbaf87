/*
 * Holds the hull girder targets computed for each FE model of the project and checks that the
 * activated model has some. IsValid and HasModelError act only on the instance held by the
 * container's Root. When no target belongs to the active model, IsValid logs a Major shared error
 * keyed by type name and active model id; otherwise it clears that error. The static helpers read
 * the same Root instance and pick the entry for the context's current model id. ApplyCaseSelection
 * registers that entry in the Unity container so other screens can resolve it.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace Csrs.DataModel.Entities
{
    public class HullGirderTargetsModel : BaseItem 
    {
        private ObservableCollection<ActiveHullGirderTargets> m_ProjectHullGirderTargets;
        /// <summary>
        /// Backs LastUpdateTS; its setter may raise the stored value to the current time.
        /// </summary>
        private DateTime m_lastUpdateTS;

        public HullGirderTargetsModel()
        {
            ProjectHullGirderTargets = new ObservableCollection<ActiveHullGirderTargets>();
        }

        public ObservableCollection<ActiveHullGirderTargets> ProjectHullGirderTargets
        {
            get
            {
                return m_ProjectHullGirderTargets;
            }
            set
            {
                m_ProjectHullGirderTargets = value;
                // Change notification fires only when the whole collection is replaced; adding or
                // removing entries is reported by the ObservableCollection itself.
                OnPropertyChanged("ProjectHullGirderTargets");
            }
        }

        public override DateTime LastUpdateTS
        {
            get
            {
                return m_lastUpdateTS;
            }

            set
            {
                m_lastUpdateTS = value;

                // A time earlier than now is replaced with DateTime.Now unless the framework
                // disables the check, so the stored value is never in the past; a later time is
                // kept as given.
                if (DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0 && CsrsFrameworkHelper.DisableTSDateCheck() == false)
                {
                    m_lastUpdateTS = DateTime.Now;
                }
            }
        }
        public override BaseItem GetDependentModel()
        {
            // Get the necessary dependency models from csrsRoot.
            var csrsRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // The targets depend on the hull girder loads model held by the same Root.
            return csrsRoot.HullGirderLoadsModel;
        }

        public override Boolean IsValid()
        {
            // With no activated FE model, validation fails without logging or clearing any error.
            if ((ValidationSupportAPI.GetActivatedFEModel() != null) == true)
            {                
                // Get the necessary dependency models from csrsRoot.
                var csrsRoot = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

                // Hull girder targets matrix validation.
                var HullGirderTargetsModel = csrsRoot.HullGirderTargetsModel;
                // Key suffix for the shared error, built from the active model id text; clearing
                // and logging must use the same key, so both branches build it from this one
                // value.
                var activeModelId = ValidationSupportAPI.GetActivatedFEModel().ModelId.Value.ToString() + ValidationSupportAPI.GetActivatedFEModel().ModelId.Value.ToString();

                // Only the instance held by Root with targets for the active project counts as
                // valid; otherwise missing target results are reported.
                if(this == HullGirderTargetsModel && IsActiveHullGirderTargetValid(this))
                {
                    this.ClearSharedError(this.GetType().Name + activeModelId);
                }
                else
                {
                    string strErrorMsg = "Hull girder targets calculation results are not available. Please visit Hull Girder Targets task and calculate hull girder targets to proceed further.";
                    // The error id is the type name plus the key suffix, so a later successful
                    // validation clears exactly this entry; the active model id is also passed to
                    // the error.
                    CsrsValidationError csrsError = new CsrsValidationError(this.GetType().Name + activeModelId, null, strErrorMsg, "HullGirderTargetsModel", ValidationSupportAPI.GetPanelId("HullGirderTargetsModel"),false, EnumErrorType.Major,0, null, ValidationSupportAPI.GetPanelId("HullGirderTargetsModel"), null, ValidationSupportAPI.GetActivatedFEModel().ModelId.Value,0);
                    LogError(csrsError);

                    return false;


                }

                // Even with targets present, validation still fails while Loading-category errors
                // exist for the active model.
                return !this.HasModelError();
            }
            return false;
        }

        public override Boolean HasModelError()
        {
            if ((ValidationSupportAPI.GetActivatedFEModel() != null))
            {
                // Only the Root's instance reports errors; any other instance always answers
                // false.
                if (this == ValidationSupportAPI.GetHullGirderTargetsModel())
                {
                    if (GetValidationErrors().Any(S => S.ErrorCategory == EnumErrorCategory.Loading && S.ModelId == ValidationSupportAPI.GetActivatedFEModel().ModelId.Value))
                        return true;
                }               
            }
            return false;
        }

        private bool IsActiveHullGirderTargetValid(HullGirderTargetsModel model)
        {
            var activemodelid = ValidationSupportAPI.GetActivatedFEModel().ModelId.Value;
            // Requires an activated FE model, which IsValid checks before calling. Example:
            // targets for models 3, 5, 5 with active model 5 give a count of 2 and true; with
            // active model 7 the count is 0 and the result is false.
            var count = model.ProjectHullGirderTargets.Count(x => x.ModelId.Value == activemodelid);
            if(count <= 0)
            {
                return false;
            }
            return true;
        }

    
        // The hull girder targets screen's forms (written from its calls): the project's model,
        // the targets of each model, those of the activated model, and the hand-over of those to
        // the hull girder loads screen (the container's ActiveHullGirderTargets).
        public static HullGirderTargetsModel GetSingletonModel() => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").HullGirderTargetsModel;

        /// <summary>
        /// Kept out of JSON so the data is not written twice; it returns the full
        /// ProjectHullGirderTargets, not only the active model's entries.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<ActiveHullGirderTargets> ActiveModelTargets => ProjectHullGirderTargets;

        /// <summary>
        /// Matches on AppContext.Current.ModelID rather than the activated FE model, returns null
        /// when no entry has that id, and takes the first match if ids repeat.
        /// </summary>
        public static ActiveHullGirderTargets GetActiveHullGirderTargets() =>
            GetSingletonModel().ProjectHullGirderTargets.FirstOrDefault(t => t.ModelId.Value == Csrs.Common.AppContext.Current.ModelID);

        public void ApplyCaseSelection()
        {
            ActiveHullGirderTargets active = GetActiveHullGirderTargets();
            // With no matching entry nothing is registered.
            if (active != null)
                CsrsFrameworkHelper.UnityContainer.RegisterInstance(active);
        }
}

}
