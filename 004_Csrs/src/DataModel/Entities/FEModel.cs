/*
 * Holds a project's finite-element data models and their import records, and checks that at least
 * one data model exists. Setting ProjectName or FEDataModels raises a model-changed notification,
 * and the LastUpdateTS setter moves past times forward to now. GroupNodes reads the group tree of
 * the shared FEDataModel.Instance rather than anything stored here. AddDependentValidations links
 * this model's keys to CompartmentInformationModel's, and GetDependentModel returns that model
 * from the "Root" container. IsValid first defers to the base check, then adds or clears one error
 * keyed by the type name.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using System;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class FEModel : BaseItem
    {
        /// <summary>
        /// Stays null until assigned, and the constructor sets it to null explicitly; IsValid
        /// treats null the same as an empty collection.
        /// </summary>
        private ObservableCollection<FEDataModel> m_FEDataModels;
        /// <summary>
        /// Starts as an empty collection, and its setter raises no change notification.
        /// </summary>
        private ObservableCollection<FEModel_ImportInfoModel> m_FEModel_ImportModelInfoCollectionItems = new ObservableCollection<FEModel_ImportInfoModel>();
        private DateTime m_lastUpdateTS;
        private bool m_IsExpanded = true;
        private string m_ProjectName;

        public FEModel()
        {
            this.m_FEDataModels = null;
        }

        public string ProjectName
        {
            set
            {
                m_ProjectName = value;
                FireModelChanged(this, "ProjectName");
            }
            get
            {
                return m_ProjectName;
            }
        }
        /// <summary>The group tree nodes of the activated model (none when no model is activated).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollection<Csrs.DataModelEntities.Model.Stage2Model.FEModel.GroupNodeModel> GroupNodes => FEDataModel.Instance?.GroupDataInfo.Nodes ?? new ObservableCollection<Csrs.DataModelEntities.Model.Stage2Model.FEModel.GroupNodeModel>();

        public ObservableCollection<FEDataModel> FEDataModels
        {
            get { return m_FEDataModels; }
            set
            {
                m_FEDataModels = value;
                // The notification passes the new collection itself, whereas ProjectName passes
                // its property name.
                FireModelChanged(this, value);
            }
        }

        public ObservableCollection<FEModel_ImportInfoModel> FEModel_ImportModelInfoCollectionItems
        {
            get { return m_FEModel_ImportModelInfoCollectionItems; }
            set
            {
                m_FEModel_ImportModelInfoCollectionItems = value;
            }
        }
        
        [JsonIgnore]
        public bool IsExpanded
        {
            set
            {
                this.m_IsExpanded = value;
            }
            get
            {
                return this.m_IsExpanded;
            }
        }

        /// <summary>
        /// Example: assigning yesterday's time stores the current time, while a time later than now
        /// is kept as given.
        /// </summary>
        public override DateTime LastUpdateTS
        {
            set
            {
                this.m_lastUpdateTS = value;
                
                // A timestamp earlier than now is replaced by the current time unless the stored-stamp
                // check (DisableTSDateCheck) is on.
                if ((DateTime.Compare(this.m_lastUpdateTS, DateTime.Now) < 0) && !CsrsFrameworkHelper.DisableTSDateCheck())
                    this.m_lastUpdateTS = DateTime.Now;
            }
            get
            {
                return m_lastUpdateTS;
            }
        }

        protected override void AddDependentValidations()
        {
            // With these names the keys are "FEModel-Lmin" and "CompartmentInformationModel-Lmax".
            AddDependentValidation(GetType().Name + "-Lmin", typeof(CompartmentInformationModel).Name + "-Lmax");
            ShipDependentKeyValueValidator.AddDependencyKeyValueValidator(GetType().Name + "-StartFrame", DependentPropertyValidator.Validate);
            // Validation runs right after the dependencies are registered, so they take part in
            // this first pass.
            this.ValidateData();
        }

        public override BaseItem GetDependentModel()
        {
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return root.CompartmentInformationModel;
        }
        public override bool IsValid()
        {
            if (base.IsValid())
            {
                // The message comes from the lookup code "GIM0014", and the error is keyed by the
                // type name, so the RemoveError call below clears this same entry.
                if (this.FEDataModels == null || this.FEDataModels.Count == 0)
                {
                    var msg = CsrsFrameworkHelper.GetExceptionErrorMessage("GIM0014");
                    var cpavError = new CsrsValidationError(this.GetType().Name, null, msg, (this).GetType().Name, false);

                    ValidationManager.AddError(cpavError);
                    return false;
                }

                ValidationManager.RemoveError(this.GetType().Name);
                // Even with data models present, the result is false while any model error is
                // recorded.
                return !this.HasModelError();
            }
            else
                return false;

        }
    }
}
