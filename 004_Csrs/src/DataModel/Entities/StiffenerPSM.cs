/*
 * Holds a stiffener PSM record: the constructor registers an ID and a name as attributes with
 * ValidateData and empty labels, while the end connection template ID is a plain enum field kept
 * outside that registration.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;
using System;

namespace Csrs.DataModel.Entities
{
    public class StiffenerPSM : BaseItem
    {
        private DataAttribute<Int32> m_PSMID;
        private DataAttribute<String> m_PSMName;
        /// <summary>
        /// Not registered, so it holds the enum's default value until EndConnTemplateID is set.
        /// </summary>
        private EnumRuleID m_endConnTempID;

        public StiffenerPSM() : base()
        {
            m_PSMID = RegisterNewProperty<Int32>(nameof(PSMID), ValidateData, "");
            m_PSMName = RegisterNewProperty<String>(nameof(PSMName), ValidateData, "");
        }

        public DataAttribute<Int32> PSMID 
        { 
            get => m_PSMID;
            set => m_PSMID = value;
        }

        public DataAttribute<String> PSMName
        {
            get => m_PSMName;
            set => m_PSMName = value;
        }
        /// <summary>
        /// rule computation ID.
        /// </summary>
        public EnumRuleID EndConnTemplateID
        {
            get => m_endConnTempID;
            set => m_endConnTempID = value;
        }
    }
}
