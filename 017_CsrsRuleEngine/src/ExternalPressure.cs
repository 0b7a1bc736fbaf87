/*
 * Computes external pressures at a load calculation point: hydrostatic Ps, hydrodynamic Pw, static
 * and dynamic deck pressure, distributed deck loads, bottom slamming and bow impact. It gathers
 * ship, section and load-set data and hands it to the ExternalLoadFormula classes. The
 * CalculatePressure overloads pick the formula by ExternalPressureType. The Pw and Pd paths read
 * values that DynamicPressureComponents and DynamicDeckPressureComponent store on the instance, so
 * those calls must come first for the same point. When Composite.IntermediateCalc is set, PWTree,
 * PdBsrTree, PWBsrTree and CommonPressureNodes link the inputs behind each result into a reference
 * graph, each link tagged with a rule reference string.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Interfaces;
using Csrs.NonRuleCalculationsModule;
using System;
using System.Linq;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// External pressures acting on the hull and decks.
    /// </summary>
    public partial class ExternalPressure
    {
        #region Declarations
        /// <summary>
        /// Sea water density used by every pressure formula here and attached as a node in the
        /// reference trees. Being readonly, the attribute created in the constructor is the only
        /// one the instance ever holds.
        /// </summary>
        protected readonly DataAttribute<double> m_density;
        /// <summary>
        /// Backing fields for the coefficient properties below. The constructor replaces the Fyb,
        /// Fybl and PdMin instances with labelled ones, and the component methods overwrite the
        /// values that the pressure formulas read back.
        /// </summary>
        private DataAttribute<double> m_fyb = new DataAttribute<double>();
        private DataAttribute<double> m_fybl = new DataAttribute<double>();
        private DataAttribute<double> m_akaOSA = new DataAttribute<double>();
        private DataAttribute<double> m_pwComponent = new DataAttribute<double>();
        private DataAttribute<double> m_l0 = new DataAttribute<double>();
        private DataAttribute<double> m_deckPressureCoefficient = new DataAttribute<double>();
        private DataAttribute<double> m_pdMin = new DataAttribute<double>();
        /// <summary>
        /// Model query service, resolved once in the constructor. It supplies the freeboard deck
        /// point at side and the waterline breadth Bx for a section.
        /// </summary>
        private IDataQueryAPI m_dataQuery;
        /// <summary>
        /// PW, Pdld, PS and PD start as null. In this class only PWTree and PWBsrTree assign PW,
        /// each time with a new attribute.
        /// </summary>
        private DataAttribute<double> m_PW;
        private DataAttribute<double> m_Pdld;
        private DataAttribute<double> m_PS;
        private DataAttribute<double> m_PD;
        /// <summary>
        /// A single gravity node shared by every tree this instance builds, so the same object can
        /// appear under several pressures.
        /// </summary>
        private DataAttribute<double> _gravity = new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2");

        #endregion

        #region Constructor
        /// <summary>
        /// Resolves the model query service and gives every stored coefficient a labelled zero, so
        /// a pressure call made before the component methods works with zeros. Only density gets
        /// its working value here.
        /// </summary>
        public ExternalPressure()
        {
            // Created with 0 and then set, so the attribute has its label and unit before it takes
            // the density value.
            m_density = new DataAttribute<double>(0.0, "Density of sea water, rho", "t/m3");
            // Resolved from the container by name and kept for the instance's lifetime.
            // CalculatePressure and PWTree both query it.
            m_dataQuery = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");

            m_density.SetData(CGD.sm_seaDensity);
            // Replacing the field-initialised Fyb and Fybl gives them the display names and units
            // shown in the trees.
            Fyb = new DataAttribute<double>(0.0, "Ratio between y-coordinate of the load point and Bx, FyB", "-");
            Fybl = new DataAttribute<double>(0.0, "Ratio between y-coordinate of the load point and B, FyB1", "-");
            // Ft, PDeck and L0 keep their objects and only have their values reset, whereas Fyb,
            // Fybl, Chi and PdMin are replaced.
            Ft.SetData(0.0);
            PDeck.SetData(0.0);
            L0.SetData(0.0);
            Chi = new DataAttribute<double>(0.0, "Coefficient, CHI", "-");
            PdMin = new DataAttribute<double>(0.0, "Minimum exposed deck pressure,Pd-min", "kN/m2");
        }
        #endregion------------------------------------

                 #region Properties
        
        
        /// <summary>
        /// Plain holder with no logic: returns whatever was last assigned, and null until then.
        /// </summary>
        public DataAttribute<double> PD
        {
          get
          {
            return m_PD;
          }
          set
          {
            m_PD = value;
          }
        }
        
        /// <summary>
        ///   Gets or sets PW value.
        /// </summary>
        public DataAttribute<double> PW
        {
            get
            {
                return m_PW;
            }
            set
            {
                m_PW = value;
            }
        }

        /// <summary>
        ///   Gets or sets Pd-Ld value.
        /// </summary>
        public DataAttribute<double> Pdld
        {
            get
            {
                return m_Pdld;
            }
            set
            {
                m_Pdld = value;
            }
        }


        public DataAttribute<double> PS
        {
            get
            {
                return m_PS;
            }
            set
            {
                m_PS = value;
            }
        }
        /// <summary>
        ///   Gets Density value.
        /// </summary>
        public DataAttribute<double> Density
        {
            get
            {
                return m_density;
            }
        }


        /// <summary>
        ///   Gets or sets Fyb value.
        /// </summary>
        public DataAttribute<double> Fyb
        {
            get
            {
                return m_fyb;
            }
            set
            {
                m_fyb = value;
            }
        }

        /// <summary>
        ///   Gets or sets Fybl value.
        /// </summary>
        public DataAttribute<double> Fybl
        {
            get
            {
                return m_fybl;
            }
            set
            {
                m_fybl = value;
            }
        }

        /// <summary>
        ///   Gets or sets AkaOSA value.
        /// </summary>
        public DataAttribute<double> AkaOSA
        {
            // Holds the minimum exposed deck pressure computed by DynamicDeckPressureComponent.
            // DynamicDeckPressure_Pd passes it to the formula as its first argument.
            get
            {
                return m_akaOSA;
            }
            set
            {
                m_akaOSA = value;
            }
        }

        /// <summary>
        ///   Gets or sets PwComponent value.
        /// </summary>
        public DataAttribute<double> PwComponent
        {
            get
            {
                // In this class PwComponent only gains references, from the Pd paths of
                // CalculatePressure, PWTree and PWBsrTree. Its value is not set here.
                return m_pwComponent;
            }
            set
            {
                m_pwComponent = value;
            }
        }

        /// <summary>
        ///   Gets or sets L0 value.
        /// </summary>
        public DataAttribute<double> L0
        {
            get
            {
                // Rule length after the minimum clamp that DynamicPressureComponents applies. The
                // Pw and Pd formulas receive both this L0 and the raw rule length.
                return m_l0;
            }
            set
            {
                m_l0 = value;
            }
        }

        /// <summary>
        ///   Gets or sets deck pressure coefficient value.
        /// </summary>
        public DataAttribute<double> DeckPressureCoefficient
        {
            get
            {
                // Set from the exposed deck location by DynamicDeckPressureComponent, read by
                // DynamicDeckPressure_Pd and linked under the Pd trees.
                return m_deckPressureCoefficient;
            }
            set
            {
                m_deckPressureCoefficient = value;
            }
        }

        /// <summary>
        ///   Gets or sets PdMin value.
        /// </summary>
        public DataAttribute<double> PdMin
        {
            get
            {
                return m_pdMin;
            }
            set
            {
                m_pdMin = value;
            }
        }
       
        /// <summary>
        /// Y-coordinate of the load point as last given to DynamicPressureComponents. PWBsrTree and
        /// PdBsrTree show it as a node.
        /// </summary>
        public double LoadPointY { get; set; }

        /// <summary>
        /// Null until DynamicPressureComponents runs. CommonPressureNodes reads its value, so that
        /// method must have run before a tree is built.
        /// </summary>
        public DataAttribute<double> DeckEdgeZ { get; set; }

        /// <summary>
        /// DeckLoadFactor, XLoadPoint and FreeboardLength are null before the first
        /// DynamicDeckPressureComponent call and are replaced with new attributes on each call.
        /// CalculatePressure links them under AkaOSA.
        /// </summary>
        public DataAttribute<double> DeckLoadFactor { get; set; }

        public DataAttribute<double> XLoadPoint { get; set; }

        public DataAttribute<double> FreeboardLength { get; set; }

        /// <summary>
        /// Bx as last stored by DynamicPressureComponents. CommonPressureNodes shows it as an input
        /// of its fyb copy.
        /// </summary>
        public double MouldedBreadthAtWaterline { get; set; }

        #endregion
        #region Methods

        /// <summary>
        ///   Calculate Nodes of Common External Pressures.
        /// </summary>
        public double CalculatePressure(ExternalPressureType extPressure, IntermediatePressure intermediatePressure, double draught)
        {
            double pressure = 0.0;
            if (ExternalPressureType.Ps == extPressure)
            {
                // The draught comes from the caller rather than from a load set.
                pressure = HydroStaticPressure_Ps(intermediatePressure.Location.z.AsDouble(), draught);
            }
            else if (ExternalPressureType.Pds == extPressure)
            {
                pressure = StaticDeckPressure();
            }
            else if (ExternalPressureType.Pdls == extPressure)
            {
                // Yields 0 when the section has no distributed deck load.
                pressure = DistributedLoads_Pdls(intermediatePressure.SectionId);
            }
            return pressure;
        }
        
        /// <summary>
        ///   Calculate nodes for Hydrodynamic Pressures.
        /// </summary>
        public double CalculatePressure(ExternalPressureType extPressure,IntermediatePressure intermediatePressure,
            LoadSet loadset, Acceleration acceleration, LoadCombinationFactor lcf, EnumLoadCase loadCase, 
            HullGirderLoads hullGirderLoads, out double fnl, out double fh, out double ka, out double kp, 
            out double lamda, out double fyz)
        {
            // Principal particulars come from a shared instance, so rule length, block coefficient
            // and moulded breadth are the same for every point.
            PrincipleParticularsModel principleParticularsModel = PrincipleParticularsModel.Instance;
            SectionModel sectionModel = LongModelinglModel.Instance.GetSection(intermediatePressure.SectionId.Value);
            double pressureValue = 0.0, zd = 0.0, y = 0.0, phs = 0.0, pwwl = 0.0, pdPort = 0.0, pdStarBoard = 0.0, pw = 0.0;

            // Outs must be assigned on every path. The Pdld branch and unmatched types hand these
            // zeros back to the caller.
            fnl = 0.0; fh = 0.0; ka = 0.0; kp = 0.0; lamda = 0.0; fyz = 0.0;

            // Both lines run the same query for the freeboard deck point at side and scale it by
            // 1/1000 into the metre values the formulas take, e.g. 24500 gives 24.5.
            zd = m_dataQuery.GetZFreeboardDeckAtSideBySectionId(intermediatePressure.SectionId.Value, false).z.AsDouble() / 1000;
            y = m_dataQuery.GetZFreeboardDeckAtSideBySectionId(intermediatePressure.SectionId.Value, false).y.AsDouble() / 1000;
            // Bx, the moulded breadth at the waterline of the loading condition (m).
            double bx;
            // Bx depends on this load set's draught, so it is recomputed on every call rather than
            // stored.
            m_dataQuery.GetBxValueBasedonTlc(intermediatePressure.SectionId.Value, loadset.Draught.AsDouble(), out bx);

            CsrsFrameworkHelper.Log($"\r\nZ_d : {zd}, Bx : {bx}, Y_b : {y} ", EnumCategory.Misc, EnumPriority.Low);

            if (ExternalPressureType.Pw == extPressure)
            {
                // Inside this call the formula uses the stored PDeck, L0, Fyb and Fybl from
                // DynamicPressureComponents, alongside the load point's own y and z.
                pressureValue = HydroDynamicPressure_Pw(
                    intermediatePressure.Assessment, loadset.LoadScenario, loadCase,
                    intermediatePressure.Location.y.AsDouble(), intermediatePressure.Location.z.AsDouble(),
                    loadset.Draught.AsDouble(), acceleration.Fps.AsDouble(), hullGirderLoads.Cw.AsDouble(), principleParticularsModel.RuleLength.AsDouble(),
                    acceleration.Ft.AsDouble(), acceleration.Theta.AsDouble(), lcf.Fxl.AsDouble(), principleParticularsModel.BlockCoeff.AsDouble(),
                    acceleration.Ttheta.AsDouble(), principleParticularsModel.MouldedBreadth.AsDouble(), bx,
                    out fnl, out fh, out ka, out kp, out lamda, out fyz, out phs, out pwwl);

                // The tree only adds display links; the returned pressure is the same with the
                // flag off.
                if (Composite.IntermediateCalc)
                {
                    PWTree(pressureValue, loadset, intermediatePressure, acceleration, hullGirderLoads, lcf,
                                                    fnl, fh, ka, kp, lamda, fyz, extPressure, phs, pwwl, loadCase);
                }
            }
            else if (ExternalPressureType.Pd == extPressure)
            {
                // Unlike Pw, the z passed here is the deck edge height zd, not the load point z,
                // and the deck-at-side y goes in as yb. AkaOSA and DeckPressureCoefficient from
                // DynamicDeckPressureComponent are read inside.
                pressureValue = DynamicDeckPressure_Pd(principleParticularsModel.MouldedBreadth.AsDouble(), bx,
                    intermediatePressure.Assessment, loadset.LoadScenario, loadCase,
                    intermediatePressure.Location.y.AsDouble(), zd, loadset.Draught.AsDouble(), acceleration.Fps.AsDouble(),
                    hullGirderLoads.Cw.AsDouble(), principleParticularsModel.RuleLength.AsDouble(), acceleration.Ft.AsDouble(),
                    acceleration.Theta.AsDouble(), lcf.Fxl.AsDouble(), principleParticularsModel.BlockCoeff.AsDouble(),
                    acceleration.Ttheta.AsDouble(), y, out fnl, out fh, out ka, out kp,
                    out lamda, out fyz, out phs, out pwwl, out pdPort, out pdStarBoard, out pw);

                if (Composite.IntermediateCalc)
                {
                    // For load cases carrying the KC, KD or KE flag, the tree is built around the
                    // side pressure pw. Every other case shows pd through PdBsrTree, with the port
                    // and starboard deck edge pressures.
                    if (loadCase.HasFlag(EnumLoadCase.KC) ||
                        loadCase.HasFlag(EnumLoadCase.KD) ||
                        loadCase.HasFlag(EnumLoadCase.KE))
                    {
                        PWTree(pw, loadset, intermediatePressure, acceleration, hullGirderLoads, lcf,
                                                            fnl, fh, ka, kp, lamda, fyz, extPressure, phs, pwwl, loadCase);
                        // Because of this guard, the three links are made on the first call only.
                        // Later calls replace XLoadPoint, FreeboardLength and DeckLoadFactor with
                        // new objects that are not linked here.
                        if (this.AkaOSA.References == null)
                        {
                            this.AkaOSA.AddReference(this.XLoadPoint, "1-4-5/1.3.2");
                            this.AkaOSA.AddReference(this.FreeboardLength, "1-4-5/1.3.2");
                            this.AkaOSA.AddReference(this.DeckLoadFactor, "1-4-5/1.3.2");
                        }

                        // These two links have no guard, so they are added again on every call
                        // that reaches this branch.
                        loadset.ExternalPressure.AddReference(this.PwComponent, "1-4-5/1.3.2");
                        this.PwComponent.AddReference(this.AkaOSA, "1-4-5/1.3.2");
                    }
                    else
                    {
                        PdBsrTree(pressureValue, loadset, intermediatePressure, acceleration, hullGirderLoads, lcf,
                                  fnl, fh, ka, kp, lamda, fyz, extPressure, pdPort, pdStarBoard, pw, phs, pwwl);
                    }
                }

            }
            else if (ExternalPressureType.Pdld == extPressure)
            {
                // The load point x serves as the frame distance for the vertical acceleration.
                // This path also writes its results into the load set.
                pressureValue = DistributedLoads_Pdld(intermediatePressure.Assessment, loadCase, loadset, lcf, acceleration,
                                                      intermediatePressure.Location.x.AsDouble(), principleParticularsModel.RuleLength.AsDouble(),
                                                      hullGirderLoads, intermediatePressure.SectionId);
            }
            return pressureValue;
        }
        /// <summary>
        ///   Calculate the Dynamic pressure Components of port and Starboard.
        /// </summary>
        /// <param name="y">
        ///   Y-Coordinate of Load calculation point.
        /// </param>
        /// <param name="z">
        ///   Z-Coordinate of Load calculation point.
        /// </param>
        /// <param name="bx">
        ///   Moulded breadth at water line.
        /// </param>
        /// <param name="tlc">
        ///   Midship draught for loading condition.
        /// </param>
        public void DynamicPressureComponents(double y, double z, double b, double bx, double ft, double fxl, double tlc, double l, 
                                                                    double zd)
        {
            // Stores the point's y, deck edge z and Bx for the trees, then computes the
            // coefficients that the Pw and Pd formulas read back from this instance. It must run
            // for the point before HydroDynamicPressure_Pw or DynamicDeckPressure_Pd.
            this.LoadPointY = y;
            // A new attribute is created on every call, so references attached to an earlier
            // DeckEdgeZ stay with that old object.
            this.DeckEdgeZ = new DataAttribute<double>(zd, "Z-coordinate of deck edge point", "m");
            this.MouldedBreadthAtWaterline = bx;

            // FyB uses the waterline breadth bx and FyB1 uses the moulded breadth b, so the two
            // ratios differ wherever bx differs from b.
            this.Fyb.SetData(ExternalLoadFormula_Oct2011.CappedBreadthRatio(y, bx)); 
            this.Fybl.SetData(ExternalLoadFormula_Oct2011.Fybl(y, b));
            // Ft stores the result of IsInSecondOrderInterval for ft and fxl rather than ft
            // itself.
            this.Ft.SetData(Csrs.Common.MathFunctions.ConditionCheck.IsInSecondOrderInterval(ft, fxl));
            // DynamicDeckPressureComponent computes PDeck with the same formula, so the value from
            // whichever of the two ran last is used.
            this.PDeck.SetData(ExternalLoadFormula_Oct2011.PwComponent(m_density.AsDouble(), z, tlc));
            this.L0.SetData(ExternalLoadFormula_Oct2011.ClampToMinimumLength(l));
        }

        /// <summary>
        /// Prepares the deck-only inputs of DynamicDeckPressure_Pd. It sets the deck pressure
        /// coefficient from the exposed deck location, measures the load point x for the freeboard
        /// length, takes coefficient a from the freeboard type, and from these stores the minimum
        /// pressure in AkaOSA.
        /// </summary>
        public void DynamicDeckPressureComponent(FreeboardType freebordType, EnumExposedDeckLocation deckLocation, double lLL, double dLL,
                                                                            double l, double x, double z, double tlc)
        {
            this.DeckPressureCoefficient.SetData(ExternalLoadFormula_Oct2011.GetDeckPressureCoefficient(deckLocation));

            // XLL is worked out from x, the freeboard length lLL, dLL and the rule length l.
            double xll = ExternalLoadFormula_Oct2011.GetXll(x, lLL, dLL, l);
            double freeboardType1 = ExternalLoadFormula_Oct2011.GetPdminCoefficient_a(freebordType);
            this.AkaOSA.SetData(ExternalLoadFormula_Oct2011.PdMin(xll, lLL, freeboardType1));
            // Labelled copies of a, XLL and L_LL, kept for the AkaOSA references that
            // CalculatePressure adds.
            this.DeckLoadFactor = new DataAttribute<double>(freeboardType1, "Coefficient,a", "-");
            this.XLoadPoint = new DataAttribute<double>(xll, "X-coordinate of the load point measured from the aft end of the freeboard length,XLL", "m");
            this.FreeboardLength = new DataAttribute<double>(lLL, "Free board length,L_LL", "m");
            this.PDeck.SetData(ExternalLoadFormula_Oct2011.PwComponent(m_density.AsDouble(), z, tlc));
        }

        /// <summary>
        /// Calculation of Hydrodynamic Pressure.
        /// </summary>
        public virtual double HydroDynamicPressure_Pw(AssessmentType assessment, EnumDesignLoadScenario loadScenario, EnumLoadCase loadCase,
                                                double lcpY, double z, double tlc, double fps, double cw, double l, double ft, double theta,double fxl,
                                                double cb, double tTheta, double b, double bx,
                                                out double fnl, out double fh, out double ka, out double kp, out double lamda, out double fyz, out double phs,
                                                out double pwwl)
        {
            double value = 0.0;
            fnl = 0.0; fh = 0.0; ka = 0.0; kp = 0.0; lamda = 0.0; fyz = 0.0;phs = 0.0; pwwl = 0.0;
            // Uses a different formula class from the other pressures in this class. Being
            // virtual, a subclass can supply its own calculation. The stored PDeck, L0, Fybl and
            // Fyb go in unchanged.
            value = ExternalLoadFormula_April2013.HydroDynamicPressure_Pw(assessment, loadScenario, loadCase, this.PDeck.AsDouble(),
                                            z, tlc, m_density.AsDouble(), fps, cw, L0.AsDouble(), l, ft, lcpY, theta, this.Fybl.AsDouble(),
                                            this.Fyb.AsDouble(), fxl, cb, tTheta, b, bx, out fnl, out fh, out ka,
                                            out kp, out lamda, out fyz, out phs, out pwwl);
            return value;
        }

        /// <summary>
        /// Calculation of Dynamic Deck Pressure Pd.
        /// </summary>
        public virtual double DynamicDeckPressure_Pd(double b, double bx, AssessmentType assessment, EnumDesignLoadScenario loadScenario, EnumLoadCase loadCase,
                                                double y, double z, double tlc, double fps, double cw, double l, double ft, double theta,double fxl,
                                                double cb, double tTheta,double yb, out double fnl, out double fh, out double ka, out double kp, out double lamda, out double fyz,
            out double phs,            out double pwwl, out double pwdPort, out double pwdStarBoard, out double pw)
        {
            double value = 0.0;
            fnl = 0.0; fh = 0.0; ka = 0.0; kp = 0.0; lamda = 0.0; fyz = 0.0; phs = 0.0; pwwl = 0.0; pwdPort = 0.0; pwdStarBoard = 0.0; pw = 0.0;

            // AkaOSA and DeckPressureCoefficient go first, so DynamicDeckPressureComponent must
            // have filled them. The deck edge pressures and the side pressure pw come back as outs
            // for PdBsrTree and PWTree.
            value = ExternalLoadFormula_Oct2011.DynamicDeckPressure_Pd(this.AkaOSA.AsDouble(), this.DeckPressureCoefficient.AsDouble(), b, bx,
                                                assessment, loadScenario, loadCase, this.PDeck.AsDouble(),
                                                z, tlc, m_density.AsDouble(), fps, cw, L0.AsDouble(), l, ft, y, theta, this.Fybl.AsDouble(),
                                                this.Fyb.AsDouble(), fxl, cb, tTheta, yb, out fnl, out fh, out ka, out kp, out lamda, out fyz,
                                                out phs, out pwwl, out pwdPort, out pwdStarBoard, out pw);
            return value;
        }

        /// <summary>
        /// Calculate P-S.
        /// </summary>
        public double HydroStaticPressure_Ps(double z, double tlc)
        {
            double value = 0.0;
            // Needs only the load point height, the draught and the stored density, so
            // DynamicPressureComponents is not required for Ps.
            value = ExternalLoadFormula_Oct2011.HydroStaticPressure_Ps(z, tlc, m_density.AsDouble());
            return value;
        }

        /// <summary>
        /// Calculation of Static Deck Pressure Pd.
        /// </summary>
        public double StaticDeckPressure()
        {
            double value = 0.0;
            // Depends on no input from this class or the caller.
            value = ExternalLoadFormula_Oct2011.StaticDeckPressure();
            return value;
        }

        /// <summary>
        ///  Bottom slamming pressure.
        /// </summary>
        /// <param name="x">
        ///   X-coordinate of Load calculation point.
        /// </param>
        public virtual double BtmSlammingPressure_Psl(double x, CompartmentInformation compcontent, double tff, double tfe, StrakeTypes? strakeType,
                                           int sectionId, double z, out DataAttribute<double> fsl)
        {
            IDataQueryAPI dataQuery = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            // Rule length, block coefficient and scantling draught come from the shared principal
            // particulars. Here b holds the block coefficient, not a breadth.
            PrincipleParticularsModel principleParticularsModel = PrincipleParticularsModel.Instance;
            double l = principleParticularsModel.RuleLength.AsDouble();
            double b = principleParticularsModel.BlockCoeff.AsDouble();
            double draught = principleParticularsModel.ScantlingDraught.AsDouble();

            // The compartment supplies the content type, the density of its contents and the tank
            // top height topZ.
            ContentType contentType = compcontent.ContentType.Value;
            double rho = compcontent.Density.AsDouble();
            double topZ = compcontent.ZTop.AsDouble();

            // xByL and fxl hold the same ratio x/L, e.g. x = 250 m on L = 280 m gives about 0.893.
            double xByL = x / l;
            DataAttribute<double> fxl = new DataAttribute<double>(0.0, "Ratio,FxL", "-");
            fxl.SetData(x / l);

            // Carries the slamming pressure. It stays 0 for any content type other than an empty
            // or full ballast tank, and that 0 is what the method then returns.
            DataAttribute<double> z_tst = new DataAttribute<double>(0.0, "kN/m2");
            // fsl is handed back with value 0; this method only attaches reference nodes to it.
            fsl = new DataAttribute<double>(0.0, "Patch load, F_sl", "kN");

            double fslFactor = 0.0, c1 = 0.0, c2 = 0.0, cslft = 0.0, cslet = 0.0;

            DataAttribute<double> _c1 = new DataAttribute<double>(0.0, "Coefficient, C1", "-");
            DataAttribute<double> _c2 = new DataAttribute<double>(0.0, "Coefficient, C2", "-");
            DataAttribute<double> _cslft = new DataAttribute<double>(0.0, "Slamming coefficient for full ballast tank,cSL-ft", "-");
            DataAttribute<double> _cslet = new DataAttribute<double>(0.0, "Slamming coefficient for full ballast tank,cSL-et", "-");

            // For the two listed strake types with a full ballast tank, topZ is capped at the
            // scantling draught, e.g. a tank top at 22 m with an 18 m draught becomes 18 m. Other
            // strakes keep the tank top.
            if (strakeType == StrakeTypes.ZeroStrake || strakeType == StrakeTypes.DampingRitser)
            {
                if (contentType == ContentType.FullBallastTank)
                {
                    topZ = Math.Min(topZ, draught);
                }
            }

            // Empty and full ballast call the same formula with their content type. They differ in
            // which slamming coefficient the tree shows and in which inputs are linked.
            if (contentType == ContentType.EmptyBallastTank)
            {                
                z_tst.SetData(ExternalLoadFormula_Oct2011.BtmSlammingPressure_Psl(l, xByL, fxl.AsDouble(), b, tfe, tff, contentType, rho, topZ,
                                            out fslFactor, out c1, out c2, out cslft, out cslet));
                _c1.SetData(c1);
                _c2.SetData(c2);
                _cslft.SetData(cslft);
                _cslet.SetData(cslet);
                // The longitudinal distribution factor is wrapped as its own node so z_tst can
                // reference it.
                DataAttribute<double> fsl1 = new DataAttribute<double>(fslFactor, "Longitudinal slamming distribution factor,f_sl", "-");

                // Tree links are built only with intermediate calculations on, and they never
                // change the returned pressure.
                if (Composite.IntermediateCalc)
                {
                    if (fsl.References == null)
                    {
                        z_tst.DisplayName = "Empty ballast condition Bottom slamming Pressure, Psl";
                        // psl copies the pressure value under a second label and points back to
                        // z_tst, so the pressure appears under fsl through psl.
                        DataAttribute<double> psl = new DataAttribute<double>(z_tst.AsDouble(), "Bottom slamming pressure,Psl", "kN/m2");
                        fsl.AddReference(psl, "1-4-5/3.2.1");
                        fsl.AddReference(new DataAttribute<double>(x, "x-coordinate of calculation point with respect to coordinate system,x", "m"), "1-4-4/2.2.2");
                        fsl.AddReference(new DataAttribute<double>(l, "Rule Length, L", "m"), "1-1-4/Table 2");
                        fsl.AddReference(_c2, "1-4-5/3.2.1");
                        if (psl.References == null)
                        {
                            psl.AddReference(z_tst, "1-4-5/3.2.1");
                        }
                    }
                    if (z_tst.References == null)
                    {
                        z_tst.AddReference(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration,g", "m/s2"), "1-1-4/Table 1");
                        z_tst.AddReference(new DataAttribute<double>(l, "Rule Length, L", "m"), "1-1-4/Table 2");
                        z_tst.AddReference(fsl1, "1-4-5/3.2.1");
                        z_tst.AddReference(_cslet, "1-4-5/3.2.1");
                        // C1 is linked only when the rule length is at least 170 m, e.g. L = 200
                        // shows it and L = 150 does not.
                        if (l >= 170)
                        {
                            z_tst.AddReference(_c1, "1-4-5/3.2.1");
                        }
                    }
                    if (fsl1.References == null)
                    {
                        fsl1.AddReference(new DataAttribute<double>(x, "x-coordinate of calculation point with respect to coordinate system,x", "m"), "1-4-4/2.2.2");
                        fsl1.AddReference(new DataAttribute<double>(l, "Rule Length, L", "m"), "1-1-4/Table 2");
                        fsl1.AddReference(_c2, "1-4-5/3.2.1");
                    }
                    if (_c2.References == null)
                    {
                        _c2.AddReference(new DataAttribute<double>(l, "Rule Length, L", "m"), "1-1-4/Table 2");
                        _c2.AddReference(new DataAttribute<double>(b, "Block coefficient, CB", "-"), "1-1-4/Table 2");
                    }
                    if (_cslet.References == null)
                    {
                        _cslet.AddReference(new DataAttribute<double>(tfe, "Design Slamming Draught at the F.P for the case of Empty Ballast Tank or Void Space,TF-e", "m"), "1-4-5/3.2.1");
                        _cslet.AddReference(new DataAttribute<double>(l, "Rule Length, L", "m"), "1-1-4/Table 2");
                    }
                    if (_c1.References == null)
                    {
                        _c1.AddReference(new DataAttribute<double>(l, "Rule Length, L", "m"), "1-1-4/Table 2");

                    }
                }

            }

            // The content type can match only one of the two branches.
            if (contentType == ContentType.FullBallastTank)
            {
                z_tst.SetData(ExternalLoadFormula_Oct2011.BtmSlammingPressure_Psl(l, xByL, fxl.AsDouble(), b, tfe, tff, contentType, rho, topZ,
                    out fslFactor, out c1, out c2, out cslft, out cslet));
                _c1.SetData(c1);
                _c2.SetData(c2);
                _cslft.SetData(cslft);
                _cslet.SetData(cslet);
                DataAttribute<double> fsl1 = new DataAttribute<double>(fslFactor, "Longitudinal slamming distribution factor,f_sl", "-");

                if (Composite.IntermediateCalc)
                {

                    if (fsl.References == null)
                    {
                        z_tst.DisplayName = "Full ballast condition Bottom slamming Pressure, Psl";
                        DataAttribute<double> psl = new DataAttribute<double>(z_tst.AsDouble(), "Bottom slamming pressure,Psl", "kN/m2");
                        fsl.AddReference(psl, "1-4-5/3.2.1");
                        if (psl.References == null)
                        {
                            psl.AddReference(z_tst, "1-4-5/3.2.1");
                        }
                    }
                    if (z_tst.References == null)
                    {
                        z_tst.AddReference(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration,g", "m/s2"), "1-1-4/Table 1");

                        // For full ballast, the rule length is linked directly only below 170 m
                        // and C1 only from 170 m up, so exactly one of them appears, e.g. L = 150
                        // shows the length and L = 200 shows C1.
                        if (l < 170)
                        {
                            z_tst.AddReference(new DataAttribute<double>(l, "Rule Length, L", "m"), "1-1-4/Table 2");
                        }
                        z_tst.AddReference(fsl1, "1-4-5/3.2.1");
                        z_tst.AddReference(_cslft, "1-4-5/3.2.1");
                        if (l >= 170)
                        {
                            z_tst.AddReference(_c1, "1-4-5/3.2.1");
                        }
                        // Unlike the empty case, the full ballast pressure also lists the content
                        // density, the possibly capped tank top and the load point z.
                        z_tst.AddReference(new DataAttribute<double>(rho, "Density of sea water, rho", "t/m3"), "1-1-4/Table 1");
                        z_tst.AddReference(new DataAttribute<double>(topZ, "Z-coordinate of the highest point of the tank, Z_top", "m"), "1-4-5/3.2.1");
                        z_tst.AddReference(new DataAttribute<double>(z, "z-coordinate of Load calculation point", "m"), "1-4-6/Symbols");
                    }
                    if (fsl1.References == null)
                    {
                        fsl1.AddReference(new DataAttribute<double>(x, "x-coordinate of calculation point with respect to coordinate system,x", "m"), "1-4-4/2.2.2");
                        fsl1.AddReference(new DataAttribute<double>(l, "Rule Length, L", "m"), "1-1-4/Table 2");
                        fsl1.AddReference(_c2, "1-4-5/3.2.1");
                    }
                    // fxl gets its inputs linked only in the full ballast branch.
                    if (fxl.References == null)
                    {
                        fxl.AddReference(new DataAttribute<double>(x, "X-coordinate of the load point", "m"), "1-4-2/Symbols");
                        fxl.AddReference(new DataAttribute<double>(l, "Rule Length, L", "m"), "1-1-4/Table 2");

                    }
                    if (_c2.References == null)
                    {
                        _c2.AddReference(new DataAttribute<double>(l, "Rule Length, L", "m"), "1-1-4/Table 2");
                        _c2.AddReference(new DataAttribute<double>(b, "Block coefficient, CB", "-"), "1-1-4/Table 2");
                    }
                    if (_cslft.References == null)
                    {
                        _cslft.AddReference(new DataAttribute<double>(tff, "Design slamming draught at the FP, TF-f", "m"), "1-4-5/3.2.1");
                        _cslft.AddReference(new DataAttribute<double>(l, "Rule Length, L", "m"), "1-1-4/Table 2");
                    }
                    if (_c1.References == null)
                    {
                        _c1.AddReference(new DataAttribute<double>(l, "Rule Length, L", "m"), "1-1-4/Table 2");
                    }
                }
            }
            return z_tst.AsDouble();
        }

        /// <summary>
        /// Calculation of Bow impact Pressure.
        /// </summary>
        public double BowImpactPressure_Pfb(double x, double z, int sectionId, double alphawl,double betapl)
        {
            double value = 0.0;
            double b = 0.0;
            // Resolves the model query service and the ship type on every call.
            IDataQueryAPI dataQuery = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            PrincipleParticularsModel principleParticularsModel = PrincipleParticularsModel.Instance;
            ShipType shipType = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ShipType.Value.Value;
            // b receives the ballast draught.
            if (shipType == ShipType.BulkCarrier)
            {
                b = principleParticularsModel.BallastDraught.AsDouble();
            }
            else
            {
                b = principleParticularsModel.BallastDraught.AsDouble();
            }
            // Rule length, maximum ahead service speed and scantling draught come from the
            // principal particulars. zTop is the freeboard deck height at side for the section,
            // scaled by 1/1000.
            double l = principleParticularsModel.RuleLength.AsDouble();
            double v = principleParticularsModel.MaxAheadSS.AsDouble();
            double tsc = principleParticularsModel.ScantlingDraught.AsDouble();
            double zTop = dataQuery.GetZFreeboardDeckAtSideBySectionId(sectionId, false).z.AsDouble() / 1000;
            
            // The formula takes x as the ratio x/L, e.g. x = 270 m on L = 280 m passes about
            // 0.964, along with the two local hull angles.
            value = ExternalLoadFormula_Oct2011.BowImpactPressure_Pfb(l, x / l, v, tsc, b, zTop, z, alphawl, betapl);
            return value;
        }
        /// <summary>
        /// Computes the same bow impact pressure as BowImpactPressure_Pfb from the same inputs, but
        /// returns it as an attribute. With intermediate calculations on, the formula's
        /// intermediate values become labelled nodes linked under it.
        /// </summary>
        public DataAttribute<double> BowImpactPressure_Pfb_Strakes(double x, double z, int sectionId, double alphawl, double betapl)
        {
            double fbfb = 0.0, cfb = 0.0, h_fb = 0.0, h_0 = 0.0, v_im = 0.0, v_ref = 0.0, alpha_wl = 0.0, gamma_wl = 0.0, beta_pl = 0.0;

            // These nodes are created with value 0 on each call and only get their values inside
            // the IntermediateCalc block. They are reachable only through _value's references.
            DataAttribute<double> _value = new DataAttribute<double>(0.0, "Bow impact pressure, P_FB", "kN/m2");
            DataAttribute<double> _fbfb = new DataAttribute<double>(0.0, "Longitudinal bow flare impact pressure distribution factor, f_FB", "-");
            DataAttribute<double> _cfb = new DataAttribute<double>(0.0, "Coefficient, c_FB", "-");
            DataAttribute<double> _h_fb = new DataAttribute<double>(0.0, "h_fb", "m");
            DataAttribute<double> _h_0 = new DataAttribute<double>(0.0, "h_0", "m");
            DataAttribute<double> _v_im = new DataAttribute<double>(0.0, "Impact speed, V_im", "knot");
            DataAttribute<double> _v_ref = new DataAttribute<double>(0.0, "Forward speed,V_ref", "knot");
            DataAttribute<double> _gamma_wl = new DataAttribute<double>(0.0, "Local bow impact angle ,Gamma_wl", "deg");

            double b = 0.0;
            IDataQueryAPI dataQuery = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            PrincipleParticularsModel principleParticularsModel = PrincipleParticularsModel.Instance;
            ShipType shipType = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ShipType.Value.Value;
            if (shipType == ShipType.BulkCarrier)
            {
                b = principleParticularsModel.BallastDraught.AsDouble();
            }
            else
            {
                b = principleParticularsModel.BallastDraught.AsDouble();
            }
            double l = principleParticularsModel.RuleLength.AsDouble();
            double xByL = x / l;
            double v = principleParticularsModel.MaxAheadSS.AsDouble();
            double tsc = principleParticularsModel.ScantlingDraught.AsDouble();
            double zTop = dataQuery.GetZFreeboardDeckAtSideBySectionId(sectionId, false).z.AsDouble() / 1000;

            _value.SetData(ExternalLoadFormula_Oct2011.BowImpactPressure_Pfb_Strakes(l, xByL, v, tsc, b, zTop,
                                    z, alphawl, betapl, out fbfb, out cfb, out h_fb, out h_0
                                    , out v_im, out v_ref, out alpha_wl, out gamma_wl, out beta_pl));

            if (Composite.IntermediateCalc)
            {
                _fbfb.SetData(fbfb);
                _cfb.SetData(cfb);
                _h_fb.SetData(h_fb);
                _h_0.SetData(h_0);
                _v_im.SetData(v_im);
                _v_ref.SetData(v_ref);
                _gamma_wl.SetData(gamma_wl);


                // All links hang off the fresh _value, so each call builds its own tree.
                if (_value.References == null)
                {
                    _value.AddReference(_fbfb, "1-4-5/3.3.1");
                    _value.AddReference(_cfb, "1-4-5/3.3.1");
                    _value.AddReference(_v_im, "1-4-5/3.3.1");
                    _value.AddReference(_gamma_wl, "1-4-5/3.3.1");

                    if (_fbfb.References == null)
                    {
                        _fbfb.AddReference(new DataAttribute<double>(x, "x-coordinate of calculation point with respect to coordinate system,x", "m"), "1-4-4/2.2.2");
                        _fbfb.AddReference(new DataAttribute<double>(l, "Length of the ship, L", "m"), "1-1-4/Table 2");
                    }
                    if (_cfb.References == null)
                    {
                        // c_FB is linked to h_fb and h_0 unless z lies strictly between the
                        // ballast draught b and the scantling draught. E.g. with b = 6 and tsc =
                        // 12, z = 8 shows no links, while z = 6 or z = 13 does.
                        if (!(z > b) || !(z < tsc))
                        {
                            _cfb.AddReference(_h_fb, "1-4-5/3.3.1");
                            _cfb.AddReference(_h_0, "1-4-5/3.3.1");
                        }
                    }
                    if (_h_fb.References == null)
                    {
                        _h_fb.AddReference(new DataAttribute<double>(zTop, "Z coordinate of the highest deck at side at the considered cross-section, Zd", "m"), "1-4-5/3.3.1");
                        _h_fb.AddReference(new DataAttribute<double>(tsc, "Scantling draught,Tsc", "m"), "1-1-4/Table 2");
                    }
                    if (_h_0.References == null)
                    {
                        _h_0.AddReference(new DataAttribute<double>(z, "z- coordinate of Load calculation point", "m"), "1-4-6/Symbols");
                        _h_0.AddReference(new DataAttribute<double>(tsc, "Scantling draught,Tsc", "m"), "1-1-4/Table 2");
                    }
                    if (_v_im.References == null)
                    {
                        _v_im.AddReference(_v_ref, "1-4-5/3.3.1");
                        // alpha_wl and beta_pl here are the formula's out values, not the alphawl
                        // and betapl arguments passed in.
                        _v_im.AddReference(new DataAttribute<double>(alpha_wl, "Local waterline angle, Alpha_wl", "deg"), "1-4-5/3.3.1");
                        _v_im.AddReference(new DataAttribute<double>(l, "Length of the ship, L", "m"), "1-1-4/Table 2");
                    }
                    if (_v_ref.References == null)
                    {
                        _v_ref.AddReference(new DataAttribute<double>(v, "Maximum service speed, V", "knot"), "1-1-4/Table 2");
                    }
                    if (_gamma_wl.References == null)
                    {
                        _gamma_wl.AddReference(new DataAttribute<double>(beta_pl, "Local body plane angle, Beta_pl", "deg"), "1-4-5/3.3.1");
                        _gamma_wl.AddReference(new DataAttribute<double>(alpha_wl, "Local waterline angle, Alpha_wl", "deg"), "1-4-5/3.3.1");
                    }
                }
            }
            return _value;
        }
        /// <summary>
        ///   Calculation of the static distributed deck load pressure.
        /// </summary>
        public double DistributedLoads_Pdls(int sectionId)
        {
            double value = 0.0;
            // Looks up the section's deck loads in the root deck loading model and uses the first
            // entry of distributed type. A missing model, section or distributed entry gives 0,
            // and further distributed entries are ignored.
            DeckLoadingModel deckLoadingModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").DeckLoadingModel;
            if (deckLoadingModel != null)
            {
                ObservableCollectionExtention<DeckLoad> deckLoadModels = deckLoadingModel.DeckLoadColl.ContainsKey(sectionId) ? deckLoadingModel.DeckLoadColl[sectionId] : null;
                if (deckLoadModels != null)
                {
                    DeckLoad deckLoadModel = deckLoadModels.FirstOrDefault(p => p.LoadType.Value == DeckLoadType.Distributed);
                    if (deckLoadModel != null)
                    {
                        // Only that entry's load value feeds the formula.
                        value = ExternalLoadFormula_Oct2011.DistributedLoads_Pdls(deckLoadModel.LoadValue.AsDouble());
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Computes the dynamic distributed deck pressure for the section's first distributed deck
        /// load. It combines the vertical acceleration at that load's centre of gravity with the
        /// static Pdls and the hull girder factor Fbeta. Unlike the other pressures, it also writes
        /// PdStatic and ExternalPressure on the load set and links their references, whether or not
        /// intermediate calculations are on. With no distributed load it returns 0 and leaves the
        /// load set untouched.
        /// </summary>
        public double DistributedLoads_Pdld(AssessmentType assessmentType, EnumLoadCase loadCase, LoadSet loadset, LoadCombinationFactor lcf, 
                                                           Acceleration acceleration, double frameDistaceX, double l, HullGirderLoads HGloads,
                                                            int sectionId)
        {
            double pdls = 0.0, value = 0.0, pwcomponent = 0.0;
            DeckLoadingModel deckLoadingModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").DeckLoadingModel;
            if (deckLoadingModel != null)
            {
                ObservableCollectionExtention<DeckLoad> deckLoadModels = deckLoadingModel.DeckLoadColl.ContainsKey(sectionId) ? deckLoadingModel.DeckLoadColl[sectionId] : null;
                if (deckLoadModels != null)
                {
                    DeckLoad deckLoadModel = deckLoadModels.FirstOrDefault(p => p.LoadType.Value == DeckLoadType.Distributed);
                    if (deckLoadModel != null)
                    {
                        // The acceleration is taken at the deck load's centre of gravity, not at
                        // the load calculation point.
                        Point3D location = new Point3D();
                        location.X.SetData(deckLoadModel.XCOG.AsDouble());
                        location.Y.SetData(deckLoadModel.YCOG.AsDouble());
                        location.Z.SetData(deckLoadModel.ZCOG.AsDouble());

                        // The four component calls run on this location before Az, which is then
                        // read for the assessment, load case and x position.
                        acceleration.VertAccPitch_Apitchz(location); acceleration.VertAccRoll_Arollz(location);
                        acceleration.LongAccPitch_Apitchx(location); acceleration.TransAccRoll_Arolly(location);
                        // pwcomponent holds the vertical acceleration, not a pressure.
                        pwcomponent = acceleration.Az(assessmentType, loadCase, lcf, frameDistaceX, l);

                        // Repeats the same deck load lookup to get the static pressure of that
                        // same entry.
                        pdls = DistributedLoads_Pdls(sectionId);

                        value = ExternalLoadFormula_Oct2011.DistributedLoads_Pdld(loadset.LoadScenario, pwcomponent, pdls, HGloads.Fbeta.AsDouble());

                        loadset.PdStatic.SetData(pdls);
                        loadset.ExternalPressure.SetData(value);

                        // These references and the nodes added below are appended on every call,
                        // without the guards the tree methods use.
                        loadset.PdStatic.SetReference("1-4-5/2.3.1");
                        loadset.ExternalPressure.SetReference("1-4-5/2.3.1");
                        loadset.ExternalDeckPressureCoefficients.SetReference("1-4-7/Table 1");

                        loadset.ExternalPressure.AddReference(new DataAttribute<double>(loadset.PdStatic.AsDouble(), "Static pressure, Pdl-s", "kN/m2"), "1-4-5/2.3.1");
                        loadset.ExternalPressure.AddReference(new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2"), "1-1-4/Table 1");
                        loadset.ExternalPressure.AddReference(HGloads.Fbeta, "1-4-4/Symbols");


                        // A fresh node built from the acceleration's AzEnv value together with its
                        // inputs.
                        DataAttribute<double> az = VertAccTree_az(acceleration);
                        loadset.ExternalPressure.AddReference(az, "1-4-3/ 3.2.4");
                    }
                }
            }
            return value;
        }

        /// <summary>
        /// Builds the reference tree for a side wave pressure. For Pd, the pressure goes under
        /// PwComponent through a Pw_d node and PW is replaced; for Pw, the draught, density and
        /// gravity go straight onto the load set's ExternalPressure. In both cases the load point
        /// height, compared with the draught, decides between the Pw-wl node and the load case
        /// node, and CommonPressureNodes links the wave coefficients.
        /// </summary>
        public void PWTree(double pw, LoadSet loadSet, IntermediatePressure intermediatePressure, Acceleration acceleration,
                            HullGirderLoads hullGirderLoads, LoadCombinationFactor lcf,
                           double fnl, double fh, double ka, double kp, double lamda, double fyz,
                            ExternalPressureType extPressureType, double phs, double pwwl,EnumLoadCase loadCase)
        {
            loadSet.ExternalPressure.Explain = null;
            string loadCaseInitails;
            // The label takes the first three characters of the load case name when it contains BS
            // or OS, and the first two otherwise. E.g. KC_BS gives KC_ and KD_OP gives KD.
            // CommonPressureNodes later picks links by substrings of this label.
            var n = (loadCase.ToString().Contains("BS") || loadCase.ToString().Contains("OS")) ? 3 : 2;
            loadCaseInitails = loadCase.ToString().Substring(0, n).ToUpper();
            
            PrincipleParticularsModel principleParticularsModel = PrincipleParticularsModel.Instance;
            // pws carries phs under the label P_ plus those initials, and psl_wl carries pwwl.
            DataAttribute<double> pws = new DataAttribute<double>(phs, "Hydrodynamic wave Pressure, P_" + loadCaseInitails, "kN/m2");
            DataAttribute<double> psl_wl = new DataAttribute<double>(pwwl, "Hydrodynamic wave Pressure, Pw-wl", "kN/m2");
            DataAttribute<double> zd = new DataAttribute<double>(0.0, "Z-coordinate of deck edge point", "m");
            zd.SetData(m_dataQuery.GetZFreeboardDeckAtSideBySectionId(intermediatePressure.SectionId.Value, false).z.AsDouble() / 1000);

            if (ExternalPressureType.Pd == extPressureType)
            {
                loadSet.ExternalPressure.AddReference(this.DeckPressureCoefficient, "1-4-5/Table 31");
                this.PW =new DataAttribute<double>(pw, "External hydro Dynamic pressure, P_w", "kN/m2");
                DataAttribute<double> pwd = new DataAttribute<double>(pw, "Pressure at side of the exposed deck, Pw_d", "kN/m2");
                this.PwComponent.AddReference(pwd, "1-4-5/2.2.3");

                string reference = SetRuleReference(loadCase);
                // Points above the draught show the Pw-wl node; points at or below show the load
                // case node. E.g. z = 20 m on a 15 m draught goes to Pw-wl.
                if (intermediatePressure.Location.z.AsDouble() > loadSet.Draught.AsDouble())
                {
                    this.PwComponent.AddReference(psl_wl, "1-4-5/1.3.2");
                }
                else
                {
                    loadSet.ExternalPressure.AddReference(pws, reference, "");
                }
                // The load case node pws gets its coefficient links here even when it was not
                // attached above.
                CommonPressureNodes(loadSet, intermediatePressure, acceleration, hullGirderLoads, lcf, lamda,
                                            pws, loadCaseInitails, loadCase, reference);

                pwd.AddReference(m_density, "1-1-4/Table 1");
                pwd.AddReference(_gravity, "1-4-5/1.3.2");
                pwd.AddReference(zd, "1-4-5/2.2.3");
                pwd.AddReference(loadSet.Draught, "1-1-4/Table 2");
            }
            if (ExternalPressureType.Pw == extPressureType)
            {
                loadSet.ExternalPressure.AddReference(loadSet.Draught, "1-1-4/Table 2");
                loadSet.ExternalPressure.AddReference(m_density, "1-1-4/Table 1");
                loadSet.ExternalPressure.AddReference(_gravity, "1-4-5/1.3.2");

                string reference = SetRuleReference(loadCase);
                if (intermediatePressure.Location.z.AsDouble() > loadSet.Draught.AsDouble())
                {
                    loadSet.ExternalPressure.AddReference(psl_wl, "1-4-5/1.3.2");
                }
                else
                {
                    loadSet.ExternalPressure.AddReference(pws, reference, "");
                }
                CommonPressureNodes(loadSet, intermediatePressure, acceleration, hullGirderLoads, lcf, lamda,
                                            pws, loadCaseInitails, loadCase, reference);
            }
            // psl_wl is new on each call, so its inputs are linked whether or not it was attached
            // above. It references pws under the load case's rule reference.
            if (psl_wl.References == null)
            {
                string referene = SetRuleReference(loadCase);
                psl_wl.AddReference(loadSet.Draught, "1-1-4/Table 2");
                psl_wl.AddReference(m_density, "1-1-4/Table 1");
                psl_wl.AddReference(_gravity, "1-4-5/1.3.2");
                psl_wl.AddReference(pws, referene,"");
            }
        }

        /// <summary>
        /// Maps a load case to the rule reference string used for its wave pressure node. Cases are
        /// compared with ==, so only the exact listed values match; any other value keeps
        /// 1-4-5/1.3. E.g. KH_OP gives 1-4-5/1.3.7.
        /// </summary>
        static string SetRuleReference(EnumLoadCase loadCase)
        {
            string reference = "1-4-5/1.3";

            if (loadCase == EnumLoadCase.KC_BS || loadCase == EnumLoadCase.KC_OS)
            {
                reference = "1-4-5/1.3.2";
            }
            else if (loadCase == EnumLoadCase.KD_OP || loadCase == EnumLoadCase.KD_OS)
            {
                reference = "1-4-5/1.3.3";
            }
            else if ((loadCase == EnumLoadCase.KE_BP || loadCase == EnumLoadCase.KE_BS))
            {
                reference = "1-4-5/1.3.4";
            }
            else if (loadCase == EnumLoadCase.KF_BOP || loadCase == EnumLoadCase.KF_BOS ||
                (loadCase == EnumLoadCase.KF_OOP) || loadCase == EnumLoadCase.KF_OOS)
            {
                reference = "1-4-5/1.3.5";
            }
            else if (loadCase == EnumLoadCase.KG_BOP || loadCase == EnumLoadCase.KG_BOS ||
                (loadCase == EnumLoadCase.KG_OOP) || loadCase == EnumLoadCase.KG_OOS)
            {
                reference = "1-4-5/1.3.6";
            }
            else if (loadCase == EnumLoadCase.KH_BP || loadCase == EnumLoadCase.KH_BS ||
                (loadCase == EnumLoadCase.KH_OP) || loadCase == EnumLoadCase.KH_OS)
            {
                reference = "1-4-5/1.3.7";
            }
            else if (loadCase == EnumLoadCase.KJ_BOP || loadCase == EnumLoadCase.KJ_BOS||
                (loadCase == EnumLoadCase.KJ_OOP) || loadCase == EnumLoadCase.KJ_OOS)
            {
                reference = "1-4-5/1.3.8";
            }
            return reference;
        }
        /// <summary>
        /// Builds the wave pressure part of the tree that PdBsrTree shows. pbsr is labelled P_BSR,
        /// and for Pd, PwComponent is linked to it and to its other inputs on every call, without a
        /// guard. The shared coefficient attributes Fybl, Cw, Lambda and Ft get inputs only if they
        /// have none yet, so the first tree to reach those shared objects decides their links.
        /// </summary>
        public void PWBsrTree(double pw, LoadSet loadSet, IntermediatePressure intermediatePressure, Acceleration acceleration,
                            HullGirderLoads hullGirderLoads, LoadCombinationFactor lcf,
                            double fnl, double fh, double ka, double kp, double lamda, double fyz,
                            ExternalPressureType extPressureType, double pbsr, double pwwl)
        {
            loadSet.ExternalPressure.Explain = null;
            // PW is replaced with a new attribute on every call.
            this.PW = new DataAttribute<double>(pw, "External hydro Dynamic pressure, P_w", "kN/m2");
            PrincipleParticularsModel principleParticularsModel = PrincipleParticularsModel.Instance;
            DataAttribute<double> pws = new DataAttribute<double>(pbsr, "Hydrodynamic wave Pressure,P_BSR", "kN/m2");
            DataAttribute<double> psl_wl = new DataAttribute<double>(pwwl, "Hydrodynamic wave Pressure, Pw-wl", "kN/m2");

            if (ExternalPressureType.Pd == extPressureType)
            {
                this.PwComponent.AddReference(pws, "1-4-5/1.3.2");
                this.PwComponent.AddReference(m_density, "1-1-4/Table 1");
                this.PwComponent.AddReference(_gravity, "1-4-5/1.3.2");
                this.PwComponent.AddReference(new DataAttribute<double>(intermediatePressure.Location.z.AsDouble(), "z-coordinate of Load calculation point", "m"),
                    "1-4-6/Symbols");
                this.PwComponent.AddReference(DeckEdgeZ, "1-4-5/2.2.3");
                this.PwComponent.AddReference(loadSet.Draught, "1-1-4/Table 2");
                this.PwComponent.AddReference(psl_wl, "1-4-5/1.3.2");
                if (psl_wl.References == null)
                {
                    psl_wl.AddReference(pws, "1-4-5/1.3.2");
                    psl_wl.AddReference(m_density, "1-1-4/Table 1");
                    psl_wl.AddReference(_gravity, "1-4-5/1.3.2");
                    psl_wl.AddReference(new DataAttribute<double>(intermediatePressure.Location.z.AsDouble(), "z-coordinate of Load calculation point", "m"),
                        "1-4-6/Symbols");
                    psl_wl.AddReference(DeckEdgeZ, "1-4-5/2.2.3");
                    psl_wl.AddReference(loadSet.Draught, "1-1-4/Table 2");
                }
            }
            if (pws.References == null)
            {
                pws.AddReference(loadSet.Coefficients.Fnl, "1-4-5/1.3.2");
                pws.AddReference(new DataAttribute<double>(LoadPointY, "y-coordinate of load calculation point", "m"), "1-4-5/1.3.2");
                pws.AddReference(acceleration.Theta, "1-4-5/Symbols");
                pws.AddReference(acceleration.Fps, "1-4-5/1.3.5");

                // Renames the shared Cw attribute, so the new display name shows wherever else
                // that object appears.
                hullGirderLoads.Cw.DisplayName = "Wave coefficient, Cw";
                pws.AddReference(hullGirderLoads.Cw, "1-4-5/1.3.2");

                // The L0 node is created from the rule length value.
                pws.AddReference(new DataAttribute<double>(principleParticularsModel.RuleLength.AsDouble(), "Rule length not to be taken less than 110 m,L0", "-"), "1-4-5/1.3.2");
                pws.AddReference(loadSet.Coefficients.Lambda, "1-4-5/1.3.2");
                pws.AddReference(principleParticularsModel.RuleLength, "1-4-5/1.3.2");
            }
            if (this.Fybl.References == null)
            {
                this.Fybl.AddReference(loadSet.Coefficients.Yb, "", "");
                this.Fybl.AddReference(principleParticularsModel.MouldedBreadth, "", "");
            }
            if (hullGirderLoads.Cw.References == null)
            {
                hullGirderLoads.Cw.AddReference(principleParticularsModel.RuleLength, "", "");
            }
            if (loadSet.Coefficients.Lambda.References == null)
            {
                loadSet.Coefficients.Lambda.AddReference(acceleration.Ft, "", "");
                loadSet.Coefficients.Lambda.AddReference(principleParticularsModel.RuleLength, "1-4-5/1.3.2");
            }
            if (acceleration.Ft.References == null)
            {
                acceleration.Ft.AddReference(loadSet.Draught, "1-1-4/Table 2");
                acceleration.Ft.AddReference(principleParticularsModel.ScantlingDraught, "1-4-5/1.3.2");
            }
        }

        /// <summary>
        /// Shows the deck pressure at the load point between the two deck edge pressures, each
        /// linked to the deck pressure coefficient and PwComponent. pdAtBsr, pdSbPd and pdPtPd are
        /// new on each call. The side pressure tree from PWBsrTree is built inside the pdAtBsr
        /// guard, with phs passed as its pbsr value.
        /// </summary>
        public void PdBsrTree(double pd, LoadSet loadSet, IntermediatePressure intermediatePressure, Acceleration acceleration,
                            HullGirderLoads hullGirderLoads, LoadCombinationFactor lcf,
                            double fnl, double fh, double ka, double kp, double lamda, double fyz,
                            ExternalPressureType extPressureType, double pdPort, double pdStarBoard, double pw, double phs, double pwwl)
        {
            loadSet.ExternalPressure.Explain = null;
            DataAttribute<double> pdAtBsr = new DataAttribute<double>(pd, "Linear interpolation of Starboard and port deck pressure,Pd", "kN/m2");
            DataAttribute<double> pdSbPd = new DataAttribute<double>(pdPort, "Pressure at starboard deck edge, P_d-stb", "kN/m2");
            DataAttribute<double> pdPtPd = new DataAttribute<double>(pdStarBoard, "Pressure at port deck edge, P_d-pt", "kN/m2");

            if (pdAtBsr.References == null)
            {
                pdAtBsr.AddReference(pdSbPd, "1-4-5/2.2.4");
                pdAtBsr.AddReference(pdPtPd, "1-4-5/2.2.4");
                // LoadPointY, stored by DynamicPressureComponents, appears here as the port deck
                // edge y, next to the load point's own y.
                pdAtBsr.AddReference(new DataAttribute<double>(LoadPointY, "y-coordinate of Deck edge point at port side,YD_p", "m"), "1-4-5/2.2.4");
                pdAtBsr.AddReference(new DataAttribute<double>(intermediatePressure.Location.y.AsDouble(), "y- coordinate of Load calculation point", "m"), "1-4-6/Symbols");

                PWBsrTree(pw, loadSet, intermediatePressure, acceleration, hullGirderLoads, lcf,
                    fnl, fh, ka, kp, lamda, fyz, extPressureType, phs, pwwl);
            }

            if (pdSbPd.References == null)
            {
                pdSbPd.AddReference(this.DeckPressureCoefficient,"1-4-5/Table 31");
                pdSbPd.AddReference(this.PwComponent, "1-4-5/1.3.2");
            }
            if (pdPtPd.References == null)
            {
                pdPtPd.AddReference(this.DeckPressureCoefficient, "1-4-5/Table 31");
                pdPtPd.AddReference(this.PwComponent, "1-4-5/1.3.2");
            }
            // pdAtBsr is attached only when the load set's ExternalPressure has no references yet.
            if (loadSet.ExternalPressure.References == null)
            {
                loadSet.ExternalPressure.AddReference(pdAtBsr, "1-6-4/1.1.1");
            }
        }

        /// <summary>
        /// Links the inputs of a wave pressure node and of the shared coefficient attributes it
        /// depends on. Every node gets Fps, Fnl, Cw, an L0 node, the rule length and Lambda.
        /// Substrings of name add more: SR adds Theta and FyB1; HS and FS add Fh; SP, HS, FS, ST
        /// and SA add Fyz; ST, SA, HS and FS add Ka and Kp; SA adds Ft.
        /// </summary>
        public void CommonPressureNodes(LoadSet loadSet, IntermediatePressure intermediatePressure, Acceleration acceleration,
                                        HullGirderLoads hullGirderLoads, LoadCombinationFactor lcf,
                                                    double lamda, DataAttribute<double> _pressure, string name, EnumLoadCase loadCase, string ruleReference)
        {
            PrincipleParticularsModel principleParticularsModel = PrincipleParticularsModel.Instance;

            // A labelled copy of Fyb carries the Ka, Kp and Fyz links, so the Fyb attribute itself
            // gets none of them.
            DataAttribute<double> fyb = new DataAttribute<double>(this.Fyb.AsDouble(), this.Fyb.Name, this.Fyb.Unit);
            // Links are made only while _pressure has none, so a node passed in a second time
            // keeps its first set.
            if (_pressure.References == null)
            {
                _pressure.AddReference(acceleration.Fps, ruleReference);
                _pressure.AddReference(loadSet.Coefficients.Fnl, ruleReference);
                if (name.Contains("SR"))
                {
                    _pressure.AddReference(acceleration.Theta, "1-4-5/1.3.2");
                    _pressure.AddReference(this.Fybl, "1-4-5/1.3.2");
                }
                if (name.Contains("HS") || name.Contains("FS"))
                {
                    _pressure.AddReference(loadSet.Coefficients.Fh, ruleReference);
                }
                if (name.Contains("SP") || name.Contains("HS") || name.Contains("FS") || name.Contains("ST") || name.Contains("SA"))
                {
                    _pressure.AddReference(loadSet.Coefficients.Fyz, ruleReference);
                }
                if (name.Contains("ST") || name.Contains("SA") || name.Contains("HS") || name.Contains("FS"))
                {
                    _pressure.AddReference(loadSet.Coefficients.Ka, ruleReference);
                    _pressure.AddReference(loadSet.Coefficients.Kp, ruleReference);
                }
                hullGirderLoads.Cw.DisplayName = "Wave coefficient, Cw";
                _pressure.AddReference(hullGirderLoads.Cw, ruleReference);
                _pressure.AddReference(new DataAttribute<double>(principleParticularsModel.RuleLength.AsDouble(), "Reference length, L0", "m"), "1-1-4/Table 2");
                _pressure.AddReference(principleParticularsModel.RuleLength, "1-4-5/1.3.2");
                _pressure.AddReference(loadSet.Coefficients.Lambda, "1-4-5/1.3.2");
                if (name.Contains("SA"))
                {
                    _pressure.AddReference(acceleration.Ft, "1-4-5/1.3.2");
                }
            }
            // Each coefficient below is shared through the load set, acceleration or factor
            // objects, and under these guards whichever tree reaches it first defines its inputs.
            if (loadSet.Coefficients.Fh.References == null)
            {
                loadSet.Coefficients.Fh.AddReference(acceleration.Ft, "1-4-5/1.3.2");
            }
            if (acceleration.Ft.References == null)
            {
                acceleration.Ft.AddReference(loadSet.Draught, "1-1-4/Table 2");
                acceleration.Ft.AddReference(principleParticularsModel.ScantlingDraught, "1-4-5/1.3.2");
            }
            if (loadSet.Coefficients.Ka.References == null)
            {
                loadSet.Coefficients.Ka.AddReference(acceleration.Ft, "1-4-5/1.3.2");
                loadSet.Coefficients.Ka.AddReference(fyb, "1-4-5/Symbols");
                // Sets the display name of the shared Fxl attribute before linking it.
                lcf.Fxl.DisplayName = "Ratio, FxL";
                loadSet.Coefficients.Ka.AddReference(lcf.Fxl, "1-4-2/Symbols");
            }
            if (fyb.References == null)
            {
                fyb.AddReference(new DataAttribute<double>(intermediatePressure.Location.y.AsDouble(), "Y-coordinate of the deck edge point, Y", "m"), "1-4-5/1.3.2");
                fyb.AddReference(new DataAttribute<double>(this.MouldedBreadthAtWaterline, "Moulded breadth at water line, Bx", "m"), "1-4-5/Symbols");
            }
            if (this.Fybl.References == null)
            {
                this.Fybl.AddReference(new DataAttribute<double>(intermediatePressure.Location.y.AsDouble(), "Y-coordinate of the deck edge point, Y", "m"), "1-4-5/1.3.2");
                this.Fybl.AddReference(new DataAttribute<double>(principleParticularsModel.MouldedBreadth.AsDouble(), "Moulded breadth, B", "m"), "1-4-5/1.3.2");
            }
            if (lcf.Fxl.References == null)
            {
                lcf.Fxl.AddReference(new DataAttribute<double>(intermediatePressure.Location.x.AsDouble(), "X-coordinate of the load point, X", "m"), "1-4-5/Symbols");
                lcf.Fxl.AddReference(principleParticularsModel.RuleLength, "1-4-2/Symbols");
            }
            if (loadSet.Coefficients.Kp.References == null)
            {
                loadSet.Coefficients.Kp.AddReference(acceleration.Ft, "1-4-5/1.3.2");
                loadSet.Coefficients.Kp.AddReference(fyb, "1-4-5/Symbols");
                loadSet.Coefficients.Kp.AddReference(lcf.Fxl, "1-4-2/Symbols");
            }
            if (loadSet.Coefficients.Fyz.References == null)
            {
                // Reads DeckEdgeZ, which is null until DynamicPressureComponents has run for this
                // instance.
                loadSet.Coefficients.Fyz.AddReference(new DataAttribute<double>(DeckEdgeZ.AsDouble(), "Z-coordinate of the load point, Z", "m"), "1-4-5/2.2.3");
                // Renames the load set's draught attribute, a change visible wherever that object
                // is shown.
                loadSet.Draught.DisplayName = "Midship draught for loading condition, TLC";
                loadSet.Coefficients.Fyz.AddReference(loadSet.Draught, "1-4-5/1.3.2");
                loadSet.Coefficients.Fyz.AddReference(fyb, "1-4-5/Symbols");
            }
            if (hullGirderLoads.Cw.References == null)
            {
                hullGirderLoads.Cw.AddReference(principleParticularsModel.RuleLength, "", "");
            }
            if (loadSet.Coefficients.Lambda.References == null)
            {
                loadSet.Coefficients.Lambda.AddReference(acceleration.Ft, "", "");
                loadSet.Coefficients.Lambda.AddReference(principleParticularsModel.RuleLength, "1-4-5/1.3.2");
            }
        }

        /// <summary>
        /// Builds a fresh vertical acceleration node from AzEnv and links Fps, the heave, pitch and
        /// roll components, Ft, R and the rule length. Because the node is new, no guard is needed
        /// and each call gives a separate tree.
        /// </summary>
        private DataAttribute<double> VertAccTree_az(Acceleration acceleration)
        {
            DataAttribute<double> az = new DataAttribute<double>(acceleration.AzEnv.AsDouble(), "Vertical acceleration, az", "m/s2");
            az.AddReference(acceleration.Fps, "1-4-2/Symbols");
            az.AddReference(acceleration.Aheave, "1-4-3/2.2.3");
            az.AddReference(acceleration.Ft, "1-4-2/Symbols");
            az.AddReference(acceleration.ApitchZ, "1-4-3/2.2.4"); 
            az.AddReference(acceleration.R, "1-4-2/Symbols");
            az.AddReference(acceleration.ArollZ, "1-4-3/2.2.5");
            az.AddReference(PrincipleParticularsModel.Instance.RuleLength, "1-1-4/Table 2");
            return az;
        }
        #endregion------------------------------

        #region Members the other pieces name
        /// <summary>
        /// Ft, PDeck and Chi, which the constructor resets and DynamicPressureComponents fills:
        /// the draught ratio term, the hydrostatic pressure at the load point and the coefficient
        /// CHI.
        /// </summary>
        public DataAttribute<double> Ft { get; set; } = new DataAttribute<double>(0.0, "Ratio, ft", "-");
        /// <summary>
        /// DynamicDeckPressureComponent also overwrites this value, and both the Pw and Pd formulas
        /// read it.
        /// </summary>
        public DataAttribute<double> PDeck { get; set; } = new DataAttribute<double>(0.0, "Hydrostatic pressure at the load point", "kN/m2");
        public DataAttribute<double> Chi { get; set; }

        /// <summary>
        /// The wave crest flag and the load point factors the pressure hands on to the load set's
        /// grid data. Nothing in the program sets them, so they keep these values.
        /// </summary>
        public DataAttribute<bool> PW1_Crest { get; set; } = new DataAttribute<bool>(false);
        public double ExternalLpf1 { get; set; }
        public double ExternalLpf2 { get; set; }

        /// <summary>
        /// The static external pressure (Ps) by the form Pressure calls.
        /// </summary>
        public double CalculateExternalPressureByType(ExternalPressureType extPressure, IntermediatePressure intermediatePressure, double draught)
        {
            // Static is treated as Ps, and every other type passes through unchanged. E.g. Pds
            // still gives the static deck pressure, and an unmatched type gives 0.
            return CalculatePressure(extPressure == ExternalPressureType.Static ? ExternalPressureType.Ps : extPressure, intermediatePressure, draught);
        }

        /// <summary>
        /// The dynamic external pressure (Pw) by the form Pressure calls. The pendulum, crest and
        /// additional components it asks for are not worked out by this class: they are 0.
        /// </summary>
        public double CalculateExternalPressureByType(ExternalPressureType extPressure, IntermediatePressure intermediatePressure, LoadSet loadset,
            Acceleration acceleration, LoadCombinationFactor lcf, EnumLoadCase loadCase, HullGirderLoads hullGirderLoads,
            out double rollPendulumPr, out double surgePendulumPx, out double yawPendulumPt, out double crestPw1, out double crestPw2, out double additionalPw)
        {
            // The coefficients from CalculatePressure land in these locals and are dropped.
            double fnl, fh, ka, kp, lamda, fyz;
            rollPendulumPr = surgePendulumPx = yawPendulumPt = crestPw1 = crestPw2 = additionalPw = 0.0;
            // Dynamic is treated as Pw, while Pd and Pdld pass through. The component methods must
            // still run first for the point.
            return CalculatePressure(extPressure == ExternalPressureType.Dynamic ? ExternalPressureType.Pw : extPressure, intermediatePressure, loadset,
                acceleration, lcf, loadCase, hullGirderLoads, out fnl, out fh, out ka, out kp, out lamda, out fyz);
        }
        #endregion
    }
}
