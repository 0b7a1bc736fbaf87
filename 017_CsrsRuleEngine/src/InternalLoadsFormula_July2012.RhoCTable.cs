/*
 * Fills a static lookup table that chooses, for each combination of assessment type, design load
 * scenario, loading condition and class notation, a delegate that produces a cargo density as a
 * DataAttribute<double>. Every delegate receives the same five numbers (rhocu, mh, vfull, mfull,
 * mhd). Each one either passes rhocu through, returns zero, or computes a mass-over-volume ratio
 * and records the masses and volume it used as inputs. The table lives in the shared static field
 * sm_rhocDecTable and is filled only while that field is null, so InitRhoCDecTable must run before
 * anything looks values up in it. Forty entries are added: sixteen for each of two preliminary
 * scenarios and eight for one tanker scenario.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Collections.Concurrent;

namespace Csrs.RuleEngine
{
    public partial class InternalLoadsFormula_July2012
    {

        /// <summary>
        /// Runs its body at most once per non-null field. Later calls find sm_rhocDecTable already
        /// assigned and return without adding anything. Keys are System.Tuple values, which compare
        /// equal when all four items are equal, so a key built elsewhere from the same enum values
        /// matches an entry added here.
        /// </summary>
        private static void InitRhoCDecTable()
        {
            // This null test is the only guard. Once the field holds a table, the table built
            // below is what every later caller sees, and no entry is added a second time by this
            // method.
            if(sm_rhocDecTable == null)
            {
                // Key items go in the order assessment type, design load scenario, loading
                // condition, class notation, and callers must build lookup keys in that same
                // order. Every delegate lists its parameters as rhocu, mh, vfull, mfull, mhd, so
                // arguments must be passed in that order too.
                sm_rhocDecTable = new Csrs.Common.StructuralObjects.ConcurrentDecisionTable<Tuple<AssessmentType, EnumDesignLoadScenario, EnumLoadingCondition, EnumClassNotation>, RhoCDelegate>();

                // Under Scenario8R2, CSR_ESP uses rhocu unchanged only for HoldFullBallast. Its
                // three other loading conditions below return zero.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldFullBallast, EnumClassNotation.CSR_ESP), (rhocu, mh, vfull, mfull, mhd) => {
                    // Builds a new attribute on every call, so two evaluations never share a
                    // result object. No inputs are attached, so the result carries only its value.
                    return new DataAttribute<double>(rhocu);
                });

                // HoldFullBallast with NotApplicable, CSR_BC_III or CSR_BC_II_I runs this same
                // body. Density is mfull divided by vfull, with 1.0 as the lowest result.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldFullBallast, EnumClassNotation.NotApplicable), (rhocu, mh, vfull, mfull, mhd) => {
                    // The result starts at zero and gets its real value only after both inputs are
                    // attached. It is returned holding Mfull in t and VFull in m3, each with its
                    // description.
                    var ret = new DataAttribute<double>(0);
                    var mfullDA = new DataAttribute<double>(mfull, "Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull", "t");
                    var vfullDA = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                    // Both inputs are filed under the same "1-4-6/Symbols" reference text with an
                    // empty last argument. rhocu, mh and mhd are ignored in this branch.
                    ret.AddInput(mfullDA, "1-4-6/Symbols", "");
                    ret.AddInput(vfullDA, "1-4-6/Symbols", "");
                    // Example: mfull 12000 t and vfull 15000 m3 give 0.8, which is raised to 1.0.
                    // mfull 18000 and vfull 12000 give 1.5, which is kept. The division is in
                    // double, so a zero vfull gives positive infinity for a positive mfull, and
                    // NaN when mfull is also zero; Math.Max returns that NaN unchanged.
                    ret.Value = Math.Max((mfull / vfull), 1.0);
                    return ret;
                });

                // Same rule and inputs as the NotApplicable entry above. It is a separate
                // delegate, so editing one does not change the other.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldFullBallast, EnumClassNotation.CSR_BC_III), (rhocu, mh, vfull, mfull, mhd) => {
                    var ret = new DataAttribute<double>(0);
                    var mfullDA = new DataAttribute<double>(mfull, "Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull", "t");
                    var vfullDA = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                    ret.AddInput(mfullDA, "1-4-6/Symbols", "");
                    ret.AddInput(vfullDA, "1-4-6/Symbols", "");
                    ret.Value = Math.Max((mfull / vfull), 1.0);
                    return ret;
                });

                // Same mfull over vfull rule with the 1.0 floor, now for CSR_BC_II_I.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldFullBallast, EnumClassNotation.CSR_BC_II_I), (rhocu, mh, vfull, mfull, mhd) => {
                    var ret = new DataAttribute<double>(0);
                    var mfullDA = new DataAttribute<double>(mfull, "Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull", "t");
                    var vfullDA = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                    ret.AddInput(mfullDA, "1-4-6/Symbols", "");
                    ret.AddInput(vfullDA, "1-4-6/Symbols", "");
                    ret.Value = Math.Max((mfull / vfull), 1.0);
                    return ret;
                });

                // HoldEmptyBallast splits by notation: CSR_ESP and CSR_BC_II_I return zero, while
                // NotApplicable and CSR_BC_III pass rhocu through.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldEmptyBallast, EnumClassNotation.CSR_ESP), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                // rhocu is returned without recorded inputs, so the result shows no link to mh,
                // vfull or mfull.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldEmptyBallast, EnumClassNotation.NotApplicable), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(rhocu);
                });

                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldEmptyBallast, EnumClassNotation.CSR_BC_III), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(rhocu);
                });

                // Zero for CSR_BC_II_I, even though this notation computes a ratio for
                // HoldFullBallast.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldEmptyBallast, EnumClassNotation.CSR_BC_II_I), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                // Under HoldFullHeavyCargo only NotApplicable computes a value. CSR_ESP,
                // CSR_BC_III and CSR_BC_II_I all return zero.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldFullHeavyCargo, EnumClassNotation.CSR_ESP), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                // Heavy cargo density is the allowed mass plus a tenth of the homogeneous mass,
                // divided by the full volume.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldFullHeavyCargo, EnumClassNotation.NotApplicable), (rhocu, mh, vfull, mfull, mhd) => {
                    var ret = new DataAttribute<double>(0);
                    // Three inputs are recorded, MHD, MH and VFull. mfull and rhocu are not used
                    // in this branch.
                    var mhdDA = new DataAttribute<double>(mhd, "Maximum allowable cargo mass, MHD", "t");
                    var mhDA = new DataAttribute<double>(mh, "Cargo mass in a cargo hold that corresponds to the homogeneously loaded condition, MH", "t");
                    var vfullDA = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                    ret.AddInput(mhdDA, "1-4-6/Symbols", "");
                    ret.AddInput(mhDA, "1-4-6/Symbols", "");
                    ret.AddInput(vfullDA, "1-4-6/Symbols", "");
                    // Example: mhd 20000, mh 15000, vfull 12500 gives (20000 + 1500) / 12500 =
                    // 1.72. Unlike the ballast rule there is no 1.0 floor: mhd 5000, mh 10000,
                    // vfull 12000 gives 6000 / 12000 = 0.5. A zero vfull gives infinity or NaN by
                    // double division.
                    ret.Value = ((mhd + 0.1 * mh) / vfull);
                    return ret;
                });

                // Zero for CSR_BC_III under full heavy cargo.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldFullHeavyCargo, EnumClassNotation.CSR_BC_III), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldFullHeavyCargo, EnumClassNotation.CSR_BC_II_I), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                // Under HoldEmptyHeavyCargo only NotApplicable passes rhocu through. CSR_ESP,
                // CSR_BC_III and CSR_BC_II_I return zero.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldEmptyHeavyCargo, EnumClassNotation.CSR_ESP), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                // Same pass-through as the empty ballast NotApplicable entry.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldEmptyHeavyCargo, EnumClassNotation.NotApplicable), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(rhocu);
                });

                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldEmptyHeavyCargo, EnumClassNotation.CSR_BC_III), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2, EnumLoadingCondition.HoldEmptyHeavyCargo, EnumClassNotation.CSR_BC_II_I), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                // Scenario8R2_2 repeats the Scenario8R2 rows entry for entry with identical
                // bodies. Because they are separate delegates, a rule changed in one scenario
                // keeps its old form in the other until that one is edited as well.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldFullBallast, EnumClassNotation.CSR_ESP), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(rhocu);
                });

                // Full ballast, NotApplicable: mfull over vfull with the 1.0 floor, as in
                // Scenario8R2.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldFullBallast, EnumClassNotation.NotApplicable), (rhocu, mh, vfull, mfull, mhd) => {
                    var ret = new DataAttribute<double>(0);
                    var mfullDA = new DataAttribute<double>(mfull, "Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull", "t");
                    var vfullDA = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                    ret.AddInput(mfullDA, "1-4-6/Symbols", "");
                    ret.AddInput(vfullDA, "1-4-6/Symbols", "");
                    ret.Value = Math.Max((mfull / vfull), 1.0);
                    return ret;
                });

                // Same floored ratio for CSR_BC_III.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldFullBallast, EnumClassNotation.CSR_BC_III), (rhocu, mh, vfull, mfull, mhd) => {
                    var ret = new DataAttribute<double>(0);
                    var mfullDA = new DataAttribute<double>(mfull, "Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull", "t");
                    var vfullDA = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                    ret.AddInput(mfullDA, "1-4-6/Symbols", "");
                    ret.AddInput(vfullDA, "1-4-6/Symbols", "");
                    ret.Value = Math.Max((mfull / vfull), 1.0);
                    return ret;
                });

                // Same floored ratio for CSR_BC_II_I.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldFullBallast, EnumClassNotation.CSR_BC_II_I), (rhocu, mh, vfull, mfull, mhd) => {
                    var ret = new DataAttribute<double>(0);
                    var mfullDA = new DataAttribute<double>(mfull, "Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull", "t");
                    var vfullDA = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                    ret.AddInput(mfullDA, "1-4-6/Symbols", "");
                    ret.AddInput(vfullDA, "1-4-6/Symbols", "");
                    ret.Value = Math.Max((mfull / vfull), 1.0);
                    return ret;
                });

                // Empty ballast follows the same pattern as before: CSR_ESP and CSR_BC_II_I give
                // zero, while NotApplicable and CSR_BC_III give rhocu.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldEmptyBallast, EnumClassNotation.CSR_ESP), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldEmptyBallast, EnumClassNotation.NotApplicable), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(rhocu);
                });

                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldEmptyBallast, EnumClassNotation.CSR_BC_III), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(rhocu);
                });

                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldEmptyBallast, EnumClassNotation.CSR_BC_II_I), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                // Full heavy cargo: zero for CSR_ESP, CSR_BC_III and CSR_BC_II_I; only
                // NotApplicable computes.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldFullHeavyCargo, EnumClassNotation.CSR_ESP), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                // Records MHD, MH and VFull before setting the value, as in the Scenario8R2 heavy
                // cargo entry.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldFullHeavyCargo, EnumClassNotation.NotApplicable), (rhocu, mh, vfull, mfull, mhd) => {
                    var ret = new DataAttribute<double>(0);
                    var mhdDA = new DataAttribute<double>(mhd, "Maximum allowable cargo mass, MHD", "t");
                    var mhDA = new DataAttribute<double>(mh, "Cargo mass in a cargo hold that corresponds to the homogeneously loaded condition, MH", "t");
                    var vfullDA = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                    ret.AddInput(mhdDA, "1-4-6/Symbols", "");
                    ret.AddInput(mhDA, "1-4-6/Symbols", "");
                    ret.AddInput(vfullDA, "1-4-6/Symbols", "");
                    // Same unfloored (mhd + 0.1 × mh) / vfull rule. For example, mhd 20000, mh
                    // 15000, vfull 12500 again gives 1.72.
                    ret.Value = ((mhd + 0.1 * mh) / vfull);
                    return ret;
                });

                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldFullHeavyCargo, EnumClassNotation.CSR_BC_III), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldFullHeavyCargo, EnumClassNotation.CSR_BC_II_I), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                // Empty heavy cargo: only NotApplicable passes rhocu through; the other three
                // notations return zero.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldEmptyHeavyCargo, EnumClassNotation.CSR_ESP), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldEmptyHeavyCargo, EnumClassNotation.NotApplicable), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(rhocu);
                });

                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldEmptyHeavyCargo, EnumClassNotation.CSR_BC_III), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldPreliminaryFinal, EnumDesignLoadScenario.Scenario8R2_2, EnumLoadingCondition.HoldEmptyHeavyCargo, EnumClassNotation.CSR_BC_II_I), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                // YieldCSRTankers gets only Scenario5, and only the HoldFullBallast and
                // HoldEmptyHeavyCargo conditions. Other tanker combinations get no entry from this
                // method. CSR_ESP again passes rhocu through for full ballast.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldCSRTankers, EnumDesignLoadScenario.Scenario5, EnumLoadingCondition.HoldFullBallast, EnumClassNotation.CSR_ESP), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(rhocu);
                });

                // For tankers, full ballast uses mh rather than mfull, and there is no 1.0 floor.
                // So a CSR_BC notation can get a different density here than under
                // YieldPreliminaryFinal for the same hold.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldCSRTankers, EnumDesignLoadScenario.Scenario5, EnumLoadingCondition.HoldFullBallast, EnumClassNotation.NotApplicable), (rhocu, mh, vfull, mfull, mhd) => {
                    var ret = new DataAttribute<double>(0);
                    // Records MH and VFull only. mfull, mhd and rhocu are ignored.
                    var mhDA = new DataAttribute<double>(mh, "Cargo mass in a cargo hold that corresponds to the homogeneously loaded condition, MH", "t");
                    var vfullDA = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                    ret.AddInput(mhDA, "1-4-6/Symbols", "");
                    ret.AddInput(vfullDA, "1-4-6/Symbols", "");
                    // Example: mh 15000 and vfull 12000 give 1.25; mh 9000 and vfull 12000 give
                    // 0.75, which is kept as is. A zero vfull gives infinity or NaN by double
                    // division.
                    ret.Value = (mh / vfull);
                    return ret;
                });

                // Same mh over vfull rule for CSR_BC_III.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldCSRTankers, EnumDesignLoadScenario.Scenario5, EnumLoadingCondition.HoldFullBallast, EnumClassNotation.CSR_BC_III), (rhocu, mh, vfull, mfull, mhd) => {
                    var ret = new DataAttribute<double>(0);
                    var mhDA = new DataAttribute<double>(mh, "Cargo mass in a cargo hold that corresponds to the homogeneously loaded condition, MH", "t");
                    var vfullDA = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                    ret.AddInput(mhDA, "1-4-6/Symbols", "");
                    ret.AddInput(vfullDA, "1-4-6/Symbols", "");
                    ret.Value = (mh / vfull);
                    return ret;
                });

                // Same mh over vfull rule for CSR_BC_II_I.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldCSRTankers, EnumDesignLoadScenario.Scenario5, EnumLoadingCondition.HoldFullBallast, EnumClassNotation.CSR_BC_II_I), (rhocu, mh, vfull, mfull, mhd) => {
                    var ret = new DataAttribute<double>(0);
                    var mhDA = new DataAttribute<double>(mh, "Cargo mass in a cargo hold that corresponds to the homogeneously loaded condition, MH", "t");
                    var vfullDA = new DataAttribute<double>(vfull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                    ret.AddInput(mhDA, "1-4-6/Symbols", "");
                    ret.AddInput(vfullDA, "1-4-6/Symbols", "");
                    ret.Value = (mh / vfull);
                    return ret;
                });

                // Tanker empty heavy cargo: CSR_ESP returns zero.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldCSRTankers, EnumDesignLoadScenario.Scenario5, EnumLoadingCondition.HoldEmptyHeavyCargo, EnumClassNotation.CSR_ESP), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                // NotApplicable passes rhocu through. It is the only tanker empty heavy cargo
                // entry that is not zero.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldCSRTankers, EnumDesignLoadScenario.Scenario5, EnumLoadingCondition.HoldEmptyHeavyCargo, EnumClassNotation.NotApplicable), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(rhocu);
                });

                // CSR_BC_III and the CSR_BC_II_I entry after it both return zero. They are the
                // last rows added before the table is left in place for later lookups.
                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldCSRTankers, EnumDesignLoadScenario.Scenario5, EnumLoadingCondition.HoldEmptyHeavyCargo, EnumClassNotation.CSR_BC_III), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });

                sm_rhocDecTable.TryAdd(Tuple.Create(AssessmentType.YieldCSRTankers, EnumDesignLoadScenario.Scenario5, EnumLoadingCondition.HoldEmptyHeavyCargo, EnumClassNotation.CSR_BC_II_I), (rhocu, mh, vfull, mfull, mhd) => {
                    return new DataAttribute<double>(0);
                });
            }
        }
    }
}
