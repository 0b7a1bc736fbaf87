/*
 * Keeps the element attribute records for each model and decides whether element attribute work
 * may go ahead for the active FE model. IsValid does work only while the model is dirty. It first
 * blocks on tanks of the active project that are active, not gas-free and not yet detected. It
 * then blocks until corrosion is calculated, if the active model's imported FE model is loaded and
 * has an attribute record. Each error is added through CsrsFrameworkHelper and later cleared
 * through ValidationManager under the same string key, and both checks read the shared Root object
 * resolved from the container.
 */
namespace Csrs.DataModel.Entities
{
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.StructuralObjects;
    using Csrs.Common.Validation;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Text;
    using System.Xml.Serialization;

    /// <summary>
    /// Class to store Element Attributes data model.
    /// </summary>
    public class ElementAttributesModel : BaseItem
    {
        /// <summary>
        /// Member variable to store the last update timestamp.
        /// </summary>
        private DateTime m_lastUpdateTS;

        /// <summary>
        /// Member variable to store element attributes element Data Models.
        /// </summary>
        private ObservableCollectionExtention<ElementAttributesDataModel> m_ElemAttribtsDataMdls;

        /// <summary>
        /// Overriding last update timestamp of the model so that a timestamp
        /// earlier than now is replaced by the current time while the container is available.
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
                // Compare below zero means the given time is earlier than now, and it is replaced
                // only while the Unity container exists; a value set to an hour ago becomes
                // DateTime.Now, while a future value is kept as given.
                if (DateTime.Compare(m_lastUpdateTS, DateTime.Now) < 0 && !CsrsFrameworkHelper.IsUnityContainerIsNull())
                {
                    m_lastUpdateTS = DateTime.Now;
                }
            }
        }

        /// <summary>
        /// Constructor to iniitalize members.
        /// </summary>
        public ElementAttributesModel()
        {
            m_ElemAttribtsDataMdls = new ObservableCollectionExtention<ElementAttributesDataModel>();
        }

        /// <summary>
        /// Gets or sets the element attributes data models.
        /// </summary>
        public ObservableCollectionExtention<ElementAttributesDataModel> ElemAttrDataModels
        {
            get { return m_ElemAttribtsDataMdls; }
            set
            {
                m_ElemAttribtsDataMdls = value;
                // Assigning a whole new collection goes through the base OnCollectionChanged hook
                // with the new collection, whereas adding to or removing from the existing
                // collection does not pass through this setter.
                OnCollectionChanged(this, value);
            }
        }

        /// <summary>
        /// Method to be called for  dependent validations.
        /// </summary>
        protected override void AddDependentValidations()
        {
        }

        /// <summary>
        /// Gets the dependent model.
        /// </summary>
        /// <returns>Returns the dependent model</returns>
        public override BaseItem GetDependentModel()
        {
            Root csrsModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            // The null-conditional gives null when no Root is resolved, instead of throwing.
            return csrsModel?.ElementAttributesModel;
        }

        /// <summary>
        /// Checks if model has all mandatory inputs for save operation
        /// </summary>
        /// <returns>true/false</returns>
        public override bool IsValid()
        {
            if (IsDirty)
            {
                FEDataModel activeModel = ValidationSupportAPI.GetActivatedFEModel();
                Root csrModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");

                // Model id and name are joined with no separator, so id 5 with name "Hull" gives
                // "5Hull", and the tank error key becomes "ElementAttributesModel5Hull".
                string assemblyQualifiedName = Convert.ToString(activeModel.ModelId.Value) + (Convert.ToString(activeModel.ModelName.Value));
                // Starting with an empty list means a null TankDefinitions leaves no tanks, so the
                // tank check passes.
                List<TankDefinition> TankDefinitionColl = new List<TankDefinition>();
                if (csrModel.TankDetectionModel.TankDefinitions != null)
                {
                    // After the three filters, only tanks of the active project that are not
                    // gas-free, are active and are not yet detected remain; any one of them blocks
                    // validation.
                    TankDefinitionColl = csrModel.TankDetectionModel.TankDefinitions.Where(x => x.ProjectID == activeModel.ModelId.Value && x.CompartmentTankType != CompartmentTankType.GasFree).ToList();
                    TankDefinitionColl = TankDefinitionColl.Where(x => x.IsTankActive).ToList();
                    TankDefinitionColl = TankDefinitionColl.Where(x => !x.IsDetected).ToList();
                }

                StringBuilder sbTankName = new StringBuilder();
                foreach (var tnk in TankDefinitionColl)
                {
                    // Each name gets a trailing comma, so tanks T1 and T2 produce "T1,T2," in the
                    // message.
                    sbTankName.AppendFormat("{0},", tnk.TankName);
                }

                // Tanks of the active model must be detected before Frame Properties
                if (TankDefinitionColl.Any())
                {
                    string resultString = "Please detect " + sbTankName.ToString() + " tanks before performing Frame Properties";
                    // The error id is the same key removed on success, so the error clears once
                    // every listed tank has been detected and IsValid runs again.
                    CsrsValidationError csvErr = CsrsValidationError.CreateValidationError(
                        GetType().Name + assemblyQualifiedName,
                        null,
                        resultString,
                        this.GetType().Name,
                        this.GetType().Name,
                        false,
                        EnumErrorType.Error,
                        EnumErrorCategory.DependentElementAttribut,
                        null,
                        this.GetType().Name,
                        null,
                        activeModel.ModelId.Value,
                        0);
                    CsrsFrameworkHelper.AddValidationError(csvErr);
                    // Returning here skips the corrosion check, so only the tank error is reported
                    // in this pass.
                    return false;
                }

                // FirstOrDefault takes the first imported model info with a matching id, or null
                // if there is none.
                var TankDefFEModel = (from x in csrModel.FEModel.FEModel_ImportModelInfoCollectionItems
                                      where x.ModelId == activeModel.ModelId.Value
                                      select x).FirstOrDefault();
                var TankAttDataModel = (from x in ElemAttrDataModels
                                        where x.ModelId == activeModel.ModelId.Value
                                        select x).FirstOrDefault();

                // The corrosion rule applies only when the imported model exists and is loaded and
                // an attribute record exists for the same id; otherwise validation falls through
                // to success.
                if (TankDefFEModel != null && TankAttDataModel != null && TankDefFEModel.IsLoaded)
                {
                    // Corrosion must be calculated before moving to the next task
                    if (!TankAttDataModel.IsCorrosionCalc)
                    {
                        var resultString = "Corrosion should be calculated before moving to the next task.";
                        string validationItemCategory = "Element Attributes";
                        // This key combines the model id with a fixed suffix, so it differs from
                        // the tank error key and can be cleared on its own when corrosion is
                        // calculated.
                        var csvErr = CsrsValidationError.CreateValidationError(
                                                                     Convert.ToString(activeModel.ModelId.Value) + "ElementAttributesModelCorrCalc",
                                                                     string.Empty,
                                                                     resultString,
                                                                     "ElementAttributesModel",
                                                                     validationItemCategory,
                                                                     true,
                                                                     EnumErrorType.Error,
                                                                     EnumErrorCategory.DependentElementAttribut,
                                                                     string.Empty,
                                                                     validationItemCategory,
                                                                     string.Empty,
                                                                     activeModel.ModelId.Value,
                                                                     0);
                        CsrsFrameworkHelper.AddValidationError(csvErr);
                        return false;
                    }
                    else
                    {
                        ValidationManager.RemoveError(Convert.ToString(activeModel.ModelId.Value) + "ElementAttributesModelCorrCalc");
                    }
                }

                // Reaching this point means no undetected tanks remain, so the tank error for this
                // model is cleared.
                ValidationManager.RemoveError(GetType().Name + assemblyQualifiedName);
                return true;
            }
            // A model that is not dirty reports false without adding or removing any validation
            // error.
            return false;
        }
    } // End of the class ElementAttributesModel
} // End of the namespace Csrs.DataModel.Entities
