/*
 * Builds static lookup tables that map enum keys, or tuples of enum keys, to formula delegates or
 * to tables that return an integer by value range. The static constructor fills all nine tables
 * once, before any member of the class is used. The table built here maps a design load scenario
 * and exchange method pair to a delegate that returns a pressure as a DataAttribute. When
 * intermediate calculation is switched on, each delegate also records its inputs with their symbol
 * names, units and the 1-4-6/Symbols reference.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.NonRuleCalculationsModule;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities;
using Csrs.Common.StructuralObjects;


namespace Csrs.RuleEngine
{
    public partial class InternalLoadsFormula_July2012
    {
        /// <summary>
        /// Keyed by scenario and exchange method; scenarios 1 and 3 are only registered with
        /// BWEMethodType.None, and scenario 2 only with Sequential, FlowThrough and Dilution.
        /// </summary>
        static ConcurrentDecisionTable<Tuple<EnumDesignLoadScenario, BWEMethodType>, PlsDelegate> sm_plsDecTable;
        static ConcurrentDecisionTable<CompartmentType, ZstDelegate> sm_zstDecTable;
        static ConcurrentDecisionTable<Tuple<AssessmentType, EnumDesignLoadScenario, EnumLoadingCondition, EnumClassNotation>, RhoCDelegate> sm_rhocDecTable;
        static ConcurrentDecisionTable<Tuple<AssessmentType, EnumDesignLoadScenario, EnumLoadingCondition, EnumClassNotation>, MDelegate> sm_mDecTable;
        /// <summary>
        /// Maps an int key to one of the l/lst band tables below, so it holds references to those
        /// objects rather than building its own.
        /// </summary>
        static ConcurrentDecisionTable<int, RangeExpressionTable<double, int>> sm_n2DecTable;
        /// <summary>
        /// Band tables that return an int for a double l/lst value, one for each n3 value from 2 to
        /// 5.
        /// </summary>
        static RangeExpressionTable<double, int> sm_lbylstAtn3is2RangeExpTable;
        static RangeExpressionTable<double, int> sm_lbylstAtn3is3RangeExpTable;
        static RangeExpressionTable<double, int> sm_lbylstAtn3is4RangeExpTable;
        static RangeExpressionTable<double, int> sm_lbylstAtn3is5RangeExpTable;

        /// <summary>
        /// The static constructor builds every table through its own Init method; the n2 table
        /// stores the l/lst band tables, so those are built first.
        /// </summary>
        static InternalLoadsFormula_July2012()
        {
            // The four decision tables are filled first, then the four band tables, then the n2
            // table that refers to them.
            InitPlsDecTable();
            InitZstDecTable();
            InitRhoCDecTable();
            InitMDecTable();
            InitlbylstAtn3is2ExpTable();
            InitlbylstAtn3is3ExpTable();
            InitlbylstAtn3is4ExpTable();
            InitlbylstAtn3is5ExpTable();
            InitN2DecTable();
        }

        /// <summary>
        /// Registers five pressure delegates: one each for scenarios 1 and 3, and three for
        /// scenario 2, one per exchange method. Every delegate takes all eight arguments, but each
        /// branch reads only the ones its formula needs.
        /// </summary>
        private static void InitPlsDecTable()
        {
            // The null guard keeps a second call from replacing a table that has already been
            // filled.
            if (sm_plsDecTable == null)
            {
                sm_plsDecTable = new ConcurrentDecisionTable<Tuple<EnumDesignLoadScenario, BWEMethodType>, PlsDelegate>();

                //Scenario 1
                //IACS UR S21 A1.12
                sm_plsDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.DesignLoadScenario1, BWEMethodType.None), (contentType, fcd, density, ztop, z, ppv, hair, pdrop) =>
                {
                    // The output starts at 0 and is then overwritten by exactly one SetValue in
                    // whichever branch runs.
                    var output = new DataAttribute<double>(0);

                    // Fresh water is always taken at 1.025 t/m3 whatever density the caller
                    // passes. In scenario 1, FreshWater is neither Liquid nor Water, so it then
                    // falls to the half-air-pipe formula in the else branch.
                    if (contentType == ContentType.FreshWater)
                        density = CGD.sm_seaDensity;

                    // fcd is used only here. The scenario 3 Liquid/Water formula leaves it out, so
                    // the same tank gives a lower scenario 1 value whenever fcd is below 1.
                    if (contentType == ContentType.Liquid || ContentType.Water == contentType)
                    {
                        // Units work out as t/m3 times m/s2 times m, which gives kN/m2, the same
                        // unit as ppv. For example, if ztop is 20 and z is 15, the head is 5 m, so
                        // the result is fcd times density times g times 5, plus ppv.
                        output.SetValue(fcd * density * CGD.sm_g * (ztop - z) + ppv);

                        // Inputs are recorded only while Formula is still null, so an output that
                        // already carries a formula does not get a second set of inputs.
                        if (Composite.IntermediateCalc && output.Formula == null)
                        {
                            output.AddInput(new DataAttribute<double>(fcd, "Factor for joint probability of occurrence of liquid cargo density,fcd", "-"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(ppv, "Setting of pressure relief valve, PPV", "kN/m2"), "1-4-6/Symbols", "");
                        }
                    }
                    else
                    {
                        //IACS UR S21 A1.13
                        output.SetValue(density * CGD.sm_g * (ztop - z + 0.5 * hair));

                        if (Composite.IntermediateCalc && output.Formula == null)
                        {
                            output.AddInput(new DataAttribute<double>(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(hair, "Height of air pipe above top of tank, h_air", "m"), "1-4-6/Symbols", "");
                        }
                    }

                    // The same DataAttribute object carries both the value and the optional list
                    // of inputs back to the caller.
                    return output;
                });

                //Scenario 3
                //IACS UR S21 A1.14
                //(2012.July)IACS UR S21 A1.12,13
                sm_plsDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.DesignLoadScenario3, BWEMethodType.None), (contentType, fcd, density, ztop, z, ppv, hair, pdrop) =>
                {
                    // Scenario 3 has three branches: Ballast and FreshWater use the full air pipe
                    // height plus pdrop, Liquid and Water use the relief valve setting, and every
                    // other content type uses half the air pipe height.
                    var output = new DataAttribute<double>(0);

                    // Because density is replaced before the branch test, FreshWater takes the
                    // first branch with the same density that Ballast uses in scenario 3.
                    if (contentType == ContentType.FreshWater)
                        density = CGD.sm_seaDensity;

                    if (ContentType.Ballast == contentType || ContentType.FreshWater == contentType)
                    {
                        // Here the whole of hair is added, not half. With ztop 20, z 15 and hair
                        // 0.76, the head is 5.76 m, and pdrop is added after the product.
                        output.SetValue(density * CGD.sm_g * (ztop - z + hair) + pdrop);

                        if (Composite.IntermediateCalc && output.Formula == null)
                        {
                            output.AddInput(new DataAttribute<double>(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(hair, "Height of air pipe above top of tank, h_air", "m"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(pdrop, "Overpressure, Pdrop", "kN/m2"), "1-4-6/Symbols", "");
                        }
                    }
                    else if (contentType == ContentType.Liquid || ContentType.Water == contentType)
                    {
                        // This is the scenario 1 liquid formula without fcd, so density times g
                        // times the head is taken in full before ppv is added.
                        output.SetValue(density * CGD.sm_g * (ztop - z) + ppv);

                        if (Composite.IntermediateCalc && output.Formula == null)
                        {
                            output.AddInput(new DataAttribute<double>(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(ppv, "Setting of pressure relief valve, PPV", "kN/m2"), "1-4-6/Symbols", "");
                        }
                    }
                    else
                    {
                        // Catch-all for content types not named above. With ztop 20, z 15 and hair
                        // 0.76, the head is 5 plus 0.38, which is 5.38 m.
                        output.SetValue(density * CGD.sm_g * (ztop - z + 0.5 * hair));

                        if (Composite.IntermediateCalc && output.Formula == null)
                        {
                            output.AddInput(new DataAttribute<double>(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                            output.AddInput(new DataAttribute<double>(hair, "Height of air pipe above top of tank, h_air", "m"), "1-4-6/Symbols", "");
                        }
                    }

                    return output;
                });

                //Scenario 2, sequential exchange
                sm_plsDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.DesignLoadScenario2, BWEMethodType.Sequential), (contentType, fcd, density, ztop, z, ppv, hair, pdrop) =>
                {
                    // The scenario 2 delegates ignore contentType, fcd and ppv, and they do not
                    // replace the FreshWater density, so the caller's density is used as passed.
                    var output = new DataAttribute<double>(0);
                    //IACS UR S21 A1.13
                    output.SetValue(density * CGD.sm_g * (ztop - z + 0.5 * hair));

                    if (Composite.IntermediateCalc && output.Formula == null)
                    {
                        output.AddInput(new DataAttribute<double>(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                        output.AddInput(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                        output.AddInput(new DataAttribute<double>(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                        output.AddInput(new DataAttribute<double>(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        output.AddInput(new DataAttribute<double>(hair, "Height of air pipe above top of tank, h_air", "m"), "1-4-6/Symbols", "");
                    }

                    return output;
                });

                //Scenario 2, flow-through exchange
                //IACS UR S21 A1.14
                sm_plsDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.DesignLoadScenario2, BWEMethodType.FlowThrough), (contentType, fcd, density, ztop, z, ppv, hair, pdrop) =>
                {
                    var output = new DataAttribute<double>(0);
                    // Flow-through exchange uses the full air pipe height plus pdrop, the same
                    // formula as the Ballast and FreshWater branch of scenario 3.
                    output.SetValue(density * CGD.sm_g * (ztop - z + hair) + pdrop);

                    if (Composite.IntermediateCalc && output.Formula == null)
                    {
                        output.AddInput(new DataAttribute<double>(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                        output.AddInput(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                        output.AddInput(new DataAttribute<double>(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                        output.AddInput(new DataAttribute<double>(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        output.AddInput(new DataAttribute<double>(hair, "Height of air pipe above top of tank, h_air", "m"), "1-4-6/Symbols", "");
                        output.AddInput(new DataAttribute<double>(pdrop, "Overpressure, Pdrop", "kN/m2"), "1-4-6/Symbols", "");
                    }

                    return output;
                });

                //Scenario 2, dilution exchange
                sm_plsDecTable.TryAdd(Tuple.Create(EnumDesignLoadScenario.DesignLoadScenario2, BWEMethodType.Dilution), (contentType, fcd, density, ztop, z, ppv, hair, pdrop) =>
                {
                    // Dilution exchange gives the same value as sequential exchange: the half air
                    // pipe head with no pdrop.
                    var output = new DataAttribute<double>(0);
                    //IACS UR S21 A1.13
                    output.SetValue(density * CGD.sm_g * (ztop - z + 0.5 * hair));

                    if (Composite.IntermediateCalc && output.Formula == null)
                    {
                        output.AddInput(new DataAttribute<double>(density, "Density of liquid, rho_l", "t/m3"), "1-4-6/Symbols", "");
                        output.AddInput(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration, g", "m/s2"), "1-4-6/Symbols", "");
                        output.AddInput(new DataAttribute<double>(ztop, "Z coordinate of the highest point of tank, Ztop ", "m"), "1-4-6/Symbols", "");
                        output.AddInput(new DataAttribute<double>(z, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        output.AddInput(new DataAttribute<double>(hair, "Height of air pipe above top of tank, h_air", "m"), "1-4-6/Symbols", "");
                    }

                    return output;
                });
            }
        }
    }
}
