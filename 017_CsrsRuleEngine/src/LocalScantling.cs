using System;
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Class used to calculate the scantlings for each load set, structure type and strake
    /// </summary>
    public abstract class LocalScantling
    {
        /// <summary>The load point the pressure calculators added to the scantling work at.</summary>
        public IntermediatePressure Calculation { get; } = new IntermediatePressure();
        /// <summary>The pressure and geometry parameters the stiffener calculator records for the report, and its description text.</summary>
        public ReportParameters PressureInfo { get; } = new ReportParameters();
        public ReportParameters GeometryInfo { get; } = new ReportParameters();
        public string CalculationDescription { get; set; }

        #region Constructor

        /// <summary>
        /// Constructor
        /// </summary>
        public LocalScantling()
        {
            // The intermediate must be created first. Every property below reads and writes
            // through it, so any assignment before this line would dereference a null reference.
            LocalScantlingIntermediate = new IntermediateLocalScantling();

            // Lines 29, 30, 49, 51, 55 and 58 replace the attribute objects held by the
            // intermediate with new ones that carry a description and unit. The other lines only
            // reset the Value of whatever object the intermediate already holds.
            this.PerBendingStressCoeffMax = new DataAttribute<double>(0.0, "Maximum permissible bending stress coefficient, Ca_max", "-");
            this.PerBendingStressCoeffMaxSloshing = new DataAttribute<double>(0.0, "Maximum permissible bending stress coefficient, Ca_max", "-");

            // These resets write through to the intermediate, so they rely on line 27 having run.
            // Any code already holding one of these attribute objects sees the new zero value,
            // because the object is kept and only its Value changes.
            this.Alpha.Value = 0;
            this.Fw.Value = 0;
            this.Hw.Value = 0;
            this.Hfctr.Value = 0;
            this.Bfctr.Value = 0;
            // Beta is the only default here that is not zero. A rule set that does not override it
            // works with 0.8.
            this.Beta.Value = 0.8;
            this.K3.Value = 0;
            this.SloshingAlpha.Value = 0;
            this.SloshingBeta.Value = 0;
            this.MinWebThickness.Value = 0;
            this.WebThicknessSlenderness.Value = 0;
            this.FlangeThicknessSlenderness.Value = 0;
            this.NetFlangeBreadth.Value = 0;
            this.NetFlangeThickness.Value = 0;
            this.NetCrossSectionalAreaFlange.Value = 0;
            this.PerShearStressCoeff.Value = 0;

            // This replaces the attribute object rather than resetting its Value. A reference
            // taken to the previous PerBendingStressCoeff object before this line no longer tracks
            // the class.
            this.PerBendingStressCoeff = new DataAttribute<double>(0.0, "Permisible bending stress coefficient, Ca", "-");
            this.SigmaHgSloshing.Value = 0;
            // NetThickness is replaced here. The default calculation methods below then only write
            // its Value, so they keep this object.
            this.NetThickness = new DataAttribute<double>(0, "Required net thickness of the load case", "mm");
            this.SectionModulus.Value = 0;
            this.SectionModulus_HatchCoaming.Value = 0;
            this.SectionModulusSloshing.Value = 0;
            this.ImpactThickness = new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");
            this.ImpactPressure.Value = 0;
            this.ReqPlasticModulusImpact.Value = 0;
            this.MomentInertiaReq = new DataAttribute<double>(0.0, "Minimum stiffener moment of inertia(Stiffener & Proportions),I_st", "cm4");
            this.OffPlasticSectionModulus.Value = 0;
        }
        #endregion

        #region Abstract Methods
        /// <summary>
        /// Initialises all rule based properties
        /// </summary>
        public abstract void InitDecTable();

        /// <summary>
        /// Calculate Load Set Dependent Property values - using strategy pattern
        /// </summary>
        /// <param name="structureType">Struture Type</param>
        /// <param name="loadSet">Load Set</param>
        public abstract void CalculateLoadSetDependents(IStructureType structureType, LoadSet loadSet);
        #endregion

        #region Properties
        /// <summary>
        /// This is the single store for every result property of the class. Assigning a different
        /// intermediate switches all of them at once, which lets one calculator object fill
        /// separate result sets per load set, structure type and strake.
        /// </summary>
        public IntermediateLocalScantling LocalScantlingIntermediate { get; set; }
        /// <summary>
        /// Each property setter replaces the attribute object inside the intermediate. It does not
        /// copy a value, so both this class and the intermediate then refer to the assigned
        /// instance.
        /// </summary>
        public DataAttribute<double> Alpha { get { return LocalScantlingIntermediate.Alpha; } set { LocalScantlingIntermediate.Alpha = value; } }
        public DataAttribute<double> Beta { get { return LocalScantlingIntermediate.Beta; } set { LocalScantlingIntermediate.Beta = value; } }
        public DataAttribute<double> Fw { get { return LocalScantlingIntermediate.Fw; } set { LocalScantlingIntermediate.Fw = value; } }
        public DataAttribute<double> Hw { get { return LocalScantlingIntermediate.Hw; } set { LocalScantlingIntermediate.Hw = value; } }
        public DataAttribute<double> K3 { get { return LocalScantlingIntermediate.K3; } set { LocalScantlingIntermediate.K3 = value; } }
        public DataAttribute<double> Hfctr { get { return LocalScantlingIntermediate.Hfctr; } set { LocalScantlingIntermediate.Hfctr = value; } }
        public DataAttribute<double> Bfctr { get { return LocalScantlingIntermediate.Bfctr; } set { LocalScantlingIntermediate.Bfctr = value; } }
        /// <summary>The sloshing value of the adjacent compartment, as the stiffener's sloshing tree lists it.</summary>
        public DataAttribute<double> SloshingAdjancentValue { get; set; } = new DataAttribute<double>(0, "Sloshing pressure of the adjacent compartment", "kN/m2");
        public DataAttribute<double> SigmaHgSloshing { get { return LocalScantlingIntermediate.SigmaHgSloshing; } set { LocalScantlingIntermediate.SigmaHgSloshing = value; } }
        public DataAttribute<double> ImpactPressure { get { return LocalScantlingIntermediate.ImpactPressure; } set { LocalScantlingIntermediate.ImpactPressure = value; } }
        public DataAttribute<double> PerShearStressCoeff { get { return LocalScantlingIntermediate.PerShearStressCoeff; } set { LocalScantlingIntermediate.PerShearStressCoeff = value; } }
        public DataAttribute<double> PerBendingStressCoeffMax { get { return LocalScantlingIntermediate.PerBendingStressCoeffMax; } set { LocalScantlingIntermediate.PerBendingStressCoeffMax = value; } }
        public DataAttribute<double> SloshingAlpha { get { return LocalScantlingIntermediate.SloshingAlpha; } set { LocalScantlingIntermediate.SloshingAlpha = value; } }
        public DataAttribute<double> SloshingBeta { get { return LocalScantlingIntermediate.SloshingBeta; } set { LocalScantlingIntermediate.SloshingBeta = value; } }
        public DataAttribute<double> PerBendingStressCoeffMaxSloshing { get { return LocalScantlingIntermediate.PerBendingStressCoeffMaxSloshing; } set { LocalScantlingIntermediate.PerBendingStressCoeffMaxSloshing = value; } }
        /// <summary>
        /// Si, Tslh, PerBendingStressCoeffSloshing, NetShearThickness_Tshrn50,
        /// MinYieldStressCriteria and NetShearThickness_Slamming are not reset by the constructor.
        /// They hold whatever the new intermediate provides.
        /// </summary>
        public DataAttribute<double> Si { get { return LocalScantlingIntermediate.Si; } set { LocalScantlingIntermediate.Si = value; } }
        public DataAttribute<double> PerBendingStressCoeff { get { return LocalScantlingIntermediate.PerBendingStressCoeff; } set { LocalScantlingIntermediate.PerBendingStressCoeff = value; } }
        public DataAttribute<double> PerBendingStressCoeffSloshing { get { return LocalScantlingIntermediate.PerBendingStressCoeffSloshing; } set { LocalScantlingIntermediate.PerBendingStressCoeffSloshing = value; } }
        public DataAttribute<double> NetFlangeBreadth { get { return LocalScantlingIntermediate.NetFlangeBreadth; } set { LocalScantlingIntermediate.NetFlangeBreadth = value; } }
        public DataAttribute<double> NetFlangeThickness { get { return LocalScantlingIntermediate.NetFlangeThickness; } set { LocalScantlingIntermediate.NetFlangeThickness = value; } }
        public DataAttribute<double> NetThickness { get { return LocalScantlingIntermediate.NetThickness; } set { LocalScantlingIntermediate.NetThickness = value; } }
        public DataAttribute<double> Tslh { get { return LocalScantlingIntermediate.SloshingThickness; } set { LocalScantlingIntermediate.SloshingThickness = value; } }
        public DataAttribute<double> SectionModulusSloshing { get { return LocalScantlingIntermediate.SectionModulusSloshing; } set { LocalScantlingIntermediate.SectionModulusSloshing = value; } }
        public DataAttribute<double> MinWebThickness { get { return LocalScantlingIntermediate.MinWebThickness; } set { LocalScantlingIntermediate.MinWebThickness = value; } }
        public DataAttribute<double> WebThicknessSlenderness { get { return LocalScantlingIntermediate.WebThicknessSlenderness; } set { LocalScantlingIntermediate.WebThicknessSlenderness = value; } }
        public DataAttribute<double> FlangeThicknessSlenderness { get { return LocalScantlingIntermediate.FlangeThicknessSlenderness; } set { LocalScantlingIntermediate.FlangeThicknessSlenderness = value; } }
        public DataAttribute<double> SectionModulus { get { return LocalScantlingIntermediate.SectionModulus; } set { LocalScantlingIntermediate.SectionModulus = value; } }
        public DataAttribute<double> SectionModulus_HatchCoaming { get { return LocalScantlingIntermediate.SectionModulus_HatchCoaming; } set { LocalScantlingIntermediate.SectionModulus_HatchCoaming = value; } }
        public DataAttribute<double> ReqPlasticModulusImpact { get { return LocalScantlingIntermediate.ReqPlasticModulusImpact; } set { LocalScantlingIntermediate.ReqPlasticModulusImpact = value; } }
        public DataAttribute<double> OffPlasticSectionModulus { get { return LocalScantlingIntermediate.OfferedPlasticSectionModulus; } set { LocalScantlingIntermediate.OfferedPlasticSectionModulus = value; } }
        public DataAttribute<double> ImpactThickness { get { return LocalScantlingIntermediate.ThicknessImpactPressure; } set { LocalScantlingIntermediate.ThicknessImpactPressure = value; } }
        public DataAttribute<double> MomentInertiaReq { get { return LocalScantlingIntermediate.MomentInertiaReq; } set { LocalScantlingIntermediate.MomentInertiaReq = value; } }
        public DataAttribute<double> NetCrossSectionalAreaFlange { get { return LocalScantlingIntermediate.NetCrossSectionalAreaFlange; } set { LocalScantlingIntermediate.NetCrossSectionalAreaFlange = value; } }
        public DataAttribute<double> NetShearThickness_Tshrn50 { get { return LocalScantlingIntermediate.NetShearThickness_Tshrn50; } set { LocalScantlingIntermediate.NetShearThickness_Tshrn50 = value; } }
        public DataAttribute<double> MinYieldStressCriteria { get { return LocalScantlingIntermediate.MinYieldStress; } set { LocalScantlingIntermediate.MinYieldStress = value; } }
        public DataAttribute<double> NetShearThickness_Slamming { get { return LocalScantlingIntermediate.NetShearThickness_Slamming; } set { LocalScantlingIntermediate.NetShearThickness_Slamming = value; } }

        #endregion

        #region Methods
        /// <summary>
        /// Calculates the various scantling 
        /// </summary>
        /// <param name="structureType">Object containing the proeprties for Structurtal models</param>
        public virtual void Calculate(IStructureType structureType)
        {
        }

        /// <summary>
        /// Calculates the various scantling 
        /// </summary>
        /// <param name="structureType">Object containing the proeprties for Structurtal models</param>
        public virtual void Calculate(IStructureType structureType, double tpOff)
        {
        }

        /// <summary>
        /// Calculates the permissible bending stress coefficient
        /// </summary>
        /// <param name="reh">Correced yeild</param>
        public virtual void Cacalc(double sigmaHg,double reh)
        {
        }

        /// <summary>
        /// Calculates the permissible bending stress coefficient for sloshing
        /// </summary>
        /// <param name="reh">Correced yeild</param>
        public virtual void CacalcSloshing(double sigmaHgSloshing, double reh)
        {
        }

        /// <summary>
        /// Calculates the permissible shear stress coefficient
        /// </summary>
        /// <param name="reh">Correced yeild</param>
        public virtual void Cscalc(bool isStiffenerSide,double sigmaHgHog, double sigmaHgSag, double reh)
        {
        }

        /// <summary>
        /// Calculates the permissible shear stress coefficient for sloshing
        /// </summary>
        /// <param name="reh">Correced yeild</param>
        public virtual void CsCalcSloshing(double sigmaHgSloshing, double reh)
        {
        }

        /// <summary>
        /// Calculates the net thickness
        /// </summary>
        /// <param name="reh">Correced yeild</param>
        public virtual void NetThicknessCalc(double p, double s, double reh)
        {
            // Resetting to zero rather than leaving the value means a rule set without its own
            // formula reports no required thickness. A value from an earlier load set is not left
            // behind.
            this.NetThickness.Value = 0;
        }

        /// <summary>
        /// Calculates the net thickness for steel coil loading
        /// </summary>
        /// <param name="reh">Correced yeild</param>
        public virtual void NetThicknessSteelCoil(EnumLoadSetId loadSetId,StrakeTypes strakeType,StiffenerPlatingTypes stifferPlatingType,double s, double reh,int sectionID,double staticForce,double totalForce, HullGirderLoads hgloads)
        {
            // Same zero reset as the plain net thickness. The steel coil check shares the
            // NetThickness result with the other thickness checks.
            this.NetThickness.Value = 0;
        }

        /// <summary>
        /// Calculates the MinThickness for each structure properties
        /// </summary>
        /// <param name="shipType">ShipType</param>
        /// <param name="attachedcomp">attachedComparment</param>
        /// <param name="strakeList">Struct model</param>
        /// <param name="region">Enum compartmentregion</param>
        /// <param name="l">length</param>
        /// <param name="s">Spacing</param>
        public virtual DataAttribute<double> MinThickness(ShipType shipType, List<CompartmentInformation> attachedcomp, StrakeModel strakeList, List<EnumCompartmentRegion> region,
                                                          double l, double s)
        {
            // A new attribute is returned on each call and is not stored in the intermediate. A
            // caller that needs the value later has to keep it.
            DataAttribute<double> minthick = new DataAttribute<double>(0);
            return minthick;
        }

        /// <summary>
        /// Calculates the sloshing thickness for various load sets
        /// </summary>
        /// <param name="straketype">Strake Type</param>
        /// <param name="reh">Correced yeild</param>
        public virtual double SloshingThickness(FrameType frame, BulkheadType bulkheadtype, CompartmentInformation compartment,
                                                StrakeTypes straketype, EnumLoadingCondition loadCondition,int sectionID,
                                                double s,double reh,Point3D lcp,out double pslhLgnMax, out double pslhTMax,
                                                out double hmax,out double minimumSloshingPressure, out bool isRhoL,out bool isRhoT,
                                                out double hPart,out double rhoPart,out double pslhEffective)
        {
            // C# requires every out parameter to be assigned before returning. The default reports
            // zero pressures and heights, false for both density flags, and a required thickness
            // of zero.
            pslhLgnMax = 0;
            pslhTMax = 0;
            hmax = 0;
            minimumSloshingPressure = 0;
            isRhoL = false;
            isRhoT = false;
            hPart = 0;
            rhoPart = 0;
            pslhEffective = 0;

            return 0;
        }
        /// <summary>
        /// Calculates the impact thickness for various load sets
        /// </summary>
        /// <param name="reh">Correced yeild</param>
        public virtual double ImpactThicknessCalc(EPPModel epp, double reh,int sectionid) //REQ-BF-TI
        {
            // Zero means no slamming impact thickness is required unless a rule set overrides
            // this.
            return 0;
        }

        /// <summary>
        /// Calculates the slenderness thickness for various load sets
        /// </summary>
        /// <param name="straketype">Strake Type</param>
        /// <param name="contenttypes">Content Type</param>
        /// <param name="b">length</param>
        /// <param name="reh">Correced yeild</param>
        public virtual double SlendernessThicknessCalc(StrakeTypes straketype, List<ContentType> contenttypes, double b, double reh, out double c)
        {
            // The out coefficient c must be assigned. The default gives zero for both c and the
            // returned thickness.
            c = 0;
            return 0;
        }

        /// <summary>
        /// Calculates the Grab and Net Thickness.
        /// </summary>
        /// <param name="strakeType">Strake Type</param>
        /// <returns></returns>
        public virtual double GrabNetThickness(StrakeTypes strakeType, double zMin_EPP, double zEPP_INB, double s, double k)
        {
            // The default requires no grab thickness. The result is only returned; it is not
            // stored in a property.
            return 0;
        }

        /// <summary>
        /// Calculates the net shear thickness of girders.
        /// </summary>
        public virtual void NetShearThicknessTshrn50_Griders_BC(StrakeModel currentStrake, int sectionID, double p, double s, double d0, double d1, LoadType loadType, double theta_OpeningDepth, bool isReinforcedOpening, double s1, double a)
        {
            // The result is written to NetShearThickness_Tshrn50 rather than returned. This
            // overload and the following one share that slot, so whichever runs last wins.
            this.NetShearThickness_Tshrn50.Value = 0;
        }

        /// <summary>
        /// Calculates the net shear thickness of girders.
        /// </summary>
        public virtual void NetShearThicknessTshrn50_Griders_NBC(int sectionID, StrakeModel strakeModel, LoadType loadType, double d0, double d1, double P, double s)
        {
            // This overload shares the NetShearThickness_Tshrn50 slot with the overload above.
            this.NetShearThickness_Tshrn50.Value = 0;
        }

        /// <summary>
        /// Calculates the net shear thickness due to slamming.
        /// </summary>
        /// <returns></returns>
        public virtual double NetShearThicknessTshrn50_Slamming(SectionModel section, StrakeModel sm, int compartmentId, DataAttribute<double> NetShearThickness_Slamming)
        {
            // The default ignores the attribute passed in and leaves it unchanged. It returns
            // zero.
            return 0;
        }

        /// <summary>
        /// Calculates the Net Thickness for primary supporting members.
        /// </summary>
        public virtual void NetThicknessCalc(double p, double s, double lshr, double taueH, EnumLoadSetId loadset, double force)
        {
            // This overload for primary supporting members writes the same NetThickness slot as
            // the plate overload. Calling both in one pass leaves only the later result.
            this.NetThickness.Value = 0;
        }

        /// <summary>
        /// Calculates the MinThickness for each structure properties
        /// </summary>
        /// <param name="l">length</param>
        public virtual double MinThickness(BoundaryConditionType boundaryCondition, double l, double toff)
        {
            // This overload returns a plain double. The one above returns an attribute; neither
            // stores the result in the intermediate.
            return 0;
        }

        /// <summary>
        /// Calculates the section modulus required for sloshing load set
        /// </summary>
        /// <param name="straketype">Strake Type</param>
        /// <param name="reh">Correced yeild</param>
        public virtual double SectionModulus_sloshing(FrameType frame, BulkheadType bulkheadtype, CompartmentInformation compartment,
                                                      StrakeTypes straketype, EnumLoadingCondition loadCondition, int sectionID,
                                                      double s, double reh, Point3D lcp,double lbdg, out double pslhLgnMax, out double pslhTMax,
                                                      out double hmax, out double minimumSloshingPressure, out double hpart, out double rhoPart, out double pslhEffective)
        {
            // The out parameters are assigned to satisfy the compiler. Zero means no sloshing
            // section modulus is required.
            pslhLgnMax = 0;
            pslhTMax = 0;
            hmax = 0;
            minimumSloshingPressure = 0;
            hpart = 0;
            rhoPart = 0;
            pslhEffective = 0;

            return 0;
        }

        /// <summary>
        /// Calculates the section modulus required
        /// </summary>
        /// <param name="reh">Correced yeild</param>
        public virtual void SectionModulus_Z(double p, double s, double reh, double lbdg, EnumLoadSetId loadsetId, double force)
        {
            // SectionModulus is reset through its existing attribute object, so references taken
            // earlier remain valid.
            this.SectionModulus.Value = 0;
        }

        /// <summary>
        /// Calculates the section modulus required
        /// </summary>
        /// <param name="reh">Correced yeild</param>
        public virtual void SectionModulus_HatchCoaming_Z(double s, double l, double reh)
        {
            // The hatch coaming result has its own slot. It does not overwrite SectionModulus.
            this.SectionModulus_HatchCoaming.Value = 0;
        }

        /// <summary>
        /// Calculates the slenderness of web for various load sets
        /// </summary>
        /// <param name="reh">Correced yeild</param>
        public virtual double CalcSlenderness_tw(double reh)
        {
            // The default web slenderness requirement is zero. It is returned only, and
            // WebThicknessSlenderness is not updated here.
            return 0;
        }

        /// <summary>
        /// Calculates the slenderness of Flange for various load sets
        /// </summary>
        /// <param name="reh">Correced yeild</param>
        public virtual double CalcSlenderness_tf(double reh,double corrosion)
        {
            // The default flange slenderness requirement is zero. FlangeThicknessSlenderness is
            // not updated here.
            return 0;
        }

        /// <summary>
        /// Calculates the plastic section modulus for various load sets
        /// </summary>
        public virtual double PlasticSectionModulusOfferd(StiffenerProperty stiffener, LSStiffener outputStffnr,
                                                            double lshr, double plateCorr, double[] sectionProp)
        {
            // The default offered plastic section modulus is zero, and OffPlasticSectionModulus is
            // not written here.
            return 0;
        }

        /// <summary>
        /// Calculates the impact pressure
        /// </summary>
        public virtual DataAttribute<double> ImpactPressureCalc(double x, double z,int sectionId,double alphawl,double betapl,
                                                                CompartmentInformation compInfo,StrakeTypes strakeType) //REQ-BF-PI
        {
            // A new zero attribute is returned. ImpactPressure in the intermediate is not changed
            // by the default.
            return new DataAttribute<double>(0);
        }

        /// <summary>
        /// Calculates the required plastic section modulus due to impact
        /// </summary>
        /// <param name="reh">Correced yeild</param>
        public virtual double ReqPlasticModulus_Impact(double p, double s, double lbdg,double reh, int? PSM,int?PSM2,out double fbdg,out double ns) //REQ-BF-ZPI
        {
            // Both out parameters must be assigned. The default reports zero for them and for the
            // required plastic modulus.
            fbdg = 0;
            ns = 0;
            return 0;
        }

        /// <summary>
        /// Calculates the Web Thickness for various load sets
        /// </summary>
        public virtual double WebImpactThickness(double p, double s, double lshr,double taueh) //REQ-BF-WTI
        {
            // The default web thickness for impact is zero.
            return 0;
        }

        /// <summary>
        /// Calculates the required moment of inertia
        /// </summary>
        /// <param name="l">length</param>
        /// <param name="reh">Correced yeild</param>
        public virtual double CalcRequiredMomentOfInertia(StiffenerProperty currentstiffnr,double area,double l,double reh)
        {
            // The default required moment of inertia is zero. MomentInertiaReq keeps its
            // constructor value unless an override writes it.
            return 0;
        }

        /// <summary>
        /// Method which calculates the yield criteria for a strake model
        /// </summary>
        /// <param name="sigmaHg">sigmaHg</param>
        public virtual void CalculateMinYieldStressCriteria(double reh_p, double sigmaHg, double zp, double z)
        {
           
        }

        /// <summary>
        /// Calculates the K3
        /// </summary>
        /// <param name="n2">N2</param>
        /// <param name="l">length</param>
        /// <param name="lp">lp</param>
        public virtual void K3Calc(int n2, double l, double lp)
        {
        }
        #endregion
    }
}
