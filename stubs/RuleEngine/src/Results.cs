// Stand-in for the native rule engine's result store: the result layouts the wrapper's DataAccess
// reads (CSRS.HDF), the c2cs accessors it reads them through, and the FE model database the engine
// keeps (net properties of the stiffeners). It holds what is written into it; it computes nothing.
using System.Collections.Generic;

namespace CSRS.HDF
{
    /// <summary>
    /// Panel buckling result of one panel for one load case: the plate checks in slots 0-3 (the
    /// load cases of the panel's check), the stiffener checks (PI, SI) in slots 0-1, and the
    /// panel's own values.
    /// </summary>
    public unsafe struct PnlBuckResult
    {
        public int PanelId;
        public fixed float PsiX[4], PsiY[4], Cx[4], Cy[4], CTau[4], SigmaX[4], SigmaY[4], Tau[4], PlateEff[4];
        public fixed float PiSigmaA[2], PiSigmaB[2], PiSigmaW[2], SiSigmaA[2], SiSigmaB[2], SiSigmaW[2], PiEff[2], SiEff[2];
        public float P, OverallEff, PanelEff;
    }

    /// <summary>Net section properties of one stiffener profile, as the FE model database keeps them.</summary>
    public class NetAttr
    {
        public string ProfileName;
        public int PropType;
        public double Area, I1, I2, I12, Yoffset, Zoffset, J, Dw, Corrosion, ZTop, ZBtm, Yc, Xc, WebArea;
    }
}

namespace CSRS.DAC
{
    /// <summary>
    /// The FE model database of the active model: open state and the stiffener net properties,
    /// those of the model itself and those mapped onto it from another model.
    /// </summary>
    public static class FemDb
    {
        public static bool Opened;
        public static readonly List<HDF.NetAttr> NetAttrs = new List<HDF.NetAttr>();
        public static readonly List<HDF.NetAttr> MappedNetAttrs = new List<HDF.NetAttr>();

        /// <summary>The opening definitions of the model's fine mesh (name and fine mesh file of each).</summary>
        public static readonly List<KeyValuePair<string, string>> OpeningDefs = new List<KeyValuePair<string, string>>();
    }

    /// <summary>
    /// The FE data the engine reads from the modeller: the type of each element (1 a beam, 2 a
    /// shell ...), the nodes, the plate thickness of the elements and the yield stress of the
    /// properties.
    /// </summary>
    public class FeData
    {
        public static readonly FeData Current = new FeData();
        public readonly Dictionary<int, int> ElementTypes = new Dictionary<int, int>();
        public readonly HashSet<int> Nodes = new HashSet<int>();
        public readonly Dictionary<int, float> Thickness = new Dictionary<int, float>();
        public readonly Dictionary<int, float> YieldStress = new Dictionary<int, float>();
        /// <summary>The x, y, z of the nodes that have them.</summary>
        public readonly Dictionary<int, double[]> NodeCoordinates = new Dictionary<int, double[]>();
        /// <summary>The nodes of each element that has them.</summary>
        public readonly Dictionary<int, int[]> ElementNodes = new Dictionary<int, int[]>();
        /// <summary>The cross-section area of the beams that have one (cm2).</summary>
        public readonly Dictionary<int, float> BeamAreas = new Dictionary<int, float>();

        public void Clear()
        {
            ElementTypes.Clear();
            Nodes.Clear();
            NodeCoordinates.Clear();
            ElementNodes.Clear();
            Thickness.Clear();
            YieldStress.Clear();
            BeamAreas.Clear();
        }

        /// <summary>Takes the other's data in place of its own.</summary>
        public void CopyFrom(FeData other)
        {
            Clear();
            foreach (KeyValuePair<int, int> e in other.ElementTypes) ElementTypes.Add(e.Key, e.Value);
            Nodes.UnionWith(other.Nodes);
            foreach (KeyValuePair<int, double[]> e in other.NodeCoordinates) NodeCoordinates.Add(e.Key, e.Value);
            foreach (KeyValuePair<int, int[]> e in other.ElementNodes) ElementNodes.Add(e.Key, e.Value);
            foreach (KeyValuePair<int, float> e in other.Thickness) Thickness.Add(e.Key, e.Value);
            foreach (KeyValuePair<int, float> e in other.YieldStress) YieldStress.Add(e.Key, e.Value);
            foreach (KeyValuePair<int, float> e in other.BeamAreas) BeamAreas.Add(e.Key, e.Value);
        }
    }

    /// <summary>A group of the FE model: its name and its entities with their types.</summary>
    public class GroupData
    {
        public string Name;
        public List<int> Ids = new List<int>(), Types = new List<int>();
    }

    /// <summary>
    /// The named shared memory blocks the engine and the modeller exchange: FE data, groups and
    /// element lists; and the one block of each kind the engine has open.
    /// </summary>
    public static class SharedMemory
    {
        public static readonly Dictionary<string, FeData> FeBlocks = new Dictionary<string, FeData>();
        public static readonly Dictionary<string, List<GroupData>> Groups = new Dictionary<string, List<GroupData>>();
        public static readonly Dictionary<string, List<int>> ElementLists = new Dictionary<string, List<int>>();
        public static string OpenGroups, OpenElementList, OpenDisplacements;
    }

    /// <summary>
    /// The engine's fatigue store: the hot spots the last fatigue command got, the fatigue life
    /// results it holds per hot spot (by name), and the stress read-out points and SRP check
    /// states of the hot spots.
    /// </summary>
    public static class FatigueDb
    {
        public static readonly List<string> Assessed = new List<string>();
        public static readonly Dictionary<string, List<FatigueLifeResult>> Lives = new Dictionary<string, List<FatigueLifeResult>>();
        public static readonly Dictionary<string, double[]> ReadOutPoints = new Dictionary<string, double[]>();
        public static readonly Dictionary<string, int> SrpStatus = new Dictionary<string, int>();
        /// <summary>
        /// The screening results per screened structure (by name): the combined fatigue damage of
        /// load combinations 1 to 4, the total fatigue damage, the fatigue life and the design life.
        /// </summary>
        public static readonly Dictionary<string, double[]> Screening = new Dictionary<string, double[]>();
        public static readonly List<string> Screened = new List<string>();
    }

    /// <summary>
    /// The engine's strength fine-mesh screening store: the results it holds per structure id
    /// (one row an element and load case) and the structures the last screening command ran.
    /// </summary>
    public static class FineMeshScreenDb
    {
        public static readonly Dictionary<int, List<FineMeshScreenResult>> Results = new Dictionary<int, List<FineMeshScreenResult>>();
        public static readonly List<int> Screened = new List<int>();
        public static readonly List<int> LoadCases = new List<int>();
    }

    /// <summary>
    /// One screening result: element and load case, material factor k, the stresses (x, y, shear,
    /// von Mises) and the screening factor with its permissible value.
    /// </summary>
    public class FineMeshScreenResult
    {
        public int ElementId, LoadCase;
        public double MaterialFactor, StressX, StressY, ShearStress, VonMises, Lambda, LambdaPerm;
    }

    /// <summary>One fatigue life result of a hot spot: its loading condition and surface (enum values) and lives.</summary>
    public class FatigueLifeResult
    {
        public int LoadingCondition, Surface;
        public double FatigueLife, DamageRatio, TotalDamage, DesignLife, RemainingLife;
    }

    /// <summary>
    /// The result databases of the model: the pressure databases named, the databases open
    /// ("bal", "ltg", "tgt"), the series of each by load case and name (e.g. "VBM" per station),
    /// the yield utilisation factors by element, the average sets and the local loads.
    /// </summary>
    public static class ResultDb
    {
        public static string PressureDb, ParentPressureDb, YieldData;
        public static readonly HashSet<string> Opened = new HashSet<string>();
        public static readonly Dictionary<string, Dictionary<int, Dictionary<string, List<double>>>> Series = new Dictionary<string, Dictionary<int, Dictionary<string, List<double>>>>();
        public static readonly Dictionary<int, float> YieldFF = new Dictionary<int, float>();
        public static readonly HashSet<int> AvgSets = new HashSet<int>();
        /// <summary>The local loads of each compartment in each load case, by name (e.g. "Xg", "Az").</summary>
        public static readonly Dictionary<(int LoadCase, int Compartment), Dictionary<string, double>> LocalLoads = new Dictionary<(int, int), Dictionary<string, double>>();
    }

    /// <summary>
    /// The engine's panel buckling store: what the last buckling command was given (panels,
    /// stiffeners, project stiffener profiles, load cases, the cross-check inputs) and the results
    /// it holds by load case, with the cross-check rows (plate and stiffener).
    /// </summary>
    public static class BucklingDb
    {
        public static int[] Panels = new int[0], Stiffeners = new int[0], LoadCases = new int[0];
        public static string[] ProjectStiffeners = new string[0];
        public static readonly List<int[]> CrossCheckInputs = new List<int[]>();
        public static readonly Dictionary<int, List<HDF.PnlBuckResult>> Results = new Dictionary<int, List<HDF.PnlBuckResult>>();
        public static readonly List<string> CrossCheckRows = new List<string>(), CrossCheckStiffenerRows = new List<string>();

        public static void Clear()
        {
            Panels = Stiffeners = LoadCases = new int[0];
            ProjectStiffeners = new string[0];
            CrossCheckInputs.Clear();
            Results.Clear();
            CrossCheckRows.Clear();
            CrossCheckStiffenerRows.Clear();
        }
    }
}

/// <summary>The engine's accessors of its result layouts and stores.</summary>
public static unsafe class c2cs
{
    public static int caai(CSRS.HDF.PnlBuckResult* r) => r->PanelId;
    public static float caak(CSRS.HDF.PnlBuckResult* r, int i) => r->PsiX[i];
    public static float caal(CSRS.HDF.PnlBuckResult* r, int i) => r->PsiY[i];
    public static float caam(CSRS.HDF.PnlBuckResult* r, int i) => r->Cx[i];
    public static float caan(CSRS.HDF.PnlBuckResult* r, int i) => r->Cy[i];
    public static float caao(CSRS.HDF.PnlBuckResult* r, int i) => r->CTau[i];
    public static float caap(CSRS.HDF.PnlBuckResult* r, int i) => r->SigmaX[i];
    public static float caaq(CSRS.HDF.PnlBuckResult* r, int i) => r->SigmaY[i];
    public static float caar(CSRS.HDF.PnlBuckResult* r, int i) => r->Tau[i];
    public static float caas(CSRS.HDF.PnlBuckResult* r, int i) => r->PlateEff[i];
    public static float caat(CSRS.HDF.PnlBuckResult* r, int i) => r->PiSigmaA[i];
    public static float caau(CSRS.HDF.PnlBuckResult* r, int i) => r->PiSigmaB[i];
    public static float caav(CSRS.HDF.PnlBuckResult* r, int i) => r->PiSigmaW[i];
    public static float caaw(CSRS.HDF.PnlBuckResult* r, int i) => r->SiSigmaA[i];
    public static float caax(CSRS.HDF.PnlBuckResult* r, int i) => r->SiSigmaB[i];
    public static float caay(CSRS.HDF.PnlBuckResult* r, int i) => r->SiSigmaW[i];
    public static float caaz(CSRS.HDF.PnlBuckResult* r) => r->P;
    public static float caba(CSRS.HDF.PnlBuckResult* r, int i) => r->PiEff[i];
    public static float cabb(CSRS.HDF.PnlBuckResult* r, int i) => r->SiEff[i];
    public static float cabc(CSRS.HDF.PnlBuckResult* r) => r->OverallEff;
    public static float cabd(CSRS.HDF.PnlBuckResult* r) => r->PanelEff;

    /// <summary>The number of panel buckling results the engine holds for the load case.</summary>
    public static int PanelBucklingResultCount(int lcid) => CSRS.DAC.BucklingDb.Results.TryGetValue(lcid, out var rows) ? rows.Count : 0;

    /// <summary>Copies the i-th panel buckling result of the load case into the caller's layout.</summary>
    public static void GetPanelBucklingResult(int lcid, int i, CSRS.HDF.PnlBuckResult* into) => *into = CSRS.DAC.BucklingDb.Results[lcid][i];

    /// <summary>The FE data the engine holds.</summary>
    public static CSRS.DAC.FeData bzwv() => CSRS.DAC.FeData.Current;

    /// <summary>Frees the FE data.</summary>
    public static void cabt(CSRS.DAC.FeData data) => data.Clear();
}
