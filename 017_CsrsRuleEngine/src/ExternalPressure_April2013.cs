/*
 * Computes bottom slamming pressure for one compartment, and hydrodynamic and dynamic deck
 * pressures, by passing inputs to the static methods of ExternalLoadFormula_April2013. The
 * slamming method reads rule length and block coefficient from the PrincipleParticularsModel
 * singleton, and reads the double bottom height from the ModelManager resolved from the container.
 * It chooses a branch by the compartment's content type. When Composite.IntermediateCalc is set,
 * it also builds a tree of DataAttribute inputs tagged with rule references. The two wave pressure
 * methods may reset the inherited Fyb, then pass it with PDeck, L0, Fybl and m_density to the
 * formula.
 */
using System;

using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using Csrs.Common.Base;
using Csrs.Common;


namespace Csrs.RuleEngine
{
    /// <summary>
    /// Calculates the bottom slamming, hydrodynamic and dynamic deck pressures.
    /// </summary>    
    public class ExternalPressure_April2013 : ExternalPressure
    {
        #region Constructors
        /// <summary>
        /// Holds no state of its own; all inputs come from arguments, shared models and inherited
        /// attributes.
        /// </summary>
        public ExternalPressure_April2013()
        {
        }
        #endregion

        #region Methods

        /// <summary>
        /// Returns Psl.Value. For any content type other than FullBallastTank or EmptyBallastTank,
        /// neither branch runs, so the result is 0 and Fsl is a new zero-valued attribute. Fsl is
        /// assigned at the start because it is an out parameter and must be set on every path.
        /// </summary>
        public override double BtmSlammingPressure_Psl(double x, CompartmentInformation compcontent, double tff, double tfe,
                                                                  StrakeTypes? strakeType,
                                                                  int sectionId, double z, out DataAttribute<double> Fsl)
        {
            // The model manager supplies the double bottom height for the given section id.
            IDataQueryAPI plscDAF = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            PrincipleParticularsModel PPModel = PrincipleParticularsModel.Instance;
            
            double length = PPModel.RuleLength.Value;
            double cb = PPModel.BlockCoeff.Value;
            // The double bottom (floor) depth is divided by 1000 before it is compared with z_top,
            // which is recorded in m. For example, 3200 gives 3.2.
            double fbdepth = (plscDAF.GetDoubleBottomHeight(sectionId) / 1000);
            
            ContentType comptc = compcontent.ContentType.Value;
            double den = compcontent.Density.Value;
            double z_top = compcontent.ZTop.Value;
            // Longitudinal position as a fraction of rule length, for example x = 150 and L = 300
            // give 0.5. d_Fsl holds the same ratio as a traceable attribute, and both are passed
            // to the formula.
            double fs = x / (length);
            DataAttribute<double> d_Fsl = new DataAttribute<double>(0, "Ratio,FxL", "-");
            d_Fsl.SetValue(x / length);
            DataAttribute<double> Psl = new DataAttribute<double>(0, "kN/m2");
            Fsl = new DataAttribute<double>(0, "Patch load, F_sl", "kN");
            double Psl1 = 0;
            double coeff_c1 = 0;
            double coeff_c2 = 0;
            double cSLft = 0;
            double cSLet = 0;
            DataAttribute<double> d_C1 = new DataAttribute<double>(0, "Coefficient, C1", "-");
            DataAttribute<double> d_C2 = new DataAttribute<double>(0, "Coefficient, C2", "-");
            DataAttribute<double> d_CSLft = new DataAttribute<double>(0, "Slamming coefficient for full ballast tank,cSL-ft", "-");
            DataAttribute<double> d_CSLet = new DataAttribute<double>(0, "Slamming coefficient for full ballast tank,cSL-et", "-"); 
            
            // z_top is capped at the double bottom depth only for Category A bottom or double
            // bottom slamming strakes in an empty ballast tank. For example, z_top 5.0 and a depth
            // of 3.2 give 3.2. A null strakeType matches neither comparison, so z_top is left
            // unchanged.
            if (strakeType == StrakeTypes.Category_A_Bottom_Slamming || strakeType == StrakeTypes.Category_A_Double_Bottom_Slamming)
            {
                if (ContentType.EmptyBallastTank == comptc)
                {
                    z_top = Math.Min(z_top, fbdepth);
                }
            }

            // Both branches call the same formula. comptc is passed in so the formula can tell the
            // cases apart, and because comptc holds a single value, at most one branch runs.
            if (comptc == ContentType.FullBallastTank)
            {
                // Psl1 comes back as the longitudinal distribution factor f_sl, and the four
                // coefficients come back through out parameters for use in the trace below.
                Psl.SetValue(ExternalLoadFormula_April2013.BtmSlammingPressure_Psl(
                    length,
                    fs,
                    d_Fsl.Value,
                    cb,
                    tfe,
                    tff,
                    comptc,
                    den,
                    z_top,
                    z,
                    out Psl1,
                    out coeff_c1,
                    out coeff_c2,
                    out cSLft,
                    out cSLet));
                // The out coefficients are copied into named attributes so they can appear as
                // inputs in the intermediate-calculation tree.
                d_C1.SetValue(coeff_c1);
                d_C2.SetValue(coeff_c2);
                d_CSLft.SetValue(cSLft);
                d_CSLet.SetValue(cSLet);


                //Empty ballast condition Bottom slamming Pressure, Psl
                DataAttribute<double> dFsl_d_bfactor = new DataAttribute<double>(Psl1, "Longitudinal slamming distribution factor,f_sl", "-");
                // The dependency tree is built only when intermediate calculations are requested.
                // Otherwise only the numeric values set above are kept.
                if (Composite.IntermediateCalc)
                {
                    // Each GetCompositeAttribute() == null check ensures an attribute receives its
                    // child inputs only once. Psl is attached to Fsl as its input, with the rule
                    // reference.
                    if (Fsl.GetCompositeAttribute() == null)
                    {
                        Psl.SetActivity("Empty ballast condition Bottom slamming Pressure, Psl");
                        Fsl.SetValue(Psl, "1-4-5/3.2.1", "");

                    }
                    if (Psl.GetCompositeAttribute() == null)
                    {
                        
                        // Lists g, L, f_sl and the slamming coefficients as the inputs from which
                        // Psl was obtained in this branch.
                        Psl.SetValue(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration,g", "m/s2"), "1-1-4/Table 1", "");

                        Psl.SetValue(new DataAttribute<double>(length, "Rule Length, L", "m"), "1-1-4/Table 2", "");

                        Psl.SetValue(dFsl_d_bfactor, "1-4-5/3.2.1", "");

                        Psl.SetValue(d_CSLet, "1-4-5/3.2.1", "");

                        Psl.SetValue(d_C1, "1-4-5/3.2.1", "");

                        Psl.SetValue(d_CSLet, "1-4-5/3.2.1", "");

                    }

                    //Longitudinal distribution factor for empty ballast tank: f_sl
                    if (dFsl_d_bfactor.GetCompositeAttribute() == null)
                    {
                        
                        // f_sl is traced back to the point's x-coordinate, the rule length and C2.
                        dFsl_d_bfactor.SetValue(new DataAttribute<double>(x, "x-coordinate of calculation point with respect to coordinate system,x", "m"), "1-4-4/2.2.2", "");

                        dFsl_d_bfactor.SetValue(new DataAttribute<double>(length, "Rule Length, L", "m"), "1-1-4/Table 2", "");

                        dFsl_d_bfactor.SetValue(d_C2, "1-4-5/3.2.1", "");


                    }

                    // The empty-tank slamming coefficient is traced to the empty-ballast draught
                    // at the forward perpendicular and the rule length.
                    if (d_CSLet.GetCompositeAttribute() == null)
                    {
                        d_CSLet.SetValue(new DataAttribute<double>(tfe, "Design Slamming Draught at the F.P for the case of Empty Ballast Tank or Void Space,TF-e", "m"), "1-4-5/3.2.1", "");

                        d_CSLet.SetValue(new DataAttribute<double>(length, "Rule Length, L", "m"), "1-1-4/Table 2", "");

                    }
                    // C2 depends on both rule length and block coefficient. C1 below is traced to
                    // rule length only.
                    if (d_C2.GetCompositeAttribute() == null)
                    {
                        d_C2.SetValue(new DataAttribute<double>(length, "Rule Length, L", "m"), "1-1-4/Table 2", "");
                        d_C2.SetValue(new DataAttribute<double>(cb, "Block coefficient, CB", "-"), "1-1-4/Table 2", "");
                    }
                    if (d_C1.GetCompositeAttribute() == null)
                    {
                        d_C1.SetValue(new DataAttribute<double>(length, "Rule Length, L", "m"), "1-1-4/Table 2", "");

                    }
                    if (d_C2.GetCompositeAttribute() == null)
                    {
                        d_C2.SetValue(new DataAttribute<double>(length, "Rule Length, L", "m"), "1-1-4/Table 2", "");
                    }

                }
            }

            // Same formula call as the other branch, but the trace uses the full-ballast
            // coefficient cSL-ft. It also adds density, z_top and z as inputs.
            if (comptc == ContentType.EmptyBallastTank)
            {
                Psl.SetValue(ExternalLoadFormula_April2013.BtmSlammingPressure_Psl(
                    length,
                    fs,
                    d_Fsl.Value,
                    cb,
                    tfe,
                    tff,
                    comptc,
                    den,
                    z_top,
                    z,
                    out Psl1,
                    out coeff_c1,
                    out coeff_c2,
                    out cSLft,
                    out cSLet));
                d_C1.SetValue(coeff_c1);
                d_C2.SetValue(coeff_c2);
                d_CSLft.SetValue(cSLft);
                d_CSLet.SetValue(cSLet);

                //Full ballast condition Bottom slamming Pressure, Psl
                DataAttribute<double> dFsl_d_bfactor = new DataAttribute<double>(Psl1, "Longitudinal slamming distribution factor,f_sl", "-");
                if (Composite.IntermediateCalc)
                {
                    if (Fsl.GetCompositeAttribute() == null)
                    {

                        Psl.SetActivity("Full ballast condition Bottom slamming Pressure, Psl");
                        Fsl.SetValue(Psl, "1-4-5/3.2.1", "");


                    }


                    if (Psl.GetCompositeAttribute() == null)
                    {
                        
                        Psl.SetValue(new DataAttribute<double>(CGD.sm_g, "Gravity Acceleration,g", "m/s2"), "1-1-4/Table 1", "");
                        // The choice of inputs depends on the length threshold of 170 m. For
                        // example, L = 160 attaches L directly, while L = 250 attaches C1 instead,
                        // so exactly one of the two is listed.
                        if (length < 170.0)
                            Psl.SetValue(new DataAttribute<double>(length, "Rule Length, L", "m"), "1-1-4/Table 2", "");

                        Psl.SetValue(dFsl_d_bfactor, "1-4-5/3.2.1", "");

                        Psl.SetValue(d_CSLft, "1-4-5/3.2.1", "");

                        if (length >= 170.0)
                            Psl.SetValue(d_C1, "1-4-5/3.2.1", "");

                        //Density of Sea Water
                        Psl.SetValue(new DataAttribute<double>(den, "Density of sea water, rho", "t/m3"), "1-1-4/Table1", "");

                        //Highest Point height
                        Psl.SetValue(new DataAttribute<double>(z_top, "Z-coordinate of the highest point of the tank, Z_top", "m"), "1-4-5/3.2.1", "");

                        //z_sl

                        Psl.SetValue(new DataAttribute<double>(z, "z-coordinate of Load calculation point", "m"),
                            "1-4-6/Symbols", "");
                    }

                    //fsl
                    if (dFsl_d_bfactor.GetCompositeAttribute() == null)
                    {
                        

                        dFsl_d_bfactor.SetValue(new DataAttribute<double>(x, "x-coordinate of calculation point with respect to coordinate system,x", "m"), "1-4-4/2.2.2", "");

                        dFsl_d_bfactor.SetValue(new DataAttribute<double>(length, "Rule Length, L", "m"), "1-1-4/Table 2", "");

                        dFsl_d_bfactor.SetValue(d_C2, "1-4-5/3.2.1", "");
                    }

                    // The x/L ratio is traced only in this branch, from x and L.
                    if (d_Fsl.GetCompositeAttribute() == null)
                    {
                        d_Fsl.SetValue(new DataAttribute<double>(x, "X-coordinate of the load point", "m"), "1-4-2/Symbols", "");

                        d_Fsl.SetValue(new DataAttribute<double>(length, "Rule Length, L", "m"), "1-1-4/Table 2", "");


                    }

                    if (d_C2.GetCompositeAttribute() == null)
                    {
                        d_C2.SetValue(new DataAttribute<double>(length, "Rule Length, L", "m"), "1-1-4/Table 2", "");
                        d_C2.SetValue(new DataAttribute<double>(cb, "Block coefficient, CB", "-"), "1-1-4/Table 2", "");
                    }

                    // The full-ballast coefficient is traced to the full-ballast draught TF-f and
                    // the rule length.
                    if (d_CSLft.GetCompositeAttribute() == null)
                    {
                        d_CSLft.SetValue(new DataAttribute<double>(tff, "Design slamming draught at the FP, TF-f", "m"), "1-4-5/3.2.1", "");

                        d_CSLft.SetValue(new DataAttribute<double>(length, "Rule Length, L", "m"), "1-1-4/Table 2", "");
                    }

                    if (d_C1.GetCompositeAttribute() == null)
                    {
                        d_C1.SetValue(new DataAttribute<double>(length, "Rule Length, L", "m"), "1-1-4/Table 2", "");

                    }

                }
            }
            // This is the value set by the formula in whichever branch ran, or 0 if neither ran.
            return Psl.Value;
        }
        #endregion


        /// <summary>
        /// Returns the formula result unchanged. The out values are zeroed first, then overwritten
        /// by the formula's own out parameters.
        /// </summary>
        public override double HydroDynamicPressure_Pw(AssessmentType assessment, EnumDesignLoadScenario loadScenario,
                                                            EnumLoadCase loadCase, 
                                                            double lcpY, double z, double tlc, double fps, double cw, 
                                                            double l, double ft, 
                                                            double theta, double fxl, double cb, double tTheta, double b, double bx,
                                                            out double fnl, out double fh, out double ka, out double kp, out double lamda, 
                                                            out double fyz, out double phs, out double pwwl)
        
        {
            double result = 0;
            fnl = 0;
            fh = 0;
            ka = 0;
            kp = 0;
            lamda = 0;
            fyz = 0;
            phs = 0;
            pwwl = 0;

            // For load cases outside this list, a zero bx forces the inherited Fyb to 0 before its
            // value is read below. The reset stays in the shared attribute, so later calls on this
            // object see 0 unless Fyb is set again. For listed load cases, Fyb keeps its current
            // value.
            if (loadCase != EnumLoadCase.LL9 && loadCase != EnumLoadCase.LL10 && loadCase != EnumLoadCase.LL12 &&
                loadCase != EnumLoadCase.LL13 && loadCase != EnumLoadCase.LL20 && loadCase != EnumLoadCase.LL10 &&
                loadCase != EnumLoadCase.LL23 && loadCase != EnumLoadCase.LL24)
            {
                if (bx == 0)
                    this.Fyb.SetValue(0);
            }

            // Besides the arguments, the inherited deck pressure, density, L0, Fybl and Fyb are
            // read here. These must be populated before this method is called.
            result = ExternalLoadFormula_April2013.HydroDynamicPressure_Pw(assessment, loadScenario, loadCase,
                                      this.PDeck.Value, z, tlc, m_density.Value,
                                      fps, cw, this.L0.Value, l, ft, lcpY,
                                      theta, this.Fybl.Value, this.Fyb.Value,
                                      fxl, cb, tTheta, b, bx, out fnl, out fh, out ka, out kp, out lamda,
                                      out fyz, out phs, out pwwl);
            
            return result;
        }

        /// <summary>
        /// Follows the same steps as HydroDynamicPressure_Pw. It also passes AkaOSA,
        /// DeckPressureCoefficient and yb, and returns port, starboard and combined values through
        /// out parameters. pwdPort, pwdStarBoard and pw are not pre-zeroed; they are assigned only
        /// by the formula call.
        /// </summary>
        public override double DynamicDeckPressure_Pd(double b, double bx,AssessmentType assessment, EnumDesignLoadScenario loadScenario, EnumLoadCase loadCase,
                                                                    double y, double z, double tlc, double fps, double cw,
                                                                    double l, double ft, double theta, double fxl, double cb, double tTheta, double yb,
                                                                    out double fnl, out double fh, out double ka, out double kp, out double lamda,
                                                                    out double fyz, out double phs, out double pwwl,
                                                                    out double pwdPort, out double pwdStarBoard, out double pw)
        {
            double result = 0;
            fnl = 0;
            fh = 0;
            ka = 0;
            kp = 0;
            lamda = 0;
            fyz = 0;
            phs = 0;
            pwwl = 0;

            // Uses the same load-case list and zero-bx reset of Fyb as the hydrodynamic method, so
            // both methods share the same Fyb side effect.
            if (loadCase != EnumLoadCase.LL9 && loadCase != EnumLoadCase.LL10 && loadCase != EnumLoadCase.LL12 &&
                loadCase != EnumLoadCase.LL13 && loadCase != EnumLoadCase.LL20 && loadCase != EnumLoadCase.LL10 &&
                loadCase != EnumLoadCase.LL23 && loadCase != EnumLoadCase.LL24)
            {
                if (bx == 0)
                    this.Fyb.SetValue(0);
            }

            // The breadth arguments b and bx come first here, unlike the hydrodynamic call, and yb
            // is passed in place of the y-coordinate position used for lcpY there.
            result = ExternalLoadFormula_April2013.DynamicDeckPressure_Pd(this.AkaOSA.Value, this.DeckPressureCoefficient.Value, b, bx, assessment, loadScenario, loadCase,
                                      this.PDeck.Value, z, tlc, m_density.Value,
                                      fps, cw, this.L0.Value, l, ft, y,
                                      theta, this.Fybl.Value, this.Fyb.Value,
                                      fxl, cb, tTheta, yb, out fnl, out fh, out ka, out kp, out lamda,
                                      out fyz, out phs, out pwwl, out pwdPort, out pwdStarBoard, out pw);
            
            return result;
        }
    }
}
