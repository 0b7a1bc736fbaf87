/*
 * Holds one row of read-only sectional values for a single strake: an integer identifier plus
 * seven nullable doubles, each held in a wrapper object created in the constructor. The
 * constructor registers every wrapper through the base item with a key, the shared ValidateData
 * callback, a display label, a unit string and the ReadOnlyText input type. The properties then
 * return those same wrapper objects.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    public class HGSStrakeSectionalProperties: BaseItem
    {
        #region private data member
        /// <summary>
        /// Only the identifier uses DataAttribute and the non-null registration call. The seven
        /// measures below use NDataAttribute through RegisterNewNullProperty.
        /// </summary>
        private DataAttribute<int> m_strakeID;
        private NDataAttribute<double> m_tNetEffective;
        private NDataAttribute<double> m_length;
        private NDataAttribute<double> m_effNetArea;
        private NDataAttribute<double> m_syN50;
        private NDataAttribute<double> m_iyN50;
        private NDataAttribute<double> m_cz;
        private NDataAttribute<double> m_netThickness;

        #endregion

        #region constructor/destructor
        public HGSStrakeSectionalProperties()
        {
            // Each key string is spelled like the public property that returns its wrapper, and
            // the unit string travels with it. SyN50 carries "-" as its unit, while the others
            // carry m, m2 or m4.
            m_strakeID = this.RegisterNewProperty<int>("StrakeID", this.ValidateData, "Strake ID", false, null, EnumInputType.ReadOnlyText);
            m_tNetEffective = this.RegisterNewNullProperty<double>("TNetEffective", this.ValidateData, "T Net Effective", "m", EnumInputType.ReadOnlyText);
            m_length = this.RegisterNewNullProperty<double>("Length", this.ValidateData, "Length", "m", EnumInputType.ReadOnlyText);
            m_effNetArea = this.RegisterNewNullProperty<double>("EffNetArea", this.ValidateData, "Eff Net Area", "m2", EnumInputType.ReadOnlyText);
            m_syN50 = this.RegisterNewNullProperty<double>("SyN50", this.ValidateData, "Sy N50", "-", EnumInputType.ReadOnlyText);
            m_iyN50 = this.RegisterNewNullProperty<double>("IyN50", this.ValidateData, "Iy N50", "m4", EnumInputType.ReadOnlyText);
            m_cz = this.RegisterNewNullProperty<double>("Cz", this.ValidateData, "C z", "m", EnumInputType.ReadOnlyText);
            m_netThickness = this.RegisterNewNullProperty<double>("NetThickness", this.ValidateData, "Net Thickness", "m", EnumInputType.ReadOnlyText);
        }
        #endregion

        #region public properties
        /// <summary>
        /// Setters replace the whole wrapper object, not the value inside it. Assigning here swaps
        /// out the instance the constructor's registration call returned, and code still holding
        /// the old wrapper keeps reading the old one.
        /// </summary>
        public DataAttribute<int> StrakeID
        {
            get => m_strakeID;
            set => m_strakeID = value;
        }
        public NDataAttribute<double> TNetEffective
        {
            get => m_tNetEffective;
            set => m_tNetEffective = value;
        }
        public NDataAttribute<double> Length
        {
            get => m_length;
            set => m_length = value;
        }
        public NDataAttribute<double> EffNetArea
        {
            get => m_effNetArea;
            set => m_effNetArea = value;
        }
        public NDataAttribute<double> SyN50
        {
            get => m_syN50;
            set => m_syN50 = value;
        }
        public NDataAttribute<double> IyN50
        {
            get => m_iyN50;
            set => m_iyN50 = value;
        }
        public NDataAttribute<double> Cz
        {
            get => m_cz;
            set => m_cz = value;
        }
        public NDataAttribute<double> NetThickness
        {
            get => m_netThickness;
            set => m_netThickness=value;
        }
        #endregion
    }
}
