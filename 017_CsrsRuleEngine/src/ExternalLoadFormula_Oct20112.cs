/*
 * Builds a static lookup from an assessment type and load case pair to a delegate that combines
 * two in-plane opposite-side longitudinal stress components. InitPwDecTable creates sm_pwDecTable
 * only while the field is null, then registers one lambda per supported key, so the field stays
 * null until that method has run. Every lambda returns the larger of the second component and
 * either the first component or its negation, so the load case only decides the sign given to the
 * first component. Security keys cover 22 load cases and Buckling keys cover 16. The lambdas
 * capture no state, so one table serves every caller of this partial class.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Csrs.RuleEngine
{
    public partial class ExternalLoadFormula_Oct2011
    {
        #region InPlane Opposite Side Long Stress (PW)

        #region Security Decision Table

        /// <summary>
        /// Field for external load method - Security decision table for SecPw 
        /// </summary>
        protected static ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>,
                                                 PwDelegate>
        sm_pwDecTable;

        /// <summary>
        /// Initialise Decision table for external load method Sigma1 Security 
        /// </summary>
        private static void InitPwDecTable()
        {
            // If decision table already initialised, bypass.
            if (sm_pwDecTable == null)
            {
                // Create new decision table
                sm_pwDecTable = new ConcurrentDecisionTable<Tuple<AssessmentType, EnumLoadCase>,
                                                           PwDelegate>();

                // Long tension negates the first component. With 3 and 1 the result is
                // Math.Max(-3, 1) = 1, and with -2 and 1 it is Math.Max(2, 1) = 2. If either input
                // is NaN, Math.Max returns NaN.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.LongTension),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Long compression keeps the first component's sign. With 3 and 1 the result is
                // Math.Max(3, 1) = 3, so here a positive first component can win, which it cannot
                // do under LongTension.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.LongCompression),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Transverse tension follows the long tension rule and negates the first
                // component. This key is registered only for Security, because the Buckling
                // entries below add no transverse cases.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.TransverseTension),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Transverse compression uses the first component as given, mirroring long
                // compression. With -1 and -3 the result is Math.Max(-1, -3) = -1.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.TransverseCompression),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Shear tension negates the first component, the same rule as the other plain
                // tension keys.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.ShearTension),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Shear compression passes the first component through unchanged before taking the
                // maximum.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.ShearCompression),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // In the single and pair groups the sign rule follows the suffix, not tension or
                // compression. NotDefined and NoChange keep the first component, while Decrease
                // and Increase negate it.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.SingleCompressionNotDefined),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Single compression decrease negates the first component, so with -4 and 1 the
                // result is Math.Max(4, 1) = 4.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.SingleCompressionDecrease),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Single compression with no change keeps the first component as given, the same
                // as NotDefined.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.SingleCompressionNoChange),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Single compression increase negates the first component, the same lambda body as
                // the decrease case. The direction of change therefore does not alter the result.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.SingleCompressionIncrease),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Single tension not defined keeps the first component. This differs from
                // LongTension and ShearTension, which negate it.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.SingleTensionNotDefined),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Single tension decrease negates the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.SingleTensionDecrease),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Single tension no change keeps the first component, so 0 and -1 give Math.Max(0,
                // -1) = 0.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.SingleTensionNoChange),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Single tension increase negates the first component, the same as the decrease
                // case.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.SingleTensionIncrease),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Pair compression not defined keeps the first component, following the suffix
                // rule used for the single keys.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.PairCompressionNotDefined),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Pair compression decrease negates the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.PairCompressionDecrease),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Pair compression no change keeps the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.PairCompressionNoChange),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Pair compression increase negates the first component. With 2 and 2 both forms
                // give 2, because Math.Max(-2, 2) = 2.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.PairCompressionIncrease),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Pair tension not defined keeps the first component. The four pair tension keys
                // are added only for Security.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.PairTensionNotDefined),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Pair tension decrease negates the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.PairTensionDecrease),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Pair tension no change keeps the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.PairTensionNoChange),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Pair tension increase negates the first component. This closes the 22 Security
                // entries.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Security, EnumLoadCase.PairTensionIncrease),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // The Buckling entries start here and repeat the Security lambda for each key they
                // share. Equal inputs therefore give equal results for both assessment types
                // wherever both keys exist.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.LongTension),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Buckling long compression keeps the first component, matching its Security
                // counterpart.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.LongCompression),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Buckling shear tension negates the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.ShearTension),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Buckling shear compression keeps the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.ShearCompression),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Buckling single compression not defined keeps the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.SingleCompressionNotDefined),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Buckling single compression decrease negates the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.SingleCompressionDecrease),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Buckling single compression no change keeps the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.SingleCompressionNoChange),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Buckling single compression increase negates the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.SingleCompressionIncrease),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Buckling single tension not defined keeps the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.SingleTensionNotDefined),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Buckling single tension decrease negates the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.SingleTensionDecrease),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Buckling single tension no change keeps the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.SingleTensionNoChange),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Buckling single tension increase negates the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.SingleTensionIncrease),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Buckling pair compression not defined keeps the first component. No Buckling
                // pair tension or transverse key is added, so this method registers no lambda for
                // those pairs.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.PairCompressionNotDefined),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // Buckling pair compression decrease negates the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.PairCompressionDecrease),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

                // Buckling pair compression no change keeps the first component.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.PairCompressionNoChange),
                                     (pwComponent1, PwComponent2) => { return Math.Max(pwComponent1,
                                                                                       PwComponent2); });

                // This is the last of the 16 Buckling entries. With 5 and 2, Buckling pair
                // compression increase yields Math.Max(-5, 2) = 2.
                sm_pwDecTable.TryAdd(new Tuple<AssessmentType, EnumLoadCase>(AssessmentType.Buckling, EnumLoadCase.PairCompressionIncrease),
                                     (pwComponent1, PwComponent2) => { return Math.Max(-pwComponent1,
                                                                                       PwComponent2); });

            }
        }
        #endregion

        #endregion
    }
}
