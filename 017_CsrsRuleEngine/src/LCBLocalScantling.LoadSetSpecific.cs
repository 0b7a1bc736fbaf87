/*
 * Works out one load set's results and, optionally, explains how each was reached. The method
 * first reduces the set's BLC entries to their largest pressures. It then computes a pressure
 * ratio, vertical bending moments at three positions, an upper-end section modulus, a design shear
 * force and a shear thickness, each written back into the load set. When intermediate calculation
 * is switched on, it labels each result with the load set id and scenario and records which inputs
 * and rule clauses it came from. Last, it logs the values.
 */
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.DataModelEntities;
using Csrs.StiffenerLibrary;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    public partial class LCBLocalScantling
    {

        /// <summary>
        /// Executes the rule calculation for LCBIntermediateLoadSet
        /// </summary>
        public void LoadSetSpecificCalc(LCBIntermLoadSet lCBIntermLdSets)
        {

            // Takes the largest Pi across every BLC entry in the set. For example, Pi values of
            // 120, 150 and 135 give Pi_S_max = 150.
            lCBIntermLdSets.Pi_S_max.Value = lCBIntermLdSets.BLC.Max(p => p.Pi.Value);
            // Divides the peak pressure by LS_Ps_R_ratio. Continuing the example, 150 / 1.5 gives
            // Ri_ratio = 100.
            lCBIntermLdSets.Ri_ratio.Value = lCBIntermLdSets.Pi_S_max.Value / lCBIntermLdSets.LS_Ps_R_ratio.Value;
            // The largest Pavg feeds both the lower and middle bending moments, while the largest
            // Pi_max feeds the shear force.
            lCBIntermLdSets.maxPavg.Value = lCBIntermLdSets.BLC.Max(p => p.Pavg.Value);
            lCBIntermLdSets.maxPmax.Value = lCBIntermLdSets.BLC.Max(p => p.Pi_max.Value);
            // The lower and middle moments use the same pressure, spacing and Cg_ver. They differ
            // only in the coefficient, Cm1_ver here and Cm2_ver on the next line.
            lCBIntermLdSets.Mcg_i_lower.Value = csCoup_VM(CoefficientTable.BendingMoment.Cm1_ver.Value, lCBIntermLdSets.maxPavg.Value, CorrugationData.Scg.Value, CoefficientTable.BendingMoment.Cg_ver.Value);
            lCBIntermLdSets.Mcg_i_middle.Value = csCoup_VM(CoefficientTable.BendingMoment.Cm2_ver.Value, lCBIntermLdSets.maxPavg.Value, CorrugationData.Scg.Value, CoefficientTable.BendingMoment.Cg_ver.Value);
            // The upper moment is derived from the middle moment alone, so the middle moment must
            // already be set.
            lCBIntermLdSets.Mcg_i_upper.Value = csCoup_VMupper(lCBIntermLdSets.Mcg_i_middle.Value);
            // Only the upper-end section modulus is computed here. It uses the upper moment, the
            // set's Cz and the material's SigmaY.
            lCBIntermLdSets.Zcg_i_upper.Value = csCoup_Zcg_i(lCBIntermLdSets.Mcg_i_upper.Value, lCBIntermLdSets.Cz.Value, Material.SigmaY.Value);
            // The shear force is computed before Tw_shr because the thickness on the next line
            // takes it as its first input.
            lCBIntermLdSets.Qcg_i.Value = csCoup_Qcg_S(CorrugationData.Scg.Value, BulkheadData.Lcg.Value, lCBIntermLdSets.maxPmax.Value);
            lCBIntermLdSets.Tw_shr.Value = csCoup_Tw_shr(lCBIntermLdSets.Qcg_i.Value, CorrugationData.Dcg.Value.Value, lCBIntermLdSets.Cq_shr.Value, Material.TauY.Value);


            // The flag controls only the descriptions and rule references. The numeric results
            // above are written whether or not it is set.
            if (Composite.IntermediateCalc)
            {
                // Only a Static load type gets the "S" label. Every other load type falls to the
                // "S+D" label.
                if (lCBIntermLdSets.SelectedLCBs.LoadType == LoadType.Static)
                {
                    // Each call appends the load set id and label to the existing description
                    // rather than replacing it.
                    lCBIntermLdSets.Ri_ratio.Description = lCBIntermLdSets.Ri_ratio.Description + lCBIntermLdSets.SelectedLCBs.LoadSetId.Value.ToString() + " (S load scenario)";
                    lCBIntermLdSets.Mcg_i_lower.Description = lCBIntermLdSets.Mcg_i_lower.Description + lCBIntermLdSets.SelectedLCBs.LoadSetId.Value.ToString() + " (S load scenario)";
                    lCBIntermLdSets.Mcg_i_middle.Description = lCBIntermLdSets.Mcg_i_middle.Description + lCBIntermLdSets.SelectedLCBs.LoadSetId.Value.ToString() + " (S load scenario)";
                    lCBIntermLdSets.Tw_shr.Description = lCBIntermLdSets.Tw_shr.Description + lCBIntermLdSets.SelectedLCBs.LoadSetId.Value.ToString() + " (S load scenario)";
                    lCBIntermLdSets.Zcg_i_upper.Description = lCBIntermLdSets.Zcg_i_upper.Description + lCBIntermLdSets.SelectedLCBs.LoadSetId.Value.ToString() + " (S load scenario)";
                }
                else
                {
                    lCBIntermLdSets.Ri_ratio.Description = lCBIntermLdSets.Ri_ratio.Description + lCBIntermLdSets.SelectedLCBs.LoadSetId.Value.ToString() + " (S+D load scenario)";
                    lCBIntermLdSets.Mcg_i_lower.Description = lCBIntermLdSets.Mcg_i_lower.Description + lCBIntermLdSets.SelectedLCBs.LoadSetId.Value.ToString() + " (S+D load scenario)";
                    lCBIntermLdSets.Mcg_i_middle.Description = lCBIntermLdSets.Mcg_i_middle.Description + lCBIntermLdSets.SelectedLCBs.LoadSetId.Value.ToString() + " (S+D load scenario)";
                    lCBIntermLdSets.Tw_shr.Description = lCBIntermLdSets.Tw_shr.Description + lCBIntermLdSets.SelectedLCBs.LoadSetId.Value.ToString() + " (S+D load scenario)";
                    lCBIntermLdSets.Zcg_i_upper.Description = lCBIntermLdSets.Zcg_i_upper.Description + lCBIntermLdSets.SelectedLCBs.LoadSetId.Value.ToString() + " (S+D load scenario)";
                }
                // ReferToRule links a result to one of its inputs along with a clause string.
                // Ri_ratio gets two links, one for each operand of its division.
                ReferToRule(lCBIntermLdSets.Ri_ratio, lCBIntermLdSets.LS_Ps_R_ratio, "1-6-4/1.2.1", "");
                ReferToRule(lCBIntermLdSets.Ri_ratio, lCBIntermLdSets.Pi_S_max, "1-6-4/1.2.1", "");
                // Scg is a bare value, so CreateReference wraps it with a name and unit before it
                // can be linked. Lcg, by contrast, is passed directly.
                ReferToRule(lCBIntermLdSets.Qcg_i, CreateReference(CorrugationData.Scg.Value, "Spacing of corrugation, scg", "mm"), "2-2-3/Symbols", "");
                ReferToRule(lCBIntermLdSets.Qcg_i, BulkheadData.Lcg, "2-2-3/Symbols", "");
                ReferToRule(lCBIntermLdSets.Qcg_i, lCBIntermLdSets.maxPmax, "2-2-3/2.2.2", "");

                ReferToRule(lCBIntermLdSets.Mcg_i_lower, CoefficientTable.BendingMoment.Cm1_ver, "2-2-3/Table 7", "");
                ReferToRule(lCBIntermLdSets.Mcg_i_lower, lCBIntermLdSets.maxPavg, "2-2-3/2.2.4", "");
                ReferToRule(lCBIntermLdSets.Mcg_i_lower, CreateReference(CorrugationData.Scg.Value, "Spacing of corrugation, scg", "mm"), "2-2-3/Symbols", "");
                ReferToRule(lCBIntermLdSets.Mcg_i_lower, CoefficientTable.BendingMoment.Cg_ver, "2-2-3/2.2.4", "");

                ReferToRule(lCBIntermLdSets.Mcg_i_middle, CoefficientTable.BendingMoment.Cm2_ver, "2-2-3/Table 7", "");
                ReferToRule(lCBIntermLdSets.Mcg_i_middle, lCBIntermLdSets.maxPavg, "2-2-3/2.2.4", "");
                ReferToRule(lCBIntermLdSets.Mcg_i_middle, CreateReference(CorrugationData.Scg.Value, "Spacing of corrugation, scg", "mm"), "2-2-3/Symbols", "");
                ReferToRule(lCBIntermLdSets.Mcg_i_middle, CoefficientTable.BendingMoment.Cg_ver, "2-2-3/2.2.4", "");

                // The upper moment references only the middle moment, matching how it is computed.
                ReferToRule(lCBIntermLdSets.Mcg_i_upper, lCBIntermLdSets.Mcg_i_middle, "2-2-3/2.2.4", "");
                ReferToRule(lCBIntermLdSets.Tw_shr, lCBIntermLdSets.Qcg_i, "2-2-3/2.2.2", "");
                // The corrugation depth is likewise wrapped through CreateReference with its name
                // and unit.
                ReferToRule(lCBIntermLdSets.Tw_shr, CreateReference(CorrugationData.Dcg.Value.Value, "Depth of corrugation, dcg", "mm"), "2-2-3/2.2.2", "");
                ReferToRule(lCBIntermLdSets.Tw_shr, lCBIntermLdSets.Cq_shr, "2-2-3/2.2.2", "");
                ReferToRule(lCBIntermLdSets.Tw_shr, Material.TauY, "2-2-3/2.2.2", "");
                ReferToRule(lCBIntermLdSets.Zcg_i_upper, lCBIntermLdSets.Mcg_i_upper, "2-2-3/2.2.4", "");
                ReferToRule(lCBIntermLdSets.Zcg_i_upper, lCBIntermLdSets.Cz, "2-2-3/2.2.4", "");
                ReferToRule(lCBIntermLdSets.Zcg_i_upper, Material.SigmaY, "1-1-1/2.2.1", "");

            }
            // Each message is a verbatim string that starts with a line break, so every value in
            // the log begins on its own line, headed by the load set id.
            Log.Information(string.Format(@"
LOADSET : {0}", lCBIntermLdSets.SelectedLCBs.LoadSetId.Value), EnumCategory.Information, EnumPriority.Normal);
            Log.Information(string.Format(@"
Maximum pressure Pi : {0}", lCBIntermLdSets.Pi_S_max.Value), EnumCategory.Information, EnumPriority.Normal);
            Log.Information(string.Format(@"
Ratio Ri : {0}", lCBIntermLdSets.Ri_ratio.Value), EnumCategory.Information, EnumPriority.Normal);
            Log.Information(string.Format(@"
Maximum of Pavg : {0}", lCBIntermLdSets.maxPavg.Value), EnumCategory.Information, EnumPriority.Normal);
            Log.Information(string.Format(@"
Maximum of Pmax : {0}", lCBIntermLdSets.maxPmax.Value), EnumCategory.Information, EnumPriority.Normal);
            Log.Information(string.Format(@"
Vertical bending moment at lower end (Mcg_l) : {0}", lCBIntermLdSets.Mcg_i_lower.Value), EnumCategory.Information, EnumPriority.Normal);
            Log.Information(string.Format(@"
Vertical bending moment at middle end (Mcg_m) : {0}", lCBIntermLdSets.Mcg_i_middle.Value), EnumCategory.Information, EnumPriority.Normal);
            Log.Information(string.Format(@"
Vertical bending moment at upper end (Mcg_u) : {0}", lCBIntermLdSets.Mcg_i_upper.Value), EnumCategory.Information, EnumPriority.Normal);
            // Zcg_i_lower is not assigned in this method, so this line logs whatever value it
            // already holds.
            Log.Information(string.Format(@"
Section modulus at lower end (Zcg_l) : {0}", lCBIntermLdSets.Zcg_i_lower.Value), EnumCategory.Information, EnumPriority.Normal);
            Log.Information(string.Format(@"
Section modulus at upper end (Zcg_u) : {0}", lCBIntermLdSets.Zcg_i_upper.Value), EnumCategory.Information, EnumPriority.Normal);
            Log.Information(string.Format(@"
Design shear force (Qcg) : {0}", lCBIntermLdSets.Qcg_i.Value), EnumCategory.Information, EnumPriority.Normal);
            Log.Information(string.Format(@"
Thickness with respect to shear force (Tw_shr) : {0}", lCBIntermLdSets.Tw_shr.Value), EnumCategory.Information, EnumPriority.Normal);
        }

    }
}
