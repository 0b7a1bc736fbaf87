/*
 * Provides predicates on cargo holds, additional holds, strakes and geometries. Each one compares
 * a value read from its argument through a Singletons reader with the same kind of value read from
 * a field on its own instance (_section, _currentCargoHold, _adjCargoHold, _strakec, _strakeB or
 * _geoId). Those fields must be set before a predicate is used, so the instance carries the
 * context for the whole search.
 */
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
        internal sealed partial class AdjacentHoldContext
        {
            internal bool IsBeyondSection(CargoHold o)
            {
                // The hold value is a nullable int. If it is null, the <= test and the later >
                // test both yield false, so the method returns false.
                int? holdValue = Singletons.DoubleConverter.ReadValue(Singletons.Tern.ReadValue(o));
                int sectionValue = Singletons.StaticHolder0462.ReadValue(Singletons.SingletonHolder023.ReadValue(_section));
                // Returns true only when the first hold value is at most the section value and the
                // second is strictly greater. Example: with hold values 10 and 20, section 10 or
                // 15 gives true, but section 20 or 25 gives false.
                if (holdValue <= sectionValue)
                {
                    holdValue = Singletons.DoubleConverter.ReadValue(Singletons.SingletonHolder1014.ReadValue(o));
                    sectionValue = Singletons.StaticHolder0462.ReadValue(Singletons.SingletonHolder023.ReadValue(_section));
                    return holdValue > sectionValue;
                }
                return false;
            }

            internal bool IsInCurrentHold(AdditionalHold additionalHold)
            {
                // The comparison uses Equals, so the two identifiers must be of the same type to
                // match.
                return Singletons.InstanceHolder0964.ReadValue(Singletons.InstanceHolder0916.ReadValue(additionalHold))
                    .Equals(Singletons.InstanceHolder0964.ReadValue(Singletons.SelfHolder138.ReadValue(_currentCargoHold)));
            }

            internal bool IsNextHold(CargoHold o)
            {
                // Compares by integer offset from the current hold. Example: if the current hold
                // reads 4, only a hold reading 5 matches; 3 matches IsPreviousHold.
                return Singletons.StaticHolder0462.ReadValue(Singletons.Slot108.ReadValue(o))
                    == Singletons.StaticHolder0462.ReadValue(Singletons.Slot108.ReadValue(_currentCargoHold)) + 1;
            }

            internal bool IsPreviousHold(CargoHold o)
            {
                return Singletons.StaticHolder0462.ReadValue(Singletons.Slot108.ReadValue(o))
                    == Singletons.StaticHolder0462.ReadValue(Singletons.Slot108.ReadValue(_currentCargoHold)) - 1;
            }

            internal bool IsInAdjacentHold(AdditionalHold additionalHold)
            {
                return Singletons.InstanceHolder0964.ReadValue(Singletons.InstanceHolder0916.ReadValue(additionalHold))
                    .Equals(Singletons.InstanceHolder0964.ReadValue(Singletons.SelfHolder138.ReadValue(_adjCargoHold)));
            }
        }

        internal sealed partial class PressureCalculationState
        {
            internal bool IsCurrentStrake(StrakeModel strake)
            {
                return Singletons.InstanceHolder0205.ReadValue(Singletons.StaticHolder027.ReadValue(strake))
                    == Singletons.InstanceHolder0205.ReadValue(Singletons.StaticHolder027.ReadValue(_strakec));
            }

            internal bool MatchesAdjacentStrake(double[] p)
            {
                // p must have at least two elements. p[1] is compared by exact double equality
                // with the value read from _strakeB.
                return p[1] == Singletons.InstanceHolder0205.ReadValue(Singletons.Holder070.ReadValue(_strakeB));
            }
        }

        internal sealed partial class GeoIdFilter
        {
            internal bool MatchesGeometryId(GeometryModel geometry)
            {
                return Singletons.StaticHolder0462.ReadValue(Singletons.SharedValueHolder060.ReadValue(geometry)) == _geoId;
            }
        }
    }
}
