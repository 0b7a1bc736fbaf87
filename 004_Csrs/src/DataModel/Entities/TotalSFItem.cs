/*
 * Holds one set of hull girder shear forces in kN, positive and negative, each with still water,
 * wave and total values, together with the distribution factors and coefficients stored beside
 * them. The six forces are nullable attributes created through RegisterNewNullProperty with
 * ValidateData. The factors are plain attributes built directly with the value 0. Several
 * JsonIgnore properties return these same attribute objects under other names, so reading or
 * writing through an alias acts on the stored attribute, and serialization carries each value
 * once.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    public class TotalSFItem : BaseItem
    {
        /// <summary>
        /// The force fields are NDataAttribute and may hold no value; the factors from m_fqPos on
        /// are DataAttribute&lt;double&gt; and always hold a number.
        /// </summary>
        private NDataAttribute<double> m_qswFPos;
        private NDataAttribute<double> m_qwvFPos;
        private NDataAttribute<double> m_qTotalPos;
        private NDataAttribute<double> m_qswFNeg;
        private NDataAttribute<double> m_qwvFNeg;
        private NDataAttribute<double> m_qTotalNeg;
        private DataAttribute<double> m_fqPos;
        private DataAttribute<double> m_fqNeg;
        private DataAttribute<double> m_fnlHog;
        private DataAttribute<double> m_fnlSag;
        private DataAttribute<double> m_fp;
        private DataAttribute<double> m_cw;

        public TotalSFItem()
        {
            ModelType = EnumModelType.SDS;
            // Each call passes the name string, the shared validator, a description and the unit,
            // and each name string matches the public property that exposes the field.
            m_qswFPos = RegisterNewNullProperty<double>("QswFPos", ValidateData, "Permissible Bending Moment Positive", "kN", EnumInputType.OtherInput);
            m_qwvFPos = RegisterNewNullProperty<double>("QwvFPos", ValidateData, "Vertical Wave Bending Moment Positive", "kN", EnumInputType.OtherInput);
            m_qTotalPos = RegisterNewNullProperty<double>("QTotalPos", ValidateData, "Total Bending Moment Positive", "kN", EnumInputType.OtherInput);

            m_qswFNeg = RegisterNewNullProperty<double>("QswFNeg", ValidateData, "Permissible Bending Moment Negative", "kN", EnumInputType.OtherInput);
            m_qwvFNeg = RegisterNewNullProperty<double>("QwvFNeg", ValidateData, "Vertical Wave Bending Moment Negative", "kN", EnumInputType.OtherInput);
            m_qTotalNeg = RegisterNewNullProperty<double>("QTotalNeg", ValidateData, "Total Bending Moment Negative", "kN", EnumInputType.OtherInput);

            // These are built with the DataAttribute constructor, bypassing RegisterNewProperty,
            // so no ValidateData is attached here. They start at 0 until something sets Value, so
            // a 0 read here can mean either unset or a true zero.
            m_fqPos = new DataAttribute<double>(0, "Distribution factor along the ship length, fq-pos", "-");
            m_fqNeg = new DataAttribute<double>(0, "Distribution factor along the ship length, fq-neg ", "-");

            m_fnlHog = new DataAttribute<double>(0, "Coefficient, fnl-vh", "-");
            m_fnlSag = new DataAttribute<double>(0, "Coefficient, fnl-vs","-");

            m_fp = new DataAttribute<double>(0, "Coefficient, fp", "-");

            m_cw = new DataAttribute<double>(0, "Wave coefficient, Cw", "-");
        }

        /// <summary>
        /// Setters replace the attribute object. Aliases such as QswPos and ShearForceCapability
        /// read these properties on each call, so they follow the new object.
        /// </summary>
        public NDataAttribute<double> QswFPos { get => m_qswFPos; set => m_qswFPos = value; }
        public NDataAttribute<double> QwvFPos { get => m_qwvFPos; set => m_qwvFPos = value; }
        public NDataAttribute<double> QTotalPos { get => m_qTotalPos; set => m_qTotalPos = value; }
        public NDataAttribute<double> QswFNeg { get => m_qswFNeg; set => m_qswFNeg = value; }
        public NDataAttribute<double> QwvFNeg { get => m_qwvFNeg; set => m_qwvFNeg = value; }
        public NDataAttribute<double> QTotalNeg { get => m_qTotalNeg; set => m_qTotalNeg = value; }
        /// <summary>The shear force view model's names (BasicData) of the still water and wave shear forces.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> QswPos => QswFPos;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> QwvPos => QwvFPos;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> QswNeg => QswFNeg;
        [Newtonsoft.Json.JsonIgnore]
        public NDataAttribute<double> QwvNeg => QwvFNeg;
        public DataAttribute<double> FqNeg { get => m_fqNeg; set => m_fqNeg = value; }
        public DataAttribute<double> FqPos { get => m_fqPos; set => m_fqPos = value; }
        public DataAttribute<double> FnlHog { get => m_fnlHog; set => m_fnlHog = value; }
        public DataAttribute<double> FnlSag { get => m_fnlSag; set => m_fnlSag = value; }
        public DataAttribute<double> Fp { get => m_fp; set => m_fp = value; }
        public DataAttribute<double> Cw { get => m_cw; set => m_cw = value; }
        // The names of the shear flow calculator's wave shear force report (CSR Pt 1 Ch 4 Sec 4 [3.2.1]):
        // Qwv-pos/neg, the distribution factors fq-pos/neg, fp and Cw; LFactor and CF stand for the rule length and
        // block coefficient terms of fq.
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> ShearForceCapability => QwvFPos;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> ShearForceCapabilityNeg => QwvFNeg;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> WvcF => FqPos;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> WvsF => FqNeg;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> NPrime => Fp;
        [Newtonsoft.Json.JsonIgnore] public DataAttribute<double> CWave => Cw;
        /// <summary>
        /// LFactor and CF are auto-properties with their own zero-valued attributes rather than
        /// aliases, and unlike the alias block above them they carry no JsonIgnore.
        /// </summary>
        public DataAttribute<double> LFactor { get; set; } = new DataAttribute<double>(0, "Rule length term of fq", "-");
        public DataAttribute<double> CF { get; set; } = new DataAttribute<double>(0, "Block coefficient term of fq", "-");
    }
}
