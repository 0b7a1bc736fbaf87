/*
 * Declares small classes nested in HullGirderUltimateStrength whose public fields hold values such
 * as IDs, element and EPP models, predicates and an input strain. Two of them,
 * LowerBoundStrainContext and BucklingInterpolationContext, also compare a strain key with their
 * stored input strain using strict inequalities, so a key equal to that strain counts as neither
 * above nor below it.
 */
using Csrs.Common.Constants;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Csrs.Modeler;
using Csrs.StiffenerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Class definition HullGirderUltimateStrenth
    /// Rule 7 Hull Girder Ultimate Strength (HGUS)
    /// </summary>
    public partial class HullGirderUltimateStrength
    {
        #region Class Properties

        #endregion

        internal sealed partial class AttachedPosition
        {
        }

        internal sealed partial class HardCornerFilter
        {
            public string hardcornerID;
            /// <summary>
            /// Stays null until assigned, so invoking it before then throws a
            /// NullReferenceException.
            /// </summary>
            public Func<HardCornerElement, bool> HardCornerPredicate;
        }

        internal sealed partial class EppPrefixFilter
        {
            public EPPModel eppInput;
        }

        internal sealed partial class StiffenerElementFilter
        {
            public OrdStiffElementModel stiffElementModel;
            public StiffenerProperty _stiffener;
        }

        internal sealed partial class StiffenerContext3
        {
            public OrdStiffElementModel stiffElementModel;
        }

        internal sealed partial class AttachedStrakeContext
        {
            public int _attachedSubStrakeId;
            /// <summary>
            /// Like the hard corner predicate, this stays null until assigned and must be set
            /// before it is invoked.
            /// </summary>
            public Func<StrakeModel, bool> SubStrakePredicate;
        }

        internal sealed partial class EppContext3
        {
            public int _eppID;
        }

        internal sealed class LowerBoundStrainContext
        {
            /// <summary>
            /// Defaults to 0.0 until set, so both comparisons then test the key against zero.
            /// </summary>
            public double _inputStrain;

            internal bool IsAboveStrain(double _relativeStrainKey)
            {
                // With _inputStrain 0.002, a key of 0.003 gives true and a key of 0.002 gives
                // false.
                return _relativeStrainKey > _inputStrain;
            }

            internal bool IsBelowStrain(double _relativeStrainKey)
            {
                // With _inputStrain 0.002, a key of 0.001 gives true, while a key of exactly 0.002
                // is false here and in IsAboveStrain.
                return _relativeStrainKey < _inputStrain;
            }
        }

        internal sealed class BucklingInterpolationContext
        {
            /// <summary>
            /// Defaults to 0.0 until set; for the same stored strain, both methods give the same
            /// results as those in LowerBoundStrainContext.
            /// </summary>
            public double _inputStrain;

            internal bool IsAboveStrainLimit(double _relativeStrainKey)
            {
                return _relativeStrainKey > _inputStrain;
            }

            internal bool IsBelowStrainLimit(double _relativeStrainKey)
            {
                return _relativeStrainKey < _inputStrain;
            }
        }

        internal sealed partial class StiffenerElementMatchFilter
        {
            public OrdStiffElementModel stiffEle;
        }

        internal sealed partial class StiffenerContext4
        {
            public OrdStiffElementModel _stiffEle;
        }

        internal sealed partial class StrakeContext2
        {
            /// <summary>
            /// Stays null until a list is assigned.
            /// </summary>
            public List<int> _attachedStrakeID;
        }

        internal sealed partial class StiffenerCandidate
        {
            public OrdStiffElementModel stiffEle;
        }

        internal sealed partial class EppContext4
        {
            public int _eppID;
            /// <summary>
            /// _eppID and _epp are set separately, so the class itself does not tie the ID to the
            /// model.
            /// </summary>
            public EPPModel _epp;
        }

        internal sealed partial class EppPrefixCompareFilter
        {
            public int _eppID;
            public EPPModel _epp;
        }

        internal sealed partial class EppIdMatchFilter
        {
            public int _eppID;
        }

        internal sealed partial class EppPrefixGroupFilter
        {
            public int _eppID;
            public EPPModel _epp;
        }
    }
}
