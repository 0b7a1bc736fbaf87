/*
 * Static formulas for main ship dimensions, plus checks that return "N0000" on a pass or an R code
 * on a failure. Quotients are passed through Validate with a label before use. A static decision
 * table maps effective dates to rule versions. initRuleApplicabilityDecTable fills it and must run
 * before RuleVersion_D, which prints the version with the latest date not after the given one.
 */
using System;
using System.Collections.Concurrent;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.NonRuleCalculationsModule;



namespace Csrs.RuleEngine
{
    public class SymbolsAndDefinitionsFormula_Oct2011
    {
        /// <summary>
        /// Shared by all callers of the class; it stays null until initRuleApplicabilityDecTable
        /// runs.
        /// </summary>
        private static ConcurrentDecisionTable<DateTime, EnumRuleVersions> sm_ruleApplicabilityDecTable;
        
        public SymbolsAndDefinitionsFormula_Oct2011()
        {

        }

        public static void initRuleApplicabilityDecTable()
        {
            // The null check makes later calls leave the existing table unchanged.
            if (sm_ruleApplicabilityDecTable == null)
            {
                sm_ruleApplicabilityDecTable = new ConcurrentDecisionTable<DateTime, EnumRuleVersions>(9, 11, 2011);

                sm_ruleApplicabilityDecTable.TryAdd(new DateTime(2012, 07, 01), EnumRuleVersions.July_2012);
                sm_ruleApplicabilityDecTable.TryAdd(new DateTime(2013, 02, 01), EnumRuleVersions.February_2013);
                sm_ruleApplicabilityDecTable.TryAdd(new DateTime(2013, 04, 01), EnumRuleVersions.April_2013);

            }
        }

        /// <summary>
        /// Divides displacement by 1.025*L*B*T: 1.025*200*32*12 = 78720, so a displacement of 62976
        /// gives Cb = 0.8; MouldedDisplacement_Delta is the inverse.
        /// </summary>
        public static double BlockCoefficient_Cb(double l, double b, double tsc,double mouldedDisplacement)
        {
            double cb = 0;
                cb = (mouldedDisplacement / (1.025 * l * b * tsc)).Validate("Block Coefficient");
            return cb;
        }
        public static double MouldedDisplacement_Delta(double l, double b, double tsc, double cb)
        {
            double moulded_displacement_d = 0;

            moulded_displacement_d= (cb * 1.025 * l * b * tsc).Validate("Moulded Displacement");            
            
            return moulded_displacement_d;

        }
       /// <summary>
       /// Without rudderStock, L is 0.97*lwl. Otherwise L is lpp+dfp clamped between 0.96*lwl and
       /// 0.97*lwl: with lwl=200, a sum of 190 gives 192, and 193 is kept as is.
       /// </summary>
       public static double  RuleLength_L(double lwl,double lpp,bool rudderStock,double dfp)
        {
            double rule_length_l = 0;
            
            double rudder_Stock = 0;

            if(rudderStock== false)
            {
                rule_length_l = 0.97 * lwl;
            }
            else
            {
                rudder_Stock = ((lpp + dfp) / lwl).Validate("");
                if (rudder_Stock > 0.97)
                {
                    rule_length_l = 0.97 * lwl;
                }
                else if (rudder_Stock < 0.96)
                {
                    rule_length_l = 0.96 * lwl;
                }
                else
                {
                    rule_length_l = lpp + dfp;
                }
            }
            return rule_length_l;
                      
        }


        public static double DistanceBetweenAEAP(double l, double lpp, double dfp)
        {
            double DistanceBetweenAEAP;

            DistanceBetweenAEAP= lpp + dfp-l;

            return DistanceBetweenAEAP;
        }



        public static void RuleVersion_D(DateTime? date)
        {
            // A null date makes every lifted comparison false, so the default enum value is
            // printed; calling this before the table is initialized throws.
            Console.WriteLine(sm_ruleApplicabilityDecTable.OrderBy(p => p.Key).LastOrDefault(p => p.Key <= date).Value);
        }


        public static string RuleLength_LCheck(double l, ShipType shipType)
        {
            var ruleCheckid = "N0000";

            // Bulk, OilTanker and OreCarrier all flag a length under 150 with R0001; other ship
            // types return N0000 at any length.
            if ((shipType).Equals(ShipType.Bulk))
            {
                if (l < 150d)
                {
                    ruleCheckid = "R0001";
                }
            }
            else if ((shipType).Equals(ShipType.OilTanker) || (shipType).Equals(ShipType.OreCarrier))
            {
                if (l < 150d)
                {
                    ruleCheckid = "R0001";
                }
            }

            return ruleCheckid;

        }


        public static string FBLength_LCheck(double l, ShipType shipType)
        {
         
            var ruleCheckid = "N0000";

            // Same rule as RuleLength_LCheck, but it reports R0009.
            if ((shipType).Equals(ShipType.Bulk))
            {
                if (l < 150d)
                {
                    ruleCheckid = "R0009";
                }
            }
            else if ((shipType).Equals(ShipType.OilTanker) || (shipType).Equals(ShipType.OreCarrier))
            {
                if (l < 150d)
                {
                    ruleCheckid = "R0009";
                }
            }

            return ruleCheckid;
        }


        public static string RuleLengthMouldedBreadth_Check(double l, double b)
        {
            var ruleCheckid = "N0000";

            // L/B of 5 or less fails, so 160/32 = 5 is flagged.
            ruleCheckid = (l / b).Validate("") <= 5d ? "R0003" : "N0000";

            return ruleCheckid;
        }

        public static string MouldedBreadthMouldedDepth_Check(double b, double d)
        {
            var ruleCheckid = "N0000";

            // B/D of 2.5 or more fails.
            ruleCheckid = (b / d).Validate("") >= 2.5 ? "R0002" : "N0000";

            return ruleCheckid;
        }

        public static string BlockCoefficient_CbCheck(double cb)
        {
            var ruleCheckid = "N0000";

            // Cb must lie strictly between 0.6 and 1, so both bounds themselves are flagged.
            ruleCheckid = (cb <= 0.6 || cb >= 1d) ? "R0004" : "N0000";

            return ruleCheckid;
        }




        public static string DoubleBottom_Check(double b,double heightDoubleBottom,ShipType shipType)
        {
            double H1_Min = 0;
            var ruleCheckid = "N0000";


            // Bulk uses B/20 clamped to [0.76, 2.0]; tankers and ore carriers use B/15 clamped to
            // [1.0, 2.0]. B=32 gives 1.6 and 2.0. Other types keep a minimum of 0.
            if (shipType == ShipType.Bulk)
            
            H1_Min = Math.Max(Math.Min(b / 20, 2.0), 0.76);
            
            else if (shipType == ShipType.OilTanker || shipType == ShipType.OreCarrier)
            

            H1_Min = Math.Max(Math.Min(b / 15, 2.0), 1.0);



            if (heightDoubleBottom < H1_Min)

               ruleCheckid = "R0005";

            return ruleCheckid;


            
        }



        public static string DoubleSideWidth_Check(double deadWeight,ShipType shipType,double doubleSideWidth)
        {
            var ruleCheckid = "N0000";

            double B_Min = 0;

            // The minimum is 0.5 + DWT/20000 clamped to [1.0, 2.0], so DWT 15000 gives 1.25; bulk
            // carriers need 1.0, and other types always pass.
            if (shipType.Equals(ShipType.OilTanker) || shipType.Equals(ShipType.OreCarrier))
            {

                B_Min = Math.Max(Math.Min((0.5 + (deadWeight / 20000)), 2.0), 1.0);

                ruleCheckid = doubleSideWidth < B_Min ? "R0006" : "N0000";
            }
            else if (shipType.Equals(ShipType.Bulk) && doubleSideWidth < 1.0)
            {

                ruleCheckid = "R0006";
            }


            return ruleCheckid;


        }


        public static double UnladenGrabMass(double l, EnumClassNotation BCNotation)
        {
            double UnladenGrabMass = 0; 
           // A flat 20 at any length, whereas SymbolsAndDefinitionsFormula_April2013 steps the
           // mass with l.
           if((BCNotation) == EnumClassNotation.GRAB || (BCNotation) == EnumClassNotation.GRAB_X)
            {
                UnladenGrabMass = 20.0;
            }

            return UnladenGrabMass;

        }









    }
}
