using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class InternalPressure
    {
        [Serializable]
        private sealed partial class InternalPressureRules
        {
            public static readonly InternalPressureRules Instance = new InternalPressureRules();
            public static IntPressureDelegate PressureRuleOne;
            public static IntPressureDelegate PressureRuleTwo;
            public static IntPressureDelegate PressureRuleThree;
            public static IntPressureDelegate PressureRuleFour;
            public static IntPressureDelegate PressureRuleFive;
            public static xDistanceBHD BhdDistanceRuleOne;
            public static xDistanceBHD BhdDistanceRuleTwo;
            public static xDistanceBHD BhdDistanceRuleThree;
            public static cargoTypedelegate CargoTypeRuleOne;
            public static cargoTypedelegate CargoTypeRuleTwo;
            public static cargoTypedelegate CargoTypeRuleThree;
            public static cargoTypedelegate CargoTypeRuleFour;
            public static Func<SectionModel, bool> SectionFilter;
            public static Func<StrakeModel, bool> StrakeFilter;
            public static Func<StrakeModel, double> StrakeThicknessSelectorOne;
            public static Func<StrakeModel, double> StrakeThicknessSelectorTwo;
            public static Func<StrakeModel, double> StrakeThicknessSelectorThree;
            public static Func<StrakeModel, double> StrakeThicknessSelectorFour;
            public static Func<StrakeModel, double> StrakeThicknessSelectorFive;
            public static Func<StrakeModel, double> StrakeThicknessSelectorSix;
            public static Func<double[], double> ValuesSelectorOne;
            public static Func<double[], double> ValuesSelectorTwo;
            public static Func<StrakeModel, bool> StrakeFilterOne;
            public static Func<StrakeModel, bool> StrakeFilterTwo;
            public static Func<StrakeModel, bool> StrakeFilterThree;
            public static Func<NodeDisplay, double?> NodeDisplayNullableSelector;
            public static Func<StrakeModel, double> StrakeValueSelectorOne;
            public static Func<StrakeModel, double> StrakeValueSelectorTwo;

        }
    }
}
