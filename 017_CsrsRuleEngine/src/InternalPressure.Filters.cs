using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Interfaces;
using Csrs.Modeler;
using Csrs.StiffenerLibrary;
using System;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Used various sources to calculate the rule pressures at the start of the rule engine processing.
    /// 
    /// Actual and enhanced heights need to be determined for each cargo hold and adjacent hold before they are checked for the maximum value in each loadcase.
    /// </summary>
    public partial class InternalPressure
    {
        internal sealed partial class PressureCalculationState
        {
            public StrakeModel _strakec;
            public double _zintersectPt1;
            public StrakeModel _strakeB;

            /// <summary>
            /// Exact floating-point equality on the z coordinate, index 2. A point that differs by
            /// rounding from the intersection point will not match.
            /// </summary>
            internal bool MatchesIntersectZ(double[] p)
            {
                // The point array needs at least three elements.
                return p[2] == _zintersectPt1;
            }
        }

        internal sealed partial class GeoIdFilter
        {
            public int _geoId;
        }

        delegate double IntPressureDelegate(InternalPressure intPressure, IntermediatePressure intermediatePressure, LoadSet loadSet, CompartmentInformation compartment, Acceleration acceleration,
                                            EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads);

        private delegate CargoType cargoTypedelegate(CHRuleDefine chRuleDefine);
        private delegate double xDistanceBHD(double xBHD, double DepthOfCorr);
    }
}
