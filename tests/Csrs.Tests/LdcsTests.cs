using System.Collections.Generic;
using System.Linq;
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
        private static LoadPattern PatternWithError()
        {
            var pattern = new LoadPattern();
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
            pattern.LstCargoTanks = new ObservableCollectionExtention<LDCSCargoTanks> { cargo };
            pattern.LstBallastTanks = new ObservableCollectionExtention<LDCSBallastTanks> { ballast };

            Assert.Same(pattern, cargo.Parent);
            Assert.Same(pattern, ballast.Parent);

            // A row without a chosen tank leaves the pattern's errors as they are.
            ballast.ValidateData();
            Assert.NotEmpty(pattern.GetValidationErrors());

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

            hold.MassContent.Value = CargoMassHoldDD.None;
            hold.ValidateData();
            Assert.NotEmpty(pattern.GetValidationErrors());

            hold.MassContent.Value = CargoMassHoldDD.MH;
            hold.ValidateData();
            Assert.Empty(pattern.GetValidationErrors());

            // A row outside any pattern checks nothing.
            var loose = new LDCSCargoHolds();
            loose.MassContent.Value = CargoMassHoldDD.MFULL;
            Assert.True(loose.ValidateData());
        }

        [Fact]
        public void LoadPattern_RemoveAllErrors_ClearsThePatternAndItsDraughtGmAndKr()
        {
            LoadPattern pattern = PatternWithError();
            pattern.ID.Value = 7;
            pattern.LoadPatternID.Value = "A1";
            pattern.Draught = new LDCSDraught();
            pattern.GM = new GmLoadModel();
            pattern.Kr = new LoadControlKr();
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

            gm.LM.Value = 3.1f;
            Assert.Equal(3.1f, gm.FEM.Value);
            Assert.True(gm.ValidateData());
            Assert.Equal(EnumInputType.USERDEFINED, gm.FEM.InputType);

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

            gm = EditableGm("Seagoing", true);
            gm.LM.Value = -1f;
            Assert.False(gm.ValidateData());
            Assert.Contains("GLC0007", Assert.Single(gm.GetValidationErrors()).ErrorMessage);

            // A harbour pattern and a fixed (not editable) GM are not checked, and FEM keeps its value.
            gm = EditableGm("Harbour", true);
            gm.LM.Value = 0f;
            Assert.True(gm.ValidateData());

            gm = EditableGm("Seagoing", true);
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
            pattern.IsFEM.Value = true;
            pattern.Kr = new LoadControlKr();
            LoadControlKr kr = pattern.Kr;
            kr.IsEditable.Value = true;
            kr.Default.Value = 1f;

            kr.LM.Value = 0.8f;
            Assert.Equal(0.8f, kr.FEM.Value);
            Assert.True(kr.ValidateData());
            Assert.Equal(EnumInputType.Decimal, kr.FEM.InputType);

            kr.LM.Value = -1f;
            Assert.False(kr.ValidateData());
            CsrsValidationError error = Assert.Single(kr.GetValidationErrors());
            Assert.Contains("GLC0007", error.ErrorMessage);
            Assert.Equal(nameof(LoadControlKr), error.ClassName);

            // The harbour check reads the pattern's name (the GM entry reads its load condition).
            pattern.LoadPatternID.Value = "A3Harbour";
            kr.LM.Value = 0f;
            Assert.True(kr.ValidateData());
        }

        [Fact]
        public void LoadPattern_OffersTheTankerConditionsWithTheirLabels()
        {
            List<KeyValuePair<OTLoadingCondtn, string>> conditions = new LoadPattern().LoadingCondition;

            Assert.Equal(new List<OTLoadingCondtn> { OTLoadingCondtn.Seagoing, OTLoadingCondtn.Harbour }, conditions.Select(c => c.Key).ToList());
            Assert.Equal(new List<string> { "Seagoing", "Harbour" }, conditions.Select(c => c.Value).ToList());
        }
    }
}
