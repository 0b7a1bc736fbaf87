/*
 * Computes internal tank pressures at a compartment load point: a dynamic design pressure (P_fd)
 * in InternalPressure and a static pressure (P_ls) in the nested InternalPressureRules singleton.
 * Each path gathers head heights and accelerations from the compartment, load condition and tank
 * tables, hands them to a pressure helper, then tags the LoadSet with the pressure type and rule
 * reference and appends its symbol to the load-set definition at most once. When
 * Composite.IntermediateCalc is set, intermediate composite breakdowns are also recorded on the
 * load set. Both paths log their results and return the pressure value to the caller.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.EventAggregator;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class InternalPressure
    {
        /// <summary>
        /// Returns the design pressure and, as side effects, fills the LoadSet's Fulll, Fullt,
        /// XReference, XBhd and point data and updates the compartment's boundary x-coordinates.
        /// </summary>
        double CalculateDesignPressure(InternalPressure intPressure, IntermediatePressure intermediatePressure, LoadSet loadSet,
            CompartmentInformation compartment, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads)
        {
            DynamicPressureLoadContext loadContext = new DynamicPressureLoadContext();
            loadContext.compartment = compartment;
            double _intPfd = 0.0;
            double _hcvPg = 0.0;
            List<VjPoint> listOfPg = new List<VjPoint>();
            double x_bhd = 0.0;
            // The load context carries the compartment so that its filter predicates can match
            // holds and tanks against it.
            CargoTankDHOT _dhtTankdata = new CargoTankDHOT().GetListOfDHTTank();
            CargoTank cargoHold = null;
            var _bhdframeData = GetBulkheadFrameTableData();

            // Corrugated centre bulkheads keep their holds in two tables, so the plated
            // multi-strake table is searched only when the corrugated one has no match; other
            // bulkhead types use the single multi-strake table.
            if (_bhdframeData.BulkheadFrame.BhdType == Common.CommonEntities.Enumeration.BHDFrameType.CenterCorrugatedBhd)
            {
                loadContext._cargoHold = _bhdframeData.TblBulkheadFrameTrBhd.MultiStrakeBhd.CargoHolds.FirstOrDefault(loadContext.IsHoldInFilteredCompartment)
                    ?? _bhdframeData.TblBulkheadFrameTrBhd.MultiStrakePlatBhd.CargoHolds.FirstOrDefault(loadContext.IsHoldInFilteredGroup);
            }
            else
            {
                loadContext._cargoHold = _bhdframeData.MultiStrake.CargoHolds.FirstOrDefault(loadContext.IsHoldInFilteredSet);
            }

            // SingleOrDefault throws if more than one tank matches the hold, so the tank table
            // must hold at most one match per hold.
            if (loadContext._cargoHold != null && _dhtTankdata != null)
            {
                cargoHold = _dhtTankdata.CargoTank.SingleOrDefault(loadContext.IsFilteredTankInHold);
            }
            // Without a matching tank, both heights stay at 0.0 and FM_IP and FT_IP receive zero.
            if (cargoHold != null)
            {
                _intPfd = cargoHold.Td.Value;
                _hcvPg = cargoHold.HpHcvAtTop.Value;
            }
            // CalcCompartmentDistanceFromAP also returns, through out parameters, the bulkhead
            // x-position and the list of points; both are stored into loadSet below.
            compartment.SetBndryAndMidPoint_xCoordinate(CalcCompartmentDistanceFromAP(compartment.CompartmentDefaultOffsetPoint, acceleration.X, compartment.Xcoord, out x_bhd, out listOfPg));

            // The longitudinal (Fulll) and transverse (Fullt) factors are stored on the load set
            // first, because IntPressureFd reads them back from there.
            loadSet.Fulll.Value = FM_IP(intermediatePressure.LoadCondition.Draught, compartment.CargoContent.ContentType, compartment.ReferencePoint.Z.Value,
                intermediatePressure.LoadPoint.Z.Value, _intPfd, acceleration.LongitudinalAcc.Value);
            loadSet.Fullt.Value = FT_IP(intermediatePressure.LoadCondition.Draught, compartment.CargoContent.ContentType, compartment.ReferencePoint.Z.Value,
                intermediatePressure.LoadPoint.Z.Value, _hcvPg, acceleration.TransverseAcc.Value);
            loadSet.XReference.Value = XReference.Value;
            loadSet.XBhd.Value = x_bhd;
            loadSet.SetData(listOfPg);
            // SetPValues is given the load condition's Tb before IntPressureFd runs.
            SetPValues(intermediatePressure.PressureCondition.Tb);
            double _pfd = intPressure.IntPressureFd(intermediatePressure.LoadPoint, compartment.ReferencePoint, acceleration.X, hullGirderLoads.FsCr.Value,
                loadSet.Fulll.Value, loadSet.Fullt.Value, ReferenceDepth.Value);
            loadSet.Pfd.DynamicPressureType = InternalDynamicPressureType.Spl;
            loadSet.PfdDescription.RuleReference = "1-4-6/1.5.1";
            // The Contains check stops ", P_fd" from being appended again when the same load set
            // is processed more than once.
            if (!loadSet.PfdDescription.LoadSetDefinition.Contains("P_fd"))
            {
                loadSet.PfdDescription.LoadSetDefinition = loadSet.PfdDescription.LoadSetDefinition + ", P_fd";
            }
            // The composite breakdown is built only once per load set: if Pfd already has
            // composites, it is kept.
            if (Composite.IntermediateCalc == true && loadSet.Pfd.Composites == null)
            {
                _pfcFD(loadSet, hullGirderLoads, acceleration, compartment, intermediatePressure);
            }

            Log(string.Format("\r\nReference Point coordinates: x:{0}, y:{1}, z:{2}",
                compartment.ReferencePoint.X.Value,
                compartment.ReferencePoint.Y.Value,
                compartment.ReferencePoint.Z.Value),
                EnumCategory.Information, EnumPriority.High);

            Log(string.Format("Full_L:{0}, Full_T:{1}", loadSet.Fulll.Value, loadSet.Fullt.Value), EnumCategory.Information, EnumPriority.High);

            Log(string.Format("Pressure (Pfd) : {0}", _pfd), EnumCategory.Information, EnumPriority.High);

            // The pressure is returned here and is not written into loadSet in this method.
            return _pfd;

        }

        [Serializable]
        private sealed partial class InternalPressureRules
        {
            /// <summary>
            /// Static fields make one shared instance, and every delegate below is shared by every
            /// user of the type, so reassigning one affects all callers.
            /// </summary>
            public static readonly InternalPressureRules Instance = new InternalPressureRules();
            public static IntPressureDelegate PressureRuleOne;
            public static IntPressureDelegate PressureRuleTwo;
            public static IntPressureDelegate PressureRuleThree;
            public static IntPressureDelegate PressureRuleFour;
            public static IntPressureDelegate PressureRuleFive;
            public static xDistanceBHD BhdDistanceRuleOne;
            public static xDistanceBHD BhdDistanceRuleTwo;
            public static xDistanceBHD BhdDistanceRuleThree;
            public static cargoTypedelegate CargoTypeRuleOne;
            public static cargoTypedelegate CargoTypeRuleTwo;
            public static cargoTypedelegate CargoTypeRuleThree;
            public static cargoTypedelegate CargoTypeRuleFour;
            public static Func<SectionModel, bool> SectionFilter;
            public static Func<StrakeModel, bool> StrakeFilter;
            public static Func<StrakeModel, double> StrakeThicknessSelectorOne;
            public static Func<StrakeModel, double> StrakeThicknessSelectorTwo;
            public static Func<StrakeModel, double> StrakeThicknessSelectorThree;
            public static Func<StrakeModel, double> StrakeThicknessSelectorFour;
            public static Func<StrakeModel, double> StrakeThicknessSelectorFive;
            public static Func<StrakeModel, double> StrakeThicknessSelectorSix;
            public static Func<double[], double> ValuesSelectorOne;
            public static Func<double[], double> ValuesSelectorTwo;
            public static Func<StrakeModel, bool> StrakeFilterOne;
            public static Func<StrakeModel, bool> StrakeFilterTwo;
            public static Func<StrakeModel, bool> StrakeFilterThree;
            public static Func<NodeDisplay, double?> NodeDisplayNullableSelector;
            public static Func<StrakeModel, double> StrakeValueSelectorOne;
            public static Func<StrakeModel, double> StrakeValueSelectorTwo;

            /// <summary>
            /// Returns only the numeric static pressure; the pressure type, rule reference and any
            /// composites are recorded on loadSet.
            /// </summary>
            internal double CalculateStaticPressure(InternalPressure intPressure, IntermediatePressure intermediatePressure, LoadSet loadSet,
                CompartmentInformation compartment, Acceleration acceleration, EnumLoadCase loadCase, LoadCombinationFactor lcf, HullGirderLoads hullGirderLoads)
            {
                // By default the head reference is the compartment top; the FLT branch below
                // replaces it.
                double _intPfd = compartment.ZTop.Value;
                // Both values have a floor of 25: a valve setting of 12 becomes 25, while 30 stays
                // 30.
                double _ppv = Math.Max(compartment.PressureValveSetting.Value, 25);
                double _hcvPg = Math.Max(compartment.HpHcvAtTop.Value, 25);
                //compartment is FLT and content is FLT
                if (compartment.CompartmentDetail.CompartmentType == CompartmentType.FLT &&
                    compartment.CargoContent.ContentType == ContentType.FLT)
                {
                    // For FLT content in an FLT compartment, the P-value Z is divided by 1000 and
                    // 0.76 is added; a Z of 15000 gives 15.76.
                    _intPfd = m_dataQueryAPI.GetListOfPValue(intermediatePressure.PressureCondition.Tb, false).Z.Value / 1000 + 0.76;
                }
                // The content type passed on may differ from the compartment's own type: on MPP
                // ships with full (not partial) loading, FLT content in an FLT tank is treated as
                // CWB.
                var cgt = compartment.CargoContent.ContentType;
                //Ballast content is for partial tank loading where content is same as compartment type
                if (GetShipDetails().ShipType == ShipType.MPP && !intermediatePressure.Loading.IdPartialLoading && compartment.CompartmentDetail.CompartmentType == CompartmentType.FLT
                && compartment.CargoContent.ContentType == ContentType.FLT)
                {
                    cgt = ContentType.CWB;
                }
                // The head argument is an absolute difference, so it is never negative: with a
                // reference of 15.76 and Zcoord 10 it is 5.76, and with a reference of 8 and
                // Zcoord 10 it is 2.
                DataAttribute<double> _intPls = intPressure.GetUpgl18723(
                    intermediatePressure.LoadCondition.Draught, loadSet.Acc.LongAcc, compartment.WCoGInformation.Xg, cgt,
                        intermediatePressure.LoadPoint.Z.Value, intPressure.XReference.Value, compartment.Ycoord.Value, compartment.Zcoord.Value,
                        _ppv, Math.Abs(_intPfd - compartment.Zcoord.Value), _hcvPg);
                loadSet.Pls.StaticPressureType = InternalStaticPressureType.Dsa;
                loadSet.PlsDescription.RuleReference = "1-4-6/1.2";
                // As with P_fd, the symbol is appended only when it is not already present.
                if (!loadSet.PlsDescription.LoadSetDefinition.Contains("P_ls"))
                {
                    loadSet.PlsDescription.LoadSetDefinition = loadSet.PlsDescription.LoadSetDefinition + ", P_ls";
                }
                // The FPP condition result is reset to null before the composites are copied, so
                // values left from an earlier run are not carried over; each composite is then
                // passed with empty strings for the two text arguments.
                if (Composite.IntermediateCalc == true)
                {
                    loadSet.PlsDescription.IpPlate18_1_FppCondition_ret = null;
                    if (_intPls.Composites != null)
                    {
                        foreach (Composite q in _intPls.Composites)
                        {
                            loadSet.PlsDescription.SetResponsibilityValues11(q, "", "");
                        }
                    }
                }

                Log(string.Format("Pressure (Pls) : {0}", _intPls), EnumCategory.Information, EnumPriority.High);

                // The log line above formats the whole DataAttribute, while only its Value is
                // returned.
                return _intPls.Value;
            }
        }
    }
}
