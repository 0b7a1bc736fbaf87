/*
 * Works out the governing required section modulus for the S+D load scenario and holds small
 * predicate and selector objects for this partial StiffenerCalculator class.
 * DynamicMaxSectionModulus walks the children of a composite and keeps the numbers from those
 * whose text starts with the required-net-modulus prefix. It writes their maximum into the
 * attribute passed by ref. The nested classes keep captured state in public fields, such as a
 * stiffener, a sub-strake key and strake, or a compartment key. That state must be set before
 * their matching methods run. DelegateCache adds static delegate fields and one shared Instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Organization;
using Csrs.NonRuleCalculationsModule;
using Csrs.Common.CommonEntities.TableEntities;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities;
using Csrs.Modeler.VesselModelModule;
using Csrs.Modeler.DataGame;
using Microsoft.Practices.Unity;
using Csrs.DataModelModule;
using Csrs.Modeler.DataGame.UnitofMeasurement;
using Csrs.Interfaces;
using Singletons;

namespace Csrs.RuleEngine
{
    public partial class StiffenerCalculator : ADataModelRuleCalculator, IStructureCalculator
    {
        /// <summary>
        /// Every child is recorded against the attribute and tagged with the reference text,
        /// whether or not it matches. If no child matches, only the description changes and the
        /// attribute keeps its earlier value.
        /// </summary>
        private void DynamicMaxSectionModulus(Composite id, ref DataAttribute<double> LoadSetIDreqSectionModulus)
        {
            List<double> lstReqM = new List<double>();
            InstanceHolder1186.SetDescription(LoadSetIDreqSectionModulus, Hazel.Get(LoadSetIDreqSectionModulus) + " (S+D load scenario)");

            lstReqM = new List<double>();
            foreach (Composite id2 in SingletonHolder083.Get(id))
            {
                SingletonHolder1075.Record(LoadSetIDreqSectionModulus, id2, "", "");
                // String.StartsWith(string) compares using the current culture and is
                // case-sensitive, so a label that differs only in case is skipped.
                if (SingletonHolder1015.Get(id2).StartsWith("Required net modulus in Load case"))
                    lstReqM.Add(Convert.ToDouble(CompositeIdReader.Read(id2)));
                SingletonHolder0853.Set(id2, "1-6-5/ 1.1.2");
            }
            // This guard is needed because Max throws InvalidOperationException on an empty list.
            // For example, matching values 812.4 and 905.0 assign 905.0.
            if (lstReqM.Count > 0)
                SingletonHolder1034.Assign(LoadSetIDreqSectionModulus, lstReqM.Max());
        }

        /// <summary>
        /// The static delegate fields start as null until they are assigned. Instance is created
        /// once, during type initialization, by SharedHolder096.Create().
        /// </summary>
        [Serializable]
        internal sealed class DelegateCache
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

            public static readonly DelegateCache Instance = SharedHolder096.Create();

            public DelegateCache()
            {
            }

            internal bool IsStrakeTypeNine(StrakeModel p)
            {
                // If the conversion yields null, the HasValue check fails, so the result is false
                // rather than a match against the enum's default value.
                StrakeTypes? strakeTypes2 = NullableStrakeTypeConverter.Convert(StaticHolder0112.Get(p));
                StrakeTypes strakeTypes3 = StrakeTypes.Bottom_Bottom_Sideshell_Stringer;
                return strakeTypes2.GetValueOrDefault() == strakeTypes3 & strakeTypes2.HasValue;
            }

            internal bool IsStrakeTypeEight(StrakeModel p)
            {
                StrakeTypes? strakeTypes2 = NullableStrakeTypeConverter.Convert(StaticHolder0112.Get(p));
                StrakeTypes strakeTypes3 = StrakeTypes.Sideshell_Bottom_Stringer;
                return strakeTypes2.GetValueOrDefault() == strakeTypes3 & strakeTypes2.HasValue;
            }

            /// <summary>
            /// The two selectors both read through StaticHolder006.Get(p). They differ only in
            /// whether Slot56 or SingletonHolder1344 supplies the value handed to
            /// InstanceHolder0205.ReadValue.
            /// </summary>
            internal double ComputeLoadSetValueOne(IntermediateLoadSet p)
            {
                return InstanceHolder0205.ReadValue(Slot56.Get(StaticHolder006.Get(p)));
            }

            internal double ComputeLoadSetValueTwo(IntermediateLoadSet p)
            {
                return InstanceHolder0205.ReadValue(SingletonHolder1344.Get(StaticHolder006.Get(p)));
            }
        }

        /// <summary>
        /// The stiffener field must be assigned before either match method runs. Both methods
        /// compare integer keys returned by StaticHolder0462.Get.
        /// </summary>
        internal sealed class StiffenerContext
        {
            public StiffenerProperty stiffener;

            public StiffenerContext()
            {
            }

            /// <summary>
            /// The two sides use different accessors: SingletonHolder1314 on the LSStiffener and
            /// InstanceHolder70 on the stored stiffener.
            /// </summary>
            internal bool MatchesLSStiffener(LSStiffener p)
            {
                return StaticHolder0462.Get(SingletonHolder1314.Get(p)) == StaticHolder0462.Get(InstanceHolder70.Get(stiffener));
            }

            internal bool MatchesStiffenersModel(StiffenersModel id)
            {
                return StaticHolder0462.Get(InstanceHolder1242.Get(id)) == StaticHolder0462.Get(SingletonHolder113.Get(stiffener));
            }
        }

        /// <summary>
        /// Assign _attachedSubStrakeId and _attachedStrake before calling the match methods,
        /// because each method reads one of them.
        /// </summary>
        internal sealed class AttachedStrakeMatcher
        {
            public int _attachedSubStrakeId;
            public StrakeModel _attachedStrake;

            public Func<StrakeModel, bool> AttachedSubStrakeFilter;

            public AttachedStrakeMatcher()
            {
            }

            internal bool MatchesSubStrakeId(StrakeModel p)
            {
                return StaticHolder0462.Get(StaticHolder017.Get(p)) == _attachedSubStrakeId;
            }

            /// <summary>
            /// The predicate is built on the first call and cached in AttachedSubStrakeFilter, so
            /// later calls reuse it. The result is true when any sub-strake of p has a key equal to
            /// _attachedSubStrakeId.
            /// </summary>
            internal bool HasAttachedSubStrake(StrakeModel p)
            {
                return SubStrakeListHolder.Get(p).Any(AttachedSubStrakeFilter ?? (AttachedSubStrakeFilter = new Func<StrakeModel, bool>(MatchesAttachedSubStrake)));
            }

            internal bool MatchesAttachedSubStrake(StrakeModel x)
            {
                return StaticHolder0462.Get(StaticHolder017.Get(x)) == _attachedSubStrakeId;
            }

            internal bool MatchesAttachedStrake(LSStrake p)
            {
                return StaticHolder0462.Get(SingletonHolder0115.Get(p)) == StaticHolder0462.Get(StaticHolder017.Get(_attachedStrake));
            }
        }

        internal sealed class CompartmentIdFilter
        {
            public int _compID;
            public CompartmentIdFilter()
            {
            }

            /// <summary>
            /// If _compID is left at its default 0, only a compartment whose key is 0 matches.
            /// </summary>
            internal bool MatchesCompartmentId(CompartmentInformation p)
            {
                return StaticHolder0462.Get(SelfHolder130.Get(p)) == _compID;
            }
        }
    }
}
