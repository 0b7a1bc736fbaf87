using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities;
using Microsoft.Practices.Unity;
using Csrs.DataModelModule;
using Csrs.Interfaces;

namespace Csrs.RuleEngine
{
    public partial class StiffenerCalculator : ADataModelRuleCalculator, IStructureCalculator
    {
        [Serializable]
        internal sealed partial class DelegateCache
        {
            public static Func<StrakeModel, bool> StrakeTypeNineFilter;

            public static Func<StrakeModel, bool> StrakeTypeEightFilter;

            public static Func<IntermediateLoadSet, double> LoadSetValueSelectorOne;

            public static Func<IntermediateLoadSet, double> LoadSetValueSelectorTwo;

            public static Func<CompartmentInformation, ContentType> CompartmentContentSelector;

            public static Func<IntermediateLoadSet, DataAttribute<EnumLoadingCondition>> LoadingConditionSelectorOne;

            public static Predicate<DataAttribute<EnumLoadingCondition>> LoadingConditionFilterOne;

            public static Predicate<DataAttribute<EnumLoadingCondition>> LoadingConditionFilterTwo;

            public static Predicate<DataAttribute<EnumLoadingCondition>> LoadingConditionFilterThree;

            public static Func<Composite, bool> CompositeFilterOne;

            public static Func<Composite, bool> CompositeFilterTwo;

            public static Func<IntermediateLoadSet, DataAttribute<EnumLoadingCondition>> LoadingConditionSelectorTwo;

            public static Predicate<DataAttribute<EnumLoadingCondition>> LoadingConditionFilterFour;

            public static Predicate<DataAttribute<EnumLoadingCondition>> LoadingConditionFilterFive;

            public static Predicate<DataAttribute<EnumLoadingCondition>> LoadingConditionFilterSix;

            public static Func<Composite, bool> CompositeFilterThree;

            public static Func<Composite, bool> CompositeFilterFour;

            public DelegateCache()
            {
            }
        }

        /// <summary>
        /// Carries the stiffener that lambdas compare against. The field must be set before either
        /// match method is used.
        /// </summary>
        internal sealed partial class StiffenerContext
        {
            public StiffenerProperty stiffener;

            public StiffenerContext()
            {
            }
        }

        internal sealed partial class AttachedStrakeMatcher
        {
            public int _attachedSubStrakeId;
            public StrakeModel _attachedStrake;

            public Func<StrakeModel, bool> AttachedSubStrakeFilter;

            public AttachedStrakeMatcher()
            {
            }
        }

        internal sealed partial class CompartmentIdFilter
        {
            public int _compID;
            public CompartmentIdFilter()
            {
            }
        }
    }
}
