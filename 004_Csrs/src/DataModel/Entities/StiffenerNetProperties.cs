/*
 * Carries a stiffener's net section properties as plain values with no logic of its own. Every
 * property simply stores and returns what it is given, with no range or consistency checks, so
 * each numeric member reads 0 and ProfileName reads null until a caller assigns them. The sixteen
 * properties with explicit backing fields and the seven auto-properties behave alike.
 */
namespace Csrs.DataModel.Entities
{
    public class StiffenerNetProperties
    {

        #region Functions

        #endregion Functions

        #region Fields
        /// <summary>
        /// Some backing fields are named differently from their properties: m_Yofffset and
        /// m_Zofffset back Yoffset and Zoffset, m_Zxt backs ZTop, m_Zbt backs ZBtm, and m_WebArea
        /// backs Web_Area. Keep this mapping in mind when renaming.
        /// </summary>
        private double m_Area;
        private double m_I1;
        private double m_I2;
        private double m_I12;
        private double m_Yofffset;
        private double m_Zofffset;
        private double m_J;
        private double m_Dw;
        private string m_ProfileName;
        private double m_Corrosion;
        private double m_Zxt;
        private double m_Zbt;
        private double m_Yc;
        private double m_Xc;
        private double m_WebArea;
        private int m_Stiffener_prop_type;
        #endregion Fields

        #region Properties
        public double Area
        {
            get { return m_Area; }
            set { m_Area = value; }
        }
        public double I1
        {
            get { return m_I1; }
            set { m_I1 = value; }
        }
        public double I2
        {
            get { return m_I2; }
            set { m_I2 = value; }
        }
        public double I12
        {
            get { return m_I12; }
            set { m_I12 = value; }
        }
        public double Yoffset
        {
            get { return m_Yofffset; }
            set { m_Yofffset = value; }
        }
        public double Zoffset
        {
            get { return m_Zofffset; }
            set { m_Zofffset = value; }
        }
        public double J
        {
            get { return m_J; }
            set { m_J = value; }
        }
        public double DW
        {
            get { return m_Dw; }
            set { m_Dw = value; }
        }
        public string ProfileName
        {
            get { return m_ProfileName; }
            set { m_ProfileName = value; }
        }
        /// <summary>
        /// Stored as given; nothing in this class applies it to, or subtracts it from, the other
        /// values.
        /// </summary>
        public double Corrosion
        {
            get { return m_Corrosion; }
            set { m_Corrosion = value; }
        }
        public double ZTop
        {
            get { return m_Zxt; }
            set { m_Zxt = value; }
        }
        public double ZBtm
        {
            get { return m_Zbt; }
            set { m_Zbt = value; }
        }
        public double Yc
        {
            get { return m_Yc; }
            set { m_Yc = value; }
        }
        public double Xc
        {
            get { return m_Xc; }
            set { m_Xc = value; }
        }
        public double Web_Area
        {
            get { return m_WebArea; }
            set { m_WebArea = value; }
        }
        /// <summary>
        /// Stored as a plain int; nothing here restricts which values are allowed.
        /// </summary>
        public int Stiffener_prop_type
        {
            get { return m_Stiffener_prop_type; }
            set { m_Stiffener_prop_type = value; }
        }
        #endregion Properties

        /// <summary>
        /// The polar moment, warping constant, the section modulus about z, the neutral axis distances
        /// from the attached plate and from the flange, the reduced web height and Powers, as the net
        /// property calculation (005 StiffenerNetPropertyCalculator) fills them.
        /// </summary>
        public double Ipn { get; set; }
        /// <summary>
        /// These are auto-properties like Ipn above, with no backing fields, and they start at 0
        /// like the rest.
        /// </summary>
        public double Iwn { get; set; }
        public double SMzz { get; set; }
        public double ZLna { get; set; }
        public double ZLnf { get; set; }
        public double HW_red { get; set; }
        public double Powers { get; set; }
    }
}
