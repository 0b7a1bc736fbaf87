/*
 * Adapts the data model to the member names EPPCalculator reads, mostly through C# extension
 * blocks that map each expected name onto an existing model property or onto a value obtained from
 * Held or Hold under a string key and a factory. Context exposes the rule version's name and the
 * ship types from AppContext, and CsrsContainer resolves rule objects by that name or creates
 * fresh model objects. IdentifierFactory hands out negative identifiers. Members on Composite and
 * IDataAttribute are read through reflection on the runtime type, so a missing property yields
 * null rather than a compile error.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Interfaces;
using Microsoft.Practices.Unity;
using static Csrs.RuleEngine.CompartmentEppModelNames;

namespace Csrs.Common
{
    /// <summary>
    /// The run's context as EPPCalculator reads it (017 only: a Csrs.Common type of this name would
    /// be seen by every module): the rule objects' registration name (the rule version) and the ship type.
    /// </summary>
    internal sealed class Context
    {
        /// <summary>
        /// A single shared instance; its properties hold no state and read AppContext on every
        /// access, so they follow any change to the current context.
        /// </summary>
        internal static Context Current { get; } = new Context();
        /// <summary>
        /// Comes from AppContext.Instance while the ship types come from AppContext.Current; the
        /// rule version's string form is the registration name passed to
        /// CsrsContainer.Resolve&lt;T&gt;(string).
        /// </summary>
        internal string RootAttributeName => AppContext.Instance.RuleVersion.ToString();
        internal ShipType ShipType => AppContext.Current.ShipType;
        /// <summary>
        /// RuleShipType reads RuleEngineShipType, a separate property from ShipType, so the two can
        /// differ.
        /// </summary>
        internal ShipType RuleShipType => AppContext.Current.RuleEngineShipType;
    }
}

namespace Csrs.RuleEngine
{
    /// <summary>The container EPPCalculator resolves its rule objects from.</summary>
    internal static class CsrsContainer
    {
        /// <summary>
        /// Named resolution through Unity's resolver: the name picks one registration among several
        /// of the same type, so a name with no registration fails inside the container rather than
        /// here.
        /// </summary>
        internal static T Resolve<T>(string name) => UnityInitializer.Resolver.Resolve<T>(name);

        /// <summary>The project's principal particulars, or a new object of the type (a fresh intermediate, compartment or attribute).</summary>
        internal static T Resolve<T>()
        {
            // Principal particulars are special-cased so every caller shares the one model
            // instance instead of getting an empty object.
            if (typeof(T) == typeof(PrincipleParticularsModel))
            {
                // The cast goes through object because the compiler cannot convert a
                // PrincipleParticularsModel to an open T directly; T is known to match from the
                // check above.
                return (T)(object)PrincipleParticularsModel.Instance;
            }
            // T has no new() constraint, so a type without a public parameterless constructor
            // compiles but throws MissingMethodException here at run time.
            return Activator.CreateInstance<T>();
        }
    }

    /// <summary>EPPCalculator's compartment calculator: CompartmentEppCalculator (same constructor).</summary>
    internal sealed class CompartmentCalculator : CompartmentEppCalculator
    {
        /// <summary>
        /// Passes every argument unchanged to CompartmentEppCalculator; the subclass only gives
        /// EPPCalculator the name it expects.
        /// </summary>
        internal CompartmentCalculator(SectionModel section, int strakeId, LoadCombinationFactor lcf, HullGirderLoads hgLoads, Acceleration acceleration, LocalScantling localScantling, EPPModel epp, bool isLSApplicable, bool isDoubleSkin, StrakeIntermediate strakeIntermediate, PrincipleParticularsModel ppmodel, bool isLateralPressureApplicable)
            : base(section, strakeId, lcf, hgLoads, acceleration, localScantling, epp, isLSApplicable, isDoubleSkin, strakeIntermediate, ppmodel, isLateralPressureApplicable)
        {
        }
    }

    /// <summary>A new identifier: negative, so it never names a compartment of the model.</summary>
    internal static class IdentifierFactory
    {
        private static int sm_last;
        /// <summary>
        /// Interlocked.Decrement is atomic, so concurrent callers each get a distinct value: the
        /// first call returns -1, the next -2, and so on.
        /// </summary>
        internal static int Create() => System.Threading.Interlocked.Decrement(ref sm_last);
    }

    internal static class EnumErrorHelper
    {
        /// <summary>
        /// Builds one line of text: for id "E1", error "Too thin" and source "Plate" it yields "E1:
        /// Too thin (Plate, &lt;type&gt;, &lt;category&gt;)", with the two enums in their ToString
        /// form.
        /// </summary>
        internal static string GetError(string dataKey, string detail, string error, string source, string location, bool isError, EnumErrorType type, EnumErrorCategory category, string context, string id, string extra, double value1, double value2)
            => string.Format("{0}: {1} ({2}, {3}, {4})", id, error, source, type, category);
    }

    /// <summary>The aspect ratio of the EPP (CSR Pt 1 Ch 6 Sec 4: alpha_p = 1.2 - b / (2.1 a), at most 1).</summary>
    internal sealed class PanelAspectRatioValues
    {
        /// <summary>
        /// Keeps the given attribute as the correction factor; the LocalScantling extension passes
        /// its Alpha attribute here.
        /// </summary>
        internal PanelAspectRatioValues(DataAttribute<double> correctionFactor) { CorrectionFactor = correctionFactor; }
        internal DataAttribute<double> CorrectionFactor { get; }
        /// <summary>
        /// Starts at 0; the unit "-" marks a dimensionless ratio.
        /// </summary>
        internal DataAttribute<double> AspectRatio { get; } = new DataAttribute<double>(0, "Aspect ratio of the plate panel, a/b", "-");
    }

    /// <summary>The results of one load set of an EPP (its required net thickness).</summary>
    internal sealed class LoadSetThicknessResult
    {
        /// <summary>
        /// Each result object gets its own three attributes, all starting at 0.
        /// </summary>
        internal DataAttribute<double> RequiredThickness { get; } = new DataAttribute<double>(0, "Required net thickness", "mm");
        internal DataAttribute<double> CalculatedReqThckForOnlyID_previous { get; } = new DataAttribute<double>(0);
        internal DataAttribute<double> CalculateThicknessOnlyForID { get; } = new DataAttribute<double>(0);
    }

    /// <summary>Members EPPCalculator reads under the names of another version of the data model.</summary>
    internal static class EppCalculatorModelNames
    {
        /// <summary>
        /// Static extension members on Logger, so callers write Logger.LogWarning(...) while the
        /// call goes to CsrsFrameworkHelper.Log.
        /// </summary>
        extension(Logger)
        {
            internal static void LogWarning(string message, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, category, priority);
            internal static void LogError(string message, Exception exception, EnumCategory category, EnumPriority priority) => CsrsFrameworkHelper.Log(message, exception, category, priority);
            // Logs the error text with the Error category at High priority and no exception
            // object.
            internal static void UpdateError(string error) => CsrsFrameworkHelper.Log(error, EnumCategory.Error, EnumPriority.High);
        }

        /// <summary>
        /// Each member looks the property up on the runtime type, so a subclass's property is
        /// found; a missing property or a value of another type gives null through ?. and as.
        /// </summary>
        extension(Composite composite)
        {
            internal List<IDataAttribute> Children => composite.GetType().GetProperty("Children")?.GetValue(composite) as List<IDataAttribute>;
            internal string Id => composite.GetType().GetProperty("ID")?.GetValue(composite) as string;
            internal string Name => composite.GetType().GetProperty("Name")?.GetValue(composite) as string;
            // When no Reference property exists nothing is written; a Reference property of a
            // non-string type makes SetValue throw ArgumentException.
            internal void SetMetaData(string reference) => composite.GetType().GetProperty("Reference")?.SetValue(composite, reference);
        }

        extension(IDataAttribute attribute)
        {
            internal string Id => attribute.GetType().GetProperty("ID")?.GetValue(attribute) as string;
            // Same reflection lookup as for Composite: null when the attribute's runtime type has
            // no Children property of that list type.
            internal List<IDataAttribute> Children => attribute.GetType().GetProperty("Children")?.GetValue(attribute) as List<IDataAttribute>;
        }

        extension<T>(DataAttribute<T> attribute)
        {
            internal void AddChildren(IEnumerable<IDataAttribute> children)
            {
                // Null input counts as empty; ToList takes a snapshot first, so adding children
                // taken from the same list does not change the sequence being enumerated.
                foreach (IDataAttribute child in (children ?? Enumerable.Empty<IDataAttribute>()).ToList()) attribute.Add(child);
            }
            // Goes through the reflected Children list, so nothing is removed when that list is
            // null; a child that is not an IDataAttribute becomes null before Remove.
            internal void Remove(Composite child) => attribute.Children?.Remove(child as IDataAttribute);
            // The child is cast with as, so a Composite that is not an IDataAttribute reaches Add
            // as null.
            internal void Add(Composite child, string reference, string note) => attribute.Add(child as IDataAttribute, reference, note);
        }

        /// <summary>
        /// Maps EPPCalculator's names onto StrakeIntermediate's own properties; members the
        /// intermediate lacks go through Held and Hold.
        /// </summary>
        extension(StrakeIntermediate im)
        {
            internal NDataAttribute<double> RequiredThickness => im.Treq;
            internal NDataAttribute<double> MinimumRequiredThickness => im.Treqmin;
            internal NDataAttribute<double> SloshingThickness => im.Treqslh;
            internal NDataAttribute<double> SlendernessThickness => im.Tslen;
            internal DataAttribute<double> SlendernessRatio => im.Slencoeff;
            internal DataAttribute<string> SlendernessResult => im.Slenderness;
            internal NDataAttribute<double> GrabThickness => im.T_Grab;
            internal NDataAttribute<double> StrengthThickness => im.Treqspl;
            internal NDataAttribute<bool> CalculationFailed => im.IsAssessmentFailed;
            internal DataAttribute<double> MaximumThickness => im.MaxNetThickness;
            internal NDataAttribute<int> EppId => im.EppID;
            internal DataAttribute<string> EppLabelId => im.EPPLabel;
            internal NDataAttribute<int> StrakeId { get => im.StrakeID; set => im.StrakeID = value; }
            internal NDataAttribute<double> EPPBreadth => im.Spacing;
            internal DataAttribute<EnumLoadSetId> SelectedLoadSetId => im.LoadSet;
            internal DataAttribute<EnumLoadingCondition> SelectedLoadingCondition => im.LoadCondition;
            internal List<IntermediateLoadSet> ListOfLoadSets { get => im.IntermediateLoadSetList; set => im.IntermediateLoadSetList = value; }
            internal List<IntermediateCompartmentInformation> ListOfSelectedLC => im.CompartmentList;
            // Creates the point and stores it in YZ on the first read, so later reads and writes
            // hit the same Point3D.
            internal Point3D LCP => im.YZ ?? (im.YZ = new Point3D());
            internal DataAttribute<double> DynamicNetThickness => Held(im, "DynamicNetThickness", () => new DataAttribute<double>(0, "Dynamic net thickness", "mm"));
            // Getter and setter use the same key string, so renaming one without the other splits
            // them apart; the same holds for every get/set pair below.
            internal DataAttribute<double> ParentNodes_ReqThickness { get => Held(im, "ParentNodes_ReqThickness", () => new DataAttribute<double>(0, "Maximum net thickness, t", "mm")); set => Hold(im, "ParentNodes_ReqThickness", value); }
            internal DataAttribute<double> ParentNodes_Stiffener => Held(im, "ParentNodes_Stiffener", () => new DataAttribute<double>(0, "Stiffener requirement", "mm"));
            internal DataAttribute<double> DoubleBottomGirder { get => Held(im, "DoubleBottomGirder", () => new DataAttribute<double>(0, "mm")); set => Hold(im, "DoubleBottomGirder", value); }
            internal DataAttribute<double> SingleBottomFloorShear { get => Held(im, "SingleBottomFloorShear", () => new DataAttribute<double>(0, "mm")); set => Hold(im, "SingleBottomFloorShear", value); }
            internal DataAttribute<string> Title { get => Held(im, "Title", () => new DataAttribute<string>(string.Empty)); set => Hold(im, "Title", value); }
            // An int rather than an attribute; the factory supplies 0 as the starting value.
            internal int Identifier { get => Held(im, "Identifier", () => 0); set => Hold(im, "Identifier", value); }
            internal DataAttribute<int> ShipSide { get => Held(im, "ShipSide", () => new DataAttribute<int>(0)); set => Hold(im, "ShipSide", value); }
            internal DataAttribute<double> CalculateThicknessOnlyForID => Held(im, "CalculateThicknessOnlyForID", () => new DataAttribute<double>(0));
            internal DataAttribute<double> CalculatedReqThckForOnlyID_previous => Held(im, "CalculatedReqThckForOnlyID_previous", () => new DataAttribute<double>(0));
            internal DataAttribute<double> CalculateThicknessForID { get => Held(im, "CalculateThicknessForID", () => new DataAttribute<double>(0)); set => Hold(im, "CalculateThicknessForID", value); }
        }

        extension(IntermediateLoadSet loadSet)
        {
            // All three members pass the key "Result" with a LoadSetThicknessResult factory;
            // CalculateThicknessForID hands back that result's CalculateThicknessOnlyForID
            // attribute.
            internal LoadSetThicknessResult Result => Held(loadSet, "Result", () => new LoadSetThicknessResult());
            internal LoadSetThicknessResult OnlyIdResult => Held(loadSet, "Result", () => new LoadSetThicknessResult());
            internal DataAttribute<double> CalculateThicknessForID => Held(loadSet, "Result", () => new LoadSetThicknessResult()).CalculateThicknessOnlyForID;
        }

        extension(LoadSet loadSet)
        {
            internal DataAttribute<double> MinimumRequiredThickness => Held(loadSet, "MinimumRequiredThickness", () => new DataAttribute<double>(0, "Minimum required net thickness", "mm"));
            // Only renames the load set's LoadCondition attribute.
            internal DataAttribute<EnumLoadingCondition> LoadingCondition => loadSet.LoadCondition;
        }

        extension(IntermediateCompartmentInformation compartment)
        {
            // A design sea load held per compartment entry, in kN/m2, starting at 0.
            internal DataAttribute<double> DesignSeaLoad => Held(compartment, "DesignSeaLoad", () => new DataAttribute<double>(0, "Design sea load", "kN/m2"));
        }

        extension(EPPModel epp)
        {
            // Reads and writes the model's AttachedComparetments array under the spelling the
            // model uses; setting it replaces the whole array.
            internal int[] CompartmentIds { get => epp.AttachedComparetments; set => epp.AttachedComparetments = value; }
            internal DataAttribute<string> EppLabelId => epp.EPPLabel;
            internal DataAttribute<int> EPPModelId => epp.EPPId;
            internal DataAttribute<double> DynamicNetThickness => Held(epp, "DynamicNetThickness", () => new DataAttribute<double>(0, "Dynamic net thickness", "mm"));
            /// <summary>The panel length a (m): the EPP's length.</summary>
            internal DataAttribute<double?> FrameSpace => epp.EPPLength;
            internal DataAttribute<double?> PanelLength => epp.EPPLength;
            internal StiffenerProperty AttachedStiffener => null;
            internal DataAttribute<double> ZStart => epp.StartZ;
            internal DataAttribute<double> ZEnd => epp.EndZ;
            internal DataAttribute<StiffenerPlatingTypes> StiffenerPlating => epp.EPPFrameSystem;
            internal DataAttribute<int> MaterialGrade => epp.MaterialID;
        }

        extension(LSStrake strake)
        {
            // Creates the collection and assigns it to StrakeIM on the first read, so items added
            // through this member stay on the strake.
            internal ObservableCollectionExtention<StrakeIntermediate> ListOfStrakeIntermediates => strake.StrakeIM ?? (strake.StrakeIM = new ObservableCollectionExtention<StrakeIntermediate>());
            internal NDataAttribute<int> StrakeModelId => strake.StrakeID;
            internal DataAttribute<int> ShipSide => Held(strake, "ShipSide", () => new DataAttribute<int>(0));
            internal NDataAttribute<ContentType> FirstSideContent => strake.Tc1ContentType;
            internal NDataAttribute<ContentType> SecondSideContent => strake.TC2ContentType;
            internal DataAttribute<double> FirstSideCorrosionAddition => Held(strake, "FirstSideCorrosionAddition", () => new DataAttribute<double>(0, "Corrosion addition of the first side", "mm"));
            internal DataAttribute<double> SecondSideCorrosionAddition => Held(strake, "SecondSideCorrosionAddition", () => new DataAttribute<double>(0, "Corrosion addition of the second side", "mm"));
        }

        extension(SectionModel section)
        {
            internal DataAttribute<int> DesignStructureEntityTypeID => section.SectionID;
            // A null StrakeList gives a new empty list that is not stored on the section, so items
            // added to it are lost.
            internal List<StrakeModel> ListOfStrakes => section.StrakeList ?? new List<StrakeModel>();
            internal DataAttribute<double> PanelAspectRatio => Held(section, "PanelAspectRatio", () => new DataAttribute<double>(0));
            // Builds a new attribute on every read from the section number; SectionID 3 gives the
            // name "3".
            internal DataAttribute<string> Name => new DataAttribute<string>(section.SectionID.Value.ToString());
        }

        extension(StrakeModel strake)
        {
            internal DataAttribute<int> EntityId => strake.StrakeID;
            // HeightFromKeel and EndHeightFromKeel map to the strake's start and end Z.
            internal DataAttribute<double> HeightFromKeel => strake.StartZ;
            internal DataAttribute<double> EndHeightFromKeel => strake.EndZ;
        }

        extension(CompartmentInformation)
        {
            // Resolves the "Root" object from the container and takes the first compartment whose
            // CompartmentID equals id; a missing model, a missing collection or no match gives
            // null.
            internal static CompartmentInformation GetCompartmentById(int id)
                => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CompartmentInformationModel?.CompInfoColl?.FirstOrDefault(p => p.CompartmentID.Value == id);
        }

        extension(CompartmentInformation compartment)
        {
            // The value is obtained from Held under its key and starts at 0.
            internal DataAttribute<double> LL_DraughtCondition => Held(compartment, "LL_DraughtCondition", () => new DataAttribute<double>(0));
        }

        extension(PrincipleParticularsModel principal)
        {
            // L is the rule length from the principal particulars.
            internal DataAttribute<double> L => principal.RuleLength;
        }

        extension(MaterialModel)
        {
            // A static member on MaterialModel that forwards the id to ModelManager.GetMaterial.
            internal static MaterialModel GetSingleMaterial(int materialId) => ModelManager.GetMaterial(materialId);
        }

        extension(LoadSetApplicability applicability)
        {
            /// <summary>FD1/FD2 apply to a member between two compartments of the same content (the rule's design load sets for flooded holds).</summary>
            internal bool CheckMOC_CargoHoldIsSame(ContentType first, ContentType second) => applicability.IsFD1FD2Applicable(first, second);
        }

        extension(HullGirderLoads loads)
        {
            /// <summary>The section whose EPPs follow: its hold is looked up through it (RuleLookupService).</summary>
            internal void SetSectionModel(SectionModel section)
            {
                // The section is stored under "Section" before the hold number is set; a null
                // section stores null and sets HoldNumber to 0, while SectionID 4 sets it to 4.
                Hold(loads, "Section", section);
                loads.Input.HoldNumber.Value = section?.SectionID.Value ?? 0;
            }
            // Stored under the key "Epp", apart from the section.
            internal void SetEpp(EPPModel epp) => Hold(loads, "Epp", epp);
            internal void GetAndSetGeneralModelParameters() { }
            // Starts at 0.0 until a value is stored through the setter.
            internal double FrameSpace { get => Held(loads, "FrameSpace", () => 0.0); set => Hold(loads, "FrameSpace", value); }
        }

        extension(IDataQueryAPI query)
        {
            internal List<int> GetStrakeId(int sectionId, int strakeId) => new List<int> { strakeId };
            /// <summary>The compartments an EPP bounds, as the model records them on the EPP (AttachedComparetments).</summary>
            internal List<int> GetCompartmentIds(int sectionId, int eppId)
                => (LongModelinglModel.Instance.GetSection(sectionId)?.StrakeList ?? new List<StrakeModel>()).SelectMany(p => p.EppList ?? new List<EPPModel>())
                    .FirstOrDefault(p => p.EPPId.Value == eppId)?.AttachedComparetments?.ToList() ?? new List<int>();
            internal bool IsHL(int sectionId, int strakeId) => false;
            internal bool IsLC(int sectionId, int strakeId) => false;
            internal bool IsRestricted(int sectionId, int strakeId) => false;
            /// <summary>The contents of the compartments the strake's EPPs bound.</summary>
            internal List<ContentType> GetAdjacentContentTypes(int sectionId, StrakeModel strake)
                => (strake?.EppList ?? new List<EPPModel>()).SelectMany(p => p.AttachedComparetments ?? new int[0]).Distinct()
                    .Select(id => CompartmentInformation.GetCompartmentById(id)).Where(p => p != null).Select(p => p.ContentType.Value).Distinct().ToList();
        }

        extension(LocalScantling localScantling)
        {
            // The correction factor of the aspect-ratio values is the scantling's own Alpha
            // attribute.
            internal PanelAspectRatioValues PanelAspectRatio => Held(localScantling, "PanelAspectRatio", () => new PanelAspectRatioValues(localScantling.Alpha));
            // These net-thickness attributes each sit under their own key and start at 0.
            internal DataAttribute<double> WebFrameNetThickness => Held(localScantling, "WebFrameNetThickness", () => new DataAttribute<double>(0));
            internal DataAttribute<double> NetThicknessAccountedForTransverseFaceOfWebFrame => Held(localScantling, "NetThicknessAccountedForTransverseFaceOfWebFrame", () => new DataAttribute<double>(0));
            internal DataAttribute<double> NetThicknessAccountedForFlange => Held(localScantling, "NetThicknessAccountedForFlange", () => new DataAttribute<double>(0));
            internal DataAttribute<double> NetThicknessAccountedForSideShellAndOrLongerWebFrame => Held(localScantling, "NetThicknessAccountedForSideShellAndOrLongerWebFrame", () => new DataAttribute<double>(0));
            internal DataAttribute<double> WebNetThicknessForTransverseWebFrame => Held(localScantling, "WebNetThicknessForTransverseWebFrame", () => new DataAttribute<double>(0));
            internal DataAttribute<double> ShellExpansion => Held(localScantling, "ShellExpansion", () => new DataAttribute<double>(0));
            internal DataAttribute<double> DesignShearForce => localScantling.PerBendingStressCoeffSloshing;
            internal void CalculateAndSetOthorParameters() { }
            // The impact (bottom slamming / bow impact), grab and slenderness steps of the plating (PlateLocalScantling.ThicknessChecks).
            internal double GetStrakeDynamicNetThickness(EPPModel epp, double reh, int sectionId) => localScantling.ImpactThicknessCalc(epp, reh, sectionId);
            // A null spacing attribute or a null spacing value passes 0 as the spacing to
            // GrabNetThickness.
            internal double CheckDimensionsReqForBeingStrengthMember(StrakeTypes memberType, double z, double zInnerBottom, DataAttribute<double?> spacing, double k)
                => localScantling.GrabNetThickness(memberType, z, zInnerBottom, spacing?.Value ?? 0, k);
            // The slenderness ratio comes back through the out parameter directly from
            // SlendernessThicknessCalc, next to the returned thickness.
            internal double GetSlendernessThickness(StrakeTypes memberType, List<ContentType> contentTypes, double b, double reh, out double ratio)
                => localScantling.SlendernessThicknessCalc(memberType, contentTypes, b, reh, out ratio);
        }
    }
}
