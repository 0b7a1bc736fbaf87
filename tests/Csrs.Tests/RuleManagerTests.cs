using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Linq;
using Csrs.RuleEngine;
using Unity;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 017 rule engine, the facades the rule manager hands out (IRuleManager.BasicDataInfo ...).
    /// </summary>
    [Collection("Common")]
    public class RuleManagerTests
    {
        private static BasicData NewBasicData()
        {
            Csrs.Tests.Common.CommonSetup.Container();
            return new BasicData();
        }

        [Fact]
        public void PrincipalParticularsFormulasOfTheBasicData()
        {
            BasicData basicData = NewBasicData();
            // With a rudder stock the rule length is the smaller of 0.97 LWL and DFP + LPP.
            Assert.Equal(194.0, basicData.RuleLength_L(200, 195, true, 2), 9);
            Assert.Equal(197.0, basicData.RuleLength_L(202, 195, false, 2), 9);
            // Cb = displacement / (1.025 L B Tsc), and the moulded displacement is its inverse.
            double cb = basicData.BlockCoefficient_Cb(200, 32, 12, 50000);
            Assert.Equal(50000 / 78720.0, cb, 12);
            Assert.Equal(50000.0, basicData.MouldedDisplacement_Delta(200, 32, 12, cb), 6);
        }

        [Fact]
        public void AWrongRuleLengthGivesItsMessage()
        {
            BasicData basicData = NewBasicData();
            Assert.Equal("L is: 30m outside the rule requirements.", basicData.RuleLength_LCheck(30, ShipType.BulkCarrier));
            Assert.Equal(string.Empty, basicData.RuleLength_LCheck(180, ShipType.BulkCarrier));
            // Mineral carriers accept rule lengths up to 400 m.
            Assert.Equal(string.Empty, basicData.RuleLength_LCheck(300, ShipType.Mineral));
            Assert.Equal("Cb is: 0.9 outside the rule requirements (0.65 to 0.87).", basicData.BlockCoefficient_CbCheck(0.9));
        }

        internal static Csrs.DataModel.Entities.Root NewProject()
        {
            var root = new Csrs.DataModel.Entities.Root();
            var container = Csrs.Tests.Common.CommonSetup.Container();
            container.RegisterInstance(typeof(Csrs.DataModel.Entities.Root), "Root", root);
            // The stiffener calculator the program's shell registers for the non-rule manager.
            container.RegisterType<Csrs.StiffenerLibrary.IInternalApplicationInterface, Csrs.StiffenerLibrary.StiffenerCalculator>("StiffenerCalculatorAPI", new Unity.Lifetime.ContainerControlledLifetimeManager());
            if (!container.IsRegistered<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel>("StiffenerCalculator"))
            {
                container.RegisterType<Csrs.StiffenerLibrary.IEyeshotCalculatorKernel, Csrs.StiffenerLibrary.StiffenerCalculator>("StiffenerCalculator", new Unity.Lifetime.ContainerControlledLifetimeManager());
            }
            NonRuleTests.Queries.Register(new System.Collections.Generic.Dictionary<string, object>());
            var ship = root.PrincipleParticularsModel;
            ship.RuleLength.Value = 200;
            ship.LengthBetweenPerpendiculars.Value = 200;
            ship.MouldedBreadth.Value = 32;
            ship.MouldedDepth.Value = 18;
            ship.BlockCoeff.Value = 0.8;
            ship.ScantlingDraught.Value = 12;
            // A frame every metre from the aft end.
            root.FrameTableModel.FLCollection = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.FrameLocation>();
            for (int frame = 0; frame <= 220; frame++)
            {
                var location = new Csrs.DataModel.Entities.FrameLocation();
                location.FrameNumber.Value = frame;
                location.DistanceFromAE.Value = frame;
                root.FrameTableModel.FLCollection.Add(location);
            }
            return root;
        }

        /// <summary>The rule manager as the modules resolve it, once the rule engine module is initialised.</summary>
        internal static IRuleManager RuleManagerOfTheModule()
        {
            return (IRuleManager)RuleManagerOfTheModule(typeof(IRuleManager));
        }

        private static object RuleManagerOfTheModule(Type service)
        {
            var container = Csrs.Tests.Common.CommonSetup.Container();
            if (!container.IsRegistered<Microsoft.Practices.Prism.Regions.IRegionManager>())
            {
                container.RegisterType<Microsoft.Practices.Prism.Regions.IRegionManager, Microsoft.Practices.Prism.Regions.RegionManager>(new Unity.Lifetime.ContainerControlledLifetimeManager());
            }
            if (!container.IsRegistered<Microsoft.Practices.Prism.Modularity.IModuleManager>())
            {
                container.RegisterInstance<Microsoft.Practices.Prism.Modularity.IModuleManager>(new Microsoft.Practices.Prism.Modularity.ModuleManager(null, null, null));
            }
            new Csrs.DataModelModule.DataModelModule().Initialize();
            new Csrs.RuleEngine.RuleEngine().Initialize();
            return container.Resolve(service);
        }

        [Fact]
        public void BendingMomentAtMidShipScalesThePermissibleMomentAlongTheShip()
        {
            var root = NewProject();
            var permissible = new Csrs.DataModel.Entities.PermissibleBM();
            permissible.MswHog.Value = 1000000;
            permissible.MswSag.Value = -900000;
            var pswbm = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.PermissibleBM>();
            pswbm.Add(permissible);
            root.BendingMomentModel.PSWBM = new Csrs.Common.StructuralObjects.ObservableDictionary<BMInputType, Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.PermissibleBM>>();
            root.BendingMomentModel.PSWBM[BMInputType.MIDSHIP] = pswbm;

            new Loads().CalculateBendingMomentAtMidShip();

            var stations = root.BendingMomentModel.TotalBM[BMInputType.MIDSHIP];
            Assert.Equal(8, stations.Count);
            // At 0.4 L the user's moment counts in full, at 0.1 L with 15 %; the seagoing moment is
            // the larger of it and the rule minimum, and the total adds the wave moment.
            var midship = stations.Single(s => s.XLRatio.Value == 0.4).BMItem[EnumDesignLoadScenario.LpsLoaded];
            Assert.Equal(1000000, midship.MswHogCalculated.Value);
            Assert.Equal(Math.Max(1000000, midship.MswHogMin.Value), midship.MswHog.Value);
            Assert.Equal((int)(1000000 + midship.MwvHog.Value), midship.MTotalHog.Value);
            Assert.Equal(150000, stations.Single(s => s.XLRatio.Value == 0.1).BMItem[EnumDesignLoadScenario.LpsLoaded].MswHogCalculated.Value, 6);
            // Only the scenarios the still-water table knows get a row.
            Assert.False(stations[0].BMItem.ContainsKey(EnumDesignLoadScenario.HarborCondition));
        }

        [Fact]
        public void ShearForceAddsTheWaveShearToThePermissibleOne()
        {
            var root = NewProject();
            var permissible = new Csrs.DataModel.Entities.PermissibleSF();
            permissible.FrameNo.Value = 100;
            permissible.Offset.Value = 0;
            permissible.QswPos.Value = 20000;
            permissible.QswNeg.Value = -18000;
            permissible.QswPPos.Value = 25000;
            root.ShearForceModel.PSWSF = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.PermissibleSF> { permissible };

            // The loads module reaches the rule manager that the rule engine module registers.
            IRuleManager ruleManager = RuleManagerOfTheModule();
            ruleManager.LoadsInfo.CalculateShearForce();

            var station = root.ShearForceModel.TotalSF.Single();
            // Frame 100 stands 100 m from the aft end: half the ship's length.
            Assert.Equal(0.5, station.XLRatio.Value, 9);
            var seagoing = station.SFItem[EnumDesignLoadScenario.HogCdm];
            Assert.Equal(20000, seagoing.QswFPos.Value);
            Assert.Equal((int)(20000 + seagoing.QwvFPos.Value), seagoing.QTotalPos.Value);
            Assert.True(seagoing.QwvFPos.Value > 0);
            Assert.Equal(25000, station.SFItem[EnumDesignLoadScenario.HarbourCdm].QswFPos.Value);
        }

        [Fact]
        public void LoadSetApplicabilityAddsTheFilledTankSetsToTankerFloorsUnderAnInnerBottom()
        {
            var root = NewProject();
            var section = new Csrs.DataModel.Entities.SectionModel();
            section.SectionID.Value = 3;
            section.StrakeList = new System.Collections.Generic.List<Csrs.DataModel.Entities.StrakeModel>();
            root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.SectionModel> { section };
            var tank = new Csrs.DataModel.Entities.CompartmentInformation();
            tank.ContentType.Value = ContentType.OIL;
            var applicability = new LoadSetApplicability();

            // Without an inner bottom in the section the floors get no extra set.
            Assert.DoesNotContain(EnumLoadSetId.TankFloorPlatingFilled, applicability.GetApplicableLoadSetIds(ShipType.Tanker, tank, EnumClassNotation.Oil, StrakeTypes.FloorsFAG, 0, 0, 3));
            var innerBottom = new Csrs.DataModel.Entities.StrakeModel();
            innerBottom.MemberType.Value = StrakeTypes.InnerBottom;
            section.StrakeList.Add(innerBottom);
            var floors = applicability.GetApplicableLoadSetIds(ShipType.Tanker, tank, EnumClassNotation.Oil, StrakeTypes.FloorsFAG, 0, 0, 3);
            Assert.Contains(EnumLoadSetId.TankFloorPlatingFilled, floors);
            Assert.Contains(EnumLoadSetId.TankSideAtFloorPlatingFilled, floors);
            // Other members of the same tank, and the floors of another section, do not.
            Assert.DoesNotContain(EnumLoadSetId.TankFloorPlatingFilled, applicability.GetApplicableLoadSetIds(ShipType.Tanker, tank, EnumClassNotation.Oil, StrakeTypes.InnerBottom, 0, 0, 3));
            Assert.DoesNotContain(EnumLoadSetId.TankFloorPlatingFilled, applicability.GetApplicableLoadSetIds(ShipType.Tanker, tank, EnumClassNotation.Oil, StrakeTypes.FloorsFAG, 0, 0, 4));
            // A ballast tank's floors get them too (Ballast, as the compartment screen sets it).
            tank.ContentType.Value = ContentType.Ballast;
            Assert.Contains(EnumLoadSetId.TankFloorPlatingFilled, applicability.GetApplicableLoadSetIds(ShipType.Tanker, tank, EnumClassNotation.Oil, StrakeTypes.FloorsFAG, 0, 0, 3));
        }

        private static Csrs.DataModel.Entities.StrakeModel Strake(StrakeTypes type, double y1, double y2, double z1, double z2)
        {
            var strake = new Csrs.DataModel.Entities.StrakeModel();
            strake.MemberType.Value = type;
            strake.StartY.Value = y1;
            strake.EndY.Value = y2;
            strake.StartZ.Value = z1;
            strake.EndZ.Value = z2;
            return strake;
        }

        [Fact]
        public void MidHoldBreadthsOfTheMidshipSection()
        {
            var root = NewProject();
            var manager = (IRuleAssesmentManager)RuleManagerOfTheModule(typeof(IRuleAssesmentManager));
            var other = new Csrs.DataModel.Entities.SectionModel();
            other.SectionID.Value = 1;
            other.StrakeList = new System.Collections.Generic.List<Csrs.DataModel.Entities.StrakeModel> { Strake(StrakeTypes.InnerBottom, 0, 9000, 1500, 1500) };
            var midship = new Csrs.DataModel.Entities.SectionModel();
            midship.SectionID.Value = 2;
            midship.IsMidShipSection.Value = true;
            midship.StrakeList = new System.Collections.Generic.List<Csrs.DataModel.Entities.StrakeModel>
            {
                Strake(StrakeTypes.CenterlineGirder, 0, 1500, 0, 1500),
                Strake(StrakeTypes.InnerBottom, 0, 14000, 1500, 1500),
                Strake(StrakeTypes.Deck, 0, 12000, 18000, 18000),
            };
            root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.SectionModel> { other, midship };

            // Without starboard deck strakes the hold breadth is twice the centreline girder's
            // outboard y (mm to m); the inner bottom breadth is twice the outermost inner bottom y.
            double bh, bib, hhpl;
            manager.ProcessMidHoldInformation(out bh, out bib, out hhpl);
            Assert.Equal(3.0, bh, 9);
            Assert.Equal(28.0, bib, 9);

            // With them it is the port deck's and the lowest starboard deck's breadths added.
            midship.StrakeList.Add(Strake(StrakeTypes.Deck_Stb, 11500, 10000, 16000, 16000));
            midship.StrakeList.Add(Strake(StrakeTypes.Deck_Stb, 11000, 9000, 17000, 17000));
            manager.ProcessMidHoldInformation(out bh, out bib, out hhpl);
            Assert.Equal(23.5, bh, 9);
        }

        [Fact]
        public void MemberTypeIdentificationMakesTheCentrelineBottomStrakeTheKeel()
        {
            var root = NewProject();
            RuleManagerOfTheModule();
            var table = new Csrs.DataModel.Entities.BHDFrameTable();
            table.BHCollection = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.Bulkhead>();
            foreach (double x in new[] { 150.0, 50.0, 100.0 })
            {
                var bulkhead = new Csrs.DataModel.Entities.Bulkhead();
                bulkhead.Location.Value = x;
                table.BHCollection.Add(bulkhead);
            }
            root.BulkheadFrameTableModel.BHDInfo = table;
            var section = new Csrs.DataModel.Entities.SectionModel();
            section.SectionID.Value = 7;
            section.SectionName.Value = "Midship";
            section.X.Value = 120;
            var centre = Strake(StrakeTypes.Bottom, 0, 2000, 0, 0);
            var outer = Strake(StrakeTypes.Bottom, 2000, 12000, 0, 0);
            section.StrakeList = new System.Collections.Generic.List<Csrs.DataModel.Entities.StrakeModel>
            {
                outer, centre, Strake(StrakeTypes.SideShell, 16000, 16000, 2000, 18000), Strake(StrakeTypes.Deck, 0, 16000, 18000, 18000),
            };
            root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.SectionModel> { section };

            // Without an inner bottom the missing member type is reported and no strake changes.
            new MemberTypeIdentification(7);
            Assert.Contains(Csrs.Common.Validation.ValidationManager.ErrorList, e => e.ErrorMessage.Contains("InnerBottom"));
            Assert.Equal(StrakeTypes.Bottom, centre.MemberType.Value);

            // With one, the bottom strake at the centreline (y = 0, z = 0) of a section between the
            // first and last bulkheads becomes the keel; the other bottom strake stays.
            section.StrakeList.Add(Strake(StrakeTypes.InnerBottom, 0, 12000, 1800, 1800));
            new MemberTypeIdentification(7);
            Assert.Equal(StrakeTypes.Keel, centre.MemberType.Value);
            Assert.Equal(StrakeTypes.Bottom, outer.MemberType.Value);
        }

        [Fact]
        public void CorrosionAdditionOfTheStrakesOfASection()
        {
            var root = NewProject();
            var manager = (IRuleAssesmentManager)RuleManagerOfTheModule(typeof(IRuleAssesmentManager));
            var section = new Csrs.DataModel.Entities.SectionModel();
            section.SectionID.Value = 5;
            var sideShell = Strake(StrakeTypes.SideShell, 16000, 16000, 2000, 12000);
            sideShell.StrakeID.Value = 1;
            sideShell.StrakeName.Value = "AA1";
            sideShell.Thickness.Value = 15;
            var kittyCorner = Strake(StrakeTypes.INTERMEDIATE_TANK_KITTY_CORNER, 14000, 16000, 12000, 14000);
            kittyCorner.StrakeID.Value = 2;
            kittyCorner.StrakeName.Value = "AA2";
            kittyCorner.Thickness.Value = 12;
            section.StrakeList = new System.Collections.Generic.List<Csrs.DataModel.Entities.StrakeModel> { sideShell, kittyCorner };

            manager.ProcessCorrosionAddition(section);

            // An AA/SS strake takes a fixed 0.5 mm, deducted from its gross thickness; a kitty
            // corner strake takes none, whatever its name.
            var results = Csrs.DataModel.Entities.LocalScantlingResultsModel.Instance.LSStrakes;
            Assert.Equal(2, results.Count);
            Assert.Equal(0.5, results.Single(r => r.StrakeID.Value == 1).CorrosionAddition.Value, 9);
            Assert.Equal(14.5, results.Single(r => r.StrakeID.Value == 1).TnetOff.Value, 9);
            Assert.Equal(0.5, sideShell.CorrosionAddition.Value, 9);
            Assert.Equal(0.0, results.Single(r => r.StrakeID.Value == 2).CorrosionAddition.Value, 9);
            Assert.Equal(12.0, results.Single(r => r.StrakeID.Value == 2).TnetOff.Value, 9);

            // A plate whose only neighbour lies in a ballast tank (Ballast, as the compartment
            // screen sets it) takes the ballast rule: at least 1.5 mm, not the mixed floor of 2.
            var plate = Strake(StrakeTypes.InnerBottom, 0, 14000, 12000, 12000);
            plate.StrakeID.Value = 3;
            plate.SubStrake = new System.Collections.Generic.List<Csrs.DataModel.Entities.StrakeModel> { plate };
            section.StrakeList = new System.Collections.Generic.List<Csrs.DataModel.Entities.StrakeModel> { plate, kittyCorner };
            section.StrakeIDListForSpaceID = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> { { 1, new System.Collections.Generic.List<int> { 2 } } };
            section.CompartmentIDForSpaceID[1] = 100;
            var tank = new Csrs.DataModel.Entities.CompartmentInformation();
            tank.CompartmentID.Value = 100;
            tank.ContentType.Value = ContentType.Ballast;
            root.CompartmentInformationModel.CompInfoColl = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.CompartmentInformation> { tank };
            root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.SectionModel> { section };
            manager.ProcessCorrosionAddition(section);
            Assert.Equal(1.5, plate.CorrosionAddition.Value, 9);
        }

        [Fact]
        public void TankTestingPressureOfADeepTankAndABallastTank()
        {
            NewProject();
            RuleManagerOfTheModule();
            // The internal pressure rules as the pressure calculators reach them: resolved under
            // the rule version by Pressure.
            InternalPressure tank = new Pressure().IntPressure;
            double zst;

            // A liquid deep tank is tested to the higher of its top plus the air pipe height and
            // its top plus 2.4 m; Pst is 10 kN/m2 per metre below that head.
            Assert.Equal(174.0, tank.TankTestingPressure_Pst(CompartmentType.CompartmentTypeDeepTank, ContentType.ContentTypeLiquid, 5, 20, 0, 0.76, 25, 0, 1, out zst), 9);
            Assert.Equal(22.4, zst, 9);
            // A water ballast tank to the higher of its top plus the air pipe and the bulkhead deck.
            Assert.Equal(180.0, tank.TankTestingPressure_Pst(CompartmentType.CompartmentTypeWaterBallast, ContentType.ContentTypeWaterBallast, 2, 15, 20, 3, 25, 0, 1, out zst), 9);
        }

        [Fact]
        public void SloshingIntermediatesTakeTheTanksLengthAndItsBreadthAtTheFillingLevel()
        {
            var root = NewProject();
            IRuleManager ruleManager = RuleManagerOfTheModule();
            foreach (var frame in root.FrameTableModel.FLCollection)
            {
                frame.DistanceFromAP.Value = frame.DistanceFromAE.Value;
            }
            var tank = new Csrs.DataModel.Entities.CompartmentInformation();
            tank.CompartmentID.Value = 100;
            tank.StartFrame.Nvalue = 60;
            tank.EndFrame.Nvalue = 90;
            tank.NoOfTransWashBHD.Value = 1;
            var level = new Csrs.DataModel.Entities.OpenRatio();
            level.FillingLevel.Value = 0.5;
            level.Alpha_wt.Nvalue = 0.5;
            tank.OpenRatio = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.OpenRatio> { level };
            root.CompartmentInformationModel.CompInfoColl = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.CompartmentInformation> { tank };
            var section = new Csrs.DataModel.Entities.SectionModel();
            section.SectionID.Value = 3;
            section.CompartmentBredthForFillinglevels[100] = new System.Collections.Generic.Dictionary<double, double> { { 0.5, 20000 } };
            root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.SectionModel> { section };

            ruleManager.ModellingInfo.CalculateSloshingIntermediates(tank, section);

            // The tank runs 30 m (frames 60 to 90) and is 20 m broad at the level; one transverse
            // wash bulkhead of opening ratio 0.5 gives lslh = (1 + 0.5) 30 / 2; bslh = btkh.
            Assert.Equal(30, level.Ltkh.Value, 9);
            Assert.Equal(22.5, level.Lslh.Value, 9);
            Assert.Equal(20, level.Bslh.Value, 9);
        }

        [Fact]
        public void PreAssessmentGivesEachStrakeItsMaterialAndItsPanelsTheStrakesData()
        {
            var root = NewProject();
            var manager = (IRuleAssesmentManager)RuleManagerOfTheModule(typeof(IRuleAssesmentManager));
            var material = new Csrs.DataModel.Entities.MaterialModel();
            material.MaterialID.Value = 3;
            material.MaterialName.Value = "AH32";
            root.ProjectLibrary.MaterialList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.MaterialModel> { material };
            var deck = Strake(StrakeTypes.Deck, 0, 12000, 18000, 18000);
            deck.StrakeID.Value = 1;
            deck.MaterialID.Value = 3;
            var epp = new Csrs.DataModel.Entities.EPPModel();
            epp.EPPId.Value = 11;
            epp.EPPBreadth.Value = 800;
            // A section as the modeler adds it, with the deck strake and its panel drawn.
            root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.SectionModel>();
            Csrs.DataModelModule.ModelManager.CreateSectionModel("Sec", true);
            var section = root.LongModelinglModel.SectionList.Single();
            section.StrakeList.Add(deck);
            section.EppList.Add(epp);
            section.EppIDlistForStrakeID = new System.Collections.Generic.Dictionary<int, System.Collections.Generic.List<int>> { { 1, new System.Collections.Generic.List<int> { 11 } } };
            // The screens see the grade come in while the run holds them read-only (after its corrosion additions too).
            bool readOnly = false;
            deck.Material.PropertyChanged += (s, e) => readOnly = Csrs.Common.CsrsFrameworkHelper.IsReadOnly && Csrs.Common.CsrsFrameworkHelper.EventRaiseEnabled;

            manager.PreAssessmentCalculations(section.SectionID.Value);

            Assert.True(readOnly);
            Assert.False(Csrs.Common.CsrsFrameworkHelper.IsReadOnly);
            Assert.Equal("AH32", deck.Material.Value);
            Assert.Same(epp, deck.EppList.Single());
            Assert.Equal(StrakeTypes.Deck, epp.MemberType.Value);
            Assert.Equal(800, epp.Ctf.Value, 9);
        }

        [Fact]
        public void PlateLocalScantling_TheRequiredNetThicknessOfALoadSet()
        {
            var root = NewProject();
            root.ProjectModel.ShipType.Value = ShipType.BulkCarrier;
            RuleManagerOfTheModule();
            // The plate rules as the strake and EPP calculators resolve them: registered by the
            // rule manager under the rule version.
            var plate = Csrs.Tests.Common.CommonSetup.Container().Resolve<PlateLocalScantling>(EnumRuleVersions.BV_Common.ToString());
            var epp = new Csrs.DataModel.Entities.EPPModel();
            epp.EPPBreadth.Value = 800;
            epp.EPPLength.Value = 4;
            epp.EPPFrameSystem.Value = StiffenerPlatingTypes.Longitudinal;
            epp.BendingCapacity.Value = 100;
            epp.MemberType.Value = StrakeTypes.InnerBottom;
            var loadSet = new Csrs.DataModel.Entities.LoadSet { LoadType = LoadType.Static };
            loadSet.Id.Value = EnumLoadSetId.SEA_1;

            plate.AlpaPCalc(800, 4);
            plate.CalculateLoadSetDependents(epp, loadSet);
            plate.Cacalc(100, 235);
            plate.NetThicknessCalc(200, 800, 235);

            // alpha_p = min(1, 1.2 - b / 2100 a) = 1; a longitudinally stiffened strength member
            // under AC-S: Ca = 0.9 - 0.5 |sigma_hg| / ReH (at most 0.8); chi = 1 for inner bottom;
            // t = 0.0158 alpha_p b sqrt(P / (chi Ca ReH)).
            double ca = 0.9 - 0.5 * 100 / 235.0;
            Assert.Equal(ca, plate.PerBendingStressCoeff.Value, 9);
            Assert.Equal(0.0158 * 800 * Math.Sqrt(200 / (ca * 235)), plate.NetThickness.Value, 9);
        }

        [Fact]
        public void SpecialRequirements_TheKeelTakesTheOfferedThicknessOfTheBottomBesideIt()
        {
            var root = NewProject();
            RuleManagerOfTheModule();
            var section = new Csrs.DataModel.Entities.SectionModel();
            section.SectionID.Value = 3;
            section.X.Value = 100;
            var keel = Strake(StrakeTypes.Keel, 0, 1000, 0, 0);
            keel.StrakeID.Value = 1;
            keel.StrakeName.Value = "K";
            var bottom = Strake(StrakeTypes.Bottom, 1000, 8000, 0, 0);
            bottom.StrakeID.Value = 2;
            section.StrakeList = new System.Collections.Generic.List<Csrs.DataModel.Entities.StrakeModel> { keel, bottom, Strake(StrakeTypes.SideShell, 16000, 16000, 2000, 18000) };
            root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.SectionModel> { section };
            var keelResult = new Csrs.DataModel.Entities.LSStrake();
            keelResult.StrakeID.Value = 1;
            keelResult.CorrosionAddition.Value = 1.5;
            var panel = new Csrs.DataModel.Entities.StrakeIntermediate();
            panel.Treq.Value = 12;
            panel.Treqspl.Value = 10;
            keelResult.StrakeIM = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.StrakeIntermediate> { panel };
            var bottomResult = new Csrs.DataModel.Entities.LSStrake();
            bottomResult.StrakeID.Value = 2;
            bottomResult.TnetOff.Value = 14;
            Csrs.DataModel.Entities.LocalScantlingResultsModel.Instance.LSStrakes = new System.Collections.Generic.List<Csrs.DataModel.Entities.LSStrake> { keelResult, bottomResult };

            keel.Accept(new SpecialRequirementsCalculator(3));

            // The keel's special net thickness is the larger offered net thickness of the bottom
            // strakes beside it (14 > its panel's 12); its gross adds the corrosion addition.
            Assert.False(keelResult.IsAssessmentFailed.Value);
            Assert.Equal(14, panel.Treqspl.Value, 9);
            Assert.Equal(14, keelResult.TnetReq.Value, 9);
            Assert.Equal(15.5, keelResult.TgrsReq.Value, 9);
        }

        [Fact]
        public void SpecialRequirements_TheBilgePlateOfTheMidshipRegionTakesTheBilgeRule()
        {
            var root = NewProject();
            RuleManagerOfTheModule();
            var section = new Csrs.DataModel.Entities.SectionModel();
            section.SectionID.Value = 4;
            section.X.Value = 100;
            section.StiffenersList = new System.Collections.Generic.List<Csrs.DataModel.Entities.StiffenerProperty>();
            var bilge = Strake(StrakeTypes.Bottom, 6000, 8000, 0, 0);
            bilge.StrakeID.Value = 1;
            bilge.StrakeName.Value = "B";
            bilge.Radius.Value = 2000;
            var epp = new Csrs.DataModel.Entities.EPPModel();
            epp.EPPBreadth.Value = 800;
            bilge.EppList = new System.Collections.Generic.List<Csrs.DataModel.Entities.EPPModel> { epp };
            var side = Strake(StrakeTypes.SideShell, 8000, 8000, 2000, 18000);
            side.StrakeID.Value = 2;
            section.StrakeList = new System.Collections.Generic.List<Csrs.DataModel.Entities.StrakeModel> { bilge, side };
            root.LongModelinglModel.SectionList = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.SectionModel> { section };
            var sea1 = new Csrs.DataModel.Entities.LoadSet();
            sea1.Id.Value = EnumLoadSetId.SEA_1;
            sea1.ExternalPressure.Value = 150;
            var panel = new Csrs.DataModel.Entities.StrakeIntermediate();
            panel.EppID.Value = epp.EPPId.Value;
            panel.Treq.Value = 20;
            panel.IntermediateLoadSetList = new System.Collections.Generic.List<Csrs.DataModel.Entities.IntermediateLoadSet> { new Csrs.DataModel.Entities.IntermediateLoadSet { CurrentLoadSet = sea1 } };
            var bilgeResult = new Csrs.DataModel.Entities.LSStrake();
            bilgeResult.StrakeID.Value = 1;
            bilgeResult.TnetOff.Value = 13;
            bilgeResult.StrakeIM = new Csrs.Common.StructuralObjects.ObservableCollectionExtention<Csrs.DataModel.Entities.StrakeIntermediate> { panel };
            var sideResult = new Csrs.DataModel.Entities.LSStrake();
            sideResult.StrakeID.Value = 2;
            sideResult.TnetOff.Value = 12;
            Csrs.DataModel.Entities.LocalScantlingResultsModel.Instance.LSStrakes = new System.Collections.Generic.List<Csrs.DataModel.Entities.LSStrake> { bilgeResult, sideResult };

            bilge.Accept(new SpecialRequirementsCalculator(4));

            // In the midship region (x/L = 0.5) the bilge plate of a longitudinally framed bilge is
            // the larger of the bilge formula (radius 2000, spacing 800, SEA-1 pressure 150) and
            // the offered net thicknesses of the strakes beside it (13), at most its own required 20.
            Assert.False(bilgeResult.IsAssessmentFailed.Value);
            Assert.Equal(13, panel.Treqspl.Value, 9);

            // A bilge strake with no EPP has no EPP result to take its required thickness from:
            // that counts as 0, so t-spl is 0 and the assessment goes on.
            bilge.EppList.Clear();
            bilgeResult.StrakeIM.Clear();
            bilge.Accept(new SpecialRequirementsCalculator(4));
            Assert.False(bilgeResult.IsAssessmentFailed.Value);

            // Nor does an EPP with no result yet stop the trace of the intermediate calculations.
            bool intermediateCalc = Csrs.Common.Base.Composite.IntermediateCalc;
            try
            {
                Csrs.Common.Base.Composite.IntermediateCalc = true;
                bilge.EppList.Add(epp);
                bilge.Accept(new SpecialRequirementsCalculator(4));
                Assert.False(bilgeResult.IsAssessmentFailed.Value);
            }
            finally
            {
                Csrs.Common.Base.Composite.IntermediateCalc = intermediateCalc;
            }
        }
    }
}
