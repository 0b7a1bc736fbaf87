/*
 * Builds the HotSpotCombo dictionary, which maps each FatigueStructureDetails value to an ordered
 * list of pairs, each a FatigueHotSpotLocation and a label of the form "Hot Spot N: ...".
 * PrepareHotSpotCombo replaces any earlier dictionary and reads the current project once. It
 * branches first on whether the project's ship type is ShipType.BulkCarrier. Within each branch,
 * the lists for RadiusedUpperHopperKnuckle and CorrugatedTransverseBHDToLowerStool then depend on
 * whether the integer value of RuleVersionApplied is at least 11. Nothing is returned; other code
 * reads the HotSpotCombo property. Because the lists are built from the project as it is at call
 * time, they don't follow later changes to ship type or rule version until the method runs again.
 */
namespace Csrs.FatigueAssessmentModule.ViewModel
{
    using Csrs.Common.Base ;
    using Csrs.Common.CommonEntities.Enumeration ;
    using Csrs.DataModel.Entities ;
    using Csrs.DataModel.Entities.Enums ;
    using Csrs.Interfaces ;
    using Csrs.Stage2.Common.ViewInterfaces ;
    using System ;
    using System.Collections.Generic ;
    using System.Windows ;

    public partial class FatigueAssessmentViewModel : BaseViewModel , IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// Builds the lookup from each structural detail to the hot spots a user can pick for it.
        /// (ItemN below is the detail of value N, e.g. Item1 WeldedLowerHopperKnuckle.)
        /// Which details get an entry depends on the ship type. Bulk carriers get Item1 to Item15.
        /// Every other ship type gets Item1 to Item4, Item7 and Item9 to Item19, and never Item5,
        /// Item6 or Item8. A detail outside the set for the current branch has no key, so reading
        /// it through the indexer throws KeyNotFoundException. Callers that may meet such a detail
        /// need TryGetValue or ContainsKey.
        /// </summary>
        private void PrepareHotSpotCombo ()
        {
            // A new dictionary is assigned before any Add, so each call starts empty and no key
            // left by an earlier call can make Dictionary.Add throw ArgumentException. Code that
            // kept a reference to the previous dictionary keeps the old content, because that
            // dictionary is not changed in place.
            this.HotSpotCombo = new Dictionary<FatigueStructureDetails, List<KeyValuePair<FatigueHotSpotLocation, string>>> () ;

            // The project is fetched once, and that one object drives the ship-type branch and
            // every rule-version test below. All decisions in a single call therefore see the same
            // project.
            ProjectModel currentProject = this.CurrentProject () ;

            // This working variable is set to a new list before each Add. Every dictionary entry
            // therefore holds its own list instance, and editing one detail's list later cannot
            // change another's. Reusing one list with Clear() between entries would leave every
            // key pointing at the same list holding the last contents.
            List<KeyValuePair<FatigueHotSpotLocation, string>> hotSpotCombo = null ;

            // Only ShipType.BulkCarrier takes this branch; every other ship type value falls to
            // the else branch. Twelve details are added in both branches with the same hot spots
            // and the same label text, so a change to one of those lists has to be made in both
            // branches for the two ship-type paths to stay in step.
            if (currentProject.GetShipType () == ShipType.BulkCarrier)
            {
                // The list holds HotSpot1 to HotSpot6 in enum order. The pair's Key is the value a
                // selection resolves to, and the Value is the label. Each label restates its
                // number after "Hot Spot", so the label and the enum value have to be edited
                // together.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1 , "Hot Spot 1: Inner bottom plate, " +
                                       "on cargo tank side") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2 , "Hot Spot 2: Hopper sloping plate, " +
                                       "on cargo tank side") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3 , "Hot Spot 3: Hopper web, outboard of " +
                                       "side girder") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4 , "Hot Spot 4: Double bottom floor, " +
                                         "inboard the side girder") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5  , "Hot Spot 5: Side girder") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot6 , "Hot Spot 6: Scarfing bracket to the " +

                                                                                                             "inner bottom plate")
                 } ;

                // Stored under WeldedLowerHopperKnuckle. The else branch stores an identical list
                // under this key, so this detail offers the same six choices whatever the ship
                // type.
                this.HotSpotCombo.Add ( FatigueStructureDetails.WeldedLowerHopperKnuckle , hotSpotCombo );

                // This list also runs from HotSpot1 to HotSpot6, but the places differ from the
                // welded knuckle's, since these are on the ballast tank side. The same
                // FatigueHotSpotLocation value therefore names a different location depending on
                // which detail key it is read under.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                                      "Hot Spot 1: Inner bottom plate on ballast tank side, inboard of " +
                                       "the side girder")  ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2, "Hot Spot 2: " +
                                      "Radiused hopper sloping plate on ballast tank side") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                                      "Hot Spot 3: Radiused hopper sloping plate on ballast tank side," +
                                      " outboard of " +
                                       "the side girder, towards transverse web") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                                      "Hot Spot 4: Hopper web, outboard of side girder") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,
                                      "Hot Spot 5: Double bottom floor, inboard of the side girder" ) ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot6,
                                      "Hot Spot 6: Side girder")
                 } ;

                // Stored under RadiusedLowerHopperKnuckle, with the same six entries that the else
                // branch adds for this key.
                this.HotSpotCombo.Add ( FatigueStructureDetails.RadiusedLowerHopperKnuckle , hotSpotCombo );

                // Five entries, HotSpot1 to HotSpot5. Its wording is close to the version-below-11
                // list for RadiusedUpperHopperKnuckle further down; only the HotSpot2 label
                // differs between them.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                                      "Hot Spot 1: Side stringer on ballast tank side") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                                      "Hot Spot 2: Hopper sloping plate, on ballast tank side") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                                      "Hot Spot 3: Transverse web, below stringer") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                                      "Hot Spot 4: Transverse side web, above stringer") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,
                                "Hot Spot 5: Inner hull longitudinal bulkhead on ballast tank side")
                 } ;

                // Stored under WeldedUpperKnuckleConnection. The else branch adds the same five
                // entries, and its HotSpot5 label is split differently in source but joins to the
                // same string.
                this.HotSpotCombo.Add ( FatigueStructureDetails.WeldedUpperKnuckleConnection , hotSpotCombo );

                // Five entries, HotSpot1 to HotSpot5, covering the cargo hold side, the girders
                // under the hold and under the stool space, and the supporting floor.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                                  "Hot Spot 1: Inner bottom plate, on cargo hold side") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                                      "Hot Spot 2: Stool sloping plate, on cargo hold side") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                                      "Hot Spot 3: Longitudinal girder, under hold, to supporting floor in line with stool plate") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                                      "Hot Spot 4: Longitudinal girder, under stool space to supporting floor in line with stool plate"),
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,
                                  "Hot Spot 5: Double bottom supporting floor in line with stool plate")
                      } ;

                // Stored under TransBHDLowerStoolsToInnerBottom. The else branch adds matching
                // entries, so this detail is the same for every ship type.
                this.HotSpotCombo.Add ( FatigueStructureDetails.TransBHDLowerStoolsToInnerBottom , hotSpotCombo );

                // Two entries, HotSpot1 and HotSpot2. The only other two-entry list with this
                // shape in this branch is the one for LowerSdeFrameBracketToe, which differs in
                // naming the hopper sloping plate.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                                      "Hot Spot 1: Topside sloping plate in way of hold frame toe") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                                  "Hot Spot 2: Hold frame toe in way of face plate termination")
                 } ;

                // This key is added only in the bulk carrier branch. For any other ship type the
                // key is absent.
                this.HotSpotCombo.Add ( FatigueStructureDetails.UpperSideFRameBrackerToeCaseFlatBottomTopWingTank , hotSpotCombo );

                // Four entries, HotSpot1 to HotSpot4. The HotSpot4 label is built from two
                // literals, and the result is a single string like every other label here.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                                      "Hot Spot 1: Hatch corner radiused edge") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                                     "Hot Spot 2: Deck plating in way of hatch coaming bracket toe") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                                     "Hot Spot 3: Radius of hatch coaming bracket toe") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                                      "Hot Spot 4: Where a face plate is fitted to the bracket, the weld " +
                                    "connection of face plate to bracket in way of the face plate termination")
                 } ;

                // This key is added only in this branch. The else branch has no entry for
                // DeckPlatingLogitudinalHatchCoamingEndBracketToe.
                this.HotSpotCombo.Add ( FatigueStructureDetails.DeckPlatingLogitudinalHatchCoamingEndBracketToe , hotSpotCombo );

                // The int cast compares RuleVersionApplied numerically with 11. For example, a
                // value whose integer is 11 or 12 takes this block and gets six hot spots, while
                // one whose integer is 10 goes to the else-if and gets five.
                if ( (int) currentProject.RuleVersionApplied.Value >= 11 )
                {
                    // The version-11-and-above list has HotSpot1 to HotSpot6, all placed relative
                    // to the side stringer. It holds one more entry than the older list below, so
                    // HotSpot6 can only be offered for this detail when the rule version is at
                    // least 11.
                    hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                     {
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1, "Hot Spot 1: Inner longitudinal bulkhead plate on" +
                                       " ballast tank side, above side stringer") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2, "Hot Spot 2: Radiused hopper sloping plate on" +
                                    " ballast tank side, below side stringer") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,"Hot Spot 3: Radiused hopper sloping plate on" +
                                      " ballast tank side, below side stringer, towards hopper web") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,"Hot Spot 4: Hopper web, below side stringer") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,"Hot Spot 5: Transverse web, above side stringer") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot6 , "Hot Spot 6: Side stringer, " +
                                    "to transverse web")
                     } ;

                    // Exactly one of the two version blocks runs for any value, because below 11
                    // and at least 11 cover every integer. RadiusedUpperHopperKnuckle is therefore
                    // added once. If both blocks ran, the second Add would throw
                    // ArgumentException.
                    this.HotSpotCombo.Add ( FatigueStructureDetails.RadiusedUpperHopperKnuckle , hotSpotCombo ) ;
                }
                else if ( (int) currentProject.RuleVersionApplied.Value < 11 )
                {
                    // The list for versions below 11 has HotSpot1 to HotSpot5. Its labels match
                    // WeldedUpperKnuckleConnection except for HotSpot2, which names the radiused
                    // hopper sloping plate.
                    hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                     {
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,"Hot Spot 1: Side stringer on ballast tank" +
                                      " side"),
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2, "Hot Spot 2: Radiused hopper sloping plate" +
                                      " on ballast tank side"),
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,"Hot Spot 3: Transverse web, below stringer") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4, "Hot Spot 4: Transverse side web, above stringer") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,"Hot Spot 5:Inner hull longitudinal bulkhead " + "on ballast tank side")
                     } ;

                    // Stored under the same key as the block above, which is why the two blocks
                    // must stay mutually exclusive.
                    this.HotSpotCombo.Add ( FatigueStructureDetails.RadiusedUpperHopperKnuckle , hotSpotCombo ) ;
                }

                // Two entries. They have the same layout as the
                // UpperSideFRameBrackerToeCaseFlatBottomTopWingTank list, with the hopper sloping
                // plate in place of the topside sloping plate.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                   "Hot Spot 1: Hopper sloping plate in way of hold frame toe") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                   "Hot Spot 2: Hold frame toe in way of face plate termination")
                 } ;

                // This key is added only in the bulk carrier branch, like the two other details
                // that only bulk carriers have.
                this.HotSpotCombo.Add ( FatigueStructureDetails.LowerSdeFrameBracketToe , hotSpotCombo );

                // Three entries, HotSpot1 to HotSpot3. The else branch adds the same three labels
                // for this key.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                       "Hot Spot 1: Corners of the cut-out edge") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                       "Hot Spot 2: Connection of transverse web/lug-plate to longitudinal stiffener web") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                       "Hot Spot 3: Overlapping connection between transverse web and lug plate")
                 } ;

                // Stored under CutOutLongitudinalStiffenersWebFrame. The list is built again as a
                // separate instance in the else branch.
                this.HotSpotCombo.Add ( FatigueStructureDetails.CutOutLongitudinalStiffenersWebFrame , hotSpotCombo );

                // Two entries for the scallop detail, one in the stiffener web butt weld and one
                // in the deck plate. They match the else branch.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                       "Hot Spot 1: Butt weld in longitudinal stiffener web in way of scallop") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                       "Hot Spot 2: Deck plate in way of scallop")
                 } ;

                // Stored under ScallopsIWOBlockJointsStrengthDeck. It is shared in content, though
                // not in instance, with the else branch.
                this.HotSpotCombo.Add ( FatigueStructureDetails.ScallopsIWOBlockJointsStrengthDeck , hotSpotCombo );

                // This test and the one after the block are two separate ifs, not an if/else.
                // Since below 11 and at least 11 cannot both hold and one of them always does,
                // exactly one of them adds CorrugatedTransverseBHDToLowerStool.
                if ( (int) currentProject.RuleVersionApplied.Value < 11 )
                {
                    // Eleven entries, HotSpot1 to HotSpot11. Several labels repeat after the
                    // number: HotSpot1 and HotSpot3 share their wording, as do HotSpot2 and
                    // HotSpot4, and HotSpot5, HotSpot7 and HotSpot8 all read "Corrugation flange".
                    // Only the enum value and the number in the label tell these entries apart.
                    hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                     {
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                        "Hot Spot 1: Corrugation web above shedder plate") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                        "Hot Spot 2: Corrugation web below shedder plate") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                        "Hot Spot 3: Corrugation web above shedder plate") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                       "Hot Spot 4: Corrugation web below shedder plate") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,
                       "Hot Spot 5: Corrugation flange") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot6,
                       "Hot Spot 6: Gusset plate") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot7,
                       "Hot Spot 7: Corrugation flange") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot8,
                       "Hot Spot 8: Corrugation flange") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot9,
                       "Hot Spot 9: Lower stool plate to stool top plate") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot10,
                       "Hot Spot 10: Corrugation corner to stool top plate") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot11,
                       "Hot Spot 11: Gusset plate in way of corrugation corner")
                     } ;

                    // Added only when the rule version is below 11. The block after it adds the
                    // same key for 11 and above.
                    this.HotSpotCombo.Add ( FatigueStructureDetails.CorrugatedTransverseBHDToLowerStool , hotSpotCombo );
                }

                // This test is the complement of the one above, so this block runs exactly when
                // that one did not.
                if ( (int) currentProject.RuleVersionApplied.Value >= 11 )
                {
                    // Same eleven entries as the version-below-11 list, except for HotSpot7. For
                    // example, a version of 10 labels HotSpot7 "Corrugation flange", while a
                    // version of 11 labels it "Shedder plate". Every other label is unchanged.
                    hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                     {
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                         "Hot Spot 1: Corrugation web above shedder plate") ,
                        new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                         "Hot Spot 2: Corrugation web below shedder plate") ,
                             new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                         "Hot Spot 3: Corrugation web above shedder plate") ,
                        new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                        "Hot Spot 4: Corrugation web below shedder plate") ,
                        new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,
                        "Hot Spot 5: Corrugation flange") ,
                        new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot6,
                        "Hot Spot 6: Gusset plate") ,
                        new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot7,
                        "Hot Spot 7: Shedder plate") ,
                       new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot8,
                        "Hot Spot 8: Corrugation flange") ,
                         new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot9,
                         "Hot Spot 9: Lower stool plate to stool top plate") ,
                         new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot10,
                         "Hot Spot 10: Corrugation corner to stool top plate") ,
                         new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot11,
                         "Hot Spot 11: Gusset plate in way of corrugation corner")
                     } ;

                    // Stored under CorrugatedTransverseBHDToLowerStool for versions of 11 and
                    // above.
                    this.HotSpotCombo.Add ( FatigueStructureDetails.CorrugatedTransverseBHDToLowerStool , hotSpotCombo );
                }

                // The only entry is HotSpot12, so list index 0 holds hot spot 12. Code that treats
                // the list position as the hot spot number gets the wrong location for this key.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot12,
                       "Hot Spot 12: Intersection of shedder plates")
                 } ;

                // Stored under CorrugatedTransverseBHDToLowerStoolIntersectingShedderPlates. The
                // list and its numbering are the same in the else branch.
                this.HotSpotCombo.Add ( FatigueStructureDetails.CorrugatedTransverseBHDToLowerStoolIntersectingShedderPlates , hotSpotCombo );

                // Three entries, HotSpot1 to HotSpot3, placed at the inner bottom or lower stool
                // top and the corrugation corners.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                       "Hot Spot 1: Inner bottom/lower stool top") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                       "Hot Spot 2: Corner of corrugation flange in way of " +
                      "inner bottom/lower stool top") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                       "Hot Spot 3: Corner of corrugation web in way of inner bottom/lower stool top")
                 } ;

                // Stored under the single-shedder-plate-without-brackets key, the first of three
                // related corrugated bulkhead details.
                this.HotSpotCombo.Add ( FatigueStructureDetails.CorrugatedTransverseBHDToLowerStoolSingleShedderPlateWithoutBrackets , hotSpotCombo );

                // The only entry is HotSpot4, which continues the numbering of the
                // without-brackets list rather than restarting at 1.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                       "Hot Spot 4: Inner bottom/lower stool top in way of brackets supporting " +
                      "corrugation web")
                 } ;

                // Stored under the single-shedder-plate-with-brackets key. Again index 0 holds a
                // hot spot other than HotSpot1.
                this.HotSpotCombo.Add ( FatigueStructureDetails.CorrugatedTransverseBHDToLowerStoolSingleShedderPlateWithBrackets , hotSpotCombo );

                // Five entries. The first three repeat the without-brackets list and the fourth
                // repeats the with-brackets entry, followed by HotSpot5 for the bracket edge. The
                // HotSpot4 label is split differently in source, but the concatenated literals
                // yield the same string as the one above.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                       "Hot Spot 1: Inner bottom/lower stool top") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                       "Hot Spot 2: Corner of corrugation flange in way of " +
                      "inner bottom/lower stool top") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                       "Hot Spot 3: Corner of corrugation web in way of inner bottom/lower stool top") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                       "Hot Spot 4: Inner bottom/lower stool top in way of brackets supporting" +
                      " corrugation web") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,
                       "Hot Spot 5: Edge of supporting brackets")
                 } ;

                // This is the last Add in the bulk carrier branch. After it, the details this
                // branch leaves out, such as BracketToeOfTransverseWebFrame, have no key.
                this.HotSpotCombo.Add ( FatigueStructureDetails.CorrugatedTransverseBHDToLowerStoolOrInnerBottom , hotSpotCombo );
            }
            else
            {
                // This branch is for every ship type other than BulkCarrier. Its first list
                // repeats the bulk carrier WeldedLowerHopperKnuckle list label for label.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1 , "Hot Spot 1: Inner bottom plate, " +
                                       "on cargo tank side") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2 , "Hot Spot 2: Hopper sloping plate, " +
                                       "on cargo tank side") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3 , "Hot Spot 3: Hopper web, outboard of " +
                                       "side girder") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4 , "Hot Spot 4: Double bottom floor, " +
                                         "inboard the side girder") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5  , "Hot Spot 5: Side girder") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot6 , "Hot Spot 6: Scarfing bracket to the " +

                                                                                                             "inner bottom plate")
                 } ;

                // Stored under WeldedLowerHopperKnuckle, giving this detail the same six choices
                // as the bulk carrier branch.
                this.HotSpotCombo.Add ( FatigueStructureDetails.WeldedLowerHopperKnuckle , hotSpotCombo );

                // Six entries matching the bulk carrier list for this detail. The HotSpot5 label
                // is split across two literals that join to the same text.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                              "Hot Spot 1: Inner bottom plate on ballast tank side, inboard of " +
                               "the side girder")  ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2, "Hot Spot 2: " +
                              "Radiused hopper sloping plate on ballast tank side") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                              "Hot Spot 3: Radiused hopper sloping plate on ballast tank side," +
                              " outboard of " +
                               "the side girder, towards transverse web") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                              "Hot Spot 4: Hopper web, outboard of side girder") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5, "Hot Spot 5: Double bottom floor, inboard of " +

                                                                                                          "the side girder" ) ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot6 , "Hot Spot 6: Side girder")
                 } ;

                // Stored under RadiusedLowerHopperKnuckle, matching the bulk carrier branch.
                this.HotSpotCombo.Add ( FatigueStructureDetails.RadiusedLowerHopperKnuckle , hotSpotCombo );

                // Five entries matching the bulk carrier WeldedUpperKnuckleConnection list. The
                // HotSpot5 label is joined from two literals that give the same string.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                              "Hot Spot 1: Side stringer on ballast tank side") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                              "Hot Spot 2: Hopper sloping plate, on ballast tank side") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                              "Hot Spot 3: Transverse web, below stringer") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                              "Hot Spot 4: Transverse side web, above stringer") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,
                              "Hot Spot 5: Inner hull longitudinal bulkhead " + "on ballast tank side")
                 } ;

                // Stored under WeldedUpperKnuckleConnection.
                this.HotSpotCombo.Add ( FatigueStructureDetails.WeldedUpperKnuckleConnection , hotSpotCombo );

                // Five entries, the same as the bulk carrier list for
                // TransBHDLowerStoolsToInnerBottom.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                                        "Hot Spot 1: Inner bottom plate, on cargo hold side") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                                        "Hot Spot 2: Stool sloping plate, on cargo hold side") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                                        "Hot Spot 3: Longitudinal girder, under hold, to supporting floor in line with stool plate") ,
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                                        "Hot Spot 4: Longitudinal girder, under stool space to supporting floor in line with stool plate"),
                     new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,
                                        "Hot Spot 5: Double bottom supporting floor in line with stool plate")
                 } ;

                // Stored under TransBHDLowerStoolsToInnerBottom. The details added only in this
                // branch come after the RadiusedUpperHopperKnuckle choice.
                this.HotSpotCombo.Add ( FatigueStructureDetails.TransBHDLowerStoolsToInnerBottom , hotSpotCombo );

                // This repeats the rule-version split of the bulk carrier branch. For example, a
                // version whose integer is 11 or above takes this block with six hot spots, and
                // anything below 11 takes the else-if with five.
                if ( (int) currentProject.RuleVersionApplied.Value >= 11 )
                {
                    // Six entries, the same as the bulk carrier list for versions 11 and above.
                    // The HotSpot4 and HotSpot5 labels differ only in line layout.
                    hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                     {
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1, "Hot Spot 1: Inner longitudinal bulkhead plate on" +
                                       " ballast tank side, above side stringer") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2, "Hot Spot 2: Radiused hopper sloping plate on" +
                                    " ballast tank side, below side stringer") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,"Hot Spot 3: Radiused hopper sloping plate on" +
                                      " ballast tank side, below side stringer, towards hopper web") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                                          "Hot Spot 4: Hopper web, below side stringer") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,
                                          "Hot Spot 5: Transverse web, above side stringer") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot6 , "Hot Spot 6: Side stringer, " +
                                    "to transverse web")
                     } ;

                    // Exactly one of the two version blocks adds RadiusedUpperHopperKnuckle, so
                    // Dictionary.Add sees this key once.
                    this.HotSpotCombo.Add ( FatigueStructureDetails.RadiusedUpperHopperKnuckle , hotSpotCombo ) ;
                }
                else if ( (int) currentProject.RuleVersionApplied.Value < 11 )
                {
                    // Five entries, the same as the bulk carrier list for versions below 11.
                    hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                     {
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,"Hot Spot 1: Side stringer on ballast tank" +
                                      " side"),
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2, "Hot Spot 2: Radiused hopper sloping plate" +
                                      " on ballast tank side"),
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,"Hot Spot 3: Transverse web, below stringer") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4, "Hot Spot 4: Transverse side web, above stringer") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,"Hot Spot 5: Inner hull longitudinal bulkhead " + "on ballast tank side")
                     } ;

                    // Stored under the same key as the block above, which relies on the two
                    // version conditions never both holding.
                    this.HotSpotCombo.Add ( FatigueStructureDetails.RadiusedUpperHopperKnuckle , hotSpotCombo ) ;
                }

                // Two entries, a plate and a bracket toe. The next detail gets an identical list
                // as a separate instance.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                {
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                        "Hot Spot 1: Plate in way of bracket toe") ,
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                        "Hot Spot 2: Bracket toe in way of face plate termination")
                } ;
                // This key exists only for ship types other than BulkCarrier.
                this.HotSpotCombo.Add ( FatigueStructureDetails.BracketToeOfTransverseWebFrame , hotSpotCombo ) ;

                // This list's entries and labels are identical to the one for
                // BracketToeOfTransverseWebFrame. Because it is a separate list, editing one
                // detail's choices leaves the other unchanged.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                {
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                        "Hot Spot 1: Plate in way of bracket toe") ,
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                        "Hot Spot 2: Bracket toe in way of face plate termination")
                } ;
                // ToeOfHorizontalStringer is also added only in this branch.
                this.HotSpotCombo.Add ( FatigueStructureDetails.ToeOfHorizontalStringer , hotSpotCombo ) ;

                // Five entries, HotSpot1 to HotSpot5. The first two labels are long and built from
                // several literals, which join into one string each.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                {
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                        "Hot Spot 1: Inner hull longitudinal bulkhead plate on cargo " +
                        "tank side connection to plane side of transverse bulkhead (i.e. opposite side to stiffening) " +
                        "at heel of transverse bulkhead horizontal stringer") ,
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                        "Hot Spot 2: Transverse bulkhead plate on plane side (i.e. opposite stiffening) at heel of " +
                        "transverse bulkhead horizontal stringer") ,
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                        "Hot Spot 3: Heel of transverse bulkhead horizontal stringer") ,
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                        "Hot Spot 4: Side stringer in double side diagonally opposite horizontal stringer") ,
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,
                        "Hot Spot 5: Side stringer in double side in line with horizontal stringer")
                } ;
                // HeelOfHorizontalStringerWithoutBackingBracket appears only in this branch.
                this.HotSpotCombo.Add ( FatigueStructureDetails.HeelOfHorizontalStringerWithoutBackingBracket , hotSpotCombo ) ;

                // Seven entries, HotSpot1 to HotSpot7. This is the longest list unaffected by the
                // rule version, and it covers the bracket, both bulkheads, the face plate weld and
                // the two stringers.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                {
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                        "Hot Spot 1: Bracket edge where a face plate is not fitted to the bracket") ,
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                        "Hot Spot 2: Inner longitudinal bulkhead at bracket toe") ,
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                        "Hot Spot 3: Transverse bulkhead at bracket toe") ,
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                        "Hot Spot 4: Radius of bracket toe") ,
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,
                        "Hot Spot 5: Where a face plate is fitted to the bracket, the weld connection of face plate to " +
                        "bracket in way of the face plate termination") ,
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot6,
                        "Hot Spot 6: Side stringer, in way of bracket toe") ,
                    new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot7,
                        "Hot Spot 7: Horizontal stringer in way of bracket toe")
                } ;
                // HeelOfHorizontalStringerWithBackingBracket is the last key unique to this
                // branch. From here on the lists mirror the tail of the bulk carrier branch.
                this.HotSpotCombo.Add ( FatigueStructureDetails.HeelOfHorizontalStringerWithBackingBracket , hotSpotCombo ) ;
                // Three entries, the same as the bulk carrier list for
                // CutOutLongitudinalStiffenersWebFrame.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {

                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                       "Hot Spot 1: Corners of the cut-out edge") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                       "Hot Spot 2: Connection of transverse web/lug-plate to longitudinal stiffener web") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                       "Hot Spot 3: Overlapping connection between transverse web and lug plate")
                 } ;

                // Stored under CutOutLongitudinalStiffenersWebFrame.
                this.HotSpotCombo.Add ( FatigueStructureDetails.CutOutLongitudinalStiffenersWebFrame , hotSpotCombo );

                // Two entries, the same as the bulk carrier scallop list.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                       "Hot Spot 1: Butt weld in longitudinal stiffener web in way of scallop") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                       "Hot Spot 2: Deck plate in way of scallop")
                 } ;

                // Stored under ScallopsIWOBlockJointsStrengthDeck.
                this.HotSpotCombo.Add ( FatigueStructureDetails.ScallopsIWOBlockJointsStrengthDeck , hotSpotCombo );

                // As in the bulk carrier branch, this test and the next are complementary ifs.
                // Exactly one adds CorrugatedTransverseBHDToLowerStool.
                if ( (int) currentProject.RuleVersionApplied.Value < 11 )
                {
                    // Eleven entries for versions below 11, with HotSpot7 labelled "Corrugation
                    // flange". The list matches its counterpart in the bulk carrier branch.
                    hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                     {
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                        "Hot Spot 1: Corrugation web above shedder plate") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                        "Hot Spot 2: Corrugation web below shedder plate") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                        "Hot Spot 3: Corrugation web above shedder plate") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                       "Hot Spot 4: Corrugation web below shedder plate") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,
                       "Hot Spot 5: Corrugation flange") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot6,
                       "Hot Spot 6: Gusset plate") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot7,
                       "Hot Spot 7: Corrugation flange") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot8,
                       "Hot Spot 8: Corrugation flange") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot9,
                       "Hot Spot 9: Lower stool plate to stool top plate") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot10,
                       "Hot Spot 10: Corrugation corner to stool top plate") ,
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot11,
                       "Hot Spot 11: Gusset plate in way of corrugation corner")
                     } ;

                    // Added only when the rule version is below 11.
                    this.HotSpotCombo.Add ( FatigueStructureDetails.CorrugatedTransverseBHDToLowerStool , hotSpotCombo );
                }

                // This block runs exactly when the previous one did not, because the integer is
                // either below 11 or at least 11.
                if ( (int) currentProject.RuleVersionApplied.Value >= 11 )
                {
                    // Eleven entries for versions 11 and above. The only difference from the list
                    // above is HotSpot7, labelled "Shedder plate".
                    hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                     {
                          new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                         "Hot Spot 1: Corrugation web above shedder plate") ,
                        new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                         "Hot Spot 2: Corrugation web below shedder plate") ,
                             new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                         "Hot Spot 3: Corrugation web above shedder plate") ,
                        new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                        "Hot Spot 4: Corrugation web below shedder plate") ,
                        new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,
                        "Hot Spot 5: Corrugation flange") ,
                        new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot6,
                        "Hot Spot 6: Gusset plate") ,
                        new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot7,
                        "Hot Spot 7: Shedder plate") ,
                       new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot8,
                        "Hot Spot 8: Corrugation flange") ,
                         new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot9,
                         "Hot Spot 9: Lower stool plate to stool top plate") ,
                         new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot10,
                         "Hot Spot 10: Corrugation corner to stool top plate") ,
                         new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot11,
                         "Hot Spot 11: Gusset plate in way of corrugation corner")
                     } ;

                    // Stored under CorrugatedTransverseBHDToLowerStool for versions of 11 and
                    // above.
                    this.HotSpotCombo.Add ( FatigueStructureDetails.CorrugatedTransverseBHDToLowerStool , hotSpotCombo );
                }
                // A single HotSpot12 entry, so index 0 does not correspond to hot spot 1.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot12,
                       "Hot Spot 12: Intersection of shedder plates")
                 } ;

                // Stored under CorrugatedTransverseBHDToLowerStoolIntersectingShedderPlates, the
                // same as in the bulk carrier branch.
                this.HotSpotCombo.Add ( FatigueStructureDetails.CorrugatedTransverseBHDToLowerStoolIntersectingShedderPlates , hotSpotCombo );

                // Three entries, HotSpot1 to HotSpot3, for the single shedder plate without
                // brackets.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                       "Hot Spot 1: Inner bottom/lower stool top") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                       "Hot Spot 2: Corner of corrugation flange in way of " +
                      "inner bottom/lower stool top") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                       "Hot Spot 3: Corner of corrugation web in way of inner bottom/lower stool top")
                 } ;

                // Stored under the without-brackets key.
                this.HotSpotCombo.Add ( FatigueStructureDetails.CorrugatedTransverseBHDToLowerStoolSingleShedderPlateWithoutBrackets , hotSpotCombo );

                // The only entry is HotSpot4, which continues on from the without-brackets list.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                       "Hot Spot 4: Inner bottom/lower stool top in way of brackets supporting " +
                      "corrugation web")
                 } ;

                // Stored under the with-brackets key.
                this.HotSpotCombo.Add ( FatigueStructureDetails.CorrugatedTransverseBHDToLowerStoolSingleShedderPlateWithBrackets , hotSpotCombo );

                // Five entries: the without-brackets three, the with-brackets HotSpot4, and
                // HotSpot5 for the edge of the supporting brackets.
                hotSpotCombo = new List<KeyValuePair<FatigueHotSpotLocation , string>>
                 {
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot1,
                       "Hot Spot 1: Inner bottom/lower stool top") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot2,
                       "Hot Spot 2: Corner of corrugation flange in way of " +
                      "inner bottom/lower stool top") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot3,
                       "Hot Spot 3: Corner of corrugation web in way of inner bottom/lower stool top") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot4,
                       "Hot Spot 4: Inner bottom/lower stool top in way of brackets supporting" +
                      " corrugation web") ,
                      new KeyValuePair<FatigueHotSpotLocation , string> ( FatigueHotSpotLocation.HotSpot5,
                       "Hot Spot 5: Edge of supporting brackets")
                 } ;

                // This is the final Add in this branch. Sixteen keys are added here, against
                // fifteen in the bulk carrier branch.
                this.HotSpotCombo.Add ( FatigueStructureDetails.CorrugatedTransverseBHDToLowerStoolOrInnerBottom , hotSpotCombo );
            }
        }
    }
}
