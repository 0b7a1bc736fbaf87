/*
 * Declares the static lookup state of a partial class: two range-expression tables, two
 * linear-interpolation tables and four concurrent decision tables keyed by tuples. Being static,
 * all instances share one set.
 */
using System;

using Csrs.NonRuleCalculationsModule;
using Csrs.DataModelEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;

namespace Csrs.RuleEngine
{
    public partial class HullGirderLoadsFormula_July2012
    {
        //Range expression tables
        static NonRuleCalculationsModule.RangeExpressionTable<double, CwDelegate> sm_cwRangeExpTable;
        /// <summary>
        /// Keyed by double like the table above, but holds FqDelegate entries.
        /// </summary>
        static NonRuleCalculationsModule.RangeExpressionTable<double, FqDelegate> sm_fqRangeExpTable;

        //Linear interpolation tables
        private static NonRuleCalculationsModule.LinearInterpolation<double, XDelegate, YDelegate> sm_FswInterpolationTable;
        /// <summary>
        /// Shares the Fsw table's generic signature, so both use the same XDelegate and YDelegate
        /// types.
        /// </summary>
        private static NonRuleCalculationsModule.LinearInterpolation<double, XDelegate, YDelegate> sm_FmInterpolationTable;


        //Decision tables for Qsw-Min
        private static ConcurrentDecisionTable<Tuple<EnumDesignLoadScenario, int, bool>, QswMinDelegate> sm_QswMinDecTable;

        //Decision tables for Qsw
        private static ConcurrentDecisionTable<Tuple<ShipType, EnumDesignLoadScenario, bool>, QswPerDelegate> sm_QswPerDecTable;

        //Decision tables for L,T,C
        private static ConcurrentDecisionTable<Tuple<EnumDesignLoadScenario, EnumLoadCase>,QTotalDelagate > sm_QTotalDecTable = null;
        /// <summary>
        /// Uses the same tuple key and delegate type as the QTotal table; both stay null until
        /// assigned.
        /// </summary>
        private static ConcurrentDecisionTable<Tuple<EnumDesignLoadScenario, EnumLoadCase>,QTotalDelagate > sm_MTotalDecTable = null;

        /// <summary>
        /// Does no setup, so these static tables are not filled here.
        /// </summary>
        public HullGirderLoadsFormula_July2012()
        {
        }
    }
}
