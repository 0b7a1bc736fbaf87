/*
 * Holds optional integer identifiers that together locate one modeling task, plus string constants
 * naming those properties. Only the first identifier is required when constructing; any identifier
 * left out stays null.
 */
namespace Csrs.DataModelEntities
{
    public class CsrsModelingTaskID
    {
        /// <summary>
        /// Every argument after the first defaults to null, so callers pass only the levels they
        /// know. JsonCsrsModelingTaskID is not set here and stays null until assigned.
        /// </summary>
        public CsrsModelingTaskID(int? iSecID, int? iGeomID = null,
    int? iNodeID = null, int? iStrakeId = null, int? iStraChildID = null, int? iStiffGID = null, int? iStiffID = null, int? iCompId = null)
        {
            SecID = iSecID;
            GeomID = iGeomID;
            NodeID = iNodeID;
            StrakeID = iStrakeId;
            StrakeChildID = iStraChildID;
            StiffGID = iStiffGID;
            StiffenerID = iStiffID;
            CompID = iCompId;
        }

        /// <summary>
        /// Each constant's value matches the name of a property below, including JsonCMTaskID for
        /// JsonCsrsModelingTaskID, so a property can be referred to by a string.
        /// </summary>
        public const string SecPropID = "SecID";
        public const string GeomPropID = "GeomID";
        public const string NodePropID = "NodeID";
        public const string StrakePropID = "StrakeID";
        public const string StrakeChildPropID = "StrakeChildID";
        public const string StiffGPropID = "StiffGID";
        public const string StiffenerPropID = "StiffenerID";
        public const string CompPropID = "CompID";
        public const string JsonCMTaskID = "JsonCsrsModelingTaskID";

        public int? SecID { get; set; }
        public int? GeomID { get; set; }
        public int? NodeID { get; set; }
        public int? StrakeID { get; set; }
        public int? StrakeChildID { get; set; }
        public int? StiffGID { get; set; }

        public int? StiffenerID { get; set; }
        public int? CompID { get; set; }

        public int? JsonCsrsModelingTaskID { get; set; }


    }
}
