/*
 * Describes one analysis run of a section: its id, four boolean flags named hull girder, local
 * scantling, ultimate strength and residual, the time of the last analysis and a message. Each
 * value is a data attribute registered with the BaseItem base, so reads and writes go through each
 * attribute's Value.
 */
using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;

namespace Csrs.DataModel.Entities
{
    public class RunSection : BaseItem
    {
        private DataAttribute<int> m_sectionID;
        public DataAttribute<int> SectionID
        {
            get { return m_sectionID; }
            set { m_sectionID = value; }
        }

        private DataAttribute<bool> m_hullGirder;
        public DataAttribute<bool> HullGirder
        {
            get { return m_hullGirder; }
            set { m_hullGirder = value; }
        }

        private DataAttribute<bool> m_localScantling;
        public DataAttribute<bool> LocalScantling
        {
            get { return m_localScantling; }
            set { m_localScantling = value; }
        }

        private DataAttribute<bool> m_ultimateStrength;
        public DataAttribute<bool> UltimateStrength
        {
            get { return m_ultimateStrength; }
            set { m_ultimateStrength = value; }
        }

        private DataAttribute<bool> m_residual;
        public DataAttribute<bool> Residual
        {
            get { return m_residual; }
            set { m_residual = value; }
        }

        /// <summary>
        /// A DateTime attribute, not nullable; it holds whatever the registration gives it until a
        /// caller sets it.
        /// </summary>
        private DataAttribute<DateTime> m_LastAnalysisTS;
        public DataAttribute<DateTime> LastAnalysisTS
        {
            get { return m_LastAnalysisTS; }
            set { m_LastAnalysisTS = value; }
        }
        
        private DataAttribute<string> m_message;

        public DataAttribute<string> Message
        {
            get { return m_message; }
            set { m_message = value; }
        }

        /// <summary>
        /// Each attribute is registered under its property name with ValidateData. All but
        /// SectionID also get a display caption, and none is given a unit.
        /// </summary>
        public RunSection()
        {
            m_sectionID = RegisterNewProperty<int>("SectionID", ValidateData);
            m_hullGirder = RegisterNewProperty<bool>("HullGirder", ValidateData, "Hull Girder");
            m_localScantling = RegisterNewProperty<bool>("LocalScantling", ValidateData, "Local Scantling");
            m_ultimateStrength = RegisterNewProperty<bool>("UltimateStrength", ValidateData, "Ultimate Strength");
            m_residual = RegisterNewProperty<bool>("Residual", ValidateData, "Residual");
            m_LastAnalysisTS = RegisterNewProperty<DateTime>("LastAnalysisTS", ValidateData, "Last Analysis Time Stamp");
            m_message = RegisterNewProperty<string>("Message", ValidateData, "Message");
        }
    }
}
