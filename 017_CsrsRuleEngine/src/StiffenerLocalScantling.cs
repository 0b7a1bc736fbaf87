/*
 * Computes the local scantling requirements for one stiffener: coefficients, web thickness,
 * section and plastic moduli, slenderness limits, and sloshing, impact and slamming loads. Each
 * result is stored on the inherited LScantlingInputs or on a shared StiffenerIntermediate, and is
 * logged. An instance is constructed, which sets the static draught limit m_tbal by ship type and
 * builds the static impact-pressure table. It then receives its intermediate through
 * InitializeIntermediate and is driven through Calculate and the per-load-set and per-criterion
 * methods. Most methods pass the arithmetic to static calculation classes and read values an
 * earlier call stored, so call order matters.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;


namespace Csrs.RuleEngine

{
    public partial class StiffenerLocalScantling : LocalScantling
    {
        /// <summary>
        /// Resolved from the model container in the constructor; SectionModulus_sloshing resets it,
        /// fills it, then reads its effective length, breadth, maximum pressures and filling height
        /// back out.
        /// </summary>
        private Sloshingpressure m_sloshingpressure;
        private ExternalPressure m_externalPressure;

        /// <summary>
        /// Library profile matched in Calculate by the stiffener's library id; the plastic modulus
        /// and slenderness methods skip their profile-dependent steps while it is null.
        /// </summary>
        protected StiffenersModel m_stiffResr;

        /// <summary>
        /// Holds Hstf, Dshr, Fshr, Fbdg, FbdgSloshing and the slenderness coefficient between
        /// calls; it must be supplied through InitializeIntermediate before any method that reads
        /// it.
        /// </summary>
        protected StiffenerIntermediate m_stiffenerIntermediate;

        /// <summary>
        /// Static, so it is shared by every instance and overwritten by each constructor call
        /// according to the ship type; the impact-pressure methods compare z against it.
        /// </summary>
        private static double m_tbal;

        private IDataQueryAPI dataQueryAPIs { get; set; }

        public Sloshingpressure Sloshingpressure
        {
            get { return m_sloshingpressure; }
            set { m_sloshingpressure = value; }
        }

        public ExternalPressure Externalpressure
        {
            get { return m_externalPressure; }
            set { m_externalPressure = value; }
        }

        /// <summary>
        /// A Tanker takes the tanker value of m_tbal and any other ship type, a bulk carrier
        /// included, takes the general-cargo value; then the model manager and both pressure
        /// objects are resolved and the impact table is built.
        /// </summary>
        public StiffenerLocalScantling()
        {
            ShipType shipType;

            shipType = this.DataQueryAPI.GetShip().Type.Value;
            if (shipType.ToShipType() == ShipType.Tanker)
            {
                StiffenerLocalScantling.m_tbal = StiffenerLocalHelperLookUp.Instance.tbal_for_tanker.Value;
            }
            else
                StiffenerLocalScantling.m_tbal = StiffenerLocalHelperLookUp.Instance.tbal_for_General_Cargo.Value;

            // The model manager has to be resolved first because the next two lines take their
            // objects from its container.
            m_modelManager = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");

            Externalpressure = m_modelManager.ModelContainer.Resolve<ExternalPressure>(ExecutionContext.LOCAL.ToString());
            Sloshingpressure = m_modelManager.ModelContainer.Resolve<Sloshingpressure>(ExecutionContext.LOCAL.ToString());
            // Builds the static impact-pressure table only if no earlier instance has built it.
            InitDecTable();
        }

        /// <summary>
        /// Static initializer, read when the type is first used; the impact-pressure thresholds
        /// divide x by this length and the bottom-slamming check scales it by 0.045.
        /// </summary>
        private static double m_rulelength = StiffenerLocalHelperLookUp.Instance.rule_length.Value;

        /// <summary>
        /// Maps a strake type to its impact-pressure formula; being static, it is filled once and
        /// reused by every instance.
        /// </summary>
        private static ConcurrentDecisionTable<StrakeTypes, PressureDelegate> sm_ImpactPressureDecisionTable = null;

        /// <summary>
        /// Must be called before any method that reads or writes m_stiffenerIntermediate, including
        /// Calculate.
        /// </summary>
        public void InitializeIntermediate(StiffenerIntermediate stiffenerIntermediate)
        {
            m_stiffenerIntermediate = stiffenerIntermediate;
        }

        /// <summary>
        /// Initializes the impact pressure table.
        /// </summary>
        public void initImpactPressureTable()
        {
            // The null check lets later constructions reuse the table; exactly five strake types
            // receive an entry below.
            if (sm_ImpactPressureDecisionTable == null)
            {
                // Table 3 – Slamming pressure for different areas of plating
                sm_ImpactPressureDecisionTable = new ConcurrentDecisionTable<StrakeTypes, PressureDelegate>();

                // Each entry forwards its six arguments unchanged to the matching private method
                // in the region at the end of this class.
                sm_ImpactPressureDecisionTable.TryAdd(StrakeTypes.Bottom, (x, z, sectionId, alphawl, betapl, compInfo) =>
                {
                    return BottomImpactPressure(x, z, sectionId, alphawl, betapl, compInfo);
                });

                sm_ImpactPressureDecisionTable.TryAdd(StrakeTypes.Side, (x, z, sectionId, alphawl, betapl, compInfo) =>
                {
                    return SideImpactPressure(x, z, sectionId, alphawl, betapl, compInfo);
                });

                sm_ImpactPressureDecisionTable.TryAdd(StrakeTypes.Deck, (x, z, sectionId, alphawl, betapl, compInfo) =>
                {
                    return DeckImpactPressure(x, z, sectionId, alphawl, betapl, compInfo);
                });

                sm_ImpactPressureDecisionTable.TryAdd(StrakeTypes.Wind_and_Water, (x, z, sectionId, alphawl, betapl, compInfo) =>
                {
                    return WindAndWaterImpactPressure(x, z, sectionId, alphawl, betapl, compInfo);
                });

                sm_ImpactPressureDecisionTable.TryAdd(StrakeTypes.Transverse, (x, z, sectionId, alphawl, betapl, compInfo) =>
                {
                    return TransverseImpactPressure(x, z, sectionId, alphawl, betapl, compInfo);
                });
            }
        }

        /// <summary>
        /// Initializes the dec table.
        /// </summary>
        public override void InitDecTable()
        {
            // Called from the constructor, so the table exists before ImpactPressureCalc can run.
            initImpactPressureTable();
        }

        /// <summary>
        /// Runs the per-stiffener steps in order: find the library profile, bracket coefficient
        /// from its geometry, plate thickness from Hstf, Fr30, then the three optimization steps.
        /// Hstf must already be set by CalcHstf, and structureType must be a StiffenerProperty or
        /// the cast throws.
        /// </summary>
        public override void Calculate(IStructureType structureType, double tpOff)
        {

            StiffenerProperty _stiffenerProperty = (StiffenerProperty)structureType;
            SectionModel section = this.DataQueryAPI.GetSection(_stiffenerProperty.SectionId.Value);
            ProjectLibrary libprj = this.DataQueryAPI.GetProjectLibrary();
            // If the project library is null this assignment is skipped and m_stiffResr keeps its
            // previous value; if no profile id matches, FirstOrDefault sets it to null.
            if (libprj != null)
                m_stiffResr = libprj.StiffenersModel.FirstOrDefault(id => id.StiffProfID.Value == _stiffenerProperty.LibraryStiffenerId.Value);
            // The bracket coefficient needs the library profile type, web height and flange area,
            // so it is skipped without a match.
            if (m_stiffResr != null)
                CTCalculation.BracketCc(this, m_stiffResr.StiffenerProfile.Value, m_stiffResr.web_height.Value, m_stiffResr.flangearea.Value);

            TPOFFCalculation.StiffenerTP(this, m_stiffenerIntermediate.Hstf.Value, tpOff, _stiffenerProperty.AngleofAttachment.Value);

            Fr30Calculation.Fr30(this);

            // These three steps run after the plate thickness and Fr30 steps above, in this order.
            CTCalculation.BracketSectionPropertiesOptimization(this, _stiffenerProperty.CurrentStiffenerOrientation.Value);
            CTCalculation.BracketExtensiveDeckOptimization(this, _stiffenerProperty.ExtentTypeBottomOfStiffener.Value, _stiffenerProperty.ExtentTypeTopOfStiffener.Value);
            CTCalculation.CalculateTp_tw_Optimization(this, _stiffenerProperty.BendingCapacity.Value);
        }

        /// <summary>
        /// Runs the load-set step, then tank density for the scenario and bending capacity, then
        /// the member type with the ship type; structureType must be a StiffenerProperty for both
        /// casts.
        /// </summary>
        public override void CalculateLoadSetDependents(IStructureType structureType, LoadSet loadSet)
        {
            LoadSetCalculation.LoadSetDependents(this, loadSet.LoadSetType.Value, loadSet.Id.Value);
            TankDensityCalculation.LoadsetTankDensity(this, loadSet.LoadScenario.Value, ((StiffenerProperty)structureType).BendingCapacity.Value);
            LoadSetCalculation.LoadsetMemberType(this, loadSet.LoadScenario.Value, ((StiffenerProperty)structureType).MemberType.Value, DataQueryAPI.GetShip().Type.Value);
        }

        /// <summary>
        /// One coefficient routine supplies all three values, its first argument selecting which: 1
        /// for alpha, 2 for beta and 3 for the maximum Cs.
        /// </summary>
        private void GetLocalScantlingStiffenerCoefficients(EnumDesignLoadScenario designloadScenario, double bendingEfficiency)
        {
            this.LScantlingInputs.Alpha = LocalScantlingCoefficientCalculation.StiffenerCoefficient(1, designloadScenario, bendingEfficiency);
            this.LScantlingInputs.Beta = LocalScantlingCoefficientCalculation.StiffenerCoefficient(2, designloadScenario, bendingEfficiency);
            this.LScantlingInputs.CsMax = LocalScantlingCoefficientCalculation.StiffenerCoefficient(3, designloadScenario, bendingEfficiency);

            LogInfo(String.Format("Alpha : {0}\r\n", LScantlingInputs.Alpha));
            LogInfo(String.Format("Beta : {0}\r\n", LScantlingInputs.Beta));
            LogInfo(String.Format("Cs Max : {0}\r\n", LScantlingInputs.CsMax));
        }

        /// <summary>
        /// Sloshing counterpart of the overload above: the scenario is set to Sloshing and only
        /// alpha and beta are produced.
        /// </summary>
        private void GetLocalScantlingStiffenerCoefficients(double bendingEfficiency)
        {
            this.LScantlingInputs.AlphaSloshing = LocalScantlingCoefficientCalculation.StiffenerCoefficient(1, EnumDesignLoadScenario.Sloshing, bendingEfficiency);
            this.LScantlingInputs.BetaSloshing = LocalScantlingCoefficientCalculation.StiffenerCoefficient(2, EnumDesignLoadScenario.Sloshing, bendingEfficiency);
            LogInfo(String.Format("Sloshing Alpha : {0}\r\n", LScantlingInputs.AlphaSloshing));
            LogInfo(String.Format("Sloshing Beta : {0}\r\n", LScantlingInputs.BetaSloshing));
        }

        /// <summary>
        /// Stores the shear force factor on the intermediate; NetThicknessCalc reads it, so this
        /// must run first.
        /// </summary>
        public void FshrCalc()
        {
            this.m_stiffenerIntermediate.Fshr = ShearForceCalculation.Fshr();
            LogInfo(String.Format("Fshr : {0}\r\n", m_stiffenerIntermediate.Fshr));
        }

        /// <summary>
        /// Bending factor for the given orientation, read later by SectionModulus_Z.
        /// </summary>
        public void FbdgCalc(StiffenerOrientationType stiffenerOrientation)
        {
            this.m_stiffenerIntermediate.Fbdg = LateralForceFactorCalculation.Fbdg(stiffenerOrientation);
            LogInfo(String.Format("Fbdg : {0}\r\n", m_stiffenerIntermediate.Fbdg));
        }

        /// <summary>
        /// The stiffener counts as not part of secondary members when either id is null or -1. For
        /// example psm 4 with psm2 -1 gives true, and psm 4 with psm2 7 gives false;
        /// SectionModulus_sloshing reads the resulting FbdgSloshing.
        /// </summary>
        public void FbdgSloshingCalc(int? psm, int? psm2)
        {
            bool stiffenerNotPartOfSecondary = false;
            if (psm == -1 || psm2 == -1 || !(psm != null && psm2 != null))
                stiffenerNotPartOfSecondary = true;
            this.m_stiffenerIntermediate.FbdgSloshing = LateralForceFactorCalculation.StiffenerIsPartofSecondaryMembers(stiffenerNotPartOfSecondary);
            LogInfo(String.Format("Fbdg for sloshing : {0}\r\n", m_stiffenerIntermediate.FbdgSloshing));
        }

        /// <summary>
        /// Corrosion-addition factor for the load set, read by NetThicknessCalc.
        /// </summary>
        public void CtCalc(LoadType loadSetType, EnumLoadSetId loadSetId)
        {
            this.LScantlingInputs.Ct = CorrosionAdditionFactorCalculation.Ct(loadSetType, loadSetId);
            LogInfo(String.Format("Ct : {0}\r\n", this.LScantlingInputs.Ct));
        }

        /// <summary>
        /// Alpha is 1.0 for every load type; the argument is not consulted.
        /// </summary>
        public void AlphaCalc(LoadType loadType)
        {
            LScantlingInputs.Alpha = 1.0;
            LogInfo(String.Format("Alpha : {0}\r\n", this.LScantlingInputs.Alpha));
        }

        /// <summary>
        /// Beta and CsMax stored here feed Cscalc, and Beta also feeds
        /// CalculateMinYieldStressCriteria.
        /// </summary>
        public void BetaCalc(LoadType loadType)
        {
            this.LScantlingInputs.Beta = BetaCalculation.GetBeta(loadType);
            LogInfo(String.Format("Beta : {0}\r\n", this.LScantlingInputs.Beta));
        }

        public void CsMaxCalc(LoadType loadType)
        {
            this.LScantlingInputs.CsMax = CsMaxCalculation.GetCsMax(loadType);
            LogInfo(String.Format("Cs Max : {0}\r\n", this.LScantlingInputs.CsMax));
        }

        /// <summary>
        /// Imperfection scaling factor, read by both NetThicknessCalc and SectionModulus_Z.
        /// </summary>
        public void SiCalc(EnumDesignLoadScenario loadScenario, StrakeTypes memberType, ShipType shipType)
        {
            this.LScantlingInputs.Si = ImperfectionScalingFactorCalculation.Si(loadScenario, memberType, shipType);
            LogInfo(String.Format("Si : {0}\r\n", this.LScantlingInputs.Si));
        }

        /// <summary>
        /// Evaluates Cs once with the hogging and once with the sagging hull girder stress, using
        /// the Alpha, Beta and CsMax already stored, and keeps the smaller; for example 0.82
        /// hogging and 0.74 sagging give Cs 0.74.
        /// </summary>
        public override void Cscalc(bool isStiffenerSide, double sigmaHgHog, double sigmaHgSag, double reh)
        {
            double hogCs = 0.0;
            double sagCs = 0.0;
            hogCs = SymmetricalMembersCalculation.StiffenerCsCalculation(isStiffenerSide, sigmaHgHog, this.LScantlingInputs.Beta, this.LScantlingInputs.Alpha, reh, this.LScantlingInputs.CsMax);
            sagCs = SymmetricalMembersCalculation.StiffenerCsCalculation(isStiffenerSide, sigmaHgSag, this.LScantlingInputs.Beta, this.LScantlingInputs.Alpha, reh, this.LScantlingInputs.CsMax);
            this.LScantlingInputs.Cs = Math.Min(hogCs, sagCs);
            LogInfo(String.Format("Cs : {0}\r\n", this.LScantlingInputs.Cs));
        }

        /// <summary>
        /// Requires Fshr and Dshr on the intermediate and Si and Ct on the inputs to be set
        /// beforehand; the result replaces tw.
        /// </summary>
        public override void NetThicknessCalc(double p, double s, double lshr, double taueH, EnumLoadSetId loadsetId, double force)
        {
            this.LScantlingInputs.tw = WebThicknessCalculation.StiffenerTw(m_stiffenerIntermediate.Fshr.Value, p, s, lshr, m_stiffenerIntermediate.Dshr.Value, this.LScantlingInputs.Si, this.LScantlingInputs.Ct, taueH, loadsetId, force);
            LogInfo(String.Format("s : {0}, Lateral web thickness:{1}", s, this.LScantlingInputs.tw));
        }

        /// <summary>
        /// Requires Fbdg, Si, Cs and K3 to be set beforehand; the result replaces Z.
        /// </summary>
        public override void SectionModulus_Z(double p, double s, double reh, double lbdg, EnumLoadSetId loadsetId, double force)
        {
            this.LScantlingInputs.Z = SectionModulusCalculation.Z(p, s, lbdg, m_stiffenerIntermediate.Fbdg.Value, this.LScantlingInputs.Si, this.LScantlingInputs.Cs, reh, this.LScantlingInputs.K3, loadsetId, force);
            LogInfo(String.Format("s : {0}, Lateral Section Modulus : {1}", s, this.LScantlingInputs.Z));
        }

        /// <summary>
        /// Writes the same Z as SectionModulus_Z, so whichever of the two runs last determines Z.
        /// </summary>
        public override void SectionModulus_HatchCoaming_Z(double s, double l, double reh)
        {
            this.LScantlingInputs.Z = SectionModulusCalculation.HatchCoaming_Z(s, l, reh);
            LogInfo(String.Format("Section Modulus of stiffener attached to hatchCoaming: {0}", this.LScantlingInputs.Z));
        }

        /// <summary>
        /// Stores the minimum thickness, derived from boundary condition and span only, and returns
        /// the stored value.
        /// </summary>
        public override double MinThickness(BoundaryConditionType boundaryCondition, double l, double toff)
        {
            double MinThicknessC2phi = 0.0;
            MinThicknessC2phi = MinThicknessCalculation.StiffenerMinThickness(boundaryCondition, l);
            LScantlingInputs.MinThickness = MinThicknessC2phi;
            return LScantlingInputs.MinThickness.Value;
        }

        /// <summary>
        /// Hstf is read by Calculate for the plate thickness, and PlasticSectionModulusOfferd may
        /// overwrite it for bulb profiles.
        /// </summary>
        public void CalcHstf(StiffenerProfileType profileType, double dw, double tf)
        {
            this.m_stiffenerIntermediate.Hstf = HstfCalculation.CalculateHstf(profileType, dw, tf);
            LogInfo(String.Format("Hstf : {0}\r\n", this.m_stiffenerIntermediate.Hstf));
        }

        /// <summary>
        /// K3 is read by SectionModulus_Z.
        /// </summary>
        public override void K3Calc(int n2, double l, double lp)
        {
            LScantlingInputs.K3 = K3Calculation.Calcutale_K3(n2, l, lp);
            LogInfo(String.Format("K3 : {0}\r\n", LScantlingInputs.K3));
        }

        /// <summary>
        /// Web shear area from stiffener height, plate thickness and web angle; NetThicknessCalc
        /// and WebImpactThickness both read Dshr.
        /// </summary>
        public void CalcDshr(double hstf, double tp, double phiw)
        {
            this.m_stiffenerIntermediate.Dshr = WebShearAreaCalculation.StiffenerDshr(hstf, tp, phiw);
            LogInfo(String.Format("Phi_w : {0}\r\n", phiw));
            LogInfo(String.Format("Tp : {0}\r\n", tp));
            LogInfo(String.Format("Dshr : {0}\r\n", m_stiffenerIntermediate.Dshr));
        }

        /// <summary>
        /// Fw is read by CalcEffectiveNetPlasticModulus_Zpl.
        /// </summary>
        public void FwCalculation(StiffenerProfileType profile, int n)
        {
            this.LScantlingInputs.Fw = GeometricFactorCalculation.StiffenerFw(profile, n);
            LogInfo(String.Format("Fw : {0}\r\n", this.LScantlingInputs.Fw));
        }

        /// <summary>
        /// Hw is read by the effective plastic modulus and by the web slenderness check.
        /// </summary>
        public void HwCalculation(StiffenerProfileType profile, double hstf, double tfgrs, double stiffCorr, double plateCorr)
        {
            this.LScantlingInputs.Hw = WebHeightCalculation.StiffenerHw(profile, hstf, tfgrs, stiffCorr, plateCorr);
            LogInfo(String.Format("Hw : {0}\r\n", this.LScantlingInputs.Hw));
        }

        /// <summary>
        /// Calculates the offered plastic section modulus
        /// </summary>
        /// <returns>plastic section modulus</returns>
        public override double PlasticSectionModulusOfferd(StiffenerProperty stiffener, LSStiffener stiffenerOutput, double lshr,
            double plateCorr, double[] sectionProp)
        {
            // An attachment angle above 90 degrees is folded to its supplement, so 120 becomes 60
            // while 75 stays 75; the folded angle goes into the plastic modulus.
            double factor = 0, beta = 0, gamma = 0, angleofattachment = 0;
            int partOfSecondaryMembers = 0;
            angleofattachment = stiffener.AngleofAttachment.Value > 90 ? 180 - stiffener.AngleofAttachment.Value : stiffener.AngleofAttachment.Value;

            // The secondary-member flag from the bottom and top extents selects the bending factor
            // that is passed into the plastic beta.
            partOfSecondaryMembers = LateralForceFactorCalculation.StiffenerIsPartofSecondaryMembers(stiffener.ExtentTypeBottomOfStiffener.Value, stiffener.ExtentTypeTopOfStiffener.Value);
            factor = LateralForceFactorCalculation.Fbdg(partOfSecondaryMembers);

            // Every profile-dependent step needs the library profile; without it Zp is not
            // recomputed and whatever it already holds is logged and returned.
            if (m_stiffResr != null)
            {
                double FlangeArea = m_stiffResr.flangearea.Value;
                double webHeight = stiffenerOutput.Hw.Value;
                // For bulb and optimized bulb profiles the dimensions are re-derived. Array
                // elements 2 and 3 replace the web height and flange area, and element 4 plus the
                // flange area overwrites Hstf on the shared intermediate, which the cross-section
                // steps below then use.
                if (m_stiffResr.StiffenerProfile.Value == StiffenerProfileType.OptimizedBulb || m_stiffResr.StiffenerProfile.Value == StiffenerProfileType.Bulb)
                {
                    double[] tmporaryArray = StatisticsLibrary.Calculate_Web_Height_Bulb_Optimization(m_stiffResr.web_height.Value,
                                            m_stiffResr.web_thickness.Value, m_stiffResr.flange_length.Value, m_stiffResr.flange_thickness.Value, m_stiffResr.AngleofAttachment.Value, sectionProp);
                    webHeight = tmporaryArray[2];
                    FlangeArea = tmporaryArray[3];
                    m_stiffenerIntermediate.Hstf.Value = tmporaryArray[4] + FlangeArea;
                }

                // Angle bars and both bulb types get design height and breadth from the framework
                // helpers; other profiles use Hw and Af from the stiffener output directly.
                LScantlingInputs.DesignHeight = (m_stiffResr.StiffenerProfile.Value == StiffenerProfileType.AngleBar || m_stiffResr.StiffenerProfile.Value == StiffenerProfileType.OptimizedBulb || m_stiffResr.StiffenerProfile.Value == StiffenerProfileType.Bulb ? CsrsFrameworkHelper.GetDesignHeightBulb(m_stiffResr.StiffenerProfile.Value, webHeight, stiffenerOutput.Bf.Value) : stiffenerOutput.Hw.Value);
                LScantlingInputs.DesignBreadth = (m_stiffResr.StiffenerProfile.Value == StiffenerProfileType.AngleBar || m_stiffResr.StiffenerProfile.Value == StiffenerProfileType.OptimizedBulb || m_stiffResr.StiffenerProfile.Value == StiffenerProfileType.Bulb ? CsrsFrameworkHelper.GetDesignBreadthBulb(m_stiffResr.StiffenerProfile.Value, FlangeArea, stiffenerOutput.Bf.Value) : stiffenerOutput.Af.Value);

                // Order matters from here on: the cross-section steps use the Hstf set above, beta
                // needs Hfctr and the design dimensions, and gamma comes from beta. The final
                // modulus reads the FlangeArea, Hfctr and Bfctr stored along the way.
                CalcStiffenerBf_Optimized(m_stiffResr.StiffenerProfile.Value, partOfSecondaryMembers);

                CrossSectionalAreaCalculation.CalculateRequiredCrossSectionArea(this, m_stiffResr.StiffenerProfile.Value,
                                            m_stiffenerIntermediate.Hstf.Value, FlangeArea, stiffenerOutput.Bf.Value, plateCorr);

                LScantlingInputs.Hfctr = CrossSectionalAreaCalculation.CalculateOfferedCrossSectionAreaFlange(m_stiffResr.StiffenerProfile.Value,
                                         m_stiffenerIntermediate.Hstf.Value, FlangeArea, LScantlingInputs.DesignBreadth.Value);

                beta = SectionModulusCalculation.CalculatePlasticBeta(m_stiffResr.StiffenerProfile.Value, false, stiffenerOutput.TwIn.Value, factor, lshr,
                                         LScantlingInputs.DesignHeight.Value, LScantlingInputs.DesignBreadth.Value, LScantlingInputs.Hfctr.Value);
                gamma = CsrsFrameworkHelper.GetCalculatedGamma(beta);

                LScantlingInputs.FlangeArea = CrossSectionalAreaCalculation.CalculateStiffnerFlangeArea(m_stiffResr.StiffenerProfile.Value,
                                         LScantlingInputs.DesignHeight.Value, LScantlingInputs.DesignBreadth.Value);

                LScantlingInputs.Bfctr = CrossSectionalAreaCalculation.CalculateStiffnerFlangeWidth(m_stiffResr.StiffenerProfile.Value,
                                         LScantlingInputs.DesignHeight.Value, m_stiffResr.web_thickness.Value);

                LScantlingInputs.Zp = CalcEffectiveNetPlasticModulus_Zpl(stiffenerOutput, gamma, angleofattachment);
            }

            LogInfo(string.Format("\r\nOffered Plastic Modulus Calculation \r\n\n StiffenerId : {0},\r\n MemberType : {1},\r\n FW :{2} ,\r\n Hw : {3}, \r\n Beta : {4},\r\n Gamma : {5},\r\n Hfctr : {6},\r\n Bfctr : {7},\r\n Angle : {8}, \r\n WebThickness : {9},\r\n FlangeArea : {10} , \r\n\n Offered Plastic section modulus : {11}",
          stiffener.LibraryStiffenerId.Value, stiffener.MemberType.Value, LScantlingInputs.Fw.Value, LScantlingInputs.Hw.Value, beta, gamma, LScantlingInputs.Hfctr.Value, LScantlingInputs.Bfctr.Value,
          angleofattachment, m_stiffResr != null ? m_stiffResr.web_thickness.Value : 0.0, LScantlingInputs.FlangeArea.Value, LScantlingInputs.Zp.Value));

            return LScantlingInputs.Zp.Value;
        }


        /// <summary>
        /// Calculates the effective net plastic modulus
        /// </summary>
        /// <param name="stiffenerOutput"></param>
        /// <param name="gamma"></param>
        /// <param name="stiffenrAngle"></param>
        /// <returns>Z_eff_pl</returns>
        public virtual double CalcEffectiveNetPlasticModulus_Zpl(LSStiffener stiffenerOutput, double gamma, double stiffenrAngle)
        {
            // Reads Fw, Hw, FlangeArea, Hfctr and Bfctr from the inputs, so they must be set
            // first, as PlasticSectionModulusOfferd does; the web thickness comes from the
            // stiffener output's TwIn.
            double z_eff_pl = 0.0;

            z_eff_pl = SectionModulusCalculation.CalculateEffectiveNetPlasticModulus(LScantlingInputs.Fw, LScantlingInputs.Hw.Value, stiffenerOutput.TwIn.Value,
                                                                gamma, LScantlingInputs.FlangeArea.Value, LScantlingInputs.Hfctr.Value, LScantlingInputs.Bfctr.Value,
                                                                stiffenrAngle);
            return z_eff_pl;
        }

        /// <summary>
        /// Web thickness limit from the profile's slenderness coefficient Cw, the stored Hw and the
        /// yield stress; it is 0 when no library profile is known. The three source attributes are
        /// attached only while DerivedTw has no value.
        /// </summary>
        public override double CalcSlenderness_tw(double reh)
        {
            DataAttribute<double> Cw = new DataAttribute<double>(0.0, "Slenderness Coefficient, Cw", "-");
            DataAttribute<double> reh_DataAttribute = new DataAttribute<double>(reh, "Specified minimum yield stress for stiffener, R_eH", "N/mm2");
            double derivedtw = 0;

            if (m_stiffResr != null)
            {
                Cw.Value = SlendernessCoefficientCalculation.Cw(m_stiffResr.StiffenerProfile.Value);
                derivedtw = WebThicknessCalculation.CalculateSlenderness_tw(Cw.Value, LScantlingInputs.Hw.Value, reh);
            }

            if (LScantlingInputs.DerivedTw.Value == null)
            {
                LScantlingInputs.DerivedTw.AddDataAttribute(reh_DataAttribute, "1-1-4/Table 3");
                LScantlingInputs.DerivedTw.AddDataAttribute(Cw, "1-8-2/3.1.1");
                LScantlingInputs.DerivedTw.AddDataAttribute(LScantlingInputs.Hw, "1-8-2/3.1.1");
            }

            LScantlingInputs.DerivedTw = derivedtw;
            return derivedtw;
        }

        /// <summary>
        /// Same pattern for the flange. bf_out uses the design height set by
        /// PlasticSectionModulusOfferd, so that method must run first, and the library web
        /// thickness less the corrosion allowance; for example 12 with corrosion 1.5 passes 10.5.
        /// </summary>
        public override double CalcSlenderness_tf(double reh, double corrosion)
        {
            double derivedtwf = 0;
            DataAttribute<double> bf_out = new DataAttribute<double>(0.0, "Maximum distance from mid thickness of the web to the flange edge, bf-out", "mm");
            DataAttribute<double> Cf = new DataAttribute<double>(0.0, "Slenderness Coefficient,Cf", "-");
            DataAttribute<double> reh_DataAttribute = new DataAttribute<double>(reh, "Specified minimum yield stress for stiffener, R_eH", "N/mm2");

            if (m_stiffResr != null)
            {
                bf_out.Value = BracketFlangeCalculation.Calculate_bfout(m_stiffResr.StiffenerProfile.Value, LScantlingInputs.DesignHeight.Value,
                     m_stiffResr.DN_Std.Value, m_stiffResr.web_thickness.Value - corrosion);

                Cf.Value = SlendernessCoefficientCalculation.Cf(m_stiffResr.StiffenerProfile.Value);
                derivedtwf = FlangeSlendernessCalculation.SlendernessFlange_Twf(Cf.Value, bf_out.Value, reh);
            }

            if (LScantlingInputs.DerivedTwf.Value == null)
            {
                LScantlingInputs.DerivedTwf.AddDataAttribute(Cf, "1-8-2/3.1.1");
                LScantlingInputs.DerivedTwf.AddDataAttribute(bf_out, "1-8-2/Symbols");  //bf_out
                LScantlingInputs.DerivedTwf.AddDataAttribute(reh_DataAttribute, "1-1-4/Table 3");  //reh
            }

            LScantlingInputs.DerivedTwf = derivedtwf;
            return derivedtwf;
        }

        /// <summary>
        /// Sloshing alpha by member type and compartment regions; CsCalcSloshing reads it.
        /// </summary>
        public void SloshingAlphaCalc(StrakeTypes memberType, List<EnumCompartmentRegion> region)
        {
            this.LScantlingInputs.AlphaSloshing = AlphaCalculation.StiffenerSloshingAlpha(memberType, region);
            LogInfo(String.Format("Sloshing Alpha : {0}\r\n", this.LScantlingInputs.AlphaSloshing));
        }

        /// <summary>
        /// Sloshing beta by member type and compartment regions; CsCalcSloshing reads it.
        /// </summary>
        public void SloshingBetaCalc(StrakeTypes memberType, List<EnumCompartmentRegion> region)
        {
            this.LScantlingInputs.BetaSloshing = BetaCalculation.StiffenerSloshingBeta(memberType, region);
            LogInfo(String.Format("Sloshing Beta : {0}\r\n", this.LScantlingInputs.BetaSloshing));
        }

        /// <summary>
        /// The sloshing Cs limit is the constant 0.75, stored as CsMaxSloshing before being passed
        /// into the calculation with the stored sloshing alpha and beta.
        /// </summary>
        public override void CsCalcSloshing(double sigmaHgSloshing, double reh)
        {
            double IacsFactor = 0.75;
            this.LScantlingInputs.CsMaxSloshing = IacsFactor;
            this.LScantlingInputs.CsSloshing = SymmetricalMembersCalculation.StiffenerCsCalculation(sigmaHgSloshing, reh, this.LScantlingInputs.AlphaSloshing, this.LScantlingInputs.BetaSloshing, this.LScantlingInputs.CsMaxSloshing);
            LogInfo(String.Format("Cs for Sloshing : {0}\r\n", this.LScantlingInputs.CsSloshing));
        }

        /// <summary>
        /// Section Modulus and Shear area incase of Sloshing Requirement for a Particular Section
        /// </summary>
        public override double SectionModulus_sloshing(FrameType frame, BulkheadType bulkheadtype, CompartmentInformation compartment, StrakeTypes straketype, EnumLoadingCondition loadCondition, int sectionID,
                    double s, double reh, Point3D lcp, double lbdg, out double pslhLgnMax, out double pslhTMax, out double hmax, out double minimumSloshingPressure, out double hpart,
                    out double rhoPart, out double pslhEffective)
        {
            // Out parameters must be assigned on every path, so each starts at zero; pslhEffective
            // stays zero unless the compartment-and-section branch below runs.
            pslhEffective = 0.0;
            double pslh = 0.0, c_prime_Hg = 0.0, c_normalHg = 0.0, z = 0, ee = 0, ff = 0, gg = 0;
            pslhLgnMax = 0.0;
            pslhTMax = 0.0;
            hmax = 0.0;
            minimumSloshingPressure = 0.0;
            hpart = 0.0;
            rhoPart = 0.0;
            // Clears values left on the sloshing-pressure object by an earlier call before it is
            // filled again.
            Sloshingpressure.Reset();
            // Highest point for the compartment's container, divided by 1000 before it is used as
            // hmax.
            hmax = CargoHoldHelper.CalcualteHighestPoint(this, sectionID, compartment.ContainerId.Value) / 1000;

            Csrs.DataModel.Entities.SectionModel section = this.DataQueryAPI.GetSection(sectionID);
            FrameSpaceCalculationInfo frInstance = new FrameSpaceCalculationInfo();
            BulkheadFrameTableModel BFT = this.DataQueryAPI.GetBulkHeadFrameTable();
            LogInfo(string.Format(" \r\n" + "BulkheadType : {0}, CompartmentInformation-ContentType: {1}, StrakeTypes: {2}, SectionName: {3}, S: {4}, Reh: {5}, LCPX: {6}, LCPY: {7}, LCPZ: {8}",
                bulkheadtype, compartment.ContentType.Value, straketype, section.SectionName.Value, s, reh, lcp.X.Value, lcp.Y.Value, lcp.Z.Value));

            if (compartment != null && section != null)
            {
                CargoTank cargoTank = this.DataQueryAPI.GetCargoTank();
                TankInformation TIinfo = this.DataQueryAPI.GetTankInformation();
                CargoHold _ch = null;
                // Highest point for the section alone, also divided by 1000; comparing it with the
                // compartment's start Y selects the bulkhead frame table the cargo hold comes
                // from.
                double X_section = CargoHoldHelper.CalcualteHighestPoint(this, sectionID) / 1000;
                bool isDWPartial = false;
                bool _checkHoldGrpBHD = BFT.BulkHeadFrameType.Value == BHDFrameType.FrameTypes;
                CargoTankModel tankModel = this.DataQueryAPI.GetCargoTankModel();
                double density = 0.0;

                // When the compartment starts beyond that point, the hold comes from the frame-one
                // list or else the frame-two cargo holds, with isDWPartial false. Otherwise it
                // comes from the frame-two partial holds with isDWPartial true.
                if (compartment.StartRText.Y.Value > X_section && BFT != null)
                {
                    //condition for cargohold = DW-Full
                    isDWPartial = false;
                    if (_checkHoldGrpBHD && BFT.BHDFrameOneBHD != null && BFT.BHDFrameOneBHD.CargoHold != null ||
                        DataQueryAPI.GetShip().Type.Value == ShipType.BulkCarrier)
                        _ch = BFT.BHDFrameOneBHD.CargoHold.FirstOrDefault(o => o.ContainerId.Value == compartment.CargoHoldId.Value);
                    // condition for cargohold = DW-Partial
                    else if (BFT.BHDFrameTwoBHD != null && BFT.BHDFrameTwoBHD.CargoHold != null && BFT.BHDFrameTwoBHD.CargoHold.CargoHold != null)
                        _ch = BFT.BHDFrameTwoBHD.CargoHold.CargoHold.FirstOrDefault(o => o.ContainerId.Value == compartment.CargoHoldId.Value);
                }
                else
                {
                    if (BFT.BHDFrameTwoBHD != null && BFT.BHDFrameTwoBHD.PartialCargoHold != null && BFT.BHDFrameTwoBHD.PartialCargoHold.CargoHold != null)
                    {
                        isDWPartial = true;
                        _ch = BFT.BHDFrameTwoBHD.PartialCargoHold.CargoHold.FirstOrDefault(o => o.ContainerId.Value == compartment.CargoHoldId.Value);
                    }

                }

                // Density is picked only for bulk carriers and general cargo ships with a matched
                // hold: from tank information for partial hold-group tables, otherwise from the
                // matching cargo tank. In every other case it stays 0.0 and is passed on as such.
                if (tankModel != null && tankModel.CTDHOTColl != null && _ch != null)
                {
                    if (DataQueryAPI.GetShip().Type.Value == ShipType.BulkCarrier || DataQueryAPI.GetShip().Type.Value == ShipType.GeneralCargo)
                    {
                        if (BFT.BulkHeadFrameType.Value == BHDFrameType.HoldGroupTypes & isDWPartial && tankModel.CTDHOTColl.TankInformations != null)
                        {
                            TankInformation t1 = tankModel.CTDHOTColl.TankInformations.FirstOrDefault(o => o.TankInformationId.Value == _ch.TankInformationId.Value);

                            if (t1 != null)
                            {
                                density = t1.Density.Value;
                            }
                        }
                        else if (BFT.BulkHeadFrameType.Value == BHDFrameType.HoldGroupTypes && !isDWPartial && tankModel.CTDHOTColl.TankInformations != null ||
                            DataQueryAPI.GetShip().Type.Value == ShipType.BulkCarrier)
                        {
                            CargoTank c1 = tankModel.CTDHOTColl.CargoTanks().FirstOrDefault(o => o.TankInformationId.Value == _ch.TankInformationId.Value);

                            if (c1 != null)
                            {
                                density = c1.Density.Value;
                            }
                        }
                        else if (_checkHoldGrpBHD)
                        {
                            CargoTank c2 = tankModel.CTDHOTColl.CargoTanks().FirstOrDefault(o => o.TankInformationId.Value == _ch.TankInformationId.Value);

                            if (c2 != null)
                            {
                                density = c2.Density.Value;
                            }
                        }
                    }
                }

                // Lookup-table coefficients are loaded only for cargo tanks; other compartments
                // keep the values left after Reset.
                minimumSloshingPressure = Sloshingpressure.minimumSloshingPressure(compartment);
                if (compartment.IsCargoTank.Value)
                {
                    Sloshingpressure.GetSloshingPressureCoefficientFromLookUpTable(bulkheadtype, compartment, loadCondition, hmax, density);
                }

                // The same GetC_Normal_Hg call is made twice, with true for c_normalHg and with
                // false for z; both derive from c_prime_Hg.
                c_prime_Hg = ImperfectionScalingFactorCalculation.GetC_Prime_Hg(frInstance, section, true);
                c_normalHg = ImperfectionScalingFactorCalculation.GetC_Normal_Hg(frInstance, c_prime_Hg, true, frame);
                z = ImperfectionScalingFactorCalculation.GetC_Normal_Hg(frInstance, c_prime_Hg, false, frame);

                // The aft-fore position, slamming adjustment and vertical length terms apply only
                // to longitudinal strakes; any other strake passes zeros for ee, ff and gg.
                if (straketype == StrakeTypes.Longitudinal)
                {
                    ee = LCP_Aft__Fore_Position.Calculate_LCP_AFT__Fore_Position(this, sectionID, lcp.Y.Value);
                    gg = SlammingAdjustmentFactor.Calculate_Slamming_Adjustment_Factor(this, sectionID, ee);
                    ff = Vertical_Stiffener_Length_Calculation.CalculateSX(this, sectionID, ee);
                }

                pslhEffective = Sloshingpressure.CalculateSectionModulus_sloshing(compartment.ContentType.Value, straketype, c_prime_Hg, z, c_normalHg, ee, ff, gg,
                    Sloshingpressure.EffectiveSloshingLength.Value, Sloshingpressure.EffectiveSloshingBreadth.Value, Sloshingpressure.PshLgnMax.Value, minimumSloshingPressure,
                    Sloshingpressure.PshTmax.Value, lcp.X.Value, lcp.Y.Value);
                pslhLgnMax = Sloshingpressure.PshLgnMax.Value;
                pslhTMax = Sloshingpressure.PshTmax.Value;
                rhoPart = density;
                hpart = Sloshingpressure.FillingHeight.Value;
            }

            // Converts the effective sloshing pressure into a section modulus using FbdgSloshing
            // and CsSloshing, so FbdgSloshingCalc and CsCalcSloshing must have run first.
            pslh = SectionModulusCalculation.SectionModulus_SX(pslhEffective, s, lbdg, m_stiffenerIntermediate.FbdgSloshing.Value, this.LScantlingInputs.CsSloshing.Value, reh);

            LogInfo(string.Format("\r\nHMax: {0}, EffectiveSloshingLength: {1}, EffectiveSloshingBreadth: {2}, PslhLngMax: {3}, PslhTMax: {4}, MiniumSloshingPrss: {5}, SloshingSectionModulus: {6}",
                       hmax, Sloshingpressure.EffectiveSloshingLength.Value, Sloshingpressure.EffectiveSloshingBreadth.Value, Sloshingpressure.PshLgnMax.Value, Sloshingpressure.PshTmax.Value, minimumSloshingPressure, pslh));
            this.LScantlingInputs.SloshingSectionModulus = pslh;
            return pslh;
        }

        /// <summary>
        /// The result is also stored on ImpactPressure, in addition to being returned.
        /// </summary>
        public override DataAttribute<double> ImpactPressureCalc(double x, double z, int sectionId, double alphawl, double betapl, CompartmentInformation compInfo, StrakeTypes strakeType)
        {
            DataAttribute<double> value = new DataAttribute<double>(0.0);
            // A strake type with no entry in the table, such as Longitudinal, yields an impact
            // pressure of zero rather than an error. The constructor builds the table (InitDecTable).
            if (sm_ImpactPressureDecisionTable.ContainsKey(strakeType))
            {
                value = sm_ImpactPressureDecisionTable[strakeType](x, z, sectionId, alphawl, betapl, compInfo);
            }

            LogInfo(string.Format("\r\n Impact Pressure : {0}\r\n", value));
            ImpactPressure = value;
            return value;
        }

        /// <summary>
        /// Slamming pressure is evaluated only for fore-peak and after-peak ballast tanks; any
        /// other compartment, a null compartment or a missing draught model returns zero.
        /// </summary>
        public DataAttribute<double> Bottom_Slamming(CompartmentInformation compInfo, StrakeTypes strakeType, int sectionId, double x, double z)
        {
            DataAttribute<double> PSL = new DataAttribute<double>(0.0, "Bottom slamming pressure, PSL", "kN/m2");

            DataAttribute<double> psl = new DataAttribute<double>(0.0);
            double Tbfp_ft = 0;
            double Tbfp_et = 0;

            DraughtModel drftModel = this.DataQueryAPI.GetDraughtModel();


            if (compInfo != null && drftModel != null)
            {
                if (compInfo.ContentType.Value == ContentType.BALLAST_TANK_FORE_PEAK ||
                    compInfo.ContentType.Value == ContentType.BALLAST_TANK_AFTER_PEAK)
                {
                    // Draughts default to the draught model and are replaced by the slamming load
                    // whose audit id matches the compartment, when slamming optimization is
                    // enabled and such a load exists.
                    Tbfp_et = drftModel.Tbfp_et.Value;
                    Tbfp_ft = drftModel.Tbfp_ft.Value;

                    LogInfo(string.Format("\r\nOptimization for Slamming :{0}", drftModel.IncludeForSlammingCalc.Value));

                    if (drftModel.IncludeForSlammingCalc.Value && drftModel.SlammingLoad != null && drftModel.SlammingLoad.Count > 0)
                    {
                        SlammingLoad slammingLoad = drftModel.SlammingLoad.FirstOrDefault(p => p.SlammingAuditId.Value == compInfo.SlammingAuditId.Value);

                        if (slammingLoad != null)
                        {
                            Tbfp_et = slammingLoad.Tbfp_et.Value;
                            Tbfp_ft = slammingLoad.Tbfp_ft.Value;
                        }
                    }

                    LogInfo(string.Format("\r\nSlammingLoad Tbfp_et:{0}, SlammingLoad Tbfp_ft:{1}", Tbfp_et, Tbfp_ft));

                    // The pressure is computed when either draught is below 4.5% of the rule
                    // length. With a rule length of 200 the limit is 9.0, so draughts of 8.5 and
                    // 10 qualify, while 9.5 and 10 leave PSL at zero.
                    if (Tbfp_et < 0.045 * m_rulelength || Tbfp_ft < 0.045 * m_rulelength)
                    {
                        PSL.Value = ImpactPressureCalculation.Bottom_Slamming_Mw(this, x, compInfo, Tbfp_ft, Tbfp_et, strakeType, sectionId, z, out psl);
                    }

                    // In intermediate-calculation mode the value from the out parameter is copied
                    // onto PSL.
                    if (Composite.IntermediateCalc && psl.Value != null)
                    {
                        PSL.SetDataValue(psl.Value);
                    }

                    LogInfo(string.Format("\r\nBottomSlamming Calculation ended"));
                }
            }
            return PSL;
        }


        /// <summary>
        /// Calculate Web Thickness from Impact Pressure (Mw)
        /// </summary>
        /// <param name="p"></param>
        /// <param name="s"></param>
        /// <param name="lshr"></param>
        /// <param name="taueh"></param>
        /// <returns></returns>
        public override double WebImpactThickness(double p, double s, double lshr, double taueh)
        {
            // Si is set to 1.0 here in place of the stored imperfection factor; Dshr must already
            // be set by CalcDshr.
            double w;
            double Si = 0.0;
            Si = 1.0;
            w = WebThicknessCalculation.CalculateWebImpactThickness(p, s, lshr, m_stiffenerIntermediate.Dshr.Value, Si, taueh);
            LogInfo(string.Format("\r\n Impact Web Thickness : {0}\r\n", w));
            LScantlingInputs.ImpactWebThickness = w;
            return w;
        }

        /// <summary>
        /// Calculate Required Plastic Modulus from Impact Pressure (Mw)
        /// </summary>
        /// <param name="p"></param>
        /// <param name="s"></param>
        /// <param name="lbdg"></param>
        /// <param name="reh"></param>
        /// <param name="PSM"></param>
        /// <param name="PSM2"></param>
        /// <param name="fbdg"></param>
        /// <returns></returns>
        public override double ReqPlasticModulus_Impact(double p, double s, double lbdg, double reh, int? PSM, int? PSM2, out double fbdg, out double _ns)
        {
            // The bending factor comes from the secondary-member flag for PSM and PSM2, and the
            // plastic modulus uses a constant factor of 0.9. If both ids are present and neither
            // is -1, CalculateRequired_Z_Impact converts the result further; otherwise it is
            // returned as is. PSM 3 with PSM2 5 takes the conversion, while PSM 3 with PSM2 null
            // does not.
            double z_plastic_impact = 0;
            _ns = 0.0;
            fbdg = 0.0;
            double factor = 0.9;
            _ns = LateralForceFactorCalculation.StiffenerIsPartofSecondaryMembers(PSM, PSM2);
            fbdg = LateralForceFactorCalculation.Fbdg(_ns);
            z_plastic_impact = SectionModulusCalculation.CalculateRequired_Plastic_modulus_Z(p, s, lbdg, fbdg, factor, reh);

            if (!(PSM == -1 || PSM2 == -1 || !(PSM != null && PSM2 != null)))
            {
                double Z_Impact = SectionModulusCalculation.CalculateRequired_Z_Impact(z_plastic_impact, fbdg);
                LogInfo(string.Format("\r\n Z Impact : {0}\r\n", Z_Impact));
                LScantlingInputs.ZImpact = Z_Impact;
                return Z_Impact;
            }

            LogInfo(string.Format("\r\n Z Impact : {0}\r\n", z_plastic_impact));
            LScantlingInputs.ZImpact = z_plastic_impact;
            return z_plastic_impact;

        }



        /// <summary>
        /// Initializes the moment-of-inertia calculation with the stiffener spacing before the
        /// effective breadth and final value are computed. The slenderness coefficient must already
        /// be set by SlendernessCoefficent(); the result is stored as EquipmentNumber and returned.
        /// </summary>
        public override double CalcRequiredMomentOfInertia(StiffenerProperty currentstiffnr, double area, double l, double reh)
        {
            MomentOfInertiaCalculation.Initialize(currentstiffnr.Spacing.Value);
            MaximumEffectiveBreadthCalculation.CalculateMaximumEffectiveBreadth(this);
            LScantlingInputs.EquipmentNumber = MomentOfInertiaCalculation.CalculateEquipmentNumber(l, area, reh, (double)this.m_stiffenerIntermediate.SlendernessCoefficent.Value);
            return LScantlingInputs.EquipmentNumber.Value;
        }

        public void SlendernessCoefficent()
        {
            m_stiffenerIntermediate.SlendernessCoefficent = SlendernessCoefficientCalculation.CalculateSlendernessCoefficent();
        }

        /// <summary>
        /// Reads the Alpha and Beta already stored, so the coefficient steps must come first.
        /// </summary>
        public override void CalculateMinYieldStressCriteria(double reh_p, double sigmaHg, double zp, double z)
        {
            LScantlingInputs.MinYieldStressCriteria = MinYieldStressCalculation.CalculateMinYieldStressCriteria(reh_p, LScantlingInputs.Alpha.Value, LScantlingInputs.Beta.Value, sigmaHg, zp, z);
            LogInfo(string.Format("Reh_p : {0},  SigmaHg : {1}, Zp : {2}, Z : {3}, Alphas : {4}, Betas : {5} \r\n", reh_p, sigmaHg, zp, z, LScantlingInputs.Alpha.Value, LScantlingInputs.Beta.Value));
            LogInfo(string.Format(" MinYieldStressCriteria : {0} \r\n", LScantlingInputs.MinYieldStressCriteria.Value));
        }

        #region Impact pressure by strake type

        /// <summary>
        /// With z up to 0.5 and x at least 70% of the rule length, the side-impact formula applies.
        /// Otherwise, with z at least 0.5 and at least m_tbal and x at least 90%, the Mw formula
        /// applies; else zero. For rule length 200: x 150 with z 0.3 takes the first; x 190, z 2.0
        /// and m_tbal 1.5 take the second; x 150 with z 2.0 gives zero.
        /// </summary>
        private DataAttribute<double> BottomImpactPressure(double x, double z, int sectionId, double alphawl, double betapl, CompartmentInformation compInfo)
        {
            return (z <= 0.5 && (x / m_rulelength >= 0.7)) ?
                       ImpactPressureCalculation.Side_Impact_Mx(this, compInfo, StrakeTypes.Bottom, sectionId, x, z) :
                   (z >= 0.5 && z >= m_tbal && (x / m_rulelength >= 0.9)) ?
                       ImpactPressureCalculation.Impact_Mw(this, x, z, sectionId, alphawl, betapl) :
                       new DataAttribute<double>(0.0);
        }

        /// <summary>
        /// Same thresholds as the bottom case, with Side passed to the side-impact formula; z
        /// exactly 0.5 takes the first branch whenever x reaches 70%.
        /// </summary>
        private DataAttribute<double> SideImpactPressure(double x, double z, int sectionId, double alphawl, double betapl, CompartmentInformation compInfo)
        {
            return (z <= 0.5 && (x / m_rulelength >= 0.7)) ?
                       ImpactPressureCalculation.Side_Impact_Mx(this, compInfo, StrakeTypes.Side, sectionId, x, z) :
                   (z >= 0.5 && z >= m_tbal && (x / m_rulelength >= 0.9)) ?
                       ImpactPressureCalculation.Impact_Mw(this, x, z, sectionId, alphawl, betapl) :
                       new DataAttribute<double>(0.0);

        }

        /// <summary>
        /// Same thresholds as the bottom case, with Deck passed to the side-impact formula.
        /// </summary>
        private DataAttribute<double> DeckImpactPressure(double x, double z, int sectionId, double alphawl, double betapl, CompartmentInformation compInfo)
        {
            return (z <= 0.5 && (x / m_rulelength >= 0.7)) ?
                       ImpactPressureCalculation.Side_Impact_Mx(this, compInfo, StrakeTypes.Deck, sectionId, x, z) :
                   (z >= 0.5 && z >= m_tbal && (x / m_rulelength >= 0.9)) ?
                       ImpactPressureCalculation.Impact_Mw(this, x, z, sectionId, alphawl, betapl) :
                       new DataAttribute<double>(0.0);


        }

        /// <summary>
        /// Same thresholds as the bottom case, with Wind_and_Water passed to the side-impact
        /// formula.
        /// </summary>
        private DataAttribute<double> WindAndWaterImpactPressure(double x, double z, int sectionId, double alphawl, double betapl, CompartmentInformation compInfo)
        {
            return (z <= 0.5 && (x / m_rulelength >= 0.7)) ?
                       ImpactPressureCalculation.Side_Impact_Mx(this, compInfo, StrakeTypes.Wind_and_Water, sectionId, x, z) :
                   (z >= 0.5 && z >= m_tbal && (x / m_rulelength >= 0.9)) ?
                       ImpactPressureCalculation.Impact_Mw(this, x, z, sectionId, alphawl, betapl) :
                       new DataAttribute<double>(0.0);

        }

        /// <summary>
        /// Same thresholds as the bottom case, with Transverse passed to the side-impact formula.
        /// </summary>
        private DataAttribute<double> TransverseImpactPressure(double x, double z, int sectionId, double alphawl, double betapl, CompartmentInformation compInfo)
        {
            return (z <= 0.5 && (x / m_rulelength >= 0.7)) ?
                       ImpactPressureCalculation.Side_Impact_Mx(this, compInfo, StrakeTypes.Transverse, sectionId, x, z) :
                   (z >= 0.5 && z >= m_tbal && (x / m_rulelength >= 0.9)) ?
                       ImpactPressureCalculation.Impact_Mw(this, x, z, sectionId, alphawl, betapl) :
                       new DataAttribute<double>(0.0);
        }


        /// <summary>
        /// Signature shared by the five strake methods, so the decision table can hold them as
        /// values.
        /// </summary>
        private delegate DataAttribute<double> PressureDelegate(double x, double z, int sectionId,
            double alphawl,
            double betapl, CompartmentInformation compInfo);
        #endregion
    }
}
