/*
 * Element attribute report options. They hold attribute flags per group and text per group, both
 * keyed by integer id, plus a list of ids. The constructor creates all three empty, so callers can
 * add entries without null checks.
 */
using System;
using System.Collections.Generic;

namespace Csrs.DataModel.Entities
{
    [Serializable]
    public class ReportElemAttributeOptions : ReportBaseModel
    {
        public ReportElemAttributeOptions()
        {
            GroupAttributeOptions = new Dictionary<int, ReportEleAttrOptionsPerGroup>();
            GroupAllAttributeOptions = new Dictionary<int, string>();
            ReportExsists = new List<int>();
        }

        public IDictionary<int, ReportEleAttrOptionsPerGroup> GroupAttributeOptions { get; set; }

        public IDictionary<int, string> GroupAllAttributeOptions { get; set; }

        public List<int> ReportExsists { get; set; }
    }

    /// <summary>
    /// Flags for one group naming which plate and stiffener attributes the report shows; as public
    /// fields they start false.
    /// </summary>
    [Serializable]
    public class ReportEleAttrOptionsPerGroup
    {
        public bool NetThickness;
        public bool GrossThickness;
        public bool CorrosionAddition;
        public bool PltMaterialType;
        public bool PltPYUSFs;
        public bool PltPYUSFsd;
        public bool ShrStrsCrctnFac;
        public bool StfCorrAdd;
        public bool StfMaterialType;
        public bool StfPYUSFs;
        public bool StfPYUSFsd;
        public bool StfProfile;
    }
}
