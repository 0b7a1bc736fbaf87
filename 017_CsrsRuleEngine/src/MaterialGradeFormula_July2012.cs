/*
 * Works out a required material grade for a structural member from its steel type, its plate
 * thickness and a position value xl. It does this through two static lookup tables that the static
 * constructor fills once. The first table maps a class string ("I", "II" or "III") and a steel
 * type to thickness bands, and each band yields a fixed grade. The second maps a strake type to xl
 * bands, and each band holds a delegate that reads whichever of sixteen inputs it needs. Most of
 * those delegates pick a class and ask the thickness table for a grade, and some raise the result
 * to a floor grade with Math.Max. The delegates run only when a caller looks up a grade, so both
 * tables are already filled by the time any delegate calls into the thickness table.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.NonRuleCalculationsModule;
using System;

namespace Csrs.RuleEngine
{
    
    /// <summary>
    /// class for material grade as per exhanged formula.
    /// </summary>
    public class MaterialGradeFormula_July2012
    {
        /// <summary>
        /// Fills the static thickness table. The null check makes any later call do nothing, so
        /// calling this again neither rebuilds the table nor adds bands. Six band lists are built,
        /// one for each class (I, II, III) and steel type (Normal, Higher), and each covers
        /// thicknesses from 0 up to 50 plus the shared epsilon. Normal steel bands yield grades
        /// among A, B, D and E, and Higher steel bands yield grades among AH, DH and EH.
        /// </summary>
        public static void InitMaterialGradeDecTable()
        {
            if (sm_materialGradeDecTable == null)
            {
                // Tuple<string, SteelType> compares by value. That is what lets
                // CalcMaterialGradeOnThickness build a fresh Tuple from the same class and type
                // and still match the key stored here.
                sm_materialGradeDecTable = new ConcurrentDecisionTable<Tuple<string, SteelType>, RangeExpressionTable<double, MaterialGradeDelegate>>();

                RangeExpressionTable<double, MaterialGradeDelegate> materialGradeI_normal = new RangeExpressionTable<double, MaterialGradeDelegate>();
                // Each band's upper edge equals the next band's lower edge, since both are the
                // round limit plus the same epsilon, so the bands join without a gap. Worked for
                // class I Normal: t 25 lies in the 0 to 30 band and gives GradeA, t 35 gives
                // GradeB, and t 45 gives GradeD.
                materialGradeI_normal.AddRangeValueToTable(0d, 30d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeA; });
                materialGradeI_normal.AddRangeValueToTable(30d + CGD.sm_rangeExpTableEpsilon, 40d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeB; });
                materialGradeI_normal.AddRangeValueToTable(40d + CGD.sm_rangeExpTableEpsilon, 50d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeD; });
                // Each band list goes in under its own class and steel key. A class string other
                // than "I", "II" or "III" has no entry, and CalcMaterialGradeOnThickness answers
                // such a string with its zero value.
                sm_materialGradeDecTable.TryAdd(
                    new Tuple<string, SteelType>("I", SteelType.Normal),
                    materialGradeI_normal
                );

                RangeExpressionTable<double, MaterialGradeDelegate> materialGradeI_high = new RangeExpressionTable<double, MaterialGradeDelegate>();
                materialGradeI_high.AddRangeValueToTable(0d, 40d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeAH; });
                materialGradeI_high.AddRangeValueToTable(40d + CGD.sm_rangeExpTableEpsilon, 50d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeDH; });
                sm_materialGradeDecTable.TryAdd(
                    new Tuple<string, SteelType>("I", SteelType.Higher),
                    materialGradeI_high
                );

                //Material Class II
                RangeExpressionTable<double, MaterialGradeDelegate> materialGradeII_normal = new RangeExpressionTable<double, MaterialGradeDelegate>();
                // Class II steps up at smaller thicknesses than class I (20, 25 and 40 instead of
                // 30 and 40) and adds a fourth band that gives GradeE. Example: t 22 gives GradeB
                // in class II but GradeA in class I.
                materialGradeII_normal.AddRangeValueToTable(0d, 20d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeA; });
                materialGradeII_normal.AddRangeValueToTable(20d + CGD.sm_rangeExpTableEpsilon, 25d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeB; });
                materialGradeII_normal.AddRangeValueToTable(25d + CGD.sm_rangeExpTableEpsilon, 40d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeD; });
                materialGradeII_normal.AddRangeValueToTable(40d + CGD.sm_rangeExpTableEpsilon, 50d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeE; });
                sm_materialGradeDecTable.TryAdd(
                    new Tuple<string, SteelType>("II", SteelType.Normal),
                    materialGradeII_normal
                );

                // For class II Higher steel, t 30 falls in the 25 to 40 band and gives GradeDH,
                // whereas class I Higher steel gives GradeAH for the same thickness.
                RangeExpressionTable<double, MaterialGradeDelegate> materialGradeII_high = new RangeExpressionTable<double, MaterialGradeDelegate>();
                materialGradeII_high.AddRangeValueToTable(0d, 25d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeAH; });
                materialGradeII_high.AddRangeValueToTable(25d + CGD.sm_rangeExpTableEpsilon, 40d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeDH; });
                materialGradeII_high.AddRangeValueToTable(40d + CGD.sm_rangeExpTableEpsilon, 50d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeEH; });
                sm_materialGradeDecTable.TryAdd(
                    new Tuple<string, SteelType>("II", SteelType.Higher),
                    materialGradeII_high
                );

                //Material Class III
                RangeExpressionTable<double, MaterialGradeDelegate> materialGradeIII_normal = new RangeExpressionTable<double, MaterialGradeDelegate>();
                // Class III has the lowest limits of the three classes (15, 20 and 30), so the
                // same plate reaches a higher band sooner. For Normal steel, t 18 gives GradeB, t
                // 25 gives GradeD and t 35 gives GradeE.
                materialGradeIII_normal.AddRangeValueToTable(0d, 15d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeA; });
                materialGradeIII_normal.AddRangeValueToTable(15d + CGD.sm_rangeExpTableEpsilon, 20d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeB; });
                materialGradeIII_normal.AddRangeValueToTable(20d + CGD.sm_rangeExpTableEpsilon, 30d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeD; });
                materialGradeIII_normal.AddRangeValueToTable(30d + CGD.sm_rangeExpTableEpsilon, 50d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeE; });
                sm_materialGradeDecTable.TryAdd(
                    new Tuple<string, SteelType>("III", SteelType.Normal),
                    materialGradeIII_normal
                );

                // For class III Higher steel, t 15 gives GradeAH, t 25 gives GradeDH and t 35
                // gives GradeEH.
                RangeExpressionTable<double, MaterialGradeDelegate> materialGradeIII_high = new RangeExpressionTable<double, MaterialGradeDelegate>();
                materialGradeIII_high.AddRangeValueToTable(0d, 20d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeAH; });
                materialGradeIII_high.AddRangeValueToTable(20d + CGD.sm_rangeExpTableEpsilon, 30d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeDH; });
                materialGradeIII_high.AddRangeValueToTable(30d + CGD.sm_rangeExpTableEpsilon, 50d + CGD.sm_rangeExpTableEpsilon, () => { return MaterialGrade.GradeEH; });
                sm_materialGradeDecTable.TryAdd(
                    new Tuple<string, SteelType>("III", SteelType.Higher),
                    materialGradeIII_high
                );
            }
        }

        /// <summary>
        /// Initialize xlrange grade based decision table.
        /// </summary>
        public static void InitXlRangeGradeDectable()
        {
            // Builds the xl table only when it does not exist yet. Each band list splits xl into
            // pieces that end at 1 plus the epsilon, and each piece holds a delegate taking all
            // sixteen inputs. Inputs a band does not read carry dummy names. Lambda parameters
            // bind by position, not by name, so each lambda's parameter order decides which caller
            // value it actually reads.
            if (sm_XLRangeDecTable == null)
            {
                sm_XLRangeDecTable = new ConcurrentDecisionTable<StrakeTypes, RangeExpressionTable<double, IntermediateXLRangeDelegate>>();
                //Area of Deck Plating including Deck Stringer Plate and Covered Skin Plating,
                //Deck Structures within 0.4L Amidships

                RangeExpressionTable<double, IntermediateXLRangeDelegate> xlRangeGrade_1_10 = new RangeExpressionTable<double, IntermediateXLRangeDelegate>();
                // The first band in every xl list starts at the epsilon rather than at 0. In this
                // list the two outer bands always give the base grade for the steel type (GradeA
                // or GradeAH), and only the middle band depends on thickness.
                xlRangeGrade_1_10.AddRangeValueToTable(CGD.sm_rangeExpTableEpsilon, 0.3d, delegate (SteelType type, double t, double dummy1,
                    double dummy2, bool dummy3, bool dummy4, bool dummy5, double dummy6, double dummy7, 
                    double dummy8, double dummy9, bool dummy10, bool dummy11, bool dummy12, bool dummy13,
                    bool dummy14)
                {
                    return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });
                xlRangeGrade_1_10.AddRangeValueToTable(0.3d, 0.7d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double dummy1,
                    double dummy2, bool dummy3, bool dummy4, bool dummy5, double dummy6, double dummy7,
                    double dummy8, double dummy9, bool dummy10, bool dummy11, bool dummy12, bool dummy13,
                    bool dummy14)
                {
                    // The middle band uses class II. A Normal plate with t 22 at xl 0.5 therefore
                    // gets GradeB, while the same plate at xl 0.2 gets GradeA.
                    string @class = "II";
                    return CalcMaterialGradeOnThickness(@class, type, t);
                });
                xlRangeGrade_1_10.AddRangeValueToTable(0.7d + CGD.sm_rangeExpTableEpsilon, 1d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double dummy1,
                    double dummy2, bool dummy3, bool dummy4, bool dummy5, double dummy6, double dummy7,
                    double dummy8, double dummy9, bool dummy10, bool dummy11, bool dummy12, bool dummy13,
                    bool dummy14)
                {
                    return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });

                // DeckStringer and CoveringShell share this one list object, so editing the list
                // changes the result for both strake types.
                sm_XLRangeDecTable.TryAdd(StrakeTypes.DeckStringer, xlRangeGrade_1_10);
                sm_XLRangeDecTable.TryAdd(StrakeTypes.CoveringShell, xlRangeGrade_1_10);

                //Structures outside 0.4L Amidships
                RangeExpressionTable<double, IntermediateXLRangeDelegate> xlRangeGrade_1_12 = new RangeExpressionTable<double, IntermediateXLRangeDelegate>();
                // The band layout matches the list above, but the middle band uses class II only
                // when the thirteenth input is true. This lambda names that input
                // uprmostslopedstrk, and the caller fills that slot with uprmoststrkontopwngtnk.
                xlRangeGrade_1_12.AddRangeValueToTable(CGD.sm_rangeExpTableEpsilon, 0.3d, delegate (SteelType type, double t, double dummy1,
                    double dummy2, bool dummy3, bool dummy4, bool dummy5, double dummy6, double dummy7,
                    double dummy8, double dummy9, bool dummy10, bool uprmostslopedstrk, bool dummy11, bool dummy12, bool dummy13)
                {
                    return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });
                xlRangeGrade_1_12.AddRangeValueToTable(0.3d, 0.7d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double dummy1,
                    double dummy2, bool dummy3, bool dummy4, bool dummy5, double dummy6, double dummy7,
                    double dummy8, double dummy9, bool dummy10, bool uprmostslopedstrk, bool dummy11, bool dummy12, bool dummy13)
                {
                    // Example at xl 0.5 with Normal steel and t 22: a true flag gives class II and
                    // therefore GradeB, and a false flag gives the base grade, GradeA.
                    if (uprmostslopedstrk)
                    {
                        string @class = "II";
                        return CalcMaterialGradeOnThickness(@class, type, t);
                    }
                    else
                    {
                        return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                    }
                });
                xlRangeGrade_1_12.AddRangeValueToTable(0.7d + CGD.sm_rangeExpTableEpsilon, 1d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double dummy1,
                    double dummy2, bool dummy3, bool dummy4, bool dummy5, double dummy6, double dummy7,
                    double dummy8, double dummy9, bool dummy10, bool uprmostslopedstrk, bool dummy11, bool dummy12, bool dummy13)
                {
                    return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });

                // This list serves ForecastleDeck here. Further down it also serves
                // TopWingTankUppermostSlopedStrake, the strake type whose flag matches the
                // thirteenth slot this list reads.
                sm_XLRangeDecTable.TryAdd(StrakeTypes.ForecastleDeck, xlRangeGrade_1_12);

                //Area of Deck Plating outside 0.4L Amidships Single Hull Bottom
                RangeExpressionTable<double, IntermediateXLRangeDelegate> xlRangeGrade_1_13 = new RangeExpressionTable<double, IntermediateXLRangeDelegate>();
                xlRangeGrade_1_13.AddRangeValueToTable(CGD.sm_rangeExpTableEpsilon, 0.2d, delegate (SteelType type, double t, double dummy1,
                    double dummy2, bool dummy3, bool dummy4, bool dummy5, double dummy6, double dummy7,
                    double dummy8, double dummy9, bool dummy10, bool dummy11, bool dummy12, bool dummy13,
                    bool isSheerStrakeAttachedToMdk)
                {
                    if (isSheerStrakeAttachedToMdk)
                    {
                        string @class = "I";
                        return CalcMaterialGradeOnThickness(@class, type, t);
                    }
                    else
                        return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });
                xlRangeGrade_1_13.AddRangeValueToTable(0.2d, 0.3d, delegate (SteelType type, double t, double dummy1,
                    double dummy2, bool dummy3, bool dummy4, bool dummy5, double dummy6, double dummy7,
                    double dummy8, double dummy9, bool dummy10, bool dummy11, bool dummy12, bool dummy13,
                    bool isSheerStrakeAttachedToMdk)
                {
                    if (isSheerStrakeAttachedToMdk)
                    {
                        string @class = "II";
                        return CalcMaterialGradeOnThickness(@class, type, t);
                    }
                    else
                        return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });
                // This middle band is the only band in this list that reads l, the third input.
                // The other bands in the list leave that slot named dummy1.
                xlRangeGrade_1_13.AddRangeValueToTable(0.3d, 0.7d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double dummy1, bool dummy3, bool dummy4, bool dummy5, double dummy6, double dummy7,
                    double dummy8, double dummy9, bool dummy10, bool dummy11, bool dummy12, bool dummy13,
                    bool isSheerStrakeAttachedToMdk)
                {
                    if (isSheerStrakeAttachedToMdk)
                    {
                        string @class = "III";
                        int grade = 0;
                        // For l above 250, the class III grade is compared with GradeE or GradeEH,
                        // and the one with the larger enum value is kept. Example with Normal
                        // steel and t 12: class III gives GradeA. With l 260 the result is the
                        // larger-valued of GradeA and GradeE, and with l 200 it is GradeA
                        // unchanged.
                        if (l > 250)
                        {
                            MaterialGrade thirdClassGrade = CalcMaterialGradeOnThickness(@class, type, t);
                            MaterialGrade fifthClassGrade = type == SteelType.Normal ? MaterialGrade.GradeE : MaterialGrade.GradeEH;
                            // Convert.ToInt32 on an enum gives its underlying integer, so this
                            // ranks grades by the values declared in MaterialGrade. The cast
                            // further down turns the winning integer back into a grade.
                            grade = Math.Max(Convert.ToInt32(thirdClassGrade), Convert.ToInt32(fifthClassGrade));
                        }
                        else
                            grade = Convert.ToInt32(CalcMaterialGradeOnThickness(@class, type, t));

                        return (MaterialGrade)grade;
                    }
                    else
                        return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });
                xlRangeGrade_1_13.AddRangeValueToTable(0.7d + CGD.sm_rangeExpTableEpsilon, 0.8d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double dummy1,
                    double dummy2, bool dummy3, bool dummy4, bool dummy5, double dummy6, double dummy7,
                    double dummy8, double dummy9, bool dummy10, bool dummy11, bool dummy12, bool dummy13,
                    bool isSheerStrakeAttachedToMdk)
                {
                    if (isSheerStrakeAttachedToMdk)
                    {
                        string @class = "II";
                        return CalcMaterialGradeOnThickness(@class, type, t);
                    }
                    else
                        return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });
                xlRangeGrade_1_13.AddRangeValueToTable(0.8d + CGD.sm_rangeExpTableEpsilon, 1d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double dummy1,
                    double dummy2, bool dummy3, bool dummy4, bool dummy5, double dummy6, double dummy7,
                    double dummy8, double dummy9, bool dummy10, bool dummy11, bool dummy12, bool dummy13,
                    bool isSheerStrakeAttachedToMdk)
                {
                    if (isSheerStrakeAttachedToMdk)
                    {
                        string @class = "I";
                        return CalcMaterialGradeOnThickness(@class, type, t);
                    }
                    else
                        return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });

                // SheerStrake and SSofOpenPSO share this list, so both read the same
                // sixteenth-slot flag.
                sm_XLRangeDecTable.TryAdd(StrakeTypes.SheerStrake, xlRangeGrade_1_13);
                sm_XLRangeDecTable.TryAdd(StrakeTypes.SSofOpenPSO, xlRangeGrade_1_13);

                //Structures outside 0.4L Amidships Single Hull Bottom
                RangeExpressionTable<double, IntermediateXLRangeDelegate> xlRangeGrade_1_15 = new RangeExpressionTable<double, IntermediateXLRangeDelegate>();
                // Each band in this list compares coaminglength with 0.15 times l. Only a longer
                // coaming uses the thickness grade, and that grade is then compared with GradeD or
                // GradeDH. Example with l 200, where the limit is 30: a coaming of 35 with Normal
                // steel, t 10 and xl 0.1 gives the larger-valued of class I's GradeA and GradeD. A
                // coaming of exactly 30 is not greater than the limit, so it gives GradeA.
                xlRangeGrade_1_15.AddRangeValueToTable(CGD.sm_rangeExpTableEpsilon, 0.2d, delegate (SteelType type, double t, double l,
                    double coaminglength, bool dummy1, bool dummy2, bool dummy3, double dummy4, double dummy5,
                    double dummy6, double dummy7, bool dummy8, bool dummy9, bool dummy10, bool dummy11,
                    bool dummy12)
                {
                    int requiredGrade = 0;
                    MaterialGrade numPepSteelTypeMultipliedGrade = type == SteelType.Normal ? MaterialGrade.GradeD : MaterialGrade.GradeDH;
                    if (coaminglength > (0.15 * l))
                    {
                        string @class = "I";
                        requiredGrade = Math.Max((int)CalcMaterialGradeOnThickness(@class, type, t), (int)numPepSteelTypeMultipliedGrade);
                        return (MaterialGrade)requiredGrade;
                    }
                    else
                        return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });
                xlRangeGrade_1_15.AddRangeValueToTable(0.2d, 0.3d, delegate (SteelType type, double t, double l,
                    double coaminglength, bool dummy1, bool dummy2, bool dummy3, double dummy4, double dummy5,
                    double dummy6, double dummy7, bool dummy8, bool dummy9, bool dummy10, bool dummy11,
                    bool dummy12)
                {
                    int requiredGrade = 0;
                    MaterialGrade numPepSteelTypeMultipliedGrade = type == SteelType.Normal ? MaterialGrade.GradeD : MaterialGrade.GradeDH;
                    if (coaminglength > (0.15 * l))
                    {
                        string @class = "II";
                        requiredGrade = Math.Max((int)CalcMaterialGradeOnThickness(@class, type, t), (int)numPepSteelTypeMultipliedGrade);
                        return (MaterialGrade)requiredGrade;
                    }
                    else
                        return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });
                xlRangeGrade_1_15.AddRangeValueToTable(0.3d, 0.7d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double coaminglength, bool dummy1, bool dummy2, bool dummy3, double dummy4, double dummy5,
                    double dummy6, double dummy7, bool dummy8, bool dummy9, bool dummy10, bool dummy11,
                    bool dummy12)
                {
                    int requiredGrade = 0;
                    MaterialGrade numPepSteelTypeMultipliedGrade = type == SteelType.Normal ? MaterialGrade.GradeD : MaterialGrade.GradeDH;
                    if (coaminglength > (0.15 * l))
                    {
                        string @class = "III";
                        requiredGrade = Math.Max((int)CalcMaterialGradeOnThickness(@class, type, t), (int)numPepSteelTypeMultipliedGrade);
                        return (MaterialGrade)requiredGrade;
                    }
                    else
                        return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });
                xlRangeGrade_1_15.AddRangeValueToTable(0.7d + CGD.sm_rangeExpTableEpsilon, 0.8d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double coaminglength, bool dummy1, bool dummy2, bool dummy3, double dummy4, double dummy5,
                    double dummy6, double dummy7, bool dummy8, bool dummy9, bool dummy10, bool dummy11,
                    bool dummy12)
                {
                    int requiredGrade = 0;
                    MaterialGrade numPepSteelTypeMultipliedGrade = type == SteelType.Normal ? MaterialGrade.GradeD : MaterialGrade.GradeDH;
                    if (coaminglength > (0.15 * l))
                    {
                        string @class = "II";
                        requiredGrade = Math.Max((int)CalcMaterialGradeOnThickness(@class, type, t), (int)numPepSteelTypeMultipliedGrade);
                        return (MaterialGrade)requiredGrade;
                    }
                    else
                        return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });
                xlRangeGrade_1_15.AddRangeValueToTable(0.8d + CGD.sm_rangeExpTableEpsilon, 1d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double coaminglength, bool dummy1, bool dummy2, bool dummy3, double dummy4, double dummy5,
                    double dummy6, double dummy7, bool dummy8, bool dummy9, bool dummy10, bool dummy11,
                    bool dummy12)
                {
                    int requiredGrade = 0;
                    MaterialGrade numPepSteelTypeMultipliedGrade = type == SteelType.Normal ? MaterialGrade.GradeD : MaterialGrade.GradeDH;
                    if (coaminglength > (0.15 * l))
                    {
                        string @class = "I";
                        requiredGrade = Math.Max((int)CalcMaterialGradeOnThickness(@class, type, t), (int)numPepSteelTypeMultipliedGrade);
                        return (MaterialGrade)requiredGrade;
                    }
                    else
                        return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });

                // Only ForecastleDeckStrake maps to this list.
                sm_XLRangeDecTable.TryAdd(StrakeTypes.ForecastleDeckStrake, xlRangeGrade_1_15);

                //Area of Bottom/innerbotom/Hopper tank plating cincluding Keel Plate outside 0.4L Amidships
                RangeExpressionTable<double, IntermediateXLRangeDelegate> xlRangeGrade_1_16_1 = new RangeExpressionTable<double, IntermediateXLRangeDelegate>();
                xlRangeGrade_1_16_1.AddRangeValueToTable(CGD.sm_rangeExpTableEpsilon, 0.2d, delegate (SteelType type, double t, double l,
                   double dummy1, bool doublebottom, bool dummy2, bool dummy3, double dummy4, double dummy5,
                   double dummy6, double dummy7, bool dummy8, bool dummy9, bool dummy10, bool dummy11,
                   bool dummy12)
                {
                    string @class = "I";
                    return CalcMaterialGradeOnThickness(@class, type, t);
                });
                xlRangeGrade_1_16_1.AddRangeValueToTable(0.2d, 0.3d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double dummy1, bool doublebottom, bool dummy2, bool dummy3, double dummy4, double dummy5,
                    double dummy6, double dummy7, bool dummy8, bool dummy9, bool dummy10, bool dummy11,
                    bool dummy12)
                {
                    string @class = "II";
                    return CalcMaterialGradeOnThickness(@class, type, t);
                });
                xlRangeGrade_1_16_1.AddRangeValueToTable(0.3d + CGD.sm_rangeExpTableEpsilon, 0.7d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double dummy1, bool doublebottom, bool dummy2, bool dummy3, double dummy4, double dummy5,
                    double dummy6, double dummy7, bool dummy8, bool dummy9, bool dummy10, bool dummy11,
                    bool dummy12)
                {
                    MaterialGrade grade;
                    // The cases are tried in order. If l is below 150 and doublebottom is true,
                    // class II is used. Otherwise, if l is above 250, class III is used with a D
                    // floor. Anything else, including l from 150 to 250, falls to class III alone.
                    // Example with Normal steel and t 22 at l 120: with a double bottom the result
                    // is GradeB (class II), and without one it is GradeD (class III).
                    if (l < 150 & doublebottom)
                    {
                        string @class = "II";
                        grade = CalcMaterialGradeOnThickness(@class, type, t);
                    }
                    else if (l > 250)
                    {
                        string @class = "III";
                        grade = CalcMaterialGradeOnThickness(@class, type, t);
                        MaterialGrade fifthClassGrade = type == SteelType.Normal ? MaterialGrade.GradeD : MaterialGrade.GradeDH;
                        // Example with l 300, Normal steel and t 10: class III gives GradeA, and
                        // the result is whichever of GradeA and GradeD has the larger enum value.
                        grade = (MaterialGrade)Math.Max(Convert.ToInt32(grade), Convert.ToInt32(fifthClassGrade));
                    }
                    else
                    {
                        string @class = "III";
                        grade = CalcMaterialGradeOnThickness(@class, type, t);
                    }
                    return grade;
                });
                xlRangeGrade_1_16_1.AddRangeValueToTable(0.7d + CGD.sm_rangeExpTableEpsilon, 0.8d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double dummy1, bool doublebottom, bool dummy2, bool dummy3, double dummy4, double dummy5,
                    double dummy6, double dummy7, bool dummy8, bool dummy9, bool dummy10, bool dummy11,
                    bool dummy12)
                {
                    string @class = "II";
                    return CalcMaterialGradeOnThickness(@class, type, t);
                });
                xlRangeGrade_1_16_1.AddRangeValueToTable(0.8d + CGD.sm_rangeExpTableEpsilon, 1d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double dummy1, bool doublebottom, bool dummy2, bool dummy3, double dummy4, double dummy5,
                    double dummy6, double dummy7, bool dummy8, bool dummy9, bool dummy10, bool dummy11,
                    bool dummy12)
                {
                    string @class = "I";
                    return CalcMaterialGradeOnThickness(@class, type, t);
                });

                sm_XLRangeDecTable.TryAdd(StrakeTypes.Bottom, xlRangeGrade_1_16_1);

                //Area of Bottom/innerbotom/Hopper tank plating cincluding Keel Plate outside 0.4L Amidships
                RangeExpressionTable<double, IntermediateXLRangeDelegate> xlRangeGrade_1_16_2 = new RangeExpressionTable<double, IntermediateXLRangeDelegate>();
                xlRangeGrade_1_16_2.AddRangeValueToTable(CGD.sm_rangeExpTableEpsilon, 0.3d, delegate (SteelType type, double t, double l,
                    double dumm1, bool dummy2, bool skinBC, bool singlesidestrake, double minsideshelstrkpt, double maxsideshellstrkpt,
                    double lsf, double zint, bool dummy3, bool dummy4, bool dummy5, bool dummy6,
                    bool dummy7)
                {
                    // requiredGrade is held as an int so it can be compared directly with the int
                    // the single-side helper returns.
                    int requiredGrade = Convert.ToInt32(type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH);

                    if (l > 150)
                    {
                        int materialGradeIrrSingleSideSkinBC = CalcMaterialGradeForSingleSideSkinBulkCarrier(type, skinBC,
                            singlesidestrake, minsideshelstrkpt, maxsideshellstrkpt, lsf, zint);

                        requiredGrade = Math.Max(requiredGrade, materialGradeIrrSingleSideSkinBC);
                    }
                    return (MaterialGrade)requiredGrade;
                });

                xlRangeGrade_1_16_2.AddRangeValueToTable(0.3d, 0.7d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double dumm1, bool dummy2, bool skinBC, bool singlesidestrake, double minsideshelstrkpt, double maxsideshellstrkpt,
                    double lsf, double zint, bool dummy3, bool dummy4, bool dummy5, bool dummy6,
                    bool dummy7)
                {
                    string @class = "I";
                    int requiredGrade = Convert.ToInt32(CalcMaterialGradeOnThickness(@class, type, t));

                    if (l > 150)
                    {
                        int materialGradeIrrSingleSideSkinBC = CalcMaterialGradeForSingleSideSkinBulkCarrier(type, skinBC,
                            singlesidestrake, minsideshelstrkpt, maxsideshellstrkpt, lsf, zint);

                        requiredGrade = Math.Max(requiredGrade, materialGradeIrrSingleSideSkinBC);
                    }
                    return (MaterialGrade)requiredGrade;
                });

                xlRangeGrade_1_16_2.AddRangeValueToTable(0.7d + CGD.sm_rangeExpTableEpsilon, 1d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double dumm1, bool dummy2, bool skinBC, bool singlesidestrake, double minsideshelstrkpt, double maxsideshellstrkpt,
                    double lsf, double zint, bool dummy3, bool dummy4, bool dummy5, bool dummy6,
                    bool dummy7)
                {
                    int requiredGrade = Convert.ToInt32(type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH);

                    if (l > 150)
                    {
                        int materialGradeIrrSingleSideSkinBC = CalcMaterialGradeForSingleSideSkinBulkCarrier(type, skinBC,
                            singlesidestrake, minsideshelstrkpt, maxsideshellstrkpt, lsf, zint);


                        requiredGrade = Math.Max(requiredGrade, materialGradeIrrSingleSideSkinBC);
                    }
                    return (MaterialGrade)requiredGrade;
                });

                // Only TopTanksideAdjacentToBilgeHopperSheer maps to this list.
                sm_XLRangeDecTable.TryAdd(StrakeTypes.TopTanksideAdjacentToBilgeHopperSheer, xlRangeGrade_1_16_2);

                //Area of Bottom/innerbotom/Hopper tank plating cincluding Keel Plate outside 0.4L Amidships
                RangeExpressionTable<double, IntermediateXLRangeDelegate> xlRangeGrade_1_16_3 = new RangeExpressionTable<double, IntermediateXLRangeDelegate>();
                xlRangeGrade_1_16_3.AddRangeValueToTable(CGD.sm_rangeExpTableEpsilon, 0.2d, delegate (SteelType type, double t, double l,
                    double dumm1, bool dummy2, bool skinBC, bool singlesidestrake, double minsideshelstrkpt, double maxsideshellstrkpt,
                    double lsf, double zint, bool dummy3, bool dummy4, bool strngrpltstrk_in_SD, bool deckstrkinwayofLBH,
                    bool dummy5)
                {
                    if (strngrpltstrk_in_SD || deckstrkinwayofLBH)
                    {
                        string @class = "I";
                        return CalcMaterialGradeOnThickness(@class, type, t);
                    }
                    else
                        return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });

                xlRangeGrade_1_16_3.AddRangeValueToTable(0.2d, 0.3d, delegate (SteelType type, double t, double l,
                    double dumm1, bool dummy2, bool skinBC, bool singlesidestrake, double minsideshelstrkpt, double maxsideshellstrkpt,
                    double lsf, double zint, bool dummy3, bool dummy4, bool strngrpltstrk_in_SD, bool deckstrkinwayofLBH,
                    bool dummy5)
                {
                    if (strngrpltstrk_in_SD || deckstrkinwayofLBH)
                    {
                        string @class = "II";
                        return CalcMaterialGradeOnThickness(@class, type, t);
                    }
                    else
                        return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });

                xlRangeGrade_1_16_3.AddRangeValueToTable(0.3d, 0.7d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double dumm1, bool dummy2, bool skinBC, bool singlesidestrake, double minsideshelstrkpt, double maxsideshellstrkpt,
                    double lsf, double zint, bool dummy3, bool dummy4, bool strngrpltstrk_in_SD, bool deckstrkinwayofLBH,
                    bool dummy5)
                {
                    MaterialGrade grade;
                    // The middle band ranks the flags: strngrpltstrk_in_SD wins over
                    // deckstrkinwayofLBH when both are set. With neither flag set, this band still
                    // returns a class II thickness grade rather than the base grade.
                    if (strngrpltstrk_in_SD)
                    {
                        MaterialGrade fifthClassGrade = type == SteelType.Normal ? MaterialGrade.GradeE : MaterialGrade.GradeEH;
                        string @class = "III";
                        MaterialGrade thirdClassGrade = CalcMaterialGradeOnThickness(@class, type, t);

                        // For l above 250, the class III grade is compared with GradeE or GradeEH
                        // and the larger enum value is kept. At l of 250 or less, the class III
                        // grade is returned as it is. Example with Normal steel and t 25: class
                        // III gives GradeD, so at l 260 the result is the larger-valued of GradeD
                        // and GradeE.
                        grade = l > 250 ? (MaterialGrade)Math.Max((int)thirdClassGrade, (int)fifthClassGrade) : thirdClassGrade;
                    }
                    else if (deckstrkinwayofLBH)
                    {
                        string @class = "III";
                        grade = CalcMaterialGradeOnThickness(@class, type, t);
                    }
                    else
                    {
                        string @class = "II";
                        grade = CalcMaterialGradeOnThickness(@class, type, t);
                    }
                    return grade;
                });

                xlRangeGrade_1_16_3.AddRangeValueToTable(0.7d + CGD.sm_rangeExpTableEpsilon, 0.8d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double dumm1, bool dummy2, bool skinBC, bool singlesidestrake, double minsideshelstrkpt, double maxsideshellstrkpt,
                    double lsf, double zint, bool dummy3, bool dummy4, bool strngrpltstrk_in_SD, bool deckstrkinwayofLBH,
                    bool dummy5)
                {
                    if (strngrpltstrk_in_SD || deckstrkinwayofLBH)
                    {
                        string @class = "II";
                        return CalcMaterialGradeOnThickness(@class, type, t);
                    }
                    else
                        return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });

                xlRangeGrade_1_16_3.AddRangeValueToTable(0.8d, 1d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double dumm1, bool dummy2, bool skinBC, bool singlesidestrake, double minsideshelstrkpt, double maxsideshellstrkpt,
                    double lsf, double zint, bool dummy3, bool dummy4, bool strngrpltstrk_in_SD, bool deckstrkinwayofLBH,
                    bool dummy5)
                {
                    if (strngrpltstrk_in_SD || deckstrkinwayofLBH)
                    {
                        string @class = "I";
                        return CalcMaterialGradeOnThickness(@class, type, t);
                    }
                    else
                        return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });

                // Only TopTanksideAdjacentToSkin maps to this list.
                sm_XLRangeDecTable.TryAdd(StrakeTypes.TopTanksideAdjacentToSkin, xlRangeGrade_1_16_3);

                //Structures outside 0.4L Amidships Single Hull Bottom
                RangeExpressionTable<double, IntermediateXLRangeDelegate> xlRangeGrade_1_17 = new RangeExpressionTable<double, IntermediateXLRangeDelegate>();
                xlRangeGrade_1_17.AddRangeValueToTable(CGD.sm_rangeExpTableEpsilon, 0.3d, delegate (SteelType type, double t, double dummy1,
                    double dummy2, bool dummy3, bool dummy4, bool dummy5, double dummy6, double dummy7,
                    double dummy8, double dummy9, bool dummy10, bool dummy11, bool dummy12, bool dummy13,
                    bool dummy14)
                {
                    return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });
                xlRangeGrade_1_17.AddRangeValueToTable(0.3d, 0.7d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double dummy1,
                    double dummy2, bool dummy3, bool dummy4, bool dummy5, double dummy6, double dummy7,
                    double dummy8, double dummy9, bool dummy10, bool dummy11, bool dummy12, bool dummy13,
                    bool dummy14)
                {
                    string @class = "I";
                    return CalcMaterialGradeOnThickness(@class, type, t);
                });
                xlRangeGrade_1_17.AddRangeValueToTable(0.7d + CGD.sm_rangeExpTableEpsilon, 1d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double dummy1,
                    double dummy2, bool dummy3, bool dummy4, bool dummy5, double dummy6, double dummy7,
                    double dummy8, double dummy9, bool dummy10, bool dummy11, bool dummy12, bool dummy13,
                    bool dummy14)
                {
                    return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });

                sm_XLRangeDecTable.TryAdd(StrakeTypes.SSofOpenPSObeyond, xlRangeGrade_1_17);

                //Structures Everywhere
                RangeExpressionTable<double, IntermediateXLRangeDelegate> xlRangeGrade_1_18 = new RangeExpressionTable<double, IntermediateXLRangeDelegate>();
                // The middle band reads the twelfth input, which this lambda names uppermoststrake
                // and the caller fills from uprmoststrkonlngBH; when it is true, class II is used
                // instead of class I. The outer bands give the base grade.
                xlRangeGrade_1_18.AddRangeValueToTable(CGD.sm_rangeExpTableEpsilon, 0.3d, delegate (SteelType type, double t, double l,
                    double dumm1, bool dummy2, bool skinBC, bool singlesidestrake, double dummy3, double dummy4,
                    double lsf, double zint, bool uppermoststrake, bool dummy5, bool dummy6, bool dummy7,
                    bool dummy8)
                {
                    return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });
                xlRangeGrade_1_18.AddRangeValueToTable(0.3d, 0.7d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double dummy1, bool dummy2, bool skinBC, bool singlesidestrake, double dummy4, double dummy5,
                    double lsf, double zint, bool uppermoststrake, bool dummy3, bool dummy6, bool dummy7,
                    bool dummy8)
                {
                    if (uppermoststrake)
                    {
                        string @class = "II";
                        return CalcMaterialGradeOnThickness(@class, type, t);
                    }
                    else
                    {
                        string @class = "I";
                        return CalcMaterialGradeOnThickness(@class, type, t);
                    }
                });
                xlRangeGrade_1_18.AddRangeValueToTable(0.7d + CGD.sm_rangeExpTableEpsilon, 1d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double dummy1, bool dummy2, bool skinBC, bool singlesidestrake, double dummy4, double dummy5,
                    double lsf, double zint, bool uppermoststrake, bool dummy3, bool dummy6, bool dummy7,
                    bool dummy8)
                {
                    return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });

                // Both strake types registered with this list read the same twelfth-slot flag.
                sm_XLRangeDecTable.TryAdd(StrakeTypes.UppermostContinuousStrengthDeck, xlRangeGrade_1_18);
                sm_XLRangeDecTable.TryAdd(StrakeTypes.LongitudinalBulkheadUppermostStrake, xlRangeGrade_1_18);
                // This reuses the ForecastleDeck list, whose middle band reads the thirteenth
                // input, the slot that carries uprmoststrkontopwngtnk.
                sm_XLRangeDecTable.TryAdd(StrakeTypes.TopWingTankUppermostSlopedStrake, xlRangeGrade_1_12);

                //Other continuous Strength Deck, EXCEPT UPER MOST, including Trunk, Deckhouses, Plating, Sheers , Wind And Water Tight Bulwarks, Structures under machinery casing
                RangeExpressionTable<double, IntermediateXLRangeDelegate> xlRangeGrade_1_19 = new RangeExpressionTable<double, IntermediateXLRangeDelegate>();
                // A single band covers the whole xl range, so every strake type mapped here gets
                // the base grade for its steel type whatever the other inputs are.
                xlRangeGrade_1_19.AddRangeValueToTable(CGD.sm_rangeExpTableEpsilon, 1d + CGD.sm_rangeExpTableEpsilon, delegate (SteelType type, double t, double l,
                    double dummy1, bool dummy2, bool skinBC, bool singlesidestrake, double dummy3, double dummy4,
                    double lsf, double zint, bool dummy5, bool dummy6, bool dummy7, bool dummy8,
                    bool dummy9)
                {
                    return type == SteelType.Normal ? MaterialGrade.GradeA : MaterialGrade.GradeAH;
                });

                // Thirteen strake types share this single-band list.
                sm_XLRangeDecTable.TryAdd(StrakeTypes.OtherContinuousStrengthDeck, xlRangeGrade_1_19);
                sm_XLRangeDecTable.TryAdd(StrakeTypes.BulkheadPlatingForNonStrengthDeckExceptTrunk, xlRangeGrade_1_19);
                sm_XLRangeDecTable.TryAdd(StrakeTypes.BulwarkPlating, xlRangeGrade_1_19);
                sm_XLRangeDecTable.TryAdd(StrakeTypes.SSEIsideofSSCLOSED, xlRangeGrade_1_19);
                sm_XLRangeDecTable.TryAdd(StrakeTypes.SuperStrSecondDecksSSofCLOSEDPSO, xlRangeGrade_1_19);
                sm_XLRangeDecTable.TryAdd(StrakeTypes.SecondDeckRingForClosedPostionSuperStructure, xlRangeGrade_1_19);
                sm_XLRangeDecTable.TryAdd(StrakeTypes.InnerBottom, xlRangeGrade_1_19);
                sm_XLRangeDecTable.TryAdd(StrakeTypes.LongitudinalBulkheadPlating, xlRangeGrade_1_19);
                sm_XLRangeDecTable.TryAdd(StrakeTypes.WebOfPrimaryMembers, xlRangeGrade_1_19);
                sm_XLRangeDecTable.TryAdd(StrakeTypes.SideShell, xlRangeGrade_1_19);
                sm_XLRangeDecTable.TryAdd(StrakeTypes.HatchCoaming, xlRangeGrade_1_19);
                sm_XLRangeDecTable.TryAdd(StrakeTypes.EndBrackets, xlRangeGrade_1_19);
                sm_XLRangeDecTable.TryAdd(StrakeTypes.BilgeKeel, xlRangeGrade_1_19);
            }
        }

        /// <summary>
        /// Method to calculate the material grade for material grade formulae for July 2012 version.
        /// </summary>
        /// <param name="materialclass">The material class.</param>
        /// <param name="type">The type.</param>
        /// <param name="t">Thickness of the plate.</param>
        /// <returns>Calculated material grade.</returns>
        public static MaterialGrade CalcMaterialGradeOnThickness(string materialclass, SteelType type, double t)
        {
            // retVal starts as the MaterialGrade whose integer value is 0. That value is returned
            // both for a thickness above 50 and for a class and steel pair with no entry.
            MaterialGrade retVal = 0;

            // A thickness above 50 lies beyond every band, since all of them end at 50 plus the
            // epsilon, so the method returns before any lookup. A thickness of exactly 50 still
            // goes on to the lookup.
            if (t > 50)
            {
                return retVal;
            }

            // Two equal Tuples are built, one for the check and one for the indexer. Both match
            // the same stored key because Tuple compares by value.
            if (sm_materialGradeDecTable.ContainsKey(new Tuple<string, SteelType>(materialclass, type)))
            {
                // GetValueForKey(t) selects the band delegate for this thickness, and the trailing
                // () runs it to get that band's fixed grade. Example: "II" with Normal steel and t
                // 22 gives GradeB.
                retVal = sm_materialGradeDecTable[new Tuple<string, SteelType>(materialclass, type)].GetValueForKey(t)();
            }

            return retVal;
        }

        /// <summary>
        /// Picks the band list for member, selects the delegate for xl within that list, and passes
        /// the other inputs to it in the delegate's order. Here xl only chooses the band, while t,
        /// l and the flags are data for the delegate. A member with no entry returns GradeA without
        /// running any delegate.
        /// </summary>
        public static MaterialGrade CalcMaterialGradeOnXLRange(StrakeTypes member, SteelType type, double t, double l,
            double xl, double coaminglength, bool doublebottom, bool skinBC, bool singlesidestrake,
            double minsideshelstrkpt, double maxsideshelstrkpt, double lsf, double zint, bool uprmoststrkonlngBH,
            bool uprmoststrkontopwngtnk, bool strngrpltstrk_in_SD, bool deckstrkinwayofLBH, bool isSheerStrakeAttachedToMdk)
        {
            MaterialGrade retVal = MaterialGrade.GradeA;

            if (sm_XLRangeDecTable.ContainsKey(member))
            {
                // Arguments are forwarded by position. Reordering them here, or in
                // IntermediateXLRangeDelegate, would silently change which value each band reads,
                // because many lambdas leave their slots named dummy.
                retVal = sm_XLRangeDecTable[member].GetValueForKey(xl)(type, t, l, coaminglength, doublebottom,
                    skinBC, singlesidestrake, minsideshelstrkpt, maxsideshelstrkpt, lsf, zint, uprmoststrkonlngBH,
                    uprmoststrkontopwngtnk, strngrpltstrk_in_SD, deckstrkinwayofLBH, isSheerStrakeAttachedToMdk);
            }

            return retVal;
        }

        /// <summary>
        /// Returns an integer grade, which is 0 unless both skinBC and singlesidestrake are true.
        /// In that case it starts at GradeB for Normal steel or GradeAH for Higher steel. It is
        /// lifted to a D grade when the strake's span from minsideshelstrkt to maxsideshelstrkpt
        /// meets the window of zint plus or minus 0.125 times lsf.
        /// </summary>
        public static int CalcMaterialGradeForSingleSideSkinBulkCarrier(SteelType type, bool skinBC, bool singlesidestrake,
            double minsideshelstrkt, double maxsideshelstrkpt, double lsf, double zint)
        {
            int grade = 0;

            MaterialGrade numPepSteelTypeMultipliedGrade = MaterialGrade.GradeA;
            if (skinBC)
            {
                if (singlesidestrake)
                {
                    grade = type == SteelType.Normal ? Convert.ToInt32(MaterialGrade.GradeB) : Convert.ToInt32(MaterialGrade.GradeAH);

                    // Any one of three tests suffices: the lower end lies inside the window, the
                    // upper end lies inside it, or the strake spans the whole window. Example with
                    // zint 10 and lsf 8, which gives a window of 9 to 11: a strake from 10.5 to 14
                    // passes the first test, one from 5 to 20 passes only the third, and one from
                    // 12 to 14 passes none and stays at GradeB.
                    if ((zint - (0.125 * lsf)) <= minsideshelstrkt && minsideshelstrkt <= (zint + 0.125 * lsf) ||
                        ((zint - (0.125 * lsf)) <= maxsideshelstrkpt && maxsideshelstrkpt <= (zint + 0.125 * lsf)) ||
                        ((zint - (0.125 * lsf)) >= minsideshelstrkt && (zint + 0.125 * lsf) <= maxsideshelstrkpt))
                    {
                        numPepSteelTypeMultipliedGrade = type == SteelType.Normal ? MaterialGrade.GradeD : MaterialGrade.GradeDH;
                        // Keeps whichever of the two grades has the larger enum value. Callers
                        // then combine this int with their own grade through Math.Max.
                        grade = Math.Max(grade, Convert.ToInt32(numPepSteelTypeMultipliedGrade));
                    }
                }
            }
            return grade;
        }

        
        /// <summary>
        /// Runs once, before any static member of the class is used. It fills the thickness table
        /// first and then the xl table, so both exist before any Calc method runs.
        /// </summary>
        static MaterialGradeFormula_July2012()
        {
            InitMaterialGradeDecTable();
            InitXlRangeGradeDectable();
        }


        public delegate MaterialGrade DeckMaterialGradeDelegate(SteelType steeltype, double l, double t);
        /// <summary>
        /// Shared static thickness table keyed by class string and steel type. It is written only
        /// during initialization and read by CalcMaterialGradeOnThickness, and through that method
        /// by most xl delegates.
        /// </summary>
        static ConcurrentDecisionTable<Tuple<string, SteelType>, RangeExpressionTable<double, MaterialGradeDelegate>> sm_materialGradeDecTable;

        /// <summary>
        /// Takes no parameters because each thickness band returns a fixed grade; the thickness
        /// only chooses which band runs.
        /// </summary>
        public delegate MaterialGrade MaterialGradeDelegate();

        /// <summary>
        /// Sixteen positional inputs shared by every xl band. Each lambda binds them by position
        /// and ignores the slots it names dummy.
        /// </summary>
        public delegate MaterialGrade IntermediateXLRangeDelegate(SteelType steeltype, double t, double l,
            double coaminglength, bool doublebottom, bool skinBC, bool singlesidestrake, double minsideshelstrkpt, double maxsideshellstrkpt,
            double lsf, double zint, bool uppermoststrakeonlngBH, bool uprmstslpdstrkintopwingtnk, bool strngrpltstrk_in_SD, bool deckstrkinwayofLBH,
            bool isSheerStrakeAttachedToMdk);

        /// <summary>
        /// Shared static xl table holding one band list per strake type. Several keys point at the
        /// same list object.
        /// </summary>
        static ConcurrentDecisionTable<StrakeTypes, RangeExpressionTable<double, IntermediateXLRangeDelegate>> sm_XLRangeDecTable;

    }
}
