/*
 * Runs the local scantling checks for one stiffener under one load set, and records every result
 * on the LocalScantling object rather than returning it. The constructor stores the hull girder
 * loads, load set, stiffener, compartment, scantling and intermediate stiffener values in
 * properties. Calculate reads them in a fixed order: it settles the symmetry flag, computes the
 * required section modulus, and runs the plate checks. Hatch coaming strakes get an extra check.
 * Calculate then logs both yield stresses and adds report entries.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;
using Csrs.RuleEngine;
using Csrs.StiffenerLibrary;
using System;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Calculate dereferences the load set, loads, stiffener, attached panel, scantling and
    /// intermediate stiffener directly, so each must be set before it is called.
    /// </summary>
    public class LocalScantlingStiffenerCalculator : ADataModelRuleCalculator, ILocalScantlingCalculator
    {
        /// <summary>
        /// Calculate indexes VerticalBendingMoments and MaxVerticalBendingMomentsTotal by the
        /// current load set id, so both need an entry for that id.
        /// </summary>
        public HullGirderLoads m_hGLoads;
        public LoadSet m_currentLoadSet;
        private StiffenerProperty m_currentStiffener;
        private CompartmentInformation m_currentCompartment;
        private LocalScantling m_currentLocalScantling;


        /// <summary>
        /// LocalScantlingStiffenerCalculator constructor
        /// </summary>
        public LocalScantlingStiffenerCalculator(HullGirderLoads hgLoads, LoadSet loadSet, StiffenerProperty stiffener
            , CompartmentInformation compartment, LocalScantling localScantling, StiffenerIntermediate stiffIntermediate)
        {
            HGLoads = hgLoads;
            CurrentLoadSet = loadSet;
            CurrentStiffener = stiffener;
            CurrentCompartment = compartment;
            CurrentLocalScantling = localScantling;
            IntermediateStiffener = stiffIntermediate;
        }

        /// <summary>
        /// Access to HullGirderLoads
        /// </summary>
        public HullGirderLoads HGLoads { get => m_hGLoads; set => m_hGLoads = value; }

        /// <summary>
        /// Access to LoadSet
        /// </summary>
        public LoadSet CurrentLoadSet { get => m_currentLoadSet; set => m_currentLoadSet = value; }

        /// <summary>
        /// Access to Current StiffenerProperty
        /// </summary>
        public StiffenerProperty CurrentStiffener { get => m_currentStiffener; set => m_currentStiffener = value; }

        /// <summary>
        /// Access to Current CompartmentInformation
        /// </summary>
        public CompartmentInformation CurrentCompartment { get => m_currentCompartment; set => m_currentCompartment = value; }
        /// <summary>
        /// Access to Current Scantling
        /// </summary>
        public LocalScantling CurrentLocalScantling { get => m_currentLocalScantling; set => m_currentLocalScantling = value; }
        /// <summary>
        /// Gets or sets intermediate stiffeners
        /// </summary>
        public StiffenerIntermediate IntermediateStiffener { get => m_intermediateStiffener; set => m_intermediateStiffener = value; }

        /// <summary>
        /// Backing field for IntermediateStiffener, which supplies the shear area, section modulus
        /// and web thickness.
        /// </summary>
        private StiffenerIntermediate m_intermediateStiffener;

        public override void Calculate(IntermediateLocalScantling intermediateLocalScantling)
        {
            MaterialModel mm = CurrentStiffener.GetCriteriaMaterial();
            
            bool isSymmetric = CurrentStiffener.IsSymmetric;
            
            // Only load cases 1 to 5, 18 and 19 can flip the flag, and only when the absolute
            // vertical bending moment exceeds the absolute maximum total. For example, a symmetric
            // stiffener with a moment of -900 against a maximum of 800 gives 900 > 800, so false
            // is passed on. All other load sets keep the stiffener's own flag.
            if ((CurrentLoadSet.Id == EnumLoadSetId.Loadcase1 ||
                 CurrentLoadSet.Id == EnumLoadSetId.Loadcase2 ||
                 CurrentLoadSet.Id == EnumLoadSetId.Loadcase3 ||
                 CurrentLoadSet.Id == EnumLoadSetId.Loadcase4 ||
                 CurrentLoadSet.Id == EnumLoadSetId.Loadcase5 ||
                 CurrentLoadSet.Id == EnumLoadSetId.Loadcase18 ||
                 CurrentLoadSet.Id == EnumLoadSetId.Loadcase19)

                && (Math.Abs(HGLoads.VerticalBendingMoments[CurrentLoadSet.Id]) > Math.Abs(HGLoads.MaxVerticalBendingMomentsTotal[CurrentLoadSet.Id])))
            {
                isSymmetric = !isSymmetric;
            }

            // This must follow the symmetry decision, because the possibly inverted flag is what
            // reaches the section modulus calculation.
            CurrentLocalScantling.ComputeRequiredSectionModulus(isSymmetric
                                                              , IntermediateStiffener.ShearArea
                                                              , IntermediateStiffener.SectionModulus
                                                              , mm.YieldStress);

            // Check a uses the panel's gross thickness and material factor, while check e below
            // uses its net thickness and yield stress. Both checks take the internal pressure, the
            // external pressure and the load set id.
            CurrentLocalScantling.Check2_1_5_6_1_1_a(CurrentLoadSet.InternalPressure,
                CurrentStiffener.GetPanelAttached().LongitudinalStiffenerSpacing, CurrentStiffener.GetPanelAttached().GrossThickness,
                mm.MaterialFactor, CurrentLoadSet.Id, CurrentLoadSet.ExternalPressure);

            CurrentLocalScantling.Check2_1_5_6_1_1_e(CurrentLoadSet.InternalPressure,
                CurrentStiffener.GetPanelAttached().LongitudinalStiffenerSpacing, mm.YieldStress,
                CurrentStiffener.GetPanelAttached().NetThickness, CurrentLoadSet.Id, CurrentLoadSet.ExternalPressure);

            // Only stiffeners on a hatch coaming strake get the extra check and the pressure
            // table.
            if (CurrentStiffener.Strake.StrakeType == StrakeTypes.HatchCoaming)
            {
                CurrentLocalScantling.Check2_1_5_6_3_2(CurrentStiffener.GetPanelAttached().LongitudinalStiffenerSpacing,
                    CurrentStiffener.SpanLength, mm.YieldStress);

                // A null Items collection marks the table as not yet filled. The entries are
                // therefore added only once per scantling object, and later calls with other load
                // sets do not repeat them. These values are report entries only and are not passed
                // to Check2_1_5_6_3_2.
                if (CurrentLocalScantling.PressureInfo.Items == null)
                {
                    CurrentLocalScantling.PressureInfo.Add(((double)220).AppendUnit("Pressure acting on the hatch coaming, Pc", "kN/m2"), "2-1-5/Symbols", "");
                    CurrentLocalScantling.PressureInfo.Add((mm.YieldStress).AppendUnit("Specified minimum yield stress for plate, R_eH", "N/mm2"), "1-1-4/Table 3", "");
                    CurrentLocalScantling.PressureInfo.Add((CurrentStiffener.GetPanelAttached().LongitudinalStiffenerSpacing).AppendUnit("Stiffener spacing,s", "mm"), "2-1-5/6.3.1", "");
                    CurrentLocalScantling.PressureInfo.Add((CurrentStiffener.SpanLength).AppendUnit("Length of stiffener,l", "m"), "1-1-4/Table 1", "");
                    CurrentLocalScantling.PressureInfo.Add(((double)16).AppendUnit("Coefficient, fbc", "-"), "2-1-5/6.3.2", "");
                    CurrentLocalScantling.PressureInfo.Add(((double)1.16).AppendUnit("Ratio of the plastic section modulus to the elastic section modulus of the stiffeners with an attached plate breadth, Cp", "-"), "2-1-5/6.3.2", "");
                }
            }

            // Logs the stiffener and plate yield stresses that the next comparison uses.
            Logger.Write($" MinYieldStressCriteria :: Reh_s : {mm.YieldStress}, Reh_p : {CurrentStiffener.GetPanelAttached().GetCriteriaMaterial().YieldStress} \r\n", EnumCategory.General, EnumPriority.Normal);
            // Minimum Yield Stress
            if (mm.YieldStress > 1.35 * CurrentStiffener.GetPanelAttached().GetCriteriaMaterial().YieldStress)
            {
                // Runs when the stiffener yield stress exceeds 1.35 times the plate yield stress.
                // For example, 355 against 235 gives a limit of 317.25, so the text is inserted,
                // while 315 against 235 inserts nothing.
                CurrentLocalScantling.CalculationDescriptionInsertRichText(CurrentStiffener.GetPanelAttached().GetCriteriaMaterial().YieldStress
                    , IntermediateStiffener.WebThickness
                    , CurrentStiffener.GetPanelAttached().EffectiveBreadth
                    , CurrentStiffener.GetPanelAttached().Thickness);
            }

            // The same null guard as the pressure table, so the web angle entry is added only on
            // the first call.
            if (CurrentLocalScantling.GeometryInfo.Items == null)
            {
                CurrentLocalScantling.GeometryInfo.Add((m_currentStiffener.WebAngle).AppendUnit("Angle, PHI_w", "deg"), "1-3-7/1.4.3", "");
            }
        }
    }
}
