/*
 * Holds a TransWeb as one attribute registered under the key TranswebID, plus an optional wire
 * model that stays null until assigned.
 */
using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;


namespace Csrs.DataModel.Entities
{
    public class TransWeb : BaseItem
    {
        private NDataAttribute<int> m_transWebID;
        private WireModel m_openWire;

        public TransWeb()
        {
            m_openWire = null;
            // The key uses a lower-case w, matching the TranswebID property rather than the class
            // name.
            m_transWebID = base.RegisterNewNullProperty<Int32>("TranswebID", null, true,
                                                       null, EnumInputType.Computed);
        }

        public NDataAttribute<Int32> TranswebID
        {
            set { this.m_transWebID = value; }
            get { return this.m_transWebID; }
        }

        public WireModel OpenWire
        {
            set { this.m_openWire = value; }
            get { return this.m_openWire; }
        }
    }
}
