/*
 * Converts one panel's buckling result, reached through an unmanaged HDF.PnlBuckResult pointer,
 * into one of five DTO kinds (EppDTO, CbhdDTO, VshlDTO, SideFrameDTO, PwoDTO) and appends it to a
 * list the caller passes in. Each Fill method reads values through c2cs accessor calls, most of
 * them taking a slot index from 0 to 3. Most of the Fill methods then pick a Mode string by
 * comparing efficiencies, and each one ends with GC.KeepAlive. The class also supplies the base
 * command's error hooks from three fields, and its Execute always returns 0.
 */
using System;
using System.Collections.Generic;

using System.Data.SqlClient;

using Csrs.DataModel;
using Csrs.DataModel.Entities;
using HDF = CSRS.HDF;

namespace TORNENO.RuleEngineWrapper.DAC
{
    public partial class DataAccess : RuleEngineCommand.ManagedRuleCommand
    {
        #region [ private ]
        /// <summary>
        /// The DisposeHelper overrides at the end of the class hand these three fields to the base
        /// command unchanged.
        /// </summary>
        private int errCode_; // 错误代码
        private string errPrefix_; // 错误代码前缀
        private string addErrMsg_; // 附加错误消息	
        #endregion

        public DataAccess() : base()
        {
            // 初始化
            errCode_ = 0x0;
            errPrefix_ = null;
            addErrMsg_ = null;

            // Stays false until the try block completes, so the finally block can tell a normal
            // exit from an exception.
            bool bSucceed = false;

            try
            {
                // 初始化
                errPrefix_ = "RDA";

                bSucceed = true;
            }
            finally
            {
                // If construction throws, the base part is disposed before the exception
                // propagates, because the caller never receives an instance it could dispose
                // itself.
                if (!bSucceed) base.Dispose(true);
            }
        }

        #region [ 断开DB ]
        /// <summary>
        /// Resets the error state through fillErrMsg(0), then passes the result of c2cs.bzwv() to
        /// c2cs.cabt; it returns true whenever those calls return without throwing.
        /// </summary>
        public unsafe bool DeleteFeData()
        {
            this.fillErrMsg(0);
            c2cs.cabt(c2cs.bzwv());
            // Keeps this instance reachable until this point, so the garbage collector cannot
            // reclaim it, or run any finalizer, while the calls above are still running.
            GC.KeepAlive(this);
            return true;
        }

        #endregion

        #region [ 将net的结果list解析出来 ]
        /// <summary>
        /// 将每个面板的net的结果解析出来
        /// </summary>
        public bool getNetPropList(List<StiffenerNetProperties> netList)
        {
            // Delegates to the two-argument overload, with false as the second argument.
            return this.getNetPropList(netList, false);
        }
        #endregion

        #region [ 返回结果 下一步算法所需要进行的操作 。1：表示满足进行stage2,0：不满足进行stage2 ]
        public override int Execute()
        {
            // No branch returns 1, so a caller acting on this result never sees the stage-2 value.
            return 0;
        }
        #endregion

        #region [ 给DB赋值的操作 ]

        /// <summary>
        /// Nothing here checks pnlData for null; every accessor receives the pointer as it is,
        /// reading slots 0 and 1. The Mode is "PI" or "SI", depending on which of the four values
        /// caba(0), cabb(0), caba(1) and cabb(1) is largest.
        /// </summary>
        public unsafe void FillEppData(int lcid, HDF.PnlBuckResult* pnlData, List<EppDTO> EppData)
        {
            EppDTO EppD = new EppDTO();

            EppD.PanelID = c2cs.caai(pnlData);
            EppD.LCID = lcid;
            EppD.PsiX = (Double)c2cs.caak(pnlData, 0);
            EppD.PsiY = (Double)c2cs.caal(pnlData, 0);
            EppD.CX = (Double)c2cs.caam(pnlData, 0);
            EppD.CY = (Double)c2cs.caan(pnlData, 0);
            EppD.CTau = (Double)c2cs.caao(pnlData, 0);
            EppD.SigmaX = (Double)c2cs.caap(pnlData, 0);
            EppD.SigmaY = (Double)c2cs.caaq(pnlData, 0);
            EppD.Tau = (Double)c2cs.caar(pnlData, 0);
            EppD.PlateEfficiency = (Double)c2cs.caas(pnlData, 0);

            // i records the winning family (1 means caba, giving PI; 2 means cabb, giving SI), and
            // k records the winning slot.
            int i = 0;
            float cls;

            int k;
            // Every comparison is strict, so ties keep the earlier candidate, except that a tie at
            // slot 0 goes to cabb. For example, with caba = [0.3, 0.8] and cabb = [0.5, 0.6], cls
            // becomes 0.5 (k 0, SI), then 0.8 (k 1, PI), and stays there.
            if ((Double)c2cs.caba(pnlData, 0) > (Double)c2cs.cabb(pnlData, 0))
            {
                cls = c2cs.caba(pnlData, 0);
                k = 0;
                i = 1;
            }
            else
            {
                cls = c2cs.cabb(pnlData, 0);
                k = 0;
                i = 2;
            }
            if ((Double)c2cs.caba(pnlData, 1) > (Double)cls)
            {
                cls = c2cs.caba(pnlData, 1);
                k = 1;
                i = 1;
            }
            if ((Double)c2cs.cabb(pnlData, 1) > (Double)cls)
            {
                cls = c2cs.cabb(pnlData, 1);
                k = 1;
                i = 2;
            }
            // Without this override, the values -1, -1, 0, 0 would make caba(1) win with 0 (k 1,
            // PI). This forces cabb(0) = -1 at slot 0 and SI instead.
            if (c2cs.caba(pnlData, 0) == -1.0 && c2cs.cabb(pnlData, 0) == (-1.0) && c2cs.caba(pnlData, 1) == 0 && c2cs.cabb(pnlData, 1) == 0)
            {
                cls = c2cs.cabb(pnlData, 0);
                k = 0;
                i = 2;
            }
            // For the values 0, 0, -1, -1, the comparisons would settle on cabb(0) = 0 at slot 0.
            // This forces cabb(1) = -1 at slot 1, and it fills the SI fields directly, skipping
            // the i/k branch below.
            if (c2cs.caba(pnlData, 0) == 0 && c2cs.cabb(pnlData, 0) == 0 && c2cs.caba(pnlData, 1) == (-1.0) && c2cs.cabb(pnlData, 1) == (-1.0))
            {
                cls = c2cs.cabb(pnlData, 1);
                k = 1;
                i = 2;
                EppD.Mode = "SI";
                EppD.SigmaA = (Double)c2cs.caaw(pnlData, k);
                EppD.SigmaB = (Double)c2cs.caax(pnlData, k);
                EppD.SigmaW = (Double)c2cs.caay(pnlData, k);
                EppD.StiffenerEfficiency = (Double)c2cs.cabb(pnlData, k);
            }
            else
            {
                if (i == 1)
                {
                    EppD.Mode = "PI";
                    EppD.SigmaA = (Double)c2cs.caat(pnlData, k);
                    EppD.SigmaB = (Double)c2cs.caau(pnlData, k);
                    EppD.SigmaW = (Double)c2cs.caav(pnlData, k);
                    EppD.StiffenerEfficiency = (Double)c2cs.caba(pnlData, k);
                }
                else
                {
                    EppD.Mode = "SI";
                    EppD.SigmaA = (Double)c2cs.caaw(pnlData, k);
                    EppD.SigmaB = (Double)c2cs.caax(pnlData, k);
                    EppD.SigmaW = (Double)c2cs.caay(pnlData, k);
                    EppD.StiffenerEfficiency = (Double)c2cs.cabb(pnlData, k);
                }

            }
            // When all four values are -1, the search above ends with SI at slot 0. SigmaA is then
            // replaced by a value taken from caat in slot 0 or slot 1.
            if (c2cs.caba(pnlData, 0) == -1.0 && c2cs.cabb(pnlData, 0) == (-1.0) && c2cs.caba(pnlData, 1) == -1.0 && c2cs.cabb(pnlData, 1) == (-1.0))
            {
                // When caat(0) is non-zero and caat(1) is negative, the larger signed value is
                // kept. For example, 2 and -5 give 2.
                if (c2cs.caat(pnlData, 0) != 0 && c2cs.caat(pnlData, 1) < 0)
                {
                    double dztsing = c2cs.caat(pnlData, 0);
                    float zjC;
                    if (dztsing > c2cs.caat(pnlData, 1))
                    {
                        zjC = c2cs.caat(pnlData, 0);
                    }
                    else
                    {
                        zjC = c2cs.caat(pnlData, 1);
                    }
                    EppD.SigmaA = (Double)(float)(zjC);
                }
                else
                {
                    // Otherwise the value with the larger magnitude is kept, with its sign, and a
                    // tie goes to slot 1. For example, 0 and -5 give -5.
                    float zczs;
                    float dztsxgzj = c2cs.caat(pnlData, 0);
                    if ((float)Math.Abs(dztsxgzj) > (float)Math.Abs(c2cs.caat(pnlData, 1)))
                    {
                        zczs = c2cs.caat(pnlData, 0);
                    }
                    else
                    {
                        zczs = c2cs.caat(pnlData, 1);
                    }
                    EppD.SigmaA = (Double)(float)(zczs);
                }
            }

            EppD.P = (Double)c2cs.caaz(pnlData);
            // This always equals the StiffenerEfficiency set in the branches above, since each
            // branch reads the same accessor and slot that produced cls.
            EppD.StiffenerEfficiency = (Double)cls;
            EppD.OverallEfficiency = (Double)c2cs.cabc(pnlData);
            EppD.PanelEfficiency = (Double)c2cs.cabd(pnlData);
            
            EppData.Add(EppD);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Slot 0 fills the _MNS fields and slot 1 fills the _MSS fields. Mode names whichever of
        /// caas(0), caas(1) and cabc governs.
        /// </summary>
        public unsafe void FillCBHDData(int lcid, HDF.PnlBuckResult* pnlData, List<CbhdDTO> CBHDData)
        {
            CbhdDTO CBHDD = new CbhdDTO();

            CBHDD.PanelID = c2cs.caai(pnlData);
            CBHDD.LCID = lcid;
            CBHDD.CX_MNS = (Double)c2cs.caam(pnlData, 0);
            CBHDD.CY_MNS = (Double)c2cs.caan(pnlData, 0);
            CBHDD.CTau_MNS = (Double)c2cs.caao(pnlData, 0);
            CBHDD.SigmaX_MNS = (Double)c2cs.caap(pnlData, 0);
            CBHDD.SigmaY_MNS = (Double)c2cs.caaq(pnlData, 0);
            CBHDD.Tau_MNS = (Double)c2cs.caar(pnlData, 0);
            CBHDD.Efficiency_MNS = (Double)c2cs.caas(pnlData, 0);
            CBHDD.CX_MSS = (Double)c2cs.caam(pnlData, 1);
            CBHDD.CY_MSS = (Double)c2cs.caan(pnlData, 1);
            CBHDD.CTau_MSS = (Double)c2cs.caao(pnlData, 1);
            CBHDD.SigmaX_MSS = (Double)c2cs.caap(pnlData, 1);
            CBHDD.SigmaY_MSS = (Double)c2cs.caaq(pnlData, 1);
            CBHDD.Tau_MSS = (Double)c2cs.caar(pnlData, 1);
            CBHDD.Efficiency_MSS = (Double)c2cs.caas(pnlData, 1);
            CBHDD.EfficiencyOverAll = (Double)c2cs.cabc(pnlData);
            double effmns = c2cs.caas(pnlData, 0);
            // Normal stress wins only if caas(0) is strictly greater than both caas(1) and cabc.
            // Otherwise shear wins if caas(1) is strictly greater than cabc. For example, caas =
            // 0.9 and 0.9 with cabc = 0.5 gives "Max. Shear Stress".
            if (effmns > c2cs.caas(pnlData, 1) && (effmns = c2cs.caas(pnlData, 0)) > c2cs.cabc(pnlData))
            {
                CBHDD.Mode = "Max. Normal Stress";
            }
            else
            {
                double effsml;
                if ((effsml = c2cs.caas(pnlData, 1)) > c2cs.cabc(pnlData))
                {
                    CBHDD.Mode = "Max. Shear Stress";
                }
                else
                {
                    CBHDD.Mode = "Overall";
                }
            }
            CBHDD.PanelEfficiency = (Double)c2cs.cabd(pnlData);
            CBHDData.Add(CBHDD);
            
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Slots 0 to 3 fill the PVS, MVSLASS, MSSLASS and DLSVASS groups in that order; slot 0
        /// supplies only CX, SigmaX and Efficiency.
        /// </summary>
        public unsafe void FillVSSData(int lcid, HDF.PnlBuckResult* pnlData, List<VshlDTO> VSSData)
        {
            VshlDTO VSSD = new VshlDTO();

            // The position of each label must match the slot index, because Mode is looked up by
            // the index of the winning slot.
            List<String> Loadcasetype = new List<String>();
            Loadcasetype.Add("Pure Vert. Stress");
            Loadcasetype.Add("Max. Vert. Stress");
            Loadcasetype.Add("Max. Shear Stress");
            Loadcasetype.Add("Dist. Long. Stress");
            int vertical_type;
            VSSD.PanelID = c2cs.caai(pnlData);
            VSSD.LCID = lcid;
            VSSD.CX_PVS = (Double)c2cs.caam(pnlData, 0);
            VSSD.SigmaX_PVS = (Double)c2cs.caap(pnlData, 0);
            VSSD.Efficiency_PVS = (Double)c2cs.caas(pnlData, 0);

            VSSD.CX_MVSLASS = (Double)c2cs.caam(pnlData, 1);
            VSSD.CY_MVSLASS = (Double)c2cs.caan(pnlData, 1);
            VSSD.CTau_MVSLASS = (Double)c2cs.caao(pnlData, 1);
            VSSD.SigmaX_MVSLASS = (Double)c2cs.caap(pnlData, 1);
            VSSD.SigmaY_MVSLASS = (Double)c2cs.caaq(pnlData, 1);
            VSSD.Tau_MVSLASS = (Double)c2cs.caar(pnlData, 1);
            VSSD.Efficiency_MVSLASS = (Double)c2cs.caas(pnlData, 1);

            VSSD.CX_MSSLASS = (Double)c2cs.caam(pnlData, 2);
            VSSD.CY_MSSLASS = (Double)c2cs.caan(pnlData, 2);
            VSSD.CTau_MSSLASS = (Double)c2cs.caao(pnlData, 2);
            VSSD.SigmaX_MSSLASS = (Double)c2cs.caap(pnlData, 2);
            VSSD.SigmaY_MSSLASS = (Double)c2cs.caaq(pnlData, 2);
            VSSD.Tau_MSSLASS = (Double)c2cs.caar(pnlData, 2);
            VSSD.Efficiency_MSSLASS = (Double)c2cs.caas(pnlData, 2);

            VSSD.CX_DLSVASS = (Double)c2cs.caam(pnlData, 3);
            VSSD.CY_DLSVASS = (Double)c2cs.caan(pnlData, 3);
            VSSD.CTau_DLSVASS = (Double)c2cs.caao(pnlData, 3);
            VSSD.SigmaX_DLSVASS = (Double)c2cs.caap(pnlData, 3);
            VSSD.SigmaY_DLSVASS = (Double)c2cs.caaq(pnlData, 3);
            VSSD.Tau_DLSVASS = (Double)c2cs.caar(pnlData, 3);
            VSSD.Efficiency_DLSVASS = (Double)c2cs.caas(pnlData, 3);

            VSSD.PanelEfficiency = (Double)c2cs.cabd(pnlData);
            float vertical_eff = 0.0F;
            vertical_type = 0;
            {
                int vert_index = 0;
                // Finds the slot with the largest caas, with ties kept at the lower index. Because
                // the search starts from 0.0, efficiencies that are all zero or negative leave
                // slot 0 and "Pure Vert. Stress". For example, 0.2, 0.7, 0.7, 0.1 gives slot 1.
                do
                {
                    if ((Double)c2cs.caas(pnlData, vert_index) > (Double)vertical_eff)
                    {
                        vertical_eff = c2cs.caas(pnlData, vert_index);
                        vertical_type = vert_index;
                    }
                    vert_index++;
                }
                while (vert_index < 4);
            }
            VSSD.Mode = Loadcasetype[vertical_type];
            VSSData.Add(VSSD);
            GC.KeepAlive(this);
        }

        /// <summary>
        /// Reads slot 0 only. It picks PI when caba(0) is strictly greater than cabb(0), and SI
        /// otherwise, including on a tie, and copies that family's SigmaA, SigmaB and SigmaW.
        /// </summary>
        public unsafe void FillSFData(int lcid, HDF.PnlBuckResult* pnlData, List<SideFrameDTO> SFData)
        {
            SideFrameDTO SFD = new SideFrameDTO();

            SFD.PanelID = c2cs.caai(pnlData);
            SFD.LCID = lcid;
            SFD.P = (Double)c2cs.caaz(pnlData);
            float piORsi;
            if ((Double)c2cs.caba(pnlData, 0) > (Double)c2cs.cabb(pnlData, 0))
            {
                piORsi = c2cs.caba(pnlData, 0);
                SFD.StiffenerEfficiency = (Double)c2cs.caba(pnlData, 0);
                SFD.Mode = "PI";
                SFD.SigmaA = (Double)c2cs.caat(pnlData, 0);
                SFD.SigmaB = (Double)c2cs.caau(pnlData, 0);
                SFD.SigmaW = (Double)c2cs.caav(pnlData, 0);
            }
            else
            {
                piORsi = c2cs.cabb(pnlData, 0);
                SFD.StiffenerEfficiency = (Double)c2cs.cabb(pnlData, 0);
                SFD.Mode = "SI";
                SFD.SigmaA = (Double)c2cs.caaw(pnlData, 0);
                SFD.SigmaB = (Double)c2cs.caax(pnlData, 0);
                SFD.SigmaW = (Double)c2cs.caay(pnlData, 0);
            }
            // When cabc exceeds the chosen stiffener value, only Mode changes; the SigmaA, SigmaB
            // and SigmaW values from the PI or SI branch are kept.
            if ((Double)c2cs.cabc(pnlData) > (Double)piORsi)
            {
                SFD.Mode = "OverAllUF";
            }
            SFD.OverallEfficiency = (Double)c2cs.cabc(pnlData);
            SFD.SFEfficiency = (Double)c2cs.cabd(pnlData);
            SFData.Add(SFD);

             GC.KeepAlive(this);
        }

        /// <summary>
        /// Copies slot 0 into the _P1 fields and slot 1 into the _P2 fields, with no Mode
        /// selection.
        /// </summary>
        public unsafe void FillPWOData(int lcid, HDF.PnlBuckResult* pnlData, List<PwoDTO> PWOData)
        {
            PwoDTO PWOD = new PwoDTO();
            PWOD.PanelID = c2cs.caai(pnlData);
            PWOD.LCID = lcid;
            PWOD.CX_P1 = (Double)c2cs.caam(pnlData, 0);
            PWOD.CY_P1 = (Double)c2cs.caan(pnlData, 0);
            PWOD.CTau_P1 = (Double)c2cs.caao(pnlData, 0);
            PWOD.SigmaX_P1 = (Double)c2cs.caap(pnlData, 0);
            PWOD.SigmaY_P1 = (Double)c2cs.caaq(pnlData, 0);
            PWOD.Tau_P1 = (Double)c2cs.caar(pnlData, 0);
            PWOD.Efficiency_P1 = (Double)c2cs.caas(pnlData, 0);
            PWOD.CX_P2 = (Double)c2cs.caam(pnlData, 1);
            PWOD.CY_P2 = (Double)c2cs.caan(pnlData, 1);
            PWOD.CTau_P2 = (Double)c2cs.caao(pnlData, 1);
            PWOD.SigmaX_P2 = (Double)c2cs.caap(pnlData, 1);
            PWOD.SigmaY_P2 = (Double)c2cs.caaq(pnlData, 1);
            PWOD.Tau_P2 = (Double)c2cs.caar(pnlData, 1);
            PWOD.Efficiency_P2 = (Double)c2cs.caas(pnlData, 1);
            PWOD.PanelEfficiency = (Double)c2cs.cabd(pnlData);
            PWOData.Add(PWOD);
            
            GC.KeepAlive(this);
        }

        #endregion

        #region [ DisposeHelper ] 
        /// <summary>
        /// These three overrides give the base command the error code, extra message and prefix
        /// ("RDA" once construction succeeds) held in the private fields.
        /// </summary>
        protected override int getErrCode()
        {
            return errCode_;
        }
        protected override string getAddErrMsg()
        {
            return addErrMsg_;
        }
        protected override string getErrPrefix()
        {
            return errPrefix_;
        }
        #endregion
    }
}
