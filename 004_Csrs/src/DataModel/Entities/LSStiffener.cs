/*
 * Holds the local scantling results of one longitudinal stiffener as data attributes. For each
 * check it keeps a required value and an offered value: section modulus, web and flange thickness,
 * moment of inertia and material. It also keeps fatigue life, buckling ratio, slenderness,
 * corrosion addition and the effective areas. The constructor registers most of these with the
 * BaseItem base, giving each a property name, the shared ValidateData callback, a display label
 * and, where given, a unit. The net and gross sectional properties and the intermediate results
 * stay null until assigned. Shear flows are plain doubles, and several read-only aliases expose
 * existing attributes under the names other calculations read.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Newtonsoft.Json;
using System;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// UserID, MaterialReq, MaterialOff and Slenderness are string DataAttributes made by
    /// RegisterNewProperty. Every other registered value is an NDataAttribute made by
    /// RegisterNewNullProperty.
    /// </summary>
    public class LSStiffener : BaseItem
    {
        #region Local Variables

        DataAttribute<string> m_UserID;
        NDataAttribute<int> m_stiffenerID;
        NDataAttribute<StrakeTypes> m_memberType;
        NDataAttribute<double> m_SMnetReq;
        NDataAttribute<double> m_SMnetOff;
        NDataAttribute<double> m_TwnetReq;
        NDataAttribute<double> m_TwnetOff;
        NDataAttribute<double> m_TfnetReq;
        NDataAttribute<double> m_TfnetOff;
        NDataAttribute<double> m_BfnetOff;
        NDataAttribute<double> m_MIReq;
        NDataAttribute<double> m_MIOff;
        DataAttribute<string> m_materialReq;
        DataAttribute<string> m_materialOff;
        NDataAttribute<int> m_fatigueLife;
        NDataAttribute<double> m_bucklingRatio;
        DataAttribute<string> m_slenderness;
        NDataAttribute<double> m_corrosionAddition;
        /// <summary>
        /// Neither sectional property object is built in this class; both stay null until a caller
        /// assigns them through StiffnrNetSectionalProperties or StiffnrGrossSectionalProperties.
        /// </summary>
        SectionalProperties m_stiffnrNetSectionalProperties;
        SectionalProperties m_stiffnrGrossSectionalProperties;
        StiffenerIntermediate m_stiffenerIM;
        /// <summary>
        /// The four shear flows are plain doubles rather than registered attributes, so they get no
        /// name, validator, label or unit from the base class.
        /// </summary>
        double m_determinateShearFlow;
        double m_dSFExcludingStfnr;
        double m_dSFWithStfnr;
        double m_meanShearFlow;
        /// <summary>
        /// Effective areas in m2, both registered with the same "Strake area" label.
        /// </summary>
        NDataAttribute<double> m_effecGrossArea;
        NDataAttribute<double> m_effecNetArea;
        #endregion Local Variables

        #region Constructor
        /// <summary>
        /// The units passed here are the ones the values are held in: cm3 for section moduli, cm4
        /// for moments of inertia, mm for thicknesses, breadth and corrosion addition, years for
        /// fatigue life and m2 for the effective areas.
        /// </summary>
        public LSStiffener()
        {
            m_UserID = RegisterNewProperty<string>("UserID", ValidateData, "User ID");
            m_stiffenerID = RegisterNewNullProperty<int>("StiffenerID", ValidateData, "Stiffener ID");
            m_memberType = RegisterNewNullProperty<StrakeTypes>("MemberType", ValidateData, "Member Type");
            m_SMnetReq = RegisterNewNullProperty<double>("SMnetReq", ValidateData, "Required section modulus  ", "cm3");
            m_SMnetOff = RegisterNewNullProperty<double>("SMnetOff", ValidateData, "Offered section modulus", "cm3");
            m_TwnetReq = RegisterNewNullProperty<double>("TwnetReq", ValidateData, "Required  net web thickness(stiffeners & propertions)", "mm");
            m_TwnetOff = RegisterNewNullProperty<double>("TwnetOff", ValidateData, "Web Thickness, tw", "mm");
            m_TfnetReq = RegisterNewNullProperty<double>("TfnetReq", ValidateData, "Required net flange thickness(stiffeners & propertions)", "mm");
            m_TfnetOff = RegisterNewNullProperty<double>("TfnetOff", ValidateData, "Tf_net Offered", "mm");
            m_MIReq = RegisterNewNullProperty<double>("MIReq", ValidateData, "Required moment of inertia, Ist", "cm4");
            m_MIOff = RegisterNewNullProperty<double>("MIOff", ValidateData, "Moment of inertia offered", "cm4");
            m_materialReq = RegisterNewProperty<string>("MaterialReq", ValidateData, "Material required");
            m_materialOff = RegisterNewProperty<string>("MaterialOff", ValidateData, "Material offered");
            m_fatigueLife = RegisterNewNullProperty<int>("FatigueLife", ValidateData, "Fatigue life", "Years");
            m_bucklingRatio = RegisterNewNullProperty<double>("BucklingRatio", ValidateData, "Buckling Ratio");
            m_slenderness = RegisterNewProperty<string>("Slenderness", ValidateData, "Slenderness");
            m_corrosionAddition = RegisterNewNullProperty<double>("CorrosionAddition", ValidateData, "Corrosion Addition", "mm");
            m_BfnetOff = RegisterNewNullProperty<double>("BfnetOff", ValidateData, "BfnetOff", "mm");
            // The value is stored through the public IsAssessmentFailed property, which writes the
            // private auto-property m_IsAssessmentFailed. It is registered with the label "Select"
            // plus an extra true argument.
            IsAssessmentFailed = RegisterNewNullProperty<bool>("IsAssessmentFailed", ValidateData, "Select", true);
            // The intermediate results and both sectional property sets start null, so any code
            // reading them must check first.
            m_stiffenerIM = null;
            m_stiffnrGrossSectionalProperties = null;
            m_stiffnrNetSectionalProperties = null;
            m_effecGrossArea = RegisterNewNullProperty<double>("EffecGrossArea", ValidateData, "Strake area", "m2");
            m_effecNetArea = RegisterNewNullProperty<double>("EffecNetArea", ValidateData, "Strake area", "m2");

            // Only the determinate shear flow is set explicitly; the other three shear flow
            // doubles keep the default of 0.
            m_determinateShearFlow = 0;
        }
        #endregion Constructor

        #region Properties    

        /// <summary>
        /// This is the backing store for IsAssessmentFailed, declared as a private auto-property
        /// rather than a field like the other attributes.
        /// </summary>
        NDataAttribute<bool> m_IsAssessmentFailed { get; set; }
        /// <summary>
        /// Like every attribute property here, the setter swaps the whole attribute object held in
        /// the field rather than changing the number inside it.
        /// </summary>
        public NDataAttribute<double> EffecNetArea
        {
            get
            {
                return m_effecNetArea;
            }
            set
            {
                m_effecNetArea = value;
            }
        }

        public NDataAttribute<double> EffecGrossArea
        {
            get
            {
                return m_effecGrossArea;
            }
            set
            {
                m_effecGrossArea = value;
            }
        }

        public DataAttribute<string> UserID
        {
            get
            {
                return m_UserID;
            }

            set
            {
                m_UserID = value;
            }

        }

        /// <summary>
        /// Id reads this attribute's Value, so replacing the attribute through the setter also
        /// changes what Id returns.
        /// </summary>
        public NDataAttribute<int> StiffenerID
        {
            get
            {
                return m_stiffenerID;
            }

            set
            {
                m_stiffenerID = value;
            }
        }
        
        public NDataAttribute<StrakeTypes> MemberType
        {
            get
            {
                return m_memberType;
            }

            set
            {
                m_memberType = value;
            }

        }

        /// <summary>
        /// Required section modulus
        /// </summary>
        public NDataAttribute<double> SMnetReq
        {
            get
            {
                return m_SMnetReq;
            }

            set
            {
                m_SMnetReq = value;
            }

        }

        /// <summary>
        /// Offered section modulus
        /// </summary>
        public NDataAttribute<double> SMnetOff
        {
            get
            {
                return m_SMnetOff;
            }

            set
            {
                m_SMnetOff = value;
            }

        }

        /// <summary>
        /// Required net web thickness(stiffeners & propertions)
        /// </summary>
        public NDataAttribute<double> TwnetReq
        {
            get
            {
                return m_TwnetReq;
            }

            set
            {
                m_TwnetReq = value;
            }

        }

        /// <summary>
        /// Offered web thickness
        /// </summary>
        public NDataAttribute<double> TwnetOff
        {
            // TwIn returns this same attribute, so an attribute replaced here is also what TwIn
            // hands out.
            get
            {
                return m_TwnetOff;
            }

            set
            {
                m_TwnetOff = value;
            }

        }

        /// <summary>
        /// Required net flange thickness(stiffeners & propertions)
        /// </summary>
        public NDataAttribute<double> TfnetReq
        {
            get
            {
                return m_TfnetReq;
            }

            set
            {
                m_TfnetReq = value;
            }

        }

        /// <summary>
        /// Offered net flange thickness(stiffeners & propertions)
        /// </summary>
        public NDataAttribute<double> TfnetOff
        {
            get
            {
                return m_TfnetOff;
            }

            set
            {
                m_TfnetOff = value;
            }

        }

        public NDataAttribute<double> BfnetOff
        {
            // Bf returns this same attribute, so replacing it here also changes Bf.
            get
            {
                return m_BfnetOff;
            }
            set
            {
                m_BfnetOff = value;
            }
        }



        /// <summary>
        /// MI Required (stiffeners & propertions)
        /// </summary>
        public NDataAttribute<double> MIReq
        {
            get
            {
                return m_MIReq;
            }

            set
            {
                m_MIReq = value;
            }

        }

        /// <summary>
        /// MI Offered (stiffeners & propertions)
        /// </summary>
        public NDataAttribute<double> MIOff
        {
            get
            {
                return m_MIOff;
            }

            set
            {
                m_MIOff = value;
            }

        }

        /// <summary>
        /// Material Required
        /// </summary>
        public DataAttribute<string> MaterialReq
        {
            get
            {
                return m_materialReq;
            }

            set
            {
                m_materialReq = value;
            }

        }

        /// <summary>
        /// Material Offered
        /// </summary>
        public DataAttribute<string> MaterialOff
        {
            get
            {
                return m_materialOff;
            }

            set
            {
                m_materialOff = value;
            }

        }

        /// <summary>
        /// Fatigue life
        /// </summary>
        public NDataAttribute<int> FatigueLife
        {
            get
            {
                return m_fatigueLife;
            }

            set
            {
                m_fatigueLife = value;
            }

        }

        /// <summary>
        /// Buckling Ratio
        /// </summary>
        public NDataAttribute<double> BucklingRatio
        {
            get
            {
                return m_bucklingRatio;
            }

            set
            {
                m_bucklingRatio = value;
            }

        }

        /// <summary>
        /// Slenderness
        /// </summary>
        public DataAttribute<string> Slenderness
        {
            get
            {
                return m_slenderness;
            }

            set
            {
                m_slenderness = value;
            }

        }

        /// <summary>
        /// Local scantling results of a stiffener on a longitudinal corrugated bulkhead (cm3, mm):
        /// the plastic section moduli at the lower end (Zpt, with the plate at 0.8 of its
        /// thickness), at mid-span (Zpm) and at the lower end (Zpl), their ratio to the required
        /// one, the plate thicknesses used and the attached plate's Sma.
        /// </summary>
        public NDataAttribute<double> Zpt { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> Zpm { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> Zpl { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> ZptZpp { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> Tpt { get; set; } = new NDataAttribute<double>();
        public NDataAttribute<double> Tpt_mill { get; set; } = new NDataAttribute<double>();
        /// <summary>
        /// These seven are built with the parameterless NDataAttribute constructor, not through
        /// RegisterNewNullProperty, so this class gives them no name, validator, label or unit.
        /// </summary>
        public NDataAttribute<double> Sma { get; set; } = new NDataAttribute<double>();

        /// <summary>
        /// Corrosion Addition 
        /// </summary>
        public NDataAttribute<double> CorrosionAddition
        {
            get
            {
                return m_corrosionAddition;
            }

            set
            {
                m_corrosionAddition = value;
            }

        }

        /// <summary>
        /// There is no default; the value is null until assigned.
        /// </summary>
        public SectionalProperties StiffnrNetSectionalProperties
        {
            get
            {
                return m_stiffnrNetSectionalProperties;
            }

            set
            {
                m_stiffnrNetSectionalProperties = value;
            }

        }

        public SectionalProperties StiffnrGrossSectionalProperties
        {
            get
            {
                return m_stiffnrGrossSectionalProperties;
            }

            set
            {
                m_stiffnrGrossSectionalProperties = value;
            }


        }

        /// <summary>
        /// This is a read-only alias returning the same object as StiffenerIM. Both carry
        /// JsonIgnore, so Newtonsoft.Json never writes the intermediate results, and a deserialized
        /// stiffener has them null from the constructor.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public StiffenerIntermediate Intermediate => StiffenerIM;
        [JsonIgnore()]
        public StiffenerIntermediate StiffenerIM
        {
            get
            {
                return m_stiffenerIM;
            }

            set
            {
                m_stiffenerIM = value;
            }

        }

        public NDataAttribute<bool> IsAssessmentFailed
        {
            get
            {
                return m_IsAssessmentFailed;
            }
            set
            {
                m_IsAssessmentFailed = value;
            }
        }


        /// <summary>
        /// Changed only by assignment. Unlike the three shear flows below, it has no Set method.
        /// </summary>
        public double DeterminateShearFlow
        {
            get { return m_determinateShearFlow; }
            set { m_determinateShearFlow = value; }
        }

        public double DSFExcludingStfnr
        {
            get { return m_dSFExcludingStfnr; }
            set { m_dSFExcludingStfnr = value; }
        }

        public double DSFWithStfnr
        {
            get { return m_dSFWithStfnr; }
            set { m_dSFWithStfnr = value; }
        }

        public double MeanShearFlow
        {
            get { return m_meanShearFlow; }
            set { m_meanShearFlow = value; }
        }

        // The setters the shear flow procedure calls (017 ShearFlowProcedure.CalcShearFlowAtStiffener).
        public void SetDeckShearFlowWithoutStiffener(double flow) { m_dSFExcludingStfnr = flow; }
        /// <summary>
        /// This and the neighbouring Set methods write the same fields as DSFExcludingStfnr,
        /// DSFWithStfnr and MeanShearFlow, so a value stored either way reads back through both.
        /// </summary>
        public void SetDeckShearFlowWithStiffener(double flow) { m_dSFWithStfnr = flow; }
        public void SetMeanShearFlow(double flow) { m_meanShearFlow = flow; }
        #endregion Properties
        /// <summary>
        /// It gives the plain int from StiffenerID. JsonIgnore keeps this copy out of the JSON, so
        /// the id is written only under StiffenerID.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public int Id => StiffenerID.Value;

        /// <summary>Offered net web thickness and flange breadth under the names the stiffener local scantling reads.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> TwIn => TwnetOff;
        /// <summary>
        /// Both aliases return the same attribute objects as TwnetOff and BfnetOff, so they always
        /// show the current offered values, and JsonIgnore keeps them from being written a second
        /// time.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Bf => BfnetOff;
        /// <summary>Offered web height and flange area of the profile (stiffener local scantling).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Hw { get; set; } = new NDataAttribute<double>(0.0);
        /// <summary>
        /// Hw and Af start at 0.0 and are never serialized. After a save and reload they read 0.0
        /// from the initializer until set again.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> Af { get; set; } = new NDataAttribute<double>(0.0);
    }
}
