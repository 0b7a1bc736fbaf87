using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Csrs.Common.Validation;


namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Face plate on a segment: position from the centreline, breadth, thickness and material.
    /// Breadth, thickness and material are user inputs, while the IDs, name and position are
    /// computed.
    /// </summary>
    public class FacePlate : BaseItem
    {
        private NDataAttribute<Int32> m_segmentID;
        private NDataAttribute<Int32> m_facePlateID;
        private DataAttribute<String> m_facePlateName;
        private NDataAttribute<double> m_distanceFromCL;
        private NDataAttribute<double> m_breadth;
        private NDataAttribute<double> m_thickness;
        private DataAttribute<string> m_material;
        private DataAttribute<int> m_materialID;
        private DataAttribute<NodeType> m_inputType;
        private DataAttribute<String> m_refLongSegmentName;

        public FacePlate()
        {
            m_segmentID = base.RegisterNewNullProperty<Int32>("SegmentID", null, null, true, "", EnumInputType.Computed);
            // FacePlateID is marked UserDefined, unlike the other IDs in this file, which are
            // Computed.
            m_facePlateID = RegisterNewNullProperty<Int32>("FacePlateID", null, "", true, "", EnumInputType.UserDefined);
            m_facePlateName = RegisterNewProperty<String>("FacePlateName", null, "", true, null, EnumInputType.Computed);
            // The registered name spells "DistancefromCL" with a lower-case f, matching the
            // property but not the field. Keep the two in step.
            m_distanceFromCL = RegisterNewNullProperty<double>("DistancefromCL", null, "", true, "", EnumInputType.Computed);
            m_breadth = RegisterNewNullProperty<double>("Breadth", null, "", true, "", EnumInputType.UserInput);
            m_thickness = RegisterNewNullProperty<double>("Thickness", null, "", true, "", EnumInputType.UserInput);
            m_material = RegisterNewProperty<string>("Material", null, null, true, "", EnumInputType.UserInput);
            // MaterialID passes "Material" where the other registrations pass an empty string,
            // tying it to the Material attribute.
            m_materialID = RegisterNewProperty<int>("MaterialID", null, "Material", false, null, EnumInputType.Computed);
            m_inputType = RegisterNewProperty<NodeType>("InputType", null, "", false, null, EnumInputType.Computed);
            m_refLongSegmentName = RegisterNewProperty<String>("RefLongSegmentName", null, true,
                                                                    null, EnumInputType.Computed);
        }

        public NDataAttribute<Int32> SegmentID
        {
            set { this.m_segmentID = value; }
            get { return this.m_segmentID; }
        }

        public NDataAttribute<Int32> FacePlateID
        {
            set { this.m_facePlateID = value; }
            get { return this.m_facePlateID; }
        }

        public DataAttribute<string> FacePlateName
        {
            get => m_facePlateName;
            set => m_facePlateName = value;
        }

        public NDataAttribute<double> DistancefromCL
        {
            set { this.m_distanceFromCL = value; }
            get { return this.m_distanceFromCL; }
        }

        public NDataAttribute<double> Breadth
        {
            set { this.m_breadth = value; }
            get { return this.m_breadth; }
        }

        public NDataAttribute<double> Thickness
        {
            set { this.m_thickness = value; }
            get { return this.m_thickness; }
        }

        public DataAttribute<string> Material
        {
            set { this.m_material = value; }
            get { return this.m_material; }
        }

        public DataAttribute<int> MaterialID
        {
            set { this.m_materialID = value; }
            get { return this.m_materialID; }
        }

        public DataAttribute<NodeType> InputType
        {
            set { this.m_inputType = value; }
            get { return this.m_inputType; }
        }

        public DataAttribute<String> RefLongSegmentName
        {
            set { this.m_refLongSegmentName = value; }
            get { return this.m_refLongSegmentName; }
        }

        /// <summary>
        /// Runs the unit converter's setter check for the key first, then always returns the base
        /// result.
        /// </summary>
        protected override bool ValidateObject(string key, CsrsValidationError ErrorInfo)
        {
            string errorText = "";
            // Falls back to the default converter when none is assigned, so validation never runs
            // against a null converter. The fallback is stored on the instance for later calls.
            this.Validator = this.Validator ?? Parent?.Validator;
            errorText = this.Validator.GetErrorMessage(key, this);

            // An empty or null error text means the value passed the unit check, and ErrorInfo is
            // left as it came in.
            if (!string.IsNullOrEmpty(errorText))
            {
                // Reassigning the parameter only changes the local copy, because ErrorInfo is not
                // passed by ref; the base call below receives this new value.
                ErrorInfo = new CsrsValidationError(
                    key, "", errorText, this.GetType().Name,
                    Resources.TxSectionInfo.TransverseModeling + @" - " + FacePlateName.Value);
            }

            return base.ValidateObject(key, ErrorInfo);
        }
    }
}
