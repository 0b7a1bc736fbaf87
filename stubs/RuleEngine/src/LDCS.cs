// Stand-in for the native rule engine's LDCS part (load pattern and load case generation): the
// native object layouts the wrapper allocates, and an engine that keeps the patterns and load cases
// per analysis type between commands. It builds patterns from the filtered master table the caller
// sends and applies the caller's updates; it applies no rule formulas.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Runtime.InteropServices;

namespace TORNENO.RuleEngine.LDCS
{
    /// <summary>Native LDCS command: the scalar inputs and outputs of one command.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 1728)]
    public struct LDCSCommand
    {
        public int commandType, analysisType, ruleYear;
        public int maxLid, maxPid, userMaxLid, userMaxPid;
        public int loadCaseId, tankId, ballastValue;
        public float swbm;
        public double stFrmLoc, endFrmLoc;
    }

    [StructLayout(LayoutKind.Sequential, Size = 256)] public struct GUILoadPattern { public int tankCount; }
    [StructLayout(LayoutKind.Sequential, Size = 128)] public struct LDCSShipProject { public int tankCount; }
    [StructLayout(LayoutKind.Sequential, Size = 200)] public struct LDCSTankDef { public int tankID; public float lmin, lmax; }
    [StructLayout(LayoutKind.Sequential, Size = 320)] public struct LoadCaseData { public int analysisType, loadCaseId; }
    [StructLayout(LayoutKind.Sequential, Size = 48)] public struct ModelPatterns { public int patternCount; }
    [StructLayout(LayoutKind.Sequential, Size = 64)] public struct TankInfo { public int tankId, loadStatus; }
    public struct DACLDCSHelper { public int maxLoadCaseId, maxPatternId; }
    public struct PatternFilter { public int shipType, analysisType; }
    public struct UpdateKrGmDraught { public float updateValue; }
    public struct LdcsTankData { public int tankId, loadStatus; }

    /// <summary>Engine status codes returned by Execute.</summary>
    public static class LDCSStatus
    {
        public const int OK = 0;
        public const int PATTERN_EXISTS = 1;
        public const int PATTERN_NOT_FOUND = 2;
        public const int LOAD_CASE_NOT_FOUND = 3;
        public const int NO_INPUT = 4;

        public static string Text(int code)
        {
            switch (code)
            {
                case PATTERN_EXISTS: return "Load pattern already exists";
                case PATTERN_NOT_FOUND: return "Load pattern not found";
                case LOAD_CASE_NOT_FOUND: return "Load case not found";
                case NO_INPUT: return "Command input missing";
                default: return "Rule engine error";
            }
        }
    }

    public class LDCSTank
    {
        public int Id, LoadStatus, BallastValue;
        public string Name, Content, Design;
        public LDCSTank Copy() { return (LDCSTank)MemberwiseClone(); }
    }

    public class LDCSPattern
    {
        public int Id;
        public string Name, Condition, DraughtFormula, GmFormula, KrFormula;
        public float DraughtDefault, DraughtLMD, DraughtActual, GmDefault, GmLMD, GmActual, KrDefault, KrLMD, KrActual;
        public int DraughtEditable, GmEditable, KrEditable, IsLMP, IsNoRule, IsUserDefined, IsSysDefined;
        public Dictionary<int, LDCSTank> Tanks = new Dictionary<int, LDCSTank>();
    }

    public class LDCSCase
    {
        public int Id, PatternId, SwbmEditable, IsUserDefined, IsSysDefined;
        public string PatternName, Name, Condition, Edw, SwbmAdj, SwbmSign, SwsfAdj, SwsfLocation, SwsfOption, MaxCflc, SwbmType;
        public float Draught, Gm, Kr, Swbm, Swsf;
    }

    /// <summary>One row of the filtered master pattern table.</summary>
    public class LDCSMasterRow
    {
        public int PatternId;
        public string PatternGroup, PatternName, ParmName, ParmValue;
    }

    /// <summary>The list inputs and outputs of one command, next to the scalars of LDCSCommand.</summary>
    public class LDCSIO
    {
        public List<LDCSMasterRow> MasterRows = new List<LDCSMasterRow>();
        public Dictionary<int, LDCSTank> TankDefs = new Dictionary<int, LDCSTank>();
        public Dictionary<string, double> Symbols = new Dictionary<string, double>();
        public string PatternName, Condition;
        public LDCSPattern UserPattern;
        public List<LDCSCase> UserCases = new List<LDCSCase>();
        public Dictionary<int, LDCSTank> TankPattern;
        public LDCSTank Tank;
        /// <summary>{pattern name, value} updates in, the resulting values out.</summary>
        public List<KeyValuePair<string, float>> Draughts, Krs, Gms;

        public List<LDCSPattern> Patterns = new List<LDCSPattern>();
        public List<LDCSCase> Cases = new List<LDCSCase>();
        public object Helper;
    }

    /// <summary>
    /// The engine's LDCS store. It lives for the process, like the native engine's singleton, so
    /// each command sees what earlier commands left.
    /// </summary>
    public static unsafe class LDCSEngine
    {
        private class Store
        {
            public List<LDCSPattern> Patterns = new List<LDCSPattern>();
            public List<LDCSCase> Cases = new List<LDCSCase>();
        }

        private static readonly Dictionary<int, Store> stores = new Dictionary<int, Store>();
        private static int maxLid, maxPid, userMaxLid, userMaxPid;
        private static object helper;

        /// <summary>The saved-state helper handed over by the data access layer, with its id counters.</summary>
        public static void Init(object savedHelper, int savedMaxLid, int savedMaxPid, int savedUserMaxLid, int savedUserMaxPid)
        {
            helper = savedHelper;
            maxLid = savedMaxLid; maxPid = savedMaxPid; userMaxLid = savedUserMaxLid; userMaxPid = savedUserMaxPid;
        }

        public static object Helper { get { return helper; } }

        public static void Reset()
        {
            stores.Clear();
            helper = null;
            maxLid = maxPid = userMaxLid = userMaxPid = 0;
        }

        /// <summary>Drops the rule (system) patterns and cases of one analysis type, or of all when atype is null.</summary>
        public static void ClearRuleData(int? atype)
        {
            foreach (KeyValuePair<int, Store> s in stores)
            {
                if (atype.HasValue && s.Key != atype.Value) continue;
                s.Value.Patterns.RemoveAll(p => p.IsUserDefined == 0);
                s.Value.Cases.RemoveAll(c => c.IsUserDefined == 0);
            }
        }

        private static Store StoreOf(int atype)
        {
            Store s;
            if (!stores.TryGetValue(atype, out s))
                stores[atype] = s = new Store();
            return s;
        }

        private static LDCSPattern Find(Store s, string name)
        {
            return s.Patterns.FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        public static int Execute(LDCSCommand* cmd, LDCSIO io)
        {
            if (cmd == null || io == null) return LDCSStatus.NO_INPUT;
            Store s = StoreOf(cmd->analysisType);
            int status = LDCSStatus.OK;
            LDCSPattern p;
            switch (cmd->commandType)
            {
                case 1: // LOAD_PATTERNS
                    maxLid = cmd->maxLid; maxPid = cmd->maxPid; userMaxLid = cmd->userMaxLid; userMaxPid = cmd->userMaxPid;
                    LoadPatterns(s, io);
                    break;
                case 5: case 6: case 32: // UPDATE_DRAUGHT, UPDATE_DRAUGHT_NORULE, UPDATE_DRAUGHT_RULE
                    io.Krs = new List<KeyValuePair<string, float>>();
                    io.Gms = new List<KeyValuePair<string, float>>();
                    foreach (KeyValuePair<string, float> d in io.Draughts ?? new List<KeyValuePair<string, float>>())
                    {
                        p = Find(s, d.Key);
                        if (p != null) p.DraughtActual = d.Value;
                        foreach (LDCSCase c in s.Cases.Where(c => p != null && c.PatternName == p.Name)) c.Draught = d.Value;
                        io.Krs.Add(new KeyValuePair<string, float>(d.Key, p != null ? p.KrActual : -1f));
                        io.Gms.Add(new KeyValuePair<string, float>(d.Key, p != null ? p.GmActual : -1f));
                    }
                    break;
                case 12: case 13: // UPDATE_KR, UPDATE_GM
                    foreach (KeyValuePair<string, float> u in (cmd->commandType == 12 ? io.Krs : io.Gms) ?? new List<KeyValuePair<string, float>>())
                    {
                        p = Find(s, u.Key);
                        if (p == null) { status = LDCSStatus.PATTERN_NOT_FOUND; continue; }
                        if (cmd->commandType == 12) p.KrActual = u.Value; else p.GmActual = u.Value;
                    }
                    break;
                case 14: // UPDATE_SWBM
                    LDCSCase lc = s.Cases.FirstOrDefault(c => c.Id == cmd->loadCaseId);
                    if (lc == null) status = LDCSStatus.LOAD_CASE_NOT_FOUND;
                    else lc.Swbm = cmd->swbm;
                    break;
                case 7: case 40: // ADD_USER_PATTERN, UPDATE_USER_PATTERN
                    if (io.UserPattern == null) { status = LDCSStatus.NO_INPUT; break; }
                    p = Find(s, io.UserPattern.Name);
                    if (cmd->commandType == 7 && p != null) { status = LDCSStatus.PATTERN_EXISTS; break; }
                    if (cmd->commandType == 40 && p == null) { status = LDCSStatus.PATTERN_NOT_FOUND; break; }
                    AddUserPattern(s, io.UserPattern, p);
                    break;
                case 9: case 43: // DELETE_USER_PATTERN, DELETE_SYS_PATTERN
                    p = Find(s, io.PatternName);
                    if (p == null) { status = LDCSStatus.PATTERN_NOT_FOUND; break; }
                    s.Patterns.Remove(p);
                    s.Cases.RemoveAll(c => c.PatternName == p.Name);
                    break;
                case 8: case 41: // ADD_USER_LOAD_CASE, UPDATE_USER_LOAD_CASE
                    foreach (LDCSCase c in io.UserCases)
                    {
                        int at = s.Cases.FindIndex(x => x.Id == c.Id);
                        if (cmd->commandType == 41 && at < 0) { status = LDCSStatus.LOAD_CASE_NOT_FOUND; continue; }
                        c.IsUserDefined = 1;
                        if (at >= 0) s.Cases[at] = c; else s.Cases.Add(c);
                        userMaxLid = Math.Max(userMaxLid, c.Id);
                    }
                    break;
                case 10: case 11: // DELETE_USER_LOAD_CASE, DELETE_USER_LOAD_CASE_ID
                    if (s.Cases.RemoveAll(c => c.Id == cmd->loadCaseId) == 0) status = LDCSStatus.LOAD_CASE_NOT_FOUND;
                    break;
                case 16: case 44: case 45: case 46: // cargo pattern, BC cargo mass, condition, ballast value
                    p = Find(s, io.PatternName);
                    if (p == null) { status = LDCSStatus.PATTERN_NOT_FOUND; break; }
                    UpdatePattern(p, cmd, io);
                    break;
                case 39: // DELETE_ANALYSIS_TYPE_PATTERNS
                    stores.Remove(cmd->analysisType);
                    s = StoreOf(cmd->analysisType);
                    break;
                case 47: // ADD_EXTRA_LOADCASES
                    p = Find(s, io.PatternName);
                    if (p == null) { status = LDCSStatus.PATTERN_NOT_FOUND; break; }
                    s.Cases.Add(NewCase(p));
                    break;
                case 37: // SAVE_LDCS
                    io.Helper = helper;
                    break;
            }
            cmd->maxLid = maxLid; cmd->maxPid = maxPid; cmd->userMaxLid = userMaxLid; cmd->userMaxPid = userMaxPid;
            io.Patterns = s.Patterns.ToList();
            io.Cases = s.Cases.ToList();
            return status;
        }

        /// <summary>
        /// One pattern per pattern id of the master rows (name upper-cased, condition from the
        /// pattern group). Rows named DRAUGHT, KR or GM give those values, as a number or a symbol of
        /// the symbol map; rows named after a tank give that tank's load status. One load case is
        /// made per pattern.
        /// </summary>
        private static void LoadPatterns(Store s, LDCSIO io)
        {
            s.Patterns.RemoveAll(x => x.IsUserDefined == 0);
            s.Cases.RemoveAll(x => x.IsUserDefined == 0);
            foreach (IGrouping<int, LDCSMasterRow> g in io.MasterRows.GroupBy(r => r.PatternId))
            {
                LDCSMasterRow first = g.First();
                LDCSPattern p = new LDCSPattern
                {
                    Id = g.Key, Name = (first.PatternName ?? "").ToUpper(), Condition = first.PatternGroup,
                    IsSysDefined = 1, DraughtEditable = 1, KrEditable = 1, GmEditable = 1,
                };
                foreach (LDCSTank t in io.TankDefs.Values)
                    p.Tanks[t.Id] = t.Copy();
                foreach (LDCSMasterRow r in g)
                {
                    string name = (r.ParmName ?? "").ToUpper();
                    float v = Value(r.ParmValue, io.Symbols);
                    if (name == "DRAUGHT") { p.DraughtFormula = r.ParmValue; p.DraughtDefault = p.DraughtLMD = p.DraughtActual = v; }
                    else if (name == "KR") { p.KrFormula = r.ParmValue; p.KrDefault = p.KrLMD = p.KrActual = v; }
                    else if (name == "GM") { p.GmFormula = r.ParmValue; p.GmDefault = p.GmLMD = p.GmActual = v; }
                    else
                        foreach (LDCSTank t in p.Tanks.Values.Where(t => string.Equals(t.Name, r.ParmName, StringComparison.OrdinalIgnoreCase)))
                            t.LoadStatus = (int)v;
                }
                s.Patterns.Add(p);
                maxPid = Math.Max(maxPid, p.Id);
                s.Cases.Add(NewCase(p));
            }
        }

        private static float Value(string text, Dictionary<string, double> symbols)
        {
            double d;
            if (double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return (float)d;
            if (text != null && symbols.TryGetValue(text, out d)) return (float)d;
            return 0f;
        }

        private static LDCSCase NewCase(LDCSPattern p)
        {
            return new LDCSCase
            {
                Id = ++maxLid, PatternId = p.Id, PatternName = p.Name, Name = p.Name, Condition = p.Condition,
                Draught = p.DraughtActual, Kr = p.KrActual, Gm = p.GmActual, IsUserDefined = p.IsUserDefined,
                IsSysDefined = p.IsSysDefined, SwbmEditable = 1,
            };
        }

        /// <summary>
        /// A user pattern replaces the one of the same name; its tanks are loaded where the caller
        /// marks the content "1" and empty otherwise.
        /// </summary>
        private static void AddUserPattern(Store s, LDCSPattern user, LDCSPattern old)
        {
            user.IsUserDefined = 1;
            foreach (LDCSTank t in user.Tanks.Values)
                t.LoadStatus = t.Content == "1" ? 2 : 1;
            if (old != null)
            {
                user.Id = old.Id;
                s.Patterns[s.Patterns.IndexOf(old)] = user;
            }
            else
            {
                user.Id = ++userMaxPid;
                s.Patterns.Add(user);
                s.Cases.Add(NewCase(user));
            }
        }

        private static void UpdatePattern(LDCSPattern p, LDCSCommand* cmd, LDCSIO io)
        {
            LDCSTank t;
            switch (cmd->commandType)
            {
                case 16:
                    foreach (KeyValuePair<int, LDCSTank> kv in io.TankPattern ?? new Dictionary<int, LDCSTank>())
                    {
                        if (!p.Tanks.TryGetValue(kv.Key, out t)) p.Tanks[kv.Key] = t = kv.Value.Copy();
                        t.Name = kv.Value.Name; t.Content = kv.Value.Content; t.Design = kv.Value.Design;
                    }
                    break;
                case 44:
                    if (io.Tank != null && p.Tanks.TryGetValue(io.Tank.Id, out t)) t.LoadStatus = io.Tank.LoadStatus;
                    break;
                case 45:
                    p.Condition = io.Condition;
                    break;
                case 46:
                    if (p.Tanks.TryGetValue(cmd->tankId, out t)) t.BallastValue = cmd->ballastValue;
                    break;
            }
        }
    }
}
