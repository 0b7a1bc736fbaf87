/*
 * Holds the data of one bracket as a set of attribute objects registered with the BaseItem base
 * class, plus an optional wire model reference. The constructor registers each attribute under a
 * key and stores the returned object in its field. The properties then hand out or replace those
 * same objects, so callers read and write values through the attributes rather than through plain
 * fields.
 */
using System;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.ValidationRules;


namespace Csrs.DataModel.Entities
{
    public class Bracket : BaseItem
    {
        private NDataAttribute<int> m_profileID;
        private NDataAttribute<int> m_bracketID;
        private DataAttribute<String> m_profileName;
        private DataAttribute<bool> m_switch;
        private NDataAttribute<Int32> m_refSegmentIDStart;
        private NDataAttribute<Int32> m_refSegmentIDEnd;
        private NDataAttribute<double> m_radius;
        private WireModel m_openWire;

        public Bracket()
        {
            // Every attribute is registered with ValidateData, an empty fourth-to-last argument,
            // true and the Computed input type; only the key and value type differ, and each key
            // matches its property name exactly.
            m_profileID = RegisterNewNullProperty<int>("ProfileID", ValidateData, null, true, "", EnumInputType.Computed);
            m_bracketID = RegisterNewNullProperty<int>("BracketID", ValidateData, null, true, "", EnumInputType.Computed);
            m_profileName = RegisterNewProperty<String>("ProfileName", ValidateData, null, true, "", EnumInputType.Computed);
            m_switch = RegisterNewNullProperty<bool>("Switch", ValidateData, null, true, "", EnumInputType.Computed);
            m_refSegmentIDStart = RegisterNewNullProperty<int>("RefSegmentIDStart", ValidateData, null, true, "", EnumInputType.Computed);
            m_refSegmentIDEnd = RegisterNewNullProperty<Int32>("RefSegmentIDEnd", ValidateData, null, true, "", EnumInputType.Computed);
            m_radius = RegisterNewNullProperty<double>("Radius", ValidateData, null, true, "", EnumInputType.Computed);
            // OpenWire is not a registered attribute and starts as null, so code reading it must
            // check for null until a wire model has been assigned.
            m_openWire = null;
        }

        /// <summary>
        /// Each setter replaces the whole attribute object that the constructor registered, rather
        /// than changing the value held inside it.
        /// </summary>
        public NDataAttribute<Int32> ProfileID
        {
            set { this.m_profileID = value; }
            get { return this.m_profileID; }
        }

        public NDataAttribute<Int32> BracketID
        {
            set { this.m_bracketID = value; }
            get { return this.m_bracketID; }
        }

        public DataAttribute<String> ProfileName
        {
            set { this.m_profileName = value; }
            get { return this.m_profileName; }
        }

        public DataAttribute<bool> Switch
        {
            set { this.m_switch = value; }
            get { return this.m_switch; }
        }

        public NDataAttribute<Int32> RefSegmentIDStart
        {
            set { this.m_refSegmentIDStart = value; }
            get { return this.m_refSegmentIDStart; }
        }

        public NDataAttribute<Int32> RefSegmentIDEnd
        {
            set { this.m_refSegmentIDEnd = value; }
            get { return this.m_refSegmentIDEnd; }
        }

        public NDataAttribute<double> Radius
        {
            set { this.m_radius = value; }
            get { return this.m_radius; }
        }

        public WireModel OpenWire
        {
            set { this.m_openWire = value; }
            get { return this.m_openWire; }
        }
    }
}
