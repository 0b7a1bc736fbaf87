/*
 * Works out the height of dry bulk cargo at a load calculation point for one load set. The method
 * writes every result into the LoadSet's DataValue properties instead of returning them, so
 * callers read them from loadSet afterwards. A sign test on LineLoadPSideLowerBracketPHeight
 * selects one of two formula chains. The transverse position of the point then picks the final
 * load-point height. When Composite.IntermediateCalc is on, each result's inputs are recorded
 * against it with a reference label. Any exception is logged and swallowed.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Modeler;
using Singletons;
using System;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class InternalPressure
    {
        /// <summary>
        /// All doubles are plain inputs. Values read from loadSet (DryCargoDensity,
        /// FwdDistOfTransAndLongBhdsBasicValue, LengthOfCargoHold) must already be set before this
        /// call. Results are left in LineLoadPSideLowerBracketPHeight, HeightOfCargoPFilled,
        /// HeightOfCargoPAtLoadPoint and LoadPPointPHOfLoadPointPHeight, plus either
        /// HeightOfCargoPPeak or the two PartlyFilled values, depending on the branch taken.
        /// </summary>
        private void HeightOfCargoPFilledCalc(double M, double bh, double hHPL, double bIB, double vts, double lcpYvalue, LoadSet loadSet)
        {
            double lcpY = 0.0;
            try
            {
                // Only the distance from the centreline matters for the range tests below, so a
                // point at y = -3.2 is treated the same as one at y = 3.2.
                lcpY = Math.Abs(lcpYvalue);
                // This value is computed first because its sign decides which chain below fills
                // the height properties, and the recording section tests it again.
                loadSet.LineLoadPSideLowerBracketPHeight.DataValue = Sentinel008.Format(M, loadSet.DryCargoDensity.DataValue, bh, hHPL, loadSet.FwdDistOfTransAndLongBhdsBasicValue.DataValue, loadSet.LengthOfCargoHold.DataValue, bIB, vts);
                if (loadSet.LineLoadPSideLowerBracketPHeight.DataValue >= 0.0)
                {
                    // For a non-negative value the filled height is taken directly as bh. Only the
                    // peak and load-point heights are then computed from it.
                    loadSet.HeightOfCargoPFilled.DataValue = bh;
                    loadSet.HeightOfCargoPPeak.DataValue = StaticHolder093.Format(bh, loadSet.FwdDistOfTransAndLongBhdsBasicValue.DataValue);
                    loadSet.HeightOfCargoPAtLoadPoint.DataValue = Holder130.Format(hHPL, loadSet.LineLoadPSideLowerBracketPHeight.DataValue, loadSet.HeightOfCargoPPeak.DataValue);
                }
                else
                {
                    // For a negative value the filled height comes from a formula instead. The
                    // next three lines depend on each other in order: PartlyFilled needs the
                    // filled height, PartlyFilledPeak needs the filled height too, and AtLoadPoint
                    // needs both of them. Only this branch writes the PartlyFilled properties, and
                    // HeightOfCargoPPeak is not touched here.
                    loadSet.HeightOfCargoPFilled.DataValue = InstanceHolder0187.Format(loadSet.LengthOfCargoHold.DataValue, M, loadSet.DryCargoDensity.DataValue, vts, hHPL, bh, bIB, loadSet.FwdDistOfTransAndLongBhdsBasicValue.DataValue);
                    loadSet.HeightOfCargoPPartlyFilled.DataValue = SelfHolder038.Format(hHPL, loadSet.HeightOfCargoPFilled.DataValue, bIB, bh);
                    loadSet.HeightOfCargoPPartlyFilledPeak.DataValue = InstanceHolder91.Format(loadSet.HeightOfCargoPFilled.DataValue, bh, loadSet.FwdDistOfTransAndLongBhdsBasicValue.DataValue);
                    loadSet.HeightOfCargoPAtLoadPoint.DataValue = InstanceHolder1347.Format(loadSet.HeightOfCargoPPartlyFilled.DataValue, loadSet.HeightOfCargoPPartlyFilledPeak.DataValue);
                }
                // Near the centreline the load-point height equals the height at the load point.
                // The limit is a quarter of bh rounded to two decimals; for example, bh = 20 gives
                // a limit of 5, so |y| = 3.2 takes this path.
                if (lcpY <= (Math.Round(bh, 2) / 4.0))
                {
                    loadSet.LoadPPointPHOfLoadPointPHeight.DataValue = loadSet.HeightOfCargoPAtLoadPoint.DataValue;
                }
                else
                {
                    // This middle band runs up to half of the rounded filled height. With a filled
                    // height of 16 the limit is 8, so |y| = 6 uses the formula below. Beyond the
                    // band the property is not assigned here and keeps whatever value it already
                    // had.
                    if (lcpY <= (Math.Round(loadSet.HeightOfCargoPFilled.DataValue, 2) / 2.0))
                    {
                        loadSet.LoadPPointPHOfLoadPointPHeight.DataValue = InstanceHolder1033.Format(loadSet.HeightOfCargoPAtLoadPoint.DataValue, lcpYvalue, bh, loadSet.FwdDistOfTransAndLongBhdsBasicValue.DataValue);
                    }
                }

                // Everything below only records how the results were derived. It does not change
                // any computed value.
                if (Composite.IntermediateCalc == true)
                {
                    // The raw inputs are wrapped as DataAttribute objects with a description and a
                    // unit. This lets them be recorded next to loadSet's own attributes.
                    DataAttribute<double> bh_ =loadSet.RuleEngineDataAttributeCreator.DefineRuleEngineParamOutput(bh, "Breadth of considered cargo hold, B_H", "m");


                    DataAttribute<double> hHPL_ =loadSet.RuleEngineDataAttributeCreator.DefineRuleEngineParamOutput(hHPL, "Distance from inner bottom to intersection of hopper tank and side shell/inner side, h_HPL", "m");
                   
                    DataAttribute<double> M_ =loadSet.RuleEngineDataAttributeCreator.DefineRuleEngineParamOutput(M, "Mass of bulk cargo, M", "t");
                    DataAttribute<double> bIB_ =loadSet.RuleEngineDataAttributeCreator.DefineRuleEngineParamOutput(bIB, "Breadth of inner bottom, B_IB", "m");
                    DataAttribute<double> vts_ =loadSet.RuleEngineDataAttributeCreator.DefineRuleEngineParamOutput(vts, "Total volume of lower bulkhead stools in the considered hold , V_TS", "m3");
                    DataAttribute<double> lcpY_ =loadSet.RuleEngineDataAttributeCreator.DefineRuleEngineParamOutput(lcpY, "Y co-ordinate of the load calculation point , y", "m");

                    // These three conditions follow the load-point cases above, so the recorded
                    // inputs match the path that produced LoadPPointPHOfLoadPointPHeight.
                    if (lcpY <= (loadSet.HeightOfCargoPFilled.DataValue / 2.0) && lcpY > (bh / 4.0))
                    {
                        loadSet.RecordIntermediateResult(loadSet.LoadPPointPHOfLoadPointPHeight, bh_, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.LoadPPointPHOfLoadPointPHeight, loadSet.FwdDistOfTransAndLongBhdsBasicValue, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.LoadPPointPHOfLoadPointPHeight, lcpY_, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.LoadPPointPHOfLoadPointPHeight, loadSet.HeightOfCargoPAtLoadPoint, "1-4-6/2.3.2");
                        loadSet.RecordIntermediateResult(loadSet.LoadPPointPHOfLoadPointPHeight, loadSet.HeightOfCargoPFilled, "");
                    }
                    // This is the centreline case. Only bh, y and the height at the load point fed
                    // the result.
                    if (lcpY <= (bh / 4.0))
                    {
                        loadSet.RecordIntermediateResult(loadSet.LoadPPointPHOfLoadPointPHeight, bh_, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.LoadPPointPHOfLoadPointPHeight, lcpY_, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.LoadPPointPHOfLoadPointPHeight, loadSet.HeightOfCargoPAtLoadPoint, "1-4-6/2.3.2");
                    }
                    // Past half the filled height, y and the filled height are recorded even
                    // though no value was assigned for this case above.
                    if (lcpY > (loadSet.HeightOfCargoPFilled.DataValue / 2.0))
                    {
                        loadSet.RecordIntermediateResult(loadSet.LoadPPointPHOfLoadPointPHeight, lcpY_, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.LoadPPointPHOfLoadPointPHeight, loadSet.HeightOfCargoPFilled, "");
                    }

                    // Inputs to the sign-deciding value are recorded on every run, whichever
                    // branch was taken.
                    loadSet.RecordIntermediateResult(loadSet.LineLoadPSideLowerBracketPHeight, M_, "1-4-6/Symbols");
                    loadSet.RecordIntermediateResult(loadSet.LineLoadPSideLowerBracketPHeight, loadSet.DryCargoDensity, "1-4-6/2.3.3");
                    loadSet.RecordIntermediateResult(loadSet.LineLoadPSideLowerBracketPHeight, bh_, "1-4-6/Symbols");
                    loadSet.RecordIntermediateResult(loadSet.LineLoadPSideLowerBracketPHeight, loadSet.LengthOfCargoHold, "1-4-6/Symbols");
                    loadSet.RecordIntermediateResult(loadSet.LineLoadPSideLowerBracketPHeight, bIB_, "1-4-6/Symbols");
                    loadSet.RecordIntermediateResult(loadSet.LineLoadPSideLowerBracketPHeight, hHPL_, "1-4-6/Symbols");
                    loadSet.RecordIntermediateResult(loadSet.LineLoadPSideLowerBracketPHeight, loadSet.FwdDistOfTransAndLongBhdsBasicValue, "1-4-6/Symbols");
                    loadSet.RecordIntermediateResult(loadSet.LineLoadPSideLowerBracketPHeight, vts_, "1-4-6/Symbols");
                    // This repeats the earlier sign test, so the recorded inputs match the chain
                    // that actually ran.
                    if (loadSet.LineLoadPSideLowerBracketPHeight.DataValue >= 0.0)
                    {
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPAtLoadPoint, hHPL_, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPAtLoadPoint, loadSet.LineLoadPSideLowerBracketPHeight, "1-4-6/2.3.2");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPAtLoadPoint, loadSet.HeightOfCargoPPeak, "1-4-6/2.3.2");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPPeak, bh_, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPPeak, loadSet.FwdDistOfTransAndLongBhdsBasicValue, "1-4-6/Symbols");
                    }
                    else
                    {
                        // The partly filled chain records each intermediate against its own
                        // inputs. Together these entries form a trail from the load-point height
                        // back to the filled-height inputs.
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPAtLoadPoint, loadSet.LineLoadPSideLowerBracketPHeight, "1-4-6/2.3.2");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPAtLoadPoint, loadSet.HeightOfCargoPPartlyFilled, "1-4-6/2.3.2");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPAtLoadPoint, loadSet.HeightOfCargoPPartlyFilledPeak, "1-4-6/2.3.2");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPPartlyFilled, bh_, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPPartlyFilled, bIB_, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPPartlyFilled, hHPL_, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPPartlyFilled, loadSet.HeightOfCargoPFilled, "1-4-6/2.3.2");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPPartlyFilledPeak, bh_, "");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPPartlyFilledPeak, loadSet.FwdDistOfTransAndLongBhdsBasicValue, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPPartlyFilledPeak, loadSet.HeightOfCargoPFilled, "");
                        // The filled height has recorded inputs only in this branch. In the other
                        // branch it is simply bh.
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPFilled, M_, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPFilled, loadSet.DryCargoDensity, "1-4-6/2.3.3");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPFilled, bh_, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPFilled, loadSet.LengthOfCargoHold, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPFilled, vts_, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPFilled, hHPL_, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPFilled, bIB_, "1-4-6/Symbols");
                        loadSet.RecordIntermediateResult(loadSet.HeightOfCargoPFilled, loadSet.FwdDistOfTransAndLongBhdsBasicValue, "1-4-6/Symbols");
                    }
                }
            }
            catch (Exception ex)
            {
                // The error is logged without being rethrown. Any properties assigned before the
                // failure keep their new values, and the rest keep their old ones.
                new ErrorLogger().RecordError(@"Dry bulk cargo pressure - height of partially filled cargo calculation error", ex, EnumCategory.Calculation, EnumPriority.High);
            }
        }
    }
}
