/*
 * Computes two flange requirements for a built-up corrugation, both split at the same height limit
 * of 2·lcg/3 plus GetLength(this.BM) divided by 1000. The thickness method takes peak moments over
 * the items of this.BM, turns them into lower-end and mid stresses using the flange's offered
 * moduli, and feeds the larger one to Sentinel143.Calculate. The section modulus method picks
 * between two limits below the height limit and the peak moment above it. Both methods write into
 * shared state on this.BM and the flange. When Composite.IntermediateCalc is set, each result is
 * recorded against its inputs with a clause reference.
 */
using System;
using System.Linq;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Common.Base;
using Csrs.Common;
using Singletons;

namespace Csrs.RuleEngine
{
    public partial class LCBLocalScantling
    {
        /// <summary>
        /// Required flange thickness within two-third portion of corrugation
        /// </summary>
        /// <returns>Required flange thickness.</returns>
        public double CalculateFlangeThicknessWithinTwoThirdBuiltUp(LCBFlangeParameters flange, DataAttribute<double> bw, double z, double lcg, NDataAttribute<double> outputTf_bk)
        {
            //////////////////DEBUGGING/////////////////////////
            SingletonHolder092.Write(string.Format("\r\nCalculation for Flange Thickness within 2/3 of corrugation length starts (Flow D)"), EnumCategory.General, EnumPriority.Low);
            ////////////////////////////////////////////////////

            flange.Cf.Val = Holder122.Multiply(bw.Val, flange.Bf.Val);

            // Both maxima are taken over the same item list from this.BM and kept on this.BM for
            // later readers. LINQ Max on doubles throws InvalidOperationException if that list is
            // empty.
            this.BM.Mcg_l_max.Val = InstanceHolder0673.GetItems(this.BM).Max(p => SingletonHolder0962.Read(p).Val);

            this.BM.Mcg_m_max.Val = InstanceHolder0673.GetItems(this.BM).Max(p => InstanceHolder0574.Read(p).Val);

            // Each stress comes from StaticHolder01.Divide with a peak moment and the matching
            // offered modulus, lower end here and mid on the next step.
            flange.Sigma_bdg_l.Val = StaticHolder01.Divide(this.BM.Mcg_l_max.Val, flange.Sf_l.Val);

            flange.Sigma_bdg_m.Val = StaticHolder01.Divide(this.BM.Mcg_m_max.Val, flange.Sf_m.Val);

            // The slot returned by GetThickness(flange) is set to the larger stress and then read
            // back as the input for the thickness formula. Anything reading that slot afterwards
            // sees this stress value.
            StaticHolder1413.GetThickness(flange).Val = Math.Max(flange.Sigma_bdg_l.Val, flange.Sigma_bdg_m.Val);
            outputTf_bk.Val = Sentinel143.Calculate(flange.Bf.Val, StaticHolder1413.GetThickness(flange).Val, flange.Cf.Val);

            // The test is strictly greater, so z equal to the limit keeps the full value. The
            // section modulus method tests <= on the same limit, so the two branches meet without
            // overlap. For example, lcg = 12 and length 600 give 8 + 0.6 = 8.6.
            if (z > ((((2.0 * lcg) / 3.0) + (InstanceHolder0555.GetLength(this.BM).Val / 1000.0))))
            {
                // Above the limit the thickness is cut by 20%, so 10.0 becomes 8.0.
                outputTf_bk.Val = 0.8 * outputTf_bk.Val;
            }

            //////////////////DEBUGGING/////////////////////////
            SingletonHolder092.Write(string.Format("\r\nBf : {0}, Bw : {1}, Cf : {2}", flange.Bf.Val, bw, flange.Cf.Val), EnumCategory.General, EnumPriority.Low);

            SingletonHolder092.Write(string.Format("\r\nOffered Section modulus at lower end : {0}", flange.Sf_l.Val), EnumCategory.General, EnumPriority.Low);
            SingletonHolder092.Write(string.Format("\r\nOffered Section modulus at mid : {0}", flange.Sf_m.Val), EnumCategory.General, EnumPriority.Low);

            SingletonHolder092.Write(string.Format("\r\nMaximum vertical bending momentum at lower end (Mcg_l_max) : {0}", this.BM.Mcg_l_max.Val), EnumCategory.General, EnumPriority.Low);
            SingletonHolder092.Write(string.Format("\r\nMaximum vertical bending momentum at middle (Mcg_l_max) : {0}", this.BM.Mcg_m_max.Val), EnumCategory.General, EnumPriority.Low);

            SingletonHolder092.Write(string.Format("\r\nMaximum vertical bending stress at lower end (Sigma_bdg_l) : {0}", flange.Sigma_bdg_l.Val), EnumCategory.General, EnumPriority.Low);
            SingletonHolder092.Write(string.Format("\r\nMaximum vertical bending stress at middle (Sigma_bdg_m) : {0}", flange.Sigma_bdg_m.Val), EnumCategory.General, EnumPriority.Low);

            SingletonHolder092.Write(string.Format("\r\nFlange thickness for Maximum vertical bending stress (Tf_bk) : {0}", outputTf_bk.Val), EnumCategory.General, EnumPriority.Low);
            SingletonHolder092.Write(string.Format("\r\nCalculation for Flange Thickness within 2/3 of corrugation length ends (Flow D)"), EnumCategory.General, EnumPriority.Low);
            // Each derived value is paired with every input it was built from. The final thickness
            // is linked to both stresses even though only the larger one was used.
            if (Composite.IntermediateCalc)
            {
                SingletonHolder1075.Record(flange.Cf, bw, "2-2-3/2.2.3", "");
                SingletonHolder1075.Record(flange.Cf, flange.Bf, "2-2-3/2.2.3", "");

                SingletonHolder1075.Record(flange.Sigma_bdg_l, this.BM.Mcg_l_max, "2-2-3/2.2.4", "");
                SingletonHolder1075.Record(flange.Sigma_bdg_l, flange.Sf_l, "2-2-3/2.2.4", "");

                SingletonHolder1075.Record(flange.Sigma_bdg_m, this.BM.Mcg_m_max, "2-2-3/2.2.4", "");
                SingletonHolder1075.Record(flange.Sigma_bdg_m, flange.Sf_m, "2-2-3/2.2.4", "");


                SingletonHolder1075.Record(outputTf_bk, flange.Bf, "2-2-3/2.2.3", "");
                SingletonHolder1075.Record(outputTf_bk, flange.Cf, "2-2-3/2.2.3", "");
                SingletonHolder1075.Record(outputTf_bk, flange.Sigma_bdg_l, "2-2-3/2.2.3", "");
                SingletonHolder1075.Record(outputTf_bk, flange.Sigma_bdg_m, "2-2-3/2.2.3", "");
            }
            // The same value is also left in outputTf_bk, so the caller can read it either way.
            return outputTf_bk.Val;
        }
        /// <summary>
        /// Required section modulus of the flange.
        /// </summary>
        public NDataAttribute<double> CalculateReqSMForBuiltUp(LCBFlangeParameters flange, double z, double lcg)
        {
            // The starting 0.0 is replaced in both branches.
            NDataAttribute<double> NcmReqFormulaSmin = 0.0.ToNDataAttribute();

            //////////////////DEBUGGING/////////////////////////
            SingletonHolder092.Write(string.Format("\r\nCalculation for required section modulus for flange starts (Flow E)"), EnumCategory.General, EnumPriority.Low);
            ////////////////////////////////////////////////////

            if (z <= ((((2.0 * lcg) / 3.0) + (InstanceHolder0555.GetLength(this.BM).Val / 1000.0))))
            {
                // Only the attribute object returned here is kept. Its value is overwritten on the
                // next line by the larger of the two limit values.
                NcmReqFormulaSmin = SingletonHolder0025.Calculate(this, flange, flange.Tf.Val);
                NcmReqFormulaSmin.Val = Math.Max(Slot78.GetLimit(FlangeLimitInput.Extract(flange)).Val, InstanceHolder0652.GetDerived(SingletonHolder0184.Extract(flange)).Val);
            }
            else
            {
                // Above the limit, the peak moment over the items of this.BM becomes the
                // requirement directly. It is also stored in the slot that SharedValueHolder075
                // exposes on this.BM, and it throws on an empty item list.
                double maxMoment = InstanceHolder0673.GetItems(this.BM).Max(p => InstanceHolder1283.GetMoment(p).Val);
                SharedValueHolder075.Get(this.BM).Val = maxMoment;
                NcmReqFormulaSmin.Val = maxMoment;
                if (Composite.IntermediateCalc) SingletonHolder1075.Record(NcmReqFormulaSmin, SharedValueHolder075.Get(this.BM), "2-2-3/2.2.4", "");
            }

            //////////////////DEBUGGING/////////////////////////
            SingletonHolder092.Write(string.Format("\r\nSection modulus (Zcg_b) : {0}", NcmReqFormulaSmin), EnumCategory.General, EnumPriority.Low);
            SingletonHolder092.Write(string.Format("\r\nCalculation for required section modulus for flange ends (Flow E)"), EnumCategory.General, EnumPriority.Low);
            ////////////////////////////////////////////////////

            return NcmReqFormulaSmin;
        }
    }
}
