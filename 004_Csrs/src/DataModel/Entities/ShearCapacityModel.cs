/*
 * Carries the shear capacity results for the web plating of a longitudinal bulkhead as seven
 * NDataAttribute<double> values, each registered with the base under a name with the unit "N/mm".
 * It also holds two boolean check flags and two string detail attributes, which are built directly
 * and not registered. Expression-bodied aliases at the end return the same attribute objects under
 * a second set of names. Those aliases are marked JsonIgnore, so each value is serialized only
 * under its original property name.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    ///     For ShearCapacities on the way of web plating of longitudinal bulkhead
    /// </summary>
    public class ShearCapacityModel : BaseItem
    {
        private NDataAttribute<double> m_qswPos;
        private NDataAttribute<double> m_qwvNeg;
        private NDataAttribute<double> m_qwvPos;
        private NDataAttribute<double> m_minQr;
        private NDataAttribute<double> m_qswNeg;
        private NDataAttribute<double> m_qrToQwvPos;
        private NDataAttribute<double> m_qrToQwvNeg;
        /// <summary>
        /// The two check flags are constructed with false instead of being registered, so unlike
        /// the seven values above they get no name, label, unit or ValidateData callback.
        /// </summary>
        private DataAttribute<bool> m_qrToQwvPosCheck;
        private DataAttribute<bool> m_qrToQwvNegCheck;

        /// <summary>
        ///     Constructor
        /// </summary>
        public ShearCapacityModel()
        {
            // This call, and the two QrToQwv calls below it, pass the mandatory flag, unit and
            // input type by position, while their neighbours pass the same values by name.
            m_minQr = RegisterNewNullProperty<double>("MinQr", ValidateData, "Min Qr", true, "N/mm", EnumInputType.Input);
            m_qswNeg = RegisterNewNullProperty<double>("QswNeg", ValidateData, "Qsw Neg", isMandatory: true, unit: "N/mm", inputType: EnumInputType.Input);
            m_qwvPos = RegisterNewNullProperty<double>("QwvPos", ValidateData, "Qwv Pos", isMandatory: true, unit: "N/mm", inputType: EnumInputType.Input);
            m_qwvNeg = RegisterNewNullProperty<double>("QwvNeg", ValidateData, "Qwv Neg", isMandatory: true, unit: "N/mm", inputType: EnumInputType.Input);
            m_qswPos = RegisterNewNullProperty<double>("QswPos", ValidateData, "Qsw Pos", isMandatory: true, unit: "N/mm", inputType: EnumInputType.Input);
            m_qrToQwvPos = RegisterNewNullProperty<double>("QrToQwvPos", ValidateData, "QrToQwv Pos", true, "N/mm", EnumInputType.Input);
            m_qrToQwvNeg = RegisterNewNullProperty<double>("QrToQwvNeg", ValidateData, "QrToQwv Neg", true, "N/mm", EnumInputType.Input);
            m_qrToQwvPosCheck = new DataAttribute<bool>(false);
            m_qrToQwvNegCheck = new DataAttribute<bool>(false);
        }
        #region Properties

        public NDataAttribute<double> QswPos
        {
            get { return m_qswPos; }
            set { m_qswPos = value; }
        }

        public NDataAttribute<double> QwvNeg
        {
            get { return m_qwvNeg; }
            set { m_qwvNeg = value; }
        }

        public NDataAttribute<double> QwvPos
        {
            get { return m_qwvPos; }
            set { m_qwvPos = value; }
        }

        /// <summary>
        /// The alias QrMin reads this property on every call, so assigning a new attribute here
        /// also changes what QrMin returns. For example, after MinQr = a, QrMin returns a.
        /// </summary>
        public NDataAttribute<double> MinQr
        {
            get { return m_minQr; }
            set { m_minQr = value; }
        }

        public NDataAttribute<double> QswNeg
        {
            get { return m_qswNeg; }
            set { m_qswNeg = value; }
        }

        public NDataAttribute<double> QrToQwvPos
        {
            get { return m_qrToQwvPos; }
            set { m_qrToQwvPos = value; }
        }

        public NDataAttribute<double> QrToQwvNeg
        {
            get { return m_qrToQwvNeg; }
            set { m_qrToQwvNeg = value; }
        }

        public DataAttribute<bool> QrToQwvPosCheck
        {
            get { return m_qrToQwvPosCheck; }
            set { m_qrToQwvPosCheck = value; }
        }

        public DataAttribute<bool> QrToQwvNegCheck
        {
            get { return m_qrToQwvNegCheck; }
            set { m_qrToQwvNegCheck = value; }
        }
        #endregion

        // The names the shear flow calculator writes: the minimum shear capacity, the load-case
        // capacities (Qr-min less the wave shear force) and the calculation detail of each sign.
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> QrMin => MinQr;
        /// <summary>
        /// QLCsPos and QLCsNeg return the very objects behind QrToQwvPos and QrToQwvNeg, so a write
        /// through either name lands in the same attribute. JsonIgnore keeps Newtonsoft.Json from
        /// writing each value twice.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> QLCsPos => QrToQwvPos;
        [Newtonsoft.Json.JsonIgnore] public NDataAttribute<double> QLCsNeg => QrToQwvNeg;
        /// <summary>
        /// The two detail attributes have no JsonIgnore, so Newtonsoft.Json serializes them. Each
        /// starts as a DataAttribute&lt;string&gt; made by its parameterless constructor.
        /// </summary>
        public DataAttribute<string> CalculationDetailPos { get; set; } = new DataAttribute<string>();
        public DataAttribute<string> CalculationDetailNeg { get; set; } = new DataAttribute<string>();
    }
}
