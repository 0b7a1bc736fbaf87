using System;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Unity;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.NonRuleCalculationsModule;
using Csrs.DataModelModule;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Unity;
using Csrs.Common;
using System.Collections.Generic;
using System.Runtime.Remoting.Messaging;
using System.Runtime.Remoting.Proxies;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 013 non-rule calculations: range expression tables, linear interpolation tables and the
    /// geometry helpers the rule formulas look values up in.
    /// </summary>
    [Collection("Common")]
    public class NonRuleTests
    {
        private delegate double Formula(double x);

        [Fact]
        public void RangeTablePicksTheRangeWhoseMinimumIsBelowTheValue()
        {
            var table = new RangeExpressionTable<double, Formula>();
            table.SetRange(0, 100, x => 1.0);
            table.SetRange(100, 300, x => 2.0 * x);
            table.SetRange(300, 500, x => 3.0);

            Assert.Equal(1.0, table.LookUp(50.0)(50.0));
            Assert.Equal(2.0 * 100, table.LookUp(100.0)(100.0));
            Assert.Equal(3.0, table.LookUp(1000.0)(1000.0));
            // Below the first minimum the first range applies.
            Assert.Equal(1.0, table.LookUp(-5.0)(-5.0));
        }

        [Fact]
        public void MinMaxRangeTableUsesLowerExclusiveUpperInclusiveBounds()
        {
            var table = new RangeExpressionTable<double, double, Formula>();
            table.SetRange(c1 => 0.0, c2 => c2, x => 10.0);
            table.SetRange(c1 => c1, c2 => 1000.0, x => 20.0);

            // c1 = c2 = 50: (0, 50] gives 10, (50, 1000] gives 20.
            Assert.Equal(10.0, table.LookUp(50.0, 50.0, 50.0)(0));
            Assert.Equal(20.0, table.LookUp(50.1, 50.0, 50.0)(0));
            Assert.Null(table.LookUp(0.0, 50.0, 50.0));
        }

        [Fact]
        public void LinearInterpolationBetweenAndAtPoints()
        {
            var table = new LinearInterpolation();
            table.SetXYValue(0.0, 0.0);
            table.SetXYValue(0.4, 1.0);
            table.SetXYValue(1.0, 1.0);
            table.SetXYValue(0.1, 5.0, true);

            Assert.Equal(0.625, table.LookUp(0.25), 9);     // 0.25 * 1.0 / 0.4
            Assert.Equal(1.0, table.LookUp(0.4), 9);
            Assert.Equal(5.0, table.LookUp(0.05), 9);      // below-range value
        }

        [Fact]
        public void BottomSlammingFslRunsBetweenTheEndsOfItsTable()
        {
            // L 150 m, Cb 0.6: c2 = 0.33 x 0.6 + 150 / 2500 = 0.258. Fsl is 0 aft of 0.5 L, rises to
            // 1 at 0.5 + c2, stays 1 to 0.65 + c2 and falls to 0.5 at the forward end.
            Common.CommonSetup.Container();
            double Fsl(double xl, double l = 150, double cb = 0.6)
            {
                Csrs.RuleEngine.ExternalLoadFormula_April2013.BtmSlammingPressure_Psl(l, xl, 0, cb, 5, 5, ContentType.FullBallastTank,
                    1.025, 10, 0, out double fsl, out _, out double c2, out _, out _);
                Assert.Equal(0.33 * cb + l / 2500, c2, 9);
                return fsl;
            }
            Assert.Equal(0.0, Fsl(0.4), 9);
            Assert.Equal(0.1 / 0.258, Fsl(0.6), 9);
            Assert.Equal(1.0, Fsl(0.8), 9);
            Assert.Equal(0.5 * (1 + 0.05 / (0.35 - 0.258)), Fsl(0.95), 9);
            Assert.Equal(0.5, Fsl(1.0), 9);
            // Another ship (L 200 m, Cb 0.8: c2 = 0.344) moves the breakpoints with its own c2.
            Assert.Equal(0.1 / 0.344, Fsl(0.6, 200, 0.8), 9);

            // Psl at f_sl 1 (L below 170 m): an empty ballast tank takes the draught tfe 6 m; a full
            // one the larger of the draught tff 3 m less 1.25 rho g (z_top - z), z_top 1 m up, and that.
            double Psl(ContentType content) => Csrs.RuleEngine.ExternalLoadFormula_April2013.BtmSlammingPressure_Psl(150, 0.8, 0, 0.6, 6, 3, content,
                1.025, 1, 0, out _, out _, out _, out _, out _);
            double P(double t) => 10 * 9.81 * Math.Sqrt(150) * (5.95 - 10.5 * Math.Pow(t / 150, 0.2));
            Assert.Equal(P(6), Psl(ContentType.EmptyBallastTank), 6);
            Assert.Equal(P(3) - 1.25 * 1.025 * 9.81, Psl(ContentType.FullBallastTank), 6);
        }

        [Fact]
        public void GenericInterpolationEvaluatesItsFormulas()
        {
            var t = new LinearInterpolation<double, double, double>();
            t.SetXYValue(l => 0.0, (a, b, c) => a);
            t.SetXYValue(l => l, (a, b, c) => a + b + c);

            // Between x = 0 (y = 2) and x = 10 (y = 2 + 3 + 5 = 10): at 2.5, 2 + 0.25 * 8 = 4.
            Assert.Equal(4.0, t.LookUp(2.5, 10.0, 2.0, 3.0, 5.0), 9);
            Assert.Equal(10.0, t.LookUp(10.0, 10.0, 2.0, 3.0, 5.0), 9);
        }

        [Fact]
        public void TablesFilledAndReadInTheRuleFormulasFormsGiveTheSameValues()
        {
            // As the material grade and buckling formulas fill their tables: rows split at 20 and 30.
            var table = new RangeExpressionTable<double, Formula>();
            table.AddRangeValueToTable(0, 20, t => 1.0);
            table.addRangeExpression(20.01, 30, t => 2.0);
            table.Add(30.01, 50, t => t / 10);

            Assert.Equal(1.0, table[15.0](15.0));
            Assert.Equal(2.0, table.GetValueForKey(25.0)(25.0));
            Assert.Equal(4.0, table.retreive(40.0)(40.0), 9);

            var points = new LinearInterpolation();
            points.AddPointsFxY(0.5, 0.0);
            points.AddPointsFxY(1.0, 1.0);
            Assert.Equal(0.5, points.LookUp(0.75), 9);   // halfway between (0.5, 0) and (1, 1)
        }

        [Fact]
        public void RuleEngineFileReadsBackOnlyTheProgramsOwnTypes()
        {
            string file = System.IO.Path.GetTempFileName();
            RuleEngineSerializer.SerializeObject(file, new Csrs.Common.StructuralObjects.ObservableDictionary<string, double> { { "Cb", 0.6 } });
            Assert.Equal(0.6, RuleEngineSerializer.DeSerializeObject<Csrs.Common.StructuralObjects.ObservableDictionary<string, double>>(file)["Cb"]);

            // A type named in the file that is none of the program's is refused.
            RuleEngineSerializer.SerializeObject(file, new System.Text.StringBuilder("x"));
            Assert.Throws<System.Runtime.Serialization.SerializationException>(() => RuleEngineSerializer.DeSerializeObject<object>(file));
            System.IO.File.Delete(file);
        }

        [Fact]
        public void GeometryHelpersRoundAndConvert()
        {
            Assert.Equal(3.0, GeometryMath.RoundOff(3.2));
            Assert.Equal(3.5, GeometryMath.RoundOff(3.3));
            Assert.Equal(4.0, GeometryMath.RoundOff(3.8));
            Assert.Equal(System.Math.PI / 2, GeometryMath.ToRadian(90), 12);
            Assert.Equal(0.0, RuleDataValidator.ValidateResult(1.0 / 0.0));
            Assert.Equal(0.0, RuleDataValidator.ValidateResult(double.NaN));
            Assert.Equal(2.5, RuleDataValidator.ValidateResult(2.5));
        }

        [Fact]
        public void EffectiveShearAndBendingSpans()
        {
            var spans = new Effective_BendAndShear_Span_Formula_April2013();
            var g = new Coordinate { X = 5, Y = 5 };
            var p5 = new Coordinate { X = 0, Y = 0 };
            var p7 = new Coordinate { X = 3, Y = 4 };
            var p8 = new Coordinate { X = 0, Y = 1 };

            // G inside the bracket box: the span is |p7 - p5| = 5 (within t1 and t2).
            Assert.Equal(5.0, spans.CalculateShearSpan(2, 0, 0, 10, 10, g, p5, p7, p8, 2, 8), 9);
            // No radius: min(t2, 1.5 t1).
            Assert.Equal(3.0, spans.CalculateShearSpan(0, 0, 0, 10, 10, g, p5, p7, p8, 2, 8), 9);
            // HSpan between F2 and Xend: the distance of the two points; below F2: D2.
            Assert.Equal(5.0, spans.CalculateBendingSpan(0, 0, 4, 1, p7, p5, 9, 0, 2, 10), 9);
            Assert.Equal(9.0, spans.CalculateBendingSpan(0, 0, 1, 1, p7, p5, 9, 0, 2, 10), 9);
        }

        [Fact]
        public void BetaDashComesFromTheDirectionTableAndIsZeroForShellAndDeckPlating()
        {
            var spans = new Effective_BendAndShear_Span_Formula_April2013();

            // l = 2 beyond s = 1.5: acos(s / l), negative for transverse, sign flipped aft of mid-span.
            Assert.Equal(-Math.Acos(0.75), spans.CalculateBetaDash(0.7, 2, 1.5, StrakeTypes.None, EnumDirection.Transverse), 12);
            Assert.Equal(-Math.Acos(0.75), spans.CalculateBetaDash(0.3, 2, 1.5, StrakeTypes.None, EnumDirection.Longitudinal), 12);
            Assert.Equal(0.0, spans.CalculateBetaDash(0.7, 2, 1.5, StrakeTypes.DeckPlatingCalc, EnumDirection.Transverse));
            Assert.Equal(0.0, spans.CalculateBetaDash(0.7, 1.5, 1.5, StrakeTypes.None, EnumDirection.Transverse));
        }

        [Fact]
        public void FrameLocationsAndWebFramesFromTheFrameTable()
        {
            // Frames 0-10 at 800 mm and 10-20 at 700 mm; frame 0 lies 1000 mm forward of AP, AP 0.5 m forward of AE.
            var root = new Root();
            root.FrameTableModel.FSCollection = new ObservableCollectionExtention<FrameSpacing> { FrameTableTests.Range(0, 10, 800), FrameTableTests.Range(10, 20, 700) };
            root.FrameTableModel.APToFR0Dist.Value = 1000;
            root.PrincipleParticularsModel.AEToAPDist.Value = 0.5;
            root.PrincipleParticularsModel.LengthBetweenPerpendiculars.Value = 100;
            var floors = new WebFrameSpacing();
            floors.StartFrame.Nvalue = 0;
            floors.EndFrame.Nvalue = 20;
            floors.NoOfFSBtwnWF.Nvalue = 4;
            root.WebFrameTableModel.WebFSCollection = new ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameSpacing>>
            {
                { FrameType.Floor, new ObservableCollectionExtention<WebFrameSpacing> { floors } }
            };
            Common.CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);

            var frames = new FrameSpaceCalculationInfo();
            frames.CalculateFrameLocations();

            var locations = root.FrameTableModel.FLCollection;
            Assert.Equal(21, locations.Count);                       // frame 10 is placed once
            Assert.Equal(1.0, locations[0].DistanceFromAP.Value, 9);
            Assert.Equal(0.5, locations[0].DistanceFromAE.Value, 9);
            Assert.Equal(8.5, locations[10].DistanceFromAE.Value, 9);
            Assert.Equal(15.5, locations[20].DistanceFromAE.Value, 9);
            Assert.Equal(0.155, locations[20].XL.Value, 9);

            int frame = 0;
            double offset = 0;
            frames.GetFrameNumber(new DataAttribute<double>(9.0), ref frame, ref offset);
            Assert.Equal(10, frame);
            Assert.Equal(500, offset, 6);
            Assert.Equal(10.0, frames.GetXDistanceFromAE(new DataAttribute<int>(12), new DataAttribute<double>(100)).Value, 9);
            Assert.Equal(15.0, frames.GetXDistanceBetweenFrameLocations(0, 20), 9);

            // Floors every 4 frame spaces from frame 0, the last row also placing its end frame 20.
            frames.CalculateWebFrameLocations(FrameType.Floor);
            var webFrames = root.WebFrameTableModel.WebFLCollection[FrameType.Floor];
            Assert.Equal(new[] { 0, 4, 8, 12, 16, 20 }, webFrames.Select(w => w.FrameNumber.Value));
            Assert.Equal(6.9, webFrames[2].XDistanceFromAE.Value, 9);
            // A section 7.5 m from AE lies between the floors at 6.9 m and 9.9 m.
            var section = new SectionModel();
            section.X.Value = 7.5;
            Assert.Equal(3.0, frames.CalculateTotalSpan(section, FrameType.Floor), 9);
            Assert.Equal(4, frames.CalcNumberOfFloorBtwFrames(0, 0, 20));
        }

        /// <summary>
        /// The section queries of IDataQueryAPI answered from a table (other queries give their default).
        /// </summary>
        internal class Queries : RealProxy
        {
            private readonly Dictionary<string, object> m_answers;

            private Queries(Dictionary<string, object> answers) : base(typeof(IDataQueryAPI)) { m_answers = answers; }

            public static IDataQueryAPI Register(Dictionary<string, object> answers)
            {
                var api = (IDataQueryAPI)new Queries(answers).GetTransparentProxy();
                Common.CommonSetup.Container().RegisterInstance(typeof(IDataQueryAPI), "DataQueryAPI", api);
                return api;
            }

            public override IMessage Invoke(IMessage msg)
            {
                var call = (IMethodCallMessage)msg;
                var returnType = ((System.Reflection.MethodInfo)call.MethodBase).ReturnType;
                object answer;
                if (!m_answers.TryGetValue(call.MethodName, out answer))
                {
                    answer = returnType.IsValueType && returnType != typeof(void) ? Activator.CreateInstance(returnType) : null;
                }
                return new ReturnMessage(answer, null, 0, call.LogicalCallContext, call);
            }
        }

        private static StrakeModel Strake(StrakeTypes type, double y1, double z1, double y2, double z2)
        {
            var strake = new StrakeModel();
            strake.MemberType.Value = type;
            strake.StartY.Value = y1;
            strake.StartZ.Value = z1;
            strake.EndY.Nvalue = y2;
            strake.EndZ.Nvalue = z2;
            return strake;
        }

        private static BulkheadInformation Bulkhead(int frame, int afterFrame, int forwardFrame)
        {
            var bulkhead = new BulkheadInformation();
            bulkhead.FrameNumber.Value = frame;
            bulkhead.AfterFN.Nvalue = afterFrame;
            bulkhead.ForwardFN.Nvalue = forwardFrame;
            return bulkhead;
        }

        /// <summary>
        /// A project with frames 0-40 every metre (frame n at n m from AE), hold 1 (tank "CH1")
        /// between the bulkheads at frames 10 and 30, and section 7 at frame 20.
        /// </summary>
        private static Root HoldBetweenTwoBulkheads(BulkheadInformation aft, BulkheadInformation fwd, SectionModel section)
        {
            var root = new Root();
            root.FrameTableModel.FSCollection = new ObservableCollectionExtention<FrameSpacing> { FrameTableTests.Range(0, 40, 1000) };
            root.FrameTableModel.APToFR0Dist.Value = 0;
            root.PrincipleParticularsModel.AEToAPDist.Value = 0;
            root.PrincipleParticularsModel.LengthBetweenPerpendiculars.Value = 100;
            var hold = new CargoHold();
            hold.CargoID.Value = 1;
            hold.TankID.Value = "CH1";
            hold.StartFrameNumber.Value = 10;
            hold.EndFrameNumber.Value = 30;
            root.BulkheadFrameTableModel.BHDInfo = new BHDFrameTable { CHCollection = new ObservableCollectionExtention<CargoHold> { hold } };
            root.BulkheadInformationModel.BHDInfoColl = new ObservableCollectionExtention<BulkheadInformation> { aft, fwd };
            section.SectionID.Value = 7;
            section.FrameNo.Nvalue = 20;
            root.LongModelinglModel.SectionList = new ObservableCollectionExtention<SectionModel> { section };
            Common.CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);
            new FrameSpaceCalculationInfo().CalculateFrameLocations();
            return root;
        }

        [Fact]
        public void LcbGeometryBetweenTheStoolsOfTheHoldsBulkheads()
        {
            // Inner bottom at 1500 mm, lower stool up to 3500 (its top 3000 mm off centre), the
            // bulkhead to 15000, upper stool up to the deck at 17000 (its bottom 4000 mm off centre).
            var section = new SectionModel();
            section.StrakeList = new List<StrakeModel>
            {
                Strake(StrakeTypes.InnerBottom, 0, 1500, 8000, 1500),
                Strake(StrakeTypes.Stool, 3000, 1500, 2000, 3500),
                Strake(StrakeTypes.TransverseBulkhead, 2000, 3500, 2000, 15000),
                Strake(StrakeTypes.Stool, 2000, 15000, 4000, 17000),
                Strake(StrakeTypes.Deck, 4000, 17000, 8000, 17000),
            };
            // Both bulkheads have lower stools (aft one reaching frame 12, forward one from frame 28);
            // the forward one is corrugated, its line 500 mm forward of frame 30.
            var aft = Bulkhead(10, 8, 12);
            aft.IsLowerStool.Value = true;
            var fwd = Bulkhead(30, 28, 32);
            fwd.IsLowerStool.Value = true;
            fwd.IsCorrugatedBHD.Value = true;
            fwd.BHDIntersecOffSet.Nvalue = 500;
            HoldBetweenTwoBulkheads(aft, fwd, section);
            Queries.Register(new Dictionary<string, object>
            {
                { "GetCargoHoldIdBySectionId", 1 }, { "GetDoubleBottomHeight", 1500.0 }, { "GetDoubleBottomBreadth", 20.0 },
            });

            LCBModel lcb = new LCBCalculationInfo().GetLCBModel(7);

            Assert.Equal(20.0, lcb.LengthOfCargoTankLdk.Value, 9);     // frame 10 to frame 30
            Assert.Equal(16.0, lcb.LengthOfCargoTankLib.Value, 9);     // stool edges, frames 12 to 28
            Assert.Equal(11.5, lcb.Lcg.Value, 9);
            Assert.True(lcb.IsLowerStoolConsidered.Value);
            Assert.True(lcb.IsUpperStoolConsidered.Value);
            Assert.Equal(2.0, lcb.LowerStoolHeight.Value, 9);
            Assert.Equal(2.0, lcb.UpperStoolHeight.Value, 9);
            Assert.Equal(6.0, lcb.BsBot.Value, 9);
            Assert.Equal(8.0, lcb.BsTop.Value, 9);
            Assert.Equal(7.0, lcb.InnerBottomBreadth.Value, 9);        // 20 / 2 - 3
            Assert.Equal(10.0, lcb.LeftLowerPoint.X.Value, 9);
            Assert.Equal(3.5, lcb.LeftLowerPoint.Z.Value, 9);           // inner bottom + lower stool
            Assert.Equal(15.0, lcb.LeftUpperPoint.Z.Value, 9);          // + the bulkhead's 11.5 m
            // The corrugation offset is in mm: 30 m + 0.5 m.
            Assert.Equal(30.5, lcb.RightUpperPoint.X.Value, 9);
            Assert.Equal(30.5, lcb.RightLowerPoint.X.Value, 9);
        }

        [Fact]
        public void TcbStoolVolumeOfTheAftBulkheadsStoolIsWrittenToTheHoldsRuleRow()
        {
            var section = new SectionModel();
            section.AftKeelHeight.Value = 3000;
            section.AftDeckHeight.Value = 15000;
            // The aft bulkhead (frame 10) stands on a stool 2 m wide at the top, 4 m at the bottom,
            // 1.5 m high, corrugations facing forward, reaching from frame 8 to frame 12; the forward
            // bulkhead has no stool (no heights).
            var aft = Bulkhead(10, 8, 12);
            aft.AfterHeight.Nvalue = 1500;
            aft.ForwardHeight.Nvalue = 1500;
            aft.DistFrSteelAft.Nvalue = 2000;
            aft.DistAftToSteelFwd.Nvalue = 4000;
            aft.WidthLowerStrakeDetailAft.Nvalue = 1500;
            aft.CorrDirection.Value = CorrDirectionTypes.Fore;
            var fwd = Bulkhead(30, 28, 32);
            var root = HoldBetweenTwoBulkheads(aft, fwd, section);
            var rule = new CHRuleDefine();
            rule.HoldID.Value = "CH1";
            root.CargoTankModel.CTBCColl = new CargoHoldBC { CHRuleDefineColl = new ObservableCollectionExtention<CHRuleDefine> { rule } };
            Queries.Register(new Dictionary<string, object> { { "GetDoubleBottomHeight", 1800.0 } });

            double? vts;
            new TCBStoolCalculation().CalculateStoolVolume(1, 7, out vts);

            // a = 2 / 2, b = X(10) - X(8) + a = 3, frames 12 and 8, half frame space 0.5, keel 3 - 0.5,
            // deck 15 - 2.5 - 0.5, |1.5 - 4|, stool 4 and 1.5 m, double bottom 1.8 m; both sides.
            double expected = 2.0 * new TCBStoolCalculationInfo().Calculate(1.0, 3.0, 12.0, 8.0, 0.5, 2.5, 12.0, 6.0, 2.5, 1.25, 4.0, 1.5, 1.8, false);
            Assert.True(expected > 0);
            Assert.Equal(expected, vts.Value, 9);
            Assert.Equal(expected, rule.VTS.Value, 9);

            // A volume entered by hand stays; the calculated one is still returned.
            rule.VTS.Value = 99;
            rule.VTS.InputType = EnumInputType.Manual;
            new TCBStoolCalculation().CalculateStoolVolume(1, 7, out vts);
            Assert.Equal(99, rule.VTS.Value);
            Assert.Equal(expected, vts.Value, 9);
        }

        /// <summary>
        /// A project whose stiffener library holds a 200 x 10 flat bar (profile 5), the stiffener
        /// calculator registered as the program registers it, and a stiffener of that profile
        /// standing at 90 degrees on its plate.
        /// </summary>
        private static StiffenerProperty FlatBarStiffener()
        {
            var root = new Root();
            var flat = new StiffenersModel();
            flat.StiffProfID.Value = 5;
            flat.ProfileType.Value = StiffenerProfileType.FLAT;
            flat.TW.Value = 10;
            flat.DW.Value = 200;
            root.ProjectLibrary.StiffenersList = new ObservableCollectionExtention<StiffenersModel> { flat };
            var container = Common.CommonSetup.Container();
            container.RegisterInstance(typeof(Root), "Root", root);
            container.RegisterType<IInternalApplicationInterface, StiffenerCalculator>("StiffenerCalculatorAPI", new ContainerControlledLifetimeManager());
            Queries.Register(new Dictionary<string, object>());
            LocalScantlingResultsModel.Instance = new LocalScantlingResultsModel();

            var stiffener = new StiffenerProperty();
            stiffener.StiffenerID.Value = 3;
            stiffener.SectionID.Value = 7;
            stiffener.StiffProfile.Value = 5;
            stiffener.Angle.Value = 90;
            stiffener.AttachedPlateAngle.Nvalue = 90;
            return stiffener;
        }

        [Fact]
        public void SectionModulusOfAStiffenersProfile()
        {
            var stiffener = FlatBarStiffener();
            var results = new LSStiffener();

            double[] p = new NonRuleManager().SectionalProperties.CalcLocalScantlingSP(stiffener, results);

            Assert.Equal(20, p[0], 6);                        // 200 x 10 mm: 20 cm2
            Assert.Equal(66.6667, results.Zpm.Value, 3);      // 10 * 200^2 / 6 mm3 = 66.67 cm3
            Assert.Equal(66.6667, results.Zpl.Value, 3);
            // The results' nullable values follow, and read back from storage as they were: the
            // lower end's modulus Zpt, not calculated here, stays unset.
            Assert.Equal(results.Zpm.Value, results.Zpm.Nvalue);
            var stored = (LSStiffener)ObjectUtil.ByteToObject(ObjectUtil.ObjectToByte(results), typeof(LSStiffener));
            Assert.Equal(results.Zpm.Value, stored.Zpm.Nvalue);
            Assert.Null(stored.Zpt.Nvalue);
        }

        [Fact]
        public void GrossAndNetPropertiesOfAStiffenerWithItsPlate()
        {
            var stiffener = FlatBarStiffener();
            var plate = new StrakeModel();
            plate.StrakeID.Value = 8;
            var calculator = CsrsFrameworkHelper.ResolveContainerObject<IInternalApplicationInterface>("StiffenerCalculatorAPI");

            // 500 mm of 12 mm plate: bar 20 cm2 + plate 60 cm2.
            double[] gross = new StiffenerSectionModulusInfo(7, calculator).CalcSectionalPropertyByWidth_AvgThickness(stiffener, 500, plate, 12, null);
            Assert.Equal(80, gross[0], 6);

            // Corrosion additions of 2 mm on the stiffener and the plate in the local scantling
            // results: half of each comes off the web (1 mm, half of it off its depth) and the plate,
            // whose given average thickness is raised by that half first.
            LocalScantlingResultsModel.Instance.LSStiffeners.Add(new LSStiffener());
            LocalScantlingResultsModel.Instance.LSStiffeners[0].StiffenerID.Nvalue = 3;
            LocalScantlingResultsModel.Instance.LSStiffeners[0].CorrosionAddition.Nvalue = 2;
            LocalScantlingResultsModel.Instance.LSStrakes.Add(new LSStrake());
            LocalScantlingResultsModel.Instance.LSStrakes[0].StrakeID.Nvalue = 8;
            LocalScantlingResultsModel.Instance.LSStrakes[0].CorrosionAddition.Nvalue = 2;
            double[] net = new StiffenerSectionModulusInfo(7, calculator).CalcSectionalPropertyByWidth_AvgThickness(stiffener, 500, plate, 12, null);
            Assert.Equal(9 * 199.5 / 100 + 500 * 12 / 100.0, net[0], 6);
            Assert.True(net[6] < gross[6]);
        }

        [Fact]
        public void HullGirderPropertiesOfASectionCountEachPartOnBothSidesGrossAndNet()
        {
            // Section 7: a 10 mm deck strake from the centreline out to 2000 mm and one 200 x 10
            // flat bar on it 1000 mm off the centreline, both fully effective; no corrosion.
            var stiffener = FlatBarStiffener();
            stiffener.Angle.Value = 0;
            stiffener.StiffenerY.Value = 1000;
            stiffener.BendingCapacity.Nvalue = 100;
            var deck = Strake(StrakeTypes.Deck, 0, 0, 2000, 0);
            deck.StrakeID.Value = 8;
            deck.Thickness.Value = 10;
            deck.StrakePts.Value = new double[] { 0, 0, 0, 0, 2000, 0 };
            deck.StrakeBMCapacity.Nvalue = 100;
            var section = new SectionModel();
            section.SectionID.Value = 7;
            section.StrakeList = new List<StrakeModel> { deck };
            section.StiffenersList = new List<StiffenerProperty> { stiffener };
            section.EppList = new List<EPPModel> { new EPPModel() };
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            root.LongModelinglModel.SectionList = new ObservableCollectionExtention<SectionModel> { section };
            var deckAtSide = new Point3D();
            deckAtSide.Y.Nvalue = 2000;
            deckAtSide.Z.Nvalue = 0;
            Queries.Register(new Dictionary<string, object>
            {
                { "GetAttachedStiffnerIdsByStrakeId", new List<int> { 3 } }, { "GetZFreeboardDeckAtSideBySectionId", deckAtSide },
            });

            new NonRuleManager().SectionalProperties.CalculateSectionalProperties(7);

            // Both halves: plate 2 x 0.02 m2, bar 2 x 0.002 m2; the net section (no corrosion) alike.
            Assert.Equal(0.044, section.SectProp_Grs.m_Area, 9);
            Assert.Equal(0.044, section.SectProp_Net.m_Area, 9);
            Assert.Equal(section.SectProp_Grs.m_Iyy, section.SectProp_Net.m_Iyy, 12);
        }
    }
}
