using System;
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.DataModelEntities.Model.BasicData.Validation;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// CompartmentInformation as the built entities, the rule calculator and CompartmentValidator use it. (CompartmentInformation.cs belongs to another version of
    /// the program: it rests on members and types known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class CompartmentInformation : BaseItem
    {
        private NDataAttribute<CompartmentType> m_compType;
        private DataAttribute<int> m_compID;
        private NDataAttribute<int> m_strtFrame;
        private NDataAttribute<int> m_endFrame;

        public CompartmentInformation()
        {
            this.m_compType = this.RegisterNewNullProperty<CompartmentType>("CompartmentType", this.ValidateData, "<S>Compartment Type</S>", true, null, EnumInputType.Combo);
            this.m_compID = this.RegisterNewProperty<int>("CompartmentID", this.ValidateData, "<S>Compartment ID</S>", true, null, EnumInputType.Combo);
            this.m_strtFrame = this.RegisterNewNullProperty<int>("StartFrame", this.ValidateData, "<S>Start Frame</S>", true, string.Empty, EnumInputType.TWoInputsInARow);
            this.m_endFrame = this.RegisterNewNullProperty<int>("EndFrame", this.ValidateData, "<S>End Frame</S>", true, string.Empty, EnumInputType.TWoInputsInARow);
        }

        public NDataAttribute<CompartmentType> CompartmentType
        {
            get { return this.m_compType; }
            set { this.m_compType = value; }
        }

        public DataAttribute<int> CompartmentID
        {
            get { return this.m_compID; }
            set { this.m_compID = value; }
        }

        public NDataAttribute<int> StartFrame
        {
            get { return this.m_strtFrame; }
            set { this.m_strtFrame = value; }
        }

        public NDataAttribute<int> EndFrame
        {
            get { return this.m_endFrame; }
            set { this.m_endFrame = value; }
        }

        /// <summary>
        /// Id of the compartment in the group tree.
        /// </summary>
        public int BusinessObjectID { get; set; }

        public Csrs.Common.CommonEntities.Enumeration.CompartmentTankType CompartmentTankType { get; set; }

        /// <summary>
        /// The row is checked by CompartmentValidator (the validator part of CompartmentInformation.cs's ValidateObject): its message
        /// becomes the property's error.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError errorInfo)
        {
            Root rootInfo = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            CompartmentInformationModel model = rootInfo.CompartmentInformationModel;

            if (model.CompInfoColl == null || model.CompInfoColl.Count == 0)
            {
                return true;
            }

            CompartmentValidator validator = new CompartmentValidator();

            if (!this.CompartmentID.HasValue)
            {
                return true;
            }

            // The validator reads the row by its zero-based place in the model's rows.
            object[] ojInputs = new object[] { this, this.CompartmentID.Value, null, model.CompInfoColl.IndexOf(this), key };
            string returnValue = validator.Validate(ojInputs);
            if (!string.IsNullOrEmpty(returnValue) && string.Compare(returnValue, "N0000", true) != 0)
            {
                errorInfo = CsrsValidationError.CreateErrorInfo(key, string.Empty, returnValue, this.GetType().Name);
            }

            return base.ValidateObject(key, errorInfo);
        }

        // Further members of CompartmentInformation.cs the ModelManager pieces read.
        public DataAttribute<string> CompartmentName { get; set; } = new DataAttribute<string>();
        public NDataAttribute<ContentType> ContentType { get; set; } = new NDataAttribute<ContentType>();
        public System.Collections.ObjectModel.ObservableCollection<System.Collections.Generic.KeyValuePair<ContentType, string>> ContentTypebyComp { get; set; }
        public NDataAttribute<double> Density { get; set; } = new NDataAttribute<double>();
        public DataAttribute<BWEMethodType> BWEMethod { get; set; } = new DataAttribute<BWEMethodType>();
        public NDataAttribute<int> BulkHeadId { get; set; } = new NDataAttribute<int>();

        // How the compartment was entered and the space kept at its forward bulkhead (m).
        public DataAttribute<EnumInputType> CompartmentInputType { get; set; } = new DataAttribute<EnumInputType>();
        public double FwdBulkheadSpace { get; set; }
        public Point3D COG { get; set; } = new Point3D();
    }
}
