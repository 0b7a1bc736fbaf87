using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Interfaces;
using Csrs.NonRuleCalculationsModule;
using Unity;
using static Csrs.RuleEngine.CompartmentEppModelNames;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The names StiffenerCalculator.Calculate (StiffenerCalculator.Calculation) gives the calculator's rule objects and helpers:
    /// RuleFormulas = the stiffener local scantling, LoadCalculator = the load combination factors, GlobalHandler = the
    /// hull girder loads, PressureHandler = the accelerations (the order StiffenerCompartmentCalculator takes them in).
    /// </summary>
    public partial class StiffenerCalculator
    {
        /// <summary>
        /// The calculator of a section's stiffeners. Its constructor resolves the project's principal particulars and
        /// library from the container unnamed: they are handed out as the project's.
        /// </summary>
        public static StiffenerCalculator ForSection(SectionModel section)
        {
            Global.Container.RegisterFactory<PrincipleParticularsModel>(c => PrincipleParticularsModel.Instance);
            Global.Container.RegisterFactory<ProjectLibrary>(c => ModelManager.GetProjectLibrary());
            return new StiffenerCalculator(section);
        }

        private LocalScantling RuleFormulas => m_currentLocalScantling;
        private LoadCombinationFactor LoadCalculator => m_lcf;
        private HullGirderLoads GlobalHandler => m_hGLoads;
        private Acceleration PressureHandler => m_currentAcceleration;

        /// <summary>The rule engine's log (the program's log).</summary>
        private static class OutputLog
        {
            public static void AddMessage(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
            public static void AddError(string message) => CsrsFrameworkHelper.Log(message, EnumCategory.Error, EnumPriority.High);
            public static string CreateLuaLogMessage(string source, string target, string message, string entity, string section, bool show, EnumErrorType type, EnumErrorCategory category, string help, string key, string details, int row, int column)
                => string.Format("{0} [{1}] {2} ({3}, {4})", key, type, message, source, entity);
        }

        private static class UI
        {
            public static void Log(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);
        }

        private static class Units
        {
            /// <summary>A value as a node of the result tree.</summary>
            public static DataAttribute<double> GetTreeComponentInstance(double value, string description, string unit) => new DataAttribute<double>(value, description, unit);
        }

        private static class GeneralPurpose
        {
            /// <summary>L2: the rule length, but not greater than 300 m (CSR Pt 1 Ch 1 Sec 4 Table 2).</summary>
            public static double GetL2(double ruleLength) => Math.Min(ruleLength, 300);
            public static double? GetValueOrNull(DataAttribute<double> attribute) => attribute == null || double.IsNaN(attribute.Value) || attribute.Value == 0 ? (double?)null : attribute.Value;
            public static double? GetValueOrNull(NDataAttribute<double> attribute) => attribute?.NullableValue;
        }

        private static class MathHelper
        {
            /// <summary>Rounds a thickness up to the next 0.5 mm (CSR Pt 1 Ch 3 Sec 2 [1.2]).</summary>
            public static double RoundUp(double value) => double.IsNaN(value) ? value : Math.Ceiling(value * 2 - 1e-9) / 2;
        }

        private static class MaterialManager
        {
            public static MaterialModel GetMaterial(int materialId) => MaterialLibrary.GetMaterial(materialId);
        }

        private static class CompartmentInformationManager
        {
            public static CompartmentInformation GetCompartment(int compartmentId) => CompartmentInformationModel.Instance?.CompartmentInformationList?.FirstOrDefault(c => c.CompartmentID.Value == compartmentId);
        }

        /// <summary>
        /// The stiffener's steps before its load sets run (the load set processing): the stiffener local scantling takes the
        /// intermediate, its geometry steps (hstf, dshr, fshr, fbdg) over the attached plate's net thickness, and then each load set
        /// recorded on the stiffener is sized (Z and web thickness, CSR Pt 1 Ch 6 Sec 5 [1.1.2]/[1.1.1]) into the intermediate's load sets.
        /// The sizing of one load set is this class's SizeLoadSet; LoadSetStiffenerCalculator.GetStiffenerCalculator hands on to it too.
        /// </summary>
        internal static class LoadSetProcessStiffener
        {
            public static void Process(StiffenerCalculator calculator, StiffenerIntermediate intermediate, StiffenerProperty stiffener, LSStrake strake, LocalScantling localScantling, MaterialModel material)
            {
                var scantling = localScantling as StiffenerLocalScantling;
                if (scantling == null) return;
                scantling.InitializeIntermediate(intermediate);
                scantling.Calculate(stiffener, strake?.TnetOff.Value ?? 0);
                foreach (IntermediateLoadSet recorded in stiffener.IntermediateLoadSetList ?? new List<IntermediateLoadSet>())
                {
                    LoadSet loadSet = recorded.CurrentLoadSet;
                    if (loadSet == null) continue;
                    scantling.CalculateLoadSetDependents(stiffener, loadSet);
                    SizeLoadSet(scantling, loadSet, stiffener, intermediate, calculator.GlobalHandler, material);
                    var result = new IntermediateLocalScantling();
                    result.SectionModulus.Value = scantling.SectionModulus.Value;
                    result.NetThickness.Value = scantling.NetThickness.Value;
                    intermediate.LoadSets.Add(new IntermediateLoadSet { CurrentLoadSet = loadSet, CurrentLocalScantling = result, LoadCase = recorded.LoadCase ?? new DataAttribute<EnumLoadCase>(EnumLoadCase.Unknown, "Load Case", "unit") });
                }
            }

            /// <summary>
            /// The stiffener under one load set (CSR Pt 1 Ch 6 Sec 5 [1.1]): Cs from the hull girder stresses in hogging and sagging,
            /// the net section modulus Z ([1.1.2]) over the effective bending span l_bdg and the net web thickness tw ([1.1.1]) over the
            /// effective shear span l_shr, with tau_eH = ReH / sqrt(3) and the magnitudes of pressure and force, into the intermediate's
            /// ZNet / TwNetReq. The spans are the intermediate's, which the stiffener calculator sets before its load sets run (the ones
            /// its report explains Z and tw with); an intermediate that holds none (a load set calculator run on its own) takes the
            /// stiffener's effective spans.
            /// </summary>
            internal static void SizeLoadSet(LocalScantling scantling, LoadSet loadSet, StiffenerProperty stiffener, StiffenerIntermediate intermediate, HullGirderLoads hullGirder, MaterialModel material)
            {
                double reh = material?.YieldStrength.Value ?? 0;
                scantling.Cscalc(true, hullGirder?.SigmHgHog.Value ?? 0, hullGirder?.SigmHgSag.Value ?? 0, reh);
                double p = Math.Abs(loadSet.TotalPressure.Value), s = stiffener.Spacing.Value, force = Math.Abs(loadSet.TotalForce.Value);
                double lbdg = intermediate.Lbdg?.Nvalue ?? stiffener.Lbdg.Value, lshr = intermediate.Lshr?.Nvalue ?? stiffener.Lshr.Value;
                scantling.SectionModulus_Z(p, s, reh, lbdg, loadSet.Id.Value, force);
                scantling.NetThicknessCalc(p, s, lshr, reh / Math.Sqrt(3), loadSet.Id.Value, force);
                intermediate.ZNet.Value = scantling.SectionModulus.Value;
                intermediate.TwNetReq.Value = scantling.NetThickness.Value;
            }
        }

        /// <summary>The hull girder bending stress at the stiffener (CSR Pt 1 Ch 6 Sec 2 [1.1]) as the shear web thickness's report reads it.</summary>
        private static class CalculateHullGirderBending
        {
            public static void CalculateHullGirderBendingStresses(StiffenerCalculator calculator, StiffenerIntermediate intermediate, StiffenerProperty stiffener)
            {
                double hog = calculator.GlobalHandler?.SigmHgHog.Value ?? 0, sag = calculator.GlobalHandler?.SigmHgSag.Value ?? 0;
                intermediate.SigmaAxial.Value = Math.Abs(hog) >= Math.Abs(sag) ? hog : sag;
                intermediate.RequiredShearWebThickness.AddReferenceNode(intermediate.SigmaAxial, "1-6-2/1.1", "");
            }
        }

        /// <summary>The lateral pressure section modulus checked against the load sets it came from (the report's nodes).</summary>
        private static class NonRuleStiffenerCalcs
        {
            public static void LoadSetCheckAgainst(StiffenerCalculator calculator, StiffenerIntermediate intermediate)
            {
                foreach (IntermediateLoadSet loadSet in intermediate.LoadSets ?? new List<IntermediateLoadSet>())
                {
                    intermediate.RequireNetSectionModulusLateral.AddReferenceNode(new DataAttribute<double>(loadSet.Results.RequiredSectionModulus.Value, "Required net section modulus, " + loadSet.CurrentLoadSet?.Id.Value, "cm3"), "1-6-5/ 1.1.2", "");
                }
            }
        }

        /// <summary>
        /// The minimum yield stress criterion of a longitudinal (CSR Pt 1 Ch 6 Sec 5 [1.1.4]): the section modulus the
        /// stiffener's hull girder stress asks for, Z = Zp ... taken through the local scantling's criterion at the offered moduli.
        /// </summary>
        private static class LoadSetCalculator
        {
            public static void CalculateMaxYieldStress(StiffenerCalculator calculator, StiffenerIntermediate intermediate, LSStiffener match, StiffenerProperty stiffener, MaterialModel material, SectionModel section)
            {
                double sigmaHg = calculator.GlobalHandler?.MaxStressAll.Value ?? 0;
                calculator.RuleFormulas.CalculateMinYieldStressCriteria(intermediate.Reh_p.Value, sigmaHg, intermediate.ZPlasticOff.Value, match.SMnetOff.Value);
                intermediate.RequireNetSectionModulusLongy.Value = calculator.RuleFormulas.MinYieldStressCriteria.Value;
                intermediate.RequireNetSectionModulusLongy.AddReferenceNode(calculator.RuleFormulas.MinYieldStressCriteria, "1-6-5/1.1.4", "");
            }
        }

        /// <summary>The corrosion addition of the stiffener's web or flange as a node of its result tree (CSR Pt 1 Ch 3 Sec 3 Table 1).</summary>
        private static class CorrosionHelper
        {
            public static void AddCorrosionNode(StiffenerCalculator calculator, LSStrake strake, ref LSStiffener match, string part, StiffenerProperty stiffener)
            {
                var node = new DataAttribute<double>(match.CorrosionAddition.Value, "Corrosion addition, " + part, "mm");
                match.IntermediateResults.CalculationTree.AddReferenceNode(node, "1-3-3/Table 1", "");
            }
        }
    }

    /// <summary>The offered profile's net section properties and moment of inertia (the non-rule stiffener calculations).</summary>
    public sealed class NonRuleStiffenerSectionCalcs
    {
        /// <summary>Net area (cm2), neutral axis height (mm) and moment of inertia (cm4) of the bare profile: web hw x tw and flange bf x tf, less corrosion.</summary>
        public double[] GetSectionProperties(StiffenerProperty stiffener, LSStiffener result)
        {
            double tc = result.CorrosionAddition.Value;
            StiffenersModel profile = StiffenerCalculatorModelNames.LibraryProfile(stiffener);
            double hw = profile?.DW.Value ?? 0, tw = Math.Max(0, (profile?.TW.Value ?? 0) - tc), bf = profile?.BF.Value ?? 0, tf = Math.Max(0, (profile?.TF.Value ?? 0) - tc);
            return Composite(new[] { hw * tw, bf * tf }, new[] { hw / 2, hw + tf / 2 }, new[] { tw * hw * hw * hw / 12, bf * tf * tf * tf / 12 });
        }

        /// <summary>
        /// The offered net moment of inertia (cm4) and net section modulus (cm3) of the stiffener with its attached plate of breadth
        /// s and the strake's net thickness (CSR Pt 1 Ch 3 Sec 7 [1.4]); the plate's yield stress is handed back for the required inertia.
        /// </summary>
        public void GetOfferedMomentOfInertia(StiffenerProperty stiffener, LSStiffener result, StrakeModel strake, ref DataAttribute<double> plateYieldStress)
        {
            double tc = result.CorrosionAddition.Value;
            StiffenersModel profile = StiffenerCalculatorModelNames.LibraryProfile(stiffener);
            double hw = profile?.DW.Value ?? 0, tw = Math.Max(0, (profile?.TW.Value ?? 0) - tc), bf = profile?.BF.Value ?? 0, tf = Math.Max(0, (profile?.TF.Value ?? 0) - tc);
            double tp = strake?.NetThickness.Value ?? 0, s = stiffener.Spacing.Value;
            double[] p = Composite(new[] { s * tp, hw * tw, bf * tf }, new[] { -tp / 2, hw / 2, hw + tf / 2 }, new[] { s * tp * tp * tp / 12, tw * hw * hw * hw / 12, bf * tf * tf * tf / 12 });
            result.MIOff.Value = p[2];
            double distance = Math.Max(hw + tf - p[1], p[1] + tp);
            result.SMnetOff.Value = distance > 0 ? p[2] * 10 / distance : 0;
            MaterialModel plate = strake != null ? MaterialLibrary.GetMaterial(strake.MaterialID.Value) : null;
            if (plate != null) plateYieldStress = new DataAttribute<double>(plate.YieldStrength.Value, "Specified minimum yield stress of the attached plate, ReH-P", "N/mm2");
        }

        /// <summary>Area (cm2), neutral axis (mm) and inertia about it (cm4) of rectangles (areas mm2, centroids mm, own inertias mm4).</summary>
        private static double[] Composite(double[] areas, double[] centroids, double[] inertias)
        {
            double area = areas.Sum();
            double na = area > 0 ? areas.Select((a, i) => a * centroids[i]).Sum() / area : 0;
            double inertia = areas.Select((a, i) => inertias[i] + a * (centroids[i] - na) * (centroids[i] - na)).Sum();
            return new[] { area / 100, na, inertia / 1e4 };
        }
    }

    /// <summary>A stiffener's key: its section and number.</summary>
    internal sealed class StiffenerKey
    {
        private readonly StiffenerProperty m_stiffener;
        internal StiffenerKey(StiffenerProperty stiffener) { m_stiffener = stiffener; }
        internal int SectionId { get => m_stiffener.SectionID.Value; set => m_stiffener.SectionID.Value = value; }
        internal int StiffenerNumber => m_stiffener.StiffenerID.Value;
    }

    /// <summary>A critical load set of the stiffener: its pressure, load case, description and id.</summary>
    internal sealed class CriticalLoadSet
    {
        internal DataAttribute<double> Pressure { get; } = new DataAttribute<double>(0, "Pressure, P", "kN/m2");
        internal LoadCaseName LoadCase { get; } = new LoadCaseName();
        internal DataAttribute<string> Description { get; } = new DataAttribute<string>(string.Empty);
        internal DataAttribute<EnumLoadSetId> LoadSetId { get; } = new DataAttribute<EnumLoadSetId>();
    }

    internal sealed class LoadCaseName
    {
        internal string Name { get; set; }
    }

    /// <summary>Members StiffenerCalculator.Calculate reads under the names of another version of the data model.</summary>
    internal static class StiffenerCalculatorModelNames
    {
        /// <summary>The project library's profile of a stiffener.</summary>
        internal static StiffenersModel LibraryProfile(StiffenerProperty stiffener)
            => ModelManager.GetProjectLibrary()?.StiffenersList?.FirstOrDefault(p => p.StiffProfID.Value == stiffener.StiffProfile.Value);

        extension(int value) { internal int Value => value; }
        extension(string value) { internal string Value => value; }
        extension(double value) { internal double Value => value; }
        extension(StrakeTypes? value) { internal StrakeTypes? NullableValue => value; }

        extension(StiffenerProperty stiffener)
        {
            internal Point3D HullGirderPoint { get => stiffener.HullGirderLcp; set => stiffener.HullGirderLcp = value; }
            internal StiffenerKey StiffenerKeyInfo => new StiffenerKey(stiffener);
            /// <summary>The profile type attribute of the stiffener's library profile (the same attribute the library holds).</summary>
            internal DataAttribute<StiffenerProfileType> ProfileType => LibraryProfile(stiffener)?.ProfileType;
            internal Point3D LCPoint => stiffener.Lcp;
            internal DataAttribute<bool> IsVertical => Held(stiffener, "IsVertical", () => new DataAttribute<bool>(false));
            internal NDataAttribute<double> SpacingToNearest => stiffener.SecondaryStiffSpacing;
            internal NDataAttribute<double> LengthBetweenSupports => stiffener.TotalSpan;
            internal DataAttribute<double> EffectiveLBDCoef => stiffener.Lbdg;
            internal int[] CompartmentIds { get => stiffener.AttachedComparetments; set => stiffener.AttachedComparetments = value; }
            internal DataAttribute<BoundaryConditionType> Location => stiffener.CurrentBoundaryCondition;
        }

        extension(LSStiffener result)
        {
            internal int StiffenerNumber => result.StiffenerID.Value;
            internal StiffenerIntermediate IntermediateResults { get => result.StiffenerIM; set => result.StiffenerIM = value; }
            internal DataAttribute<StiffenerProfileType> ProfileType { get => Held<DataAttribute<StiffenerProfileType>>(result, "ProfileType", () => null); set => Hold(result, "ProfileType", value); }
            internal NDataAttribute<double> NetWebThickness => result.TwnetOff;
            internal NDataAttribute<double> NetFlangeThickness => result.TfnetOff;
            internal DataAttribute<double> NetFaceThickness => Held(result, "NetFaceThickness", () => new DataAttribute<double>(double.NaN, "Net face plate thickness", "mm"));
            internal NDataAttribute<double> RequireMomentOfInertia => result.MIReq;
            internal NDataAttribute<double> OfferedMomentOfInertia => result.MIOff;
            internal NDataAttribute<double> OfferedNetSectionModulus => result.SMnetOff;
            internal NDataAttribute<double> RequireNetSectionModulus => result.SMnetReq;
            internal NDataAttribute<double> NetRequiredWebThickness => result.TwnetReq;
            internal NDataAttribute<double> NetRequiredFlangeThickness => result.TfnetReq;
            internal NDataAttribute<bool> IsErrorState => result.IsAssessmentFailed;
        }

        extension(StiffenersModel profile)
        {
            /// <summary>A face plate: the library profiles have none.</summary>
            internal DataAttribute<double> FaceThickness => new DataAttribute<double>(0);
        }

        extension(StiffenerIntermediate im)
        {
            internal NDataAttribute<double> AttachedPlateYieldStress => im.Reh_p;
            internal NDataAttribute<double> LshrDefault => im.Lshr;
            internal NDataAttribute<double> LbdgDefault => im.Lbdg;
            internal TreeComponent CalculationTree { get => im.StiffTree; set => im.StiffTree = value; }
            internal DataAttribute<double> ConnectedStrakePanelAngle => Attribute(im, "ConnectedStrakePanelAngle", "Angle of the connected strake panel", "deg");
            internal DataAttribute<double> RequiredShearWebThickness => Attribute(im, "RequiredShearWebThickness", "Required net web thickness for shear, tw", "mm");
            internal DataAttribute<double> RequireNetSectionModulusLateral => Attribute(im, "RequireNetSectionModulusLateral", "Required net section modulus, Z", "cm3");
            internal DataAttribute<double> RequireNetSectionModulusLongy => Attribute(im, "RequireNetSectionModulusLongy", "Required net section modulus of the minimum yield stress criterion", "cm3");
            internal NDataAttribute<double> OfferedPlasticSectionModulus => im.ZPlasticOff;
            internal NDataAttribute<double> OfferedNetSectionModulus => im.ZOff;
            internal NDataAttribute<double> StiffenerMomentOfInertia => im.AreaEff;
            internal NDataAttribute<double> MinimumThicknessWeb => im.TwMinReq;
            internal NDataAttribute<double> MinimumThicknessFlange => im.TfMin;
            internal NDataAttribute<double> ReqSlenderWeb => im.TwSlen;
            internal NDataAttribute<double> ReqSlenderFlange => im.TfSlen;
            internal DataAttribute<double> BucklingWebThickness => Attribute(im, "BucklingWebThickness", "Required net web thickness for buckling", "mm");
            internal NDataAttribute<double> BucklingFactor => im.BUFactor;
            internal DataAttribute<double> BoundaryCondition => Attribute(im, "BoundaryCondition", "Maximum net web thickness, 2 t_off", "mm");
            internal DataAttribute<double> OffNetWebThk => Attribute(im, "OffNetWebThk", "Minimum net web thickness by the panel angle", "mm");
            internal NDataAttribute<double> SigmaAxial => im.Sigmaa;
            internal NDataAttribute<double> SigmaBending => im.Sigmab;
            internal NDataAttribute<double> EffectiveSpacing => im.Seff;
            internal NDataAttribute<double> SlendernessCoefficient => im.CSlendrnes;
            internal DataAttribute<double> PhiW => Attribute(im, "PhiW", "Angle, PHI_w", "deg");
            internal DataAttribute<double> ShearCoefficient => Attribute(im, "ShearCoefficient", "Permissible shear stress coefficient, Ct", "-");
            internal DataAttribute<double> PressureCoefficient => Attribute(im, "PressureCoefficient", "Permissible bending stress coefficient, Cs", "-");
            internal DataAttribute<double> AreaRatio => Attribute(im, "AreaRatio", "Area ratio", "-");
            internal DataAttribute<double> FlangeEccentricity => Attribute(im, "FlangeEccentricity", "Flange eccentricity, bf-out", "mm");
            internal Point3D LoadCalculationPoint { get => Held<Point3D>(im, "LoadCalculationPoint", () => null); set => Hold(im, "LoadCalculationPoint", value); }
            internal CriticalLoadSet CriticalLateralLoadSet => Held(im, "CriticalLateralLoadSet", () => new CriticalLoadSet());
            internal CriticalLoadSet CriticalShearLoadSet => Held(im, "CriticalShearLoadSet", () => new CriticalLoadSet());
        }

        private static DataAttribute<double> Attribute(object owner, string name, string description, string unit) => Held(owner, name, () => new DataAttribute<double>(0, description, unit));

        extension(IntermediateLoadSet loadSet)
        {
            internal IntermediateLocalScantling Results => loadSet.CurrentLocalScantling;
        }

        extension(IntermediateLocalScantling results)
        {
            internal DataAttribute<double> RequiredSectionModulus => results.SectionModulus;
            internal DataAttribute<double> RequiredShearThickness => results.NetThickness;
        }

        extension(LoadSet loadSet)
        {
            internal DataAttribute<double> Pressure => loadSet.TotalPressure;
            internal DataAttribute<string> Description => Held(loadSet, "Description", () => new DataAttribute<string>(loadSet.Id.Value.ToString()));
            internal DataAttribute<EnumLoadSetId> LoadSetIdOf => loadSet.Id;
        }

        extension(StrakeModel strake)
        {
            internal List<int> SubStrakeIds => (strake.SubStrakes ?? new List<StrakeModel>()).Select(p => p.StrakeID.Value).ToList();
            /// <summary>An angle the strake is given (none is recorded in this data model: no value).</summary>
            internal NDataAttribute<double> Angle => Held(strake, "Angle", () => new NDataAttribute<double>());
            internal Point3D StartPoint { get { var point = new Point3D(); point.Y.Value = strake.StartY.Value; point.Z.Value = strake.StartZ.Value; return point; } }
        }

        extension(NDataAttribute<double> attribute)
        {
            internal double? GetValue() => attribute.NullableValue;
        }

        extension(Point3D point)
        {
            internal double[] ToArray() => new[] { point.X.Value, point.Y.Value, point.Z.Value };
        }

        extension(LSStrake strake)
        {
            internal NDataAttribute<double> NetThickness => strake.TnetOff;
            internal DataAttribute<double> BlockAngle => Held(strake, "BlockAngle", () => new DataAttribute<double>(0, "Angle of the strake's panel", "deg"));
            internal DataAttribute<double> EffectiveBreadth => Held(strake, "EffectiveBreadth", () => new DataAttribute<double>(0, "Effective breadth of the attached plate", "mm"));
        }

        extension(CompartmentInformation compartment)
        {
            internal DataAttribute<bool> IsFwdStrong => Held(compartment, "IsFwdStrong", () => new DataAttribute<bool>(false));
            internal Point3D CentrePoint => compartment.COG;
            internal List<Point3D> Lcp2TankData => Held(compartment, "Lcp2TankData", () => new List<Point3D>());
            internal DataAttribute<double> Lcpx => Held(compartment, "Lcpx", () => new DataAttribute<double>(0, "Load calculation point x", "m"));
        }

        extension(SectionModel section)
        {
            /// <summary>The 3D compartments of the section: those attached to its strakes.</summary>
            internal int[] CompartmentIds => Held(section, "CompartmentIds", () => (section.StrakeList ?? new List<StrakeModel>())
                .SelectMany(s => Query.GetAttached3DCompartmentIdStarkeId(section.SectionID.Value, s.StrakeID.Value) ?? new List<int>()).Distinct().ToArray());
        }

        private static IDataQueryAPI Query => CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");

        extension(IDataQueryAPI query)
        {
            /// <summary>The compartments beside a strake, as indices into the section's CompartmentIds.</summary>
            internal List<int> GetCompartments(int sectionId, int strakeId)
            {
                int[] ids = LongModelinglModel.Instance.GetSection(sectionId)?.CompartmentIds ?? new int[0];
                return (query.GetAttached3DCompartmentIdStarkeId(sectionId, strakeId) ?? new List<int>()).Select(id => Array.IndexOf(ids, id)).Where(i => i >= 0).ToList();
            }
            /// <summary>The compartment on the stiffener's strong (forward) side: the 3D compartment it is attached to.</summary>
            internal int GetStrongCompartmentId(int sectionId, int stiffenerId) => query.GetAttached3DCompartmentIdByStiffenerId(sectionId, stiffenerId);
            /// <summary>The hull girder stress point of a stiffener: the angle of its strake with the horizontal at the point.</summary>
            internal double GetHullGirderIntersection(double[] point, List<double[]> strakePoints) => query.GetAttachedStrakeAngleWithHorizontal(point, strakePoints);
            /// <summary>A strake whose ends lie at one breadth and two heights.</summary>
            internal bool IsVerticalStrake(int sectionId, int strakeId)
            {
                StrakeModel strake = LongModelinglModel.Instance.GetSection(sectionId)?.StrakeList?.FirstOrDefault(s => s.StrakeID.Value == strakeId);
                return strake != null && Math.Abs(strake.EndY.Value - strake.StartY.Value) < 1e-6 && Math.Abs(strake.EndZ.Value - strake.StartZ.Value) > 1e-6;
            }
            internal bool IsExternalStrake(int sectionId, int strakeId) => (query.GetAttached3DCompartmentIdStarkeId(sectionId, strakeId) ?? new List<int>()).Count < 2;
        }

        extension(SqliteDBManager)
        {
            internal static SqliteDBManager GetInstance() => new SqliteDBManager();
        }

        extension(SqliteDBManager manager)
        {
            internal byte[] Serialize(object value) => manager.ObjectToByteArray(value);
            internal object Deserialize(byte[] bytes, Type type) => manager.ByteArrayToObject(bytes, type);
        }

        extension(INonRuleManager manager)
        {
            internal NonRuleStiffenerSectionCalcs StiffenerCalcs => new NonRuleStiffenerSectionCalcs();
        }

        extension(MaterialModel material)
        {
            internal DataAttribute<double> AllowableShearStress => material.TaueH;
        }

        extension(LoadCombinationFactor lcf)
        {
            /// <summary>Positions the load combination factors at x of a ship of rule length L.</summary>
            internal void SetLocation(DataAttribute<double> x, DataAttribute<double> ruleLength) => lcf.Calculate(x, ruleLength);
        }

        extension(HullGirderLoads loads)
        {
            internal void SetSpacing(double spacing) => Hold(loads, "Spacing", spacing);
            /// <summary>The hull girder loads are taken at the stiffener's hull girder point.</summary>
            internal void SetStiffener(StiffenerProperty stiffener) => loads.Input.Position = stiffener.HullGirderLcp;
            /// <summary>The largest hull girder bending stress, hogging or sagging.</summary>
            internal DataAttribute<double> MaxStressAll => new DataAttribute<double>(Math.Max(Math.Abs(loads.SigmHgHog.Value), Math.Abs(loads.SigmHgSag.Value)), "Hull girder bending stress, sigma_hg", "N/mm2");
        }

        extension(EffectiveBendAndShearSpan span)
        {
            /// <summary>The effective spans of the stiffener (CSR Pt 1 Ch 3 Sec 7 [1.1]): bending span lbdg and shear span lshr, from its total span.</summary>
            internal void Calculate(StiffenerProperty stiffener)
            {
                if (stiffener.Lbdg.Value == 0) stiffener.Lbdg.Value = stiffener.TotalSpan.NullableValue ?? 0;
                if (stiffener.Lshr.Value == 0) stiffener.Lshr.Value = stiffener.TotalSpan.NullableValue ?? 0;
            }
        }

        extension(StiffenerLocalScantling scantling)
        {
            internal StiffenerIntermediate InitialResults { set => scantling.InitializeIntermediate(value); }
        }

        extension(TreeComponent tree)
        {
            internal List<IDataAttribute> ReferenceNodes => Held<List<IDataAttribute>>(tree, "ReferenceNodes", () => null);
            internal void AddReferenceNode(IDataAttribute node, string reference, string note)
            {
                List<IDataAttribute> nodes = tree.ReferenceNodes;
                if (nodes == null) Hold(tree, "ReferenceNodes", nodes = new List<IDataAttribute>());
                nodes.Add(node);
            }
            internal void AddReferenceNode(TreeComponent node, string reference, string note) => tree.AddTreeNode(node);
            internal void RemoveReferenceNode(IDataAttribute node) => tree.ReferenceNodes?.Remove(node);
        }

        /// <summary>The stiffener scantling's report quantities (the local scantling intermediate).</summary>
        extension(LocalScantling scantling)
        {
            internal DataAttribute<double> RequiredInertiaFactor => Attribute(scantling, "RequiredInertiaFactor", "Required moment of inertia, I", "cm4");
            internal DataAttribute<double> WebArea => Attribute(scantling, "WebArea", "Net web area", "cm2");
            internal DataAttribute<double> FFlangeNet => Attribute(scantling, "FFlangeNet", "Net flange eccentricity", "mm");
            internal DataAttribute<double> FlangeArea => Attribute(scantling, "FlangeArea", "Net flange area", "cm2");
            internal DataAttribute<double> WebHeight => Attribute(scantling, "WebHeight", "Web height, hw", "mm");
            internal DataAttribute<double> FlangeWidth => Attribute(scantling, "FlangeWidth", "Flange width, bf", "mm");
            internal DataAttribute<double> TfflangeNet => Attribute(scantling, "TfflangeNet", "Net flange thickness, tf-net", "mm");
            internal DataAttribute<double> WFlangeNet => Attribute(scantling, "WFlangeNet", "Net flange width, bf-net", "mm");
            internal DataAttribute<double> ReqMinAktivWebArea => Attribute(scantling, "ReqMinAktivWebArea", "Required minimum web area", "cm2");
            internal DataAttribute<double> ReqMinAktivFlangeArea => Attribute(scantling, "ReqMinAktivFlangeArea", "Required minimum flange area", "cm2");
            internal DataAttribute<double> SymbolList => Attribute(scantling, "SymbolList", "Symbols", "-");
            internal DataAttribute<double> YieldStressCriteria => scantling.MinYieldStressCriteria;
            internal DataAttribute<double> AttachedPlateCoefficient => Attribute(scantling, "AttachedPlateCoefficient", "Attached plate coefficient", "-");
            internal StressResult StressResults => Held(scantling, "StressResults", () => new StressResult());

            /// <summary>The stiffener's net shear area with the attached plate's net thickness (CSR Pt 1 Ch 3 Sec 7 [1.4.3]), kept as the dshr step's.</summary>
            internal void CalculateEffectiveShearArea(StiffenerProperty stiffener, double plateNetThickness)
                => (scantling as StiffenerLocalScantling)?.Calculate(stiffener, plateNetThickness);
            internal double CalculatePlasticSectionModulus(StiffenerProperty stiffener, LSStiffener result, double lshr, double plateCorrosion, double[] sectionProperties)
                => scantling.PlasticSectionModulusOfferd(stiffener, result, lshr, plateCorrosion, sectionProperties);
            internal double CalculateRequiredMomentOfInertia(StiffenerProperty stiffener, double area, double l, double reh)
            {
                (scantling as StiffenerLocalScantling)?.SlendernessCoefficent();
                return scantling.CalcRequiredMomentOfInertia(stiffener, area, l, reh);
            }
            internal double CalculateReqMinThkWeb(BoundaryConditionType location, double ruleLength, double plateNetThickness) => scantling.MinThickness(location, ruleLength, plateNetThickness);
            internal double CalculateLSReqThkSlendernessWeb(double reh) => scantling.CalcSlenderness_tw(reh);
            internal double CalculateLSReqThkSlendernessFlange(double reh, double corrosion) => scantling.CalcSlenderness_tf(reh, corrosion);
            /// <summary>The warning of a stiffener whose yield stress exceeds 1.35 that of its plate (CSR Pt 1 Ch 6 Sec 5 [1.1.4]): the criterion is worked out.</summary>
            internal void StiffenerWarningLS(double plateYieldStress, double sigmaHg, double sigmaAxial, double sigmaBending)
                => CsrsFrameworkHelper.Log(string.Format("Stiffener yield stress above 1.35 ReH-P ({0}); sigma_hg {1}, sigma_a {2}, sigma_b {3}", plateYieldStress, sigmaHg, sigmaAxial, sigmaBending), EnumCategory.Info, EnumPriority.High);
        }
    }

    /// <summary>The stresses of the minimum yield stress criterion: sigma_sb of the stiffener and of the stiffener side.</summary>
    internal sealed class StressResult
    {
        internal DataAttribute<double> SigmaSB { get; } = new DataAttribute<double>(0, "Stress, sigma_SB", "N/mm2");
        internal DataAttribute<double> SigmaSBS { get; } = new DataAttribute<double>(0, "Stress, sigma_SBS", "N/mm2");
    }
}
