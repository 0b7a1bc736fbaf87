/*
 * Declares static lookup tables keyed by tuples of enumeration values and calls their initializer
 * methods from one static constructor.
 */
using System;
using System.Collections.Generic;

using LoadSetId = Csrs.Common.CommonEntities.Enumeration.EnumLoadSetId;
using ContentType = Csrs.Common.CommonEntities.Enumeration.ContentType;
using ShipType = Csrs.Common.CommonEntities.Enumeration.ShipType;
using ClassNotation = Csrs.Common.CommonEntities.Enumeration.EnumClassNotation;
using Csrs.Common.StructuralObjects;

namespace Csrs.RuleEngine
{
    public partial class DesignLoadSetFormula_Oct2011
    {
        /// <summary>
        /// Maps ship type, content type and class notation to a list of load set ids.
        /// </summary>
        static ConcurrentDecisionTable<Tuple<ShipType, ContentType, ClassNotation>, List<LoadSetId>> sm_loadSetApplicabilityDecTable;
        /// <summary>
        /// Maps load set id, ship type and class notation to one LoadSet entity.
        /// </summary>
        static ConcurrentDecisionTable<Tuple<LoadSetId, ShipType, ClassNotation>, Csrs.DataModel.Entities.LoadSet> sm_loadSetDecTable;

        /// <summary>
        /// Same key and value shapes as the pair above, held separately for Girder.
        /// </summary>
        static ConcurrentDecisionTable<Tuple<ShipType, ContentType, ClassNotation>, List<LoadSetId>> sm_loadSetApplicabilityDecTableGirder;
        static ConcurrentDecisionTable<Tuple<LoadSetId, ShipType, ClassNotation>, Csrs.DataModel.Entities.LoadSet> sm_loadSetDecTableGirder;

        /// <summary>
        /// Both tables map an ordered pair of content types to a bool.
        /// </summary>
        static ConcurrentDecisionTable<Tuple<ContentType, ContentType>, bool> sm_BCFD1FD2CheckTable;
        static ConcurrentDecisionTable<Tuple<ContentType, ContentType>, bool> sm_DHOTFD1FD2CheckTable;



        /// <summary>
        /// Runs once, before any static member is first used.
        /// </summary>
        static DesignLoadSetFormula_Oct2011()
        {
            initLoadSetApplicabilityDecTable();
            initLoadSetDecTable();
            initLoadSetApplicabilityDecTableGirder();
            initLoadSetDecTableGirder();
            initFD1FD2ApplicabilityDecTable();
        }
    }
}
