/*
 * Builds a lookup table that pairs each fatigue structure detail and hot spot location with a
 * joint type, a fatigue environment and a text label, and stores it in the view model's
 * _jointTypesAndEnvironment field. The ship type and the rule version are read from the shared
 * application context at the moment the method runs, and together they decide which hard-coded set
 * of rows goes in. One set applies to the single shuttle tanker type and another to every other
 * ship type. Within each set, the rows for the curved web frame deck plate junction detail change
 * with the rule version. Because the field is rebuilt from nothing on each call, the table
 * reflects only the context values current at that call, so it must run after those values are
 * settled.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities.Enums;
using Csrs.Stage2.Common.ViewInterfaces;
using System;
using System.Collections.Generic;
using ShipType = Csrs.Common.CommonEntities.Enumeration.ShipType;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// Replaces the whole table rather than adding to it, so calling the method again after the
        /// ship type or rule version changes gives a table for the new values. Each Add uses a
        /// Tuple key, and Tuple compares by its items, so two rows with the same detail and hot
        /// spot count as one key. Dictionary.Add throws ArgumentException on such a duplicate, so
        /// every row in a branch must carry a distinct detail and hot spot pair.
        /// </summary>
        private void PopulateJointTypeandEnvironment()
        {
            // A fresh instance is assigned before any row is added, so rows from an earlier call
            // never remain. Any code that kept a reference to the old dictionary keeps the old
            // rows, because the field now points at a different object.
            _jointTypesAndEnvironment = new Dictionary<Tuple<FatigueStructureDetails, FatigueHotSpotLocation>, Tuple<FatigueJointType, FatigueEnvironment, string>>();
            // ShipType is nullable here. A null value fails the equality test below, so it takes
            // the else branch and gets the general table rather than the shuttle tanker one.
            ShipType? shipType = Csrs.Common.AppContext.Current.ShipType;

            // Only this one ship type gets the first set. Every other value, including null, falls
            // through to the else branch. The single rule version check inside each branch then
            // adds either five or six rows for the curved web frame deck plate junction. This
            // gives 61 or 62 rows here and 64 or 65 rows in the else branch.
            if (shipType == ShipType.ShuttleTankerSingle)
            {
                // The first two COT_Longitudinal hot spots are placed in InnerBottomOrBhd in this
                // branch. The else branch gives the same two hot spots CargoTank instead. Hot
                // spots 3 to 6 use InnerHull in both branches. Any change to one branch needs a
                // deliberate choice about whether the other should follow.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.COT_Longitudinal, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.COT_Longitudinal, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.COT_Longitudinal, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.COT_Longitudinal, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.COT_Longitudinal, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                // The sixth COT_Longitudinal hot spot is the only one for this detail with the
                // TypeB label. Hot spots 1 and 2 use CruciformFlange and 3 to 5 use CruciformWeb,
                // with the same joint type and labels in both branches.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.COT_Longitudinal, FatigueHotSpotLocation.HotSpot6), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "TypeB"));
                // All six BottomLongitudinal hot spots use InnerHull, and the label switches from
                // CruciformFlange to CruciformWeb after the third. These six rows match the six in
                // the else branch exactly.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BottomLongitudinal, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BottomLongitudinal, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BottomLongitudinal, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BottomLongitudinal, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BottomLongitudinal, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BottomLongitudinal, FatigueHotSpotLocation.HotSpot6), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                // CenterGirder stops at HotSpot5. Asking the table for CenterGirder with HotSpot6
                // finds no entry in either branch, because no such key is ever added.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CenterGirder, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CenterGirder, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CenterGirder, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CenterGirder, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CenterGirder, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                // As with COT_Longitudinal, the first two BilgeRadius hot spots use
                // InnerBottomOrBhd here and CargoTank in the else branch. Hot spots 3 to 5 are
                // InnerHull with CruciformWeb in both branches.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BilgeRadius, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BilgeRadius, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BilgeRadius, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BilgeRadius, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BilgeRadius, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                // This detail only appears for the shuttle tanker type. It has two hot spots, both
                // Flange in BallastTank, labelled TypeA and TypeB in that order.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.TransitionCurvedWebFrameToStraightWebOmittedIn200mTank, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.BallastTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.TransitionCurvedWebFrameToStraightWebOmittedIn200mTank, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.BallastTank, "TypeB"));
                // Free joints in this table always carry the FreeEdge label, and FreeEdge never
                // appears with Flange. That holds for every row in both branches.
                // HopperKnuckleWithBrackets alternates Free and Flange across its four hot spots,
                // and all of them are in BallastTank.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.HopperKnuckleWithBrackets, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Free, FatigueEnvironment.BallastTank, "FreeEdge"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.HopperKnuckleWithBrackets, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.BallastTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.HopperKnuckleWithBrackets, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Free, FatigueEnvironment.BallastTank, "FreeEdge"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.HopperKnuckleWithBrackets, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.BallastTank, "TypeB"));
                // The two conditions on the rule version are complementary, so exactly one of the
                // two junction blocks runs. That matters because both blocks add the same first
                // five keys. If the bounds were changed so that both blocks could run, the second
                // block's first Add would throw ArgumentException.
                if ((int)Csrs.Common.AppContext.Current.RuleVersion < 11)
                {
                    // For rule versions below 11, the junction detail has five hot spots. Only the
                    // first two get CruciformFlange.
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                    // Below version 11, the third junction hot spot is CruciformWeb. In the block
                    // for version 11 and above, the same key gets CruciformFlange. This one label
                    // is the only difference between the two blocks for the shared hot spots 1 to
                    // 5.
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                }
                // From version 11 onward the block adds a sixth hot spot. For example, with the
                // version cast to 11, the first check (11 < 11) is false and this one (11 >= 11)
                // is true, so six junction rows go in. With 10, only the five-row block runs.
                if ((int)Csrs.Common.AppContext.Current.RuleVersion >= 11)
                {
                    // Joint type and environment are the same as in the block for older versions.
                    // Every junction row is Flange in InnerHull, and only the labels and the row
                    // count differ.
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                    // This third hot spot takes CruciformFlange in this block, where the block for
                    // older versions gives it CruciformWeb.
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                    // HotSpot6 for the junction detail exists only in this block. Under a rule
                    // version below 11, a lookup for it finds no entry.
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot6), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                }
                // WaterWayBkt is added only in the shuttle tanker branch. Its two hot spots are
                // Flange in InAir, labelled TypeA and TypeB in that order.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.WaterWayBkt, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InAir, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.WaterWayBkt, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InAir, "TypeB"));
                // These three rows, for the transition detail ending in NotOmittedIn200mTank,
                // repeat unchanged in the else branch. In both branches they start with a Free,
                // FreeEdge hot spot, followed by two Flange, TypeB hot spots, all in InAir.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.TransitionCurvedWebFrameLTFToStraightWebNotOmittedIn200mTank, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Free, FatigueEnvironment.InAir, "FreeEdge"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.TransitionCurvedWebFrameLTFToStraightWebNotOmittedIn200mTank, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InAir, "TypeB"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.TransitionCurvedWebFrameLTFToStraightWebNotOmittedIn200mTank, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InAir, "TypeB"));
                // Both CrossTieToLongBkhdConnection hot spots are Flange in InAir with TypeA.
                // These rows are the same in both branches.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CrossTieToLongBkhdConnection, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InAir, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CrossTieToLongBkhdConnection, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InAir, "TypeA"));
                // CurvedWebFrameWebBracketToBhd runs from HotSpot1 to HotSpot11. Hot spots 2 and 4
                // are in BallastTank. The remaining nine use InnerBottomOrBhd in this branch,
                // where the else branch uses CargoTank.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                // HotSpot2 is the only row for this detail with a label other than TypeA. It is
                // CruciformWeb in BallastTank, the same as in the else branch.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.BallastTank, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.BallastTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot6), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot7), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot8), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot9), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot10), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot11), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                // HotSpot12 is keyed under CurvedWebFrameWebBracketToBkt, not under the ToBhd
                // detail used for hot spots 1 to 11. Because the detail differs, the key is
                // distinct. A lookup of the ToBhd detail with HotSpot12 finds no entry, in this
                // branch and in the else branch.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBkt, FatigueHotSpotLocation.HotSpot12), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                // All three CurvedWebFrameToCrossTieTransition hot spots are Flange with TypeA.
                // The environment is InnerBottomOrBhd here and CargoTank in the else branch.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameToCrossTieTransition, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameToCrossTieTransition, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameToCrossTieTransition, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                // StraightWebToBhd has only a HotSpot4 row, in BallastTank. Its hot spots 1 to 3
                // have no entries in either branch.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebToBhd, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.BallastTank, "TypeA"));
                // The first three StraightWebDeepTankWebToBhd hot spots follow this branch's
                // pattern of using InnerBottomOrBhd where the else branch uses CargoTank. Hot
                // spots 4 and 5 are in BallastTank in both branches.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebDeepTankWebToBhd, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebDeepTankWebToBhd, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebDeepTankWebToBhd, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerBottomOrBhd, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebDeepTankWebToBhd, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.BallastTank, "TypeA"));
                // This is the last shuttle tanker row. The fifth deep tank hot spot is the only
                // Free joint for this detail, so it takes the FreeEdge label.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebDeepTankWebToBhd, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Free, FatigueEnvironment.BallastTank, "FreeEdge"));
            }
            else
            {
                // Any ship type other than the single shuttle tanker type builds this set,
                // including a null ship type. Its first hot spots for COT_Longitudinal and
                // BilgeRadius use CargoTank instead of the InnerBottomOrBhd used in the shuttle
                // tanker branch.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.COT_Longitudinal, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.COT_Longitudinal, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "CruciformFlange"));
                // From the third COT_Longitudinal hot spot on, the environment, joint type and
                // labels match the shuttle tanker branch exactly.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.COT_Longitudinal, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.COT_Longitudinal, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.COT_Longitudinal, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.COT_Longitudinal, FatigueHotSpotLocation.HotSpot6), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "TypeB"));
                // The BottomLongitudinal and CenterGirder rows here are identical to those in the
                // shuttle tanker branch. A change made to them in one branch is not seen by the
                // other unless it is copied across.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BottomLongitudinal, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BottomLongitudinal, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BottomLongitudinal, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BottomLongitudinal, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BottomLongitudinal, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BottomLongitudinal, FatigueHotSpotLocation.HotSpot6), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CenterGirder, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CenterGirder, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CenterGirder, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CenterGirder, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CenterGirder, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                // BilgeRadius hot spots 1 and 2 use CargoTank in this branch. Hot spots 3 to 5 use
                // InnerHull, as in the shuttle tanker branch.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BilgeRadius, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BilgeRadius, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BilgeRadius, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BilgeRadius, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.BilgeRadius, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                // This is the same complementary rule version split as in the shuttle tanker
                // branch, with identical rows. It adds five junction rows below version 11 and six
                // from version 11, and exactly one of the two blocks runs.
                if ((int)Csrs.Common.AppContext.Current.RuleVersion < 11)
                {
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                }
                // The version is read from the context again rather than stored once. Both checks
                // see the same value unless the context changes while the method runs.
                if ((int)Csrs.Common.AppContext.Current.RuleVersion >= 11)
                {
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                    // As in the other branch, the third junction hot spot changes from
                    // CruciformWeb to CruciformFlange from rule version 11 onward.
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformFlange"));
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                    _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameLTFWebDeckPlateJunction, FatigueHotSpotLocation.HotSpot6), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                }
                // StraightWebToBkt and StraightWebToDeck appear only in this branch. Each has two
                // Flange hot spots in CargoTank, labelled TypeA and TypeB in that order.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebToBkt, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebToBkt, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeB"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebToDeck, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebToDeck, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeB"));
                // SideLongitudinal appears only in this branch. It has five hot spots: the first
                // three are in CargoTank and the last two are in InnerHull. The labels are
                // CruciformFlange for hot spots 1 and 2 and CruciformWeb for 3 to 5.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.SideLongitudinal, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.SideLongitudinal, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "CruciformFlange"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.SideLongitudinal, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.SideLongitudinal, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.SideLongitudinal, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "CruciformWeb"));
                // HopperKnuckleWelded takes the place that HopperKnuckleWithBrackets has in the
                // shuttle tanker branch. It has seven hot spots, and hot spots 1 and 4 are Free
                // joints with the FreeEdge label.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.HopperKnuckleWelded, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Free, FatigueEnvironment.CargoTank, "FreeEdge"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.HopperKnuckleWelded, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.HopperKnuckleWelded, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.HopperKnuckleWelded, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Free, FatigueEnvironment.CargoTank, "FreeEdge"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.HopperKnuckleWelded, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeB"));
                // Hot spots 6 and 7 of the welded knuckle move from CargoTank to InnerHull, and
                // both keep TypeA.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.HopperKnuckleWelded, FatigueHotSpotLocation.HotSpot6), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.HopperKnuckleWelded, FatigueHotSpotLocation.HotSpot7), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InnerHull, "TypeA"));
                // These InAir transition rows are identical to those in the shuttle tanker branch.
                // The cross tie rows after them are also shared unchanged.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.TransitionCurvedWebFrameLTFToStraightWebNotOmittedIn200mTank, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Free, FatigueEnvironment.InAir, "FreeEdge"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.TransitionCurvedWebFrameLTFToStraightWebNotOmittedIn200mTank, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InAir, "TypeB"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.TransitionCurvedWebFrameLTFToStraightWebNotOmittedIn200mTank, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InAir, "TypeB"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CrossTieToLongBkhdConnection, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InAir, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CrossTieToLongBkhdConnection, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.InAir, "TypeA"));
                // For CurvedWebFrameWebBracketToBhd, this branch uses CargoTank wherever the
                // shuttle tanker branch uses InnerBottomOrBhd. Hot spots 2 and 4 stay in
                // BallastTank in both branches.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.BallastTank, "CruciformWeb"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.BallastTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot6), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot7), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot8), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot9), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot10), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBhd, FatigueHotSpotLocation.HotSpot11), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                // HotSpot12 again belongs to the ToBkt detail rather than the ToBhd detail. Here
                // it takes CargoTank where the shuttle tanker branch uses InnerBottomOrBhd.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameWebBracketToBkt, FatigueHotSpotLocation.HotSpot12), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                // The cross tie transition rows differ from the shuttle tanker branch only in the
                // environment, CargoTank instead of InnerBottomOrBhd. The TypeA label and the
                // Flange joint type are unchanged.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameToCrossTieTransition, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameToCrossTieTransition, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.CurvedWebFrameToCrossTieTransition, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                // As in the other branch, StraightWebToBhd has only a HotSpot4 row, so lookups for
                // its other hot spots find no entry.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebToBhd, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.BallastTank, "TypeA"));
                // Deep tank hot spots 1 to 3 use CargoTank here, while 4 and 5 use BallastTank.
                // Apart from the environment of the first three, these rows match the shuttle
                // tanker branch.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebDeepTankWebToBhd, FatigueHotSpotLocation.HotSpot1), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebDeepTankWebToBhd, FatigueHotSpotLocation.HotSpot2), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebDeepTankWebToBhd, FatigueHotSpotLocation.HotSpot3), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.CargoTank, "TypeA"));
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebDeepTankWebToBhd, FatigueHotSpotLocation.HotSpot4), Tuple.Create(FatigueJointType.Flange, FatigueEnvironment.BallastTank, "TypeA"));
                // This is the final row of the general set. It mirrors the last shuttle tanker
                // row: a Free joint in BallastTank with the FreeEdge label.
                _jointTypesAndEnvironment.Add(Tuple.Create(FatigueStructureDetails.StraightWebDeepTankWebToBhd, FatigueHotSpotLocation.HotSpot5), Tuple.Create(FatigueJointType.Free, FatigueEnvironment.BallastTank, "FreeEdge"));
            }
        }
    }
}
