using System;
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Hull girder results of a section.
    /// </summary>
    [Serializable]
    public class HullGirderResultsModel : BaseItem
    {
        /// <summary>
        /// Results at the location of the section's minimum and maximum hull girder values.
        /// </summary>
        public HGMinLocationResult HGMinLocation { get; set; }

        public HGMaxLocationResult HGMaxLocation { get; set; }

        /// <summary>
        /// The results of the hull girder bending assessment of the section.
        /// </summary>
        public HullGirderBM BendingAssessment { get; set; } = new HullGirderBM();
    }

    /// <summary>
    /// Hull girder results at one location: the section moduli at deck and bottom, the moments of
    /// inertia and the summed local plate and stiffener properties (written from the section
    /// modulus calculation, which fills them).
    /// </summary>
    [Serializable]
    public class HGMinLocationResult
    {
        public Dictionary<StructureType, HGSectionModulus> SectionModulus { get; set; } = new Dictionary<StructureType, HGSectionModulus>();

        public HGMomentOfInertia MomentOfInertia { get; set; } = new HGMomentOfInertia();

        public SectionalProperties LocalGrsStiffenerSectionProp { get; set; }

        public SectionalProperties LocalGrsStrakeSectionProp { get; set; }

        public SectionalProperties LocalNetStiffenerSectionProp { get; set; }

        public SectionalProperties LocalNetStrakeSectionProp { get; set; }
    }

    [Serializable]
    public class HGMaxLocationResult : HGMinLocationResult
    {
    }

    /// <summary>
    /// Gross and net vertical moments of inertia of the hull girder section (m4).
    /// </summary>
    [Serializable]
    public class HGMomentOfInertia
    {
        public DataAttribute<double> GrossIyy { get; set; } = new DataAttribute<double>();

        public DataAttribute<double> NetIyy { get; set; } = new DataAttribute<double>();
    }
}
