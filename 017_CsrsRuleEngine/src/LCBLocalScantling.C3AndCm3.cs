/*
 * Computes the C3 and Cm3 values and their intermediate quantities for one LCBLocalScantling
 * instance. It resolves an input object and a depth of corrugation, then passes eleven input
 * values to InstanceHolder0512.Calculate, which returns eleven results through out parameters.
 * Each result is stored in its own accessor on a section object. When the IntermediateCalc flag is
 * set, it records which inputs and earlier results each value depends on. It then writes every
 * result to the log.
 */
#region Using Directives

using System.Linq.Expressions;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.Interfaces;
using Csrs.DataModelEntities;
using CsrsModule = Csrs.Common.Composite.Csrs;
using Microsoft.Practices.Unity;
using Singletons;

#endregion

namespace Csrs.RuleEngine
{
    public partial class LCBLocalScantling
    {
        #region Public

        #region C3AndCm3Calculation

        public void C3AndCm3Calculation()
        {
            // Every Record call below uses this same reference, so all recorded dependencies from
            // this method point to one rule reference.
            const string ruleReference = "2-2-3/2.2.4";
            // None of these is initialised here because each is an out argument of Calculate,
            // which assigns all eleven before they are read.
            double Adl, Abl, Rbl, l0, A3, Am3, B3, Bm3, C3, Cm3, Bav_l;

            // The same input object supplies the calculation arguments and the sources for the
            // Record calls, so they always refer to the same values.
            var input = InstanceHolder0917.Resolve(this);
            // The depth is read once. It is cast to double for Calculate and is also formatted
            // three times for the Record calls.
            var depthOfCorrugation = Holder032.GetValue(Holder040.GetOffset(SingletonHolder132.Resolve(this))).Value;

            // All arguments are doubles passed by position, so a swapped argument or out variable
            // would still compile but give wrong values. The out order (Adl, A3, Am3, B3, Bm3,
            // Bav_l, l0, Abl, Rbl, C3, Cm3) differs from the declaration order above. The first
            // two inputs are read through SingletonHolder0485 and the rest through
            // InstanceHolder0205.
            InstanceHolder0512.Calculate(
                SingletonHolder0485.ReadValue(StaticHolder061.Get(input)),
                SingletonHolder0485.ReadValue(SharedValueHolder033.Get(input)),
                InstanceHolder0205.ReadValue(StaticHolder038.Get(input)),
                InstanceHolder0205.ReadValue(WidthAccessor.Get(input)),
                InstanceHolder0205.ReadValue(SharedValueHolder114.Get(input)),
                (double)depthOfCorrugation,
                InstanceHolder0205.ReadValue(SingletonHolder104.Get(input)),
                InstanceHolder0205.ReadValue(SingletonHolder0343.Get(input)),
                InstanceHolder0205.ReadValue(Holder050.Get(input)),
                InstanceHolder0205.ReadValue(SingletonHolder1453.Get(input)),
                InstanceHolder0205.ReadValue(SingletonHolder0943.Get(input)),
                out Adl, out A3, out Am3, out B3, out Bm3, out Bav_l, out l0, out Abl, out Rbl, out C3, out Cm3);

            // The section is resolved only after the calculation, and every result is written into
            // it.
            var section = StaticHolder008.GetSectionInfo(InstanceHolder0283.Resolve2(this));

            // This pairing of accessors with results is what the Record calls and log lines rely
            // on. For example, InstanceHolder032 holds Adl, SingletonHolder049 holds Abl,
            // SectionAccessor holds Rbl and InstanceHolder0407 holds C3.
            SingletonHolder1034.Assign(InstanceHolder032.Get(section), Adl);
            SingletonHolder1034.Assign(PlateAccessor.Get(section), A3);
            SingletonHolder1034.Assign(InstanceHolder1056.Get(section), Am3);
            SingletonHolder1034.Assign(GirderAccessor.Get(section), B3);
            SingletonHolder1034.Assign(SingletonHolder1093.Get(section), Bm3);
            SingletonHolder1034.Assign(SingletonHolder0605.Get(section), Bav_l);
            SingletonHolder1034.Assign(InstanceHolder0053.Get(section), l0);
            SingletonHolder1034.Assign(SingletonHolder049.Get(section), Abl);
            SingletonHolder1034.Assign(SectionAccessor.Get(section), Rbl);
            SingletonHolder1034.Assign(InstanceHolder0407.Get(section), C3);
            SingletonHolder1034.Assign(SingletonHolder0055.Get(section), Cm3);

            // Only the dependency recording depends on this flag. The assignments above and the
            // log writes below run either way.
            if (Csrs.Common.Composite.IntermediateCalc)
            {
                // Each Record takes a target, the item it depends on, the rule reference and an
                // empty string. Here Abl is linked to two inputs and to the depth.
                SingletonHolder1075.Record(SingletonHolder049.Get(section), SingletonHolder104.Get(input), ruleReference, "");
                SingletonHolder1075.Record(SingletonHolder049.Get(section), WidthAccessor.Get(input), ruleReference, "");
                // The depth is a plain number rather than an accessor of input, so it is wrapped
                // with a label and the unit "mm" before it can be recorded.
                SingletonHolder1075.Record(SingletonHolder049.Get(section), SharedHolder031.Format(depthOfCorrugation, "Depth of corrugation, dcg", "mm"), ruleReference, "");

                SingletonHolder1075.Record(SingletonHolder0605.Get(section), WidthAccessor.Get(input), ruleReference, "");
                SingletonHolder1075.Record(SingletonHolder0605.Get(section), SharedHolder031.Format(depthOfCorrugation, "Depth of corrugation, dcg", "mm"), ruleReference, "");

                // Rbl depends on the computed Abl and Bav_l as well as on inputs, which forms a
                // chain of recorded results.
                SingletonHolder1075.Record(SectionAccessor.Get(section), SingletonHolder049.Get(section), ruleReference, "");
                SingletonHolder1075.Record(SectionAccessor.Get(section), Holder050.Get(input), ruleReference, "");
                SingletonHolder1075.Record(SectionAccessor.Get(section), SingletonHolder1453.Get(input), ruleReference, "");
                SingletonHolder1075.Record(SectionAccessor.Get(section), SingletonHolder0605.Get(section), ruleReference, "");
                SingletonHolder1075.Record(SectionAccessor.Get(section), SingletonHolder104.Get(input), ruleReference, "");

                SingletonHolder1075.Record(InstanceHolder032.Get(section), StaticHolder038.Get(input), ruleReference, "");
                SingletonHolder1075.Record(InstanceHolder032.Get(section), SharedValueHolder114.Get(input), ruleReference, "");
                SingletonHolder1075.Record(InstanceHolder032.Get(section), SharedHolder031.Format(depthOfCorrugation, "Depth of corrugation, dcg", "mm"), ruleReference, "");

                // A3 and B3 each depend on Rbl, and Am3 and Bm3 do the same further down.
                SingletonHolder1075.Record(PlateAccessor.Get(section), SectionAccessor.Get(section), ruleReference, "");
                SingletonHolder1075.Record(GirderAccessor.Get(section), SectionAccessor.Get(section), ruleReference, "");

                // C3 links to one input plus Adl, A3 and B3. Cm3, recorded below, follows the same
                // pattern with Am3 and Bm3.
                SingletonHolder1075.Record(InstanceHolder0407.Get(section), SingletonHolder0943.Get(input), ruleReference, "");
                SingletonHolder1075.Record(InstanceHolder0407.Get(section), InstanceHolder032.Get(section), ruleReference, "");
                SingletonHolder1075.Record(InstanceHolder0407.Get(section), PlateAccessor.Get(section), ruleReference, "");
                SingletonHolder1075.Record(InstanceHolder0407.Get(section), GirderAccessor.Get(section), ruleReference, "");

                SingletonHolder1075.Record(InstanceHolder0053.Get(section), StaticHolder038.Get(input), ruleReference, "");
                SingletonHolder1075.Record(InstanceHolder0053.Get(section), SingletonHolder104.Get(input), ruleReference, "");
                SingletonHolder1075.Record(InstanceHolder0053.Get(section), SingletonHolder0343.Get(input), ruleReference, "");

                SingletonHolder1075.Record(InstanceHolder1056.Get(section), SectionAccessor.Get(section), ruleReference, "");
                SingletonHolder1075.Record(SingletonHolder1093.Get(section), SectionAccessor.Get(section), ruleReference, "");

                SingletonHolder1075.Record(SingletonHolder0055.Get(section), SingletonHolder0943.Get(input), ruleReference, "");
                SingletonHolder1075.Record(SingletonHolder0055.Get(section), InstanceHolder032.Get(section), ruleReference, "");
                SingletonHolder1075.Record(SingletonHolder0055.Get(section), InstanceHolder1056.Get(section), ruleReference, "");
                SingletonHolder1075.Record(SingletonHolder0055.Get(section), SingletonHolder1093.Get(section), ruleReference, "");
            }

            // Each message starts with "\r\n" so it appears on its own line, and every message is
            // logged as General with Medium priority.
            SingletonHolder092.Write(string.Format("\r\nAverage width of longitudinal bulkhead lower stool (Bav_l) : {0}", Bav_l), EnumCategory.General, EnumPriority.Medium);
            SingletonHolder092.Write(string.Format("\r\nAdl : {0}, Abl : {1}, Rbl : {2}, l0 : {3}", Adl, Abl, Rbl, l0), EnumCategory.General, EnumPriority.Medium);
            SingletonHolder092.Write(string.Format("\r\nA3 : {0}, Am3 : {1}, B3 : {2}, Bm3 : {3}", A3, Am3, B3, Bm3), EnumCategory.General, EnumPriority.Medium);
            SingletonHolder092.Write(string.Format("\r\nBending moment coefficient at lower end of lcg C3 : {0}", C3), EnumCategory.General, EnumPriority.Medium);
            SingletonHolder092.Write(string.Format("\r\nBending moment coefficient at midlength  of lcg Cm3 : {0}", Cm3), EnumCategory.General, EnumPriority.Medium);
        }

        #endregion

        #endregion
    }
}
