/*
 * Holds an opening as a registered ID and name attribute, an optional wire model and an array of
 * face plate IDs it refers to; the wire model and the array both start as null.
 */
using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;


namespace Csrs.DataModel.Entities
{
    public class Opening : BaseItem
    {
        private NDataAttribute<Int32> m_openingID;
        private DataAttribute<String> m_openingName;
        private WireModel m_openWire;
        private int[] m_refFacePlateIdList;

        public Opening()
        {
            m_openWire = null;
            m_openingID = base.RegisterNewNullProperty<Int32>("OpeningID", null, true,
                                                       null, EnumInputType.Computed);
            m_openingName = RegisterNewProperty<String>("OpeningName", null, true,
                                                      null, EnumInputType.Computed);
            // The getter returns this same array rather than a copy, so element changes made by a
            // caller are seen here; null means no face plates have been assigned yet.
            m_refFacePlateIdList = null;

        }

        public NDataAttribute<Int32> OpeningID
        {
            set { this.m_openingID = value; }
            get { return this.m_openingID; }
        }

        public DataAttribute<String> OpeningName
        {
            set { this.m_openingName = value; }
            get { return this.m_openingName; }
        }

        public WireModel OpenWire
        {
            set { this.m_openWire = value; }
            get { return this.m_openWire; }
        }

        public int[] RefFacePlateIdList
        {
            set { this.m_refFacePlateIdList = value; }
            get { return this.m_refFacePlateIdList; }
        }
    }
}
