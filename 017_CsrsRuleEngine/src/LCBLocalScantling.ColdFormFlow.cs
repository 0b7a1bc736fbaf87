/*
 * Runs the cold-formed thickness calculation for a longitudinal corrugated tank. It first runs
 * Initeyeshot on a separate STA thread and waits for it to finish. Only if m_eyeshotKernel is
 * non-null afterwards does it compute the bracket-flange, section-modulus and shear thicknesses,
 * choose the governing web and flange thickness from the first load point's height, and log a
 * summary. All inputs and results pass through the shared LongCorrugationTank object, so tfBkt,
 * tnZ and the corrugation span must be set before the selection step reads them. Exceptions thrown
 * on this thread are logged as errors and not rethrown.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using Csrs.Modeler;
using Microsoft.Practices.Unity;
using System;
using System.Linq;
using System.Threading;

namespace Csrs.RuleEngine
{
    public partial class LCBLocalScantling
    {
        public void FlowForColdFormCalculation()
        {
            try
            {
                // The apartment state must be set before Start, because SetApartmentState throws
                // once the thread has started.
                m_threadEyeshot = new Thread(Initeyeshot);
                m_threadEyeshot.SetApartmentState(ApartmentState.STA);
                m_threadEyeshot.Start();

                Csrs.Common.Trace.TraceManager.LogManager.AddLogEntry(
                    string.Format("\r\nCalculation for Cold Form starts (Flow 3)"),
                    Csrs.Common.CommonEntities.Enumeration.EnumCategory.Info,
                    Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);

                // Spins until the worker is alive or already stopped; the Stopped test keeps a
                // thread that finished before the first check from looping forever. Join then
                // blocks until Initeyeshot returns.
                while (!m_threadEyeshot.IsAlive && (m_threadEyeshot.ThreadState & ThreadState.Stopped) == 0)
                    ;
                Thread.Sleep(1);
                m_threadEyeshot.Join();

                // When the kernel is null, nothing is calculated and no summary is logged, and the
                // method returns without any error entry.
                if (m_eyeshotKernel != null)
                {
                    // Reads loadPoints[0], so an empty load-point list raises an exception, which
                    // the handler below logs.
                    LongCorrugationTank.corrugationVerticalFlange.tfBkt.MyValue = CalculateTfBk(
                        LongCorrugationTank.corrugatedTankWeb.mtrlTwX,
                        LongCorrugationTank.loadPoints[0].zCoord.MyValue,
                        m_lcbMdl.dLcb.MyValue);
                    LongCorrugationTank.tnZ.MyValue = CalculateTnZ(LongCorrugationTank.corrugationVerticalFlange);
                    LongCorrugationTank.ApplyCorrugationSpan(GetCorrugationSpan(ActiveModel.dLcb.MyValue));

                    // The shear thickness applies only to cold-formed configurations whose load
                    // point lies at or below 0.15·dLcb plus bCorrTank/1000. For example, dLcb 20
                    // and bCorrTank 500 give 3.0 + 0.5 = 3.5, so z = 3.2 qualifies. Otherwise
                    // tnShr keeps whatever value it already had.
                    if (LongCorrugationTank.loadPoints[0].zCoord.MyValue
                        <= 0.15 * m_lcbMdl.dLcb.MyValue + LongCorrugationTank.bCorrTank.MyValue / 1000
                        && m_lcbMdl.lcbConfiguration.isColdFormed)
                    {
                        // Max throws on an empty intermLoads sequence, which ends the flow through
                        // the catch block.
                        LongCorrugationTank.tnShr.MyValue
                            = LongCorrugationTank.intermLoads.Max(p => p.tfBkPtrMin.MyValue);

                        if (Csrs.Common.Composite.IntermediateCalc)
                        {
                            LongCorrugationTank.tReq.PutIntermediateCalc(LongCorrugationTank.tnShr, "2-2-3/2.2.2", "");
                        }
                    }

                    // The lower zone runs up to two thirds of dLcb plus bCorrTank/1000. For
                    // example, dLcb 18 and bCorrTank 600 give 12.0 + 0.6 = 12.6.
                    if (LongCorrugationTank.loadPoints[0].zCoord.MyValue
                        <= 2.0 * ActiveModel.dLcb.MyValue / 3 + LongCorrugationTank.bCorrTank.MyValue / 1000)
                    {
                        // The chained assignment writes the same governing value, the largest of
                        // tlMin, tfBkt, tnZ and tnShr, to both the web and the flange.
                        LongCorrugationTank.corrugatedTankWeb.twSquareRootK.MyValue
                            = LongCorrugationTank.corrugationVerticalFlange.tflgYMin.MyValue
                            = Math.Max(LongCorrugationTank.tlMin.MyValue,
                                Math.Max(LongCorrugationTank.corrugationVerticalFlange.tfBkt.MyValue,
                                    Math.Max(LongCorrugationTank.tnZ.MyValue,
                                        LongCorrugationTank.tnShr.MyValue)));
                    }
                    else
                    {
                        // Above the limit, tfBkt and tnZ count at 80 % and tnU is added, while
                        // tlMin and tnShr are ignored. For example, tfBkt 10, tnZ 12 and tnU 9
                        // give max(8, 9.6, 9) = 9.6.
                        LongCorrugationTank.corrugatedTankWeb.twSquareRootK.MyValue
                            = LongCorrugationTank.corrugationVerticalFlange.tflgYMin.MyValue
                            = Math.Max(0.8 * LongCorrugationTank.corrugationVerticalFlange.tfBkt.MyValue,
                                Math.Max(0.8 * LongCorrugationTank.tnZ.MyValue,
                                    LongCorrugationTank.tnU.MyValue));

                        // Zcg is computed only in this branch, so for a lower load point the zcg
                        // value logged below is whatever it held before.
                        LongCorrugationTank.CalculateZcg(LongCorrugationTank.zReq);

                        if (Csrs.Common.Composite.IntermediateCalc)
                        {
                            LongCorrugationTank.zcg.PutIntermediateCalc(LongCorrugationTank.zReq, "2-2-3/2.2.4", "");
                        }
                    }

                    if (Csrs.Common.Composite.IntermediateCalc)
                    {
                        LongCorrugationTank.tReq.PutIntermediateCalc(LongCorrugationTank.corrugationVerticalFlange.tfBkt, "2-2-3/2.2.3", "");
                        LongCorrugationTank.tReq.PutIntermediateCalc(LongCorrugationTank.tnZ, "1-3-6/10.4.4", "");

                        // tnU is recorded only when positive.
                        if (LongCorrugationTank.tnU.MyValue > 0)
                            LongCorrugationTank.tReq.PutIntermediateCalc(LongCorrugationTank.tnU, "1-3-6/10.4.4", "");
                    }

                    // Summary entries are written whether or not intermediate-calculation
                    // recording is enabled.
                    Csrs.Common.Trace.TraceManager.LogManager.AddLogEntry(
                        string.Format("\r\n*****Summary After Flow(3)****** "),
                        Csrs.Common.CommonEntities.Enumeration.EnumCategory.Info,
                        Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);

                    Csrs.Common.Trace.TraceManager.LogManager.AddLogEntry(
                        string.Format("\r\nFlange thickness within 2/3rd of corrugation (Tf_bk) : {0}", LongCorrugationTank.corrugationVerticalFlange.tfBkt.MyValue),
                        Csrs.Common.CommonEntities.Enumeration.EnumCategory.Info,
                        Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);
                    Csrs.Common.Trace.TraceManager.LogManager.AddLogEntry(
                        string.Format("\r\nThickness based on section modulus (Tn_z) : {0}", LongCorrugationTank.tnZ.MyValue),
                        Csrs.Common.CommonEntities.Enumeration.EnumCategory.Info,
                        Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);
                    Csrs.Common.Trace.TraceManager.LogManager.AddLogEntry(
                        string.Format("\r\nThickness above 2/3rd of corrugation (Tn_u) : {0}", LongCorrugationTank.tnU.MyValue),
                        Csrs.Common.CommonEntities.Enumeration.EnumCategory.Info,
                        Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);
                    Csrs.Common.Trace.TraceManager.LogManager.AddLogEntry(
                        string.Format("\r\nMaximum Web thickness subjected to shear force (Tw_shr) : {0}", LongCorrugationTank.tnShr.MyValue),
                        Csrs.Common.CommonEntities.Enumeration.EnumCategory.Info,
                        Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);
                    Csrs.Common.Trace.TraceManager.LogManager.AddLogEntry(
                        string.Format("\r\nRequired web thickness for cold form type (Tw) : {0}", LongCorrugationTank.corrugatedTankWeb.twSquareRootK.MyValue),
                        Csrs.Common.CommonEntities.Enumeration.EnumCategory.Info,
                        Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);
                    Csrs.Common.Trace.TraceManager.LogManager.AddLogEntry(
                        string.Format("\r\nRequired flange thickness for cold formed type (Tf): {0}", LongCorrugationTank.corrugationVerticalFlange.tflgYMin.MyValue),
                        Csrs.Common.CommonEntities.Enumeration.EnumCategory.Info,
                        Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);
                    Csrs.Common.Trace.TraceManager.LogManager.AddLogEntry(
                        string.Format("\r\nRequired Section modulus for cold formed type (Zcg): {0}", LongCorrugationTank.zcg.MyValue),
                        Csrs.Common.CommonEntities.Enumeration.EnumCategory.Info,
                        Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);

                    Csrs.Common.Trace.TraceManager.LogManager.AddLogEntry(
                        string.Format("\r\nCalculation for Cold Form ends (Flow 3)"),
                        Csrs.Common.CommonEntities.Enumeration.EnumCategory.Info,
                        Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);
                }
            }
            catch (Exception e)
            {
                // Failures anywhere on this thread end up here and are only logged, so the caller
                // cannot tell them from success. Exceptions raised inside Initeyeshot on the
                // worker thread are not caught by this handler.
                Csrs.Common.Trace.TraceManager.LogManager.AddLogEntry(
                    e,
                    Csrs.Common.CommonEntities.Enumeration.EnumCategory.Error,
                    Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);
            }
        }
    }
}
