using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// This class represents the BHD Frame Table.
    /// </summary>
    public class BHDFrameTableDHOT : BaseItem
    {
        #region Declarations
        private DataAttribute<int> m_AftPBHDFrameNo;
        private BHDFrameTable m_sideTank;
        private BHDFrameTable m_centreTank;
        #endregion

        #region Constructor
        /// <summary>
        /// BHDFrameTable Constructor.
        /// </summary>
        /// <summary>The centre tank table, as the web frame table names the girder bulkheads' table.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public BHDFrameTable BulkHead => CentreTank;

        public BHDFrameTableDHOT()
        {
            m_centreTank = null;
            m_sideTank = null;
            // The aft-peak frame number is the only registered attribute here; the two tank tables
            // are plain references and start as null.
            m_AftPBHDFrameNo = base.RegisterNewProperty<int>("AftPBHDFrameNo", ValidateData, "Aft Peak BHD FrameNo", true);
        }
        #endregion

        #region Public Properties
        #region AftPBHDFrameNo

        /// <summary>
        /// Get/Set AftPBHDFrameNo
        /// </summary>
        public DataAttribute<int> AftPBHDFrameNo
        {
            get
            {
                return m_AftPBHDFrameNo;
            }
            set
            {
                m_AftPBHDFrameNo = value;
                OnPropertyChanged("AftPBHDFrameNo");
            }
        }
        #endregion

        #region SideTank

        /// <summary>
        /// Get/Set SideTank
        /// </summary>
        public BHDFrameTable SideTank
        {
            get
            {
                return m_sideTank;
            }
            set
            {
                m_sideTank = value;
                // Replacing a tank table marks the form as changed, but changes inside the table
                // do not pass through this setter.
                IsDirty = true;
            }
        }
        #endregion

        #region CentreTank

        /// <summary>
        /// Get/Set CentreTank
        /// </summary>
        public BHDFrameTable CentreTank
        {
            get
            {
                return m_centreTank;
            }
            set
            {
                m_centreTank = value;
                IsDirty = true;
            }
        }
        #endregion
        #endregion

        /// <summary>The centre tanks' and the side tanks' tables (stiffener local scantling).</summary>
        [Newtonsoft.Json.JsonIgnore]
        public BHDFrameTable CargoHold => CentreTank;
        [Newtonsoft.Json.JsonIgnore]
        public BHDFrameTable PartialCargoHold => SideTank;
        /// <summary>The centre tanks and the side (port and starboard) tanks, as the compartment screen's hold list names them.</summary>
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable Lightship => CentreTank;
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable Dynamic => SideTank;
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable MAIN_DATA_TABLE => CentreTank;
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable ADDITIONAL_DATA_TABLE => SideTank;
        /// <summary>The centre tanks (their volume Vct) and the side tanks (Vst), as the minimum still water shear force reads them.</summary>
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable FrameInPuts => CentreTank;
        [Newtonsoft.Json.JsonIgnore] public BHDFrameTable CentreFrameInPuts => SideTank;
        /// <summary>The centre and side tank tables, as the bulkhead frame table's count warnings name them.</summary>
        [Newtonsoft.Json.JsonIgnore]
        public BHDFrameTable CentreTankFrame => CentreTank;
        [Newtonsoft.Json.JsonIgnore]
        public BHDFrameTable SideTankFrame => SideTank;
    }
}
