/*
 * Computes net section modulus values for a flange over every intermediate load set of the
 * hydrostatic result, then picks the governing load sets. Beta comes from flange width, thickness
 * tf, CPrimeNs and Le1, and Ce comes from Beta. Ce feeds each load set's mid-length support
 * coefficient, and Zcg_l and Zcg_m are then worked out from the moments, the coefficients and
 * CPrimeNs. The governing sets are those with the largest Zcg_l and Zcg_m. When
 * Composite.IntermediateCalc is set, the inputs are chained onto each result through
 * CreateBySetupCalc with their reference tags, ending at the returned attribute.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using System.Linq;

namespace Csrs.RuleEngine {
    public partial class LCBLocalScantling {
        #region Section Modulus
        /// <summary>
        /// Calculate section modulus of the flange
        /// </summary>
        public NDataAttribute<double> CalculateSectionModulus(LCBFlangeParameters flange, double tf) {
            // Result holder. Its design value is not set anywhere in this method, so it stays 0;
            // it gains linked inputs only in the IntermediateCalc branch.
            var rzOffsetCGFE = new NDataAttribute<double>(0d, "cm3");
            // Locals that carry governing values into the returned attribute; only the
            // IntermediateCalc branch uses them.
            DataAttribute<double> Zcg_l = new DataAttribute<double>(0d, "Net section modulus at lower end, Zcg-l", "cm3");
            DataAttribute<double> Zcg_m = new DataAttribute<double>(0d, "Net section modulus at mid length, Zcg-m", "cm3");

            // Beta must be set before Ce, and Ce before the loop, because each load set's Cs_cg_m
            // reads flange.Ce.
            flange.Beta.SetDesignValue(HelperClass.CalculateBeta(flange.Bf.DesignValue, tf, this.FullLoadedBottomFloors.CPrimeNs.DesignValue, this.FullLoadedBottomFloors.Le1.DesignValue));
            flange.Ce.SetDesignValue(HelperClass.CalculateCe(flange.Beta.DesignValue));

            BaseMessagePackCreator.WriteDebugMessage(string.Format("\r\nSection modulus calculation for flange started (Flow C)"), Common.CommonEntities.Enumeration.EnumCategory.TenaliRequestServing, Common.CommonEntities.Enumeration.EnumPriority.Low);
            BaseMessagePackCreator.WriteDebugMessage(string.Format("\r\nCoefficent Beta : {0}, Ce : {1}, Bf : {2}, Tf : {3}", flange.Beta.DesignValue, flange.Ce.DesignValue, flange.Bf.DesignValue, tf), Common.CommonEntities.Enumeration.EnumCategory.TenaliRequestServing, Common.CommonEntities.Enumeration.EnumPriority.Low);
            foreach (var intLoadSet in _hydrostaticResult.IntermLoadSets) {
                // Only the mid-length coefficient is recomputed from load type and Ce; Cs_cg_l is
                // read as already stored on the load set.
                intLoadSet.Cs_cg_m.SetDesignValue(HelperClass.CalculateTwoSideFixedCornerSupport(intLoadSet.LoadSimultaneity.LoadType, flange.Ce.DesignValue));
                // Both section moduli share one conversion from moment, support coefficient and
                // CPrimeNs; only the moment and coefficient differ between lower end and mid
                // length.
                intLoadSet.Zcg_l.SetDesignValue(LSConversion.ConvertElementsLLCToNondim(intLoadSet.Mcg_l.DesignValue, intLoadSet.Cs_cg_l.DesignValue, this.FullLoadedBottomFloors.CPrimeNs.DesignValue));
                intLoadSet.Zcg_m.SetDesignValue(LSConversion.ConvertElementsLLCToNondim(intLoadSet.Mcg_m.DesignValue, intLoadSet.Cs_cg_m.DesignValue, this.FullLoadedBottomFloors.CPrimeNs.DesignValue));

                BaseMessagePackCreator.WriteDebugMessage(string.Format("\r\nLoadSet : {0}, Mcg_l : {1}, Cs_cg_l : {2}, Zcg_l : {3}", intLoadSet.LoadSimultaneity.LoadSet.ToString(), intLoadSet.Mcg_l.DesignValue, intLoadSet.Cs_cg_l.DesignValue, intLoadSet.Zcg_l.DesignValue), Common.CommonEntities.Enumeration.EnumCategory.TenaliRequestServing, Common.CommonEntities.Enumeration.EnumPriority.Low);
                BaseMessagePackCreator.WriteDebugMessage(string.Format("\r\nLoadSet : {0}, Mcg_m : {1}, Cs_cg_m : {2}, Zcg_m : {3}", intLoadSet.LoadSimultaneity.LoadSet.ToString(), intLoadSet.Mcg_m.DesignValue, intLoadSet.Cs_cg_m.DesignValue, intLoadSet.Zcg_m.DesignValue), Common.CommonEntities.Enumeration.EnumCategory.TenaliRequestServing, Common.CommonEntities.Enumeration.EnumPriority.Low);

                if (Composite.IntermediateCalc) {
                    // Base values are cleared before the dependency chain below is rebuilt for
                    // this load set.
                    intLoadSet.Zcg_m.SetBaseValue(null);
                    intLoadSet.Zcg_l.SetBaseValue(null);
                    intLoadSet.Cs_cg_m.SetBaseValue(null);

                    intLoadSet.Cs_cg_m.CreateBySetupCalc(flange.Ce, "2-2-3/2.2.4", "");

                    // The description depends on the load type: S sets are labelled "S load
                    // scenario", all other types "S+D load scenario".
                    if (intLoadSet.LoadSimultaneity.LoadType == LoadType.S && intLoadSet.Zcg_l.BaseValue == null && intLoadSet.Zcg_m.BaseValue == null) {
                        intLoadSet.Zcg_l.SetDescription("Section Modulus for Design load set " + intLoadSet.LoadSimultaneity.LoadSet.ToString() + " (S load scenario)");
                        intLoadSet.Zcg_m.SetDescription("Section Modulus for Design load set " + intLoadSet.LoadSimultaneity.LoadSet.ToString() + " (S load scenario)");
                    } else if (intLoadSet.Zcg_l.BaseValue == null && intLoadSet.Zcg_m.BaseValue == null) {
                        intLoadSet.Zcg_l.SetDescription("Section Modulus for Design load set " + intLoadSet.LoadSimultaneity.LoadSet.ToString() + " (S+D load scenario)");
                        intLoadSet.Zcg_m.SetDescription("Section Modulus for Design load set " + intLoadSet.LoadSimultaneity.LoadSet.ToString() + " (S+D load scenario)");
                    }

                    // The same locals are linked to each load set's values in turn, once per
                    // iteration.
                    Zcg_l.CreateBySetupCalc(intLoadSet.Zcg_l, "2-2-3/2.2.4", "");
                    Zcg_m.CreateBySetupCalc(intLoadSet.Zcg_m, "2-2-3/2.2.4", "");

                    // A fresh attribute with its own description carries the load set's moment,
                    // both design and base value, into the Zcg_l chain.
                    var Mcg_l = new DataAttribute<double>(intLoadSet.Mcg_l.DesignValue, "Vertical bending moment at lower end, Mcg_l", intLoadSet.Mcg_l.Unit);
                    Mcg_l.SetBaseValue(intLoadSet.Mcg_l.BaseValue);
                    intLoadSet.Zcg_l.CreateBySetupCalc(Mcg_l, "2-2-3/2.2.4", "");
                    intLoadSet.Zcg_l.CreateBySetupCalc(intLoadSet.Cs_cg_l, "2-2-3/2.2.4", "");
                    intLoadSet.Zcg_l.CreateBySetupCalc(this.FullLoadedBottomFloors.CPrimeNs, "1-1-1/2.2.1", "");

                    var Mcg_m = new DataAttribute<double>(intLoadSet.Mcg_m.DesignValue, "Vertical bending moment at middle end, Mcg_m", intLoadSet.Mcg_m.Unit);
                    Mcg_m.SetBaseValue(intLoadSet.Mcg_m.BaseValue);
                    intLoadSet.Zcg_m.CreateBySetupCalc(Mcg_m, "2-2-3/2.2.4", "");
                    intLoadSet.Zcg_m.CreateBySetupCalc(intLoadSet.Cs_cg_m, "2-2-3/2.2.4", "");
                    intLoadSet.Zcg_m.CreateBySetupCalc(this.FullLoadedBottomFloors.CPrimeNs, "1-1-1/2.2.1", "");
                }
            }

            // The sort is descending, so the first entry has the largest Zcg_l; ties keep the
            // earlier set because the ordering is stable. On an empty list, FirstOrDefault yields
            // null.
            flange.GoverningLoadSet_l = _hydrostaticResult.IntermLoadSets.OrderByDescending(p => p.Zcg_l.DesignValue).FirstOrDefault();
            flange.GoverningLoadSet_m = _hydrostaticResult.IntermLoadSets.OrderByDescending(p => p.Zcg_m.DesignValue).FirstOrDefault();

            // This runs after the loop because it needs the governing sets chosen above.
            if (Composite.IntermediateCalc) {
                flange.Beta.SetBaseValue(null);
                flange.Ce.SetBaseValue(null);

                flange.Beta.CreateBySetupCalc(flange.Bf, "2-2-3/2.2.4", "");
                flange.Beta.CreateBySetupCalc(this.FullLoadedBottomFloors.CPrimeNs, "1-1-1/2.2.1", "");
                flange.Beta.CreateBySetupCalc(this.FullLoadedBottomFloors.Le1, "1-1-1/2.2.1", "");
                // tf is a plain double, so it is wrapped in a new attribute before it can be
                // linked to Beta.
                flange.Beta.CreateBySetupCalc(new DataAttribute<double>(tf, "Offered net thickness , tf-off", "mm"), "1-6-4/1.2.1", "");

                flange.Ce.CreateBySetupCalc(flange.Beta, "2-2-3/2.2.4", "");

                // The governing values are copied into the locals before they are linked to the
                // returned attribute.
                Zcg_l.SetDesignValue(flange.GoverningLoadSet_l.Zcg_l.DesignValue);
                Zcg_m.SetDesignValue(flange.GoverningLoadSet_m.Zcg_m.DesignValue);

                rzOffsetCGFE.CreateBySetupCalc(Zcg_l, "2-2-3/2.2.4", "");
                rzOffsetCGFE.CreateBySetupCalc(Zcg_m, "2-2-3/2.2.4", "");
            }

            BaseMessagePackCreator.WriteDebugMessage(string.Format("\r\nSection modulus calculation for flange ends (Flow C)"), Common.CommonEntities.Enumeration.EnumCategory.TenaliRequestServing, Common.CommonEntities.Enumeration.EnumPriority.Low);
            // The returned attribute's value is 0, with the Zcg_l and Zcg_m links attached only
            // when IntermediateCalc is set.
            return rzOffsetCGFE;
        }
        #endregion
    }
}
