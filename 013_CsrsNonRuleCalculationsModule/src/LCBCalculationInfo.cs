/*
 * Builds an LCBModel for one section from its strake geometry, the transverse bulkheads bounding
 * its cargo hold and the frame spacing. GetLCBModel runs the steps in a fixed order.
 * GetStoolDetailsForLCB fills the stool flags, stool heights, stool breadths and the bulkhead
 * height m_lcg. InitaliseTransBHDs sets the section id and the aft and forward bulkheads.
 * CalcLCPPoints then combines both to place four corner points. All results live in instance
 * fields shared by the methods, so each method reads whatever the latest earlier call left there.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelModule;

namespace Csrs.NonRuleCalculationsModule
{
    public class LCBCalculationInfo
    {
        private BulkheadInformation m_aftBHD = null, m_fwdBHD = null;
        private bool m_isLowerStoolLCB = false;
        private bool m_isUpperStoolLCB = false;
        /// <summary>
        /// Stool heights and m_lcg keep the strake Z units and are divided by 1000 only when points
        /// or the model are written; m_bs_Bot and m_bs_Top are already divided by 1000 when set.
        /// </summary>
        private double m_lowerStoolHeight = 0, m_upperStoolHeight = 0, m_bs_Bot = 0, m_bs_Top = 0, m_lcg = 0;
        private int m_secId = 0;
        private Point3D m_lcp_ll, m_lcp_lu, m_lcp_ru, m_lcp_rl;

        private FrameSpaceCalculationInfo m_frameSpaceInfo;
        private IDataQueryAPI m_apiManager;

        public LCBCalculationInfo()
        {
            m_frameSpaceInfo = new FrameSpaceCalculationInfo();
            // Resolved once by name from the framework container; it supplies the cargo hold
            // lookup and the double bottom height and breadth.
            m_apiManager = CsrsFrameworkHelper.ResolveContainerObject<IDataQueryAPI>("DataQueryAPI");
        }

        /// <summary>
        /// Initialises the Bhd information required for calculation
        /// </summary>
        public void InitaliseTransBHDs(int sectionID)
        {
            // Kept so CalcLCPPoints can ask for this section's double bottom height.
            m_secId = sectionID;
            int cargoID = m_apiManager.GetCargoHoldIdBySectionId(sectionID);

            BulkheadFrameTableModel bulkheadFrames = BulkheadFrameTableModel.Instance;
            BulkheadInformationModel bulkheadInfoModel = BulkheadInformationModel.Instance;

            CargoHold cargoHold = bulkheadFrames.BHDInfo.CHCollection.FirstOrDefault(p => p.CargoID.Value == cargoID);
            // The aft bulkhead is the one on the hold's start frame and the forward one is on its
            // end frame. Either stays null when no bulkhead has that frame number, which makes
            // both length methods return 0 and CalcLCPPoints leave default points.
            m_aftBHD = bulkheadInfoModel.BHDInfoColl.FirstOrDefault(p => p.FrameNumber.Value == cargoHold.StartFrameNumber.Value);
            m_fwdBHD = bulkheadInfoModel.BHDInfoColl.FirstOrDefault(p => p.FrameNumber.Value == cargoHold.EndFrameNumber.Value);
        }

        /// <summary>
        /// Returns the length of the cargo tank between A-BHD and F-BHD, taking the stools into account
        /// </summary>
        public double GetLengthOfCargoTankLib()
        {
            double number = 0;

            if (m_aftBHD != null && m_fwdBHD != null)
            {
                // A lower stool shifts the measuring end inward, away from the stool. If the aft
                // bulkhead is at frame 100 with a stool whose ForwardFN is 102, and the forward
                // bulkhead is at 140 with a stool whose AfterFN is 138, the length is measured
                // from 102 to 138; without stools it runs from 100 to 140.
                if (m_aftBHD.IsLowerStool.Value)
                {
                    number = m_fwdBHD.IsLowerStool.Value ? m_frameSpaceInfo.GetTotalLengthHz(m_aftBHD.ForwardFN.Value, m_fwdBHD.AfterFN.Value) : m_frameSpaceInfo.GetTotalLengthHz(m_aftBHD.ForwardFN.Value, m_fwdBHD.FrameNumber.Value);
                }
                else
                {
                    number = m_fwdBHD.IsLowerStool.Value ? m_frameSpaceInfo.GetTotalLengthHz(m_aftBHD.FrameNumber.Value, m_fwdBHD.AfterFN.Value) : m_frameSpaceInfo.GetTotalLengthHz(m_aftBHD.FrameNumber.Value, m_fwdBHD.FrameNumber.Value);
                }
            }
            return number;
        }

        /// <summary>
        /// Returns the length of the cargo tank between the frames of A-BHD and F-BHD
        /// </summary>
        public double GetLengthOfCargoTankLdk()
        {
            double number = 0;

            if (m_aftBHD != null && m_fwdBHD != null)
            {
                // Always measured frame to frame, whatever the stools are.
                number = m_frameSpaceInfo.GetTotalLengthHz(m_aftBHD.FrameNumber.Value, m_fwdBHD.FrameNumber.Value);
            }
            return number;
        }

        /// <summary>
        /// Calculates the stool heights and breadths for the LCB model
        /// </summary>
        public void GetStoolDetailsForLCB(int sectionId)
        {
            double zcord_BaseLine_lwr = 0;
            double zcord_BaseLine_upr = 0;
            double z_Min = 0, z_BHT = 0, z_BSU = 0, z_BST = 0;

            List<StrakeModel> bottomStrakes = new List<StrakeModel>();
            List<StrakeModel> intermediateStrakes = new List<StrakeModel>();
            List<StrakeModel> topStrakes = new List<StrakeModel>();
            SectionModel sectionModel = LongModelinglModel.Instance.GetSection(sectionId);
            List<StrakeModel> stoolList = new List<StrakeModel>();
            if (sectionModel != null && sectionModel.StrakeList != null && sectionModel.StrakeList.Count > 0)
            {
                bottomStrakes = sectionModel.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.InnerBottom);
                intermediateStrakes = sectionModel.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.TransverseBulkhead);
                topStrakes = sectionModel.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.Deck);

                stoolList = sectionModel.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.Stool);

                // If any of the three strake groups is empty, all four Z values stay 0, so m_lcg
                // becomes 0 and neither stool is flagged.
                if (bottomStrakes.Count > 0 && intermediateStrakes.Count > 0 && topStrakes.Count > 0)
                {
                    // z_Min is the lowest inner-bottom start, z_BHT and z_BSU are the lowest and
                    // highest bulkhead ends, and z_BST is the highest deck end. Both ends of each
                    // strake are checked, except for the inner bottom, where only StartZ is used.
                    z_Min = bottomStrakes.Min(p => p.StartZ.Value);
                    z_BHT = (Math.Min(intermediateStrakes.Min(p => p.StartZ.Value), intermediateStrakes.Min(p => p.EndZ.Value)));
                    z_BSU = (Math.Max(intermediateStrakes.Max(p => p.StartZ.Value), intermediateStrakes.Max(p => p.EndZ.Value)));
                    z_BST = (Math.Max(topStrakes.Max(p => p.StartZ.Value), topStrakes.Max(p => p.EndZ.Value)));
                }

                // The vertical span of the bulkhead strakes, for example 18500 - 2700 = 15800.
                m_lcg = z_BSU - z_BHT;

                // A lower stool is assumed when the bulkhead starts above the inner bottom, for
                // example z_BHT 2700 over z_Min 1500 gives a stool height of 1200.
                if (z_BHT > z_Min)
                {
                    m_isLowerStoolLCB = true;
                    m_lowerStoolHeight = (z_BHT - z_Min);
                    if (stoolList != null && stoolList.Count > 0)
                    {
                        // Finds the stool with the lowest start and the stool with the lowest end,
                        // then takes the Y of whichever end point is lower. On equal Z the second
                        // stool's EndY wins. If there are no stool strakes, m_bs_Bot keeps its
                        // earlier value.
                        StrakeModel firstStool = stoolList.FirstOrDefault(p => p.StartZ.Value
                        == stoolList.Min(q => q.StartZ.Value));
                        StrakeModel secondStool = stoolList.FirstOrDefault(p => p.EndZ.Value
                        == stoolList.Min(q => q.EndZ.Value));
                        zcord_BaseLine_lwr = firstStool.StartZ.Value < secondStool.EndZ.Value
                            ? firstStool.StartY.Value : secondStool.EndY.Value;

                        m_bs_Bot = (zcord_BaseLine_lwr / 1000);
                    }
                }
                else
                {
                    m_isLowerStoolLCB = false;
                    m_lowerStoolHeight = 0;
                }

                // An upper stool is assumed when the deck reaches above the bulkhead top, for
                // example z_BST 20000 over z_BSU 18500 gives 1500.
                if (z_BST > z_BSU)
                {
                    m_isUpperStoolLCB = true;
                    m_upperStoolHeight = z_BST - z_BSU;

                    if (stoolList != null && stoolList.Count > 0)
                    {
                        // Mirrors the lower case: the Y of the highest stool end point is taken,
                        // and on equal Z the second stool's EndY wins.
                        StrakeModel firstStool = stoolList.FirstOrDefault(p => p.StartZ.Value
                        == stoolList.Max(q => q.StartZ.Value));
                        StrakeModel secondStool = stoolList.FirstOrDefault(p => p.EndZ.Value
                        == stoolList.Max(q => q.EndZ.Value));
                        zcord_BaseLine_upr = firstStool.StartZ.Value > secondStool.EndZ.Value
                            ? firstStool.StartY.Value : secondStool.EndY.Value;

                        m_bs_Top = zcord_BaseLine_upr / 1000;
                    }
                }
                else
                {
                    m_isUpperStoolLCB = false;
                    m_upperStoolHeight = 0;
                }
            }
        }

        /// <summary>
        /// Calculate LCP points
        /// </summary>
        public void CalcLCPPoints()
        {
            Point3D ll = new Point3D();
            Point3D lu = new Point3D();
            Point3D ru = new Point3D();
            Point3D rl = new Point3D();
            if (m_aftBHD != null && m_fwdBHD != null)
            {
                // distFrmBaseLine is scratch space reused for each pair of points that share a
                // coordinate.
                double distFrmBaseLine;
                // For a corrugated bulkhead, the X is moved by the corrugation offset (mm from the
                // bulkhead frame). The left points take the aft bulkhead's X and the right points
                // take the forward bulkhead's X.
                if (m_aftBHD.IsCorrugatedBHD.Value)
                {
                    ll.X.Value = distFrmBaseLine = m_frameSpaceInfo.GetDistFromBaseLineVer(m_aftBHD.FrameNumber.Value, m_aftBHD.BHDIntersecOffSet.Value).Value;
                    lu.X.Value = distFrmBaseLine;
                }
                else
                {
                    ll.X.Value = distFrmBaseLine = m_frameSpaceInfo.GetDistFromBaseLineVer(m_aftBHD.FrameNumber.Value, 0.0).Value;
                    lu.X.Value = distFrmBaseLine;
                }

                if (m_fwdBHD.IsCorrugatedBHD.Value)
                {
                    ru.X.Value = distFrmBaseLine = m_frameSpaceInfo.GetDistFromBaseLineVer(m_fwdBHD.FrameNumber.Value, m_fwdBHD.BHDIntersecOffSet.Value).Value;
                    rl.X.Value = distFrmBaseLine;
                }
                else
                {
                    ru.X.Value = distFrmBaseLine = m_frameSpaceInfo.GetDistFromBaseLineVer(m_fwdBHD.FrameNumber.Value, 0.0).Value;
                    rl.X.Value = distFrmBaseLine;
                }

                // All four points lie in the centre plane Y = 0.
                ll.Y.Value = lu.Y.Value = ru.Y.Value = rl.Y.Value = 0.0;

                // Lower points sit on top of the double bottom plus any lower stool, and upper
                // points are m_lcg higher. For example, a double bottom of 2000, a stool of 1200
                // and m_lcg of 15800 give Z 3.2 and 19.0; without the stool they give 2.0 and
                // 17.8.
                if (m_isLowerStoolLCB)
                {
                    rl.Z.Value = distFrmBaseLine = (m_apiManager.GetDoubleBottomHeight(m_secId) + m_lowerStoolHeight) / 1000;
                    ll.Z.Value = distFrmBaseLine;
                    ru.Z.Value = distFrmBaseLine = (m_apiManager.GetDoubleBottomHeight(m_secId) + m_lowerStoolHeight + m_lcg) / 1000;
                    lu.Z.Value = distFrmBaseLine;
                }
                else
                {
                    rl.Z.Value = distFrmBaseLine = m_apiManager.GetDoubleBottomHeight(m_secId) / 1000;
                    ll.Z.Value = distFrmBaseLine;
                    ru.Z.Value = distFrmBaseLine = (m_apiManager.GetDoubleBottomHeight(m_secId) + m_lcg) / 1000;
                    lu.Z.Value = distFrmBaseLine;
                }
            }
            // Assigned even when a bulkhead is missing, so the model then carries
            // default-constructed points.
            m_lcp_ll = ll;
            m_lcp_lu = lu;
            m_lcp_ru = ru;
            m_lcp_rl = rl;
        }

        /// <summary>
        /// Returns the differece between middle breadth and Bot_bs
        /// </summary>
        public double GetInnerBottomBreadth(int sectionId)
        {
            // Half the double bottom breadth minus the lower stool breadth m_bs_Bot, which keeps 0
            // unless a lower stool with stool strakes was found.
            return ((m_apiManager.GetDoubleBottomBreadth(sectionId) / 2) - m_bs_Bot);
        }

        /// <summary>
        /// Returns an instance of LCB model
        /// </summary>
        public LCBModel GetLCBModel(int sectionId)
        {
            LCBModel lcbModel = new LCBModel();

            // The order matters: CalcLCPPoints needs the stool fields from the first call and the
            // bulkheads and m_secId from the second.
            GetStoolDetailsForLCB(sectionId);
            InitaliseTransBHDs(sectionId);
            CalcLCPPoints();

            lcbModel.LengthOfCargoTankLdk.Value = GetLengthOfCargoTankLdk();
            lcbModel.LengthOfCargoTankLib.Value = GetLengthOfCargoTankLib();
            lcbModel.Lcg.Value = m_lcg / 1000;
            lcbModel.IsLowerStoolConsidered.Value = m_isLowerStoolLCB;
            lcbModel.IsUpperStoolConsidered.Value = m_isUpperStoolLCB;
            lcbModel.UpperStoolHeight.Value = m_upperStoolHeight / 1000;
            lcbModel.LowerStoolHeight.Value = m_lowerStoolHeight / 1000;
            // Doubled here, while GetInnerBottomBreadth compares the single value against half the
            // double bottom breadth.
            lcbModel.BsBot.Value = 2 * m_bs_Bot;
            lcbModel.BsTop.Value = 2 * m_bs_Top;
            lcbModel.InnerBottomBreadth.Value = GetInnerBottomBreadth(sectionId);
            lcbModel.LeftLowerPoint = m_lcp_ll;
            lcbModel.LeftUpperPoint = m_lcp_lu;
            lcbModel.RightUpperPoint = m_lcp_ru;
            lcbModel.RightLowerPoint = m_lcp_rl;
            return lcbModel;
        }
    }
}
