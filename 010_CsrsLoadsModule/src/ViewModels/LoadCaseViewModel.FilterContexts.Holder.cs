/*
 * Nested context classes hold predicates and setters that the load case view model's filters apply
 * to load cases. Each match method converts a value read from the case and a value read from the
 * context's pattern through the same StringConverter, then compares the strings. KrGmContext
 * writes values[0] under keys taken from a case. LoadCaseOrderComparer orders cases by comparing
 * numbers read from them.
 */
using System;
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities.Model;

namespace Csrs.LoadsModule.ViewModels
{
    public partial class LoadCaseViewModel : BaseViewModel
    {
        internal sealed partial class DraughtRuleContext
        {
            internal bool MatchesPattern(LoadCase x)
            {
                // Both sides pass through StringConverter, so == compares the converted strings by
                // value, ordinally.
                return StringConverter.Invoke(StaticHolder10.Invoke(x)) == StringConverter.Invoke(LoadPatternNameReader.Invoke(Pattern));
            }
        }

        internal sealed partial class DraughtNoRuleContext
        {
            internal bool MatchesPatternId(LoadCase x)
            {
                return StringConverter.Invoke(StaticHolder10.Invoke(x)) == StringConverter.Invoke(LoadPatternNameReader.Invoke(Pattern));
            }
        }

        internal sealed partial class KrGmContext
        {
            internal bool MatchesPatternCode(LoadCase x)
            {
                return StringConverter.Invoke(StaticHolder10.Invoke(x)) == StringConverter.Invoke(LoadPatternNameReader.Invoke(Pattern));
            }

            internal void SetFirstValueFromCase(LoadCase lc)
            {
                FloatAttributeWriter.Invoke(CommentKey.Invoke(lc), values[0]);
            }

            /// <summary>
            /// Writes the same values[0] as SetFirstValueFromCase, under a different key taken from
            /// the case.
            /// </summary>
            internal void SetSecondValueFromCase(LoadCase lc)
            {
                FloatAttributeWriter.Invoke(LoadCaseGmSource.Invoke(lc), values[0]);
            }
        }

        internal sealed partial class PatternFilterScope
        {
            internal bool MatchesLoadPattern(LoadCase lc)
            {
                // Equals needs a non-null left string; otherwise the result matches the other
                // contexts' == comparison.
                return StringConverter.Invoke(StaticHolder10.Invoke(lc)).Equals(StringConverter.Invoke(LoadPatternNameReader.Invoke(loadPattern)));
            }

            internal bool MatchesGuiPatternName(GUILoadCase lc)
            {
                // The GUI case's pattern_name is compared as it stands, without passing through
                // StringConverter.
                return lc.pattern_name.Equals(StringConverter.Invoke(LoadPatternNameReader.Invoke(loadPattern)));
            }
        }

        internal sealed partial class LoadCaseOrderComparer
        {
            internal bool IsBefore(LoadCase lc)
            {
                // Strict less-than means a case with an equal value is not before, so ties give
                // false.
                return SelfInstanceHolder073.Invoke(InstanceHolder111.Invoke(lc)) < SelfInstanceHolder073.Invoke(InstanceHolder111.Invoke(loadCase));
            }
        }
    }
}
