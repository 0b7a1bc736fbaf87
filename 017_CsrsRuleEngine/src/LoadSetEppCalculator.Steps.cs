using System;
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Interfaces;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The steps and facades the load set EPP calculator's report trees (TreeStructure, SigmaHgTree, PressureTree) call and no file defines.
    /// </summary>
    public partial class LoadSetEppCalculator
    {
        /// <summary>A failure while building a report tree, to the program's log.</summary>
        private static class ExceptionManager
        {
            public static void CaptureException(string message, Exception ex, EnumCategory category, EnumPriority priority) => LogError(message, ex, category, priority);
        }

        private static void LogError(string message, Exception ex, EnumCategory category, EnumPriority priority) =>
            CsrsFrameworkHelper.Log(message, ex, category, priority);

        /// <summary>The vessel (the project: its ship type) and its principal particulars.</summary>
        private static ProjectModel GetVessel() => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel;
        private static PrincipleParticularsModel GetPrincipleParticulars() => PrincipleParticularsModel.Instance;

        /// <summary>A labelled value of the report tree.</summary>
        private static DataAttribute<double> CreateQuantity(double value, string description, string unit) => new DataAttribute<double>(value, description, unit);

        /// <summary>
        /// The report tree's links: a node's parents are its inputs; a load set stands in the tree by its design
        /// pressure, a child of the load set takes it as an input.
        /// </summary>
        private static void AddParent<T>(DataAttribute<T> node, IDataAttribute input, string reference = "", string note = "") => node.AddTreeNode(input, reference, note);
        private static void AddParent(LoadSet loadSet, IDataAttribute input) => loadSet.DesignPressure.AddTreeNode(input);
        private static void AddChild<T>(LoadSet loadSet, DataAttribute<T> child) => child.AddTreeNode(loadSet.DesignPressure);

        /// <summary>
        /// The inputs of the horizontal wave bending moment's tree (CSR Pt 1 Ch 4 Sec 4 [3.3.1], main particulars of
        /// Pt 1 Ch 1 Sec 4): the rule length L, which the distribution factor fm and the wave coefficient Cw also take,
        /// the load set's draught T-LC and the block coefficient Cb.
        /// </summary>
        private static DataAttribute<double> GetSWBottomLongAtFrame(PrincipleParticularsModel particulars) => particulars.RuleLength;
        private static DataAttribute<double> GetLongPostAndGirderSpacing(LoadSet loadSet) => loadSet.Draught;
        private static DataAttribute<double> GetSWBottomLongAdjacentToCenterline(PrincipleParticularsModel particulars) => particulars.BlockCoeff;

        /// <summary>The calculator's coordinate system: its origin's reference point is the panel's load calculation point.</summary>
        private static LoadSetCoordinateSystem GetCoordinateSystem(LoadSetEppCalculator calculator) => new LoadSetCoordinateSystem(calculator.m_currentEpp);

        private class LoadSetCoordinateSystem
        {
            public readonly LoadSetCoordinateSystem O;
            public readonly Point3D Ref;

            public LoadSetCoordinateSystem(EPPModel epp)
            {
                O = this;
                Ref = epp?.Lcp ?? new Point3D();
            }
        }

        /// <summary>The hull part a load set acts on (the calculator's panel), its record and its material.</summary>
        private EPPModel GetHull(LoadSet loadSet) => m_currentEpp;
        private EPPModel GetProject(EPPModel hull) => hull;
        private MaterialModel GetMaterialModelURI(EPPModel hull) => hull == null ? null : ModelManager.GetMaterial(hull.MaterialID.Value);

        /// <summary>
        /// The panel's values the load set's tree shows: its material's yield stress Fy = ReH, its factor k and Fy / k
        /// (CSR Pt 1 Ch 6 Sec 4 Table 1), and its geometry, the load set's draught T and the panel's sides l1, l2 (m).
        /// </summary>
        private void SetGeometricDataSetEpp(IntermediateLoadSet intermediateLoadSet, LoadSet loadSet, HullGirderLoads hgloads)
        {
            MaterialModel material = GetMaterialModelURI(GetProject(GetHull(loadSet)));
            if (material != null)
            {
                intermediateLoadSet.Fy.Value = material.YieldStrength.Value;
                intermediateLoadSet.YieldStress.Value = material.YieldStrength.Value;
                intermediateLoadSet.k.Value = material.MaterialFactor.Value;
                intermediateLoadSet.FyByK.Value = material.MaterialFactor.Value > 0 ? material.YieldStrength.Value / material.MaterialFactor.Value : 0;
            }
            intermediateLoadSet.AddAssetNode(new AssetNode(loadSet.Draught?.Value, "Draught in the loading condition, T", "m"), "1-4-7/Table 1", "");
            if (m_currentEpp != null)
            {
                intermediateLoadSet.AddAssetNode(new AssetNode(m_currentEpp.Length.Value / 1000, "Length of the panel, l1", "m"), "", "");
                intermediateLoadSet.AddAssetNode(new AssetNode(m_currentEpp.Width.Value / 1000, "Breadth of the panel, l2", "m"), "", "");
            }
        }

        /// <summary>
        /// The intact vertical bending moment of the load case (CSR Pt 1 Ch 4 Sec 4: the still water moment of the
        /// sign Cwv picks, plus Mwv-LC) and the panel's material factor k, the nodes the hull girder stress tree links.
        /// </summary>
        private void intactBendingMomentTreeCreation(IntermediateLoadSet intermediateLoadSet, LoadSet loadSet)
        {
            IntermediateHullGirder hullGirder = intermediateLoadSet.HGLoads;
            IntermediateHullGirderStress stress = intermediateLoadSet.HullGirderStress;
            DataAttribute<double> msw = hullGirder.Cwv.Value >= 0 ? hullGirder.MswHog : hullGirder.MswSag;
            stress.MaximumBendingMoments_HSQLS.Value = msw.Value + hullGirder.MwvLC.Value;
            if (m_currentEpp != null)
            {
                stress.Material_Factor_kHG.Value = ModelManager.GetMaterial(m_currentEpp.MaterialID.Value)?.MaterialFactor.Value ?? 1.0;
            }
        }
    }

    public partial class HullGirderLoads
    {
        /// <summary>
        /// The load set's vertical bending moments as the hull girder stress tree reads them, by loading condition:
        /// the wave moments (hogging, sagging) and the still water moments (hogging: Fdy, sagging: Swl) this
        /// calculator holds for its current load set.
        /// </summary>
        public MaximumBendingMomentTable MaximumBendingMoments => new MaximumBendingMomentTable(this);

        public class MaximumBendingMomentTable
        {
            private readonly HullGirderLoads m_loads;
            public MaximumBendingMomentTable(HullGirderLoads loads) { m_loads = loads; }
            public MaximumBendingMoment this[EnumLoadingCondition condition] => new MaximumBendingMoment
            {
                HogMoment_M1HG = m_loads.MwvHog,
                SagMoment_M1HG = m_loads.MwvSag,
                Fdy = m_loads.MswHog,
                Swl = m_loads.MswSag,
            };
        }

        public class MaximumBendingMoment
        {
            public DataAttribute<double> HogMoment_M1HG, SagMoment_M1HG, Fdy, Swl;
        }
    }

    /// <summary>A report node of a load set's tree: a value (none until set), its label and unit, and its inputs.</summary>
    public class AssetNode : DataAttribute<double?>
    {
        public AssetNode(double? value, string description, string unit) : base(value, description, unit) { }

        public void AddAssetNode(IDataAttribute input, string reference, string note) => AddTreeNode(input, reference, note);
    }

    /// <summary>
    /// Members the load set EPP calculator's pressure tree (PressureTree) reads under another load set model's names: the
    /// pressure types (flooding = the internal pressure type, external, cargo = the load type), the static and
    /// dynamic internal and external pressures, and the tree's own nodes (the lower internal and external pressures
    /// and their reference, the load set's root node, Fy, k, Fy / k and the yield stress) kept with their object.
    /// </summary>
    internal static class LoadSetEppModelNames
    {
        extension(LoadSet loadSet)
        {
            internal InternalPressureType FloodingId => loadSet.IntPressureFlag;
            internal ExternalPressureType ExternalLoad => loadSet.ExtPressureFlag;
            internal LoadType CargoLoad => loadSet.LoadType;
            internal DataAttribute<double> NetInternalLoad => loadSet.IntPressure1;
            internal DataAttribute<double> GeneralGridSpace => loadSet.IntPressure2;
            internal DataAttribute<double> SeaLoad => loadSet.ExtPressure1;
            internal DataAttribute<double> WallSeaLoad => loadSet.ExtPressure2;
            internal AssetNode IntLowerPressure => CompartmentEppModelNames.Held(loadSet, "IntLowerPressure", () => new AssetNode(null, "Internal pressure, Pin", "kN/m2"));
            internal AssetNode ExtLowerPressure => CompartmentEppModelNames.Held(loadSet, "ExtLowerPressure", () => new AssetNode(null, "External pressure, Pex", "kN/m2"));
            internal AssetNode ConstRef_PresLowerInt => CompartmentEppModelNames.Held(loadSet, "ConstRef_PresLowerInt", () => new AssetNode(null, "Design load set pressure", "kN/m2"));
        }

        extension(LoadSet loadSet)
        {
            internal DataAttribute<EnumLoadSetId> LoadSetID => loadSet.Id;
            internal DataAttribute<EnumDesignLoadScenario> DesignLoadScenario => loadSet.LoadScenario;
        }

        extension(DataAttribute<EnumDesignLoadScenario> scenario)
        {
            internal EnumDesignLoadScenario Type => scenario.Value;
        }

        extension(DataAttribute<double> node)
        {
            /// <summary>A report node's inputs.</summary>
            internal List<IDataAttribute> Parents => node.Children;
        }

        extension(StrakeIntermediate intermediate)
        {
            internal List<IntermediateLoadSet> IntermediateLoadSets => intermediate.IntermediateLoadSetList;
            /// <summary>The report node of the strake's default load set.</summary>
            internal DataAttribute<double> DefaultLoadSet => CompartmentEppModelNames.Held(intermediate, "DefaultLoadSet", () => new DataAttribute<double>(0.0, "Default load set", "-"));
        }

        extension(IntermediateLoadSet intermediate)
        {
            internal List<IDataAttribute> AssetNodes => Root(intermediate).Children;
            internal void AddAssetNode(IDataAttribute node, string reference, string note) => Root(intermediate).AddTreeNode(node, reference, note);
            /// <summary>The load set the strake takes by default (none unless set), and the horizontal wave bending moment's nodes.</summary>
            internal LoadSet DefaultLoadSet { get => CompartmentEppModelNames.Held<LoadSet>(intermediate, "DefaultLoadSet", () => null); set => CompartmentEppModelNames.Hold(intermediate, "DefaultLoadSet", value); }
            internal HorizontalWaveBendingNodes MulttuleIn => CompartmentEppModelNames.Held(intermediate, "MulttuleIn", () => new HorizontalWaveBendingNodes(intermediate));
            internal AssetNode Fy => CompartmentEppModelNames.Held(intermediate, "Fy", () => new AssetNode(null, "Specified minimum yield stress, ReH", "N/mm2"));
            internal AssetNode k => CompartmentEppModelNames.Held(intermediate, "k", () => new AssetNode(null, "Material factor, k", "-"));
            internal AssetNode FyByK => CompartmentEppModelNames.Held(intermediate, "FyByK", () => new AssetNode(null, "Yield stress over material factor, ReH / k", "N/mm2"));
            internal AssetNode YieldStress => CompartmentEppModelNames.Held(intermediate, "YieldStress", () => new AssetNode(null, "Yield stress, ReH", "N/mm2"));
        }

        private static AssetNode Root(IntermediateLoadSet intermediate) => CompartmentEppModelNames.Held(intermediate, "AssetNodes", () => new AssetNode(null, "Load set", "-"));
    }

    /// <summary>
    /// The nodes of a load set's horizontal wave bending moment tree (CSR Pt 1 Ch 4 Sec 4 [3.3.1]): the moment Mwh,
    /// its distribution factor fm and wave coefficient Cw (the load set's hull girder values) and the stress node the
    /// tree hangs them on.
    /// </summary>
    internal class HorizontalWaveBendingNodes
    {
        private readonly IntermediateLoadSet m_loadSet;
        public HorizontalWaveBendingNodes(IntermediateLoadSet loadSet) { m_loadSet = loadSet; }
        public DataAttribute<double> SigmaHg_Mwh { get; } = new DataAttribute<double>(0.0, "Hull girder bending stress due to the horizontal wave bending moment", "N/mm2");
        public DataAttribute<double> Mwh => m_loadSet.HGLoads.Mwh;
        public DataAttribute<double> hg_Mwh_y => m_loadSet.HGLoads.Fm;
        public DataAttribute<double> SigmaHg_Mwh_kG => m_loadSet.HGLoads.Cw;
    }
}
