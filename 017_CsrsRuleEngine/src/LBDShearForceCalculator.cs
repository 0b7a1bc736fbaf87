/*
 * Computes one section's LbdResults for hull girder shear. It picks the lowest bottom, bilge or
 * inner bottom EPP, finds the compartments attached to that EPP's strakes, and from them chooses a
 * compartment and a density. The compartment's frames locate a cargo hold at a forward or aft
 * bulkhead, and the hold id locates a center tank. The shared HullGirderShearAssessment then goes
 * through the block parameter, A1 to A4 and tank density calculations of the partial class. The
 * values it holds afterwards, together with center tank data, are copied into the result model,
 * and any failed lookup ends the method early with an empty result.
 */
#region Using Directives
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using System;
using System.Collections.Generic;
using System.Linq;
#endregion
namespace Csrs.RuleEngine
{
    internal partial class LBDShearForceCalculator : ADataModelRuleCalculator
    {
        #region Private Memebers
        /// <summary>
        /// Answers strake and compartment connectivity queries by section id; the constructor
        /// always sets it to a new ModelManager.
        /// </summary>
        private IDataQueryAPI m_dataQueryApi;
        /// <summary>
        /// Shared assessment object: Calculate writes the chosen compartment into it, and the
        /// partial class's calculation methods read and fill its values, which are then copied into
        /// the results.
        /// </summary>
        private HullGirderShearAssessment m_hullGirderShearAssesment;
        /// <summary>
        /// Result model supplied by the caller; Calculate replaces its LbdResults and fills it.
        /// </summary>
        private HullGirderResultsModel m_sectionHGResultModel;

        #endregion

        #region Constructor
        /// <summary>
        /// Keeps the caller's instances, so everything Calculate writes lands in objects the caller
        /// already holds.
        /// </summary>
        public LBDShearForceCalculator(HullGirderResultsModel hgModel, HullGirderShearAssessment hullGirderShearAssesment)
        {
            m_hullGirderShearAssesment = hullGirderShearAssesment;
            m_sectionHGResultModel = hgModel;
            m_dataQueryApi = new ModelManager();
        }

        #endregion

        #region Override methods

        public override void Calculate(SectionModel section)
        {
            // Starting density. With one attached compartment it is replaced outright; with
            // several it acts as a floor for the maximum taken below.
            double density = 1.025;
            bool isAftBHD = false;

            // Created before any early return, so a section that fails a lookup below ends with an
            // empty LbdResults rather than values from a previous section.
            m_sectionHGResultModel.ShearForceResults.LbdResults = new LbdShearForceResultModel();

            // Only bottom, bilge and inner bottom strakes are candidates; if there are none the
            // method returns here.
            List<EPPModel> EPP = section.EppList.Where(p => p.StrakeType.Value == StrakeTypes.Bottom || p.StrakeType.Value == StrakeTypes.Bilge || p.StrakeType.Value == StrakeTypes.InnerBottom).ToList();
            if (EPP == null || EPP.Count == 0)
            {
                return;
            }

            /////Fetch lowest EPP from Lower Bilge Inner strakes
            var lbdEpp = EPP.OrderBy(p => Math.Min(p.StartZ.Value, p.EndZ.Value)).FirstOrDefault();
            // The EPP with the smallest lower end is used: EPPs spanning Z 0–500 and 800–1200 give
            // minimums 0 and 800, so the first is picked. Its strakes are mapped to the 3D
            // compartment ids attached to each one, flattened into a single list that may hold
            // duplicates.
            var attachedCompId = m_dataQueryApi.GetAttachedStrakeIdsByEppId(section.SectionID.Value, lbdEpp.EPPId.Value).SelectMany(p => m_dataQueryApi.GetAttached3DCompartmentIdStarkeId(section.SectionID.Value, p)).ToList();
            CompartmentInformationModel CompartmentInfoForProject = ModelManager.GetCompartmentInformationModel();

            // Keeps only the project compartments whose id appears among the attached ids.
            List<CompartmentInformation> LBDComp = CompartmentInfoForProject.Compartments.Where(p => attachedCompId.Contains(p.CompartmentID.Value)).ToList();
            if (LBDComp == null)
            {
                return;
            }
            // With one compartment, that compartment is chosen and its specific gravity becomes
            // the density, even when it is below the starting value.
            if (LBDComp.Count == 1)
            {
                m_hullGirderShearAssesment.CompartmentInformation = LBDComp.FirstOrDefault();
                density = MathHelper.Abs(m_hullGirderShearAssesment.CompartmentInformation.LiquidSpecificGravity);
            }
            else
            {
                // With several compartments, the first one whose COG height is below the EPP's
                // upper end divided by 1000 is taken. For example, EPP ends at 1800 and 2500 give
                // 2.5, so a COG Z of 1.2 qualifies and 3.0 does not.
                m_hullGirderShearAssesment.CompartmentInformation = LBDComp.FirstOrDefault(p => MathHelper.Abs(p.COG.Z) < MathHelper.Abs(Math.Max(lbdEpp.StartZ.Value, lbdEpp.EndZ.Value)) / 1000d);
                // Density is the largest gravity among all attached compartments, not only the
                // chosen one, and never below the starting value: gravities 0.85 and 1.2 give 1.2.
                LBDComp.ForEach(p => density = Math.Max(density, MathHelper.Abs(p.LiquidSpecificGravity)));
            }
            // Also reached when no compartment matched, or when none had its COG below the EPP.
            if (m_hullGirderShearAssesment.CompartmentInformation == null)
            {
                return;
            }

            ///---------FETCH BHD FRAME TYPE --------/////////
            BulkheadFrameTableModel bhdTable = ModelManager.GetBulkheadFrameTable();
            List<CompartmentModel> compModel = section.CompartmentList;
            CargoTankModel cargoTankTable = ModelManager.GetCargoTankModel();

            CargoHold cargoHold = null;
            TankInformation centerTank = null;

            // This check runs before the aft-bulkhead check. If both apply, the aft block
            // overwrites cargoHold and sets isAftBHD, so the aft match wins.
            if (bhdTable != null && bhdTable.BHDInfo != null && bhdTable.BHDInfo.CHCollection != null)
            {
                isAftBHD = false;
                // The hold whose forward bulkhead stands at the compartment's forward end.
                cargoHold = bhdTable.GetForwardCargoHoldComp().FirstOrDefault(p => p.EndFrame.Value == m_hullGirderShearAssesment.CompartmentInformation.EndFrame.Value);
            }
            // The aft match compares the compartment's start frame with a hold's start frame.
            if (bhdTable != null && bhdTable.BHDInfo != null && bhdTable.BHDInfo.CHCollection != null)
            {
                if (bhdTable.GetAftCargoHoldComp().Any(p => p.StartFrame.Value == m_hullGirderShearAssesment.CompartmentInformation.StartFrame.Value))
                {
                    cargoHold = bhdTable.GetAftCargoHoldComp().FirstOrDefault(p => p.StartFrame.Value == m_hullGirderShearAssesment.CompartmentInformation.StartFrame.Value);
                    isAftBHD = true;
                }
            }
            // No hold matched at either bulkhead side, so nothing further is computed.
            if (cargoHold == null)
            {
                return;
            }

            if (cargoTankTable != null && cargoTankTable.CTDHOTColl != null && cargoTankTable.CTDHOTColl.TankInfoColl != null)
            {
                // Links the centre tank to the hold by its hold id; the first match is used.
                centerTank = cargoTankTable.CTDHOTColl.TankInfoColl.FirstOrDefault(p => p.HoldId.Value == cargoHold.HoldId.Value);
            }

            // Without a center tank for the hold, the tank-dependent values below cannot be
            // filled.
            if (centerTank == null)
            {
                return;
            }

            #region DEBUG_INFO

            Logger.Write("CenterTank dependent data calculation", EnumCategory.None, EnumPriority.MediumPriority);
            // Fills the block values on the shared assessment. They are copied into the results
            // just after, so this call must come first.
            CalculateBlockParameters(m_hullGirderShearAssesment);
            m_sectionHGResultModel.ShearForceResults.LbdResults.Ltk.Value = m_hullGirderShearAssesment.StiffenerLength;
            m_sectionHGResultModel.ShearForceResults.LbdResults.N.Value = m_hullGirderShearAssesment.NumberOfSupports;
            m_sectionHGResultModel.ShearForceResults.LbdResults.XBlk.Value = m_hullGirderShearAssesment.XBlk;
            m_sectionHGResultModel.ShearForceResults.LbdResults.HBlk.Value = m_hullGirderShearAssesment.HBlk;
            Logger.Write(string.Format("Ltk : {0} \t HBlk : {1} \t XBlk:{2} \t N : {3} ", m_hullGirderShearAssesment.StiffenerLength, m_hullGirderShearAssesment.HBlk
                , m_hullGirderShearAssesment.XBlk, m_hullGirderShearAssesment.NumberOfSupports), EnumCategory.None, EnumPriority.MediumPriority);

            Logger.Write("Center Tank data", EnumCategory.None, EnumPriority.MediumPriority);
            Logger.Write(string.Format("Wct : {0} \t Wcwbt : {1} \t B2:{2} \t B80 : {3} \t At : {4} \t Aq : {5} \t Ipsm :{6} \t Vct : {7}  ", MathHelper.Abs(centerTank.BreadthBaseline), MathHelper.Abs(centerTank.WashbulkheadBreadth), MathHelper.Abs(centerTank.B2),
                MathHelper.Abs(centerTank.B80), MathHelper.Abs(centerTank.ActualArea), MathHelper.Abs(centerTank.QuarterBreadthArea), MathHelper.Abs(centerTank.MomentOfInertia), MathHelper.Abs(centerTank.Volume)), EnumCategory.None, EnumPriority.MediumPriority);

            #endregion

            /////Calculate A1
            CalculateA1(m_hullGirderShearAssesment);  
            CalculateA2(m_hullGirderShearAssesment); 
            CalculateA3(m_hullGirderShearAssesment);    
            
            // A4 also depends on the center tank, the bulkhead side and the density fixed above,
            // while A1 to A3 take only the assessment.
            CalculateA4(m_hullGirderShearAssesment, centerTank, isAftBHD, density);
            /////Sa1 , sA2 , Sa3 calculation
            m_sectionHGResultModel.ShearForceResults.LbdResults.Sa1.Value = m_hullGirderShearAssesment.A1AtN50;
            // The N50 values are read only after the four calculations have updated the
            // assessment.
            m_sectionHGResultModel.ShearForceResults.LbdResults.Sa2.Value = m_hullGirderShearAssesment.A2AtN50;
            m_sectionHGResultModel.ShearForceResults.LbdResults.Sa3.Value = m_hullGirderShearAssesment.A3AtN50;

            m_sectionHGResultModel.ShearForceResults.LbdResults.Aq.Value = MathHelper.Abs(centerTank.QuarterBreadthArea);
            m_sectionHGResultModel.ShearForceResults.LbdResults.At.Value = MathHelper.Abs(centerTank.ActualArea);
            m_sectionHGResultModel.ShearForceResults.LbdResults.B2.Value = MathHelper.Abs(centerTank.B2);
            m_sectionHGResultModel.ShearForceResults.LbdResults.B80.Value = MathHelper.Abs(centerTank.B80);
            m_sectionHGResultModel.ShearForceResults.LbdResults.March.Value = MathHelper.Abs(centerTank.MomentOfInertia);
            // Fp is converted to an integer, unlike the other tank values, which are stored as
            // absolute values.
            m_sectionHGResultModel.ShearForceResults.LbdResults.Fp.Value = Convert.ToInt32(centerTank.Fp);
            m_sectionHGResultModel.ShearForceResults.LbdResults.Bctap.Value = MathHelper.Abs(centerTank.BreadthApp);
            m_sectionHGResultModel.ShearForceResults.LbdResults.Wct.Value = MathHelper.Abs(centerTank.BreadthBaseline);
            m_sectionHGResultModel.ShearForceResults.LbdResults.Wcwbt.Value = MathHelper.Abs(centerTank.WashbulkheadBreadth);
            // These values are read from the shared assessment as the calculations above left
            // them.
            m_sectionHGResultModel.ShearForceResults.LbdResults.Betha_x.Value = m_hullGirderShearAssesment.Betha_x;
            m_sectionHGResultModel.ShearForceResults.LbdResults.Hbtm.Value = m_hullGirderShearAssesment.Hbtm;
            m_sectionHGResultModel.ShearForceResults.LbdResults.Hctm.Value = m_hullGirderShearAssesment.Hctm;
            m_sectionHGResultModel.ShearForceResults.LbdResults.ACn.Value = m_hullGirderShearAssesment.ACn;
            m_sectionHGResultModel.ShearForceResults.LbdResults.X_m.Value = m_hullGirderShearAssesment.X_m;
            m_sectionHGResultModel.ShearForceResults.LbdResults.Vl.Value = m_hullGirderShearAssesment.Vl;
            m_sectionHGResultModel.ShearForceResults.LbdResults.V_db.Value = m_hullGirderShearAssesment.V_db;
            // L_m is cleared for an aft bulkhead match and taken from the assessment otherwise.
            if (isAftBHD)
            {
                m_sectionHGResultModel.ShearForceResults.LbdResults.L_m.Value = null;
            }
            else
            {
                m_sectionHGResultModel.ShearForceResults.LbdResults.L_m.Value = m_hullGirderShearAssesment.L_m;
            }
            m_sectionHGResultModel.ShearForceResults.LbdResults.Hbd_m.Value = m_hullGirderShearAssesment.Hbd_m;
            // Section area comes from the shear sectional properties already on the result model,
            // not from the assessment.
            m_sectionHGResultModel.ShearForceResults.LbdResults.SectionArea.Value = MathHelper.Abs(m_sectionHGResultModel.ShearSectionalProperties.SectionArea);
            m_sectionHGResultModel.ShearForceResults.LbdResults.Vct.Value = MathHelper.Abs(centerTank.Volume);
            m_sectionHGResultModel.ShearForceResults.LbdResults.AverageDensity.Value = density;

            // Runs last and receives the same density that was stored as AverageDensity.
            CalculateLBDTankDensity(m_hullGirderShearAssesment, density);
        }
        #endregion 

    }
}
