/*
 * Declares nested, internal sealed partial classes of HullGirderUltimateStrength that hold state
 * and no behaviour: stiffener properties, EPPModel and StrakeModel references, integer IDs, a list
 * of IDs, a double array and a pair of coordinates. Every field is public and mutable, so any code
 * holding an instance reads and writes it directly. No constructors are declared, so references
 * start null and numbers start at zero until assigned.
 */
using System;
using System.Collections.Generic;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        internal sealed partial class StiffIdMatcher
        {
        }

        internal sealed partial class StiffenerMatcher
        {
            /// <summary>
            /// The two references are independent and may point to the same or different objects;
            /// nothing here keeps them in step.
            /// </summary>
            public StiffenerProperty _stiff;
            public StiffenerProperty _stiffSideshell;
        }

        internal sealed partial class HardCornerState
        {
            public EPPModel currentEPP;
            /// <summary>
            /// Starts null, so it must be assigned an array before it is indexed.
            /// </summary>
            public double[] _identifiedHCRoot;
        }

        internal sealed partial class AttachedEppContext
        {
            public EPPModel attachedEPP;
        }

        internal sealed partial class AttachedStrakeLookup
        {
            public List<int> _attachedStrakeID;
        }

        internal sealed partial class AttachedStrakeMatcher
        {
            public StrakeModel _attachedStrakeByEPP;
        }

        internal sealed partial class StrakeIdContext
        {
            /// <summary>
            /// Defaults to 0, so a zero cannot by itself be told apart from an unset ID.
            /// </summary>
            public int _strakeID;
        }

        internal sealed partial class EppProximityMatcher
        {
            public EPPModel attachedEpp;
        }

        internal sealed partial class EppCoordinateMatcher
        {
            public EPPModel currentEpp;
            public EPPModel _eppOtherSide;
        }

        internal sealed partial class PrevEppMatcherA
        {
            public EPPModel _prevEPP;
        }

        internal sealed partial class PrevEppMatcherB
        {
            public EPPModel _prevEPP;
        }

        internal sealed partial class EppIdMatcher2
        {
            public EPPModel Epp;
        }

        internal sealed partial class StrakeIdFilter2
        {
            public int _strakeID;
        }

        internal sealed partial class SameLabelStrakeFilter
        {
            public int _sameLblStrakeID;
        }

        internal sealed partial class StiffIdFilter
        {
            public int stiffID;
        }

        internal sealed partial class AttachedPosition
        {
            /// <summary>
            /// Both coordinates default to 0.0, so an instance whose fields were never set reads as
            /// the origin.
            /// </summary>
            public double _attachedY;
            public double _attachedZ;
        }
    }
}
