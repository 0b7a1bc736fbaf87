// Stand-in for the native rule engine's command objects: the layouts the wrapper holds pointers to
// and the entry points it calls on them. Setters store the value in the native object; the
// objects compute nothing.
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace TORNENO.RuleEngine.RuleEngineCommand
{
    public struct SolutionCommand
    {
        public int maxPropId, fixNode;
        public byte netModel, localModel;
        public void setMaxPropID(int id) { maxPropId = id; }
        public void setbNetModel(bool b) { netModel = (byte)(b ? 1 : 0); }
        public void settfixnode(int id) { fixNode = id; }
        public void setbLocalModel(bool b) { localModel = (byte)(b ? 1 : 0); }
    }

    /// <summary>Shear flow command; the 2D frame views it opens are counted, and closed together.</summary>
    public struct ShearFlowCommand
    {
        public int framesOpen;
        public void close2dframes() { framesOpen = 0; }
    }

    public struct PanelAutomationCommand
    {
        public int modelType;
        public double tolerance;
        public void setModelType(int type) { modelType = type; }
        public void setTolerance(double t) { tolerance = t; }

        /// <summary>Generates the panels of the FE data the engine holds, with the tolerance set; 0 when done.</summary>
        public int generatePanels() { return CSRS.DAC.PanelDb.Generate(CSRS.DAC.FeData.Current, tolerance); }
    }

    /// <summary>Panel buckling command: the model type and the ship data, frames and tanks it is given.</summary>
    public struct BucklingCommand
    {
        public byte grossModel, exportIntermediate;
        public float ruleLength, breadth, depth, draught;
        public int frameCount, tankCount;
    }

    /// <summary>Pressure command: the model range and the ship, tanks, frames and load cases it is given.</summary>
    public struct PressureCommand
    {
        public float modelXMin, modelXMax;
        public float ruleLength, breadth, depth, draught, fwdExtreme, aftExtreme;
        public int shipType, tankCount, frameCount, loadCaseCount;
    }

    public struct ElemAttrCommand
    {
        public float modelXMin, modelXMax;
        public byte grossCorrosion, noWaveLoad;
        public int shipType, modelType, sectionCount, tankCount, frameCount, bhdCount;
    }

    /// <summary>Frame property command: the ship's depth and its fore and aft ends, the frames and permissible moments given, the 2D frame views open, the pass (first or recalculation).</summary>
    public struct FramePropCommand
    {
        public float depth, fwdEnd, aftEnd;
        public int frameCount, permissibleCount, framesOpen;
        public byte initialPass;
    }

    public struct YieldEvalCommand { public float modelXMin, modelXMax; }
    public struct HGDTargetCommand { public int midHoldId; }

    /// <summary>Tank volume command: the compartments handed over and the run settings.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 16)]
    public struct TankVolObj
    {
        public int compartments, runMode;
        public byte isBc, tgEnabled;
    }

    public static unsafe class CppImplements
    {
        /// <summary>Sets the model's X range on the yield evaluation command.</summary>
        public static void cayl(YieldEvalCommand* cmd, float xMin, float xMax)
        {
            cmd->modelXMin = xMin;
            cmd->modelXMax = xMax;
        }
    }
}

namespace TORNENO.RuleEngine.RuleEngineCommand.impl
{
    public static unsafe class BuckCmd
    {
        public static void DSetModelType(byte gross, RuleEngineCommand.BucklingCommand* cmd) { cmd->grossModel = gross; }
        public static void DSetExportIntermediatePanelBucklingVerificationfiles(RuleEngineCommand.BucklingCommand* cmd, bool write) { cmd->exportIntermediate = (byte)(write ? 1 : 0); }
        public static void DSetPanelList(RuleEngineCommand.BucklingCommand* cmd, int[] panels) { CSRS.DAC.BucklingDb.Panels = panels; }
        public static void DSetStiffenerList(RuleEngineCommand.BucklingCommand* cmd, int[] stiffeners) { CSRS.DAC.BucklingDb.Stiffeners = stiffeners; }
        public static void DSetProjectStiffeners(RuleEngineCommand.BucklingCommand* cmd, string[] profiles) { CSRS.DAC.BucklingDb.ProjectStiffeners = profiles; }
        public static void DSetLoadCases(RuleEngineCommand.BucklingCommand* cmd, int[] loadCases) { CSRS.DAC.BucklingDb.LoadCases = loadCases; }
        /// <summary>The cross-check inputs: load cases and panels of the plate, stiffener, CBHD and VSS checks, in that order.</summary>
        public static void DSetCrossCheckInputs(RuleEngineCommand.BucklingCommand* cmd, int[][] lists)
        {
            CSRS.DAC.BucklingDb.CrossCheckInputs.Clear();
            CSRS.DAC.BucklingDb.CrossCheckInputs.AddRange(lists);
        }
        /// <summary>The cross-check result rows ("lcid|panel|type|..."), plate checks and stiffener checks.</summary>
        public static void DGetCrossCheckRows(RuleEngineCommand.BucklingCommand* cmd, System.Collections.Generic.List<string> rows, System.Collections.Generic.List<string> stiffenerRows)
        {
            rows.AddRange(CSRS.DAC.BucklingDb.CrossCheckRows);
            stiffenerRows.AddRange(CSRS.DAC.BucklingDb.CrossCheckStiffenerRows);
        }
    }

    public static unsafe class PressureCommand
    {
        public static void DsetModelXMin(RuleEngineCommand.PressureCommand* cmd, float x) { cmd->modelXMin = x; }
        public static void DsetModelXMax(RuleEngineCommand.PressureCommand* cmd, float x) { cmd->modelXMax = x; }

        /// <summary>
        /// Runs the tank pressure calculation of the given load cases (of a local model: from its
        /// parent's pressures) and keeps an entry for each in the "pressure" results; it computes
        /// no values. 2: a local model without its parent's pressures.
        /// </summary>
        public static int Run(RuleEngineCommand.PressureCommand* cmd, System.Collections.Generic.IEnumerable<int> loadCaseIds, bool local)
        {
            if (local && string.IsNullOrEmpty(CSRS.DAC.ResultDb.ParentPressureDb))
                return 2;
            System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<double>>> results;
            if (!CSRS.DAC.ResultDb.Series.TryGetValue("pressure", out results))
                CSRS.DAC.ResultDb.Series["pressure"] = results = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<double>>>();
            foreach (int id in loadCaseIds)
                results[id] = new System.Collections.Generic.Dictionary<string, System.Collections.Generic.List<double>>();
            return 0;
        }
    }
}

namespace TORNENO.RuleEngine.Balance
{
    public struct IntgObj
    {
        public int stations;
        public void cleanup() { stations = 0; }
    }
}

namespace TORNENO.RuleEngine.LMNodeForce
{
    public struct LMNodalForcesMapping
    {
        public int nodeCount;
        public void freeMemory() { nodeCount = 0; }
    }
}

namespace TORNENO.RuleEngine.LocalModelHCL
{
    public struct LocalModelHCL { public int tankCount; }
}

namespace TORNENO.RuleEngine.RDisp
{
    public struct RelDisp { public int bulkheadCount; }
}

namespace TORNENO.RuleEngine.Buckling
{
    /// <summary>Panel buckling process object, held by reference.</summary>
    public class panelBucklingPrc { }
}

namespace TORNENO.RuleEngine.RuleEngineCommand
{
    /// <summary>An element attribute table the engine exports: the file it is meant for, its columns and rows.</summary>
    public class ElemAttrTable
    {
        public string FileName;
        public string[] Columns;
        public List<object[]> Rows = new List<object[]>();
    }
}

/// <summary>Element attribute entry points (free functions of the native engine).</summary>
public static unsafe class ElemAttrInterface
{
    /// <summary>The tables the engine has exported, by kind ("Plate", "Stiffener") and scantlings ("Gross", "Net").</summary>
    public static readonly Dictionary<string, TORNENO.RuleEngine.RuleEngineCommand.ElemAttrTable> Tables = new Dictionary<string, TORNENO.RuleEngine.RuleEngineCommand.ElemAttrTable>();

    /// <summary>The exported table of the given kind, or null when the engine has none.</summary>
    public static TORNENO.RuleEngine.RuleEngineCommand.ElemAttrTable ElemAttrCommand_Table(TORNENO.RuleEngine.RuleEngineCommand.ElemAttrCommand* cmd, string kind, bool isGross)
    {
        Tables.TryGetValue(kind + (isGross ? "Gross" : "Net"), out TORNENO.RuleEngine.RuleEngineCommand.ElemAttrTable table);
        return table;
    }

    public static void ElemAttrCommand_setModelXMinXMax(TORNENO.RuleEngine.RuleEngineCommand.ElemAttrCommand* cmd, float xMin, float xMax)
    {
        cmd->modelXMin = xMin;
        cmd->modelXMax = xMax;
    }

    /// <summary>
    /// Works out the element attributes of the FE data within the model's x range: a plate row (element, thickness mm,
    /// x of its centre) of each shell element, a stiffener row (element, x) of each beam; both scantlings get the rows.
    /// 1: no ship data set.
    /// </summary>
    public static int ElemAttrCommand_Execute(TORNENO.RuleEngine.RuleEngineCommand.ElemAttrCommand* cmd)
    {
        if (cmd->sectionCount <= 0)
            return 1;
        CSRS.DAC.FeData fe = CSRS.DAC.FeData.Current;
        var plates = new TORNENO.RuleEngine.RuleEngineCommand.ElemAttrTable { Columns = new[] { "Element", "Thickness", "X" } };
        var stiffeners = new TORNENO.RuleEngine.RuleEngineCommand.ElemAttrTable { Columns = new[] { "Element", "X" } };
        foreach (KeyValuePair<int, int> element in fe.ElementTypes)
        {
            double x = CSRS.DAC.FrameSectionCalc.CentreX(fe, element.Key);
            if (!double.IsNaN(x) && cmd->modelXMax > cmd->modelXMin && (x < cmd->modelXMin || x > cmd->modelXMax))
                continue;
            if (element.Value == 1)
                stiffeners.Rows.Add(new object[] { element.Key, x });
            else if (element.Value > 1)
                plates.Rows.Add(new object[] { element.Key, fe.Thickness.TryGetValue(element.Key, out float t) ? t : 0f, x });
        }
        foreach (string scantling in new[] { "Gross", "Net" })
        {
            Tables["Plate" + scantling] = plates;
            Tables["Stiffener" + scantling] = stiffeners;
        }
        return 0;
    }

    public static int ElemAttrCommand_ExportCorrosion(TORNENO.RuleEngine.RuleEngineCommand.ElemAttrCommand* cmd, bool isGross)
    {
        cmd->grossCorrosion = (byte)(isGross ? 1 : 0);
        return 0;
    }
}

/// <summary>Frame property entry points (free functions of the native engine).</summary>
public static unsafe class FramePropInterface
{
    /// <summary>The section properties of the FE data cut at x (see FrameSectionCalc.Section), the deck at the ship's depth when given; null when the plane cuts nothing or the frame lies off the ship.</summary>
    public static double[] FramePropCommand_Section(TORNENO.RuleEngine.RuleEngineCommand.FramePropCommand* cmd, double x)
    {
        if (cmd->fwdEnd > cmd->aftEnd && (x < cmd->aftEnd || x > cmd->fwdEnd))
            return null;
        return CSRS.DAC.FrameSectionCalc.Section(CSRS.DAC.FeData.Current, x, cmd->depth);
    }
}
