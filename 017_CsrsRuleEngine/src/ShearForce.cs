/*
 * Computes hull-girder shear force at stations along the ship for each design load scenario,
 * combining still-water shear force taken from the permissible shear force table with vertical
 * wave shear force from the formula helpers. CalculateShearForce reads the principal particulars
 * and the PSWSF rows from the shared Root container and fills ShearForceModel.TotalSF with one
 * TotalSFOutput per row, each holding positive and negative still-water, wave and total values
 * keyed by scenario. CalculateShearForceAtXLocation reuses those stations, interpolating
 * still-water values when x falls between them, then recomputes wave factors and totals. Ft and
 * Flp are instance state read by the wave methods, so CalcFt and CalcFlp must run before the
 * values that depend on them. A private routine builds per-bulkhead minimum still-water values
 * keyed by x, and GetStillWaterSFQswMinAtXLocation interpolates them.
 */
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
using Csrs.Common.StructuralObjects;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// This class handles the calculation of Shear Force.
    /// </summary>
    public class ShearForce
    {
        #region Private variable declarations
        /// <summary>
        /// Backing field for Ft, the factor passed into the wave shear, load combination and
        /// pressure factor formulas.
        /// </summary>
        private DataAttribute<double> m_ft;
        /// <summary>
        /// Backing field for Flp, the load point sign for the current station, read by
        /// VeriticalWaveSF_QwvLC through GetLCF.
        /// </summary>
        private DataAttribute<double> m_flp;
        /// <summary>
        /// Minimum positive still-water shear keyed by x distance from AE of each bulkhead frame;
        /// StillWaterSF_QswMin writes it and GetStillWaterSFQswMinAtXLocation reads it.
        /// </summary>
        private Dictionary<double, double> QswMinPosValues;
        /// <summary>
        /// Negative counterpart of QswMinPosValues, with the same keys and the same fill and lookup
        /// path.
        /// </summary>
        private Dictionary<double, double> QswMinNegValues;

        #endregion Private variable declarations

        #region Constructor
        /// Initializes a new instance of the <see cref="ShearForce"/> class.
        public ShearForce()
        {
            // Supplies the frame spacing information that turns a frame number plus an offset into
            // an x distance from AE.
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

        /// <summary>
        /// The setter swaps the whole DataAttribute object, so code still holding the old object
        /// will not see values written afterwards.
        /// </summary>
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
            // Stores the result rather than returning it, because every later wave shear and
            // pressure factor call on this instance reads Ft.EntityValue.
            this.Ft.EntityValue = AccelerationFormula_Oct2011.CalcFt(tlc, tsc);
        }

        /// <summary>
        /// Method to calculate Flp.
        /// </summary>
        /// <param name="fxl"></param>
        public void CalcFlp(double fxl)
        {
            // Derives the sign from the station's x/L ratio; CalculateShearForce calls this once
            // per station, before that station's wave values are computed.
            this.Flp.EntityValue = HullGirderLoadsFormula_July2012.LoadPointSign(fxl);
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
            // Starts at zero, so any scenario outside the three CDM cases below, such as
            // HarbourCdm, gets no wave shear and its total is still-water only.
            double qwvValue = 0d;
            if (loadScenario is EnumDesignLoadScenario.HogCdm || loadScenario is EnumDesignLoadScenario.SagCdm || loadScenario is EnumDesignLoadScenario.MinMaxCdm)
            {
                // CalcFps turns the scenario into a factor, and isPositive selects the positive or
                // negative branch of the formula; Ft is read from instance state, so CalcFt must
                // already have run.
                qwvValue = HullGirderLoadsFormula_July2012.VeriticalWaveSF_Qwv(assessmentType, AccelerationFormula_Oct2011.CalcFps(loadScenario), Ft.EntityValue, cb, fxl, l, b, isPositive);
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
            // The sign for the load case comes from the assessment type, scenario and load case;
            // the LCF2 factor depends on the current Ft and Flp, so both must match the station
            // being assessed.
            double signLc = HullGirderLoadsFormula_July2012.Fbeta(assessmentType, loadScenario, loadCase);
            double fwbmLc = LoadCombinationFactorFormula_Oct2011.GetLCF(assessmentType, loadCase, EnumLCF.LCF2, Ft.EntityValue, Flp.EntityValue);
            return HullGirderLoadsFormula_July2012.VeriticalWaveSF_QwvLC(signLc, fwbmLc, qwvPos, qwvNeg);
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
            // Pure pass-through; the choice between permissible, seagoing and minimum values by
            // scenario, ship type and sign happens inside the formula helper.
            return HullGirderLoadsFormula_July2012.StillWaterSF_Qsw(loadScenario, shiptype, qswPosPermissible, qswNegPersmissible,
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
            // Delegates the scenario and load-case dependent combination of positive and negative
            // still-water values with the load-case wave value to the formula helper.
            return HullGirderLoadsFormula_July2012.ShearForce_QTotal(loadScenario, loadCase, qswPos, qswNeg, qwvlc);
        }

        /// <summary>
        /// Plain sum used by both station calculations; callers truncate the result to int, e.g.
        /// 1200.7 + (-300.2) = 900.5, stored as 900.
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
            // Root is resolved from the container on each call, and results are written into its
            // ShearForceModel, so other code reading Root sees them.
            PrincipleParticularsModel principleParticularsModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
            ShearForceModel shearForceModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ShearForceModel;
            // Only the longitudinal assessment is evaluated here.
            AssessmentType assessmentType = AssessmentType.Longitudinal;
            // Replaces the collection on each run, so earlier results are dropped rather than
            // appended to.
            shearForceModel.TotalSF = new ObservableCollectionExtention<TotalSFOutput>();
            // One output is produced per permissible shear force row, in the row order of PSWSF.
            foreach (PermissibleSF permissibleSF in shearForceModel.PSWSF)
            {
                TotalSFOutput totalSFOutput = new TotalSFOutput();
                totalSFOutput.SFItem = new ObservableDictionary<EnumDesignLoadScenario, TotalSFItem>();
                totalSFOutput.FrameNumber.NullableEntityValue = permissibleSF.FrameNo.NullableEntityValue;
                totalSFOutput.Offset.NullableEntityValue = permissibleSF.Offset.NullableEntityValue;
                // The x position comes from the row's frame number and offset through the frame
                // spacing information.
                totalSFOutput.X.NullableEntityValue = m_nonRuleManager.FrameSpaceInfo.GetXDistanceFromAE(totalSFOutput.FrameNumber,
                    new DataAttribute<double>(permissibleSF.Offset.EntityValue)).EntityValue;

                // XLRatio is set only when an x position was resolved, e.g. x = 87.5 with a length
                // of 250 gives 0.35.
                if (totalSFOutput.X.NullableEntityValue.HasValue)
                {
                    totalSFOutput.XLRatio.NullableEntityValue = totalSFOutput.X.EntityValue /
                        principleParticularsModel.LengthBetweenPerpendiculars.EntityValue;
                }
                // Flp has to be refreshed per station before the wave values below, since it
                // depends on this station's x/L.
                CalcFlp(totalSFOutput.XLRatio.EntityValue);

                // Runs every design load scenario except the two partial-speed cases, and each one
                // gets its own item.
                foreach (EnumDesignLoadScenario lc in GetApplicableDesignLoadScenarios())
                {
                    TotalSFItem totalSFItem = new TotalSFItem();
                    // Both values start at zero; a scenario that matches none of the branches
                    // below keeps these zeros.
                    totalSFItem.QswFPos.EntityValue = 0d;
                    totalSFItem.QswFNeg.EntityValue = 0d;

                    #region Still Water Vertical Shear Force Qsw
                    // Hogging and sagging take the row's QswPos and QswNeg, keeping null where the
                    // table gives no value.
                    if (lc == EnumDesignLoadScenario.HogCdm || lc == EnumDesignLoadScenario.SagCdm)
                    {
                        totalSFItem.QswFPos.NullableEntityValue = permissibleSF.QswPos.NullableEntityValue.HasValue ? permissibleSF.QswPos.EntityValue : (double?)null;
                        totalSFItem.QswFNeg.NullableEntityValue = permissibleSF.QswNeg.NullableEntityValue.HasValue ? permissibleSF.QswNeg.EntityValue : (double?)null;
                    }
                    // MinMaxCdm takes QswFPos and QswFNeg instead; the negative value is copied as
                    // it stands, null included.
                    if (lc == EnumDesignLoadScenario.MinMaxCdm)
                    {
                        totalSFItem.QswFPos.NullableEntityValue = permissibleSF.QswFPos.NullableEntityValue.HasValue ? permissibleSF.QswFPos.EntityValue : (double?)null;
                        totalSFItem.QswFNeg.NullableEntityValue = permissibleSF.QswFNeg.NullableEntityValue;
                    }
                    // The harbour scenario takes the QswPPos and QswPNeg columns.
                    if (lc == EnumDesignLoadScenario.HarbourCdm)
                    {
                        totalSFItem.QswFPos.NullableEntityValue = permissibleSF.QswPPos.NullableEntityValue.HasValue ? permissibleSF.QswPPos.EntityValue : (double?)null;
                        totalSFItem.QswFNeg.NullableEntityValue = permissibleSF.QswPNeg.NullableEntityValue.HasValue ? permissibleSF.QswPNeg.EntityValue : (double?)null;
                    }
                    #endregion Still Water Vertical Shear Force Qsw

                    #region Vertical wave bending moment Qwv

                    // The cast truncates toward zero, e.g. 1234.9 becomes 1234 and -1234.9 becomes
                    // -1234; non-CDM scenarios give 0 here.
                    totalSFItem.QwvFPos.NullableEntityValue = (int)VeriticalWaveSF_Qwv(assessmentType, lc, principleParticularsModel.LengthBetweenPerpendiculars.EntityValue,
                        principleParticularsModel.MouldedBreadth.EntityValue, principleParticularsModel.BlockCoeff.EntityValue, totalSFOutput.XLRatio.EntityValue, true);
                    totalSFItem.QwvFNeg.NullableEntityValue = (int)VeriticalWaveSF_Qwv(assessmentType, lc, principleParticularsModel.LengthBetweenPerpendiculars.EntityValue,
                        principleParticularsModel.MouldedBreadth.EntityValue, principleParticularsModel.BlockCoeff.EntityValue, totalSFOutput.XLRatio.EntityValue, false);
                    #endregion

                    #region Total Shear Force

                    // A total is written only when the matching still-water value exists; a
                    // missing still-water value leaves the total null instead of showing wave
                    // shear alone.
                    totalSFItem.QTotalPos.NullableEntityValue = totalSFItem.QswFPos.NullableEntityValue.HasValue
                        ? (int)ShearForce_QTotal(totalSFItem.QswFPos.EntityValue, totalSFItem.QwvFPos.EntityValue) : (double?)null;
                    totalSFItem.QTotalNeg.NullableEntityValue = totalSFItem.QswFNeg.NullableEntityValue.HasValue
                        ? (int)ShearForce_QTotal(totalSFItem.QswFNeg.EntityValue, totalSFItem.QwvFNeg.EntityValue) : (double?)null;
                    #endregion Total Shear Force
                    // Keyed by scenario so that CalculateShearForceAtXLocation can later index
                    // SFItem[lc] for every applicable scenario.
                    totalSFOutput.SFItem.Add(lc, totalSFItem);
                }
                shearForceModel.TotalSF.Add(totalSFOutput);
            }
        }

        /// <summary>
        /// Returns a non-generic sequence; each foreach casts its items back to
        /// EnumDesignLoadScenario. Except is a set operation, so each value also appears at most
        /// once.
        /// </summary>
        private IEnumerable GetApplicableDesignLoadScenarios()
        {
            var applicableLoadScenarios = Enum.GetValues(typeof(EnumDesignLoadScenario))
                .Cast<EnumDesignLoadScenario>().Except(new EnumDesignLoadScenario[] { EnumDesignLoadScenario.HogMaxPartialSpCdm, EnumDesignLoadScenario.SagMaxPartialSpCdm });
            return applicableLoadScenarios;
        }

        /// <summary>
        /// For each bulkhead, finds the nearest bulkheads on the aft and forward sides and the
        /// cargo holds at them, gathers tank data and cargo volume, and stores the larger of the
        /// aft and forward minimum still-water shear under the bulkhead's x.
        /// </summary>
        private void StillWaterSF_QswMin(EnumDesignLoadScenario loadScenario)
        {
            PrincipleParticularsModel principleParticularsModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
            BulkheadFrameTableModel bhdFrameTableModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BulkheadFrameTableModel;
            CargoTankDHOT cargoContainer = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CargoTankModel.CTDHOTColl;
            List<Bulkhead> bulkheadlist = new List<Bulkhead>();
            // With one bulkhead at every frame, BHDInfo is the source; any other frame type uses
            // the centre tank bulkheads.
            if (bhdFrameTableModel.BHDFrameType.EntityValue == BHDFrameType.AtEvery)
            {
                bulkheadlist = bhdFrameTableModel.BHDInfo.BHCollection.ToList();
            }
            else
            {
                bulkheadlist = bhdFrameTableModel.BHDDHOTInfo.CentreTank.BHCollection.ToList();
            }
            foreach (var bulkhead in bulkheadlist)
            { 
                // All values are reset for each bulkhead, so a side with no matching hold adds
                // zero to the Math.Max comparison at the end.
                double gmcAft = 0d, gmcFwd = 0d, lcgAftLoaded = 0d, lcgFwdLoaded = 0d, vcgAftLoaded = 0d, vcgFwdLoaded = 0d,
                    cargoVolumeAft = 0d, cargoVolumeFwd = 0d, qswMinPos = 0d, qswMinPosFwd = 0d, qswMinNeg = 0d, qswMinNegFwd = 0d;
                // FrameNumber.Value is read directly, so every bulkhead needs a frame number.
                double frameNo = bulkhead.FrameNumber.Value;
                // Stays 0 when neither branch below matches; otherwise it is 2 or 3 and goes
                // unchanged into StillWaterSF_QswMin.
                int frameNoPostion = 0;
                Bulkhead _bulkHeadAft = null, _bulkHeadFwd = null;
                List<CargoHold> _cargoHoldAfts = new List<CargoHold>();
                List<CargoHold> _cargoHoldFwds = new List<CargoHold>();
                CargoHold _cargoHoldAft = null, _cargoHoldFwd = null;

                if (bhdFrameTableModel.BHDFrameType.EntityValue == BHDFrameType.AtEvery)
                {
                    frameNoPostion = 2;
                    // Takes the first bulkhead, in collection order, whose frame is lower than
                    // this one.
                    _bulkHeadAft = bhdFrameTableModel.BHDInfo.BHCollection
                        .FirstOrDefault(p => p.FrameNumber.Value < frameNo);
                    if (_bulkHeadAft != null)
                    {
                        // The aft hold is the one spanning the aft bulkhead frame: its start is at
                        // or below that frame and its end lies beyond it.
                        _cargoHoldAft = bhdFrameTableModel.BHDInfo.CHCollection
                                .FirstOrDefault(o => o.StartFrame.Value <= _bulkHeadAft.FrameNumber.EntityValue &&
                                o.EndFrame.Value > _bulkHeadAft.FrameNumber.EntityValue);
                    }
                    _bulkHeadFwd = bhdFrameTableModel.BHDInfo.BHCollection
                        .FirstOrDefault(p => p.FrameNumber.Value > frameNo);

                    if (_bulkHeadFwd != null)
                    {
                        // The forward hold must end exactly at the forward bulkhead frame, which
                        // is a different test from the one used for the aft hold.
                        _cargoHoldFwd = bhdFrameTableModel.BHDInfo.CHCollection
                                .FirstOrDefault(o => o.StartFrame.Value <= _bulkHeadFwd.FrameNumber.EntityValue &&
                                o.EndFrame.Value == _bulkHeadFwd.FrameNumber.EntityValue);
                    }
                }
                else if (bhdFrameTableModel.BHDFrameType.EntityValue == BHDFrameType.FromSchedule ||
                    (bhdFrameTableModel.BHDFrameType.EntityValue == BHDFrameType.FromTankInformationSheet &&
                    bhdFrameTableModel.BHDDHOTInfo.SideTank.CHCollection != null &&
                    bhdFrameTableModel.BHDDHOTInfo.SideTank.CHCollection.Count > 0 &&
                    bhdFrameTableModel.BHDDHOTInfo.CentreTank.CHCollection != null &&
                    bhdFrameTableModel.BHDDHOTInfo.CentreTank.CHCollection.Count > 0))
                {
                    frameNoPostion = 3;

                    _bulkHeadAft = bhdFrameTableModel.BHDDHOTInfo.CentreTank.BHCollection
                        .FirstOrDefault(p => p.FrameNumber.Value < frameNo);
                    if (_bulkHeadAft != null)
                    {
                        // Several side-tank holds can span the aft bulkhead, so all of them are
                        // kept for the volume sum, while only one centre-tank hold is chosen.
                        _cargoHoldAfts = bhdFrameTableModel.BHDDHOTInfo.SideTank.CHCollection
                            .Where(o => o.StartFrame.Value <= _bulkHeadAft.FrameNumber.EntityValue &&
                            o.EndFrame.Value > _bulkHeadAft.FrameNumber.EntityValue).ToList();
                        _cargoHoldAft = bhdFrameTableModel.BHDDHOTInfo.CentreTank.CHCollection
                            .FirstOrDefault(o => o.StartFrame.Value <= _bulkHeadAft.FrameNumber.EntityValue &&
                            o.EndFrame.Value > _bulkHeadAft.FrameNumber.EntityValue);
                    }

                    _bulkHeadFwd = bhdFrameTableModel.BHDDHOTInfo.CentreTank.BHCollection
                        .FirstOrDefault(p => p.FrameNumber.Value > frameNo);
                    if (_bulkHeadFwd != null)
                    {
                        // Forward side-tank holds use the same spanning test as the aft ones:
                        // start at or below the bulkhead frame, end beyond it.
                        _cargoHoldFwds = bhdFrameTableModel.BHDDHOTInfo.SideTank.CHCollection
                            .Where(o => o.StartFrame.Value <= _bulkHeadFwd.FrameNumber.EntityValue &&
                            o.EndFrame.Value > _bulkHeadFwd.FrameNumber.EntityValue).ToList();
                        _cargoHoldFwd = bhdFrameTableModel.BHDDHOTInfo.CentreTank.CHCollection
                            .FirstOrDefault(o => o.StartFrame.Value <= _bulkHeadFwd.FrameNumber.EntityValue &&
                            o.EndFrame.Value > _bulkHeadFwd.FrameNumber.EntityValue);
                    }
                    if (bhdFrameTableModel.BHDFrameType.EntityValue == BHDFrameType.FromTankInformationSheet ||
                        bhdFrameTableModel.BHDFrameType.EntityValue == BHDFrameType.FromSchedule)
                    {
                        // Cargo volumes are summed only when both the cargo tank and the tank
                        // information collections have entries; otherwise they stay zero.
                        if (cargoContainer.CargoTankColl != null && cargoContainer.TankInfoColl != null &&
                            cargoContainer.CargoTankColl.Count > 0 && cargoContainer.TankInfoColl.Count > 0)
                        {
                            foreach (CargoHold _cargoHold in _cargoHoldAfts)
                            {
                                var cargoTankAft = cargoContainer.CargoTankColl.FirstOrDefault(a => a.HoldId.Value.Equals(_cargoHold.HoldId.EntityValue));
                                var compartmentInformation = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CompartmentInformationModel.CompInfoColl.FirstOrDefault(p => p.CompartmentName.Value == _cargoHold.HoldId.EntityValue);
                                // Only holds whose compartment holds heavy or light cargo add
                                // their VST, e.g. side holds of 5000 heavy cargo and 4800 of
                                // another type give 5000.
                                if (compartmentInformation.ContentType.EntityValue == ContentType.HeavyCargo || compartmentInformation.ContentType.EntityValue == ContentType.LightCargo)
                                {
                                    cargoVolumeAft += cargoTankAft.VST.EntityValue;
                                }
                            }
                            foreach (CargoHold _cargoHoldForward in _cargoHoldFwds)
                            {
                                var cargoTankFwd = cargoContainer.CargoTankColl.FirstOrDefault(a => a.HoldId.Value.Equals(_cargoHoldForward.HoldId.EntityValue));
                                var compartmentInformation = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").CompartmentInformationModel.CompInfoColl.FirstOrDefault(p => p.CompartmentName.Value == _cargoHoldForward.HoldId.EntityValue);
                                if (compartmentInformation.ContentType.EntityValue == ContentType.HeavyCargo || compartmentInformation.ContentType.EntityValue == ContentType.LightCargo)
                                {
                                    cargoVolumeFwd += cargoTankFwd.VST.EntityValue;
                                }
                            }
                        }
                    }

                }

                if (_cargoHoldAft != null)
                {
                    // The tank record is matched by TankID against the centre hold id, and its LC,
                    // BLocal and VCT values become the gmc, lcg and vcg inputs.
                    TankInformation _tankInformationAft = cargoContainer.TankInfoColl.FirstOrDefault(a => a.TankID.Value.Equals(_cargoHoldAft.HoldId.EntityValue));
                    gmcAft = _tankInformationAft.LC.EntityValue;
                    lcgAftLoaded = _tankInformationAft.BLocal.EntityValue;
                    vcgAftLoaded = _tankInformationAft.VCT.EntityValue;
                    // The positive and negative minimums share every input except the final sign
                    // flag; sea density and gravity come from the CGD constants.
                    qswMinPos = HullGirderLoadsFormula_July2012.StillWaterSF_QswMin(loadScenario, frameNoPostion, principleParticularsModel.ScantlingDraught.EntityValue,
                                                                        lcgAftLoaded, gmcAft, cargoVolumeAft, vcgAftLoaded, CGD.sm_seaDensity, CGD.sm_g, true);
                    qswMinNeg = HullGirderLoadsFormula_July2012.StillWaterSF_QswMin(loadScenario, frameNoPostion, principleParticularsModel.ScantlingDraught.EntityValue,
                                                                        lcgAftLoaded, gmcAft, cargoVolumeAft, vcgAftLoaded, CGD.sm_seaDensity, CGD.sm_g, false);
                }

                if (_cargoHoldFwd != null)
                {
                    TankInformation _tankInformationFwd = cargoContainer.TankInfoColl.FirstOrDefault(a => a.TankID.Value.Equals(_cargoHoldFwd.HoldId.EntityValue));
                    gmcFwd = _tankInformationFwd.LC.EntityValue;
                    lcgFwdLoaded = _tankInformationFwd.BLocal.EntityValue;
                    vcgFwdLoaded = _tankInformationFwd.VCT.EntityValue;
                    qswMinPosFwd = HullGirderLoadsFormula_July2012.StillWaterSF_QswMin(loadScenario, frameNoPostion, principleParticularsModel.ScantlingDraught.EntityValue,
                                                                        lcgFwdLoaded, gmcFwd, cargoVolumeFwd, vcgFwdLoaded, CGD.sm_seaDensity, CGD.sm_g, true);
                    qswMinNegFwd = HullGirderLoadsFormula_July2012.StillWaterSF_QswMin(loadScenario, frameNoPostion, principleParticularsModel.ScantlingDraught.EntityValue,
                                                                        lcgFwdLoaded, gmcFwd, cargoVolumeFwd, vcgFwdLoaded, CGD.sm_seaDensity, CGD.sm_g, false);
                }
                // The key is the bulkhead frame's x position with a zero offset.
                double x = m_nonRuleManager.FrameSpaceInfo.GetXDistanceFromAE(new DataAttribute<int>((int)frameNo), new DataAttribute<double>(0d)).EntityValue;
                // The first value stored for an x is kept and later bulkheads at the same x are
                // ignored; the larger side wins, e.g. aft 800 and forward 950 store 950.
                if (!QswMinPosValues.ContainsKey(x))
                {
                    QswMinPosValues.Add(x, Math.Max(qswMinPos, qswMinPosFwd));
                }
                if (!QswMinNegValues.ContainsKey(x))
                {
                    QswMinNegValues.Add(x, Math.Max(qswMinNeg, qswMinNegFwd));
                }
            }
        }

        /// <summary>
        /// Interpolates the stored minimum at x between the nearest keys on either side; e.g. keys
        /// 10→500 and 20→700 give 600 at x = 15.
        /// </summary>
        public double GetStillWaterSFQswMinAtXLocation(double x, bool isPostive)
        {
            Dictionary<double, double> qswMin = isPostive ? QswMinPosValues : QswMinNegValues;
            // The smallest key at or above x; when x is above every key, FirstOrDefault returns
            // the default pair (0, 0).
            KeyValuePair<double, double> bounded = qswMin.OrderBy(p => p.Key).FirstOrDefault(p => p.Key >= x);
            // The largest key at or below x; when x is below every key, this is likewise the
            // default pair (0, 0).
            KeyValuePair<double, double> bounding = qswMin.OrderByDescending(p => p.Key).FirstOrDefault(p => p.Key <= x);
            return LinearInterpolation<double, double, double>.LinearInterPolation(bounding.Key, bounded.Key, bounding.Value, bounded.Value, x);
        }

        /// <summary>
        /// Returns the stored station whose X equals x, or a new interpolated one; in both cases
        /// the wave factors and totals are recomputed for every applicable scenario. A stored
        /// station is changed in place, so its entry in TotalSF is updated too.
        /// </summary>
        public TotalSFOutput CalculateShearForceAtXLocation(double x)
        {
            PrincipleParticularsModel principleParticularsModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").PrincipleParticularsModel;
            ShearForceModel shearForceModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ShearForceModel;
            AssessmentType assessmentType = AssessmentType.Longitudinal;
            // Matches X exactly; SingleOrDefault throws if more than one stored station has that
            // x.
            TotalSFOutput totalSFOutput = shearForceModel.TotalSF.Where(a => a.X.EntityValue == x)?.SingleOrDefault();
            TotalSFOutput tsfOutputAft = null, tsfOutputFwd = null;
            if (totalSFOutput == null)
            {
                // The first station past x and the last one before it are the nearest neighbours
                // when TotalSF is in ascending X order; both must exist, because their X and
                // SFItem are read below.
                tsfOutputAft = shearForceModel.TotalSF.Where(a => a.X.EntityValue > x)?.FirstOrDefault();
                tsfOutputFwd = shearForceModel.TotalSF.Where(a => a.X.EntityValue < x)?.LastOrDefault();
                totalSFOutput = new TotalSFOutput();
                totalSFOutput.X.EntityValue = x;
                // e.g. x = 100 with a length of 250 gives an XLRatio of 0.4, which drives the
                // shear force factors and the wave values below.
                totalSFOutput.XLRatio.EntityValue = totalSFOutput.X.EntityValue / principleParticularsModel.LengthBetweenPerpendiculars.EntityValue;
                foreach (EnumDesignLoadScenario lc in GetApplicableDesignLoadScenarios())
                {
                    TotalSFItem totalSFItem = new TotalSFItem();
                    totalSFItem.QswFPos.EntityValue = 0d;
                    totalSFItem.QswFNeg.EntityValue = 0d;
                    // Still-water values are interpolated between the neighbouring stations, e.g.
                    // 1000 at X = 90 and 1400 at X = 110 give 1200 at x = 100.
                    totalSFItem.QswFPos.EntityValue = LinearInterpolation<double, double, double>.LinearInterPolation(tsfOutputFwd.X.EntityValue, tsfOutputAft.X.EntityValue
                        , tsfOutputFwd.SFItem[lc].QswFPos.EntityValue, tsfOutputAft.SFItem[lc].QswFPos.EntityValue, x);
                    totalSFItem.QswFNeg.EntityValue = LinearInterpolation<double, double, double>.LinearInterPolation(tsfOutputFwd.X.EntityValue, tsfOutputAft.X.EntityValue
                        , tsfOutputFwd.SFItem[lc].QswFNeg.EntityValue, tsfOutputAft.SFItem[lc].QswFNeg.EntityValue, x);

                    // Creates the dictionary on first use only, so the items for later scenarios
                    // are added to the same one.
                    if (totalSFOutput.SFItem == null)
                    {
                        totalSFOutput.SFItem = new ObservableDictionary<EnumDesignLoadScenario, TotalSFItem>();
                    }
                    totalSFOutput.SFItem.Add(lc, totalSFItem);
                }
               
            }

            // Indexing SFItem[lc] requires every applicable scenario to be present, which both the
            // stored and the interpolated outputs provide.
            foreach (EnumDesignLoadScenario lc in GetApplicableDesignLoadScenarios())
            {
                TotalSFItem item = totalSFOutput.SFItem[lc];
                // The intermediate factors are stored on each item alongside the results; Cw
                // depends only on length, and Fp uses the current Ft.
                item.Cw.EntityValue = HullGirderLoadsFormula_July2012.Cw(principleParticularsModel.LengthBetweenPerpendiculars.EntityValue);
                item.Fp.EntityValue = HullGirderLoadsFormula_July2012.PressureFactor(Ft.EntityValue, principleParticularsModel.LengthBetweenPerpendiculars.EntityValue);
                item.FnlHog.EntityValue = HullGirderLoadsFormula_July2012.Fnl(assessmentType, true, principleParticularsModel.BlockCoeff.EntityValue);
                item.FnlSag.EntityValue = HullGirderLoadsFormula_July2012.Fnl(assessmentType, false, principleParticularsModel.BlockCoeff.EntityValue);
                // The positive and negative shear force factors depend on the block coefficient
                // and this station's x/L.
                item.FqPos.EntityValue = HullGirderLoadsFormula_July2012.ShearForceFactorPositive(assessmentType, principleParticularsModel.BlockCoeff.EntityValue, totalSFOutput.XLRatio.EntityValue);
                item.FqNeg.EntityValue = HullGirderLoadsFormula_July2012.ShearForceFactorNegative(assessmentType, principleParticularsModel.BlockCoeff.EntityValue, totalSFOutput.XLRatio.EntityValue);
                // Wave shear is recomputed from the current Ft and truncated to int as in
                // CalculateShearForce; non-CDM scenarios again get 0.
                item.QwvFPos.EntityValue = (int)VeriticalWaveSF_Qwv(assessmentType, lc, principleParticularsModel.LengthBetweenPerpendiculars.EntityValue,
                    principleParticularsModel.MouldedBreadth.EntityValue, principleParticularsModel.BlockCoeff.EntityValue, totalSFOutput.XLRatio.EntityValue, true);
                item.QwvFNeg.EntityValue = (int)VeriticalWaveSF_Qwv(assessmentType, lc, principleParticularsModel.LengthBetweenPerpendiculars.EntityValue,
                    principleParticularsModel.MouldedBreadth.EntityValue, principleParticularsModel.BlockCoeff.EntityValue, totalSFOutput.XLRatio.EntityValue, false);
                // Unlike CalculateShearForce, totals are always written here, with EntityValue
                // used for the still-water term even where a stored value was null.
                item.QTotalPos.EntityValue = (int)ShearForce_QTotal(item.QswFPos.EntityValue, item.QwvFPos.EntityValue);
                item.QTotalNeg.EntityValue = (int)ShearForce_QTotal(item.QswFNeg.EntityValue, item.QwvFNeg.EntityValue);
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
