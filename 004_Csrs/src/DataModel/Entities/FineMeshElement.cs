using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.DataModelEntities.Model;
using Microsoft.Practices.Unity;
using Newtonsoft.Json;
using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// One row of fine mesh screening input: an element id with its fine mesh and coarse mesh
    /// stresses. Each instance gets a process-wide row id.
    /// </summary>
    public class FineMeshElement : BaseItem
    {
        #region constructors

        public FineMeshElement() : base()
        {
            this.m_elementID = RegisterNewProperty<int>(
                propName: "ElementID",
                validate: ValidateData,
                displayName: "Fine Mesh Element",
                isMandatory: false,
                unit: null,
                inputType: EnumInputType.TextBox);

            this.m_sigmaFM = RegisterNewProperty<double>(
                propName: "SigmaFM",
                validate: ValidateData,
                displayName: "SigmaFM",
                isMandatory: false,
                unit: null,
                inputType: EnumInputType.TextBox);

            this.m_sigmaCM = RegisterNewProperty<double>(
                propName: "SigmaCM",
                validate: ValidateData,
                displayName: "SigmaCM",
                isMandatory: false,
                unit: null,
                inputType: EnumInputType.TextBox);

            // Only ElementID is mandatory; the two stresses may stay unset.
            AddMandatoryCheckRules(new string[]{
                                                 this.m_elementID.PropertyName,
                                               });

            // The Id is unique id of the row object
            FineMeshElement.MaxId++;
            // MaxId is a static counter shared by every instance and is not reset, so ids keep
            // rising for the life of the process, e.g. the third row created gets 3. The increment
            // is not thread-safe.
            this.Id = FineMeshElement.MaxId;
        }

        #endregion

        #region Properties
        /// <summary>
        /// Gets or sets the "ElementID" property.
        /// </summary>
        public DataAttribute<int> ElementID
        {
            get { return this.m_elementID; }
            set
            {
                this.m_elementID = value;
            }
        }

        /// <summary>
        /// Gets or sets the "SigmaFM" property.
        /// </summary>
        public DataAttribute<double> SigmaFM
        {
            get { return this.m_sigmaFM; }
            set
            {
                this.m_sigmaFM = value;
            }
        }

        /// <summary>
        /// Gets or sets the "SigmaCM" property.
        /// </summary>
        public DataAttribute<double> SigmaCM
        {
            get { return this.m_sigmaCM; }
            set
            {
                this.m_sigmaCM = value;
            }
        }

        /// <summary>
        /// Row ID of the row object. Unique, used internally to track the row object.
        /// </summary>
        public Int64 Id { get; set; }

        /// <summary>
        /// The element id (ElementID), the node of it the screening checks the structure's plane
        /// with, and its segments on the structure's edge, as the strength fine-mesh screening
        /// reads them.
        /// </summary>
        [JsonIgnore]
        public int EID => ElementID.Value;

        public int NodeId { get; set; }

        public System.Collections.Generic.List<int> FmSegments { get; } = new System.Collections.Generic.List<int>();

        /// <summary>Marks the row deleted.</summary>
        public void Delete()
        {
            IsActive = false;
        }
        /// <summary>
        /// Key string used to uniquely identify an object of this type
        /// </summary>
        [JsonIgnore]
        public override string UniqueID
        {
            get
            {
                // Built from the element id, so two rows with the same ElementID share a key even
                // though their Id values differ.
                return "FineMeshElement" + ElementID.Value.ToString();
            }
        }
        #endregion
 
        #region Private Methods

        /// <summary>
        /// For rows under a StrengthFMSubStructure that have an FE file name, builds an error keyed
        /// to this row and element. ErrorInfo is a by-value parameter, so the new object only
        /// reaches the base call, not the caller.
        /// </summary>
        /// <summary>
        /// The sub-structure the row belongs to, and the FE file of its fine mesh.
        /// </summary>
        private BaseItem DataObject
        {
            get { return Parent; }
        }

        private DataAttribute<string> FEMFileName
        {
            get { return (Parent as StrengthFMSubStructure)?.FEMFileName ?? new DataAttribute<string>(string.Empty); }
        }

        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            var blockFile = FEMFileName.Value;
            var strenghtFmSubStructure = this.DataObject as StrengthFMSubStructure;
            if (strenghtFmSubStructure != null && !string.IsNullOrEmpty(blockFile))
            {
                // The row id is narrowed from Int64 by Convert.ToInt32, which throws once Id
                // exceeds int.MaxValue.
                ErrorInfo = new CsrsValidationError(
                    key,
                    this.ElementID.Value.ToString(),
                    blockFile,
                    "FineMeshScreeningModel",
                    "Fine Mesh Screening",
                    true,
                    EnumErrorType.ERROR,
                    EnumErrorCategory.SCREENING);
            }

            return base.ValidateObject(key, ErrorInfo);

        }
        /// <summary>
        /// Syncronous FE validation function. The FE Validator checks the mesh NxMxHxL are provided in FE files and also checks whether the mesh 
        /// element under test is valid
        /// </summary>
        /// <returns></returns>
        private string ValidateElement()
        {
            var errMessage = string.Empty;
            // Parameter validation runs first, and the element check runs only if the parameters
            // pass, so only one message is ever returned. An empty string means the element is
            // valid.
            if (!CsrsFrameworkHelper.Container.Resolve<IFEValidator>("FEValidator").IsValidElement(this.m_elementID.Value))
            {
                errMessage = string.Format(CsrsFrameworkHelper.GetErrorMessage("GFM0003"), this.m_elementID.Value);
            }
            else if (!CsrsFrameworkHelper.Container.Resolve<IFEValidator>("FEValidator").IsValidPlate(this.m_elementID.Value))
            {
                errMessage = string.Format(CsrsFrameworkHelper.GetErrorMessage("GFM0004"), this.m_elementID.Value);
            }
            return errMessage;
        }
        #endregion

        #region Private Variables
        /// <summary>
        ///ElementID of the fine mesh element
        /// </summary>
        private DataAttribute<int> m_elementID;

        /// <summary>
        ///SigmaFM value
        /// </summary>
        private DataAttribute<Double> m_sigmaFM;

        /// <summary>
        ///SigmaCM value
        /// </summary>
        private DataAttribute<Double> m_sigmaCM;

        private static long MaxId;

        #endregion
    }
}
