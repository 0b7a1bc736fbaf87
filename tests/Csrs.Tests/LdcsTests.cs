/*
 * Tests for LDCS load patterns and the LDCS jobs that use them. LdcsTests checks validation of the
 * pattern entities: tank and hold rows get the pattern as their parent and can clear its errors,
 * RemoveAllErrors also clears the pattern's Draught and Kr, and the GM and Kr LM checks depend on
 * whether the value is editable, whether the pattern is used in the FE analysis, and whether it is
 * a harbour case. LdcsJobTests starts the data model module and makes a temporary project folder
 * for each test instance, then deletes it in Dispose. It builds a gas carrier project, derives the
 * LDCS inputs from it, reads master patterns, compares filters, symbols and loading inputs, and
 * writes pressure results into that folder.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.LDCSDataAccessWrapper;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Csrs.DataModelEntities.Model;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// LDCS: the load pattern entities of 004 and the LDCS jobs built on them.
    /// </summary>
    public class LdcsTests
    {
        /// <summary>
        /// Gives a pattern that already has one validation error, so each test can see whether a
        /// child row's validation clears it; the NotEmpty check makes sure the later Empty checks
        /// are not passing for nothing.
        /// </summary>
        private static LoadPattern PatternWithError()
        {
            var pattern = new LoadPattern();
            // The error is stored under the LoadPatternID property name; the text is only a label.
            pattern.ValidateData(nameof(LoadPattern.LoadPatternID), new CsrsValidationError("A1", "Load pattern", "draught not balanced"));
            Assert.NotEmpty(pattern.GetValidationErrors());
            return pattern;
        }

        [Fact]
        public void LoadPattern_HoldsItsTankRows_AndChoosingATankClearsThePatternErrors()
        {
            LoadPattern pattern = PatternWithError();
            var cargo = new LDCSCargoTanks();
            var ballast = new LDCSBallastTanks();
            // Setting the collections is what links each row to the pattern, as the Same checks
            // below show.
            pattern.LstCargoTanks = new ObservableCollectionExtention<LDCSCargoTanks> { cargo };
            pattern.LstBallastTanks = new ObservableCollectionExtention<LDCSBallastTanks> { ballast };

            Assert.Same(pattern, cargo.Parent);
            Assert.Same(pattern, ballast.Parent);

            // A row without a chosen tank leaves the pattern's errors as they are.
            ballast.ValidateData();
            Assert.NotEmpty(pattern.GetValidationErrors());

            // Once a tank name is set, the cargo row's validation clears every error on its parent
            // pattern.
            cargo.TankName.Value = "COT3P";
            cargo.ValidateData();
            Assert.Empty(pattern.GetValidationErrors());
        }

        [Fact]
        public void CargoHold_ClearsThePatternErrorsOnlyForAMassOtherThanNone()
        {
            LoadPattern pattern = PatternWithError();
            var hold = new LDCSCargoHolds();
            pattern.LstCargoHolds = new ObservableCollectionExtention<LDCSCargoHolds> { hold };

            // A hold whose mass is None counts as unfilled, so the pattern keeps its error.
            hold.MassContent.Value = CargoMassHoldDD.None;
            hold.ValidateData();
            Assert.NotEmpty(pattern.GetValidationErrors());

            // Any mass other than None, here MH, clears the pattern's errors just as a named tank
            // does.
            hold.MassContent.Value = CargoMassHoldDD.MH;
            hold.ValidateData();
            Assert.Empty(pattern.GetValidationErrors());

            // A row outside any pattern checks nothing.
            var loose = new LDCSCargoHolds();
            // A row with no parent pattern has nothing to clear, and ValidateData still returns
            // true.
            loose.MassContent.Value = CargoMassHoldDD.MFULL;
            Assert.True(loose.ValidateData());
        }

        [Fact]
        public void LoadPattern_RemoveAllErrors_ClearsThePatternAndItsDraughtGmAndKr()
        {
            LoadPattern pattern = PatternWithError();
            // The empty-tanks error suffix is built from this ID: with ID 7 it reads
            // "7_EmptyTanks".
            pattern.ID.Value = 7;
            pattern.LoadPatternID.Value = "A1";
            pattern.Draught = new LDCSDraught();
            pattern.GM = new GmLoadModel();
            pattern.Kr = new LoadControlKr();
            // One error is seeded on the pattern, one on its draught and one on its Kr, so
            // RemoveAllErrors can be seen to reach each of them.
            pattern.ValidateData(pattern.Empty_Tanks_Err_Suffix, new CsrsValidationError("7_EmptyTanks", "", "no load in any tank"));
            pattern.Draught.ValidateData("LM", new CsrsValidationError("LM", "Draught LM", "GLC0006"));
            pattern.Kr.ValidateData("LM", new CsrsValidationError("LM", "Kr LM", "GLC0007"));

            Assert.Same(pattern, pattern.Draught.Parent);
            Assert.Equal("7_EmptyTanks", pattern.Empty_Tanks_Err_Suffix);

            pattern.RemoveAllErrors();

            Assert.Empty(pattern.GetValidationErrors());
            Assert.Empty(pattern.Draught.GetValidationErrors());
            Assert.Empty(pattern.Kr.GetValidationErrors());
        }

        /// <summary>
        /// The GM is attached to a pattern because its checks read the pattern's load condition and
        /// its IsFEM flag; the rule default is 2.5.
        /// </summary>
        private static GmLoadModel EditableGm(string condition, bool isFem)
        {
            var pattern = new LoadPattern();
            pattern.LoadPatternID.Value = "A2";
            pattern.SelLoadCondition.Value = condition;
            pattern.IsFEM.Value = isFem;
            pattern.GM = new GmLoadModel();
            pattern.GM.IsEditable.Value = true;
            pattern.GM.Default.Value = 2.5f;
            return pattern.GM;
        }

        [Fact]
        public void PatternGm_FemFollowsTheEnteredLm_AndALmBelowZeroIsRefused()
        {
            GmLoadModel gm = EditableGm("Seagoing", false);

            // Entering an LM of 3.1 copies it into FEM and marks FEM as user defined.
            gm.LM.Value = 3.1f;
            Assert.Equal(3.1f, gm.FEM.Value);
            Assert.True(gm.ValidateData());
            Assert.Equal(EnumInputType.USERDEFINED, gm.FEM.InputType);

            // A negative LM such as -0.5 is refused with GLC0006, and it is the only error
            // recorded.
            gm.LM.Value = -0.5f;
            Assert.False(gm.ValidateData());
            CsrsValidationError error = Assert.Single(gm.GetValidationErrors());
            Assert.Contains("GLC0006", error.ErrorMessage);
        }

        [Fact]
        public void PatternGm_LmChecks_DependOnEditingFemAndHarbour()
        {
            // -1 marks "not given": refused only for a pattern used in the FE analysis.
            GmLoadModel gm = EditableGm("Seagoing", false);
            gm.LM.Value = -1f;
            Assert.True(gm.ValidateData());

            // For a pattern used in the FE analysis the same -1 is refused, with GLC0007, which is
            // a different code from the negative-value check.
            gm = EditableGm("Seagoing", true);
            gm.LM.Value = -1f;
            Assert.False(gm.ValidateData());
            Assert.Contains("GLC0007", Assert.Single(gm.GetValidationErrors()).ErrorMessage);

            // A harbour pattern and a fixed (not editable) GM are not checked, and FEM keeps its value.
            gm = EditableGm("Harbour", true);
            // For a harbour pattern, an LM of 0 passes even when the pattern is used in the FE
            // analysis.
            gm.LM.Value = 0f;
            Assert.True(gm.ValidateData());

            gm = EditableGm("Seagoing", true);
            // When the GM is not editable, entering an LM does not overwrite FEM, so FEM keeps 2.5
            // and stays auto-calculated.
            gm.IsEditable.Value = false;
            gm.FEM.Value = 2.5f;
            gm.LM.Value = 0f;
            Assert.Equal(2.5f, gm.FEM.Value);
            Assert.True(gm.ValidateData());
            Assert.Equal(EnumInputType.AUTOCALCULATED, gm.FEM.InputType);
        }

        [Fact]
        public void PatternKr_FemFollowsTheEnteredLm_AndHarbourPatternsAreNotChecked()
        {
            var pattern = new LoadPattern();
            pattern.LoadPatternID.Value = "A2";
            // The Kr check runs only when the pattern is used in the FE analysis, so the flag is
            // set here.
            pattern.IsFEM.Value = true;
            pattern.Kr = new LoadControlKr();
            LoadControlKr kr = pattern.Kr;
            kr.IsEditable.Value = true;
            kr.Default.Value = 1f;

            kr.LM.Value = 0.8f;
            Assert.Equal(0.8f, kr.FEM.Value);
            Assert.True(kr.ValidateData());
            // Kr marks its copied FEM as Decimal, while GM marks it USERDEFINED.
            Assert.Equal(EnumInputType.Decimal, kr.FEM.InputType);

            kr.LM.Value = -1f;
            Assert.False(kr.ValidateData());
            CsrsValidationError error = Assert.Single(kr.GetValidationErrors());
            Assert.Contains("GLC0007", error.ErrorMessage);
            // The error is reported with the Kr class name, so it can be told apart from a GM
            // error.
            Assert.Equal(nameof(LoadControlKr), error.ClassName);

            // The harbour check reads the pattern's name (the GM entry reads its load condition).
            pattern.LoadPatternID.Value = "A3Harbour";
            // An LM of 0 passes only because the pattern name now contains "Harbour".
            kr.LM.Value = 0f;
            Assert.True(kr.ValidateData());
        }
    }

    /// <summary>
    /// The LDCS jobs of 009 on a project in a temporary folder: the inputs derived from the
    /// project, the master patterns of LdcsInit.db, the change checks and the pressure results.
    /// </summary>
    public class LdcsJobTests : IDisposable
    {
        /// <summary>
        /// The folder name comes from a new GUID. xUnit creates a new instance for each test
        /// method, so no two tests share the LoadCaseControl files.
        /// </summary>
        private readonly string m_folder = Path.Combine(Path.GetTempPath(), "ldcs-" + Guid.NewGuid().ToString("N"));

        public LdcsJobTests()
        {
            Directory.CreateDirectory(m_folder);
            // The data model module must be running before NewProject and ModelManager are used.
            ModelManagerTests.StartDataModelModule();
        }

        public void Dispose()
        {
            // The delete is recursive, so the LoadCaseControl subfolder and its CSV or result
            // files go too.
            Directory.Delete(m_folder, true);
        }

        private Root NewProject() => ModelManagerTests.NewProject(m_folder, "Gas");

        /// <summary>
        /// A gas carrier: three cargo tanks of frames 10-20, 20-30 and 30-40 (x 100 to 220 m)
        /// between the inline bulkheads of its activated full FE model.
        /// </summary>
        private Root GasCarrier()
        {
            Root root = NewProject();
            root.ProjectModel.ShipType.Value = ShipType.LNG;
            root.PrincipleParticularsModel.BCNotation.Value = EnumClassNotation.SEMIREFRIGERATED;
            root.PrincipleParticularsModel.MouldedBreadth.Value = 32;
            root.PrincipleParticularsModel.BulkCargoInterTankDensity.Value = 11.5;
            var baseNode = new FEDataModel();
            // A model ID of -1 makes this the parent node that the hold model is added under.
            baseNode.ModelId.Value = -1;
            FEDataModel fe = ModelManager.GetFEDataModel(ModelManager.AddFEDataModel("Hold", ModelType.FullShipModel, baseNode));
            fe.FEMTypes.Value = "Full";
            // The FE model spans frames 10 to 40, matching the four bulkhead frames below.
            fe.FrameIds = new List<int> { 10, 20, 30, 40 };
            ModelManager.ActivateModel(fe);

            root.FrameTableModel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
            root.BulkheadInformationModel.BhdDHOTInfoColl = new ObservableCollectionExtention<BHDInformationDHOT>();
            // One aft and one forward bulkhead enclose the three tanks, and the two inline
            // bulkheads divide them into aft, mid and forward.
            var types = new[] { BulkHeadType.PS_AFT, BulkHeadType.PS_INLINE, BulkHeadType.PS_INLINE, BulkHeadType.PS_FWD };
            for (int i = 0; i < 4; i++)
            {
                var frame = new FrameLocation();
                frame.FrameNumber.Value = 10 * (i + 1);
                // Frame 10(i+1) lies at 100 + 40i m from the AP, so for example i = 2 gives frame
                // 30 at 180 m.
                frame.DistanceFromAP.Value = 100 + 40 * i;
                root.FrameTableModel.FLCollection.Add(frame);
                var bulkhead = new BHDInformationDHOT();
                bulkhead.FrameNumber.Value = 10 * (i + 1);
                bulkhead.TypeOfBulkHead.Value = types[i];
                root.BulkheadInformationModel.BhdDHOTInfoColl.Add(bulkhead);
            }
            root.BulkheadFrameTableModel.BHDInfo = new BHDFrameTable { BHCollection = new ObservableCollectionExtention<Bulkhead>() };

            root.CompartmentInformationModel.CompInfoColl = new ObservableCollectionExtention<CompartmentInformation>();
            for (int id = 1; id <= 3; id++)
            {
                var tank = new CompartmentInformation();
                tank.CompartmentID.Value = id;
                tank.CompartmentName.Value = "CT" + id;
                tank.CompartmentTankType.Value = CompartmentTankType.CARGO;
                tank.Compartmenttype.Value = Compartmenttype.CargoTank;
                // Tank id spans 60+40·id to 100+40·id m with Mh equal to 10·id; for id 2 that is
                // 140 to 180 m with Mh 20.
                tank.Lmin.Value = 60 + 40 * id;
                tank.Lmax.Value = 100 + 40 * id;
                tank.Mh.Value = 10 * id;
                root.CompartmentInformationModel.CompInfoColl.Add(tank);
                // Each tank definition links its compartment to the activated FE model's ID with a
                // full capacity of 1000.
                var definition = new TankDefinition { CompId = id, ModelId = fe.ModelId.Value };
                definition.FullCapacity.Value = 1000;
                root.TankDetectionModel.TankDefinitions.Add(definition);
            }
            return root;
        }

        [Fact]
        public void LdcsInputs_DerivedFromTheProject()
        {
            GasCarrier();
            var integration = new LDCSDataIntegration(false);
            // PrepareLDCSInputs fills the filter, maps and CSV file; SetupLDCSShipProject then
            // reads them into LDCSshipProject, so it must come second.
            integration.PrepareLDCSInputs();
            integration.SetupLDCSShipProject();

            Assert.Equal(ModelEnum.ShipType.LNG, integration.LDCSshipProject.Shiptype);
            Assert.Equal(ModelEnum.Notation.SEMI_REFRIGERATED, integration.PFilter.rFilter.notation);
            Assert.Equal(ModelEnum.ModelType.FULL, integration.PFilter.rFilter.modelType);
            // The tanks take their positions from the inline bulkheads at 100, 140, 180 and 220 m.
            Assert.Equal(new[] { "AFT", "MID", "FWD" }, new[] { 1, 2, 3 }.Select(id => integration.TankDefMap[id].tankPosition));
            // MH2 is tank 2's Mh of 10·2 = 20, B is the moulded breadth of 32, and NOMP is 1.
            Assert.Equal(20, integration.SymbolMap["MH2"]);
            Assert.Equal(32, integration.SymbolMap["B"]);
            Assert.Equal(1, integration.SymbolMap["NOMP"]);
            // LdcsTV.csv: the header and a line per cargo tank.
            Assert.Equal(4, File.ReadAllLines(Path.Combine(m_folder, "LoadCaseControl", "LdcsTV.csv")).Length);
        }

        [Fact]
        public void LdcsInputs_AMidCentreTankAcrossMidshipGivesTheHoldLocationAndTheHalfOption()
        {
            Root root = GasCarrier();
            // Index 1 is CT2, which spans 140 to 180 m.
            root.CompartmentInformationModel.CompInfoColl[1].Compartmenttype.Value = Compartmenttype.CENTER_TANK;
            // An LBP of 320 puts midship at 160 m, which lies inside CT2.
            root.PrincipleParticularsModel.LengthBetweenPerpendiculars.Value = 320;
            var integration = new LDCSDataIntegration(false);
            integration.PrepareLDCSInputs();

            // The centre tank CT2 (140-180 m) lies in the MID position and spans midship at 160 m.
            Assert.Equal(ModelEnum.BholdLocation.UNDERDECK_4, integration.PFilter.oFilter.bcOptionalRuleFilter.bHoldLocation);
            Assert.Equal(ModelEnum.SWOption.HALF, integration.PFilter.rFilter.option);
        }

        [Fact]
        public void MasterPatterns_OfTheFilterReadFromLdcsInit()
        {
            GasCarrier();
            // The master data reads LdcsInit.db from the test's base directory.
            string masterDbDir = AppDomain.CurrentDomain.BaseDirectory;
            var master = new DACProcessMasterData(ref masterDbDir);
            var filter = new PatternFilter();
            filter.rFilter.shipType = ModelEnum.ShipType.OT;
            filter.rFilter.modelType = ModelEnum.ModelType.MIDSHIP;
            filter.rFilter.analysisType = ModelEnum.AnalysisType.STRENGTH;
            filter.rFilter.option = ModelEnum.SWOption.MOPTION;

            var rows = new List<MasterFilteredPattern>();
            // The filter and the row list are both passed by ref; the rows come back filled for
            // this oil tanker midship strength filter.
            master.GetFilteredPatterns(ref filter, ref rows);
            // The mandatory patterns; A3 is conditional on a cross tie.
            Assert.Equal(new[] { "A1", "A2" }, rows.Select(r => r.pattern_name).Distinct());
            // Pattern 1's rows hold its parameter values in order: draught, hogging moment and
            // tank fill.
            Assert.Equal(new[] { "Ts", "Msw_hog", "Full" }, rows.Where(r => r.pattern_id == 1).Select(r => r.parm_value));

            var lcf = new Dictionary<string, Dictionary<string, string>>();
            master.GetMasterLCF(ref filter, ref lcf);
            // The load combination factors are looked up first by a pattern key and then by the
            // load case name.
            Assert.Equal("1", lcf["STRA1"]["HSM_1"]);
            Assert.Equal("1", lcf["FATF1"]["FSM_1"]);
        }

        [Fact]
        public void ChangeDetection_OfTheFilterTheSymbolsAndTheLoadingInput()
        {
            // A fresh master has no previous filter, so any change compares as different until
            // SetPreviousFilter stores a snapshot.
            var master = new DACProcessMasterData();
            master.PFilter.rFilter.shipType = ModelEnum.ShipType.BC;
            Assert.False(master.CompareFilters());
            master.SetPreviousFilter();
            Assert.True(master.CompareFilters());
            // A change in the optional bulk carrier filter also counts as a difference.
            master.PFilter.oFilter.bcOptionalRuleFilter.Mp = ModelEnum.MPFLAG.MP;
            Assert.False(master.CompareFilters());

            // The symbol check goes one way: a key only the second map holds is no change.
            var fewer = new Dictionary<string, double> { { "B", 32 } };
            var more = new Dictionary<string, double> { { "B", 32 }, { "L", 240 } };
            Assert.True(master.CompareSymbolMap(ref fewer, ref more));
            Assert.False(master.CompareSymbolMap(ref more, ref fewer));

            var current = new LoadingCaseInput();
            var previous = new LoadingCaseInput();
            // The BLA entry exists on a new input, so Add works on it directly; one extra value is
            // enough to make the two inputs differ.
            current.MBLKMap[ModelEnum.BcLoadingManual.BLA].Add(1200);
            Assert.False(master.CompareLdcsInput(current, previous));
            previous.MBLKMap[ModelEnum.BcLoadingManual.BLA].Add(1200);
            Assert.True(master.CompareLdcsInput(current, previous));
        }

        [Fact]
        public void PressureResults_WrittenARowPerTank()
        {
            // NewProject points the result file at this test's folder.
            NewProject();
            var master = new DACProcessMasterData();
            master.PFilter.rFilter.shipType = ModelEnum.ShipType.OT;
            // Tank key 3 matches the load case's tank data key, so the row takes its PS location
            // and MID position from here.
            master.TankDefMap[3] = new LDCSTankDef { tankLocation = "PS", tankPosition = "MID" };
            var loadCase = new LoadCaseData { AnalysisType = (int)ModelEnum.AnalysisType.STRENGTH, LoadCaseID = 5, PatternName = "A1", EDW = "Harbour", IsHarbour = true };
            loadCase.ldcsTankDataMap[3] = new LdcsTankData { IsCargo = true, CargoMass = 1500, CargoLoadStatus = (int)ModelEnum.LOADSTATUS.CARGOFULL };
            // Each key in the LCF map becomes a header column, which is why the header ends with
            // "HSM_1,".
            loadCase.lcfValueMap["HSM_1"] = 1;
            // A user-defined strength case (id 1000 and up) is left out.
            var userCase = new LoadCaseData { AnalysisType = (int)ModelEnum.AnalysisType.STRENGTH, LoadCaseID = 1000, PatternName = "U1" };
            userCase.ldcsTankDataMap[3] = new LdcsTankData();
            var results = new List<LoadCaseData> { loadCase, userCase };

            master.WritePressureResult(ref results);

            string[] lines = File.ReadAllLines(Path.Combine(m_folder, "LoadCaseControl", "LdcsResults.txt"));
            // Only the header and the one row for case 5 are written; the user case with id 1000
            // adds no line.
            Assert.Equal(2, lines.Length);
            Assert.EndsWith("is_fp,HSM_1,", lines[0]);
            // The row starts with the analysis code, the load case ID and the pattern name,
            // followed by the load condition.
            Assert.StartsWith("STR,5,A1,,FullLoad,", lines[1]);
            // The cargo mass of 1500 is written with five decimals, after the tank ID, its
            // location and its position.
            Assert.Contains(",true,3,PS,MID,Loaded,Cargo,---,1500.00000,", lines[1]);
        }
    }
}
