/*
 * Runs the built-up form calculation for the two flanges of a corrugation, plus two helper
 * calculations for corrugation depth and bending radius. FlowForBuiltUpCalculation passes each
 * flange to one calculator, together with the section info value, the z coordinate of the first
 * load entry, the model length and that flange's thickness. It then applies a second computed
 * value to each flange. When the z coordinate is at or below a length-based threshold and an
 * option is checked, it assigns the largest item moment to the corrugation length entry.
 * Intermediate values are recorded only when Composite.IntermediateCalc is set, but the progress
 * messages are always written.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Singletons;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class LCBLocalScantling
    {
        /// <summary>
        /// Each input is resolved again through InstanceHolder0283.Resolve2(this) at every use
        /// instead of being kept in a local. The load array is indexed at its first element
        /// directly, so an empty load array throws before the first Calculate call runs.
        /// </summary>
        public void FlowForBuiltUpCalculation()
        {
            SingletonHolder092.Write("\r\nCalculation for Built-up Form starts (Flow 8)",
                EnumCategory.General, EnumPriority.Normal);

            // The second flange below goes through the same call with the same shared arguments;
            // only the flange and its own thickness differ.
            SharedHolder044.Calculate(this,
                Slot118.GetFirstFlange(InstanceHolder0283.Resolve2(this)),
                SharedValueHolder138.GetValue(StaticHolder008.GetSectionInfo(InstanceHolder0283.Resolve2(this))),
                InstanceHolder0205.ReadValue(SingletonHolder096.GetZCoordinate(
                    InstanceHolder98.GetLoadArray(InstanceHolder0283.Resolve2(this))[0])),
                InstanceHolder0205.ReadValue(SingletonHolder0343.GetLength(m_lcbMdl)),
                FlangeThicknessConverter.GetThickness(Slot118.GetFirstFlange(InstanceHolder0283.Resolve2(this))));

            SharedHolder044.Calculate(this,
                Aster.GetSecondFlange(InstanceHolder0283.Resolve2(this)),
                SharedValueHolder138.GetValue(StaticHolder008.GetSectionInfo(InstanceHolder0283.Resolve2(this))),
                InstanceHolder0205.ReadValue(SingletonHolder096.GetZCoordinate(
                    InstanceHolder98.GetLoadArray(InstanceHolder0283.Resolve2(this))[0])),
                InstanceHolder0205.ReadValue(SingletonHolder0343.GetLength(m_lcbMdl)),
                FlangeThicknessConverter.GetThickness(Aster.GetSecondFlange(InstanceHolder0283.Resolve2(this))));

            // Holder106.Compute takes the flange, the z coordinate and the model length, and its
            // result is applied to that same flange; both Apply calls run after both Calculate
            // calls.
            SingletonHolder1352.Apply(Slot118.GetFirstFlange(InstanceHolder0283.Resolve2(this)),
                Holder106.Compute(this,
                    Slot118.GetFirstFlange(InstanceHolder0283.Resolve2(this)),
                    InstanceHolder0205.ReadValue(SingletonHolder096.GetZCoordinate(
                        InstanceHolder98.GetLoadArray(InstanceHolder0283.Resolve2(this))[0])),
                    InstanceHolder0205.ReadValue(SingletonHolder0343.GetLength(m_lcbMdl))));
            SingletonHolder1352.Apply(Aster.GetSecondFlange(InstanceHolder0283.Resolve2(this)),
                Holder106.Compute(this,
                    Aster.GetSecondFlange(InstanceHolder0283.Resolve2(this)),
                    InstanceHolder0205.ReadValue(SingletonHolder096.GetZCoordinate(
                        InstanceHolder98.GetLoadArray(InstanceHolder0283.Resolve2(this))[0])),
                    InstanceHolder0205.ReadValue(SingletonHolder0343.GetLength(m_lcbMdl))));

            // The threshold is 0.15 times the model length plus the other length divided by 1000.
            // Example: a model length of 200 and a length of 500 give 30 + 0.5 = 30.5, so z = 30
            // enters the branch if the option is checked, while z = 31 skips it. IsChecked is
            // evaluated only when the z test passes.
            if (InstanceHolder0205.ReadValue(SingletonHolder096.GetZCoordinate(
                    InstanceHolder98.GetLoadArray(InstanceHolder0283.Resolve2(this))[0])) <=
                0.15 * InstanceHolder0205.ReadValue(SingletonHolder0343.GetLength(m_lcbMdl)) +
                InstanceHolder0205.ReadValue(InstanceHolder0555.GetLength(InstanceHolder0283.Resolve2(this))) / 1000d &&
                SingletonHolder0485.IsChecked(StaticHolder061.GetOption(m_lcbMdl)))
            {
                // Assigns the largest moment read across all items from GetItems; LINQ Max throws
                // on an empty sequence when the values are non-nullable.
                SingletonHolder1034.Assign(CorrugationLengthReader.Read(InstanceHolder0283.Resolve2(this)),
                    InstanceHolder0673.GetItems(InstanceHolder0283.Resolve2(this)).Max(
                        p => InstanceHolder0205.ReadValue(SingletonHolder0632.GetMoment(p))));

                // This record under 2-2-3/2.2.2 happens only inside the threshold branch.
                if (Composite.IntermediateCalc)
                {
                    SingletonHolder1075.Record(Holder089.GetKey(InstanceHolder0283.Resolve2(this)),
                        CorrugationLengthReader.Read(InstanceHolder0283.Resolve2(this)), "2-2-3/2.2.2", "");
                }
            }

            // Descriptions and records are attached only in intermediate calculation mode; the
            // messages further down are written either way.
            if (Composite.IntermediateCalc)
            {
                InstanceHolder1186.SetDescription(
                    Holder053.GetModulus(Slot118.GetFirstFlange(InstanceHolder0283.Resolve2(this))),
                    "Maximum net section modulus for flange-1, (Zcg-b)1 ");
                InstanceHolder1186.SetDescription(
                    FlangeThicknessConverter.GetThickness(Slot118.GetFirstFlange(InstanceHolder0283.Resolve2(this))),
                    "Thickness of flange-1 within two - third of the corrugation, (tf-b)1");

                InstanceHolder1186.SetDescription(
                    Holder053.GetModulus(Aster.GetSecondFlange(InstanceHolder0283.Resolve2(this))),
                    "Maximum net section modulus for flange-2, (Zcg-b)2 ");
                InstanceHolder1186.SetDescription(
                    FlangeThicknessConverter.GetThickness(Aster.GetSecondFlange(InstanceHolder0283.Resolve2(this))),
                    "Thickness of flange-2 within two - third of the corrugation, (tf-b)2");

                // Both flange moduli are recorded under the same section modulus key and rule
                // reference, one call per flange.
                SingletonHolder1075.Record(SharedValueHolder041.GetSectionModulus(InstanceHolder0283.Resolve2(this)),
                    Holder053.GetModulus(Slot118.GetFirstFlange(InstanceHolder0283.Resolve2(this))), "2-2-3/2.2.4", "");
                SingletonHolder1075.Record(SharedValueHolder041.GetSectionModulus(InstanceHolder0283.Resolve2(this)),
                    Holder053.GetModulus(Aster.GetSecondFlange(InstanceHolder0283.Resolve2(this))), "2-2-3/2.2.4", "");
            }

            // Each value is passed through InstanceHolder0205.ReadValue before interpolation, so
            // the message shows what ReadValue returns.
            SingletonHolder092.Write($"\r\nThickness of Flange 1 within 2/3rd of corrugation (Tf_b1) : {
                InstanceHolder0205.ReadValue(FlangeThicknessConverter.GetThickness(Slot118.GetFirstFlange(InstanceHolder0283.Resolve2(this))))}",
                EnumCategory.General, EnumPriority.Normal);
            SingletonHolder092.Write($"\r\nThickness of Flange 2 within 2/3rd of corrugation (Tf_b2) : {
                InstanceHolder0205.ReadValue(FlangeThicknessConverter.GetThickness(Aster.GetSecondFlange(InstanceHolder0283.Resolve2(this))))}",
                EnumCategory.General, EnumPriority.Normal);
            SingletonHolder092.Write($"\r\nSection modulus of Flange 1 (Zcg_b1) : {
                InstanceHolder0205.ReadValue(Holder053.GetModulus(Slot118.GetFirstFlange(InstanceHolder0283.Resolve2(this))))}",
                EnumCategory.General, EnumPriority.Normal);
            SingletonHolder092.Write($"\r\nSection modulus of Flange 2 (Zcg_b2) : {
                InstanceHolder0205.ReadValue(Holder053.GetModulus(Aster.GetSecondFlange(InstanceHolder0283.Resolve2(this))))}",
                EnumCategory.General, EnumPriority.Normal);

            SingletonHolder092.Write("\r\nCalculation for Built-up Form ends (Flow 8)",
                EnumCategory.General, EnumPriority.Normal);
        }

        /// <summary>
        /// Calculates the required depth of corrugation.
        /// </summary>
        /// <returns>The required depth of corrugation.</returns>
        public double ReqDepthOfCorrugationCalc()
        {
            double result = 0.0;
            // The coefficient is read once and then used both in the calculation and in the
            // message.
            double coeffC = InstanceHolder117.GetCoefficient();

            // The length comes from the model resolved by InstanceHolder0917, not from m_lcbMdl as
            // in the flow above, and it is read a second time for the message.
            result = SharedHolder080.Calculate(
                InstanceHolder0205.ReadValue(SingletonHolder0343.GetLength(InstanceHolder0917.Resolve(this))),
                coeffC);

            SingletonHolder092.Write($"\r\nCoefficient c : {coeffC}, Length of corrugation (Lcg) : {
                InstanceHolder0205.ReadValue(SingletonHolder0343.GetLength(InstanceHolder0917.Resolve(this)))}",
                EnumCategory.General, EnumPriority.Normal);
            SingletonHolder092.Write($"\r\nRequired Depth of Corrugation : {result}",
                EnumCategory.General, EnumPriority.Normal);
            return result;
        }

        /// <summary>
        /// Calculates the required bending radius.
        /// </summary>
        public double RequiredBendingRadius(double tf_off)
        {
            // The radius comes from InstanceHolder0052.Calculate alone; tf_off is passed through
            // unchanged and is logged with the result.
            double result = InstanceHolder0052.Calculate(tf_off);
            SingletonHolder092.Write($"\r\nRequired bending radius : {result}, Tf_off : {tf_off}",
                EnumCategory.General, EnumPriority.Normal);
            return result;
        }
    }
}
