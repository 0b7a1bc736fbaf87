using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Windows.Controls;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Validation;
using Csrs.Common.ValidationRules;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 004 data model: the LDCS code lists (labels read from the master pattern database map to
    /// the enums the pattern filter holds), entity validation, report options and the rule
    /// calculator hook.
    /// </summary>
    public class DataModelTests
    {
        private static void AssertAgree<T>(string[] labels, Dictionary<string, T> map, int uncoded = 0) where T : struct, Enum
        {
            // Labels are indexed by enum value and the map must send each label back to that value
            // (uncoded: members added at the end that LDCS gives no code).
            Assert.Equal(Enum.GetValues(typeof(T)).Length - uncoded, labels.Length);
            for (int i = 0; i < labels.Length; i++)
            {
                Assert.Equal(i, Convert.ToInt32(map[labels[i]]));
            }
            Assert.Equal(labels.Length, map.Count);
        }

        [Fact]
        public void LdcsCodeLists_LabelsAndMapsAgree()
        {
            AssertAgree(ModelEnum.modelTypeStrings, ModelEnum.modelTypeMap);
            AssertAgree(ModelEnum.PositionTypeStrings, ModelEnum.PositionTypeMap);
            // LM, CSR and the None alias are the OT screen's pattern kinds, PermissibleShearStress the
            // shear flow calculator's results key: never sent to LDCS.
            AssertAgree(ModelEnum.analysisTypeStrings, ModelEnum.analysisTypeMap, 4);
            AssertAgree(ModelEnum.appStrings, ModelEnum.appMap);
            AssertAgree(ModelEnum.bcLMDStrings, ModelEnum.bcLMDMap);
            AssertAgree(ModelEnum.bhlStrings, ModelEnum.bhlMap);
            AssertAgree(ModelEnum.BCLocationStrings, ModelEnum.BCLocationMap);
            AssertAgree(ModelEnum.HoldTypeStrings, ModelEnum.HoldTypeMap);
            AssertAgree(ModelEnum.BallastContentTypeStrings, ModelEnum.BallastContentTypeMap);
            AssertAgree(ModelEnum.mhsStrings, ModelEnum.mhsMap);
            AssertAgree(ModelEnum.MPstrings, ModelEnum.MPmap);
            AssertAgree(ModelEnum.notationStrings, ModelEnum.notationMap);
            AssertAgree(ModelEnum.otLMDStrings, ModelEnum.otLMDMap);
            AssertAgree(ModelEnum.otCrossStrings, ModelEnum.otCrossMap);
            AssertAgree(ModelEnum.OTLocationStrings, ModelEnum.OTLocationMap);
            AssertAgree(ModelEnum.shipTypeStrings, ModelEnum.shipTypeMap);
            AssertAgree(ModelEnum.SWOptionStrings, ModelEnum.SWOptionMap);
            AssertAgree(ModelEnum.OTLoadingConditionStr, ModelEnum.OTconditionMap);
            AssertAgree(ModelEnum.ldstatusStrings, ModelEnum.ldstatusMap);
        }

        /// <summary>
        /// A rule of the entity: the registered property must be positive (the 002 field validator,
        /// whose success code is "N0000").
        /// </summary>
        private class PositiveRule : Rule
        {
            public PositiveRule(string propertyName) : base(propertyName, propertyName, "must be greater than 0") { }

            public override bool ValidateRule(BaseItem item)
            {
                return GenericFieldValidators.ValidateForZeroOrNegative(((NDataAttribute<double>)item.Attributes[PropertyName]).Nvalue) == "N0000";
            }

            public override ValidationResult Validate(object value, CultureInfo cultureInfo)
            {
                return ValidationResult.ValidResult;
            }
        }

        [Fact]
        public void ValidateData_ListsBrokenRulesAndEntityErrorsUntilFixed()
        {
            var endConnection = new EndConnectionModel();
            endConnection.AddRule(new PositiveRule("DW"));
            endConnection.DW.Nvalue = 0;

            Assert.False(endConnection.ValidateData());
            CsrsValidationError error = Assert.Single(endConnection.GetValidationErrors());
            Assert.Equal("EndConnectionModel-DW", error.Key);
            Assert.Contains("must be greater than 0", error.ErrorMessage);
            Assert.True(endConnection.HasModelError());

            // An error an entity's own check built is kept for its property too.
            var own = CsrsValidationError.CreateErrorInfo(endConnection.RA.ItemName(), endConnection.RA.DisplayFieldName, "radius too small", "EndConnectionModel");
            Assert.False(endConnection.ValidateData("RA", own));
            Assert.Equal(2, endConnection.GetValidationErrors().Count);

            endConnection.DW.Nvalue = 12.5;
            Assert.True(endConnection.ValidateData("DW", null));
            Assert.True(endConnection.ValidateData("RA", null));
            Assert.True(endConnection.IsValid());
            Assert.Empty(endConnection.GetValidationErrors());
            Assert.False(endConnection.HasModelError());
        }

        [Fact]
        public void ReportOptions_TheWorstLoadCaseIsReportedAfterTheChosenOnes()
        {
            var root = new Root();
            var options = new ReportOptionsModel(3);
            root.GlobalReportOptionsModel.AddOptionsForGivenModel(options);
            options.YieldingModel.LoadCases.Add(4);
            options.YieldingModel.WorstLoadCase = true;
            Assert.Equal(new[] { 4, 0, -1 }, options.YieldingModel.LoadCases_Spoofed);
            options.PnlBucklingModel.LoadCases.Add(5);
            Assert.Equal(new[] { 5 }, options.PnlBucklingModel.LoadCases_Spoofed);
        }

        /// <summary>
        /// A rule calculator that notes each entity handed to it.
        /// </summary>
        private class RecordingCalculator : ADataModelRuleCalculator
        {
            public readonly List<object> Received = new List<object>();

            public override void Calculate(TotalBMOutput totalBMOutput) { Received.Add(totalBMOutput); }

            public override void Calculate(HGSectionModulus hgsectionmodulus) { Received.Add(hgsectionmodulus); }

            public override void Calculate(LoadSet loadSet) { Received.Add(loadSet); }
        }

        [Fact]
        public void Entity_AcceptsRuleCalculatorAndHandsItselfToIt()
        {
            var calculator = new RecordingCalculator();
            var bm = new TotalBMOutput();
            var modulus = new HGSectionModulus();
            var loadSet = new LoadSet();

            bm.Accept(calculator);
            modulus.Accept(calculator);
            loadSet.Accept(calculator);
            // A calculator with no rule for the entity leaves it alone.
            new HullGirderMI().Accept(calculator);

            Assert.Equal(new object[] { bm, modulus, loadSet }, calculator.Received);
        }

        [Fact]
        public void LibraryRules_ListErrorsOfNumericNameAndNonPositiveValueUntilFixed()
        {
            var bm = new TotalBMOutput();
            ValidationRulesGroup.OrCondition(bm, new CsrsValidationRule(ValidateLogic.ZeroNumeric, bm.Fsw));

            Assert.False(bm.ValidateData());
            CsrsValidationError error = Assert.Single(bm.GetValidationErrors());
            Assert.Equal("TotalBMOutput-Fsw", error.Key);
            Assert.Contains("must be greater than 0", error.ErrorMessage);

            bm.Fsw.Value = 1.2;
            Assert.True(bm.ValidateData());
            Assert.Empty(bm.GetValidationErrors());

            // A name must be text, not a number.
            var nameRule = new CsrsValidationRule(ValidateLogic.NonNumeric, bm.Fm);
            Assert.False(nameRule.Validate("355", CultureInfo.InvariantCulture).IsValid);
            Assert.True(nameRule.Validate("AH36", CultureInfo.InvariantCulture).IsValid);
        }

        [Fact]
        public void ResourcesValidator_MarksStiffenerDimensionsUntilTheyFit()
        {
            // A library stiffener validates through ResourcesValidator: an empty web height is
            // marked on the attribute.
            var stiffener = new StiffenersModel();
            stiffener.ValidateData("DW", null);
            Assert.True(stiffener.DW.HasError);

            // A triangle needs DW >= BF/sqrt(3) + 1 + R1/sqrt(3): 21.78 mm for BF 30 and R1 6.
            stiffener.ProfileType.Value = StiffenerProfileType.Triangle;
            stiffener.BF.Nvalue = 30;
            stiffener.R1.Nvalue = 6;
            stiffener.DW.Nvalue = 25;
            stiffener.ValidateData("DW", null);
            Assert.False(stiffener.DW.HasError);

            stiffener.DW.Nvalue = 20;
            stiffener.ValidateData("DW", null);
            Assert.True(stiffener.DW.HasError);
        }

        [Fact]
        public void ResourcesValidator_LetsTheRadiusOfAFaceBracketBeCleared()
        {
            // A symmetrical-face bracket's R below half the diagonal (339 mm here) is marked, and
            // clearing it validates (this ran into an endless recursion); an asymmetrical one may
            // not be zero but may be left empty.
            var bracket = new BracketModel();
            bracket.BracketType.Value = BracketProfileType.SymmetricalFace;
            bracket.D1.Nvalue = 500; bracket.D2.Nvalue = 500; bracket.ToeHeightF1.Nvalue = 20; bracket.ToeHeightF2.Nvalue = 20;
            bracket.R.Nvalue = 100;
            bracket.ValidateData("R", null);
            Assert.True(bracket.R.HasError);
            bracket.R.Nvalue = null;
            bracket.ValidateData("R", null);
            Assert.False(bracket.R.HasError);

            bracket.BracketType.Value = BracketProfileType.AsymmetricalFace;
            bracket.R.Nvalue = 0;
            bracket.ValidateData("R", null);
            Assert.True(bracket.R.HasError);
            bracket.R.Nvalue = null;
            bracket.ValidateData("R", null);
            Assert.False(bracket.R.HasError);
        }
    }
}
