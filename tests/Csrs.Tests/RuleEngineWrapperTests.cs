/*
 * Drives the managed wrappers around the rule engine's commands. Each test builds a command, sets
 * inputs, calls Execute or a specific method, and checks the return code, the files written, or
 * the native command's fields read through a private pointer. The LDCS commands share state across
 * instances: LoadPatterns resets that state and fills it with two patterns, and later commands in
 * the same test read or change what earlier ones left. Static tables such as FemDb's attribute
 * lists and ElemAttrInterface.Tables are cleared before use. Each test instance gets its own
 * temporary directory, which is deleted in Dispose.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Reflection.Emit;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using TORNENO.RuleEngine.RuleEngineCommand;
using TORNENO.RuleEngineWrapper.DAC;
using TORNENO.RuleEngineWrapper.LDCS;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;
using Xunit;

namespace Csrs.Tests
{
    public class RuleEngineWrapperTests : IDisposable
    {
        /// <summary>
        /// xUnit creates a new class instance for each test, so every test writes into its own
        /// folder, named with a 32-digit hex Guid.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), "rew-" + Guid.NewGuid().ToString("N"));

        public RuleEngineWrapperTests()
        {
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            // The recursive delete also removes the reports, CSV files and workbooks the commands
            // wrote.
            Directory.Delete(dir, true);
        }

        [Fact]
        public void MeshQualityCheckReportsCoincidentNodes()
        {
            string nas = Path.Combine(dir, "ship.nas");
            // The input mixes comma-separated and fixed 8-column GRID cards. Nodes 1 and 2 are
            // 0.0005 apart, node 3 lies 1000 away, and one CQUAD4 uses all three.
            File.WriteAllLines(nas, new[]
            {
                "$ model",
                "GRID,1,,0.0,0.0,0.0",
                "GRID,2,,0.0005,0.0,0.0",
                "GRID    3               1000.0  0.0     0.0",
                "CQUAD4,10,1,1,2,3,1",
            });
            using (var cmd = new ManagedMqcCmd())
            {
                Assert.True(cmd.setNasFile(nas));
                // With a tolerance of 0.001, the 0.0005 gap between nodes 1 and 2 counts as one
                // coincident pair, while node 3 pairs with neither.
                cmd.coinNodeDist(0.001);
                Assert.True(cmd.setRptLoc(Path.Combine(dir, "ship-Mesh Quality Results")));
                Assert.Equal(0, cmd.Execute());
                // rptFile gives the path of the report that Execute wrote.
                string report = File.ReadAllText(cmd.rptFile());
                Assert.Contains("Nodes: 3", report);
                Assert.Contains("Elements: 1", report);
                Assert.Contains("Coincident node pairs: 1", report);
            }
        }

        [Fact]
        public void MeshQualityCheckRejectsMissingInputs()
        {
            using (var cmd = new ManagedMqcCmd())
            {
                string err = null;
                // An empty path is refused, and the overload taking err fills in a message; check
                // then fails too, with no NAS file set.
                Assert.False(cmd.setNasFile("", ref err));
                Assert.False(string.IsNullOrEmpty(err));
                Assert.False(cmd.check(ref err));
                // Execute returns 1 when no NAS file is set.
                Assert.Equal(1, cmd.Execute());

                string nas = Path.Combine(dir, "a.nas");
                File.WriteAllText(nas, "GRID,1,,0.,0.,0.\n");
                cmd.setNasFile(nas);
                // With a NAS file now set, holding a single GRID card and no elements, and no
                // report location, Execute returns 2, a different code from the missing-file case.
                Assert.Equal(2, cmd.Execute());
            }
        }

        [Fact]
        public void RelativeDisplacementNeedsAnOutputFile()
        {
            using (var cmd = new ManagedRelDisp())
            {
                // Execute returns 1 until an output file is named; after that it returns 0 and
                // creates the CSV.
                Assert.Equal(1, cmd.Execute());
                string csv = Path.Combine(dir, "model_RelDisp_BH 1.csv");
                cmd.SetOutputFilename(csv);
                Assert.Equal(0, cmd.Execute());
                Assert.True(File.Exists(csv));
            }
        }

        [Fact]
        public void LoadIntegrationCopiesTheLoggingStations()
        {
            var stations = new List<int> { 3, 7 };
            using (var cmd = new MgLoadIntegration())
            {
                Assert.Equal(0, cmd.SetLoggingParams(1, 10, 20, 5, stations, 0));
                // Adding 9 after the call leaves stlist at {3, 7}, so SetLoggingParams keeps its
                // own copy of the stations.
                stations.Add(9);
                Assert.Equal(new[] { 3, 7 }, cmd.stlist);
                Assert.Equal(0, cmd.Execute());
            }
        }

        [Fact]
        public void CommandsReleaseTheirNativeObjectsOnce()
        {
            var cmds = new ManagedRuleCommand[] { new ManagedNodalForcesMapping(), new ManagedHGDTarget(), new ManagedPressure(), new MgLoadIntegration() };
            foreach (ManagedRuleCommand c in cmds)
            {
                Assert.Equal(0, c.Execute());
                c.Dispose();
                // The second Dispose must not throw, so each wrapper frees its native object only
                // once.
                c.Dispose();
            }
        }

        private static LDCSCommandM LoadPatterns()
        {
            // resetLDCS on a throwaway instance clears the LDCS state that all command instances
            // share, so earlier tests leave nothing behind.
            new LDCSCommandM().resetLDCS();
            // Command type 1 turns the pattern rows below into patterns and load cases, as the
            // next test checks.
            var cmd = new LDCSCommandM { m_commandType = 1, m_atype = 2 };
            // maxLid 500 and maxPid 0 are the highest ids already in use, so new load cases are
            // numbered from 501.
            cmd.m_DacInputM = new DACDataInputM { maxLid = 500, maxPid = 0, masterFilteredPatternTableM = new List<MasterFilteredPatternM>() };
            Action<int, string, string, string> row = (id, name, parm, value) => cmd.m_DacInputM.masterFilteredPatternTableM.Add(
                new MasterFilteredPatternM { pattern_id = id, pattern_name = name, pattern_grp_name = "FULL", parm_name = parm, parm_value = value });
            // Pattern 1 has a draught, a KR given by the symbol T_KR, and WB1 with value 2;
            // pattern 2 has only a draught.
            row(1, "p1", "DRAUGHT", "12.34567");
            row(1, "p1", "KR", "T_KR");
            row(1, "p1", "WB1", "2");
            row(2, "p2", "DRAUGHT", "8");
            // The tank names tie the WB1 row to tank 1, and the symbol map turns T_KR into 8.25;
            // COT1, tank 2, has no row in pattern 1.
            cmd.m_ldcsShipProjectM = new LDCSShipProjectM
            {
                TankDefMap = new Dictionary<int, LDCSTankDefM> { { 1, new LDCSTankDefM { tankID = 1, tankName = "WB1" } }, { 2, new LDCSTankDefM { tankID = 2, tankName = "COT1" } } },
                SymbolMap = new Dictionary<string, double> { { "T_KR", 8.25 } },
            };
            Assert.Equal(0, cmd.Execute());
            return cmd;
        }

        [Fact]
        public void LdcsLoadPatternsBuildsPatternsAndLoadCases()
        {
            LDCSCommandM cmd = LoadPatterns();
            // Pattern names come back upper-cased, so "p1" becomes "P1".
            Assert.Equal(new[] { "P1", "P2" }, cmd.m_GuiLoadPatternsM.Select(p => p.patternName));
            GUILoadPatternM p1 = cmd.m_GuiLoadPatternsM[0];
            Assert.Equal(8.25f, p1.krActual);
            // Tank 1 takes the WB1 value 2 as its load status, while tank 2, with no row, stays at
            // 0.
            Assert.Equal(2, p1.tankInfoMap[1].loadStatus);
            Assert.Equal(0, p1.tankInfoMap[2].loadStatus);
            p1.ConvertToDataModel();
            // The data model rounds the draught to three decimals: 12.34567 becomes 12.346.
            Assert.Equal(12.346f, p1.GetDataModel().draughtActual);
            // Load status 2 maps to CARGOFULL.
            Assert.Equal(ModelEnum.LOADSTATUS.CARGOFULL, p1.GetDataModel().tankInfoMap[1].loadStatus);
            // A round trip through the same data model writes its tanks back over themselves.
            p1.ConvertFromDataModel();
            p1.ConvertToDataModel();
            // Converting back and forth again leaves exactly tanks 1 and 2, with no duplicate
            // entries.
            Assert.Equal(new[] { 1, 2 }, p1.GetDataModel().tankInfoMap.Keys.OrderBy(k => k));
            // There is one load case per pattern, numbered on from maxLid 500: 501 for P1 and 502
            // for P2. The max ids then move to 502 and 2.
            Assert.Equal(new[] { 501, 502 }, cmd.m_ldcsListM.Select(c => c.load_case_id));
            Assert.Equal(502, cmd.m_maxLid);
            Assert.Equal(2, cmd.m_maxPid);
            cmd.m_ldcsListM[0].ConvertToDataModel();
            Assert.Equal("P1", cmd.m_ldcsListM[0].GetDataModel().PatternName);
        }

        [Fact]
        public void LdcsLoadCaseDataRoundTripsThroughItsDataModel()
        {
            // A fresh wrapper on a stored load case with one tank takes the tank over, and writes
            // it back into the same model.
            var model = new LoadCaseData { LoadCaseID = 7 };
            model.ldcsTankDataMap.Add(3, new LdcsTankData { TankId = 3, CargoMass = 1.5f });
            var lc = new LoadCaseDataM();
            lc.SetDataModel(model);
            lc.ConvertFromDataModel();
            Assert.Equal(3, lc.ldcsTankDataMap[3].tank_id);
            lc.ldcsTankDataMap[3].cargoMass = 2.5f;
            lc.ConvertToDataModel();
            // The 2.5 shows up in the very object passed to SetDataModel.
            Assert.Equal(2.5f, model.ldcsTankDataMap[3].CargoMass);
        }

        [Fact]
        public void LdcsUpdatesApplyToLaterCommands()
        {
            // Runs the pattern command first, so P2 and load case 502 exist in the shared state.
            LoadPatterns();
            // Command 12 records a KR update of 3.5 for P2.
            var kr = new LDCSCommandM { m_commandType = 12, m_atype = 2, m_vKrM = new List<UpdateKrGmDraughtM> { new UpdateKrGmDraughtM { patternName = "P2", updateValue = 3.5f } } };
            Assert.Equal(0, kr.Execute());
            var draught = new LDCSCommandM { m_commandType = 6, m_atype = 2, m_vDraughtM = new List<UpdateKrGmDraughtM> { new UpdateKrGmDraughtM { patternName = "P2", updateValue = 9f } } };
            Assert.Equal(0, draught.Execute());
            // The draught command was built without a KR list, yet it holds the 3.5 update from
            // command 12, so updates stay in the shared state.
            Assert.Equal(3.5f, draught.m_vKrM.Single().updateValue);
            // Command 6 sets P2, the second pattern, to a draught of 9.
            Assert.Equal(9f, draught.m_GuiLoadPatternsM[1].draughtActual);
            var swbm = new LDCSCommandM { m_commandType = 14, m_atype = 2, m_loadCaseIdM = 502, m_swbmM = 0.8f };
            Assert.Equal(0, swbm.Execute());
            // Command 14 writes the SWBM value 0.8 onto load case 502, the second in the list.
            Assert.Equal(0.8f, swbm.m_GuiLoadCasesM[1].swbm_cbmlc);
        }

        [Fact]
        public void LdcsUserPatternErrorsAreReported()
        {
            LoadPatterns();
            Func<int, LDCSCommandM> add = code => new LDCSCommandM
            {
                m_commandType = code, m_atype = 2,
                m_userLoadPatternM = new GUILoadPatternM { patternName = "U1", condition = "BALLAST", tankInfoMap = new Dictionary<int, TankInfoM> { { 1, new TankInfoM { tankId = 1, tankContent = "1" } } } },
            };
            // Command 7 adds the user pattern U1, and its tank 1 content "1" comes out as load
            // status 2.
            LDCSCommandM first = add(7);
            Assert.Equal(0, first.Execute());
            Assert.Equal(2, first.m_GuiLoadPatternsM.Single(p => p.patternName == "U1").tankInfoMap[1].loadStatus);
            // A second add of the same U1 returns 1.
            Assert.Equal(1, add(7).Execute());
            var delete = new LDCSCommandM { m_commandType = 9, m_atype = 2, m_patternNameM = "NONE" };
            // Command 9 with a pattern name that none of the patterns has, "NONE", returns 2.
            Assert.Equal(2, delete.Execute());
            // Clears the error code left by the failed delete before the next command runs.
            delete.resetErrCode();
            var update = new LDCSCommandM { m_commandType = 14, m_atype = 2, m_loadCaseIdM = 999 };
            // Command 14 with load case 999, which no pattern produced, returns 3.
            Assert.Equal(3, update.Execute());
        }

        [Fact]
        public void LdcsSaveReturnsTheInitialisedHelper()
        {
            new LDCSCommandM().resetLDCS();
            var saved = new LDCSHelper { MaxLoadCaseId = 7, MaxPatternId = 3 };
            saved.tankDefMap.Add(4, new LDCSTankDef { tankID = 4, tankName = "WB4" });
            var init = new LDCSCommandM { m_DacLDCSHelperM = new DACLDCSHelperM() };
            // SetDataModel and ConvertFromDataModel copy the saved helper into the wrapper, and
            // dacInitLDCS then loads it into the shared state.
            init.m_DacLDCSHelperM.SetDataModel(saved);
            init.m_DacLDCSHelperM.ConvertFromDataModel();
            init.dacInitLDCS();

            var save = new LDCSCommandM { m_commandType = 37, m_atype = 2 };
            // Command 37 saves the shared state into its helper: the max load case id and tank 4
            // come back, and m_atype 2 is stored as STRENGTH.
            Assert.Equal(0, save.Execute());
            save.m_DacLDCSHelperM.ConvertToDataModel();
            LDCSHelper h = save.m_DacLDCSHelperM.GetDataModel();
            Assert.Equal(7, h.MaxLoadCaseId);
            Assert.Equal("WB4", h.tankDefMap[4].tankName);
            Assert.Equal(ModelEnum.AnalysisType.STRENGTH, h.LastAnalysisType);
        }

        [Fact]
        public unsafe void PanelBucklingRowTakesTheGoverningStiffenerCheck()
        {
            var rows = new List<EppDTO>();
            // Slot 0 has PI 0.5 and SI 0.6, and slot 1 has PI 0.9 and SI 0.7, so the row takes PI
            // at 0.9 with its sigma A of 120.
            var r = new CSRS.HDF.PnlBuckResult { PanelId = 12, P = 0.3f, OverallEff = 0.4f, PanelEff = 0.95f };
            r.PiEff[0] = 0.5f; r.SiEff[0] = 0.6f; r.PiEff[1] = 0.9f; r.SiEff[1] = 0.7f;
            r.PiSigmaA[1] = 120f; r.SiSigmaA[1] = 80f; r.PlateEff[0] = 0.2f;
            // The struct is a local on the stack, so its address can be passed without pinning;
            // each call appends one row, with LCID 3 and then 4.
            new DataAccess().FillEppData(3, &r, rows);
            // A PI/SI tie goes to SI.
            r.PiEff[0] = r.SiEff[0] = 0.8f; r.PiEff[1] = r.SiEff[1] = 0f; r.SiSigmaA[0] = 60f;
            new DataAccess().FillEppData(4, &r, rows);

            Assert.Equal(new[] { "PI", "SI" }, rows.Select(e => e.Mode));
            Assert.Equal(new[] { 0.9f, 0.8f }, rows.Select(e => (float)e.StiffenerEfficiency));
            Assert.Equal(new[] { 120.0, 60.0 }, rows.Select(e => e.SigmaA));
            Assert.Equal(12, rows[0].PanelID);
            Assert.Equal(3, rows[0].LCID);
            // Panel id and panel efficiency are copied from the struct, and the LCID comes from
            // the first argument.
            Assert.Equal(0.95f, (float)rows[0].PanelEfficiency);
        }

        [Fact]
        public void NetPropertiesListReadsAndUpdatesTheModelDatabase()
        {
            // FemDb's lists are static, so they are cleared before the test adds one net and one
            // mapped attribute.
            CSRS.DAC.FemDb.NetAttrs.Clear();
            CSRS.DAC.FemDb.MappedNetAttrs.Clear();
            CSRS.DAC.FemDb.NetAttrs.Add(new CSRS.HDF.NetAttr { ProfileName = "HP200x10", Area = 25.5, Corrosion = 1.5 });
            CSRS.DAC.FemDb.MappedNetAttrs.Add(new CSRS.HDF.NetAttr { ProfileName = "L300x90x13/17" });
            var dac = new DataAccess();
            var list = new List<StiffenerNetProperties>();
            // By default getNetPropList reads NetAttrs; passing true reads MappedNetAttrs instead.
            Assert.True(dac.getNetPropList(list));
            Assert.Equal("HP200x10", list.Single().ProfileName);
            Assert.Equal(25.5, list[0].Area);

            list[0].Area = 22.0;
            // updateNetPropList writes the edited area back into the FemDb entry.
            dac.updateNetPropList(list);
            Assert.Equal(22.0, CSRS.DAC.FemDb.NetAttrs.Single().Area);
            var mapped = new List<StiffenerNetProperties>();
            dac.getNetPropList(mapped, true);
            Assert.Equal("L300x90x13/17", mapped.Single().ProfileName);
        }

        /// <summary>The native command a wrapper holds (a private pointer field), as the engine sees it.</summary>
        private static unsafe T* Native<T>(object cmd, string field) where T : unmanaged
        {
            // The field holds a raw pointer, which FieldInfo.GetValue would box as a Pointer
            // object, so a small dynamic method reads it instead.
            FieldInfo f = cmd.GetType().GetField(field, BindingFlags.NonPublic | BindingFlags.Instance);
            // Tying the method to the field's module with skipVisibility true lets its IL read the
            // private field.
            var read = new DynamicMethod("read", typeof(IntPtr), new[] { typeof(object) }, f.DeclaringType.Module, true);
            ILGenerator il = read.GetILGenerator();
            il.Emit(OpCodes.Ldarg_0);
            il.Emit(OpCodes.Castclass, f.DeclaringType);
            il.Emit(OpCodes.Ldfld, f);
            // Conv_I turns the loaded pointer into a native int so it can be returned as an
            // IntPtr.
            il.Emit(OpCodes.Conv_I);
            il.Emit(OpCodes.Ret);
            return (T*)(IntPtr)read.Invoke(null, new[] { cmd });
        }

        [Fact]
        public unsafe void YieldEvaluationSetsTheModelRangeOnTheEngineCommand()
        {
            using (var cmd = new ManagedYieldEval())
            {
                cmd.setModelXMinXMax(-12.5f, 180f);
                // Dereferencing copies the native struct, so the values read are those at this
                // moment.
                YieldEvalCommand native = *Native<YieldEvalCommand>(cmd, "YieldEvalCmd");
                Assert.Equal(-12.5f, native.modelXMin);
                Assert.Equal(180f, native.modelXMax);
            }
        }

        [Fact]
        public unsafe void TankVolumeHandsTheCompartmentsToTheEngine()
        {
            var tanks = new ObservableCollectionExtention<TankDefinition> { new TankDefinition { TankID = 1 }, new TankDefinition { TankID = 2 } };
            using (var cmd = new ManagedVolCmd())
            {
                cmd.setCompartments(tanks, ShipType.DHOT);
                cmd.runMode(2);
                Assert.Equal(0, cmd.Execute());
                // The two tanks give 2 compartments, ShipType.DHOT gives isBc 0, and runMode holds
                // the 2 set above.
                TankVolObj native = *Native<TankVolObj>(cmd, "pObj_");
                Assert.Equal(2, native.compartments);
                Assert.Equal(0, native.isBc);
                Assert.Equal(2, native.runMode);
            }
        }

        [Fact]
        public void ElementAttributesExportToAWorkbook()
        {
            string file = Path.Combine(dir, "PlateAttributes.xlsx");
            ElemAttrInterface.Tables.Clear();
            // The "PlateNet" table names the target file, two columns and one row.
            ElemAttrInterface.Tables["PlateNet"] = new ElemAttrTable { FileName = file, Columns = new[] { "Element", "Thickness" }, Rows = { new object[] { 101, 12.3456 } } };
            using (var cmd = new ManagedElementAttribute())
                Assert.Equal(0, cmd.Execute2(false));

            // The workbook has a sheet "Plate" with a bold header, the thickness column formatted
            // as "0.000", and the view split below row 1.
            using (var book = new ClosedXML.Excel.XLWorkbook(file))
            {
                var sheet = book.Worksheet("Plate");
                Assert.Equal("Element", sheet.Cell(1, 1).GetString());
                Assert.True(sheet.Cell(1, 1).Style.Font.Bold);
                Assert.Equal(101, sheet.Cell(2, 1).GetDouble());
                Assert.Equal("0.000", sheet.Cell(2, 2).Style.NumberFormat.Format);
                Assert.Equal(1, sheet.SheetView.SplitRow);
            }
        }

        [Fact]
        public unsafe void PanelAutomationHandsTheModelTypeAndToleranceToTheEngine()
        {
            Unity.IUnityContainer container = Common.CommonSetup.Container();
            // Registers the stiffener calculator under its name only when missing, because the
            // container is shared with other tests.
            if (!container.IsRegistered<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel>("StiffenerCalculator"))
                container.RegisterType<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel, Csrs.StiffenerLibrary.StiffenerCalculator>("StiffenerCalculator");
            var root = new Csrs.DataModel.Entities.Root();
            container.RegisterInstance(typeof(Csrs.DataModel.Entities.Root), "Root", root);
            var model = new FEDataModel();
            model.ModelId.Value = 7;
            model.IsActivated.Value = true;
            root.FEModel.FEDataModels = new System.Collections.ObjectModel.ObservableCollection<FEDataModel> { model };
            var import = new FEModel_ImportInfoModel { ModelId = 7 };
            import.IsGrossModel.Value = true;
            root.FEModel.FEModel_ImportModelInfoCollectionItems.Add(import);

            using (var cmd = new ManagedPanelAutomation())
            {
                Assert.Equal(0, cmd.GeneratePanels(0.25));
                PanelAutomationCommand native = *Native<PanelAutomationCommand>(cmd, "PnlAutoCmd");
                Assert.Equal(1, native.modelType);
                Assert.Equal(0.25, native.tolerance);
            }
        }

        [Fact]
        public unsafe void SolutionSetsTheNativeCommandsModelValues()
        {
            using (var cmd = new ManagedSolution())
            {
                cmd.setMaxpropID(42);
                cmd.setbNetModel(true);
                cmd.setFixNode(1001);
                cmd.setbLocalModel(true);
                // The two bools arrive on the native command as 1, and the ids arrive as set.
                SolutionCommand native = *Native<SolutionCommand>(cmd, "SolutionCmd");
                Assert.Equal(42, native.maxPropId);
                Assert.Equal(1, native.netModel);
                Assert.Equal(1001, native.fixNode);
                Assert.Equal(1, native.localModel);
            }
        }

        [Fact]
        public unsafe void ShearFlowClosesTheEngines2DFrames()
        {
            using (var cmd = new ManagedShearFlow())
            {
                // framesOpen is written straight through the pointer so the close has two frames
                // to close; afterwards the count reads 0.
                Native<ShearFlowCommand>(cmd, "m_ShearFlowCmd")->framesOpen = 2;
                Assert.Equal(0, cmd.Close2DFrames());
                Assert.Equal(0, Native<ShearFlowCommand>(cmd, "m_ShearFlowCmd")->framesOpen);
            }
        }
    }
}
