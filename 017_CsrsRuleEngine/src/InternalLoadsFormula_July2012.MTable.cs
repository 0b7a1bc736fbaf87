/*
 * Fills a static lookup table that maps an assessment type, a design load scenario, a loading
 * condition and a class notation to a small formula of two inputs, mh and mhd. InitMDecTable
 * creates sm_mDecTable only while that field is still null, then adds one MDelegate per key. Each
 * delegate returns one of four results: zero, mh, mhd, or mhd plus one tenth of mh. Lookups do not
 * happen here; this method only creates and fills the table, grouped by assessment type, then
 * scenario, then loading condition.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using Csrs.Common.StructuralObjects;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    public partial class InternalLoadsFormula_July2012
    {
        /// <summary>
        /// Takes no arguments and returns nothing. Its only effect is on the static field
        /// sm_mDecTable, so any static or instance member of the partial class can call it.
        /// </summary>
        static void InitMDecTable()
        {
            // The null test is the only guard. When the field already holds a table, the call
            // leaves that table and its entries untouched, so calling again adds nothing.
            if (sm_mDecTable == null)
            {
                // The key is a System.Tuple of four enum values. Tuple equality compares component
                // by component, so a separately built tuple with the same four values equals the
                // one used here. Each value is a delegate over (mh, mhd).
                sm_mDecTable = new ConcurrentDecisionTable<Tuple<AssessmentType, EnumDesignLoadScenario, EnumLoadingCondition, EnumClassNotation>, MDelegate>();

                // In every key this method adds, LRRec maps to a constant zero, whatever mh and
                // mhd are. This holds across all assessment types, scenarios and loading
                // conditions below.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.DryDock, EnumClassNotation.LRRec), (mh, mhd) => { return 0; });

                // Scenario2 follows one pattern under all three loading conditions and under both
                // _2006_1 and _2006_2. LR and AB pass mh through unchanged, while LRRec and Other
                // return zero. For example, mh = 12 gives 12 for LR and AB and 0 for Other.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.DryDock, EnumClassNotation.LR), (mh, mhd) => mh);
                //NK
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.DryDock, EnumClassNotation.AB), (mh, mhd) => mh);
                //C
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.DryDock, EnumClassNotation.Other), (mh, mhd) => { return 0; });
                //NK
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.DryDock, EnumClassNotation.LRRec), (mh, mhd) => { return 0; });
                //June 2011 changed mHd= mHd+0.1*mH to mHd instead:
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.DryDock, EnumClassNotation.LR), (mh, mhd) => mhd);
                //There was some confusion in the official ABS calculator with over "mHd" on or off 
                //-apparently this latter is correct (mHd + 0.1 * mH), that was changed for D&D(shows as mH=20 on R16 in calculator)
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.DryDock, EnumClassNotation.AB), (mh, mhd) => mhd + 0.1 * mh);
                //C
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.DryDock, EnumClassNotation.Other), (mh, mhd) => { return 0; });//0 NK

                ///Tanker/Bulk Carrier 06-1                


                //RightHalf 
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.RightHalf, EnumClassNotation.LRRec), (mh, mhd) =>
                { return 0; });

                // RightHalf under Scenario2 repeats the DryDock formulas, so for this scenario the
                // loading condition does not change the result for any notation.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.RightHalf, EnumClassNotation.LR), (mh, mhd) => { return mh; });//.17.56.57  Original  0.0
                //NK
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.RightHalf, EnumClassNotation.AB), (mh, mhd) => { return mh; });
                //C
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.RightHalf, EnumClassNotation.Other), (mh, mhd) =>
                { return 0; });
                //NK
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.RightHalf, EnumClassNotation.LRRec), (mh, mhd) => { return 0; });

                // Scenario4 RightHalf differs from Scenario4 DryDock only for AB, which here
                // returns mhd with no share of mh. With mh = 20 and mhd = 5, AB gives 5 here but 7
                // under DryDock.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.RightHalf, EnumClassNotation.LR), (mh, mhd) => mhd);
                //NK
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.RightHalf, EnumClassNotation.AB), (mh, mhd) => mhd);
                //C
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.RightHalf, EnumClassNotation.Other), (mh, mhd) =>
                { return 0; });


                //Ballast
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.Ballast, EnumClassNotation.LRRec), (mh, mhd) =>
                { return 0; });
                //Original  0.0
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.Ballast, EnumClassNotation.LR), (mh, mhd) => { return mh; });

                // Ballast under Scenario2 keeps the mh pass-through for LR and AB. Zero for Other
                // and LRRec comes from their own separate entries.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.Ballast, EnumClassNotation.AB), (mh, mhd) => { return mh;  });
                //C
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.Ballast, EnumClassNotation.Other), (mh, mhd) => { return 0.0;  });

                // Scenario4 Ballast returns zero for all four notations, so neither input can
                // affect the result for any key in this group.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.Ballast, EnumClassNotation.LRRec), (mh, mhd) => { return 0; });

                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.Ballast, EnumClassNotation.LR), (mh, mhd) => { return 0; });
                //NK
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.Ballast, EnumClassNotation.AB), (mh, mhd) => { return 0; });
                //C  - changed from 0.1*mh to 0.0 for D&D
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_1, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.Ballast, EnumClassNotation.Other), (mh, mhd) =>
                {
                    // This block body returns the same zero as the other three Scenario4 Ballast
                    // entries, so the Ballast group stays uniform.
                    return 0.0;
                });

                //********july 2012*******************

                //***D**
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.RightHalf, EnumClassNotation.LRRec), (mh, mhd) => { return 0; });

                // The _2006_2 entries for Scenario2 and Scenario4 repeat the _2006_1 formulas key
                // for key. They are separate delegates, so editing a formula in one assessment
                // type's block leaves the other block as it is.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.RightHalf, EnumClassNotation.LR), (mh, mhd) => { return mh; });
                //NK
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.RightHalf, EnumClassNotation.AB), (mh, mhd) => { return mh; });
                //C
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.RightHalf, EnumClassNotation.Other), (mh, mhd) =>
                { return 0; });
                //*****
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.RightHalf, EnumClassNotation.LRRec), (mh, mhd) => { return 0; });

                // Under _2006_2, LR and AB both return mhd for Scenario4 RightHalf. For example,
                // mhd = 8 gives 8 whatever mh is.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.RightHalf, EnumClassNotation.LR), (mh, mhd) => mhd);
                //NK
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.RightHalf, EnumClassNotation.AB), (mh, mhd) => mhd);
                //C
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.RightHalf, EnumClassNotation.Other), (mh, mhd) =>
                { return 0; });
                //*****
                //*****
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.Ballast, EnumClassNotation.LRRec), (mh, mhd) =>
                { return 0; });
                //Original  0.0
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.Ballast, EnumClassNotation.LR), (mh, mhd) => { return mh; });

                // AB matches LR here by returning mh for Scenario2 Ballast. Other, in the next
                // entry, returns zero instead.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.Ballast, EnumClassNotation.AB), (mh, mhd) => { return mh; });
                //C
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.Ballast, EnumClassNotation.Other), (mh, mhd) => { return 0.0; });

                // Scenario4 Ballast under _2006_2 again returns zero for every notation, matching
                // the _2006_1 Ballast group.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.Ballast, EnumClassNotation.LRRec), (mh, mhd) => { return 0; });

                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.Ballast, EnumClassNotation.LR), (mh, mhd) => { return 0; });
                //NK
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.Ballast, EnumClassNotation.AB), (mh, mhd) => { return 0; });
                //C  - changed from 0.1*mh to 0.0 for D&D
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.Ballast, EnumClassNotation.Other), (mh, mhd) =>
                {
                    return 0.0;
                });
                //****2012 D


                //Note formula for the slammimg

                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.DryDock, EnumClassNotation.LRRec), (mh, mhd) => { return 0; });

                // The _2006_2 DryDock group matches the _2006_1 DryDock group entry for entry,
                // including the AB formula that mixes both inputs under Scenario4.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.DryDock, EnumClassNotation.LR), (mh, mhd) => mh);
                //NK
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.DryDock, EnumClassNotation.AB), (mh, mhd) => mh);
                //C
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario2, EnumLoadingCondition.DryDock, EnumClassNotation.Other), (mh, mhd) => { return 0; });
                //NK
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.DryDock, EnumClassNotation.LRRec), (mh, mhd) => { return 0; });

                // LR returns mhd alone, whereas the AB entry that follows adds 0.1 * mh. With mh =
                // 20 and mhd = 5, LR gives 5 and AB gives 5 + 2 = 7. This pair is the only key
                // group where the two inputs are combined.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.DryDock, EnumClassNotation.LR), (mh, mhd) => mhd);
                //NK
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.DryDock, EnumClassNotation.AB), (mh, mhd) => mhd + 0.1 * mh);

                // Other returns zero here. Under _2012_1 Scenario5 DryDock, by contrast, Other
                // follows LR and AB and returns mhd.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2, EnumDesignLoadScenario.Scenario4, EnumLoadingCondition.DryDock, EnumClassNotation.Other), (mh, mhd) => { return 0; });
                //*****



                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario1,
                                                 EnumLoadingCondition.DryDock,
                                                 EnumClassNotation.LRRec), (mh, mhd) => { return 0; });

                // For _2012_1, Other shares the formula of LR and AB rather than returning zero.
                // In Scenario1 all three return mh, and only LRRec gives zero.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario1,
                                                 EnumLoadingCondition.DryDock,
                                                 EnumClassNotation.LR), (mh, mhd) => mh);

                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario1,
                                                 EnumLoadingCondition.DryDock,
                                                 EnumClassNotation.AB), (mh, mhd) => mh);

                // Other returns mh here, so for _2012_1 Scenario1 DryDock, mh = 15 gives 15 for
                // every notation except LRRec.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario1,
                                                 EnumLoadingCondition.DryDock,
                                                 EnumClassNotation.Other), (mh, mhd) => mh);



                // RightHalf under Scenario1 uses exactly the DryDock formulas: LRRec gives zero,
                // and LR, AB and Other pass mh through.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario1,
                                                 EnumLoadingCondition.RightHalf,
														 EnumClassNotation.LRRec), (mh, mhd) => { return 0; });

                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario1,
                                                 EnumLoadingCondition.RightHalf,
                                                 EnumClassNotation.LR), (mh, mhd) => mh);

                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario1,
                                                 EnumLoadingCondition.RightHalf,
                                                 EnumClassNotation.AB), (mh, mhd) => mh);

                // This is the last Scenario1 entry for _2012_1. No Ballast key is added for
                // Scenario1 under this assessment type.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario1,
                                                 EnumLoadingCondition.RightHalf,
                                                 EnumClassNotation.Other), (mh, mhd) => mh);
                //Case of LR goes here also
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario5,
                                                 EnumLoadingCondition.DryDock,
                                                 EnumClassNotation.LR), (mh, mhd) => mhd);

                // Scenario5 switches the pass-through input from mh to mhd, and no Scenario5 entry
                // reads mh. With mh = 20 and mhd = 5, AB here gives 5.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario5,
                                                 EnumLoadingCondition.DryDock,
                                                 EnumClassNotation.AB), (mh, mhd) => mhd);

                // Other returns mhd like LR and AB, so for Scenario5 DryDock all three covered
                // notations give the same value.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario5,
                                                 EnumLoadingCondition.DryDock,
                                                 EnumClassNotation.Other), (mh, mhd) => mhd);


                // LRRec has a Scenario5 entry only for RightHalf. The DryDock and Ballast groups
                // under Scenario5 are added for LR, AB and Other alone.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario5,
                                                 EnumLoadingCondition.RightHalf,
                                                 EnumClassNotation.LRRec), (mh, mhd) => 0);         
                                                 
                                                 
                                                 
                // LR returns mhd for Scenario5 RightHalf, the same as its DryDock formula, so for
                // Scenario5 these two loading conditions differ only in the LRRec key.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario5,
                                                 EnumLoadingCondition.RightHalf,
                                                 EnumClassNotation.LR), (mh, mhd) => mhd);

                //NK
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario5,
                                                 EnumLoadingCondition.RightHalf,
                                                 EnumClassNotation.AB), (mh, mhd) =>
                                                 {
                                                     // This block body returns mhd, the same as the
                                                     // expression-bodied LR and Other entries beside it,
                                                     // so all three covered notations agree.
                                                     return mhd;
                                                 });
                //C
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario5,
                                                 EnumLoadingCondition.RightHalf,
                                                 EnumClassNotation.Other), (mh, mhd) => mhd);



                // Scenario5 Ballast returns zero for each notation it covers, in the same way as
                // Ballast under Scenario4 of the 2006 assessment types.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario5,
                                                 EnumLoadingCondition.Ballast,
                                                 EnumClassNotation.LR), (mh, mhd) => 0);

                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario5,
                                                 EnumLoadingCondition.Ballast,
                                                 EnumClassNotation.AB), (mh, mhd) => 0);
                // These three are the only Ballast keys for _2012_1. Scenario1 has DryDock and
                // RightHalf entries but none for Ballast.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2012_1,
                                                 EnumDesignLoadScenario.Scenario5,
                                                 EnumLoadingCondition.Ballast,
                                                 EnumClassNotation.Other), (mh, mhd) => 0);
                //**************************************************************************

               
                //**************************************************************************

                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2,
                                                 EnumDesignLoadScenario.Scenario3,
                                                 EnumLoadingCondition.DryDock,
                                                 EnumClassNotation.LR), (mh, mhd) => mh);

                // Scenario3 is added only under _2006_2, and it behaves like _2012_1 Scenario1.
                // LRRec gives zero, while LR, AB and Other pass mh through for DryDock and
                // RightHalf.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2,
                                                 EnumDesignLoadScenario.Scenario3,
                                                 EnumLoadingCondition.DryDock,
                                                 EnumClassNotation.LRRec), (mh, mhd) => 0);

                // AB returns mh for Scenario3 DryDock, so with mh = 9, LR, AB and Other all give
                // 9.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2,
                                                 EnumDesignLoadScenario.Scenario3,
                                                 EnumLoadingCondition.DryDock,
                                                 EnumClassNotation.AB), (mh, mhd) => mh);

                // Other returns mh under Scenario3, unlike Scenario2 and Scenario4 of the same
                // assessment type, where Other gives zero.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2,
                                                 EnumDesignLoadScenario.Scenario3,
                                                 EnumLoadingCondition.DryDock,
                                                 EnumClassNotation.Other), (mh, mhd) => mh);


                // RightHalf under Scenario3 repeats the DryDock formulas, starting with zero for
                // LRRec.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2,
                                                 EnumDesignLoadScenario.Scenario3,
                                                 EnumLoadingCondition.RightHalf,
                                                 EnumClassNotation.LRRec), (mh, mhd) => 0);

                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2,
                                                 EnumDesignLoadScenario.Scenario3,
                                                 EnumLoadingCondition.RightHalf,
                                                 EnumClassNotation.LR), (mh, mhd) => mh);

                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2,
                                                 EnumDesignLoadScenario.Scenario3,
                                                 EnumLoadingCondition.RightHalf,
                                                 EnumClassNotation.AB), (mh, mhd) => mh);

                // Other keeps the mh pass-through for Scenario3 RightHalf, the same as LR and AB.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2,
                                                 EnumDesignLoadScenario.Scenario3,
                                                 EnumLoadingCondition.RightHalf,
                                                 EnumClassNotation.Other), (mh, mhd) => mh);

                // Scenario3 Ballast zeroes LR, AB and Other and adds no LRRec key, so this Ballast
                // group holds three entries rather than four.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2,
                                                 EnumDesignLoadScenario.Scenario3,
                                                 EnumLoadingCondition.Ballast,
                                                 EnumClassNotation.LR), (mh, mhd) => 0);

                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2,
                                                 EnumDesignLoadScenario.Scenario3,
                                                 EnumLoadingCondition.Ballast,
                                                 EnumClassNotation.AB), (mh, mhd) => 0);

                // This is the final entry. A later call finds sm_mDecTable non-null and skips this
                // whole block, so no entry is added twice by this method.
                sm_mDecTable.TryAdd(Tuple.Create(AssessmentType._2006_2,
                                                 EnumDesignLoadScenario.Scenario3,
                                                 EnumLoadingCondition.Ballast,
                                                 EnumClassNotation.Other), (mh, mhd) => 0);
            }
        }
    }
}
