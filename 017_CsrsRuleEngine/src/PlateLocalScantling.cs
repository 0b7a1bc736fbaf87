/*
 * Works out plate thickness checks for bottom slamming and bow impact. Three static decision
 * tables map a strake type, or a load set, strake and plating combination, to a delegate. The
 * impact table picks, for each strake, between bottom and bow impact thickness by the longitudinal
 * fraction x over rule length and the height z. The constructor resolves pressure calculators for
 * the current rule version, caches principal dimensions and builds the tables. Calculation steps
 * and inputs are logged to the composite trace as they run.
 */
using System;
using System.Collections.Generic;
using System.Collections.Concurrent;

using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common;
using Csrs.DataModelModule;
using Csrs.DataModelEntities;
using Csrs.NonRuleCalculationsModule;
using System.Resources;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    public partial class PlateLocalScantling : LocalScantling
    {
        /// <summary>
        /// Static decision tables are shared by every instance and built only while still null, so
        /// the first instance to run InitDecTable fills them.
        /// </summary>
        private static ConcurrentDecisionTable<StrakeTypes?,SpecialRequirementDelegate> sm_SpecialReqDecisionTable;
        private static ConcurrentDecisionTable<StrakeTypes, ZXDelegate> sm_ImpactThicknessDecisionTable;

        private static ConcurrentDecisionTable<Tuple<EnumLoadSetId,StrakeTypes,StiffenerPlatingTypes>, SteelCoilDelegate> sm_SteelCoilThicknessDecisionTable;
        /// <summary>
        /// Static interpolation table, shared across instances like the decision tables.
        /// </summary>
        private static LinearInterpolation sm_FdistLinearInterpolationTable;
        /// <summary>
        /// Rule length read once in the constructor; the impact lambdas divide x by it to get the
        /// position along the ship.
        /// </summary>
        protected double m_ruleLength;
       
        /// <summary>
        /// Beam and block coefficient are copied from the principal dimensions at construction, so
        /// later changes to the model do not reach this instance.
        /// </summary>
        private double _b;
        private double _cb;
        private Sloshingpressure m_sloshingpressure;
        private ExternalPressure m_extPressure;
        private InternalPressure m_intPressure;
        private NonRuleManager m_nonRuleManager;

        /// <summary>
        /// Taken from the model manager in the constructor.
        /// </summary>
        private IDataQueryAPI DataQueryAPIs { get; set; }
       
        public PlateLocalScantling()
        {
            // The order of these adds fixes the indices used by the properties: Alpha_p at 0, K1
            // at 1 and K2 at 2.
            this.DataAttributes.Add(new DataAttribute<double>(0.0, "Correction factor for the panel aspect ratio, Alpha_p", "-"));
            this.ModelManager = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            // Each pressure calculator is resolved from the container under the current rule
            // version's name, so its behaviour follows that version.
            this.m_sloshingpressure = UnityInitializer.Resolver.Resolve<Sloshingpressure>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
            this.m_extPressure = UnityInitializer.Resolver.Resolve<ExternalPressure>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
            this.DataQueryAPIs = ModelManager.DataQueryAPI;
            this.m_nonRuleManager = new NonRuleManager();
            this.m_intPressure = UnityInitializer.Resolver.Resolve<InternalPressure>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
            // Rule length must be set before InitDecTable, since the impact lambdas read it.
            this.m_ruleLength = m_ModelManager.GetPrincipalDimensions().RuleLength.Value;
            this._b = m_ModelManager.GetPrincipalDimensions().Beam.Value;
            this._cb = m_ModelManager.GetPrincipalDimensions().BlockCoefficient.Value;
            this.DataAttributes.Add(new DataAttribute<double>(0.0, "Coefficient, K1", "-"));
            this.DataAttributes.Add(new DataAttribute<double>(0.0, "Coefficient, K2", "-"));
            // The special requirement, impact and steel coil tables the steps look up (nothing else builds them).
            this.InitDecTable();
        }

        /// <summary>
        /// Indexes DataAttributes directly, so it depends on the add order in the constructor.
        /// </summary>
        public DataAttribute<double> AlphaP
        {
            get { return (DataAttribute<double>)DataAttributes[0]; }
            set { DataAttributes[0] = value; }
        }

        public DataAttribute<double> K1
        {
            get { return (DataAttribute<double>)DataAttributes[1]; }
            set { DataAttributes[1] = value; }
        }

        public DataAttribute<double> K2
        {
            get { return (DataAttribute<double>)DataAttributes[2]; }
            set { DataAttributes[2] = value; }
        }
        /// <summary>
        /// Setters let a caller swap in another pressure calculator; the calculations read these
        /// properties, so a replaced object is used from then on.
        /// </summary>
        public Sloshingpressure Sloshingpressure
        {
            get
            {
                return m_sloshingpressure;
            }
            set
            {
                m_sloshingpressure = value;
            }
        }
        public ExternalPressure Externalpressure
        {
            get
            {
                return m_extPressure;
            }
            set
            {
                m_extPressure = value;
            }
        }
        public InternalPressure Internalpressure
        {
            get
            {
                return m_intPressure;
            }
            set
            {
                m_intPressure = value;
            }
        }
        /// <summary>
        /// Builds the special requirement, impact and steel coil tables in that order.
        /// </summary>
        public override void InitDecTable()
        {
            initSpecialReqDecisionTable();
            initImpactThicknessTable();
            initSteelCoilDecisionTable();
        }
        /// <summary>
        /// The null check skips the build once the table exists. The lambdas capture the instance
        /// that built it, so later instances reuse that first instance's rule length and impact
        /// methods.
        /// </summary>
        public void initImpactThicknessTable()
        {
            if (sm_ImpactThicknessDecisionTable == null)
            {
                sm_ImpactThicknessDecisionTable = new ConcurrentDecisionTable<StrakeTypes, ZXDelegate>();

                // Keel gets bottom slamming only in the forward region. For example, with L = 200
                // and x = 150, x/L = 0.75 ≥ 0.7, so z = 0.3 gives bottom impact, but z = 0.6
                // returns a zero t-impact.
                sm_ImpactThicknessDecisionTable.TryAdd(StrakeTypes.Keel, (x, z, sectionId, compartmentId, b, reh, alphawl, betapl, strakeType, lepp) =>
                {
                    if (x / m_ruleLength >= 0.7 && z <= 0.5)
                        return BottomImpactThickness(x,compartmentId, b, reh, strakeType, sectionId,lepp,z);
                    else
                        return new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");
                });

                // Bottom, BottomStbd and both hopper sides follow the same rule as the keel.
                sm_ImpactThicknessDecisionTable.TryAdd(StrakeTypes.Bottom, (x, z, sectionId, compartmentId, b, reh, alphawl, betapl, strakeType, lepp) =>
                {
                    if (x / m_ruleLength >= 0.7 && z <= 0.5)
                        return BottomImpactThickness(x, compartmentId, b, reh, strakeType, sectionId,lepp,z);
                    else
                        return new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");
                });

                sm_ImpactThicknessDecisionTable.TryAdd(StrakeTypes.BottomStbd, (x, z, sectionId, compartmentId, b, reh, alphawl, betapl, strakeType, lepp) =>
                {
                    if (x / m_ruleLength >= 0.7 && z <= 0.5)
                        return BottomImpactThickness(x, compartmentId, b, reh, strakeType, sectionId,lepp,z);
                    else
                        return new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");
                });

                // Bottom slamming is tested first, so it wins where both apply. For example, x/L =
                // 0.95 with z = 0.3 gives bottom impact, while z = 2 falls through to bow impact.
                sm_ImpactThicknessDecisionTable.TryAdd(StrakeTypes.LWTShellPortOrPore, (x, z, sectionId, compartmentId, b, reh, alphawl, betapl, strakeType, lepp) =>
                {
                    if (x / m_ruleLength >= 0.7 && z <= 0.5)
                        return BottomImpactThickness(x,compartmentId, b, reh, strakeType, sectionId,lepp,z);
                    else if (x / m_ruleLength >= 0.9)
                        return BowImpactThickness(x, z, sectionId, b, reh, alphawl, betapl, strakeType, lepp);
                    else
                        return new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");
                        
                });

                sm_ImpactThicknessDecisionTable.TryAdd(StrakeTypes.HopperNPSideStbd, (x, z, sectionId, compartmentId, b, reh, alphawl, betapl, strakeType, lepp) =>
                {
                    if (x / m_ruleLength >= 0.7 && z <= 0.5)
                        return BottomImpactThickness(x, compartmentId, b, reh, strakeType, sectionId,lepp,z);
                    else
                        return new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");
                });

                sm_ImpactThicknessDecisionTable.TryAdd(StrakeTypes.HopperNPSidePor, (x, z, sectionId, compartmentId, b, reh, alphawl, betapl, strakeType, lepp) =>
                {
                    if (x / m_ruleLength >= 0.7 && z <= 0.5)
                        return BottomImpactThickness(x, compartmentId, b, reh, strakeType, sectionId,lepp,z);
                    else
                        return new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");
                });

                // Upper wing side plating is checked only for bow impact, from x/L ≥ 0.9.
                sm_ImpactThicknessDecisionTable.TryAdd(StrakeTypes.UWSidePSide, (x, z, sectionId, compartmentId, b, reh, alphawl, betapl, strakeType, lepp) =>
                {
                    return x / m_ruleLength >= 0.9 ? BowImpactThickness(x, z, sectionId, b, reh, alphawl, betapl, strakeType, lepp) : new DataAttribute<double>(0.0, "Required net thickness due to bottom slamming, t-impact", "mm");
                });
            }

        }
        /// <summary>
        /// Returns a zero thickness unless z reaches the subdivision waterline for the ship type.
        /// The result comes from GetCalculatedThickness using Alpha_p, b, the bow impact pressure
        /// P_FB and R_EH.
        /// </summary>
        public DataAttribute<double> BowImpactThickness(double x, double z, int sectionId, double b, double reh, double alphawl, double betapl, StrakeTypes strakeType, double lepp)
        {
            Composite.CalculationTraceAddition(String.Format(@"

Bow Impact Calculation started
StrakeType:{0}", strakeType),
               EnumCategory.Info, EnumPriority.High);
            var impactPressure = new DataAttribute<double>(0.0, "Bow impact pressure, P_FB", "kN/m2");
            var impactThickness = new DataAttribute<double>(0.0, "Required net thickness due to Bow Impact pressure, t", "mm");

            // Tankers use the tanker subdivision waterline as the lower bound for z; every other
            // ship type uses the bulk carrier one.
            double maxZ = 0;
            if (m_DataQueryAPIs.GetShipType().ToShipType() == ShipType.Tanker)
            {
                maxZ = m_ModelManager.GetPrincipalDimensions().DwlTankerSub.Value;
            }
            else
            {
                maxZ = m_ModelManager.GetPrincipalDimensions().DwlBulkSub.Value;
            }

            // Alpha_p is computed from b and the panel length whether or not z reaches maxZ, so
            // AlphaP is updated even when no thickness results.
            CalculateAlphaP(b, lepp);

            // Pressure and thickness are computed only at or above maxZ; below it both stay at
            // their initial 0.
            if (z >= maxZ)
            {
                impactPressure = Externalpressure.BowImpactPressure(x, z, sectionId, alphawl, betapl);
                // AlphaP is read here after CalculateAlphaP has run for this b and lepp.
                impactThickness.Value = GetCalculatedThickness(AlphaP.Value, b, impactPressure.Value, reh);

                // The breakdown is built only when intermediate results are requested and the
                // thickness has no children yet. It records Alpha_p with its inputs, b, the
                // pressure, Ca = 1 and R_EH.
                if ((Composite.IntermediateCalc) && impactThickness.Children == null)
                {
                    var alpha_p = new DataAttribute<double>(AlphaP.Value, "Correction factor for the panel aspect ratio, Alpha_p", "-") { Reference = "1-6-4/Symbols" };

                    alpha_p.Calculations.Add(new DataAttribute<double>(lepp, "Length of plate panel, a", "m") { Reference = "1-6-4/Symbols" });
                    alpha_p.Calculations.Add(new DataAttribute<double>(b, "Breadth of epp,b", "mm") { Reference = "1-6-4/Symbols" });
                    impactThickness.Calculations.Add(alpha_p);
                    
                    impactThickness.Calculations.Add(new DataAttribute<double>(b, "Breadth of epp,b", "mm") { Reference = "1-6-4/Symbols" });
                    impactPressure.Reference = "1-4-5/3.3.1";
                    impactThickness.Calculations.Add(impactPressure);

                    // AlphaP is an instance attribute reused on every call, so any children it
                    // holds are cleared before this call's a and b are attached.
                    if (AlphaP.Children != null)
                        AlphaP.Children.Clear();
                    AlphaP.Calculations.Add(new DataAttribute<double>(lepp, "Length of plate panel, a", "m") { Reference = "1-6-4/Symbols" });
                    AlphaP.Calculations.Add(new DataAttribute<double>(b, "Breadth of epp,b", "mm") { Reference = "1-6-4/Symbols" });
                    impactThickness.Calculations.Add(new DataAttribute<double>(1, "Permissible bending stress ,Ca", "-") { Reference = "1-10-1/3.3.4" });
                    impactThickness.Calculations.Add(new DataAttribute<double>(reh, "Specified minimum yield stress for plate, R_EH", "N/mm2") { Reference = "1-1-4/2.2.1" });
                }
            }
            // These trace lines are written on both branches, so a zero pressure and thickness are
            // still logged below maxZ.
            Composite.CalculationTraceAddition(String.Format(@"
Bow Impact pressure{0}", impactPressure.Value),
                EnumCategory.Info, EnumPriority.High);
            Composite.CalculationTraceAddition(String.Format(@"
Bow Impact Thickness{0}", impactThickness.Value),
                EnumCategory.Info, EnumPriority.High);
            Composite.CalculationTraceAddition(String.Format(@"
Bow Impact Calculation ended"),
                EnumCategory.Info, EnumPriority.High);
            return impactThickness;
        }
    }
}
