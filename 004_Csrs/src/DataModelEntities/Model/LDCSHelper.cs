/*
 * Holds shared state as public fields: two pattern maps keyed by analysis type; string-keyed maps
 * of draught, Kr, GM and tank-pattern updates; tank definitions by id; a symbol table; and id
 * counters. Every collection field is created at construction, so each starts empty rather than
 * null.
 */
using Csrs.DataModelEntities.Model;
using Csrs.Common;
using System.Collections.Generic;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModelEntities.Model
{
    public class LDCSHelper
    {
        /// <summary>
        /// modelPatternDataMap and userModelPatternDataMap have the same shape, so one analysis
        /// type may have an entry in either or both.
        /// </summary>
        public Dictionary<ModelEnum.AnalysisType, ModelPatterns> modelPatternDataMap = new Dictionary<ModelEnum.AnalysisType, ModelPatterns>();
        public Dictionary<ModelEnum.AnalysisType, ModelPatterns> userModelPatternDataMap = new Dictionary<ModelEnum.AnalysisType, ModelPatterns>();
        public Dictionary<string, float> updateDraughtMap = new Dictionary<string, float>();
        public Dictionary<string, float> updateKrMap = new Dictionary<string, float>();
        public Dictionary<string, float> updateGmMap = new Dictionary<string, float>();
        /// <summary>
        /// Two-level map: an outer string key leads to an inner int-to-int map.
        /// </summary>
        public Dictionary<string, Dictionary<int, int>> updateTankPatternMap = new Dictionary<string, Dictionary<int, int>>();
        public Dictionary<string, string> deleteSysPatterns = new Dictionary<string, string> ();
        public Dictionary<string, Dictionary<int, TankPattern>> updateSysTankPatternMap = new Dictionary<string, Dictionary<int, TankPattern>>();

        public Dictionary<int, float> updateSwbmMap = new Dictionary<int, float>();
        public Dictionary<string, Dictionary<string, string>> masterLCFMap = new Dictionary<string, Dictionary<string, string>>();
        public Dictionary<int, LDCSTankDef> tankDefMap = new Dictionary<int, LDCSTankDef>();
        public Dictionary<string, int> UserPNameIdMap = new Dictionary<string, int>();
        public Dictionary<string, double> LuaSymbolMap = new Dictionary<string, double>();
        /// <summary>
        /// Unlike the collections, these two analysis types and the four id counters have no
        /// initializer and start at zero.
        /// </summary>
        public ModelEnum.AnalysisType ModelAnalysisType;
        public ModelEnum.AnalysisType LastAnalysisType;
        public PatternFilter PFilter = new PatternFilter();
        public Dictionary<int, List<float>> MblkMap = new Dictionary<int, List<float>>();
        public int MaxLoadCaseId;
        public int MaxPatternId;
        public int UserMaxLoadCaseId;
        public int UserMaxPatternId;
    }
}
