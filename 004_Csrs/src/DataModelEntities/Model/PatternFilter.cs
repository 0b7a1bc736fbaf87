/*
 * Groups the enum-valued pattern selection criteria into a required part and an optional part; the
 * constructor builds each nested filter, so none is null afterward.
 */
using System;
namespace Csrs.DataModelEntities.Model
{
    public class PatternFilter
    {
        public RequiredFilter rFilter;
        public OptionalFilter oFilter;
        public PatternFilter()
        {
            rFilter = new RequiredFilter();
            oFilter = new OptionalFilter();
            // Both rule-specific optional parts are created here.
            oFilter.bcOptionalRuleFilter = new BCOptionalFilter();
            oFilter.otOptionalRuleFilter = new OTOptionalFilter();
            ruleVersionStr = "5/14/2013";
        }
        public String ruleVersionStr;
    }

    /// <summary>
    /// Every field starts at 0, its enum's NULL-style member, until assigned.
    /// </summary>
    public class RequiredFilter
    {
        public ModelEnum.ShipType shipType;
        public ModelEnum.Notation notation;
        public ModelEnum.ModelType modelType;
        public ModelEnum.MidHoldStatus midHoldStatus;
        public ModelEnum.AnalysisType analysisType;
        public ModelEnum.SWOption option;
    }

    public class OTOptionalFilter
    {
        public ModelEnum.OtCrosstie crosstie;
        public ModelEnum.OtLoadingManual loadingManual;
    }
}
