/*
 * Carries a list of MasterFilteredPattern rows, a nested string map, and MaxPid, MaxLid,
 * UserMaxPid and UserMaxLid.
 */
using System.Collections.Generic;

namespace Csrs.DataModelEntities.Model
{
    public class DACDataInput
    {
        /// <summary>
        /// Both collections are created empty here, so callers can add without null checks; the
        /// four int properties start at zero.
        /// </summary>
        public DACDataInput()
        {
            masterFilteredPatternTable = new List<MasterFilteredPattern>();
            masterLCFMap = new Dictionary<string, Dictionary<string, string>>();
        }
        public List<MasterFilteredPattern> masterFilteredPatternTable;
        public int MaxPid { get; set; }
        public int MaxLid { get; set; }
        public int UserMaxPid { get; set; }
        public int UserMaxLid { get; set; }

        /// <summary>
        /// Two-level map: an outer string key leads to an inner string-to-string map.
        /// </summary>
        public Dictionary<string, Dictionary<string, string>> masterLCFMap;

    }
}
