/*
 * Defines what a structural member exposes to rule calculations, mostly wrapped in DataAttribute
 * or NDataAttribute, and how it is handed to an ADataModelRuleCalculator through Accept. It also
 * declares a rule engine status and the unit types.
 */
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities.Model.Stage2Model;

namespace Csrs.DataModel.Entities
{
    public interface IStructureType
    {
        /// <summary>
        /// MaterialID is the only read-only property here, so implementers set it themselves and
        /// callers cannot replace it.
        /// </summary>
        DataAttribute<int> MaterialID { get; }
        DataAttribute<int> SectionID { get; set; }
        DataAttribute<AssessmentType> CurrentAssessment { get; set; }
        Point3D Lcp { get; set; }
        int[] AttachedComparetments { get; set; }
        DataAttribute<StrakeTypes> MemberType { get; set; }
        DataAttribute<int> ID { get; set; }
        DataAttribute<bool> IsOuterShell { get; set; }
        DataAttribute<EnumExposedDeckLocation> DeckLocation { get; set; }
        DataAttribute<bool> IsStiffener { get; set; }
        List<IntermediateLoadSet> IntermediateLoadSetList { get; set; }
        NDataAttribute<double> BendingCapacity { get; set; }

        void Accept(ADataModelRuleCalculator calculator);
    }

    public enum RuleEngineStatus
    {
        IsNotEvaluated,
        IsEvaluated,
        IsDirty
    }

    /// <summary>
    /// Enumeration for the units type
    /// </summary>
    public enum UnitTypes
    {
        /// <summary>
        /// Only these three members get their own values: KNM is 0, KN is 1 and None is 2. The
        /// aliases below share them, so Force equals KN and Moment equals KNM.
        /// </summary>
        KNM,
        KN,
        None,
        // The hull girder loads screen's names of the units: force, force times length (moment),
        // none.
        F = KN, Force = KN, F_mult_M = KNM, Moment = KNM, Dimensionless = None
    }
}
