using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.Tests.Common;
using Unity;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 004 basic data: the cargo hold and tank rows, the deck loads and their validators, read
    /// against the "Root" of the container (the common tests register one too).
    /// </summary>
    [Collection("Common")]
    public class BasicDataTests
    {
        private static Root RegisterRoot()
        {
            var root = new Root();
            CommonSetup.Container().RegisterInstance(typeof(Root), "Root", root);
            return root;
        }

        /// <summary>
        /// A deck loading model with one section (key 5) holding the given loads.
        /// </summary>
        private static DeckLoadingModel DeckLoads(Root root, params DeckLoad[] loads)
        {
            var model = root.DeckLoadingModel;
            var list = new ObservableCollectionExtention<DeckLoad>();
            foreach (var load in loads)
            {
                list.Add(load);
            }
            model.DeckLoadColl = new DeckLoadListCollection { { 5, list } };
            return model;
        }

        [Fact]
        public void Root_HoldsBasicDataModelsAndRowsWithRegisteredPropertiesAndDefaults()
        {
            var root = RegisterRoot();

            Assert.NotNull(root.CargoTankModel);
            Assert.NotNull(root.BulkheadFrameTableModel);
            Assert.NotNull(root.FrameTableModel);
            Assert.Same(root.PrincipleParticularsModel.MouldedBreadth, root.PrincipleParticularsModel.Attributes["MouldedBreadth"]);
            Assert.Equal("m", root.PrincipleParticularsModel.MouldedBreadth.Unit);

            // A cargo hold row: volumes in m3, the hold name typed as alphanumeric text, prismatic
            // by default, and an ID made of its hold ID.
            var hold = new CHRuleDefine();
            Assert.Equal("m3", hold.Vh.Unit);
            Assert.True(hold.Vh.IsMandatory);
            Assert.Null(hold.Vh.Nvalue);
            Assert.Equal(EnumInputType.ALPHANUMERIC, hold.HoldName.InputType);
            Assert.False(hold.NonPrismatic.Value);
            hold.HoldID.Value = "3";
            Assert.Equal("CargoHold3", hold.UniqueID);

            // A cargo tank of the port side: the tank name is read only, density unset.
            var tank = new CargoTank();
            var dhot = new CargoTankDHOT { CTPortSideColl = new ObservableCollectionExtention<CargoTank> { tank } };
            Assert.Same(dhot, tank.Parent);
            Assert.Equal(EnumInputType.ReadOnly, tank.TankName.InputType);
            Assert.Equal("t/m3", tank.Density.Unit);
            Assert.Null(tank.Density.Nvalue);

            // A deck load gets its defaults (homogeneous, kN) once placed in the model's section;
            // what was entered before stays.
            var load = new DeckLoad();
            var entered = new DeckLoad();
            entered.Unit.Value = "t";
            var model = DeckLoads(root, load, entered);
            Assert.Same(model, load.Parent);
            Assert.Equal(DeckLoadType.HOMOGENEOUS, load.LoadType.Value);
            Assert.Equal("kN", load.Unit.Value);
            Assert.Equal("t", entered.Unit.Value);
            Assert.Equal("HOMOGENEOUS5", load.UniqueID);
        }

        [Fact]
        public void CargoTankValidator_ListsHoldLoadErrorsUntilFixed()
        {
            var root = RegisterRoot();
            var bc = new CargoHoldBC();
            var additional = new CHAdditional();
            bc.CHAdditional = additional;

            additional.LoadCaseCount.Nvalue = 12;
            Assert.False(additional.ValidateData("LoadCaseCount", null));
            var error = Assert.Single(additional.GetValidationErrors());
            Assert.Equal("G00029", error.ErrorMessage);

            additional.LoadCaseCount.Nvalue = 10;
            Assert.True(additional.ValidateData("LoadCaseCount", null));
            Assert.Empty(additional.GetValidationErrors());
        }

        [Fact]
        public void DeckLoadingValidator_ListsDeckLoadErrorsUntilFixed()
        {
            var root = RegisterRoot();
            root.PrincipleParticularsModel.MouldedBreadth.Value = 32;
            var load = new DeckLoad();
            DeckLoads(root, new DeckLoad(), load);

            // Y location 1 is missing, then beyond half the breadth (16000 mm), then inside.
            Assert.False(load.ValidateData("YLoc1", null));
            Assert.Equal(" G00074", Assert.Single(load.GetValidationErrors()).ErrorMessage);
            load.YLoc1.Nvalue = 16500;
            Assert.False(load.ValidateData("YLoc1", null));
            Assert.Equal("16500 G000741", Assert.Single(load.GetValidationErrors()).ErrorMessage);
            load.YLoc1.Nvalue = 8000;
            Assert.True(load.ValidateData("YLoc1", null));
            Assert.Empty(load.GetValidationErrors());
        }

        [Fact]
        public void CargoTankValidator_LoadConditionMassAndDensityMustBeGivenAndNotZero()
        {
            var root = RegisterRoot();
            var validator = root.CargoTankModel.CreateCargoTankValidator();
            var condition = new CHLoadCondition { Index = 2 };
            new AdditionalHold { LoadCondition = new ObservableCollectionExtention<CHLoadCondition> { condition } };

            // A missing value gives G00075, zero gives G00012; the row is named one based.
            Assert.Equal(" G00075", validator.Validate(new object[] { "CargoMass", condition }));
            Assert.Equal("{0} at Loading Condition 3", validator.MsgFormat);
            condition.CargoMass.Nvalue = 0;
            Assert.Equal("0 G00012", validator.Validate(new object[] { "CargoMass", condition }));
            condition.CargoMass.Nvalue = 7.5;
            Assert.Equal("N0000", validator.Validate(new object[] { "CargoMass", condition }));
            Assert.Equal(" G00075", validator.Validate(new object[] { "CargoDensity", condition }));
            condition.CargoDensity.Nvalue = 0;
            Assert.Equal("0 G00012", validator.Validate(new object[] { "CargoDensity", condition }));
            condition.CargoDensity.Nvalue = 1.025;
            Assert.Equal("N0000", validator.Validate(new object[] { "CargoDensity", condition }));
        }

        [Fact]
        public void DeckLoadingValidator_ChecksFourWeightLoadsOnly_AndTheirHeightsPerSection()
        {
            var root = RegisterRoot();
            root.PrincipleParticularsModel.MouldedBreadth.Value = 32;
            var homogeneous = new DeckLoad();
            var first = new DeckLoad();
            var second = new DeckLoad();
            var model = DeckLoads(root, homogeneous, first, second);
            first.LoadType.Value = DeckLoadType.FOUR_WEIGHTS;
            second.LoadType.Value = DeckLoadType.FOUR_WEIGHTS;
            var validator = model.CreateDeckLoadingValidator();

            // The second location and the centre of gravity belong to four-weight loads only.
            Assert.Equal(string.Empty, validator.Validate(new object[] { "YLoc2", homogeneous }));
            Assert.Equal(" G00074", validator.Validate(new object[] { "YLoc2", first }));
            Assert.Equal(" G00074", validator.Validate(new object[] { "XCOG", first }));
            Assert.Equal("{0} at row 2", validator.MsgFormat);

            // Heights: below the deck is refused, and two four-weight loads of the section may
            // not stand at the same height.
            second.ZCOG.Nvalue = -1;
            Assert.Equal("-1 G00225", validator.Validate(new object[] { "ZCOG", second }));
            first.ZCOG.Nvalue = 2.5;
            second.ZCOG.Nvalue = 2.5;
            Assert.Equal("2.5 G00031", validator.Validate(new object[] { "ZCOG", second }));
            second.ZCOG.Nvalue = 3;
            Assert.Equal("N0000", validator.Validate(new object[] { "ZCOG", second }));
        }
    }
}
