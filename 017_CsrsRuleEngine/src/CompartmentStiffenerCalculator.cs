/*
 * Works out the loads and required sizes for one stiffener inside one compartment, and records
 * them for reporting. The constructor resolves the load-case Pressure, LoadSetApplicability,
 * InternalPressure and BendingMomentInfo objects and fills them with the stiffener's position,
 * load point and flags. Calculate then does two things for each compartment. First it computes
 * sloshing pressure, but only for some ship and content pairs, then lateral pressure, required
 * shear area and section modulus, keeping the largest value seen in CurrentInternalPressure.
 * Second it runs each applicable design load set through a load-set calculator.
 * InitCargoTypeDecTable must fill the shared static table before Calculate reaches the axial dry
 * bulk check.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using Microsoft.Practices.Unity;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
namespace Csrs.RuleEngine
{

    /// <summary>
    /// Local scantling Calculator for  Stiffeners
    /// </summary>
    public partial class CompartmentStiffenerCalculator : ADataModelRuleCalculator, ICompartmentCalculator
    {


        #region Private Members

        /// <summary>
        /// Current pressure value
        /// </summary>
        private Pressure m_currentPressure;

        /// <summary>
        /// Double-skin flag given to the constructor. The constructor also copies it into the
        /// pressure attributes, and Calculate passes it to the load-set filter.
        /// </summary>
        private bool m_isDoubleSkin;
        /// <summary>
        /// return the current loadset applicability
        /// </summary>
        private LoadSetApplicability m_currentLoadSetApplicability;
        /// <summary>
        /// Load combination factor. It is passed to PressureCalculator.InitializeLoadCase and to
        /// the load-set calculator factory.
        /// </summary>
        private LoadCombinationFactor m_lcf;
        /// <summary>
        /// Hull girder loads. The constructor overwrites its stress point. Its reduced design head
        /// and net thickness dictionaries, keyed by a 1-based load-condition index, feed the dry
        /// bulk head calculation.
        /// </summary>
        private HullGirderLoads m_hGLoads;
        /// <summary>
        /// Acceleration given to the constructor; the code here only stores it through
        /// CurrentAcceleration.
        /// </summary>
        private Acceleration m_currentAcceleration;
        /// <summary>
        /// Local scantling object that computes hull girder stress, Cs, sloshing pressure, lateral
        /// pressure, shear area and section modulus for this stiffener. It also holds SigmaHG
        /// between those steps.
        /// </summary>
        private LocalScantling m_currentLocalScantling;

        /// <summary>
        /// Stiffener being assessed. Its load point, position, section and material IDs, spacing,
        /// fixities and member type drive the steps of Calculate.
        /// </summary>
        private StiffenerProperty m_currentStiffener;
        /// <summary>
        /// Calculator built by DataModelRuleFactory.LoadSetRuleFactory at the start of the load-set
        /// phase. Every LoadCalculator.Report call receives it, including those in
        /// AddtionalDryBulkCargo, so that method relies on Calculate having set it first.
        /// </summary>
        private ADataModelRuleCalculator m_loadsetCalulator;


        /// <summary>
        /// Intermediate container holding at most one IntermediateCompartmentInformation per
        /// compartment ObjectID. Calculate adds entries to it and CompartmentTreeCreation reads
        /// them back.
        /// </summary>
        private StiffenerIntermediate m_stiffenerIntermediate;
        /// <summary>
        /// Bending moment data resolved for the current load case. It is used only to compute
        /// SigmaHG at the stiffener stress point before sloshing.
        /// </summary>
        private BendingMomentInfo m_bendingMoment;

        /// <summary>
        /// maintains a list of non rule entities
        /// </summary>
        private INonRuleManager m_nonRuleManager;

        /// <summary>
        /// Internal pressure results for this stiffener. Sloshing pressure, required shear area and
        /// required section modulus are kept here as the largest value seen across Calculate calls.
        /// Its spans and web height feed those calculations.
        /// </summary>
        private InternalPressure m_currentInternalPressure;

        /// <summary>
        /// LS FD1 and FD2 not applicable for bulk carrier tankers
        /// </summary>
        private bool m_applyLSFD1FD2;

        /// <summary>
        /// Backing field for AdditionalLoadCondCount. Calculate only checks whether it is positive:
        /// a positive value starts the extra axial dry bulk pass for ballast or fuel oil
        /// compartments.
        /// </summary>
        private int m_additionalLoadCondCount;
        /// <summary>
        /// Static table shared by all instances. It maps a loading condition to a delegate that
        /// reads the matching cargo type from a CHRuleDefine, and it stays null until
        /// InitCargoTypeDecTable runs.
        /// </summary>
        private static ConcurrentDecisionTable<EnumLoadingCondition, cargoTypedelegate> sm_cargoTypedelegate;
        /// <summary>
        /// Starts true and is overwritten by the constructor. When it is false, Calculate skips the
        /// whole design load-set phase but still does the sloshing and lateral pressure work.
        /// </summary>
        private bool m_isLateralPressureApplicable = true;
        #endregion

        #region Public Members

        /// <summary>
        /// CompartmentStiffenerCalculator parameterized Constructor
        /// </summary>
        /// <param name="lcf"></param>
        /// <param name="hgLoads"></param>
        /// <param name="acceleration"></param>
        /// <param name="localScantling"></param>
        /// <param name="stiffener"></param>
        /// <param name="lstiffenerIntermediate"></param>
        /// <param name="isLSApplicable"></param>
        /// <param name="horizontalAngle"></param>
        /// <param name="isDoubleSkin"></param>
        /// <param name="isLateralPressureApplicable"></param>
        public CompartmentStiffenerCalculator(LoadCombinationFactor lcf, HullGirderLoads hgLoads, Acceleration acceleration, LocalScantling localScantling, StiffenerProperty stiffener, StiffenerIntermediate lstiffenerIntermediate, bool isLSApplicable, double horizontalAngle, bool isDoubleSkin,bool isLateralPressureApplicable)
        {
            //CurrentLoadSetApplicability from Ioc container of typeLoadSetApplicability
            CurrentLoadSetApplicability = CommonData.Configurer.Resolve<LoadSetApplicability>(CommonData.ShipInfo.LoadCaseIdentifer);

            //CurrentPressure from Ioc container of typePressure
            CurrentPressure = CommonData.Configurer.Resolve<Pressure>(CommonData.ShipInfo.LoadCaseIdentifer);

            // Copies the hold and stiffener context into the resolved Pressure. Later pressure and
            // load-set steps then see this stiffener's hold number, longitudinal position, load
            // point, member type, orientation and horizontal angle. CurrentPressure must be
            // resolved before these lines, because they dereference it.
            CurrentPressure.DataAttribute.HoldNumber.ModifyValue(hgLoads.DataAttribute.HoldNumber.GetModifiedValue());
            CurrentPressure.DataAttribute.LongitudinalPosition.ModifyValue(stiffener.Position.LongitudinalPosition);
            CurrentPressure.DataAttribute.LoadPoint = stiffener.LoadPoint;
            CurrentPressure.DataAttribute.MemberType.ModifyValue(stiffener.DataAttribute.MemberType);
            CurrentPressure.DataAttribute.IsLongitudinal.ModifyValue(stiffener.IsLongitudinal.GetModifiedValue());
            CurrentPressure.DataAttribute.HorizontalAngle = horizontalAngle;
            // Writes through the backing field. It is the same object as CurrentPressure, because
            // that property only wraps m_currentPressure.
            m_currentPressure.DataAttribute.IsDoubleSkin.ModifyValue(isDoubleSkin);
            CurrentStiffenerIntermediate = lstiffenerIntermediate;
            m_isDoubleSkin = isDoubleSkin;
            Lcf = lcf;
            HGLoads = hgLoads;
            //Hull girder stress point taken from the stiffener
            HGLoads.DataAttribute.StressPoint = stiffener.StressPoint ?? new Point3D();
            CurrentAcceleration = acceleration;
            CurrentLocalScantling = localScantling;
            CurrentStiffener = stiffener;
            m_applyLSFD1FD2 = isLSApplicable;
            // Clears the results held on the resolved Pressure, so earlier result values do not
            // carry into this stiffener's load sets.
            CurrentPressure.PressureResults.Reset();
            m_isLateralPressureApplicable = isLateralPressureApplicable;

            // Resolved with the same load-case identifier as the other shared objects; Calculate
            // uses it to get SigmaHG before sloshing.
            m_bendingMoment = CommonData.Configurer.Resolve<BendingMomentInfo>(CommonData.ShipInfo.LoadCaseIdentifer);

            //Intialised the NonRule DB
            m_nonRuleManager = new NonRuleManager();
            // Cargo applicability is read only when the cargo tank model, its attributes and the
            // GrainsAndLiquorsFermenting entry all exist. Otherwise CargoApplicability keeps
            // whatever value it already had.
            CargoTankModel info = CommonData.CargoTankModelInfo();
            if (info != null && info.DataAttribute != null && info.DataAttribute.GrainsAndLiquorsFermenting != null)
            {
                CargoApplicability = info.DataAttribute.GrainsAndLiquorsFermenting.Applicability.GetModifiedValue();
            }

            m_currentInternalPressure = CommonData.Configurer.Resolve<InternalPressure>(CommonData.ShipInfo.LoadCaseIdentifer);
        }

        /// <summary>
        /// Current pressure value
        /// </summary>
        public Pressure CurrentPressure { get { return m_currentPressure; } set { m_currentPressure = value; } }
        /// <summary>
        /// return the current loadset applicability
        /// </summary>
        public LoadSetApplicability CurrentLoadSetApplicability { get { return m_currentLoadSetApplicability; } set { m_currentLoadSetApplicability = value; } }
        /// <summary>
        /// Load combination factor
        /// </summary>
        public LoadCombinationFactor Lcf { get { return m_lcf; } set { m_lcf = value; } }
        /// <summary>
        /// m_hGLoads
        /// </summary>
        public HullGirderLoads HGLoads { get { return m_hGLoads; } set { m_hGLoads = value; } }
        /// <summary>
        /// m_currentAcceleration
        /// </summary>
        public Acceleration CurrentAcceleration { get { return m_currentAcceleration; } set { m_currentAcceleration = value; } }
        /// <summary>
        /// m_currentLocalScantling
        /// </summary>
        public LocalScantling CurrentLocalScantling { get { return m_currentLocalScantling; } set { m_currentLocalScantling = value; } }
        /// <summary>
        /// m_currentStiffener
        /// </summary>
        public StiffenerProperty CurrentStiffener { get { return m_currentStiffener; } set { m_currentStiffener = value; } }

        /// <summary>
        /// Intermediate container supplied by the caller. Calculate adds per-compartment sloshing
        /// records to its Items list.
        /// </summary>
        public StiffenerIntermediate CurrentStiffenerIntermediate { get { return m_stiffenerIntermediate; } set { m_stiffenerIntermediate = value; } }

        /// <summary>
        /// Internal pressure results resolved in the constructor. Its maxima build up over repeated
        /// Calculate calls.
        /// </summary>
        public InternalPressure CurrentInternalPressure { get { return m_currentInternalPressure; } set { m_currentInternalPressure = value; } }

        /// <summary>
        /// get /set loop condition extra loop count
        /// </summary>
        public int AdditionalLoadCondCount { get { return m_additionalLoadCondCount; } set { m_additionalLoadCondCount = value; } }

        /// <summary>
        /// Builds the static cargo-type decision table once; later calls find it non-null and do
        /// nothing. It must run before Calculate reaches an axial dry bulk load set with a rule
        /// define present, because DryBulkCargoApplicability uses the table without checking it for
        /// null.
        /// </summary>
        public static void InitCargoTypeDecTable()
        {
            if (sm_cargoTypedelegate == null)
            {
                sm_cargoTypedelegate = new ConcurrentDecisionTable<EnumLoadingCondition, cargoTypedelegate>();
                // Each entry returns the cargo type from one CHRuleDefine field, or CargoType.None
                // when that field is null. None later makes the axial load set inapplicable. C1
                // reads the bulk carrier tanker field.
                sm_cargoTypedelegate.TryAdd(EnumLoadingCondition.C1, (chRuleDefine) =>
                {
                    if (chRuleDefine.m_IACSbulkCarrierTanker != null)
                    {
                        return chRuleDefine.m_IACSbulkCarrierTanker.Value;
                    }
                    else
                    {
                        return CargoType.None;
                    }
                });
                // C2 reads the dry bulk carrier field, with the same null-to-None rule.
                sm_cargoTypedelegate.TryAdd(EnumLoadingCondition.C2, (chRuleDefine) =>
                {
                    if (chRuleDefine.m_IACSbulkCarrierDry != null)
                    {
                        return chRuleDefine.m_IACSbulkCarrierDry.Value;
                    }
                    else
                    {
                        return CargoType.None;
                    }
                });
                // C4 reads the cofferdam field, with the same null-to-None rule.
                sm_cargoTypedelegate.TryAdd(EnumLoadingCondition.C4, (chRuleDefine) =>
                {
                    if (chRuleDefine.m_CofferDamZero != null)
                    {
                        return chRuleDefine.m_CofferDamZero.Value;
                    }
                    else
                    {
                        return CargoType.None;
                    }
                });
                // C8 reads the flooding field. Loading conditions not added here are absent from
                // the table, and DryBulkCargoApplicability treats them as applicable.
                sm_cargoTypedelegate.TryAdd(EnumLoadingCondition.C8, (chRuleDefine) =>
                {
                    if (chRuleDefine.m_FDflooding != null)
                    {
                        return chRuleDefine.m_FDflooding.Value;
                    }
                    else
                    {
                        return CargoType.None;
                    }
                });
            }
        }

        /// <summary>
        /// Calculate  stiffener dimentions
        ///
        /// </summary>
        /// <param name="compartment"></param>
        public override void Calculate(CompartmentInformation compartment)
        {
            // Section and material are looked up from the stiffener's IDs. The section supplies
            // the neutral axis height, Iyy and double bottom height; the material supplies the
            // yield stresses.
            SectionModel sectionModel = CommonData.SectionModel(CurrentStiffener.SectionModelID.GetModifiedValue());

            MaterialModel material = CommonData.MaterialModel(CurrentStiffener.MaterialModelID.GetModifiedValue());
            CHRuleDefine ann = null;
            // Rule define chosen for the hold number already copied into CurrentPressure. It is
            // used only by DryBulkCargoApplicability to decide whether axial load sets apply, and
            // it may be null.
            ann = (CHRuleDefine)AnnData.Table.DecideAnn(CommonData.RuleDefines(CommonData.GetClassNotation()), m_currentPressure.DataAttribute.HoldNumber.GetModifiedValue(), true);

            // Runs before both the sloshing and lateral pressure block and the load-set loop. It
            // receives the same CurrentPressure that the load-set calculator is later given.
            PressureCalculator.InitializeLoadCase(CurrentLoadSetApplicability, compartment, CurrentStiffener, Lcf, CurrentPressure);

            //Sloshing and local scantling requirements are not evaluated for cofferdams
            if (compartment.CompartmentContentType.Value != ContentType.COFFERDAM)
            {
                // Results of this call only. They reach CurrentInternalPressure only through the
                // Math.Max merges below.
                double sloshingPressure = 0d;
                double requiredShearArea = 0d;
                double requiredSectionModulus = 0d;
                EnumLoadingCondition sloshingCondition = EnumLoadingCondition.None;
                ShipType shipType = CommonData.ShipInfo.ShipType;
                ContentType contentType = compartment.CompartmentContentType.Value;
                // Oil, product, generic liquid and chemical cargo all count as liquid cargo when
                // choosing the sloshing condition.
                bool isLiquidCargo = contentType == ContentType.CargoOil || contentType == ContentType.ProductCargo || contentType == ContentType.Liquid_Cargo || contentType == ContentType.ChemicalCargo;

                // The first matching rule picks the sloshing loading condition. A bulk or ore
                // carrier with liquid cargo gives C1024, and an oil tanker with liquid cargo gives
                // C32. A bulk or ore carrier with ballast or fresh water gives C512. Any other
                // pairing, for example an oil tanker ballast tank, leaves None and skips sloshing.
                if ((shipType == ShipType.BulkCarrier || shipType == ShipType.OreCarrier) && isLiquidCargo)
                {
                    sloshingCondition = EnumLoadingCondition.C1024;
                }
                else if (shipType == ShipType.OilTanker && isLiquidCargo)
                {
                    sloshingCondition = EnumLoadingCondition.C32;
                }
                else if ((shipType == ShipType.BulkCarrier || shipType == ShipType.OreCarrier) && (contentType == ContentType.Ballast || contentType == ContentType.FreshWater))
                {
                    sloshingCondition = EnumLoadingCondition.C512;
                }

                // Sloshing runs only when a condition was chosen above; the lateral pressure step
                // further down runs either way.
                if (sloshingCondition != EnumLoadingCondition.None)
                {
                    CommonLogger.LogMessage("\r\n**** Sloshing calculation started ****", EnumCategory.System, EnumPriority.Level2);
                    CommonLogger.LogMessage(string.Format("\r\nLoadingCondition:{0}", sloshingCondition), EnumCategory.System, EnumPriority.Level2);
                    // A stiffener without a stress point is evaluated at a default Point3D. The
                    // point's Z and Y, with the section's neutral axis height and Iyy, give the
                    // hull girder stress SigmaHG.
                    var stressPoint = CurrentStiffener.StressPoint ?? new Point3D();
                    CurrentLocalScantling.SigmaHG = m_bendingMoment.CalculateHullGirderStress(stressPoint.Z.GetModifiedValue(), sectionModel.SectionProperties.m_NAz, sectionModel.SectionProperties.m_Iyy, stressPoint.Y.GetModifiedValue());
                    CommonLogger.LogMessage(string.Format("\r\nSigmaHG Sloshing : {0}", CurrentLocalScantling.SigmaHG.GetModifiedValue()), EnumCategory.System, EnumPriority.Level2);

                    double pslhLongitudinal = 0d;
                    double pslhTransverse = 0d;
                    double fillingLevelCoefficient = 0d;
                    double maxCargoDensity = 0d;
                    double partialFillingLimit = 0d;
                    double pslhUnrestricted = 0d;
                    double pslhEffect = 0d;
                    // Cs depends on SigmaHG, so it is computed after SigmaHG and before the
                    // sloshing call. The AlphaS, BetaS and Cs_max values reported below are read
                    // after this call.
                    CurrentLocalScantling.CalculatePermissibleBendingCoefficient(CurrentLocalScantling.SigmaHG.GetModifiedValue(), material.MinimumYieldStress.GetModifiedValue());
                    // Besides the governing sloshing pressure, the out parameters return several
                    // values for the report. These are the longitudinal, transverse and
                    // unrestricted pressures, the filling coefficient, the partial filling limit,
                    // the maximum cargo density and the effective pressure.
                    sloshingPressure = CurrentLocalScantling.CalculateSloshingPressure(CurrentStiffener.Orientation.Value, BulkheadType.None, compartment, CurrentStiffener.DataAttribute.MemberType, sloshingCondition, CurrentStiffener.SectionModelID.GetModifiedValue(), CurrentStiffener.Spacing.GetModifiedValue(), material.MinimumYieldStress.GetModifiedValue(), CurrentStiffener.LoadPoint, CurrentInternalPressure.BendingSpan.GetModifiedValue(), out pslhLongitudinal, out pslhTransverse, out fillingLevelCoefficient, out pslhUnrestricted, out partialFillingLimit, out maxCargoDensity, out pslhEffect);
                    // Keeps the largest sloshing pressure seen so far for this stiffener. For
                    // example, a stored 30 and a new 25 leaves 30, while a new 35 replaces it.
                    CurrentInternalPressure.SloshingPressure.ModifyValue(Math.Max(CurrentInternalPressure.SloshingPressure.GetModifiedValue(), sloshingPressure));
                    CommonLogger.LogMessage("\r\n**** Sloshing calculation ended ****", EnumCategory.System, EnumPriority.Level2);

                    // Sets the label shown for Cs in the report on every sloshing run.
                    m_currentLocalScantling.PermissibleBendingCoefficient.Description = "Permisible bending stress coefficient, Cs";
                    // Check points only build the intermediate report, so they are skipped when
                    // intermediate calculation output is off.
                    if (Composite.IntermediateCalc)
                    {
                        // On the first run the five inputs of Cs are attached. On later runs the
                        // list is cleared and rebuilt, so it shows the values from the latest
                        // sloshing calculation instead of growing.
                        if (m_currentLocalScantling.PermissibleBendingCoefficient.CalculationCheckPoints == null)
                        {
                            m_currentLocalScantling.PermissibleBendingCoefficient.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(m_currentLocalScantling.AlphaS.GetModifiedValue(), "Coefficient, Alpha_s", "-"), "1-10-4/Table 2", "");
                            m_currentLocalScantling.PermissibleBendingCoefficient.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(m_currentLocalScantling.BetaS.GetModifiedValue(), "Coefficient, Beta_s", "-"), "1-10-4/Table 2", "");
                            m_currentLocalScantling.PermissibleBendingCoefficient.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(m_currentLocalScantling.MaximumPermissibleBendingCoefficient.GetModifiedValue(), "Maximum permissible bending stress coefficient, Cs_max", "-"), "1-10-4/Table 2", "");
                            m_currentLocalScantling.PermissibleBendingCoefficient.AddCalculationCheckPoint(m_currentLocalScantling.SigmaHG, "1-10-4/Symbols", "");
                            m_currentLocalScantling.PermissibleBendingCoefficient.AddCalculationCheckPoint(material.MinimumYieldStress, "1-1-4/Table 3", "");
                        }
                        else
                        {
                            m_currentLocalScantling.PermissibleBendingCoefficient.CalculationCheckPoints.Clear();
                            m_currentLocalScantling.PermissibleBendingCoefficient.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(m_currentLocalScantling.AlphaS.GetModifiedValue(), "Coefficient, Alpha_s", "-"), "1-10-4/Table 1", "");
                            m_currentLocalScantling.PermissibleBendingCoefficient.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(m_currentLocalScantling.BetaS.GetModifiedValue(), "Coefficient, Beta_s", "-"), "1-10-4/Table 1", "");
                            m_currentLocalScantling.PermissibleBendingCoefficient.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(m_currentLocalScantling.MaximumPermissibleBendingCoefficient.GetModifiedValue(), "Maximum permissible bending stress coefficient, Cs_max", "-"), "1-10-4/Table 1", "");
                            m_currentLocalScantling.PermissibleBendingCoefficient.AddCalculationCheckPoint(m_currentLocalScantling.SigmaHG, "1-10-4/Symbols", "");
                            m_currentLocalScantling.PermissibleBendingCoefficient.AddCalculationCheckPoint(material.MinimumYieldStress, "1-1-4/Table 3", "");
                        }
                    }

                    // Gathers this compartment's sloshing outputs in a new intermediate record,
                    // keyed by the compartment ObjectID.
                    if (compartment != null)
                    {
                        //Store the sloshing results of the compartment in the intermediate entity
                        IntermediateCompartmentInformation intermediateCompartment = new IntermediateCompartmentInformation();
                        intermediateCompartment.CompartmentInformationObjectID = compartment.ObjectID;
                        intermediateCompartment.OpenRatio = compartment.OpenRatio;
                        intermediateCompartment.MaximumFillingHeight = compartment.MaximumFillingHeight;
                        intermediateCompartment.TankVolume = compartment.TankVolume;
                        intermediateCompartment.CompartmentContentType = compartment.CompartmentContentType;
                        intermediateCompartment.TankBreadth = compartment.TankBreadth;
                        intermediateCompartment.NumberOfLongitudinalWashBulkheads = compartment.NumberOfLongitudinalWashBulkheads;
                        intermediateCompartment.TankLength = compartment.TankLength;
                        intermediateCompartment.NumberOfTransverseWashBulkheads = compartment.NumberOfTransverseWashBulkheads;
                        // The scalar sloshing results from the out parameters are stored beside
                        // the compartment's geometry references.
                        intermediateCompartment.LongitudinalSloshingPressure.ModifyValue(pslhLongitudinal);
                        intermediateCompartment.TransverseSloshingPressure.ModifyValue(pslhTransverse);
                        intermediateCompartment.UnrestrictedSloshingPressure.ModifyValue(pslhUnrestricted);
                        intermediateCompartment.FillingLevelCoefficient.ModifyValue(fillingLevelCoefficient);
                        intermediateCompartment.PartialFillingLimit.ModifyValue(partialFillingLimit);
                        intermediateCompartment.MaximumPermissibleCargoDensity.ModifyValue(maxCargoDensity);
                        // Only the first record for each compartment ObjectID is kept. On a later
                        // call for the same compartment, the new record and its fresh values are
                        // dropped, and CompartmentTreeCreation works on the stored one.
                        if (!m_stiffenerIntermediate.Items.Exists(p => compartment.ObjectID.GetModifiedValue() == p.CompartmentInformationObjectID.GetModifiedValue()))
                        {
                            m_stiffenerIntermediate.Items.Add(intermediateCompartment);
                        }
                        // pslhEffect is passed on directly because the intermediate record does
                        // not hold it.
                        if (Composite.IntermediateCalc)
                        {
                            //Call Compartment Calculation
                            CompartmentTreeCreation(compartment, pslhEffect);
                        }
                    }
                }

                // Zero offsets mean lateral pressure is taken at the load point's own Y and Z.
                double offsetX = 0d;
                double offsetY = 0d;
                DataAttribute<double> lateralPressure;
                // The Cs value 0.9 and Ct value 0.1 are only attached as report check points. They
                // are not passed to the shear area or section modulus calculations.
                DataAttribute<double> permissibleBendingCoefficient = DataAttribute<double>.NewDataAttribute(0.9, "Permissible bending stress coefficient, Cs", "-");
                DataAttribute<double> permissibleShearCoefficient = DataAttribute<double>.NewDataAttribute(0.1, "Permissible Shear stress coefficient, Ct", "-");
                lateralPressure = CurrentLocalScantling.CalculateLateralPressure(CurrentStiffener.LoadPoint.Y.GetModifiedValue(), CurrentStiffener.LoadPoint.Z.GetModifiedValue(), CurrentStiffener.SectionModelID.GetModifiedValue(), offsetX, offsetY, compartment, CurrentStiffener.DataAttribute.MemberType);
                // A zero lateral pressure leaves the required shear area, the section modulus and
                // their check points unchanged for this compartment.
                if (lateralPressure.GetModifiedValue() != 0d)
                {
                    // Shear area uses the shear span and the shear yield stress. It is merged into
                    // CurrentInternalPressure as a running maximum.
                    requiredShearArea = CurrentLocalScantling.CalculateRequiredShearArea(lateralPressure.GetModifiedValue(), CurrentStiffener.Spacing.GetModifiedValue(), CurrentInternalPressure.ShearSpan.GetModifiedValue(), material.ShearYieldStress.GetModifiedValue());
                    CurrentInternalPressure.RequiredShearArea.ModifyValue(Math.Max(CurrentInternalPressure.RequiredShearArea.GetModifiedValue(), requiredShearArea));
                    double bendingMomentFactor = 0d;
                    double endFixationFactor = 0d;
                    // Section modulus uses the bending span, the minimum yield stress and both end
                    // fixities. It returns the bending moment factor and end fixation factor for
                    // the report and is merged as a running maximum.
                    requiredSectionModulus = CurrentLocalScantling.CalculateRequiredSectionModulus(lateralPressure.GetModifiedValue(), CurrentStiffener.Spacing.GetModifiedValue(), CurrentInternalPressure.BendingSpan.GetModifiedValue(), material.MinimumYieldStress.GetModifiedValue(), CurrentStiffener.StartFixity.ToDouble(), CurrentStiffener.EndFixity.ToDouble(), out bendingMomentFactor, out endFixationFactor);
                    CurrentInternalPressure.RequiredSectionModulus.ModifyValue(Math.Max(CurrentInternalPressure.RequiredSectionModulus.GetModifiedValue(), requiredSectionModulus));
                    DataAttribute<double> fbdg = DataAttribute<double>.NewDataAttribute(bendingMomentFactor, "Bending moment factor, fbdg", "-");
                    // Section modulus check points are attached on first use. After that they are
                    // rebuilt only when this call set or equalled the stored maximum, so the
                    // report shows the case that governs. Example: stored 500 and this call 620
                    // gives 620, which equals this call, so they are rebuilt. This call 450 keeps
                    // 620 and the old check points.
                    if (CurrentInternalPressure.RequiredSectionModulus.CalculationCheckPoints == null)
                    {
                        CurrentInternalPressure.RequiredSectionModulus.AddCalculationCheckPoint(lateralPressure, "1-4-5/3.2.1", "");
                        CurrentInternalPressure.RequiredSectionModulus.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(CurrentStiffener.Spacing.GetModifiedValue(), "Stiffener spacing, s", CurrentStiffener.Spacing.UnitName), "1-6-5/ 1.1.2", "");
                        CurrentInternalPressure.RequiredSectionModulus.AddCalculationCheckPoint(m_currentStiffener.Span, "1-6-5/Symbols", "");
                        CurrentInternalPressure.RequiredSectionModulus.AddCalculationCheckPoint(fbdg, "1-10-1/Symbols", "");
                        CurrentInternalPressure.RequiredSectionModulus.AddCalculationCheckPoint(permissibleBendingCoefficient, "1-10-1/3.2.5", "");
                        CurrentInternalPressure.RequiredSectionModulus.AddCalculationCheckPoint(material.MinimumYieldStress, "1-1-4/ Table 3", "");
                    }
                    else if (CurrentInternalPressure.RequiredSectionModulus.GetModifiedValue() == requiredSectionModulus)
                    {
                        CurrentInternalPressure.RequiredSectionModulus.CalculationCheckPoints = null;
                        CurrentInternalPressure.RequiredSectionModulus.AddCalculationCheckPoint(lateralPressure, "1-4-5/3.2.1", "");
                        CurrentInternalPressure.RequiredSectionModulus.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(CurrentStiffener.Spacing.GetModifiedValue(), "Stiffener spacing, s", CurrentStiffener.Spacing.UnitName), "1-6-5/ 1.1.2", "");
                        CurrentInternalPressure.RequiredSectionModulus.AddCalculationCheckPoint(m_currentStiffener.Span, "1-6-5/Symbols", "");
                        CurrentInternalPressure.RequiredSectionModulus.AddCalculationCheckPoint(fbdg, "1-10-1/Symbols", "");
                        CurrentInternalPressure.RequiredSectionModulus.AddCalculationCheckPoint(permissibleBendingCoefficient, "1-10-1/3.2.5", "");
                        CurrentInternalPressure.RequiredSectionModulus.AddCalculationCheckPoint(material.MinimumYieldStress, "1-1-4/ Table 3", "");
                    }
                    // Attaches ns under fbdg so the report shows how the bending moment factor was
                    // obtained.
                    if (fbdg.CalculationCheckPoints == null)
                    {
                        fbdg.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(endFixationFactor, "End fixation factor, ns", "-"), "1-10-1/Symbols", "");
                    }
                    // Shear area check points are attached only while the list is still null,
                    // which means on first use.
                    if (CurrentInternalPressure.RequiredShearArea.CalculationCheckPoints == null)
                    {
                        CurrentInternalPressure.RequiredShearArea.AddCalculationCheckPoint(lateralPressure, "1-4-5/3.2.1", "");
                        CurrentInternalPressure.RequiredShearArea.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(CurrentStiffener.Spacing.GetModifiedValue(), "Stiffener spacing, s", CurrentStiffener.Spacing.UnitName), "1-6-5/ 1.1.2", "");
                        CurrentInternalPressure.RequiredShearArea.AddCalculationCheckPoint(CurrentInternalPressure.ShearSpan, "1-6-5/Symbols", "");
                        CurrentInternalPressure.RequiredShearArea.AddCalculationCheckPoint(CurrentInternalPressure.WebHeight, "1-6-5/Symbols", "");
                        CurrentInternalPressure.RequiredShearArea.AddCalculationCheckPoint(permissibleShearCoefficient, "1-10-1/3.2.5", "");
                        CurrentInternalPressure.RequiredShearArea.AddCalculationCheckPoint(material.ShearYieldStress, "1-1-4/Table 3", "");
                    }
                }
            }

            //If MemberType is Not InterBarrier and  Not CofferDam then execute the design load sets
            if (m_isLateralPressureApplicable && CurrentStiffener.DataAttribute.MemberType != StrakeTypes.InterBarrier && CurrentStiffener.DataAttribute.MemberType != StrakeTypes.Cofferdam)
            {
                // The load-set phase builds one calculator for this stiffener and compartment,
                // decides which load sets apply, then reports each one.
                CommonLogger.LogMessage("**** LoadSet calculation  started ****", EnumCategory.System, EnumPriority.Level2);
                // The calculator receives the shared pressure, load and scantling objects. It is
                // kept in a field so AddtionalDryBulkCargo can report through it too.
                m_loadsetCalulator = DataModelRuleFactory.LoadSetRuleFactory(CalculationContext, HGLoads, Lcf, CurrentLocalScantling, CurrentStiffener, CurrentPressure, compartment, CurrentLoadSetApplicability, CurrentInternalPressure);

                EnumClassNotation classNotation = CommonData.PrincipleParticulars.ClassNotation.Value;
                // A new list replaces any list already on the compartment, so it holds only the
                // load sets chosen in this call.
                compartment.LoadSetIDList = new List<EnumLoadSetId>();
                // The filter gets the stiffener elevation Z for both of its elevation arguments.
                // It also gets the ship type, class notation, member type, section and double-skin
                // flag.
                compartment.LoadSetIDList.AddRange(LoadCaseIdFiltration.GetLoadSetConditionsToApply(CurrentLoadSetApplicability, CommonData.ShipInfo.SelectedShipType, compartment, classNotation, CurrentStiffener.DataAttribute.MemberType, CurrentStiffener.ElevationZ.GetModifiedValue(), CurrentStiffener.ElevationZ.GetModifiedValue(), CurrentStiffener.SectionModelID.GetModifiedValue(), m_isDoubleSkin));

                // When the FD1/FD2 load sets do not apply, the top and bottom barrier variants are
                // removed. List.Remove drops only the first occurrence of each.
                if (!m_applyLSFD1FD2)
                {
                    if (compartment.LoadSetIDList.Contains(EnumLoadSetId.LC1or2FdTopBarrier))
                    {
                        compartment.LoadSetIDList.Remove(EnumLoadSetId.LC1or2FdTopBarrier);
                    }
                    if (compartment.LoadSetIDList.Contains(EnumLoadSetId.LC1or2FdBottomBarrier))
                    {
                        compartment.LoadSetIDList.Remove(EnumLoadSetId.LC1or2FdBottomBarrier);
                    }
                }
                CommonLogger.LogMessage(string.Format("\r\nDesign LoadSet Calculation  Started\r\nshipType:{0},\r\nClassNotation:{1}",
                    CommonData.ShipInfo.SelectedShipType, classNotation), EnumCategory.System, EnumPriority.Level2);

                //Check PSM applicable or not
                CommonBusinessHelper.PSMApplicableCheck();

                CommonLogger.LogMessage(string.Format("StiffenerDisplayID:{0},MemberType:{1},ContentType:{2}", CurrentStiffener.DisplayID.GetModifiedValue(), CurrentStiffener.DataAttribute.MemberType, compartment.CompartmentContentType.Value), EnumCategory.System, EnumPriority.Level2);


                // Logs the final load-set list before any of them is evaluated.
                compartment.LoadSetIDList.ForEach(loadSetId =>
                {
                    CommonLogger.LogMessage(loadSetId.ToString(), EnumCategory.System, EnumPriority.Level2);
                });

                // Each load-set ID in the filtered list is resolved, duplicated and then reported
                // in one of three ways, depending on its kind.
                foreach (var item in compartment.LoadSetIDList)
                {
                    // A null load set from the factory is skipped without any message.
                    LoadSet loadSet = DataModelFactory.LoadSet(m_currentLoadSetApplicability, CommonData.ShipInfo.SelectedShipType, item, classNotation);
                    LoadSet cgdLoadset = null;

                    if (loadSet != null)
                    {

                        // Load conditions and reports work on the object returned by
                        // DuplicateLoadSet, not on loadSet.
                        cgdLoadset = DataModelFactory.DuplicateLoadSet(loadSet);

                        //if DRY Bulk than run in seperate case
                        if (cgdLoadset.DataAttribute.ConditionType.Value == EnumLoadingCondition.C16)
                        {

                            // C16 dry bulk load sets are reported once for each qualifying load
                            // condition of the hold, looked up by hold number, not just once.
                            Hold hold = (Hold)AnnData.Table.DecideAnn(m_nonRuleManager.Holds, CurrentPressure.DataAttribute.HoldNumber.GetModifiedValue(), false);

                            // Load-condition indices start at 1, to match
                            // DataModelFactory.LoadCondition and the HGLoads dictionaries, while
                            // the list itself starts at 0.
                            for (int addCondCount = 1; addCondCount <= hold.LoadConditions.Count; addCondCount++)
                            {
                                CHLCForSC loadCondition = hold.LoadConditions[addCondCount - 1];

                                // A condition applies only when the load point is no higher than
                                // the double bottom height plus twice the filling height. Example:
                                // a 2.0 m double bottom and 5.0 m filling height give a 12.0 m
                                // limit. A load point at Z 10 is reported and one at Z 13 is
                                // skipped. Null conditions are skipped.
                                if (loadCondition != null && m_currentPressure.DataAttribute.LoadPoint.Z.GetModifiedValue() <= sectionModel.DoubleBottomHeight.GetModifiedValue() + 2d * loadCondition.FillingHeight.GetModifiedValue())
                                {

                                    // Sets the active load condition on the same cgdLoadset for
                                    // each index, so each report sees the condition chosen here.
                                    DataModelFactory.LoadCondition(cgdLoadset, addCondCount);
                                    // The head calculation runs only when both dictionaries exist
                                    // and both hold this index. Otherwise the report uses the head
                                    // values CurrentLocalScantling already has.
                                    if (HGLoads.ReducedDesignHeadList != null && HGLoads.NetThickness != null && HGLoads.ReducedDesignHeadList.ContainsKey(addCondCount) && HGLoads.NetThickness.ContainsKey(addCondCount))
                                    {
                                        // The reduced design head and net thickness for this
                                        // index, together with the gross thickness, update
                                        // CurrentLocalScantling before the report.
                                        PressureCalculator.HeadCalculation(CurrentLocalScantling, HGLoads.ReducedDesignHeadList[addCondCount],
                                            HGLoads.GrossThickness, HGLoads.NetThickness[addCondCount]);
                                    }

                                    CommonLogger.LogMessage(string.Format("\r\n*** Intermediate calculations logging started for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value, cgdLoadset.DataAttribute.LoadType, cgdLoadset.DataAttribute.ConditionType.Value, cgdLoadset.DataAttribute.LoadScenario.DataAttribute.GetModifiedValue()), EnumCategory.System, EnumPriority.Level2);


                                    //Call Applicable criteria
                                    cgdLoadset.DataAttribute.LoadCalculator.Report(m_loadsetCalulator);
                                    CommonLogger.LogMessage(string.Format("\r\n*** Intermediate calculations logging Ended for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value, cgdLoadset.DataAttribute.LoadType, cgdLoadset.DataAttribute.ConditionType.Value, cgdLoadset.DataAttribute.LoadScenario.DataAttribute.GetModifiedValue()), EnumCategory.System, EnumPriority.Level2);
                                }
                            }
                        }
                        else if (cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value == EnumLoadSetId.LC1or2AxialP1 || cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value == EnumLoadSetId.LC1or2AxialP2 || cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value == EnumLoadSetId.LC1or2AxialPb || cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value == EnumLoadSetId.LC1or2AxialPbFormerlyPa || cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value == EnumLoadSetId.LC1or2AxialPbFormerlyPd || cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value == EnumLoadSetId.LC1or2AxialPdFormerlyPc || cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value == EnumLoadSetId.LC1or2AxialPcFormerlyPexp1 || cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value == EnumLoadSetId.LC1or2AxialPcFormerlyPexp2)
                        {
                            // Axial dry bulk load sets are reported only when
                            // DryBulkCargoApplicability allows them for the hold's rule define.
                            bool isAxialApplicable = DryBulkCargoApplicability(cgdLoadset, ann);
                            if (isAxialApplicable)
                            {
                                CommonLogger.LogMessage(string.Format("\r\n*** Intermediate calculations logging started for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value, cgdLoadset.DataAttribute.LoadType, cgdLoadset.DataAttribute.ConditionType.Value, cgdLoadset.DataAttribute.LoadScenario.DataAttribute.GetModifiedValue()), EnumCategory.System, EnumPriority.Level2);


                                //Call Applicable criteria
                                cgdLoadset.DataAttribute.LoadCalculator.Report(m_loadsetCalulator);
                                CommonLogger.LogMessage(string.Format("\r\n*** Intermediate calculations logging Ended for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value, cgdLoadset.DataAttribute.LoadType, cgdLoadset.DataAttribute.ConditionType.Value, cgdLoadset.DataAttribute.LoadScenario.DataAttribute.GetModifiedValue()), EnumCategory.System, EnumPriority.Level2);
                            }
                        }
                        else
                        {
                            // All other load sets are reported once, with the load set's own
                            // condition.
                            CommonLogger.LogMessage(string.Format("\r\n*** Intermediate calculations logging started for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value, cgdLoadset.DataAttribute.LoadType, cgdLoadset.DataAttribute.ConditionType.Value, cgdLoadset.DataAttribute.LoadScenario.DataAttribute.GetModifiedValue()), EnumCategory.System, EnumPriority.Level2);


                            //Call Applicable criteria
                            cgdLoadset.DataAttribute.LoadCalculator.Report(m_loadsetCalulator);
                            CommonLogger.LogMessage(string.Format("\r\n*** Intermediate calculations logging Ended for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value, cgdLoadset.DataAttribute.LoadType, cgdLoadset.DataAttribute.ConditionType.Value, cgdLoadset.DataAttribute.LoadScenario.DataAttribute.GetModifiedValue()), EnumCategory.System, EnumPriority.Level2);
                        }

                    }
                }

                //Able to check extra condition is available or not by generic property
                if (AdditionalLoadCondCount > 0)
                {
                    // The extra pass runs only for ballast or fuel oil compartments and only when
                    // AdditionalLoadCondCount is positive. Its loop count comes from the
                    // additional hold, not from this property.
                    if (compartment.CompartmentContentType.Value == ContentType.Ballast || compartment.CompartmentContentType.Value == ContentType.FuelOil)
                        AddtionalDryBulkCargo();

                }
                CommonLogger.LogMessage("**** Design LoadSet calculation  ended. ****", EnumCategory.System, EnumPriority.Level2);
            }
        }

        #endregion

        #region Private Helper Methods

        /// <summary>
        /// Reports the eight axial dry bulk load sets against the extra load conditions of the
        /// current hold. For each load set it walks the additional hold's items with a 1-based
        /// index. It reports only the indices whose solid or liquid operation loading condition
        /// equals the load set's condition. It reuses m_loadsetCalulator, so it must run after
        /// Calculate has created it.
        /// </summary>
        private void AddtionalDryBulkCargo()
        {

            //Handled for DryBulkcargo loadCondition
            EnumClassNotation classNotation = CommonData.PrincipleParticulars.ClassNotation.Value;
            // The same eight axial load-set IDs that Calculate checks with
            // DryBulkCargoApplicability; no such check is made here.
            List<EnumLoadSetId> enumCgdLoadSetId = new List<EnumLoadSetId>() { EnumLoadSetId.LC1or2AxialP1, EnumLoadSetId.LC1or2AxialP2, EnumLoadSetId.LC1or2AxialPb, EnumLoadSetId.LC1or2AxialPbFormerlyPa, EnumLoadSetId.LC1or2AxialPbFormerlyPd, EnumLoadSetId.LC1or2AxialPdFormerlyPc, EnumLoadSetId.LC1or2AxialPcFormerlyPexp1, EnumLoadSetId.LC1or2AxialPcFormerlyPexp2 };
            foreach (EnumLoadSetId item in enumCgdLoadSetId)
            {
                EnumLoadingCondition enumLoadingCondition = EnumLoadingCondition.None;
                // As in Calculate, load sets the factory does not return are skipped.
                LoadSet loadSet = DataModelFactory.LoadSet(m_currentLoadSetApplicability, CommonData.ShipInfo.SelectedShipType, item, classNotation);
                LoadSet cgdLoadset = null;

                if (loadSet != null)
                {

                    // Load conditions are set on the object returned by DuplicateLoadSet, not on
                    // loadSet.
                    cgdLoadset = DataModelFactory.DuplicateLoadSet(loadSet);


                    // If no additional hold exists for this hold number, nothing is reported for
                    // this load set.
                    AdditionalHold additionalHold = ServiceFactory.GetAdditionalHoldService(CargoTankModel, m_currentPressure.DataAttribute.HoldNumber.GetModifiedValue());
                    if (additionalHold != null)
                    {
                        // Example: with three items, indices 1 to 3 are tried. If only index 2
                        // yields the load set's condition type, the load set is reported once,
                        // with load condition 2.
                        for (int addCondCount = 1; addCondCount <= additionalHold.DataAttribute.Items.Count; addCondCount++)
                        {
                            enumLoadingCondition = CGDHelper.GetSolidOrLiquidOperationLoadingCondtion(CargoTankModel, CurrentPressure.DataAttribute.HoldNumber.GetModifiedValue(), addCondCount);
                            if (cgdLoadset.DataAttribute.ConditionType.Value == enumLoadingCondition)
                            {
                                // Sets the matching condition on cgdLoadset before it is reported.
                                DataModelFactory.LoadCondition(cgdLoadset, addCondCount);
                                CommonLogger.LogMessage(string.Format("\r\n*** Intermediate calculations logging started for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value, cgdLoadset.DataAttribute.LoadType, cgdLoadset.DataAttribute.ConditionType.Value, cgdLoadset.DataAttribute.LoadScenario.DataAttribute.GetModifiedValue()), EnumCategory.System, EnumPriority.Level2);

                                //Call Applicable criteria
                                cgdLoadset.DataAttribute.LoadCalculator.Report(m_loadsetCalulator);
                                CommonLogger.LogMessage(string.Format("\r\n*** Intermediate calculations logging Ended for LoadSetId:{0}, LoadType:{1}, LoadCondition{2}, Load scenario:{3} ***\r\n", cgdLoadset.DataAttribute.LoadSetId.DataAttribute.Value, cgdLoadset.DataAttribute.LoadType, cgdLoadset.DataAttribute.ConditionType.Value, cgdLoadset.DataAttribute.LoadScenario.DataAttribute.GetModifiedValue()), EnumCategory.System, EnumPriority.Level2);

                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///   The dry cargo calculation to avoid duplication
        /// </summary>
        /// <param name="loadSet"></param>
        /// <param name="_cargoHoldRuleDefine"></param>
        /// <returns></returns>
        private bool DryBulkCargoApplicability(LoadSet loadSet, CHRuleDefine _cargoHoldRuleDefine)
        {
            // Defaults to applicable. It becomes false only when a rule define exists, the loading
            // condition is in the table, and the table's delegate returns CargoType.None. Example:
            // C2 with an unset dry bulk carrier field gives None, so false. C16, which is not in
            // the table, gives true. A null rule define gives true without touching the table.
            bool isAxialApplicable = true;
            if (_cargoHoldRuleDefine != null && sm_cargoTypedelegate.ContainsKey(loadSet.DataAttribute.ConditionType.Value))
            {


                // The table is only indexed after ContainsKey succeeds, so a missing key never
                // reaches the indexer.
                if (sm_cargoTypedelegate[loadSet.DataAttribute.ConditionType.Value](_cargoHoldRuleDefine) == CargoType.None)
                {
                    isAxialApplicable = false;
                    return isAxialApplicable;
                }
            }

            return isAxialApplicable;
        }

        /// <summary>
        /// Hierarchy stiffener calculation for compartment
        /// For internal caclculation
        /// </summary>
        /// <param name="compInfo"></param>
        /// <param name="pslhEffect"></param>
        private void CompartmentTreeCreation(CompartmentInformation compInfo, double pslhEffect)
        {
            // Builds the report tree of sloshing check points for one compartment. Any exception
            // in the body is logged and not rethrown, so the tree stays as far as it got.
            try
            {

                PrincipleParticularsModel principleParticularsModel = CommonData.PrincipleParticulars;
                // Uses the record stored by Calculate under this compartment's ObjectID. If none
                // exists, the dereference below throws and the catch logs it.
                IntermediateCompartmentInformation intermediateCompartmentInformation = m_stiffenerIntermediate.Items.FirstOrDefault(p => p.CompartmentInformationObjectID.GetModifiedValue() == compInfo.ObjectID.GetModifiedValue());


                // Any existing check points on the maximum filling height are cleared.
                if (compInfo.MaximumFillingHeight.CalculationCheckPoints != null && compInfo.MaximumFillingHeight.CalculationCheckPoints.Count > 0)
                {
                    compInfo.MaximumFillingHeight.CalculationCheckPoints.Clear();
                }

                //Do SlosshingValue Calculation
                DataAttribute<double> intermediateSlosshingPressure = DataAttribute<double>.NewDataAttribute(pslhEffect, "Sloshing pressure, Pslh (" + intermediateCompartmentInformation.FillingLevel.GetModifiedValue() + ")", "kN/m2");
                // The effective sloshing pressure, labelled with the record's filling level,
                // becomes a child of the member sloshing pressure.
                intermediateCompartmentInformation.IntermediateMemberSlashPressure.AddCalculationCheckPoint(intermediateSlosshingPressure, "1-4-7/Symbols", "");

                intermediateSlosshingPressure.AddCalculationCheckPoint(intermediateCompartmentInformation.UnrestrictedSloshingPressure, "1-4-6/6.2.1", "");
                // Filling height is attached under the unrestricted pressure only while that list
                // is null, because that value stays on the stored record between calls.
                if (intermediateCompartmentInformation.UnrestrictedSloshingPressure.CalculationCheckPoints == null)
                {
                    intermediateCompartmentInformation.UnrestrictedSloshingPressure.AddCalculationCheckPoint(compInfo.FillingHeight, "1-1-4/3.8.1", "");
                }

                //Unrestricted filling height
                if (!compInfo.IsTankFillingHeightRestricted.GetModifiedValue())
                {
                    // For tanks whose filling height is not restricted, the shown value is
                    // replaced by the unrestricted sloshing pressure. The per-filling-level
                    // breakdown is then not built.
                    intermediateSlosshingPressure.ModifyValue(intermediateCompartmentInformation.UnrestrictedSloshingPressure.GetModifiedValue());
                    return;
                }

                // Restricted tanks show both longitudinal and transverse sloshing pressures, each
                // filled in level by level below.
                intermediateSlosshingPressure.AddCalculationCheckPoint(intermediateCompartmentInformation.LongitudinalSloshingPressure, "1-4-6/6.3.1", "");
                intermediateSlosshingPressure.AddCalculationCheckPoint(intermediateCompartmentInformation.TransverseSloshingPressure, "1-4-6/6.4.1", "");
                // count numbers the filling levels from 1, in the order of compInfo.OpenRatio, and
                // is used only in descriptions.
                int count = 1;
                foreach (OpenRatio openRatio in compInfo.OpenRatio)
                {
                    var maxRatio = DataAttribute<double>.NewDataAttribute();
                    // The longitudinal value shown for each level is the larger of the normal and
                    // high-density results. Example: 18.0 and 22.5 kN/m2 give 22.5.
                    maxRatio.ModifyValue(Math.Max(openRatio.LongitudinalSloshingPressure.GetModifiedValue(), openRatio.LongitudinalSloshingPressureHighDensity.GetModifiedValue()));
                    maxRatio.Description = " Sloshing pressure, Pslh-lng at filling level " + count.ToString();
                    maxRatio.UnitName = "kN/m2";
                    var slashRatio = maxRatio;
                    openRatio.LongitudinalSloshingPressure.Description = " Sloshing pressure, Pslh-lng at filling level " + count.ToString();

                    intermediateCompartmentInformation.LongitudinalSloshingPressure.AddCalculationCheckPoint(slashRatio, "1-4-6/6.3.1", "");

                    var innerRatioPressure = DataAttribute<double>.NewDataAttribute();
                    // Copies the normal-density longitudinal value into a new attribute, so its
                    // inputs can be listed under the per-level maximum.
                    innerRatioPressure.ModifyValue(openRatio.LongitudinalSloshingPressure.GetModifiedValue());
                    innerRatioPressure.Description = "Sloshing Pressure due to longitudinal motion with unrestricted filling height of cargo tank";
                    innerRatioPressure.UnitName = "kN/m2";
                    var pslModifiedHeight = innerRatioPressure;
                    DataAttribute<double> rhoLiquidPartialFilling = null;
                    DataAttribute<double> fslh = null;
                    DataAttribute<double> restrictedMaximumPartialFilling = null;
                    slashRatio.AddCalculationCheckPoint(pslModifiedHeight, "1-4-6/6.1.3", "");


                    //Calculation values added specific to calculation point
                    rhoLiquidPartialFilling = DataAttribute<double>.NewDataAttribute(CGD.sm_seaDensity, "Liquid density, Rho_slh", "t/m3");
                    // fslh is created again for each level, so its filling ratio and filling level
                    // coefficient children belong to that level alone.
                    fslh = DataAttribute<double>.NewDataAttribute(openRatio.FslhValue, "Coefficient, fslh", "-");
                    if (fslh.CalculationCheckPoints == null)
                    {
                        fslh.AddCalculationCheckPoint(openRatio.FillingRatio, "1-4-6/6.3.3", "");
                        fslh.AddCalculationCheckPoint(intermediateCompartmentInformation.FillingLevelCoefficient, "1-4-6/Symbols", "");
                    }

                    //Partial filling with a high liquid density
                    if (CGD.sm_seaDensity < intermediateCompartmentInformation.MaximumPermissibleCargoDensity.GetModifiedValue() && openRatio.FillingRatio.GetModifiedValue() < intermediateCompartmentInformation.PartialFillingLimit.GetModifiedValue())
                    {
                        // The high-density branch is taken when the maximum permissible cargo
                        // density is above CGD.sm_seaDensity and this level's filling ratio is
                        // below the partial filling limit. Example: if the density test holds and
                        // the limit is 0.7, a filling ratio of 0.3 takes the branch and 0.8 does
                        // not.
                        var moreCaseBulk = DataAttribute<double>.NewDataAttribute();
                        moreCaseBulk.ModifyValue(openRatio.HighDensityFslh);
                        moreCaseBulk.Description = "Coefficient, fslh";
                        var fslhAlt = moreCaseBulk;
                        // Density node for the high-density case, with the maximum permissible
                        // cargo density attached beneath it.
                        restrictedMaximumPartialFilling = DataAttribute<double>.NewDataAttribute(CGD.sm_seaDensity, "Liquid density, Rho_slh", "t/m3");
                        if (restrictedMaximumPartialFilling.CalculationCheckPoints == null)
                        {
                            restrictedMaximumPartialFilling.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(intermediateCompartmentInformation.MaximumPermissibleCargoDensity.GetModifiedValue(), "Maximum permissible high liquid cargo density,ρpart", "t/m3"), "1-4-6/Symbols", "");
                        }
                        openRatio.LongitudinalSloshingPressureHighDensity.Description = "Sloshing Pressure due to longitudinal motion  with a partial filling of  cargo tank with a high liquid density";
                        openRatio.TransverseSloshingPressureHighDensity.Description = "Sloshing Pressure due to transverse motion  with a partial filling of  cargo tank with a high liquid density";
                        // The high-density longitudinal pressure is listed under the per-level
                        // maximum only in this branch.
                        slashRatio.AddCalculationCheckPoint(openRatio.LongitudinalSloshingPressureHighDensity, "1-4-6/6.1.3", "");
                        if (fslhAlt.CalculationCheckPoints == null)
                        {
                            fslhAlt.AddCalculationCheckPoint(openRatio.FillingRatio, "1-4-6/6.3.3", "");
                            fslhAlt.AddCalculationCheckPoint(intermediateCompartmentInformation.FillingLevelCoefficient, "1-4-6/Symbols", "");
                        }
                        // Inputs of the high-density longitudinal and transverse pressures are
                        // attached only while their lists are null, because these OpenRatio values
                        // stay between calls.
                        if (openRatio.LongitudinalSloshingPressureHighDensity.CalculationCheckPoints == null)
                        {
                            openRatio.LongitudinalSloshingPressureHighDensity.AddCalculationCheckPoint(restrictedMaximumPartialFilling, "1-4-6/Symbols", "");
                            openRatio.LongitudinalSloshingPressureHighDensity.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                            openRatio.LongitudinalSloshingPressureHighDensity.AddCalculationCheckPoint(openRatio.SloshingLength, "1-4-6/6.3.2", "");
                            openRatio.LongitudinalSloshingPressureHighDensity.AddCalculationCheckPoint(fslhAlt, "1-4-6/6.3.3", "");
                            openRatio.LongitudinalSloshingPressureHighDensity.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(principleParticularsModel.RuleLength.GetModifiedValue(), "Length of the ship, L", "m"), "1-1-4/Table 2", "");
                        }
                        if (openRatio.TransverseSloshingPressureHighDensity.CalculationCheckPoints == null)
                        {
                            openRatio.TransverseSloshingPressureHighDensity.AddCalculationCheckPoint(restrictedMaximumPartialFilling, "1-4-6/Symbols", "");
                            openRatio.TransverseSloshingPressureHighDensity.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                            openRatio.TransverseSloshingPressureHighDensity.AddCalculationCheckPoint(openRatio.SloshingBreadth, "1-4-6/6.3.2", "");
                            openRatio.TransverseSloshingPressureHighDensity.AddCalculationCheckPoint(fslhAlt, "1-4-6/6.3.3", "");
                            openRatio.TransverseSloshingPressureHighDensity.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(principleParticularsModel.MouldedBreadth.GetModifiedValue(), "breadth of the ship, B", "m"), "1-1-4/Table 2", "");
                            openRatio.TransverseSloshingPressureHighDensity.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(openRatio.MetacentricHeight.GetModifiedValue(), "Metacentric height, GM", "m"), "1-4-3/2.1.1", "");
                        }
                    }
                    // The density node gets the liquid density as its child once.
                    if (rhoLiquidPartialFilling.CalculationCheckPoints == null)
                    {
                        rhoLiquidPartialFilling.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(CGD.sm_seaDensity, "Density of the lquid,Rho_L", "t/m3"), "1-4-6/Symbols", "");
                    }
                    // pslModifiedHeight lists density, gravity, sloshing length, fslh and rule
                    // length as its inputs.
                    if (pslModifiedHeight.CalculationCheckPoints == null)
                    {
                        pslModifiedHeight.AddCalculationCheckPoint(rhoLiquidPartialFilling, "1-4-6/Symbols", "");
                        pslModifiedHeight.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                        pslModifiedHeight.AddCalculationCheckPoint(openRatio.SloshingLength, "1-4-6/6.3.2", "");
                        pslModifiedHeight.AddCalculationCheckPoint(fslh, "1-4-6/6.3.3", "");
                        pslModifiedHeight.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(principleParticularsModel.RuleLength.GetModifiedValue(), "Length of the ship, L", "m"), "1-1-4/Table 2", "");
                    }

                    // Sloshing length and length between wash bulkheads belong to the OpenRatio,
                    // which stays between calls, so their inputs are attached only on first use.
                    if (openRatio.SloshingLength.CalculationCheckPoints == null)
                    {
                        openRatio.SloshingLength.AddCalculationCheckPoint(compInfo.TankLength, "1-4-6/6.3.2", "");
                        openRatio.SloshingLength.AddCalculationCheckPoint(openRatio.WashBulkheadOpeningRatio, "1-4-6/6.3.2", "");
                        openRatio.SloshingLength.AddCalculationCheckPoint(openRatio.WashBulkheadHeight, "1-4-6/6.3.2", "");
                        openRatio.SloshingLength.AddCalculationCheckPoint(openRatio.LengthBetweenWashBulkheads, "1-4-6/6.3.2", "");
                        openRatio.SloshingLength.AddCalculationCheckPoint(openRatio.WashBulkheadDistance, "1-4-6/6.3.2", "");
                    }
                    if (openRatio.LengthBetweenWashBulkheads.CalculationCheckPoints == null)
                    {
                        openRatio.LengthBetweenWashBulkheads.AddCalculationCheckPoint(compInfo.TankLength, "1-4-6/6.3.2", "");
                        openRatio.LengthBetweenWashBulkheads.AddCalculationCheckPoint(compInfo.NumberOfTransverseWashBulkheads, "1-4-6/6.3.2", "");
                    }
                    //Max Condition
                    var maxValue = DataAttribute<double>.NewDataAttribute();
                    // The transverse value for each level is the larger of the normal and
                    // high-density results. Unlike the longitudinal side, both raw values are
                    // always listed under it, whether or not the high-density branch ran.
                    maxValue.ModifyValue(Math.Max(openRatio.TransverseSloshingPressure.GetModifiedValue(), openRatio.TransverseSloshingPressureHighDensity.GetModifiedValue()));
                    maxValue.Description = " Sloshing pressure, Pslh-t at filling level " + count.ToString();
                    maxValue.UnitName = "kN/m2";
                    var maxSlashValue = maxValue;
                    intermediateCompartmentInformation.TransverseSloshingPressure.AddCalculationCheckPoint(maxSlashValue, "1-4-6/6.3.1", "");
                    maxSlashValue.AddCalculationCheckPoint(openRatio.TransverseSloshingPressure, "", "");
                    maxSlashValue.AddCalculationCheckPoint(openRatio.TransverseSloshingPressureHighDensity, "", "");

                    //Inner condition Trans
                    openRatio.TransverseSloshingPressure.Description = "Sloshing Pressure due to transverse motion with unrestricted filling height of cargo tank";
                    // New density and fslh nodes are made for the transverse side, so the
                    // longitudinal nodes keep their own children.
                    rhoLiquidPartialFilling = DataAttribute<double>.NewDataAttribute(CGD.sm_seaDensity, "Liquid density, Rho_slh", "t/m3");
                    fslh = DataAttribute<double>.NewDataAttribute(openRatio.FslhValue, "Coefficient, fslh", "-");
                    if (fslh.CalculationCheckPoints == null)
                    {
                        fslh.AddCalculationCheckPoint(openRatio.FillingRatio, "1-4-6/6.3.3", "");
                        fslh.AddCalculationCheckPoint(intermediateCompartmentInformation.FillingLevelCoefficient, "1-4-6/Symbols", "");
                    }
                    if (rhoLiquidPartialFilling.CalculationCheckPoints == null)
                    {
                        rhoLiquidPartialFilling.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(CGD.sm_seaDensity, "Density of the lquid,Rho_L", "t/m3"), "1-4-6/Symbols", "");
                    }
                    // Transverse inputs are attached once: density, gravity, fslh, sloshing
                    // breadth, ship breadth and metacentric height.
                    if (openRatio.TransverseSloshingPressure.CalculationCheckPoints == null)
                    {
                        openRatio.TransverseSloshingPressure.AddCalculationCheckPoint(rhoLiquidPartialFilling, "1-4-6/Symbols", "");
                        openRatio.TransverseSloshingPressure.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1", "");
                        openRatio.TransverseSloshingPressure.AddCalculationCheckPoint(fslh, "1-4-6/6.3.3", "");
                        openRatio.TransverseSloshingPressure.AddCalculationCheckPoint(openRatio.SloshingBreadth, "1-4-6/6.4.2", "");
                        openRatio.TransverseSloshingPressure.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(principleParticularsModel.MouldedBreadth.GetModifiedValue(), "breadth of the ship, B", "m"), "1-1-4/Table 2", "");
                        openRatio.TransverseSloshingPressure.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(openRatio.MetacentricHeight.GetModifiedValue(), "Metacentric height, GM", "m"), "1-4-3/2.1.1", "");
                    }

                    // Sloshing breadth and breadth between wash bulkheads get their inputs once.
                    // These come from the wash bulkhead count, opening ratio, filling level
                    // breadth and tank breadth.
                    if (openRatio.SloshingBreadth.CalculationCheckPoints == null)
                    {
                        openRatio.SloshingBreadth.AddCalculationCheckPoint(compInfo.NumberOfLongitudinalWashBulkheads, "1-4-6/6.4.2", "");
                        openRatio.SloshingBreadth.AddCalculationCheckPoint(openRatio.LongitudinalWashOpeningRatio, "1-4-6/6.4.2", "");
                        openRatio.SloshingBreadth.AddCalculationCheckPoint(openRatio.Bslh, "1-4-6/6.4.2", "");
                        openRatio.SloshingBreadth.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(compInfo.NumberOfLongitudinalWashBulkheads.GetModifiedValue(), "Number of longitudinal wash bulkheads, n_wl", "-"), "1-4-6/6.4.2", "");
                        openRatio.SloshingBreadth.AddCalculationCheckPoint(DataAttribute<double>.NewDataAttribute(openRatio.FillingLevelBreadth.GetModifiedValue(), "breadth of the filling level, b_tkh", "m"), "1-4-6/6.4.2", "");
                        openRatio.SloshingBreadth.AddCalculationCheckPoint(openRatio.BreadthBetweenWashBulkheads, "1-4-6/6.4.2", "");
                    }
                    if (openRatio.BreadthBetweenWashBulkheads.CalculationCheckPoints == null)
                    {
                        openRatio.BreadthBetweenWashBulkheads.AddCalculationCheckPoint(compInfo.NumberOfLongitudinalWashBulkheads, "1-4-6/6.4.2", "");
                        openRatio.BreadthBetweenWashBulkheads.AddCalculationCheckPoint(compInfo.TankBreadth, "1-4-6/6.4.2", "");
                    }
                    // Moves on to the next filling level label.
                    count++;

                }
            }
            catch (Exception ex)
            {
                // Logged as a Level1 event. The exception is not rethrown, so Calculate carries
                // on.
                CommonLogger.LogMessage("Stiffener compartment tree formation error", ex, EnumCategory.Event, EnumPriority.Level1);
            }
        }

        /// <summary>
        /// Signature of the decision-table entries: it reads a cargo type from a rule define.
        /// </summary>
        private delegate CargoType cargoTypedelegate(CHRuleDefine chRuleDefine);

        #endregion
    }
}
