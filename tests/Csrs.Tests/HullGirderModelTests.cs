/*
 * Checks how the intermediate hull girder entities are built and used. Recording doubles show that
 * `Accept` hands each entity to the matching calculator or tree-creator overload. The
 * `IntermediateLoadSet` constructors copy hull girder, local scantling and load set values into
 * new attributes that carry result-tree labels. Cargo blocks and formulas are copied depending on
 * the static `Composite.IntermediateCalc` flag, which one test switches and then restores. Further
 * tests cover the deep clone of an acceleration and the strength and fatigue load case lists of a
 * hull girder load item.
 */
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Csrs.RuleEngine;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 004 hull girder intermediates: the intermediate load set copied from a load set with its hull
    /// girder and scantling values, the intermediate hull girder, acceleration and the hull girder
    /// load item's load case lists.
    /// </summary>
    public class HullGirderModelTests
    {
        /// <summary>
        /// A rule calculator and a tree creator that note each entity handed to them.
        /// </summary>
        private class RecordingCalculator : ADataModelRuleCalculator
        {
            /// <summary>
            /// Entities are kept in arrival order, so a sequence comparison shows which overloads
            /// `Accept` reached and in what order.
            /// </summary>
            public readonly List<object> Received = new List<object>();

            /// <summary>
            /// Each overload records only its own entity type, so a load set dispatched to the hull
            /// girder overload would show up as a wrong sequence.
            /// </summary>
            public override void Calculate(IntermediateLoadSet intermediateValues) { Received.Add(intermediateValues); }

            public override void Calculate(IntermediateHullGirder intermediateHGLoads) { Received.Add(intermediateHGLoads); }
        }

        private class RecordingTreeCreator : AIntermediateTreeCreator
        {
            /// <summary>
            /// Only load sets are recorded, since this is the only overload the double overrides.
            /// </summary>
            public readonly List<IntermediateLoadSet> Received = new List<IntermediateLoadSet>();

            public override void CreateIntermediate(IntermediateLoadSet loadSetIntermediate) { Received.Add(loadSetIntermediate); }
        }

        /// <summary>
        /// Builds a load set with `IsEpp` true, compartment ID 12 and no load case. The running id
        /// is passed by `ref` so the constructor can advance the caller's counter: a counter of 7
        /// gives an instance ID of 7 and leaves the counter at 8.
        /// </summary>
        private static IntermediateLoadSet Copy(ref int id, IntermediateHullGirder hg, IntermediateLocalScantling ls, LoadSet loadSet,
            IntermediateAcceleration acceleration = null, IntermediateBuckling buckling = null)
        {
            var compartment = new CompartmentInformation();
            compartment.CompartmentID.Value = 12;
            return new IntermediateLoadSet(ref id, hg, ls, loadSet, true, null, compartment, acceleration, buckling);
        }

        [Fact]
        public void IntermediateEntities_AcceptRuleCalculatorAndTreeCreatorAndHandThemselvesToThem()
        {
            var calculator = new RecordingCalculator();
            var treeCreator = new RecordingTreeCreator();
            var loadSet = new IntermediateLoadSet();
            var hullGirder = new IntermediateHullGirder();
            // The panel that the rule engine's load set calculator files accepted load sets under.
            var epp = new EPPModel(new SectionModel(), new MaterialModel());

            // The rule engine's intermediate load set calculator files the load set with the
            // structure member it works for (a panel built for a section and material).
            loadSet.Accept(new IntermediateLoadSetCalculator(epp));
            loadSet.Accept(calculator);
            hullGirder.Accept(calculator);
            loadSet.Accept(treeCreator);

            // `Assert.Single` fails unless exactly one load set was filed, so a duplicate filing
            // would also fail.
            Assert.Same(loadSet, Assert.Single(epp.IntermediateLoadSetList));
            // The comparison is ordered, so both the types and the call order must match.
            Assert.Equal(new object[] { loadSet, hullGirder }, calculator.Received);
            Assert.Same(loadSet, Assert.Single(treeCreator.Received));
            // A load set built without a running id keeps ID -1, even after passing through every
            // visitor.
            Assert.Equal(-1, loadSet.IntermediateLoadSetID.Value);
        }

        [Fact]
        public void IntermediateLoadSet_CopiesHullGirderScantlingAndLoadSetValuesIntoNewLabelledAttributes()
        {
            var hg = new IntermediateHullGirder();
            // Each source value is distinct, so a value copied into the wrong target attribute
            // would break an equality check.
            hg.SigmHg.Value = 12.5;
            hg.SigmHgHog.Value = 3;
            hg.MswHog.Value = 1000;
            hg.Iyy.Value = 250;
            var ls = new IntermediateLocalScantling();
            ls.NetThickness.Value = 9.5;
            ls.Si.Value = 0.7;
            ls.SigmaHgSloshing.Value = 110;
            ls.MaterialFactor.Value = 0.78;
            var loadSet = new LoadSet();
            loadSet.TotalPressure.Value = 55;
            loadSet.IntPressure1.Value = 20;
            loadSet.ExtPressure2.Value = 4;
            loadSet.Force1.Value = 7;
            loadSet.InternalPressure.Value = 30;
            loadSet.Fcd.Value = 0.9;
            loadSet.LoadCondition.Value = EnumLoadingCondition.HomogeneousFullyFilled;
            loadSet.LoadScenario.Value = EnumDesignLoadScenario.BWE;
            loadSet.Id.Value = EnumLoadSetId.SEA_1;
            loadSet.IntPressureFlag1.Value = InternalStaticPressureType.Pls;
            loadSet.ExtPressureFlag2.Value = ExternalPressureType.Ps;
            loadSet.ForceFlag2.Value = ForceType.Fud;
            // A non-zero index, so the test can tell that the copy does not carry it.
            loadSet.LoadSetIndex = 3;
            var acceleration = new IntermediateAcceleration();
            var buckling = new IntermediateBuckling();
            int id = 7;

            IntermediateLoadSet copy = Copy(ref id, hg, ls, loadSet, acceleration, buckling);

            // The instance takes the running id and moves the caller's counter on.
            Assert.Equal(7, copy.IntermediateLoadSetID.Value);
            Assert.Equal(8, id);
            Assert.Equal(12, copy.CompartmentID.Value);
            Assert.True(copy.IsEpp.Value);
            Assert.Equal(EnumLoadCase.Unknown, copy.LoadCase.Value);
            Assert.Same(acceleration, copy.CurrentAcceleration);
            Assert.Same(buckling, copy.CurrentBuckling);

            // Hull girder values, with the labels of the results tree.
            Assert.Equal(12.5, copy.HGLoads.SigmHg.Value);
            Assert.Equal("Normal stress, sigma_hg", copy.HGLoads.SigmHg.DisplayName);
            Assert.Equal(3, copy.HGLoads.SigmHgHog.Value);
            Assert.Equal("Sigma_hg with sagging still water bending moment", copy.HGLoads.SigmHgHog.DisplayName);
            Assert.Equal(1000, copy.HGLoads.MswHog.Value);
            Assert.Equal(250, copy.HGLoads.Iyy.Value);
            Assert.Equal("m4", copy.HGLoads.Iyy.Unit);
            // The copy holds new attribute objects rather than the source's, so later edits to one
            // do not reach the other.
            Assert.NotSame(hg.MswHog, copy.HGLoads.MswHog);

            // Local scantling values.
            Assert.Equal(9.5, copy.CurrentLocalScantling.NetThickness.Value);
            Assert.Equal("Required net thickness of the load set", copy.CurrentLocalScantling.NetThickness.DisplayName);
            Assert.Equal(0.7, copy.CurrentLocalScantling.Si.Value);
            Assert.Equal(110, copy.CurrentLocalScantling.SigmaHgSloshing.Value);
            Assert.Equal(0.78, copy.CurrentLocalScantling.MaterialFactor.Value);

            // Load set values; the source load set is not changed and its index is not carried.
            LoadSet copied = copy.CurrentLoadSet;
            Assert.NotSame(loadSet, copied);
            Assert.Equal(55, copied.TotalPressure.Value);
            Assert.Equal(20, copied.IntPressure1.Value);
            Assert.Equal(4, copied.ExtPressure2.Value);
            Assert.Equal(7, copied.Force1.Value);
            Assert.Equal(30, copied.InternalPressure.Value);
            Assert.Equal(0.9, copied.Fcd.Value);
            Assert.Equal(EnumLoadingCondition.HomogeneousFullyFilled, copied.LoadCondition.Value);
            // The copy fills `LoadCondition1` from `LoadCondition`, and `LoadSetIdRecord` from
            // `Id`.
            Assert.Equal(EnumLoadingCondition.HomogeneousFullyFilled, copied.LoadCondition1.Value);
            Assert.Equal(EnumDesignLoadScenario.BWE, copied.LoadScenario.Value);
            Assert.Equal(EnumLoadSetId.SEA_1, copied.Id.Value);
            Assert.Equal(EnumLoadSetId.SEA_1, copied.LoadSetIdRecord.Value);
            Assert.Equal(InternalStaticPressureType.Pls, copied.IntPressureFlag1.Value);
            Assert.Equal(ExternalPressureType.Ps, copied.ExtPressureFlag2.Value);
            Assert.Equal(ForceType.Fud, copied.ForceFlag2.Value);
            // The copy starts at index 0 while the source keeps 3.
            Assert.Equal(0, copied.LoadSetIndex);
            Assert.Equal(3, loadSet.LoadSetIndex);

            // The other constructor records the load case it is given.
            var compartment = new CompartmentInformation();
            // This overload takes a load case and no buckling argument. The counter is 8 after the
            // first copy, so this instance gets ID 8, and its thickness label names the load case
            // instead of the load set.
            var withCase = new IntermediateLoadSet(ref id, hg, ls, loadSet, false, null, compartment, EnumLoadCase.HSM_1, acceleration);
            Assert.Equal(EnumLoadCase.HSM_1, withCase.LoadCase.Value);
            Assert.Equal(8, withCase.IntermediateLoadSetID.Value);
            Assert.Equal("Required net thickness of the load case", withCase.CurrentLocalScantling.NetThickness.DisplayName);
            Assert.Null(withCase.CurrentBuckling);
        }

        [Fact]
        public void IntermediateLoadSet_CopiesCargoBlocksOnlyWhenPresentAndTraceabilityOnlyInIntermediateCalculation()
        {
            var hg = new IntermediateHullGirder();
            // Gives `MswHog` a formula, so the test can check whether the copy carries it when
            // tracing is off and when it is on.
            hg.MswHog.AddVariable(hg.Iyy, "1-4-4/Symbols");
            var loadSet = new LoadSet();
            int id = 0;

            // `IntermediateCalc` is static and shared, so it is saved here and restored in
            // `finally` even if an assertion throws.
            bool before = Composite.IntermediateCalc;
            try
            {
                Composite.IntermediateCalc = false;
                // Tracing is off and the source has no cargo blocks, so the copy has none and its
                // `MswHog` has no formula.
                IntermediateLoadSet plain = Copy(ref id, hg, new IntermediateLocalScantling(), loadSet);
                Assert.Null(plain.CurrentLoadSet.DryBulkCargo);
                Assert.Null(plain.CurrentLoadSet.SteelCoil);
                Assert.Null(plain.HGLoads.MswHog.Formula);

                // The cargo blocks are added after the first copy, so the first copy's null checks
                // saw a load set without them.
                loadSet.DryBulkCargo = new DryBulkCargoPressureIntermediate();
                loadSet.DryBulkCargo.CargoDensity_rhoc.Value = 1.2;
                loadSet.DryBulkCargo.IntersectPt3Z.Value = 4;
                loadSet.SteelCoil = new SteelCoilIntermediate();
                loadSet.SteelCoil.AR.Value = 0.5;
                loadSet.SteelCoil.VertAccelerationAtSC_az.Value = 2;

                // Both the cargo blocks and the flag change before this second copy.
                Composite.IntermediateCalc = true;
                IntermediateLoadSet traced = Copy(ref id, hg, new IntermediateLocalScantling(), loadSet);

                // A new cargo block object that holds the copied values and its own label.
                Assert.NotSame(loadSet.DryBulkCargo, traced.CurrentLoadSet.DryBulkCargo);
                Assert.Equal(1.2, traced.CurrentLoadSet.DryBulkCargo.CargoDensity_rhoc.Value);
                Assert.Equal("Density of dry bulk cargo, rho_c", traced.CurrentLoadSet.DryBulkCargo.CargoDensity_rhoc.DisplayName);
                Assert.Equal(4, traced.CurrentLoadSet.DryBulkCargo.IntersectPt3Z.Value);
                Assert.Equal(0.5, traced.CurrentLoadSet.SteelCoil.AR.Value);
                Assert.Equal(2, traced.CurrentLoadSet.SteelCoil.VertAccelerationAtSC_az.Value);
                // Only the hogging/sagging bending moments carry how they were worked out.
                Assert.Same(hg.MswHog.Formula, traced.HGLoads.MswHog.Formula);
                // `SigmHg` has no formula, although the flag is on.
                Assert.Null(traced.HGLoads.SigmHg.Formula);
            }
            finally
            {
                // Restores the flag that was read before the test, leaving other tests unaffected.
                Composite.IntermediateCalc = before;
            }
        }

        [Fact]
        public void IntermediateAcceleration_Clone_CopiesValuesIntoNewAttributesAndPoint()
        {
            var acceleration = new IntermediateAcceleration();
            acceleration.A0.Value = 0.8;
            acceleration.ApitchX.Value = 1.5;
            acceleration.AccCOG.X.Value = 100;
            acceleration.AccCOG.Y.Value = -4;
            acceleration.AccCOG.Z.Value = 12;

            // Each copied value is checked, along with whether the attribute and the point objects
            // are new.
            IntermediateAcceleration clone = acceleration.Clone();

            Assert.Equal(0.8, clone.A0.Value);
            Assert.Equal(1.5, clone.ApitchX.Value);
            Assert.NotSame(acceleration.A0, clone.A0);
            Assert.NotSame(acceleration.AccCOG, clone.AccCOG);
            Assert.Equal(100, clone.AccCOG.X.Value);
            Assert.Equal(-4, clone.AccCOG.Y.Value);
            Assert.Equal(12, clone.AccCOG.Z.Value);

            // Changing the clone's point leaves the source at 12, which shows that the point's
            // coordinates were copied rather than shared.
            clone.AccCOG.Z.Value = 1;
            Assert.Equal(12, acceleration.AccCOG.Z.Value);
        }

        /// <summary>
        /// Builds load cases whose pattern and EDW come from their id: id 2 gives "P2" and "HSM-2".
        /// </summary>
        private static ObservableCollectionExtention<LoadCase> LoadCases(params int[] ids)
        {
            var loadCases = new ObservableCollectionExtention<LoadCase>();
            foreach (int id in ids)
            {
                var loadCase = new LoadCase();
                loadCase.LoadCaseID.Value = id;
                loadCase.LoadPatternID.Value = "P" + id;
                loadCase.EDW.Value = "HSM-" + id;
                loadCases.Add(loadCase);
            }
            return loadCases;
        }

        [Fact]
        public void HullGirderLoadItem_SetLoadCases_ChecksSelectedCasesAndAlwaysKeepsOneChecked()
        {
            var item = new HullGirderLoadItem();
            // The item registers its `ModelId` attribute in `Attributes` under the key "ModelId".
            Assert.Same(item.ModelId, item.Attributes["ModelId"]);
            // Selections are matched against the load case IDs.
            item.SelectedLoadCases = new List<int> { 2, 3 };

            // `true` fills the strength list only; the fatigue list stays null until a call with
            // `false`.
            item.SetLoadCases(LoadCases(1, 2, 3), true);

            Assert.Equal(new[] { 1, 2, 3 }, item.StrengthLoadCases.Select(c => c.ID));
            // Case 1 is not in {2, 3}, so it stays unchecked while 2 and 3 are checked.
            Assert.Equal(new[] { false, true, true }, item.StrengthLoadCases.Select(c => c.Selected));
            Assert.Equal("P2", item.StrengthLoadCases[1].LoadPatternID);
            Assert.Equal("HSM-2", item.StrengthLoadCases[1].EDW);
            Assert.Null(item.FatigueLoadCases);

            // No selected case among them: the first one is checked.
            item.SetLoadCases(LoadCases(5, 6), false);
            // Neither 5 nor 6 is in {2, 3}, so the first case is checked, keeping at least one
            // selected.
            Assert.Equal(new[] { true, false }, item.FatigueLoadCases.Select(c => c.Selected));

            // Empty or missing input leaves the set as it was.
            var strength = item.StrengthLoadCases;
            // An empty list and then null both leave the existing strength list object in place.
            item.SetLoadCases(new ObservableCollectionExtention<LoadCase>(), true);
            item.SetLoadCases(null, true);
            Assert.Same(strength, item.StrengthLoadCases);

            // IsStrength points LoadCases at the chosen set.
            item.IsStrength = true;
            // With `IsStrength` true, `LoadCases` is the very strength list object; with false, it
            // is the fatigue list.
            Assert.Same(strength, item.LoadCases);
            item.IsStrength = false;
            Assert.Same(item.FatigueLoadCases, item.LoadCases);
        }
    }
}
