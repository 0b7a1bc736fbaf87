/*
 * Stores the results of a corrugated-bulkhead strength check for one strake. It pairs required
 * with offered values for section modulus, net and gross web and flange thickness, and bending
 * radius, and also holds materials, corrosion additions and an assessment-failed flag. The
 * constructor registers each value as a named attribute, using the nullable form for numbers and
 * booleans and the plain form for strings, and leaves EndZ unset. It then creates an intermediate
 * object and binds it to this instance, so that object must exist before the binding call. The
 * properties hand out the attribute objects themselves.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System.Diagnostics.CodeAnalysis;

namespace Csrs.DataModel.Entities
{
    // LS 6.8.1 Longitudinally Corrugated Transverse Bulkheads
    public class LSLongCorrBHD : BaseItem
    {
        #region Members
        /// <summary>
        /// The strake ID is nullable, so code that reads it must allow for the case where it has no
        /// value.
        /// </summary>
        private NDataAttribute<int> m_strakeID;         // Strake ID
        private DataAttribute<string> m_strakeName;         // Strake name

        /// <summary>
        /// EndZ is a plain Point3D reference, not a registered attribute, so it is not part of the
        /// attribute set built in the constructor.
        /// </summary>
        private Point3D m_endZ;           // End Z co-ordinate

        /// <summary>
        /// Section modulus values are registered in cm3, while the thickness, corrosion and radius
        /// values below are registered in mm.
        /// </summary>
        private NDataAttribute<double> m_SMnetReq;      // Required net section modulus
        private NDataAttribute<double> m_SMnetOff;      // Offered net section modulus

        private NDataAttribute<double> m_TwnetReq;      // Required net web thickness
        private NDataAttribute<double> m_TwnetOff;      // Offered net web thickness
        private NDataAttribute<double> m_TfnetReq;      // Required net flange thickness
        private NDataAttribute<double> m_TfnetOff;      // Offered net flange thickness
        private NDataAttribute<double> m_TwgrsReq;      // Required gross web thickness
        private NDataAttribute<double> m_TwgrsOff;      // Offered gross web thickness
        private NDataAttribute<double> m_TfgrsReq;      // Required gross flange thickness
        private NDataAttribute<double> m_TfgrsOff;      // Offered gross flange thickness

        /// <summary>
        /// Required material is kept separately for web and flange, but only one offered material
        /// string is stored.
        /// </summary>
        private DataAttribute<string> m_materialReqWeb;    // Material required
        private DataAttribute<string> m_materialReqFlange;    // Material required
        private DataAttribute<string> m_materialOff;       // Material offered

        /// <summary>
        /// There are three corrosion values: a single CorrosionAddition plus tc1 and tc2, each
        /// registered as its own automatic attribute in mm.
        /// </summary>
        private NDataAttribute<double> m_corrosionAddition;  // Corrosion addition
        private NDataAttribute<double> m_tc1;                // Corrosion addition (tc1)
        private NDataAttribute<double> m_tc2;                // Corrosion addition (tc2)

        private NDataAttribute<double> m_bendingRadiusReq;  // Required bending radius
        private NDataAttribute<double> m_bendingRadiusOff;  // Bending radius offered
        /*----------------------------------------for lookup-------------------------------------------*/

        #region  lookup output variabales      
        private LongCorrBHDIntermediate m_longCorrBHDIM;

        private NDataAttribute<bool> m_IsAssessmentFailed; // true when assessment failed, otherwise false
        #endregion

        #endregion
        #region Constructors and Overrides
        public LSLongCorrBHD()
        {
            // Create attributes
            m_strakeID = RegisterNewNullProperty<int>(nameof(StrakeID), ValidateData, "Strake ID");
            // String attributes use RegisterNewProperty rather than the nullable form and are
            // registered without a unit or an input type.
            m_strakeName = RegisterNewProperty<string>(nameof(StrakeName), ValidateData, "Strake Name");
            // EndZ is set to null explicitly, and nothing in this class assigns it later, so
            // callers must either set it or check for null before use.
            m_endZ = null;
            // The numeric results pass inputType by name and leave out the positional boolean that
            // the LSBending registrations supply.
            m_SMnetReq = RegisterNewNullProperty<double>(nameof(SMnetReq), ValidateData, "Required section modulus, Zcg", "cm3", inputType: EnumInputType.Automatic);
            m_SMnetOff = RegisterNewNullProperty<double>(nameof(SMnetOff), ValidateData, "Offered section modulus, Zcg_off", "cm3", inputType: EnumInputType.Automatic);
            m_TwnetReq = RegisterNewNullProperty<double>(nameof(TwnetReq), ValidateData, "Required net web thickness, tw", "mm", inputType: EnumInputType.Automatic);
            m_TwnetOff = RegisterNewNullProperty<double>(nameof(TwnetOff), ValidateData, "Offered net web thickness, tw_off", "mm", inputType: EnumInputType.Automatic);
            m_TfnetReq = RegisterNewNullProperty<double>(nameof(TfnetReq), ValidateData, "Required net flange thickness, tf", "mm", inputType: EnumInputType.Automatic);
            m_TfnetOff = RegisterNewNullProperty<double>(nameof(TfnetOff), ValidateData, "Offered net flange thickness, tf_off", "mm", inputType: EnumInputType.Automatic);
            m_TwgrsReq = RegisterNewNullProperty<double>(nameof(TwgrsReq), ValidateData, "Required gross web thickness, tw_grs", "mm", inputType: EnumInputType.Automatic);
            m_TwgrsOff = RegisterNewNullProperty<double>(nameof(TwgrsOff), ValidateData, "Offered gross web thickness, tw_grs_off", "mm", inputType: EnumInputType.Automatic);
            m_TfgrsReq = RegisterNewNullProperty<double>(nameof(TfgrsReq), ValidateData, "Required gross flange thickness, tf_grs", "mm", inputType: EnumInputType.Automatic);
            m_TfgrsOff = RegisterNewNullProperty<double>(nameof(TfgrsOff), ValidateData, "Offered gross flange thickness, tf_grs_off", "mm", inputType: EnumInputType.Automatic);
            m_materialReqWeb = RegisterNewProperty<string>(nameof(MaterialReqWeb), ValidateData, "Material required");
            m_materialReqFlange = RegisterNewProperty<string>(nameof(MaterialReqFlange), ValidateData, "Material required");
            m_materialOff = RegisterNewProperty<string>(nameof(MaterialOff), ValidateData, "Material offered");
            m_corrosionAddition = RegisterNewNullProperty<double>(nameof(CorrosionAddition), ValidateData, "Corrosion addition", "mm", inputType: EnumInputType.Automatic);
            m_tc1 = RegisterNewNullProperty<double>(nameof(Tc1), ValidateData, "Corrosion addition, tc1", "mm", inputType: EnumInputType.Automatic);
            m_tc2 = RegisterNewNullProperty<double>(nameof(Tc2), ValidateData, "Corrosion addition, tc2", "mm", inputType: EnumInputType.Automatic);
            m_bendingRadiusReq = RegisterNewNullProperty<double>(nameof(BendingRadiusReq), ValidateData, "Required bending radius, rbdg-req", "mm", inputType: EnumInputType.Automatic);
            m_bendingRadiusOff = RegisterNewNullProperty<double>(nameof(BendingRadiusOff), ValidateData, "Bending radius offered", "mm", inputType: EnumInputType.Automatic);
            // Unlike the numeric results, this registration passes a positional true and no unit
            // or input type, with "Select" as its label.
            m_IsAssessmentFailed = RegisterNewNullProperty<bool>(nameof(IsAssessmentFailed), ValidateData, "Select", true);
            // The intermediate is created after every attribute is registered and before Bind, so
            // Bind receives both it and a fully built entity.
            m_longCorrBHDIM = new LongCorrBHDIntermediate();

            // Bind is called only here, so it only ever sees the intermediate made in this
            // constructor.
            IntermediateBinder.Bind(m_longCorrBHDIM, this);
        }
        #endregion
        #region Properties

        public NDataAttribute<bool> IsAssessmentFailed { get => m_IsAssessmentFailed; set => m_IsAssessmentFailed = value; }
        public NDataAttribute<int> StrakeID { get => m_strakeID; set => m_strakeID = value; }
        public DataAttribute<string> StrakeName { get => m_strakeName; set => m_strakeName = value; }
        /// <summary>
        /// Unlike the other properties, this one can return null until a caller assigns a point.
        /// </summary>
        public Point3D EndZ { get => m_endZ; set => m_endZ = value; }
        public NDataAttribute<double> SMnetReq { get => m_SMnetReq; set => m_SMnetReq = value; }
        public NDataAttribute<double> SMnetOff { get => m_SMnetOff; set => m_SMnetOff = value; }
        public NDataAttribute<double> TwnetReq { get => m_TwnetReq; set => m_TwnetReq = value; }
        public NDataAttribute<double> TwnetOff { get => m_TwnetOff; set => m_TwnetOff = value; }
        public NDataAttribute<double> TfnetReq { get => m_TfnetReq; set => m_TfnetReq = value; }
        public NDataAttribute<double> TfnetOff { get => m_TfnetOff; set => m_TfnetOff = value; }
        public NDataAttribute<double> TwgrsReq { get => m_TwgrsReq; set => m_TwgrsReq = value; }
        public NDataAttribute<double> TwgrsOff { get => m_TwgrsOff; set => m_TwgrsOff = value; }
        public NDataAttribute<double> TfgrsReq { get => m_TfgrsReq; set => m_TfgrsReq = value; }
        public NDataAttribute<double> TfgrsOff { get => m_TfgrsOff; set => m_TfgrsOff = value; }
        public DataAttribute<string> MaterialReqWeb { get => m_materialReqWeb; set => m_materialReqWeb = value; }
        public DataAttribute<string> MaterialReqFlange { get => m_materialReqFlange; set => m_materialReqFlange = value; }
        public DataAttribute<string> MaterialOff { get => m_materialOff; set => m_materialOff = value; }
        public NDataAttribute<double> CorrosionAddition { get => m_corrosionAddition; set => m_corrosionAddition = value; }
        public NDataAttribute<double> Tc1 { get => m_tc1; set => m_tc1 = value; }
        public NDataAttribute<double> Tc2 { get => m_tc2; set => m_tc2 = value; }
        public NDataAttribute<double> BendingRadiusReq { get => m_bendingRadiusReq; set => m_bendingRadiusReq = value; }
        public NDataAttribute<double> BendingRadiusOff { get => m_bendingRadiusOff; set => m_bendingRadiusOff = value; }

        /// <summary>
        /// Assigning a new intermediate through this setter only swaps the reference; this class
        /// does not call Bind again for the replacement.
        /// </summary>
        public LongCorrBHDIntermediate LongCorrBHDIM { get => m_longCorrBHDIM; set => m_longCorrBHDIM = value; }

        #endregion
    }
}
