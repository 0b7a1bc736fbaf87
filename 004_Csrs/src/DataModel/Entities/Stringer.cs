/*
 * Holds one stringer's input values and computed results as attribute objects on a BaseItem. The
 * constructor registers the stringer ID, height above base, connection length and load breadth
 * with the base class. Each gets a property name, a display label and ValidateData, and the three
 * lengths also get an "mm" unit. Six further result values are plain attributes that start at 0.0,
 * are not registered and are marked to stay out of JSON. Alias properties at the end return these
 * same attribute objects under other names.
 */
using Csrs.Common.Base;
using Csrs.DataModel;
using Csrs.Common.CommonEntities.Enumeration;
using Newtonsoft.Json;
namespace Csrs.DataModel.Entities
{
    public class Stringer : BaseItem
    {
        /// <summary>
        /// The ID is registered in the constructor, but unlike the three lengths below, replacing
        /// it raises no change notification.
        /// </summary>
        private DataAttribute<int> m_stringerID;
        /// <summary>
        /// The lengths are created by RegisterNewNullProperty, so each can hold no value until one
        /// is given.
        /// </summary>
        private NDataAttribute<double> m_heightAboveBase;
        private NDataAttribute<double> m_ConnLength;
        private NDataAttribute<double> m_LoadBreadth;

        #region Local variables

        /// <summary>
        /// Visibility is kept as a string, not a bool. Its setter raises a change notification
        /// under IsStringerVisible.
        /// </summary>
        private string m_stringerVisibilty;
        #endregion


        /// <summary>
        /// These six results are built directly rather than registered, so they get no ValidateData
        /// callback, label or unit.
        /// </summary>
        [JsonIgnore]
        private DataAttribute<double> m_qStk;
        [JsonIgnore]
        private DataAttribute<double> m_hk;
        [JsonIgnore]
        private DataAttribute<double> m_hk1;

        [JsonIgnore]
        private DataAttribute<double> m_pstk;

        [JsonIgnore]
        private DataAttribute<double> m_fstk;
        [JsonIgnore]
        private DataAttribute<double> m_httk;

        public Stringer()
        {
            // The property names passed here match the strings the setters pass to
            // NotifyPropertyChanged, so renaming one means renaming the other.
            m_stringerID = RegisterNewProperty<int>("StringerID", ValidateData, "StringerID", true);
            m_heightAboveBase = RegisterNewNullProperty<double>("HeightAboveBase", ValidateData, "Height Above Base", true, "mm");
            m_ConnLength = RegisterNewNullProperty<double>("ConnLength", ValidateData, "Stringer Connection Length", true, "mm");
            m_LoadBreadth = RegisterNewNullProperty<double>("LoadBreadth", ValidateData, "Load Breadth Of Stringer", true, "mm");
            // The results start at 0.0, so they read as zero, not empty, until something assigns
            // them.
            m_qStk = new DataAttribute<double>(0.0);
            m_hk = new DataAttribute<double>(0.0);
            m_hk1 = new DataAttribute<double>(0.0);
            m_fstk = new DataAttribute<double>(0.0);
            m_pstk = new DataAttribute<double>(0.0);
            m_httk = new DataAttribute<double>(0.0);
        }
        public DataAttribute<int> StringerID
        {
            get { return m_stringerID; }
            set { m_stringerID = value; }
        }
        public NDataAttribute<double> HeightAboveBase
        {
            get { return m_heightAboveBase; }
            // Only replacing the whole attribute object goes through this setter and raises the
            // notification. Changing the value inside the current object does not.
            set
            {
                m_heightAboveBase = value;
                NotifyPropertyChanged("HeightAboveBase");
            }
        }
        public NDataAttribute<double> ConnLength
        {
            get { return m_ConnLength; }
            set
            {
                m_ConnLength = value;
                NotifyPropertyChanged("ConnLength");
            }
        }
        public NDataAttribute<double> LoadBreadth
        {
            get { return m_LoadBreadth; }
            set
            {
                m_LoadBreadth = value;
                NotifyPropertyChanged("LoadBreadth");
            }
        }
        [JsonIgnore]
        public string IsStringerVisible
        {
            get { return m_stringerVisibilty; }
            set
            {
                m_stringerVisibilty = value;
                NotifyPropertyChanged("IsStringerVisible");
            }
        }
        /// <summary>
        /// The result setters swap the attribute object without raising a change notification.
        /// </summary>
        [JsonIgnore]

        public DataAttribute<double> Hk
        {
            get { return m_hk; }
            set { m_hk = value; }
        }

        [JsonIgnore]

        public DataAttribute<double> QStk
        {
            get { return m_qStk; }
            set { m_qStk = value; }
        }

        [JsonIgnore]
        public DataAttribute<double> Hk1
        {
            get { return m_hk1; }
            set { m_hk1 = value; }
        }
        [JsonIgnore]
        public DataAttribute<double> Pstk
        {
            get { return m_pstk; }
            set { m_pstk = value; }
        }

        [JsonIgnore]

        public DataAttribute<double> Fstk
        {
            get { return m_fstk; }
            set { m_fstk = value; }
        }
        [JsonIgnore]

        public DataAttribute<double> Httk
        {
            get { return m_httk; }
            set { m_httk = value; }
        }
        /// <summary>
        /// The stringer's values under the names the hull girder shear assessment reads: its height
        /// above base (mm), load breadth, connection length (its span), the spans above and below it
        /// (Hk, Hk-1) and its shear load, force, pressure and load height.
        /// </summary>
        [JsonIgnore] public NDataAttribute<double> Height => HeightAboveBase;
        /// <summary>
        /// Each alias reads the backing field on every call, so after a setter swaps an attribute
        /// the alias returns the new object. Breadth and Bstk return the same object, as do Qstk
        /// and QStk.
        /// </summary>
        [JsonIgnore] public NDataAttribute<double> Breadth => LoadBreadth;
        [JsonIgnore] public NDataAttribute<double> Bstk => LoadBreadth;
        [JsonIgnore] public NDataAttribute<double> Lbstk => ConnLength;
        [JsonIgnore] public DataAttribute<double> Fwdstk => Hk;
        [JsonIgnore] public DataAttribute<double> Aftstk => Hk1;
        [JsonIgnore] public DataAttribute<double> Qstk => QStk;
        [JsonIgnore] public DataAttribute<double> Htstk => Httk;
    }
}
