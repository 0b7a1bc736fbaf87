using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using System;
using static Csrs.DataModelEntities.Model.ModelEnum;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// This class is used to store the analysis related information. 
    /// </summary>
    public class AnalysisInfo : BaseItem
    {
        #region Member Variables

        /// <summary>
        /// This member variable is to represent the analysis is required.
        /// </summary>
        private DataAttribute<Boolean> m_select;

        /// <summary>
        /// This member variable is to represent the requirement of the analysis.
        /// </summary>
        private DataAttribute<AnalysisType> m_requirement;

        /// <summary>
        /// This member variable is to represent the timestamp of the analysis.
        /// </summary>
        private DataAttribute<DateTime?> m_timeStamp;

        /// <summary>
        /// This member variable is to represent the status of the analysis.
        /// </summary>
        private DataAttribute<EnumAnalysisStatus> m_status;

        /// <summary>
        /// This member variable is to store end user error or warning messages.
        /// </summary>
        private DataAttribute<String> m_message;

        #endregion

        #region Constructor

        /// <summary>
        /// This function is the Ctor of the class.
        /// </summary>
        public AnalysisInfo()
        {
            // Each value is registered with the base item under the name of its public property,
            // so the nameof argument and the property name must stay in step. The third argument
            // is the display label for the attribute.
            m_select = RegisterNewProperty<Boolean>(nameof(Select), ValidateData, "Select");
            m_requirement = RegisterNewProperty<AnalysisType>(nameof(Requirement), ValidateData, "Requirement");
            // The time stamp is nullable, so an analysis that has not run yet can carry no time
            // rather than a default DateTime.
            m_timeStamp = RegisterNewProperty<DateTime?>(nameof(TimeStamp), ValidateData, "Time Stamp");
            m_status = RegisterNewProperty<EnumAnalysisStatus>(nameof(Status), ValidateData, "Status");
            // The message holds end-user error or warning text for this analysis. A validation
            // rule or the status can leave it empty, so readers should not assume it is set.
            m_message = RegisterNewProperty<String>(nameof(Message), ValidateData, "Message");
        }

        #endregion

        #region Methods

        #region Properties

        /// <summary>
        /// This property is to get or set the m_select.
        /// </summary>
        public DataAttribute<Boolean> Select
        {
            get { return m_select; }
            // Replacing the attribute object swaps out the instance that the constructor
            // registered. Code that holds the old instance will then read a different value than
            // this property returns.
            set { m_select = value; }
        }

        /// <summary>
        /// This property is to get or set the m_requirement.
        /// </summary>
        public DataAttribute<AnalysisType> Requirement
        {
            get { return m_requirement; }
            set { m_requirement = value; }
        }

        /// <summary>
        /// This property is to get or set the m_timeStamp.
        /// </summary>
        public DataAttribute<DateTime?> TimeStamp
        {
            get { return m_timeStamp; }
            set { m_timeStamp = value; }
        }

        /// <summary>
        /// This property is to get or set the m_status.
        /// </summary>
        public DataAttribute<EnumAnalysisStatus> Status
        {
            get { return m_status; }
            set { m_status = value; }
        }

        /// <summary>
        /// This property is to get or set the m_message.
        /// </summary>
        public DataAttribute<String> Message
        {
            get { return m_message; }
            set { m_message = value; }
        }

        #endregion

        #endregion
    }

}
