using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Defines the Analysis Info Model
    /// </summary>
    public class TxAnalysisInfo : BaseItem
    {
        #region DATA MEMBERS

        /// <summary>
        /// Defines the selected analysis
        /// </summary>
        DataAttribute<bool> m_select;

        /// <summary>
        /// Defines the analysis requirement
        /// </summary>
        DataAttribute<StructureTypesEnum> m_requirement;

        /// <summary>
        /// Defines the Time stamp
        /// </summary>
        DataAttribute<DateTime?> m_timeStamp;

        /// <summary>
        /// Defines the Analysis status
        /// </summary>
        DataAttribute<EnumAnalysisStatus> m_status;

        /// <summary>
        /// Defines the message notification
        /// </summary>
        DataAttribute<string> m_message;

        #endregion
        #region CONSTRUCTOR

        /// <summary>
        /// Constructor
        /// </summary>
        public TxAnalysisInfo()
        {
            // Select is the only attribute given a trailing true argument; the other four are
            // registered without it.
            m_select = RegisterNewProperty<bool>("Select", null, "Select", true);
            m_requirement = RegisterNewProperty<StructureTypesEnum>("Requirement", null, "Requirement");
            // The time stamp is nullable, so a run that has never been done can carry no time at
            // all.
            m_timeStamp = RegisterNewProperty<DateTime?>("TimeStamp", null, "Time Stamp");
            m_status = RegisterNewProperty<EnumAnalysisStatus>("Status", null, "Status");
            // The registered names are the keys the base class reports changes under, so renaming
            // one here breaks anything bound to the old name.
            m_message = RegisterNewProperty<string>("Message", null, "Message");
        }

        #endregion

        #region PROPERTIES

        /// <summary>
        /// Gets or sets the Select attribute
        /// </summary>
        public DataAttribute<bool> Select
        {
            get { return m_select; }
            // Replacing an attribute object drops the one registered in the constructor, and views
            // bound to the old object stop getting updates.
            set { m_select = value; }
        }

        /// <summary>
        /// Gets or sets the Requirement attribute
        /// </summary>
        public DataAttribute<StructureTypesEnum> Requirement
        {
            get { return m_requirement; }
            set { m_requirement = value; }
        }

        /// <summary>
        /// Gets or sets the TimeStamp attribute
        /// </summary>
        public DataAttribute<DateTime?> TimeStamp
        {
            get { return m_timeStamp; }
            set { m_timeStamp = value; }
        }

        /// <summary>
        /// Gets or sets the Status attribute
        /// </summary>
        public DataAttribute<EnumAnalysisStatus> Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        /// <summary>
        /// Gets or sets the Message attribute
        /// </summary>
        public DataAttribute<string> Message
        {
            get { return m_message; }
            set { m_message = value; }
        }

        #endregion

    }
}
