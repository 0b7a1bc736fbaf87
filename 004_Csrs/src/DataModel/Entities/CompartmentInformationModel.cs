using System;
using Newtonsoft.Json;
using System.Collections.ObjectModel;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// This class contains all the information about the Compartment Information Grid
    /// It contains a collection of CompartmentInformation
    /// </summary>
    [Serializable]
    public class CompartmentInformationModel : BaseItem
    {
        private ObservableCollectionExtention<CompartmentInformation> m_CompInfoColl;
        private DateTime m_lastUpdateTS;
        private bool m_IsCompartmentInfoDirty;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <summary>Changed since last saved (IsDirty).</summary>
        public bool HasChanges { get { return IsDirty; } }

        public CompartmentInformationModel()
            : base()
        {
            // The collection stays null until a caller assigns one, so readers must allow for a
            // model with no rows.
            m_CompInfoColl = null;
            this.m_IsCompartmentInfoDirty = false;
        }

        /// <summary>
        /// Collection of Compartment Information
        /// </summary>
        /// <summary>The project's compartments (the root's), and their list under the compartment screen's name.</summary>
        public static CompartmentInformationModel Instance => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CompartmentInformationModel;
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<CompartmentInformation> CompartmentInformations => CompInfoColl;
        /// <summary>Set while a project of an earlier version is brought up to date (the screen then leaves the holds alone).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public bool IsUpgrade { get; set; }

        public ObservableCollectionExtention<CompartmentInformation> CompInfoColl
        {
            get { return m_CompInfoColl; }
            set
            {
                m_CompInfoColl = value;
                // The collection itself is passed as the second argument, where the other setters
                // pass the property name.
                OnCollectionChanged(this, value);
            }
        }

        /// <summary>
        /// Gets or sets Last Update Timestamp
        /// </summary>

        /// <summary>
        /// The compartment rows (CompInfoColl), as the compartment checks name them.
        /// </summary>
        [JsonIgnore]
        public ObservableCollectionExtention<CompartmentInformation> Compartments
        {
            get { return CompInfoColl; }
            set { CompInfoColl = value; }
        }

        [JsonIgnore]
        public bool HasRows => CompInfoColl != null && CompInfoColl.Count > 0;

        /// <summary>The compartment rows, as the compartment screen's frame steps name them.</summary>
        [JsonIgnore]
        public ObservableCollectionExtention<CompartmentInformation> CompartmentInformation => CompInfoColl;

        [JsonIgnore]
        public ObservableCollectionExtention<CompartmentInformation> CompartmentInformationEntity { get => CompInfoColl; set => CompInfoColl = value; }

        /// <summary>True once a row of the compartments changed (was copied into or edited).</summary>
        [JsonIgnore]
        public bool CopiedInfo { get; set; }

        /// <summary>
        /// The rows counted, indexed and walked (foreach) as the compartment information screen does.
        /// </summary>
        [JsonIgnore]
        public int Count => CompInfoColl?.Count ?? 0;

        public CompartmentInformation this[int index] => CompInfoColl[index];

        public System.Collections.Generic.IEnumerator<CompartmentInformation> GetEnumerator() =>
            (CompInfoColl ?? new ObservableCollectionExtention<CompartmentInformation>()).GetEnumerator();

        public System.Collections.Generic.List<CompartmentInformation> ToList() =>
            new System.Collections.Generic.List<CompartmentInformation>(CompInfoColl ?? new ObservableCollectionExtention<CompartmentInformation>());

        [JsonIgnore]
        public ObservableCollectionExtention<CompartmentInformation> CompartmentInformationCollection => CompInfoColl;

        [JsonIgnore]
        public ObservableCollectionExtention<CompartmentInformation> CompartmentInformationList => CompInfoColl;

        /// <summary>The bulkheads the compartments stand between (the bulkhead frame table's), as the bulkhead frame table asks for them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public ObservableCollectionExtention<Bulkhead> BulkheadsListForCI => BulkheadFrameTableModel.Instance?.BHDInfo?.BHCollection;

        /// <summary>Set once the compartments' values were calculated.</summary>
        [JsonIgnore]
        public bool IsCalculationDone { get; set; }

        public bool Remove(CompartmentInformation compartment) => CompInfoColl != null && CompInfoColl.Remove(compartment);

        /// <summary>Set up: the project's compartments are there.</summary>
        public bool IsInitialized
        {
            get { return CompInfoColl != null && CompInfoColl.Count > 0; }
        }

        public override DateTime LastUpdateTS
        {
            get { return m_lastUpdateTS; }
            set
            {
                m_lastUpdateTS = value;
                // A value earlier than the current time is replaced by the current time unless the
                // framework check is disabled, so the stored stamp never lies in the past while
                // the check is on.
                if ((DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0) &&
                    (!CsrsFrameworkHelper.DisableTSDateCheck()))
                {
                    m_lastUpdateTS = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Gets or sets whether the compartment information has changed
        /// </summary>
        public bool IsCompartmentInfoDirty
        {
            get { return m_IsCompartmentInfoDirty; }
            set
            {
                m_IsCompartmentInfoDirty = value;
                OnPropertyChanged(this, "IsCompartmentInfoDirty");
            }
        }

        #region Validation

        /// <summary>
        /// Registers the validations that depend on the bulkhead frame table
        /// </summary>
        protected override void AddDependentValidations()
        {
            // Links this model's start frame to the bulkhead frame table's frame number so that a
            // change there triggers revalidation here.
            AddDependentValidation(base.GetType().Name + "-StartFrame", typeof(BulkheadFrameTableModel).Name + "-FrameNumber");

            AddRule(base.GetType().Name + "-StartFrame", new Func<object, string>(DependentPropertyValidator.Validate), true);

            // Validates once right after registration so errors from the dependency show straight
            // away.
            this.IsValid();
        }

        /// <summary>
        /// Gets the model the dependent validations refer to
        /// </summary>
        /// <returns></returns>
        public override BaseItem GetDependentModel()
        {
            // The root model is resolved from the container by name; it must already be registered
            // before this runs.
            Root rootModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            return rootModel.BasicData.BulkheadFrameTableModel;
        }
        #endregion

        #region Validation

        /// <summary>
        /// Validates the model and clears the column selection of the compartment rows
        /// </summary>
        /// <returns></returns>
        public override bool IsValid()
        {
            if (base.ValidateData())
            {
                Root rootModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
                // Clears the column selection on the rows of the root's compartment model, which
                // need not be this instance; its enumerator walks no rows while the collection is null.
                foreach (CompartmentInformation compInfo in rootModel.BasicData.CompartmentInformationModel)
                {
                    compInfo.MarkColumnsAsSelected(false);
                }

                // A successful internal pass can still leave errors recorded, so the result comes
                // from the error flag.
                return !this.HasModelError();
            }

            return false;
        }
        #endregion
    }
}
