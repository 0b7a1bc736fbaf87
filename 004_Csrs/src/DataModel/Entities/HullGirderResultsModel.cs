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
        // The shear results (the panels' shear flows by distribution), as the hull girder shear assessment's panel calculator reads them.
        [Newtonsoft.Json.JsonIgnore] public HullGirderResultsModel ShearResults => this;
        [Newtonsoft.Json.JsonIgnore] public Dictionary<ShearDistributionType, Csrs.Common.StructuralObjects.ObservableCollectionExtention<ShearInformation>> Shears => ShearForceBendingMomentResult;
        // Members the modeler reads.
        /// <summary>The shear flows of the section's end-point positions by distribution (the shear flow procedure fills it, the cross-section viewport plots it).</summary>
        public Dictionary<ShearDistributionType, Csrs.Common.StructuralObjects.ObservableCollectionExtention<ShearInformation>> ShearForceBendingMomentResult { get; set; } = new Dictionary<ShearDistributionType, Csrs.Common.StructuralObjects.ObservableCollectionExtention<ShearInformation>>();
        /// <summary>The net sectional properties of the section's strakes for the hull girder shear (shear flow procedure).</summary>
        public HGShearSectionalProperties ShearSectionalProperties { get; set; } = new HGShearSectionalProperties();
        /// <summary>The shear force results the hull girder shear assessment fills (longitudinal bulkheads).</summary>
        public ShearForceResultsModel ShearForceResults { get; set; } = new ShearForceResultsModel();
        /// <summary>The vertical extents of the higher strength steels at deck and bottom, by row and structure (the bending view shades them).</summary>
        // The hull girder shear assessment's report tree (the shear flow calculator's).
        private ShearCalculationFactor m_calculationFactor;
        [Newtonsoft.Json.JsonIgnore] public ShearCalculationFactor CalculationFactor => m_calculationFactor ?? (m_calculationFactor = new ShearCalculationFactor(this));
        public Dictionary<Tuple<int, StructureType>, HTSMaterials> m_HTSMaterialMap { get; set; } = new Dictionary<Tuple<int, StructureType>, HTSMaterials>();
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

    /// <summary>A higher strength steel's vertical extent: from and to heights (m) and its material.</summary>
    [Serializable]
    public class HTSMaterials
    {
        public double m_DeckFromZ { get; set; }
        public double m_DeckToZ { get; set; }
        public string m_Type { get; set; }
    }
}
