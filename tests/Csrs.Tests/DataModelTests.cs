using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModelEntities.Model;
using Xunit;

namespace Csrs.Tests
{
    /// <summary>
    /// 004 data model: the LDCS input entities and their code lists (labels read from the master
    /// pattern database map to the enums the pattern filter holds).
    /// </summary>
    public class DataModelTests
    {
        private static void AssertAgree<T>(string[] labels, Dictionary<string, T> map) where T : struct, Enum
        {
            // Labels are indexed by enum value and the map must send each label back to that value.
            Assert.Equal(Enum.GetValues(typeof(T)).Length, labels.Length);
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
            AssertAgree(ModelEnum.analysisTypeStrings, ModelEnum.analysisTypeMap);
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

        [Fact]
        public void ShipProject_HoldsPatternFilterBuiltFromMasterLabels()
        {
            // A bulk carrier project as the LDCS input derivation fills it from the master database
            // labels; both optional filters exist from the start.
            var project = new LDCSShipProject();
            PatternFilter filter = project.PFilter;
            filter.rFilter.shipType = ModelEnum.shipTypeMap["BC"];
            filter.rFilter.notation = ModelEnum.notationMap["A"];
            filter.rFilter.modelType = ModelEnum.modelTypeMap["Midship"];
            filter.rFilter.midHoldStatus = ModelEnum.mhsMap["Loaded"];
            filter.rFilter.analysisType = ModelEnum.analysisTypeMap["STR"];
            filter.oFilter.bcOptionalRuleFilter.bHoldLocation = ModelEnum.bhlMap["M"];
            filter.oFilter.bcOptionalRuleFilter.loadingManual = ModelEnum.bcLMDMap["BLAF"];
            project.TankDefMap[3] = new LDCSTankDef();

            Assert.Equal(ModelEnum.ShipType.BC, project.PFilter.rFilter.shipType);
            Assert.Equal(ModelEnum.MidHoldStatus.FULL, project.PFilter.rFilter.midHoldStatus);
            Assert.Equal(ModelEnum.AnalysisType.STRENGTH, project.PFilter.rFilter.analysisType);
            Assert.Equal(ModelEnum.BholdLocation.BHLMID, project.PFilter.oFilter.bcOptionalRuleFilter.bHoldLocation);
            Assert.Equal(ModelEnum.OtCrosstie.NAOTCROSS, project.PFilter.oFilter.otOptionalRuleFilter.crosstie);
            Assert.Equal("5/14/2013", project.PFilter.ruleVersionStr);
            // A label the master database does not know is refused rather than read as a default.
            Assert.Throws<KeyNotFoundException>(() => ModelEnum.notationMap["D"]);
        }
    }
}
