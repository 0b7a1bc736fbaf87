/*
 * Small matcher classes nested in PlateLocalScantling, each holding one or a few values in fields
 * and exposing instance methods that compare a candidate's ID, name, type or coordinates with them
 * and return true on a match. The fields must be filled before a method is called, because the
 * methods read them directly. Each method takes one item and returns a bool, so it can be passed
 * as a predicate to a list search or filter. AdjacentStrakeFilter also carries bilge start and end
 * coordinates, and its two coordinate tests split stiffeners into those below the bilge start and
 * those above the bilge end.
 */
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Local scantling
    /// </summary>
    public partial class PlateLocalScantling : LocalScantling
    {
        internal sealed partial class SideStrakeHolder
        {
            /// <summary>
            /// True when the model strake's ID value equals sidestrakeID.
            /// </summary>
            internal bool MatchesSidestrake(StrakeModel _strake)
            {
                return _strake.StrakeID.Value == sidestrakeID;
            }

            /// <summary>
            /// The same ID test, applied to the LSStrake type instead of StrakeModel.
            /// </summary>
            internal bool MatchesSidestrakeLs(LSStrake _strake)
            {
                return _strake.StrakeID.Value == sidestrakeID;
            }
        }

        /// <summary>
        /// Holds the adjacent IDs, the current strake, the current EPP and the bilge limits for one
        /// strake. strake and eppCurrent must be non-null before the current-strake or EPP matchers
        /// run, since reading their IDs from a null reference throws NullReferenceException.
        /// </summary>
        internal sealed class AdjacentStrakeFilter
        {
            public int AdjacentStrakeSideShellID;
            public int AdjacentStrakeBottomID;
            public StrakeModel strake;
            public EPPModel eppCurrent;
            public double _bilgeY_Start;
            public double _bilgeZ_Start;
            public double _bilgeZ_End;
            public double _bilgeY_End;
            public List<StiffenerProperty> _stiffenersOnBottom;
            public List<StiffenerProperty> _stiffenersOnSide;

            internal bool MatchesAdjacentSideShell(LSStrake _strake)
            {
                return _strake.StrakeID.Value == AdjacentStrakeSideShellID;
            }

            internal bool MatchesAdjacentBottom(LSStrake _strake)
            {
                return _strake.StrakeID.Value == AdjacentStrakeBottomID;
            }

            internal bool MatchesCurrentStrake(LSStrake _strake)
            {
                return _strake.StrakeID.Value == strake.StrakeID.Value;
            }

            /// <summary>
            /// Performs the same ID comparison as MatchesCurrentStrake.
            /// </summary>
            internal bool MatchesCurrentStrakeId(LSStrake _strake)
            {
                return _strake.StrakeID.Value == strake.StrakeID.Value;
            }

            internal bool MatchesCurrentEpp(StrakeIntermediate epp)
            {
                return epp.EppID.Value == eppCurrent.EppID.Value;
            }

            /// <summary>
            /// Both conditions must hold: Y strictly less than the bilge start Y, and Z less than
            /// the bilge start Z plus 1. With start Y 10 and start Z 2, a stiffener at Y 9, Z 2.5
            /// matches, while one at Z 3 or at Y 10 does not.
            /// </summary>
            internal bool IsBelowBilgeStart(StiffenerProperty stiffener)
            {
                return stiffener.Y.Value < _bilgeY_Start && stiffener.Z.Value < _bilgeZ_Start + 1d;
            }

            /// <summary>
            /// Z must exceed the bilge end Z strictly, while Y may equal the bilge end Y. With end
            /// Y 12 and end Z 8, a stiffener at Y 12, Z 8.1 matches, and one at Z 8 does not.
            /// </summary>
            internal bool IsAboveBilgeEnd(StiffenerProperty stiffener)
            {
                return stiffener.Z.Value > _bilgeZ_End && stiffener.Y.Value >= _bilgeY_End;
            }
        }

        internal sealed class BilgeEppMatcher
        {
            public EPPModel eppBilge;

            internal bool MatchesBilgeEpp(StrakeIntermediate epp)
            {
                return epp.EppID.Value == eppBilge.EppID.Value;
            }
        }

        internal sealed class BilgeContext
        {
            public StrakeTypes strakeType;
            public StrakeModel strakeModel;

            /// <summary>
            /// HasStrakeType and HasStrakeTypeValue apply the same comparison of the model's
            /// StrakeType value with strakeType.
            /// </summary>
            internal bool HasStrakeType(StrakeModel p)
            {
                return p.StrakeType.Value == strakeType;
            }

            internal bool HasStrakeTypeValue(StrakeModel p)
            {
                return p.StrakeType.Value == strakeType;
            }

            internal bool MatchesStrakeModel(LSStrake _strake)
            {
                return _strake.StrakeID.Value == strakeModel.StrakeID.Value;
            }
        }

        internal sealed class EppContext
        {
            public EPPModel eppModel;

            internal bool MatchesEpp(StrakeIntermediate epp)
            {
                return epp.EppID.Value == eppModel.EppID.Value;
            }
        }

        internal sealed class CompartmentHoldMatcher
        {
            public CompartmentInformation compartment;

            /// <summary>
            /// All three methods compare compartment IDs identically, and compartment must be set
            /// before any of them is called.
            /// </summary>
            internal bool MatchesCompartment(CargoHold o)
            {
                return o.CompartmentID.Value == compartment.CompartmentID.Value;
            }

            internal bool MatchesCompartmentId(CargoHold o)
            {
                return o.CompartmentID.Value == compartment.CompartmentID.Value;
            }

            internal bool MatchesCompartmentKey(CargoHold o)
            {
                return o.CompartmentID.Value == compartment.CompartmentID.Value;
            }
        }

        internal sealed class CargoHoldTankMatcher
        {
            public CargoHold _ch;

            /// <summary>
            /// Matches on cargo hold name rather than ID, comparing the item's CargoHoldName value
            /// with the held cargo hold's CargoHoldName.
            /// </summary>
            internal bool MatchesTankCargoHold(TankInformation o)
            {
                return o.CargoHoldName.Value == _ch.CargoHoldName;
            }

            internal bool MatchesCargoTank(CargoTank o)
            {
                return o.CargoHoldName.Value == _ch.CargoHoldName;
            }

            internal bool MatchesCargoTankId(CargoTank o)
            {
                return o.CargoHoldName.Value == _ch.CargoHoldName;
            }
        }

        internal sealed class SlammingCompartmentMatcher
        {
            public CompartmentInformation _compInfo;

            /// <summary>
            /// Slamming loads are matched to the compartment by name, not by ID.
            /// </summary>
            internal bool MatchesSlammingCompartment(SlammingLoad p)
            {
                return p.CompartmentName.Value == _compInfo.CompartmentName.Value;
            }
        }

        internal sealed class StiffenerContext
        {
            public int _stiff;

            /// <summary>
            /// _stiff holds a stiffener ID, and the method matches the stiffener whose StiffenerID
            /// value equals it.
            /// </summary>
            internal bool MatchesStiffener(StiffenerProperty p)
            {
                return p.StiffenerID.Value == _stiff;
            }
        }

        /// <summary>
        /// Special requirement  calculation
        /// </summary>
        private delegate DataAttribute<double> SpecialRequirementDelegate(int sectionID, StrakeModel strake, ICollection<LSStrake> strakeResults);

        /// <summary>
        /// Steel coil
        /// </summary>
        private delegate double SteelCoilDelegate(double staticForce, double totalForce);

        /// <summary>
        /// Z and X calculation
        /// </summary>
        private delegate DataAttribute<double> ZXDelegate(double x, double z, int sectionId, List<int> compartmentId, double b, double reh, double alphawl, double betapl, StrakeTypes strakeType,double lepp);

    }

}
