using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.RuleEngine;
using Csrs.Tests.Common;
using Csrs.Tests.Modeler;
using Unity;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 017 hull girder shear assessment: the permissible shear stress, the net thickness and shear
    /// capacity of a panel, and the stringer loads of a longitudinal bulkhead.
    /// </summary>
    [Collection("Common")]
    public class HullGirderShearAssessmentTests
    {
        /// <summary>
        /// A double hull tanker section (double bottom 2 m high) with a side shell strake and a
        /// longitudinal bulkhead at Y 5000 from the inner bottom up to Z 12000 (mm).
        /// </summary>
        private static SectionModel Section()
        {
            ModelerSectionTests.RegisterServices();
            BasicDataScreenTests.RegisterStiffenerCalculators();
            if (!CommonSetup.Container().IsRegistered<Csrs.DataModelModule.IDataQueryAPI>("DataQueryAPI"))
                CommonSetup.Container().RegisterType<Csrs.DataModelModule.IDataQueryAPI, Csrs.DataModelModule.ModelManager>("DataQueryAPI");
            CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ShipType.Value = ShipType.DHOTWithoutCorr;
            var section = new SectionModel();
            section.Hdb.Value = 2;
            section.StrakeList = new List<StrakeModel>();
            foreach (var (type, y) in new[] { (StrakeTypes.SideShell, 20000.0), (StrakeTypes.LongitudinalBulkhead, 5000.0) })
            {
                var strake = new StrakeModel();
                strake.MemberType.Value = type;
                strake.StartY.Value = y; strake.StartZ.Value = type == StrakeTypes.SideShell ? 0 : 2000;
                strake.EndY.Value = y; strake.EndZ.Value = 12000;
                section.StrakeList.Add(strake);
            }
            return section;
        }

        private static EPPModel Panel(StrakeTypes type, double fromZ, double toZ)
        {
            var epp = new EPPModel();
            epp.MemberType.Value = type;
            epp.StartZ.Value = fromZ;
            epp.EndZ.Value = toZ;
            return epp;
        }

        private static MaterialModel Steel(double k)
        {
            var material = new MaterialModel();
            material.MaterialFactor.Value = k;
            return material;
        }

        [Fact]
        public void SideShellPanel_KeepsItsOfferedNetThicknessAndCarriesThePermissibleStressOverItsShearFlow()
        {
            var assessment = new HullGirderShearAssessment(Section());
            assessment.CenterCompartment = new CompartmentInformation();

            assessment.CalcPermissibleShearStress(EnumDesignLoadScenario.HSA_FD1_PEAK, Steel(0.78));
            assessment.CalcNetThicknessOfPanel(Panel(StrakeTypes.SideShell, 4000, 5000), EnumDesignLoadScenario.HSA_FD1_PEAK, Steel(0.78), 15);
            assessment.CalcHullGirderShearCapacity(0.02);

            // tau = 120 / k (N/mm2); a side shell panel is on no longitudinal bulkhead: t = t-offered;
            // Q = tau t / qv (kN, qv per m).
            Assert.Equal(120 / 0.78, assessment.TauhPermissible, 6);
            Assert.Equal(15, assessment.NetThickness, 6);
            Assert.Equal(120 / 0.78 * 1e-3 * 15 / 0.02, assessment.ShearCapacity, 6);
        }

        [Fact]
        public void ShearForceCorrection_TakesTheCentreTanksLoadRatioOfSwashToLongitudinalBulkheads()
        {
            var assessment = new HullGirderShearAssessment(Section());
            CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel.MaxDensity.Value = 1.025;
            assessment.A1AtN50 = 0.6; assessment.A2AtN50 = 0.4; assessment.A3AtN50 = 0.5;
            assessment.NumberOfSupports = 10;
            assessment.StiffenerLength = 40;
            var tank = new TankInformation();
            tank.B80.Value = 20; tank.Aq.Value = 2; tank.Ipsm.Value = 50000; tank.Ns.Value = 1; tank.At.Value = 3;
            tank.CargoWt.Value = 10000; tank.BallastWt.Value = 500; tank.Breadth.Value = 20; tank.VCT.Value = 12000;

            assessment.CalcShearForceCorrection(tank, false, 0.9);

            // gamma = 1 + 300 B80^2 Aq / Ipsm, R = ((n - ns) / 2 - 1) Aq / gamma,
            // r = 1 / (A3 / (A1 + A2) + 0.02 B80 (ns + 1) A3 / (ltk (ns At + R))),
            // K3 = 0.5 n / (1 + n) / (r + 1) - f3, f3 = 0.353 - 0.049 A1 / A2 - 0.095 A2 / A3.
            double gamma = 1 + 300 * 400 * 2 / 50000.0, big = (4.5 - 1) * 2 / gamma;
            double r = 1 / (0.5 / 1.0 + 0.02 * 20 * 2 * 0.5 / (40 * (3 + big)));
            double k3 = 0.5 * 10 / 11.0 / (r + 1) - (0.353 - 0.049 * 1.5 - 0.095 * 0.8);
            var formula = new HullGirderShearAssessmentFormula_July2012();
            double fdb = System.Math.Max(formula.CalcFdbPositive(10000, 500, Csrs.NonRuleCalculationsModule.CGD.sm_seaDensity, 20, 40, 0.9 * 1.025, 1.025),
                formula.CalcFdbNegative(10000, 500, Csrs.NonRuleCalculationsModule.CGD.sm_seaDensity, 20, 40, 0.6 * 1.025, 1.025, 12000, 0.9));
            Assert.Equal(gamma, assessment.Gamma, 9);
            Assert.Equal(r, assessment.RatioR, 9);
            Assert.Equal(k3, assessment.ShearFactorK3, 9);
            Assert.Equal(0.5 * k3 * fdb, assessment.ShearForceCorrection, 6);
        }

        /// <summary>
        /// Two transverse bulkheads, each with stringers at Z 5000 and 9000 (load breadth 4 m,
        /// connection length 2000 mm), the longitudinal bulkhead 10 m high above the double bottom.
        /// </summary>
        private static HullGirderShearAssessment WithStringers(out List<Stringer> lowest)
        {
            var assessment = new HullGirderShearAssessment(Section());
            assessment.HBlk = 10000;
            var bulkheads = new ObservableCollectionExtention<BHDInformationDHOT>();
            lowest = new List<Stringer>();
            for (int b = 0; b < 2; b++)
            {
                var bulkhead = new BHDInformationDHOT { IsSelected = true, Stringer = new ObservableCollectionExtention<Stringer>() };
                foreach (double z in new[] { 9000.0, 5000.0 })
                {
                    var stringer = new Stringer();
                    stringer.HeightAboveBase.Value = z;
                    stringer.LoadBreadth.Value = 4000;
                    stringer.ConnLength.Value = 2000;
                    bulkhead.Stringer.Add(stringer);
                }
                lowest.Add(bulkhead.Stringer[1]);
                bulkheads.Add(bulkhead);
            }
            CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadInformationModel.BhdDHOTInfoColl = bulkheads;
            assessment.CalcShearForceOnLBD(1.025);
            return assessment;
        }

        [Fact]
        public void Stringers_CarryThePressureOfTheirLoadHeightAndPassTheShearLoadToTheBulkhead()
        {
            WithStringers(out List<Stringer> lowest);

            // The lowest stringer: hk = 0.8 (5000 - 2000) = 2400, hk-1 = 9000 - 5000 = 4000 (mm);
            // load height 2000 + 10000 - (5000 - 1200 + 5000 + 2000) / 2 = 6600 mm; p = g rho h;
            // F = p b (hk + hk-1) / 2; Q = 0.8 F (1 - (5000 - 2000) / 10000).
            Stringer s = lowest[0];
            double p = 9.81 * 1.025 * 6.6, f = p * 4 * (2.4 + 4.0) / 2;
            Assert.Equal(2400, s.Hk.Value, 6);
            Assert.Equal(4000, s.Hk1.Value, 6);
            Assert.Equal(6600, s.Httk.Value, 6);
            Assert.Equal(p, s.Pstk.Value, 6);
            Assert.Equal(f, s.Fstk.Value, 6);
            Assert.Equal(0.8 * f * 0.7, s.Qstk.Value, 6);
        }

        [Fact]
        public void BulkheadPanelBelowAStringer_LosesTheStringersShearStressShareOfItsThickness()
        {
            var assessment = WithStringers(out List<Stringer> lowest);
            assessment.CenterCompartment = new CompartmentInformation();
            assessment.ShearForceCorrection = 5000;
            assessment.StiffenerLength = 40;
            assessment.XBlk = 10;
            assessment.CalcPermissibleShearStress(EnumDesignLoadScenario.HSA_FD1_PEAK, Steel(1));

            assessment.CalcNetThicknessOfPanel(Panel(StrakeTypes.LongitudinalBulkhead, 4000, 5000), EnumDesignLoadScenario.HSA_FD1_PEAK, Steel(1), 14);

            // The shear force correction 5000 kN takes off dt = dQ 1000 / (hblk tau) (1 - xblk / (ltk / 2))
            // (2 - 2 (zp - hdb) / hblk) = 4.1667 x 0.5 x 1.6 mm (panel from Z 4000, tank 40 m long, 10 m
            // from its bulkhead); the stringer above the panel takes tau-stk = Q 1000 / (l t-sfi) of it:
            // t = t-sfi (1 - tau-stk / 120).
            double tsfi = 14 - 5000.0 * 1000 / (10000 * 120) * 0.5 * 1.6;
            double tau = lowest[0].Qstk.Value * 1000 / (2000 * tsfi);
            Assert.Equal(tsfi, assessment.Tsfi, 6);
            Assert.True(assessment.IsStringerEffect);
            Assert.Equal(tau, assessment.TauhStik, 6);
            Assert.Equal(tsfi * (1 - tau / 120), assessment.NetThickness, 6);
        }

        [Fact]
        public void BulkheadPanelWithASingleBulkheadWithoutStringers_KeepsTheThicknessAfterTheDeduction()
        {
            var assessment = new HullGirderShearAssessment(Section());
            assessment.HBlk = 10000;
            var bulkhead = new BHDInformationDHOT { IsSelected = true };
            CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadInformationModel.BhdDHOTInfoColl = new ObservableCollectionExtention<BHDInformationDHOT> { bulkhead };
            assessment.CalcShearForceOnLBD(1.025);
            assessment.CenterCompartment = new CompartmentInformation();
            assessment.StiffenerLength = 40;
            assessment.XBlk = 10;
            assessment.CalcPermissibleShearStress(EnumDesignLoadScenario.HSA_FD1_PEAK, Steel(1));

            assessment.CalcNetThicknessOfPanel(Panel(StrakeTypes.LongitudinalBulkhead, 4000, 5000), EnumDesignLoadScenario.HSA_FD1_PEAK, Steel(1), 14);

            // Fewer than two bulkheads (and none with stringers): no stringer effect.
            Assert.False(assessment.IsStringerEffect);
            Assert.Equal(14, assessment.NetThickness, 6);
        }

        private static StrakeModel Strake(StrakeTypes type, double y1, double z1, double y2, double z2, double t, double tc)
        {
            var strake = new StrakeModel();
            strake.MemberType.Value = type;
            strake.StartY.Value = y1; strake.StartZ.Value = z1;
            strake.EndY.Value = y2; strake.EndZ.Value = z2;
            strake.Thickness.Value = t;
            strake.CorrosionAddition.Value = tc;
            return strake;
        }

        [Fact]
        public void ShearAreas_TakeTheBilgeAndGunwaleTheHighestInnerHullTheHopperAndTheCentreGirderUnderTheInnerBottomAtTheirNetThickness()
        {
            SectionModel section = Section();
            section.StrakeList = new List<StrakeModel>
            {
                Strake(StrakeTypes.InnerHull, 18000, 5000, 18000, 20000, 14, 3),
                Strake(StrakeTypes.InnerHull, 18000, 2000, 18000, 4000, 14, 3),
                Strake(StrakeTypes.Hopper, 15000, 2000, 18000, 5000, 15, 3),
                Strake(StrakeTypes.InnerBottom, 0, 2000, 15000, 2000, 12, 2),
                Strake(StrakeTypes.Bottom, 0, 0, 20000, 0, 16, 2),
                Strake(StrakeTypes.WatertightBottomGirder, 0, 0, 0, 2000, 10, 2),
            };
            section.StrakeList.Add(Strake(StrakeTypes.Bilge, 18000, 0, 20000, 2000, 16, 3));
            section.StrakeList.Add(Strake(StrakeTypes.Gunwale, 20000, 20000, 19000, 21000, 18, 2));
            var assessment = new HullGirderShearAssessment(section);

            assessment.AreaOfSideShell();
            assessment.AreaOfInnerHull();
            assessment.AreaOfCentrelineBulkHead();

            // A2: the highest inner hull strake (its mean Z by its net thickness t - tc / 2) and the
            // hopper's height by its net thickness; A3: the inner bottom and the girder below it
            // (mean Z by net thickness), not the hopper, which is no girder.
            // A1: the bilge's and the gunwale's heights by their net thicknesses.
            Assert.Equal(2000 * 14.5 + 1000 * 17, assessment.A1AtN50, 6);
            Assert.Equal(12500 * 12.5 + 3000 * 13.5, assessment.A2AtN50, 6);
            Assert.Equal(2000 * 11 + 1000 * 9, assessment.A3AtN50, 6);
        }

        private static TotalSFOutput Station(int frame, double x, EnumDesignLoadScenario design, double qswPos, double qswNeg)
        {
            var station = new TotalSFOutput { SFItem = new ObservableDictionary<EnumDesignLoadScenario, TotalSFItem>() };
            station.FrameNumber.Value = frame;
            station.X.Value = x;
            var item = new TotalSFItem();
            item.QswFPos.Value = qswPos;
            item.QswFNeg.Value = qswNeg;
            station.SFItem.Add(design, item);
            return station;
        }

        [Fact]
        public void LoadsDependent_ABulkCarrierSectionBetweenTwoStationsTakesTheStillWaterShearForcesInterpolatedAtItsX()
        {
            OnABulkCarrierWithHarbourStations((section, root) =>
            {
                section.X.Value = 95;
                section.FrameNo.Value = 95;
                var assessment = new HullGirderShearAssessment(section);

                assessment.CalcLoadsDependent(EnumDesignLoadScenario.HarbourCdm);

                // A quarter of the way from X 90 to X 110; a bulk carrier has no bulkhead minimum.
                Assert.Equal(1250, assessment.QswPos.Value, 6);
                Assert.Equal(-1500, assessment.QswNeg.Value, 6);
                Assert.Equal(0, assessment.QswMinPos.Value);
            });
        }

        [Fact]
        public void LoadsDependent_ABulkCarrierSectionAtAStationTakesItsValuesAndLeavesTheStationsForTheNextSection()
        {
            OnABulkCarrierWithHarbourStations((section, root) =>
            {
                var assessment = new HullGirderShearAssessment(section);

                // At X 110 that station's values; then a quarter and three quarters of the way from
                // X 90 to X 110, each interpolated between the stations' own values.
                foreach (var (x, pos, neg) in new[] { (110, 2000.0, -3000.0), (95, 1250.0, -1500.0), (105, 1750.0, -2500.0) })
                {
                    section.X.Value = x;
                    section.FrameNo.Value = x;
                    assessment.CalcLoadsDependent(EnumDesignLoadScenario.HarbourCdm);
                    Assert.Equal(pos, assessment.QswPos.Value, 6);
                    Assert.Equal(neg, assessment.QswNeg.Value, 6);
                }
                Assert.Equal(90, root.ShearForceModel.TotalSF[0].PositionID.Value);
            });
        }

        /// <summary>
        /// Runs test on a fresh section of a bulk carrier (LBP 200 m) with HarbourCdm loads
        /// stations at X 90, 110 and 130; the ship type is restored afterwards.
        /// </summary>
        private static void OnABulkCarrierWithHarbourStations(System.Action<SectionModel, Root> test)
        {
            var section = Section();
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            var shipType = AppContext.Current.ShipType;
            AppContext.Current.ShipType = ShipType.BulkCarrier;
            try
            {
                root.PrincipleParticularsModel.LengthBetweenPerpendiculars.Value = 200;
                root.ShearForceModel.TotalSF = new ObservableCollectionExtention<TotalSFOutput>
                {
                    Station(90, 90, EnumDesignLoadScenario.HarbourCdm, 1000, -1000),
                    Station(110, 110, EnumDesignLoadScenario.HarbourCdm, 2000, -3000),
                    Station(130, 130, EnumDesignLoadScenario.HarbourCdm, 0, 0),
                };
                test(section, root);
            }
            finally
            {
                AppContext.Current.ShipType = shipType;
            }
        }

        [Fact]
        public void LoadsDependent_ATankerSectionTakesTheBulkheadMinimumStillWaterShearForceInterpolatedBetweenItsBoundingBulkheads()
        {
            var assessment = TankerLoadsDependent(100);

            // Qsw-min = 0.4 rho g b l T: 48265.2 kN at the aft bulkhead (COT1), the larger
            // 60331.5 kN at the forward one (COT1 | COT2); the section lies half way.
            Assert.Equal(54298.35, assessment.QswMinPos.Value, 6);
            Assert.Equal(-54298.35, assessment.QswMinNeg.Value, 6);
            Assert.Equal(54298.35, assessment.QswPos.Value, 6);
            Assert.Equal(-54298.35, assessment.QswNeg.Value, 6);
        }

        [Fact]
        public void LoadsDependent_ATankerSectionOnABulkheadTakesThatBulkheadsMinimumStillWaterShearForce()
        {
            var assessment = TankerLoadsDependent(120);

            // Not the minima of the bulkheads at 80 and 160 half way (24132.6 kN).
            Assert.Equal(60331.5, assessment.QswMinPos.Value, 6);
            Assert.Equal(-60331.5, assessment.QswNeg.Value, 6);
        }

        /// <summary>
        /// The ballast loads of a tanker section at the frame (x = frame, m): cargo tanks COT1 and
        /// COT2 between transverse bulkheads at frames 0, 40, 80, 120 and 160, loads stations at 90,
        /// 110 and 130.
        /// </summary>
        private static HullGirderShearAssessment TankerLoadsDependent(int sectionFrame)
        {
            var section = Section();
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            var shipType = AppContext.Current.ShipType;
            var frames = root.FrameTableModel.FLCollection;
            var tables = (root.BulkheadFrameTableModel.BHDDHOTInfo, root.BulkheadFrameTableModel.BHDFrameType.Value, root.CargoTankModel.CTDHOTColl);
            AppContext.Current.ShipType = ShipType.DHOTWithoutCorr;
            try
            {
                root.PrincipleParticularsModel.LengthBetweenPerpendiculars.Value = 200;
                root.PrincipleParticularsModel.ScantlingDraught.Value = 15;
                root.FrameTableModel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
                foreach (int frame in new[] { 80, 120, 160 })
                {
                    var location = new FrameLocation();
                    location.FrameNumber.Value = frame;
                    location.DistanceFromAE.Value = frame;
                    root.FrameTableModel.FLCollection.Add(location);
                }
                // Cargo tanks COT1 (frames 80-120, 40 m) and COT2 (120-160, 50 m), 20 m broad, two abreast.
                var centre = new BHDFrameTable { BHCollection = new ObservableCollectionExtention<Bulkhead>(), CHCollection = new ObservableCollectionExtention<CargoHold>() };
                var tanks = new CargoTankDHOT { TankInfoColl = new ObservableCollectionExtention<TankInformation>(), CTPortSideColl = new ObservableCollectionExtention<CargoTank>() };
                foreach (var (id, from, to) in new[] { ("COT1", 80, 120), ("COT2", 120, 160) })
                {
                    var hold = new CargoHold();
                    hold.HoldId.Value = id;
                    hold.StartFrame.Value = from;
                    hold.EndFrame.Value = to;
                    centre.CHCollection.Add(hold);
                    var tank = new TankInformation();
                    tank.TankID.Value = id;
                    tank.BLocal.Value = 20;
                    tank.LC.Value = id == "COT1" ? 40 : 50;
                    tanks.TankInfoColl.Add(tank);
                }
                // The table starts at the aft peak (0) and engine room (40) bulkheads: the minimum leaves out the
                // table's second and last bulkheads.
                foreach (int frame in new[] { 0, 40, 80, 120, 160 })
                {
                    var bulkhead = new Bulkhead();
                    bulkhead.FrameNumber.Value = frame;
                    centre.BHCollection.Add(bulkhead);
                }
                root.BulkheadFrameTableModel.BHDFrameType.Value = BHDFrameType.TANKER_TRANSVERSE;
                root.BulkheadFrameTableModel.BHDDHOTInfo = new BHDFrameTableDHOT { CentreTank = centre, SideTank = new BHDFrameTable() };
                root.CargoTankModel.CTDHOTColl = tanks;
                root.ShearForceModel.TotalSF = new ObservableCollectionExtention<TotalSFOutput>
                {
                    Station(90, 90, EnumDesignLoadScenario.Ballast, 1000, -1000),
                    Station(110, 110, EnumDesignLoadScenario.Ballast, 2000, -3000),
                    Station(130, 130, EnumDesignLoadScenario.Ballast, 0, 0),
                };
                section.X.Value = sectionFrame;
                section.FrameNo.Value = sectionFrame;
                var assessment = new HullGirderShearAssessment(section);
                assessment.CalcLoadsDependent(EnumDesignLoadScenario.Ballast);
                return assessment;
            }
            finally
            {
                AppContext.Current.ShipType = shipType;
                root.FrameTableModel.FLCollection = frames;
                root.BulkheadFrameTableModel.BHDDHOTInfo = tables.BHDDHOTInfo;
                root.BulkheadFrameTableModel.BHDFrameType.Value = tables.Value;
                root.CargoTankModel.CTDHOTColl = tables.CTDHOTColl;
            }
        }

        [Fact]
        public void PanelCalculator_ABilgePanelGetsItsShearCapacityStressesAndShearBucklingFromItsStrakesMaterialAndShearFlow()
        {
            var section = Section();
            var root = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root");
            section.SectionID.Value = 41;
            var strake = new StrakeModel();
            strake.StrakeID.Value = 3;
            strake.MaterialID.Value = 9;
            strake.Thickness.Value = 11;
            strake.CorrosionAddition.Value = 2;
            strake.EndZ.Value = 3000;
            section.StrakeList.Add(strake);
            var epp = Panel(StrakeTypes.WTDWNSYMMETRICALBILGE, 0, 800);
            epp.EPPId.Value = 7;
            epp.StrakeIdList.Add(3);
            epp.EPPLength.Value = 3.2;
            epp.EPPBreadth.Value = 800;
            section.EppList = new List<EPPModel> { epp };
            root.LongModelinglModel.SectionList = new ObservableCollectionExtention<SectionModel> { section };
            var steel = Steel(0.78);
            steel.MaterialID.Value = 9;
            steel.YieldStrength.Value = 315;
            root.ProjectLibrary.MaterialList = new ObservableCollectionExtention<MaterialModel> { steel };
            var flow = new ShearInformation();
            flow.EPPID.Value = 7;
            flow.StartShear.Value = 10000;
            flow.EndShear.Value = 20000;
            flow.MaxShearFlow.Value = -20000;
            var results = new HullGirderResultsModel();
            results.ShearForceBendingMomentResult[ShearDistributionType.Maximum] = new ObservableCollectionExtention<ShearInformation> { flow };
            var assessment = new HullGirderShearAssessment(section);
            var calculator = (ADataModelRuleCalculator)System.Activator.CreateInstance(typeof(HullGirderShearAssessment).Assembly.GetType("Csrs.RuleEngine.HullGirderShearAssesmentEppCalculator"),
                section, EnumDesignLoadScenario.HSA_FD1_PEAK, assessment, results);

            calculator.Calculate(epp);

            // Offered net thickness t - tc/2 = 10 mm; Q = tau t / |qv| with tau = 120 / k.
            var stress = flow.ShearStressModel[EnumDesignLoadScenario.HSA_FD1_PEAK];
            Assert.Equal(120 / 0.78 * 1e-3 * 10 / 0.02, stress.ShearCapacity.Value, 6);
            Assert.Equal(1000, stress.StartShearStress.Value, 6);
            Assert.Equal(-2000, stress.MaxShearStres.Value, 6);
            Assert.Equal(0.78, stress.K.Value, 6);
            // 3200 x 800 panel: K = sqrt(3) (5.34 + 4 / 16), lambda = 1.0598 > 0.84, C = 0.84 / lambda.
            var buckling = flow.DesignLoadDependent[EnumDesignLoadScenario.HSA_FD1_PEAK];
            Assert.Equal(9.682164, buckling.BucklingFactor.Value, 5);
            Assert.Equal(0.792638, buckling.ReductionFactor.Value, 5);
            Assert.Equal(144.15345, buckling.ShearBucklingCapacity.Value, 4);
            Assert.Equal(12.61609, buckling.RequiredThickness.Value, 4);
            Assert.Equal(0.8, buckling.DeckStrakeLength.Value, 6);
            Assert.Equal(3.0, buckling.BilgeKeelStrakeLength.Value, 6);
            Assert.Equal(0.792638, flow.Psi.Value, 5);
            Assert.Equal(11, flow.GrossThickness.Value, 6);
            Assert.Equal(41, flow.HullGirderId);
        }
    }
}
