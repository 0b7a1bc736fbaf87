/*
 * Holds the plate thickness results of one strake. These cover required and offered net and gross
 * thicknesses, the thickness needed for slenderness and for shear, and two corrosion additions,
 * each with the content type of its side. It also holds the buckling ratio, material and effective
 * thicknesses. The constructor registers these as attributes on the BaseItem base, with the shared
 * ValidateData callback, labels and mm units, and sets IsCorrodedAssessment to true. The sectional
 * properties and the collection of intermediate results stay null until assigned. A block of
 * read-only members at the end returns attribute values under the names the hull girder ultimate
 * strength code reads.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using Csrs.Common.StructuralObjects;
using Newtonsoft.Json;

namespace Csrs.DataModel.Entities
{
    public class LSStrake : BaseItem
    {
        #region Local Variables

        NDataAttribute<int> m_strakeID;
        NDataAttribute<double> m_tnetReq;
        NDataAttribute<double> m_tnetOff;
        NDataAttribute<double> m_tgrsReq;
        NDataAttribute<double> m_tgrsOff;
        NDataAttribute<double> m_tslen;
        DataAttribute<string> m_materialReq;
        NDataAttribute<double> m_bucklingRatio;
        DataAttribute<string> m_slenderness;
        NDataAttribute<double> m_corrosionAddition;
        NDataAttribute<double> m_tc1;
        NDataAttribute<double> m_tc2;
        NDataAttribute<double> m_minThickness;
        /// <summary>
        /// A strake keeps its intermediate results as a collection, whereas a stiffener holds a
        /// single StiffenerIntermediate.
        /// </summary>
        ObservableCollectionExtention<StrakeIntermediate> m_strakeIntermediate;
        NDataAttribute<bool> m_IsAssessmentFailed;
        NDataAttribute<double> m_tshr_n50;
        /// <summary>
        /// A plain bool, not registered as an attribute; it is false until IsEPPNearBilgeTreq is
        /// set.
        /// </summary>
        bool m_IsEppTreq;
        NDataAttribute<ContentType> m_tc1ContentType;
        NDataAttribute<ContentType> m_tc2ContentType;
        SectionalProperties m_strakeGrossSectionalProperties;
        SectionalProperties m_strakeNetSectionalProperties;
        NDataAttribute<double> m_effectiveGrossT;
        NDataAttribute<double> m_effectiveNetT;
        #endregion Local Variables

        #region Constructor

        /// <summary>
        /// Thicknesses and corrosion additions are held in mm. MinThickness, EffectiveGrossT and
        /// EffectiveNetT are registered with only a name and the validator, so they carry no label
        /// or unit.
        /// </summary>
        public LSStrake()
        {
            // Every value here is registered with RegisterNewNullProperty except MaterialReq and
            // Slenderness, which are string attributes made by RegisterNewProperty.
            m_strakeID = RegisterNewNullProperty<int>("StrakeID", ValidateData, "Strake ID");
            m_tnetReq = RegisterNewNullProperty<double>("TnetReq", ValidateData, "T_net Required", "mm");
            m_tnetOff = RegisterNewNullProperty<double>("TnetOff", ValidateData, "T_net Offered", "mm");
            m_tgrsReq = RegisterNewNullProperty<double>("TgrsReq", ValidateData, "T_gross Required", "mm");
            m_tgrsOff = RegisterNewNullProperty<double>("TgrsOff", ValidateData, "T_gross Offered", "mm");
            m_materialReq = RegisterNewProperty<string>("MaterialReq", ValidateData, "Material Required");

            m_bucklingRatio = RegisterNewNullProperty<double>("BucklingRatio", ValidateData, "Buckling Ratio");
            m_slenderness = RegisterNewProperty<string>("Slenderness", ValidateData, "Slenderness");
            m_corrosionAddition = RegisterNewNullProperty<double>("CorrosionAddition", ValidateData, "Corrosion addition", "mm");
            // Tc1 and Tc2 each pair with the content type registered below for the same side:
            // Tc1ContentType and Tc2ContentType.
            m_tc1 = RegisterNewNullProperty<double>("Tc1", ValidateData, "Corrosion addition, tc1", "mm");
            m_tc2 = RegisterNewNullProperty<double>("Tc2", ValidateData, "Corrosion addition, tc2", "mm");
            m_corrosionAddition = RegisterNewNullProperty<double>("CorrosionAddition", ValidateData, "Corrosion Addition", "mm");
            m_minThickness = RegisterNewNullProperty<double>("MinThickness", ValidateData);
            m_tslen = RegisterNewNullProperty<double>("Tslen", ValidateData, "Required net plate thickness (Stiffness and proportions) due to Slenderness", "mm");
            // The content types take "-" as their unit because they hold ContentType enum values,
            // not measurements.
            m_tc1ContentType = RegisterNewNullProperty<ContentType>("Tc1ContentType", ValidateData, "Content type", "-");
            m_tc2ContentType = RegisterNewNullProperty<ContentType>("Tc2ContentType", ValidateData, "Content type", "-");
            m_IsAssessmentFailed = RegisterNewNullProperty<bool>("IsAssessmentFailed", ValidateData, "Select", true);
            IsCorrodedAssessment = true;
            m_effectiveGrossT = RegisterNewNullProperty<double>("EffectiveGrossT", ValidateData);
            m_effectiveNetT = RegisterNewNullProperty<double>("EffectiveNetT", ValidateData);
            m_tshr_n50 = RegisterNewNullProperty<double>("T_shrn50", ValidateData, "Required net thickness due to shear requirement, t-shear", "mm");

            // The intermediate collection and both sectional property sets start null, so any code
            // reading them must check first.
            m_strakeIntermediate = null;
            m_strakeGrossSectionalProperties = null;
            m_strakeNetSectionalProperties = null;
        }
        #endregion Constructor

        #region Properties

        /// <summary>
        /// StrakeID
        /// </summary>
        public NDataAttribute<int> StrakeID
        {
            // Every id alias at the end of the class (ID, Id, __id, StrakeId) reads this
            // attribute's Value.
            get
            {
                return m_strakeID;
            }

            set
            {
                m_strakeID = value;
            }
        }

        /// <summary>
        /// T_net Required
        /// </summary>
        public NDataAttribute<double> TnetReq
        {
            get
            {
                return m_tnetReq;
            }

            set
            {
                m_tnetReq = value;
            }

        }

        /// <summary>
        /// T_net Offered
        /// </summary>
        public NDataAttribute<double> TnetOff
        {
            // tnet reads this offered net thickness.
            get
            {
                return m_tnetOff;
            }

            set
            {
                m_tnetOff = value;
            }

        }

        /// <summary>
        /// T_gross Required
        /// </summary>
        public NDataAttribute<double> TgrsReq
        {
            get
            {
                return m_tgrsReq;
            }

            set
            {
                m_tgrsReq = value;
            }

        }

        /// <summary>
        /// T_gross Offered
        /// </summary>
        public NDataAttribute<double> TgrsOff
        {
            // Thickness and ActualThickness() both read this offered gross value.
            get
            {
                return m_tgrsOff;
            }

            set
            {
                m_tgrsOff = value;
            }

        }

        /// <summary>
        /// Tslen
        /// </summary>
        public NDataAttribute<double> Tslen
        {
            get
            {
                return m_tslen;
            }

            set
            {
                m_tslen = value;
            }

        }

        /// <summary>
        /// Material required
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
        /// Corrosion Addition t_shr_Add_new
        /// </summary>
        public NDataAttribute<double> CorrosionAddition
        {
            // __gamma_UC_EPP reads this attribute's Value.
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
        /// T_c1, t_Add due to CSR-Bulk
        /// </summary>
        public NDataAttribute<double> Tc1
        {
            // tCorr1 reads this attribute's Value.
            get
            {
                return m_tc1;
            }

            set
            {
                m_tc1 = value;
            }

        }

        /// <summary>
        /// T_c2,  = t_Add due to CSR-Edge
        /// </summary>
        public NDataAttribute<double> Tc2
        {
            get
            {
                return m_tc2;
            }

            set
            {
                m_tc2 = value;
            }

        }

        public NDataAttribute<double> MinThickness
        {
            get
            {
                return m_minThickness;
            }
            set
            {
                m_minThickness = value;
            }
        }

        /// <summary>
        /// JsonIgnore leaves the collection out of the JSON, so a deserialized strake has it null
        /// until it is reassigned.
        /// </summary>
        [JsonIgnore()]
        public ObservableCollectionExtention<StrakeIntermediate> StrakeIM
        {
            get
            {
                return m_strakeIntermediate;
            }

            set
            {
                m_strakeIntermediate = value;
            }

        }

        /// <summary>
        /// True when the strake is assessed with corrosion deducted (net scantlings); every new strake starts so.
        /// </summary>
        public bool IsCorrodedAssessment { get; set; }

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
        /// Corrosion Addition Buckling t_shr_n50_new
        /// </summary>
        public NDataAttribute<double> T_shrn50
        {
            get
            {
                return m_tshr_n50;
            }

            set
            {
                m_tshr_n50 = value;
            }

        }

        /// <summary>
        /// It is backed by the unregistered bool m_IsEppTreq, so this flag is not passed through
        /// ValidateData and has no label.
        /// </summary>
        public bool IsEPPNearBilgeTreq
        {
            get
            {
                return m_IsEppTreq;
            }
            set
            {
                m_IsEppTreq = value; ;
            }
        }

        /// <summary>The content types of the strake's two sides (tc1, tc2), as the corrosion tree names them.</summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<ContentType> ContentType => Tc1ContentType;
        /// <summary>
        /// ContentType and DryCoatingZone return the same attributes as Tc1ContentType and
        /// TC2ContentType. Being JsonIgnore'd, each content type is written only once, under the
        /// full property name.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<ContentType> DryCoatingZone => TC2ContentType;
        public NDataAttribute<ContentType> Tc1ContentType
        {
            // ContentType returns this same attribute, so replacing it here also changes
            // ContentType.
            get
            {
                return m_tc1ContentType;
            }
            set
            {
                m_tc1ContentType = value;
            }
        }

        public NDataAttribute<ContentType> TC2ContentType
        {
            get
            {
                return m_tc2ContentType;
            }
            set
            {
                m_tc2ContentType = value;
            }
        }

        /// <summary>
        /// There is no default; the value is null until assigned.
        /// </summary>
        public SectionalProperties StrakeNetSectionalProperties
        {
            get
            {
                return m_strakeNetSectionalProperties;
            }

            set
            {
                m_strakeNetSectionalProperties = value;
            }

        }

        public SectionalProperties StrakeGrossSectionalProperties
        {
            get
            {
                return m_strakeGrossSectionalProperties;
            }

            set
            {
                m_strakeGrossSectionalProperties = value;
            }

        }

        public NDataAttribute<double> EffectiveGrossT
        {
            get
            {
                return m_effectiveGrossT;
            }

            set
            {
                m_effectiveGrossT = value;
            }
        }

        public NDataAttribute<double> EffectiveNetT
        {
            get
            {
                return m_effectiveNetT;
            }

            set
            {
                m_effectiveNetT = value;
            }
        }

        #endregion Properties


        // The names the hull girder ultimate strength pieces (017) read a strake's result under.
        [JsonIgnore] public int ID => StrakeID.Value;
        /// <summary>
        /// ID, Id, __id and StrakeId all return the same StrakeID.Value and differ only in the
        /// spelling a caller uses.
        /// </summary>
        [JsonIgnore] public int Id => StrakeID.Value;
        [JsonIgnore] public int __id => StrakeID.Value;
        /// <summary>
        /// Thickness and ActualThickness() give the offered gross thickness TgrsOff, not the net
        /// one; tnet below gives the offered net thickness.
        /// </summary>
        [JsonIgnore] public double Thickness => TgrsOff.Value;
        public double ActualThickness() => TgrsOff.Value;
        /// <summary>
        /// Returns the value of CorrosionAddition under this name.
        /// </summary>
        [JsonIgnore] public double __gamma_UC_EPP => CorrosionAddition.Value;
        [JsonIgnore] public int StrakeId => StrakeID.Value;
        /// <summary>
        /// tnet and tCorr1 return the TnetOff and Tc1 values typed as double?.
        /// </summary>
        [JsonIgnore] public double? tnet => TnetOff.Value;
        [JsonIgnore] public double? tCorr1 => Tc1.Value;
    }
}
