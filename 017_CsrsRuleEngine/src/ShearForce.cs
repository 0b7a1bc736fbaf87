using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// This class handles the calculation of Shear Force.
    /// </summary>
    public class ShearForce
    {
        #region Private variable declarations
        private DataAttribute<double> m_ft;
        private DataAttribute<double> m_flp;
        private Dictionary<double, double> QswMinPosValues;
        private Dictionary<double, double> QswMinNegValues;

        #endregion Private variable declarations

        #region Constructor
        /// Initializes a new instance of the <see cref="ShearForce"/> class.
        public ShearForce()
        {
            // Ft and Flp start at 0, so any wave result computed before CalcFt or CalcFlp is zero.
            m_nonRuleManager = new NonRuleManager();
            // Initialize Ft property
            m_ft = new DataAttribute<double>();
            m_flp = new DataAttribute<double>();

            // Initializing No loads as default value
            this.Ft.EntityValue = 0;
            this.Flp.EntityValue = 0;
        }
        #endregion
        /// Gets or sets the m_non rule manager.
        private INonRuleManager m_nonRuleManager { get; set; }

        public DataAttribute<double> Ft
        {
            get { return m_ft; }
            set { m_ft = value; }
        }

        public DataAttribute<double> Flp
        {
            get { return m_flp; }
            set { m_flp = value; }
        }

        /// <summary>
        /// Method to calculate Ft.
        /// </summary>
        /// <param name="tlc"></param>
        /// <param name="tsc"></param>
        public void CalcFt(double tlc, double tsc)
        {
            // The rule factor is derived from the two draughts passed in and replaces the default
            // of 0.
            this.Ft.EntityValue = GlobalLoadsRuleManager.CalculateFtFactor(tlc, tsc);
        }

        /// <summary>
        /// Method to calculate Flp.
        /// </summary>
        /// <param name="fxl"></param>
        public void CalcFlp(double fxl)
        {
            // Depends on the x/L position, so it must be recomputed for each station.
            this.Flp.EntityValue = GlobalLoadsRuleManager.CalculateFLP(fxl);
        }

        #region Vertical wave bending moment Qwv

        /// <summary>
        /// Sec 4 [3.3.1]: Qwv = Ft.Flp.f(Qw0)
        /// Calculation of Vertical Wave Shear Force.
        /// </summary>
        /// <param name="assessmentType"> AssessmentType as Longitudinal or Transverse </param>
        /// <param name="loadScenario"> EnumLoadScenario as Minimum(Sagging), Maximum(Hogging) or Minimum max </param>
        /// <param name="l"> Length </param>
        /// <param name="b"> Breadth </param>
        /// <param name="cb"> Cb calculated as per Sec 4 [1.2] </param>
        /// <param name="fxl"> Fl for longitudinal-strength </param>
        /// <returns></returns>
        public double VeriticalWaveSF_Qwv(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario, double l, double b, double cb, double fxl, bool isPositive)
        {
            double qwvValue = 0d;
            // Only the three seagoing Cdm scenarios carry a wave component. Every other scenario,
            // such as harbour, returns 0.
            if (loadScenario is EnumDesignLoadScenario.HogCdm || loadScenario is EnumDesignLoadScenario.SagCdm || loadScenario is EnumDesignLoadScenario.MinMaxCdm)
            {
                qwvValue = GlobalLoadsRuleManager.CalculateVwbmQwv(assessmentType, loadScenario.ToEnumVWBMType(), Ft.EntityValue, cb, fxl, l, b, isPositive);
            }

            return qwvValue;
        }

        /// <summary>
        /// Sec 4 [3.3.2]: Calculation of Vertical Wave Shear Force at Load case.
        /// </summary>
        /// <param name="assessmentType"> AssessmentType as Longitudinal or Transverse </param>
        /// <param name="loadScenario"> EnumLoadScenario as Minimum(Sagging), Maximum(Hogging) or Minimum max </param>
        /// <param name="loadCase"> EnumLoadCase as Longitudinals or Transverse </param>
        /// <param name="qwvPos"> Positive Qwv </param>
        /// <param name="qwvNeg"> Negative Qwv </param>
        /// <returns></returns>
        public double VeriticalWaveSF_QwvLC(AssessmentType assessmentType, EnumDesignLoadScenario loadScenario, EnumLoadCase loadCase,
                                                double qwvPos, double qwvNeg)
        {
            // The sign and factor come from the assessment type, scenario and load case. The
            // factor uses LCF2 together with the current Ft and Flp, so CalcFt and CalcFlp must
            // run first.
            double signLc = PSMyRuleManager.DetermineSIGNLC(assessmentType, loadScenario, loadCase);
            double fwbmLc = PSMyRuleManager.DetermineFWBMLC(assessmentType, loadCase, EnumLCF.LCF2, Ft.EntityValue, Flp.EntityValue);
            return GlobalLoadsRuleManager.CalculateQwvLC(signLc, fwbmLc, qwvPos, qwvNeg);
        }
        #endregion Vertical wave bending moment Qwv

        #region Still Water Vertical Shear Force Qsw
        /// <summary>
        /// Sec 4 [4.1.1]:
        /// Calculation of Qsw
        /// </summary>
        /// <param name="loadScenario"> EnumLoadScenario as Minimum(Sagging), Maximum(Hogging) or Minimum max </param>
        /// <param name="shiptype"> </param>
        /// <param name="qswPosPermissible"> </param>
        /// <param name="qswNegPersmissible"> </param>
        /// <param name="qswPosPermissibleSeagoing"> </param>
        /// <param name="qswNegPersmissibleSeagoing"> </param>
        /// <param name="qswPosMin"> </param>
        /// <param name="qswNegMin"> </param>
        /// <param name="isPositive"> boolean to check the maxLoad or minLoad </param>
        /// <returns> </returns>
        public double StillWaterSF_Qsw(EnumDesignLoadScenario loadScenario, ShipType shiptype, double qswPosPermissible, double qswNegPersmissible,
                                         double qswPosPermissibleSeagoing, double qswNegPersmissibleSeagoing, double qswPosMin, double qswNegMin, bool isPositive)
        {
            // Chooses between the permissible, seagoing and minimum values according to the
            // scenario, ship type and sign.
            return GlobalLoadsRuleManager.CalculateStillWaterSFQsw(loadScenario, shiptype, qswPosPermissible, qswNegPersmissible,
                qswPosPermissibleSeagoing, qswNegPersmissibleSeagoing, qswPosMin, qswNegMin, isPositive);
        }
        #endregion Still Water Vertical Shear Force Qsw

        #region Total Shear Force
        /// <summary>
        /// Sec 4 [4.1]
        /// Calculation of Total Shear Force
        /// </summary>
        /// <param name="loadScenario"> EnumLoadScenario as Minimum(Sagging), Maximum(Hogging) or Minimum max </param>
        /// <param name="loadCase"> EnumLoadCase as Longitudinals or Transverse </param>
        /// <param name="qswPos"></param>
        /// <param name="qswNeg"></param>
        /// <param name="qwvlc"></param>
        /// <returns></returns>
        public double ShearForce_QTotal(EnumDesignLoadScenario loadScenario, EnumLoadCase loadCase, double qswPos, double qswNeg, double qwvlc)
        {
            return PSMyRuleManager.DetermineQTotal(loadScenario, loadCase, qswPos, qswNeg, qwvlc);
        }

        /// <summary>
        /// The plain sum of still-water and wave shear. The caller supplies matching signs,
        /// positive with positive and negative with negative.
        /// </summary>
        public double ShearForce_QTotal(double qsw, double qwv)
        {
            return qsw + qwv;
        }
        #endregion Sec 4 [4.1]

        /// <summary>
        /// Calculates the shear force.
        /// </summary>
        public void CalculateShearForce()
        {
            PrincipleParticularsModel principleParticularsModel = DataModelContext.PrincipleParticulars;
            ShearForceModel shearForceModel = DataModelContext.ShearForceModel;
            AssessmentType assessmentType = AssessmentType.Longitudinal;
            // The collection is replaced on every call, so earlier results are discarded rather
            // than merged.
            shearForceModel.TotalSFOutputs = new ObservableCollection<TotalSFOutput>();
            foreach (PermissibleSF permissibleSF in shearForceModel.PermissibleSFs)
            {
                TotalSFOutput totalSFOutput = new TotalSFOutput();
                totalSFOutput.TotalSFItems = new Dictionary<EnumDesignLoadScenario, TotalSFItem>();
                totalSFOutput.FrameNo.NullableEntityValue = permissibleSF.FrameNo.NullableEntityValue;
                totalSFOutput.FrameOffset.NullableEntityValue = permissibleSF.FrameOffset.NullableEntityValue;
                // The station's frame number and offset are turned into a longitudinal X. XByL
                // below is derived from that X.
                totalSFOutput.X.NullableEntityValue = m_nonRuleManager.FrameCalculations.GetXLocation(totalSFOutput.FrameNo,
                    new DataAttribute<double>(permissibleSF.FrameOffset.EntityValue)).EntityValue;

                // When the frame lookup gives no X, XByL is not assigned for this station and
                // keeps whatever the new TotalSFOutput holds.
                if (totalSFOutput.X.NullableEntityValue.HasValue)
                {
                    totalSFOutput.XByL.NullableEntityValue = totalSFOutput.X.EntityValue /
                        principleParticularsModel.LengthBetweenPerpendiculars.EntityValue;
                }
                // Flp depends on the station's XByL, so it is reset for every station before its
                // scenarios are evaluated. VeriticalWaveSF_QwvLC reads the most recent value.
                CalcFlp(totalSFOutput.XByL.EntityValue);

                foreach (EnumDesignLoadScenario lc in GetApplicableDesignLoadScenarios())
                {
                    TotalSFItem totalSFItem = new TotalSFItem();
                    // The zeros remain only for scenarios that match none of the branches below.
                    // The four listed scenarios replace them, possibly with null.
                    totalSFItem.QswPos.EntityValue = 0d;
                    totalSFItem.QswNeg.EntityValue = 0d;

                    #region Still Water Vertical Shear Force Qsw
                    // Hog and sag share the seagoing permissible values. MinMax and harbour each
                    // have their own pair.
                    if (lc == EnumDesignLoadScenario.HogCdm || lc == EnumDesignLoadScenario.SagCdm)
                    {
                        totalSFItem.QswPos.NullableEntityValue = permissibleSF.QswPos.NullableEntityValue.HasValue ? permissibleSF.QswPos.EntityValue : (double?)null;
                        totalSFItem.QswNeg.NullableEntityValue = permissibleSF.QswNeg.NullableEntityValue.HasValue ? permissibleSF.QswNeg.EntityValue : (double?)null;
                    }
                    if (lc == EnumDesignLoadScenario.MinMaxCdm)
                    {
                        totalSFItem.QswPos.NullableEntityValue = permissibleSF.QswMinMaxPos.NullableEntityValue.HasValue ? permissibleSF.QswMinMaxPos.EntityValue : (double?)null;
                        // Copying the nullable directly gives the same result as the HasValue
                        // checks used in the other branches.
                        totalSFItem.QswNeg.NullableEntityValue = permissibleSF.QswMinMaxNeg.NullableEntityValue;
                    }
                    if (lc == EnumDesignLoadScenario.HarbourCdm)
                    {
                        totalSFItem.QswPos.NullableEntityValue = permissibleSF.QswHarbourPos.NullableEntityValue.HasValue ? permissibleSF.QswHarbourPos.EntityValue : (double?)null;
                        totalSFItem.QswNeg.NullableEntityValue = permissibleSF.QswHarbourNeg.NullableEntityValue.HasValue ? permissibleSF.QswHarbourNeg.EntityValue : (double?)null;
                    }
                    #endregion Still Water Vertical Shear Force Qsw

                    #region Vertical wave bending moment Qwv

                    // The cast truncates toward zero, so wave shear is stored as a whole number.
                    // For example, 812.7 becomes 812.
                    totalSFItem.QwvPos.NullableEntityValue = (int)VeriticalWaveSF_Qwv(assessmentType, lc, principleParticularsModel.LengthBetweenPerpendiculars.EntityValue,
                        principleParticularsModel.MouldedBreadth.EntityValue, principleParticularsModel.BlockCoeff.EntityValue, totalSFOutput.XByL.EntityValue, true);
                    totalSFItem.QwvNeg.NullableEntityValue = (int)VeriticalWaveSF_Qwv(assessmentType, lc, principleParticularsModel.LengthBetweenPerpendiculars.EntityValue,
                        principleParticularsModel.MouldedBreadth.EntityValue, principleParticularsModel.BlockCoeff.EntityValue, totalSFOutput.XByL.EntityValue, false);
                    #endregion

                    #region Total Shear Force

                    // The total is produced only when the still-water value exists. A missing Qsw
                    // leaves the total null, even though Qwv is always set.
                    totalSFItem.QTotalPos.NullableEntityValue = totalSFItem.QswPos.NullableEntityValue.HasValue
                        ? (int)ShearForce_QTotal(totalSFItem.QswPos.EntityValue, totalSFItem.QwvPos.EntityValue) : (double?)null;
                    totalSFItem.QTotalNeg.NullableEntityValue = totalSFItem.QswNeg.NullableEntityValue.HasValue
                        ? (int)ShearForce_QTotal(totalSFItem.QswNeg.EntityValue, totalSFItem.QwvNeg.EntityValue) : (double?)null;
                    #endregion Total Shear Force
                    // Add throws on a repeated key. This holds only because
                    // GetApplicableDesignLoadScenarios yields each scenario once.
                    totalSFOutput.TotalSFItems.Add(lc, totalSFItem);
                }
                shearForceModel.TotalSFOutputs.Add(totalSFOutput);
            }
        }

        private IEnumerable GetApplicableDesignLoadScenarios()
        {
            // Except also removes duplicates. The order follows the enum's declared values, minus
            // the two partial-speed scenarios.
            var applicableLoadScenarios = Enum.GetValues(typeof(EnumDesignLoadScenario))
                .Cast<EnumDesignLoadScenario>().Except(new EnumDesignLoadScenario[] { EnumDesignLoadScenario.HogMaxPartialSpCdm, EnumDesignLoadScenario.SagMaxPartialSpCdm });
            return applicableLoadScenarios;
        }

        private void StillWaterSF_QswMin(EnumDesignLoadScenario loadScenario)
        {
            PrincipleParticularsModel principleParticularsModel = DataModelContext.PrincipleParticulars;
            BulkheadFrameTableModel bhdFrameTableModel = DataModelContext.BulkheadFrameTableModel;
            CargoTankDHOT cargoContainer = UoaContainer.Current.CargoTankDHOT;
            List<Bulkhead> bulkheadlist = new List<Bulkhead>();
            // The table that supplies bulkheads depends on the frame type. AtEvery uses the
            // bulkhead frame table, and every other type uses the cargo tank table.
            if (bhdFrameTableModel.BulkheadFrameType.EntityValue == BHDFrameType.AtEvery)
            {
                bulkheadlist = bhdFrameTableModel.BulkheadFrameTable.BulkHeads.ToList();
            }
            else
            {
                bulkheadlist = bhdFrameTableModel.CargoTankFrameTable.CargoTankBulkHeads.BulkHeads.ToList();
            }
            foreach (var bulkhead in bulkheadlist)
            { 
                double gmcAft = 0d, gmcFwd = 0d, lcgAftLoaded = 0d, lcgFwdLoaded = 0d, vcgAftLoaded = 0d, vcgFwdLoaded = 0d,
                    cargoVolumeAft = 0d, cargoVolumeFwd = 0d, qswMinPos = 0d, qswMinPosFwd = 0d, qswMinNeg = 0d, qswMinNegFwd = 0d;
                double frameNo = bulkhead.FrameNo.EntityValue;
                // The position code passed to the rule calculation is 2 for AtEvery and 3 for the
                // schedule or tank-sheet path. It stays 0 when neither branch applies.
                int frameNoPostion = 0;
                Bulkhead _bulkHeadAft = null, _bulkHeadFwd = null;
                List<CargoHold> _cargoHoldAfts = new List<CargoHold>();
                List<CargoHold> _cargoHoldFwds = new List<CargoHold>();
                CargoHold _cargoHoldAft = null, _cargoHoldFwd = null;

                if (bhdFrameTableModel.BulkheadFrameType.EntityValue == BHDFrameType.AtEvery)
                {
                    frameNoPostion = 2;
                    // Takes the first bulkhead in list order whose frame is below this one. This
                    // is the nearest aft bulkhead only if the list is ordered nearest-first.
                    _bulkHeadAft = bhdFrameTableModel.BulkheadFrameTable.BulkHeads
                        .FirstOrDefault(p => p.FrameNo.EntityValue < frameNo);
                    if (_bulkHeadAft != null)
                    {
                        // The aft hold is the compartment spanning the aft bulkhead, starting at
                        // or before it and ending after it.
                        _cargoHoldAft = bhdFrameTableModel.BulkheadFrameTable.Compartments
                                .FirstOrDefault(o => o.AftBulkheadFrame.EntityValue <= _bulkHeadAft.FrameNo.EntityValue &&
                                o.ForwardBulkheadFrame.EntityValue > _bulkHeadAft.FrameNo.EntityValue);
                    }
                    _bulkHeadFwd = bhdFrameTableModel.BulkheadFrameTable.BulkHeads
                        .FirstOrDefault(p => p.FrameNo.EntityValue > frameNo);

                    if (_bulkHeadFwd != null)
                    {
                        // The forward hold must end exactly at the forward bulkhead frame, unlike
                        // the aft match.
                        _cargoHoldFwd = bhdFrameTableModel.BulkheadFrameTable.Compartments
                                .FirstOrDefault(o => o.AftBulkheadFrame.EntityValue <= _bulkHeadFwd.FrameNo.EntityValue &&
                                o.ForwardBulkheadFrame.EntityValue == _bulkHeadFwd.FrameNo.EntityValue);
                    }
                }
                else if (bhdFrameTableModel.BulkheadFrameType.EntityValue == BHDFrameType.FromSchedule ||
                    (bhdFrameTableModel.BulkheadFrameType.EntityValue == BHDFrameType.FromTankInformationSheet &&
                    bhdFrameTableModel.CargoTankFrameTable.CargoHoldIdList.Compartments != null &&
                    bhdFrameTableModel.CargoTankFrameTable.CargoHoldIdList.Compartments.Count > 0 &&
                    bhdFrameTableModel.CargoTankFrameTable.CargoTankBulkHeads.Compartments != null &&
                    bhdFrameTableModel.CargoTankFrameTable.CargoTankBulkHeads.Compartments.Count > 0))
                {
                    frameNoPostion = 3;

                    _bulkHeadAft = bhdFrameTableModel.CargoTankFrameTable.CargoTankBulkHeads.BulkHeads
                        .FirstOrDefault(p => p.FrameNo.EntityValue < frameNo);
                    if (_bulkHeadAft != null)
                    {
                        // All holds spanning the bulkhead are collected so that their cargo
                        // volumes can be summed below.
                        _cargoHoldAfts = bhdFrameTableModel.CargoTankFrameTable.CargoHoldIdList.Compartments
                            .Where(o => o.AftBulkheadFrame.EntityValue <= _bulkHeadAft.FrameNo.EntityValue &&
                            o.ForwardBulkheadFrame.EntityValue > _bulkHeadAft.FrameNo.EntityValue).ToList();
                        _cargoHoldAft = bhdFrameTableModel.CargoTankFrameTable.CargoTankBulkHeads.Compartments
                            .FirstOrDefault(o => o.AftBulkheadFrame.EntityValue <= _bulkHeadAft.FrameNo.EntityValue &&
                            o.ForwardBulkheadFrame.EntityValue > _bulkHeadAft.FrameNo.EntityValue);
                    }

                    _bulkHeadFwd = bhdFrameTableModel.CargoTankFrameTable.CargoTankBulkHeads.BulkHeads
                        .FirstOrDefault(p => p.FrameNo.EntityValue > frameNo);
                    if (_bulkHeadFwd != null)
                    {
                        _cargoHoldFwds = bhdFrameTableModel.CargoTankFrameTable.CargoHoldIdList.Compartments
                            .Where(o => o.AftBulkheadFrame.EntityValue <= _bulkHeadFwd.FrameNo.EntityValue &&
                            o.ForwardBulkheadFrame.EntityValue > _bulkHeadFwd.FrameNo.EntityValue).ToList();
                        _cargoHoldFwd = bhdFrameTableModel.CargoTankFrameTable.CargoTankBulkHeads.Compartments
                            .FirstOrDefault(o => o.AftBulkheadFrame.EntityValue <= _bulkHeadFwd.FrameNo.EntityValue &&
                            o.ForwardBulkheadFrame.EntityValue > _bulkHeadFwd.FrameNo.EntityValue);
                    }
                    if (bhdFrameTableModel.BulkheadFrameType.EntityValue == BHDFrameType.FromTankInformationSheet ||
                        bhdFrameTableModel.BulkheadFrameType.EntityValue == BHDFrameType.FromSchedule)
                    {
                        if (cargoContainer.CargoTanks != null && cargoContainer.TankInformations != null &&
                            cargoContainer.CargoTanks.Count > 0 && cargoContainer.TankInformations.Count > 0)
                        {
                            foreach (CargoHold _cargoHold in _cargoHoldAfts)
                            {
                                var cargoTankAft = cargoContainer.CargoTanks.FirstOrDefault(a => a.TankInformationId.EntityValue.Equals(_cargoHold.HoldId.EntityValue));
                                var compartmentInformation = DataModelContext.CompartmentInformationModel.CompartmentInformation.FirstOrDefault(p => p.TankId.EntityValue == _cargoHold.HoldId.EntityValue);
                                // Only heavy or light cargo volumes are added. Other content types
                                // leave the total unchanged.
                                if (compartmentInformation.ContentType.EntityValue == ContentType.HeavyCargo || compartmentInformation.ContentType.EntityValue == ContentType.LightCargo)
                                {
                                    cargoVolumeAft += cargoTankAft.CargoVolume.EntityValue;
                                }
                            }
                            foreach (CargoHold _cargoHoldForward in _cargoHoldFwds)
                            {
                                var cargoTankFwd = cargoContainer.CargoTanks.FirstOrDefault(a => a.TankInformationId.EntityValue.Equals(_cargoHoldForward.HoldId.EntityValue));
                                var compartmentInformation = DataModelContext.CompartmentInformationModel.CompartmentInformation.FirstOrDefault(p => p.TankId.EntityValue == _cargoHoldForward.HoldId.EntityValue);
                                if (compartmentInformation.ContentType.EntityValue == ContentType.HeavyCargo || compartmentInformation.ContentType.EntityValue == ContentType.LightCargo)
                                {
                                    cargoVolumeFwd += cargoTankFwd.CargoVolume.EntityValue;
                                }
                            }
                        }
                    }

                }

                // A missing hold on one side leaves that side's minimum at 0.
                if (_cargoHoldAft != null)
                {
                    TankInformation _tankInformationAft = cargoContainer.TankInformations.FirstOrDefault(a => a.Id.EntityValue.Equals(_cargoHoldAft.HoldId.EntityValue));
                    gmcAft = _tankInformationAft.TankHullGeometricY.EntityValue;
                    lcgAftLoaded = _tankInformationAft.TankTotalGeometricZ.EntityValue;
                    vcgAftLoaded = _tankInformationAft.TankCenterOfGravity.EntityValue;
                    // The positive and negative minimums use identical inputs and differ only in
                    // the sign flag.
                    qswMinPos = GlobalLoadsRuleManager.CalculateStillWaterSF_QswMin(loadScenario, frameNoPostion, principleParticularsModel.ScantlingDraught.EntityValue,
                                                                        lcgAftLoaded, gmcAft, cargoVolumeAft, vcgAftLoaded, CGD.sm_seaDensity, CGD.sm_g, true);
                    qswMinNeg = GlobalLoadsRuleManager.CalculateStillWaterSF_QswMin(loadScenario, frameNoPostion, principleParticularsModel.ScantlingDraught.EntityValue,
                                                                        lcgAftLoaded, gmcAft, cargoVolumeAft, vcgAftLoaded, CGD.sm_seaDensity, CGD.sm_g, false);
                }

                if (_cargoHoldFwd != null)
                {
                    TankInformation _tankInformationFwd = cargoContainer.TankInformations.FirstOrDefault(a => a.Id.EntityValue.Equals(_cargoHoldFwd.HoldId.EntityValue));
                    gmcFwd = _tankInformationFwd.TankHullGeometricY.EntityValue;
                    lcgFwdLoaded = _tankInformationFwd.TankTotalGeometricZ.EntityValue;
                    vcgFwdLoaded = _tankInformationFwd.TankCenterOfGravity.EntityValue;
                    qswMinPosFwd = GlobalLoadsRuleManager.CalculateStillWaterSF_QswMin(loadScenario, frameNoPostion, principleParticularsModel.ScantlingDraught.EntityValue,
                                                                        lcgFwdLoaded, gmcFwd, cargoVolumeFwd, vcgFwdLoaded, CGD.sm_seaDensity, CGD.sm_g, true);
                    qswMinNegFwd = GlobalLoadsRuleManager.CalculateStillWaterSF_QswMin(loadScenario, frameNoPostion, principleParticularsModel.ScantlingDraught.EntityValue,
                                                                        lcgFwdLoaded, gmcFwd, cargoVolumeFwd, vcgFwdLoaded, CGD.sm_seaDensity, CGD.sm_g, false);
                }
                // The bulkhead position is taken at zero frame offset. The frame number is
                // truncated to an int.
                double x = m_nonRuleManager.FrameCalculations.GetXLocation(new DataAttribute<int>((int)frameNo), new DataAttribute<double>(0d)).EntityValue;
                // For a repeated X, the first value stored is kept and later ones are ignored.
                if (!QswMinPosValues.ContainsKey(x))
                {
                    // The larger of the aft-hold and forward-hold minimums governs at the
                    // bulkhead, e.g. 300 and 450 give 450.
                    QswMinPosValues.Add(x, Math.Max(qswMinPos, qswMinPosFwd));
                }
                if (!QswMinNegValues.ContainsKey(x))
                {
                    QswMinNegValues.Add(x, Math.Max(qswMinNeg, qswMinNegFwd));
                }
            }
        }

        public double GetStillWaterSFQswMinAtXLocation(double x, bool isPostive)
        {
            // The flag only chooses which dictionary is read. Both dictionaries are filled per
            // bulkhead X by StillWaterSF_QswMin.
            Dictionary<double, double> qswMin = isPostive ? QswMinPosValues : QswMinNegValues;
            // Picks the smallest stored position at or after x. If x lies beyond the last key,
            // FirstOrDefault returns the default pair, with key 0 and value 0.
            KeyValuePair<double, double> bounded = qswMin.OrderBy(p => p.Key).FirstOrDefault(p => p.Key >= x);
            // Picks the largest stored position at or before x. When x equals a stored key, both
            // lookups return the same entry, so the interpolation spans zero width. If x lies
            // before the first key, this is the default pair (0, 0).
            KeyValuePair<double, double> bounding = qswMin.OrderByDescending(p => p.Key).FirstOrDefault(p => p.Key <= x);
            return CommonUtility.LinearInterpolationForX(bounding.Key, bounded.Key, bounding.Value, bounded.Value, x);
        }

        public TotalSFOutput CalculateShearForceAtXLocation(double x)
        {
            PrincipleParticularsModel principleParticularsModel = DataModelContext.PrincipleParticulars;
            ShearForceModel shearForceModel = DataModelContext.ShearForceModel;
            AssessmentType assessmentType = AssessmentType.Longitudinal;
            // Requires exact double equality with a stored station X. SingleOrDefault throws if
            // two stations share the same X, so station positions must be unique.
            TotalSFOutput totalSFOutput = shearForceModel.TotalSFOutputs.Where(a => a.X.EntityValue == x)?.SingleOrDefault();
            TotalSFOutput tsfOutputAft = null, tsfOutputFwd = null;
            if (totalSFOutput == null)
            {
                // Takes the first station in collection order whose X exceeds x, and the last
                // whose X is below x. This brackets x correctly only while TotalSFOutputs stays in
                // ascending X order, which is the order of PermissibleSFs.
                tsfOutputAft = shearForceModel.TotalSFOutputs.Where(a => a.X.EntityValue > x)?.FirstOrDefault();
                tsfOutputFwd = shearForceModel.TotalSFOutputs.Where(a => a.X.EntityValue < x)?.LastOrDefault();
                totalSFOutput = new TotalSFOutput();
                totalSFOutput.X.EntityValue = x;
                // XByL is X divided by Lpp, e.g. X = 75 and Lpp = 150 give 0.5. Lpp must be
                // non-zero.
                totalSFOutput.XByL.EntityValue = totalSFOutput.X.EntityValue / principleParticularsModel.LengthBetweenPerpendiculars.EntityValue;
                foreach (EnumDesignLoadScenario lc in GetApplicableDesignLoadScenarios())
                {
                    TotalSFItem totalSFItem = new TotalSFItem();
                    totalSFItem.QswPos.EntityValue = 0d;
                    totalSFItem.QswNeg.EntityValue = 0d;
                    // Only still-water values are interpolated between the two neighbouring
                    // stations. Wave and total values for the new point are recomputed below from
                    // its own XByL.
                    totalSFItem.QswPos.EntityValue = CommonUtility.LinearInterpolationForX(tsfOutputFwd.X.EntityValue, tsfOutputAft.X.EntityValue
                        , tsfOutputFwd.TotalSFItems[lc].QswPos.EntityValue, tsfOutputAft.TotalSFItems[lc].QswPos.EntityValue, x);
                    totalSFItem.QswNeg.EntityValue = CommonUtility.LinearInterpolationForX(tsfOutputFwd.X.EntityValue, tsfOutputAft.X.EntityValue
                        , tsfOutputFwd.TotalSFItems[lc].QswNeg.EntityValue, tsfOutputAft.TotalSFItems[lc].QswNeg.EntityValue, x);

                    // A freshly created TotalSFOutput is not assumed to carry a dictionary, so one
                    // is made before the first Add.
                    if (totalSFOutput.TotalSFItems == null)
                    {
                        totalSFOutput.TotalSFItems = new Dictionary<EnumDesignLoadScenario, TotalSFItem>();
                    }
                    totalSFOutput.TotalSFItems.Add(lc, totalSFItem);
                }
               
            }

            // Runs for both the interpolated point and a stored station. For a stored station the
            // items in shearForceModel are overwritten in place, including their Qwv and total
            // values.
            foreach (EnumDesignLoadScenario lc in GetApplicableDesignLoadScenarios())
            {
                TotalSFItem item = totalSFOutput.TotalSFItems[lc];
                item.Cw.EntityValue = GlobalLoadsRuleManager.CalculateCw(principleParticularsModel.LengthBetweenPerpendiculars.EntityValue);
                // Uses the current Ft, which stays 0 until CalcFt has been called.
                item.Fp.EntityValue = GlobalLoadsRuleManager.CalculateFp(Ft.EntityValue, principleParticularsModel.LengthBetweenPerpendiculars.EntityValue);
                item.FqwPos.EntityValue = GlobalLoadsRuleManager.CalculateFqw(assessmentType, true, principleParticularsModel.BlockCoeff.EntityValue);
                item.FqwNeg.EntityValue = GlobalLoadsRuleManager.CalculateFqw(assessmentType, false, principleParticularsModel.BlockCoeff.EntityValue);
                item.Fqp.EntityValue = GlobalLoadsRuleManager.CalculateFqp(assessmentType, principleParticularsModel.BlockCoeff.EntityValue, totalSFOutput.XByL.EntityValue);
                item.Fqn.EntityValue = GlobalLoadsRuleManager.CalculateFqn(assessmentType, principleParticularsModel.BlockCoeff.EntityValue, totalSFOutput.XByL.EntityValue);
                item.QwvPos.EntityValue = (int)VeriticalWaveSF_Qwv(assessmentType, lc, principleParticularsModel.LengthBetweenPerpendiculars.EntityValue,
                    principleParticularsModel.MouldedBreadth.EntityValue, principleParticularsModel.BlockCoeff.EntityValue, totalSFOutput.XByL.EntityValue, true);
                item.QwvNeg.EntityValue = (int)VeriticalWaveSF_Qwv(assessmentType, lc, principleParticularsModel.LengthBetweenPerpendiculars.EntityValue,
                    principleParticularsModel.MouldedBreadth.EntityValue, principleParticularsModel.BlockCoeff.EntityValue, totalSFOutput.XByL.EntityValue, false);
                // The (int) cast truncates toward zero, e.g. 1234.9 gives 1234 and -1234.9 gives
                // -1234.
                item.QTotalPos.EntityValue = (int)ShearForce_QTotal(item.QswPos.EntityValue, item.QwvPos.EntityValue);
                item.QTotalNeg.EntityValue = (int)ShearForce_QTotal(item.QswNeg.EntityValue, item.QwvNeg.EntityValue);
            }
            return totalSFOutput;
        }

        /// <summary>
        /// Linear interpolation for X as input and the output Y
        /// </summary>
        /// <param name="arg1"></param>
        /// <returns></returns>
        private delegate double LinearXDelegate(double arg1);

        /// <summary>
        /// Linear interpolation for X,Y as input
        /// </summary>
        /// <param name="arg1"></param>
        /// <returns></returns>
        private delegate double LinearYDelegate(double arg1, double arg2, double arg3);
    }
}
