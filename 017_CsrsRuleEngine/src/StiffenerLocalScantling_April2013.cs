namespace Csrs.RuleEngine
{
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;

    /// <summary>
    /// Extends the <see cref="StiffenerLocalScantling"/> class for CSR compliant
    /// local scantling calculations based on the April 2013 version of 1-3-7.
    /// </summary>
    public partial class StiffenerLocalScantling_April2013 : StiffenerLocalScantling
    {
        #region methods

        public StiffenerLocalScantling_April2013()
         : base()
        {
        }

        /// <summary>
        /// Performs the offered plastic section modulus calculation for the specified stiffener.
        /// The calculation is based on the "RULE April 2013" version of the CSR Tanker rules.
        /// </summary>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/stiffener'/>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/stiffenerOutput'/>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/lshr'/>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/plateCorr'/>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/sectionProp'/>
        public override double PlasticSectionModulusOfferd(
            StiffenerProperty stiffener,
            LSStiffener stiffenerOutput,
            double lshr,
            double plateCorr,
            double[] sectionProp)
        {
            // Each coefficient starts at zero and carries a title and unit, so it can be traced in
            // the report with its rule reference.
            DataAttribute<double> coeffFb = new DataAttribute<double>(0.0, "Coefficient , fb", "-");
            DataAttribute<double> beta = new DataAttribute<double>(0.0, "Coefficient , Beta", "-");
            DataAttribute<double> gamma = new DataAttribute<double>(0.0, "Coefficient , Gamma", "-");
            DataAttribute<double> phi_w = new DataAttribute<double>(0.0, "Angle, PHI_w", "deg");
            int count = 0;
            // Angles above 90 degrees are folded back into the 0 to 90 range, so 120 gives 60 and
            // 90 stays 90. Later equations only ever see this acute value.
            phi_w.Value = (stiffener.StiffenerAngle.Value > 90.0) ? 180.0 - stiffener.StiffenerAngle.Value : stiffener.StiffenerAngle.Value;
            count = LateralForceFactorCalculation.StiffenerIsPartofSecondaryMembers(stiffener.ExtentTypeBottomOfStiffener.Value, stiffener.ExtentTypeTopOfStiffener.Value);

            // fb depends only on how many of the stiffener's ends a primary supporting member
            // holds.
            coeffFb.Value = LateralForceFactorCalculation.Fbdg(count);

            // The whole derivation only runs when m_stiffResr is set. Otherwise the attributes and
            // the return value keep whatever this instance already held.
            if (m_stiffResr != null)
            {
                double bfctr = m_stiffResr.flangearea.Value;
                double hfctr = stiffenerOutput.Hw.Value;

                // For bulb profiles the web height and flange thickness come from the bulb's
                // equivalent angle instead of the profile inputs. This block must
                // run before Hctr and Bctr are set, because both read hfctr and bfctr.
                if (m_stiffResr.StiffenerProfile.Value == StiffenerProfileType.OptimizedBulb ||
                    m_stiffResr.StiffenerProfile.Value == StiffenerProfileType.Bulb)
                {
                    double[] area = AreaCalcForSimilarSections(
                                                        m_stiffResr.WebHeight.Value,
                                                        m_stiffResr.WebThickness.Value,
                                                        m_stiffResr.FlangeWidth.Value,
                                                        m_stiffResr.FlangeThickness.Value,
                                                        m_stiffResr.Angle.Value,
                                                        sectionProp);
                    hfctr = area[2];
                    bfctr = area[3];

                    // The stiffener height becomes area[4] plus the flange thickness just taken
                    // from area[3]. Every later use of m_stiffenerIntermediate.Hstf in
                    // this method sees this sum.
                    m_stiffenerIntermediate.Hstf.Value = area[4] + bfctr;
                }
                StiffenerProfileType type = m_stiffResr.StiffenerProfile.Value;
                // Only angle bars and bulbs take their design height from the equivalent angle.
                // Every other type takes the web height from the output
                // unchanged.
                Hctr.Value = (type == StiffenerProfileType.L || type == StiffenerProfileType.OptimizedBulb ||
                              type == StiffenerProfileType.Bulb)
                                  ? ExtendOrReduceHeightByUflFactor(type, hfctr, stiffenerOutput.Bf.Value)
                                  : stiffenerOutput.Hw.Value;

                // The same three profile types take their design flange from it too. The remaining types
                // use the flange area from the output as it stands.
                Bctr.Value = (type == StiffenerProfileType.L || type == StiffenerProfileType.OptimizedBulb || type == StiffenerProfileType.Bulb)
                                  ? ExtendFlangeWidth(type, bfctr, stiffenerOutput.Bf.Value)
                                  : stiffenerOutput.Af.Value;

                // The return value is not used, so this call matters only through what it changes
                // on this instance. It sits before the plastic modulus and flange factor steps.
                ReducedSlendernessRatio(type, count);

                NetPlasticSectionModulus(
                                    type,
                                    m_stiffenerIntermediate.Hstf.Value,
                                    bfctr,
                                    stiffenerOutput.Bf.Value,
                                    plateCorr);

                // The reduced flange thickness is worked out before beta, because beta takes it as
                // its last argument.
                FlangeThicknessReduced.Value = FlangeFactorCsrHSnew3(
                                    type,
                                    m_stiffenerIntermediate.Hstf.Value,
                                    bfctr,
                                    Bctr.Value);

                beta.Value = FlangeFactorCSRImpr(type,
                                                 false,
                                                 stiffenerOutput.TwIn.Value,
                                                 coeffFb.Value,
                                                 lshr,
                                                 Hctr.Value,
                                                 Bctr.Value,
                                                 FlangeThicknessReduced.Value);

                // Gamma depends only on beta, so it must follow the beta calculation.
                gamma.Value = ColumnBucklingUFactor(beta.Value);

                FlangeArea.Value = FlangeFactorCSRHReduced(type,
                                                           Hctr.Value,
                                                           Bctr.Value);

                ColumnFactor_Fr.Value = ColumnFactor_Fr_CSRHReduced(type,
                                                                    Hctr.Value,
                                                                    m_stiffResr.WebThickness.Value);

                // The web-thickness note for 1-3-7/1.4.6 is written only when Fr carries no rule
                // reference of its own. It is also skipped for bulb, T, stud-stiffened, and
                // flat-bar types.
                if (ColumnFactor_Fr.Reference == null &&
                    (type != StiffenerProfileType.L_bulb) &&
                    (type != StiffenerProfileType.DE_bulb_angle) &&
                    (type != StiffenerProfileType.T_profile) &&
                    (type != StiffenerProfileType.StudStiffenedPlate) &&
                    (type != StiffenerProfileType.FlatBar_HullGirders) &&
                    (type != StiffenerProfileType.FLAT))
                {
                    Report.LogCsrInfo(m_stiffResr.WebThickness, "1-3-7/1.4.6");

                    Log.Info(ColumnFactor_Fr, Hctr, "", "");
                    Log.Info(ColumnFactor_Fr, m_stiffResr.WebThickness, "", "");
                }

                // This uses the gamma and the acute angle phi_w worked out above. It also uses the
                // state of this instance, passed in as the first argument.
                OfferedPlasticSectionModulus_Zp.Value = OfferedPlasticSectionModulusOutput(
                                                                                        this,
                                                                                        stiffenerOutput,
                                                                                        gamma.Value,
                                                                                        phi_w.Value);

                // Intermediate rule traces are written only when intermediate calculation output
                // is switched on. The result is the same either way.
                if (Composite.IntermediateCalc)
                {
                    Log.Info(m_stiffenerIntermediate.Tw, phi_w, "1-3-7/ 1.4.3", "Eq.3");
                    Log.Info(m_stiffenerIntermediate.Tw, gamma, "1-3-7/1.4.6", "Eq.10");

                    // The inputs of an attribute are traced only when it has no reference recorded
                    // yet. This keeps an already referenced value from being traced again.
                    if (gamma.Reference == null)
                    {
                        Log.Info(gamma, beta, "1-3-7/1.4.6", "Eq.10");
                    }

                    // When beta is exactly 0.5, its contributing inputs are not traced.
                    if (beta.Reference == null && beta.Value != 0.5)
                    {
                        Log.Info(beta, stiffenerOutput.TwIn, "1-3-7/Symbols", "h");
                        Log.Info(beta, coeffFb, "1-3-7/1.4.6", "Eq.4");
                        Log.Info(beta, Hctr, "1-3-7/Symbols", "h '");
                        Log.Info(beta, Bctr, "1-3-7/Symbols", "hstar");
                        Log.Info(beta, LScantlingInputs.Alpha, "1-6-5/Symbols", "Alpha");
                        Log.Info(beta, FlangeThicknessReduced, "1-3-7/1.4.6", "Eq.11");
                    }

                    if (FlangeThicknessReduced.Reference == null)
                    {
                        Log.Info(FlangeThicknessReduced, m_stiffResr.FlangeThickness, "1-3-7/Symbols", "tf");
                        Log.Info(FlangeThicknessReduced, Bctr, "1-3-7/Symbols", "ctf");
                        // bfctr is wrapped in a new attribute that borrows the flange width title.
                        // For T and DE bulb profiles, bfctr holds the area-derived value rather
                        // than the profile flange width.
                        Log.Info(FlangeThicknessReduced, new DataAttribute<double>(bfctr, m_stiffResr.FlangeWidth.Description, "mm"), "1-3-7/1.4.6", "Eq.12");
                    }
                }
            }

            // The summary is written on every call, whether or not the derivation block ran.
            Report.LogInfo(string.Format("\r\n" +
                "Offered Plastic Modulus Calculation \r\n" +
                "\n StiffenerId : {0},\r\n MemberType : {1},\r\n FW :{2} ,\r\n Hw : {3}, \r\n Beta : {4},\r\n Gamma : {5},\r\n Hfctr : {6},\r\n Bfctr : {7},\r\n Angle : {8}, \r\n WebThickness : {9},\r\n FlangeArea : {10} , \r\n" +
                "\n Offered Plastic section modulus : {11}",
               stiffener.StiffenerID.Value,
               stiffener.MemberType.Value,
               OfferedWebThickness.Value,
               OfferedWebHeight.Value,
               beta.Value,
               gamma.Value,
               FlangeThicknessReduced.Value,
               ColumnFactor_Fr.Value,
               phi_w.Value,
               m_stiffResr.WebThickness.Value,
               FlangeArea.Value,
               OfferedPlasticSectionModulus_Zp.Value));

            return OfferedPlasticSectionModulus_Zp.Value;
        }

        /// <summary>
        /// Calculates the net offered web thickness and sets the web thickness properties and calculation
        /// attributes and logs the thickness calculations.
        /// </summary>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/p'/>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/s'/>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/lshr'/>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/taueH'/>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/loadsetId'/>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/force'/>
        public override void NetThicknessCalc(
            double p,
            double s,
            double lshr,
            double taueH,
            Csrs.Common.CommonEntities.Enumeration.EnumLoadSetId loadsetId,
            double force)
        {
            // The net web thickness takes the shear force factor and the effective shear depth held
            // on the intermediate stiffener, and Si and Ct of the load set. The loadset id and force
            // are passed through to select the load case.
            LateralWebThickness.Value = EffectiveNetWebThickness(
                                            m_stiffenerIntermediate.Fshr.Value,
                                            p,
                                            s,
                                            lshr,
                                            m_stiffenerIntermediate.Dshr.Value,
                                            LScantlingInputs.Si.Value,
                                            LScantlingInputs.Ct.Value,
                                            taueH,
                                            loadsetId,
                                            force);

            Report.LogInfo(string.Format("s : {0}, Lateral web thickness:{1}",
                                          s,
                                          LateralWebThickness.Value));
        }

        /// <summary>
        /// Calculates the stiffener lateral section modulus and calculation
        /// attributes and logs the section modulus calculations.
        /// </summary>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/p'/>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/s'/>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/lbdg'/>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/reh'/>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/loadsetId'/>
        /// <include file='XmlDocuments/ParameterDocs.xml'
        ///          path='DataMembers/force'/>
        public override void SectionModulus_Z(
            double p,
            double s,
            double reh,
            double lbdg,
            Csrs.Common.CommonEntities.Enumeration.EnumLoadSetId loadsetId,
            double force)
        {
            // This step uses the bending moment factor stored on the intermediate stiffener and Si,
            // Cs and k3 of the load set. The caller's reh and lbdg are passed in the order the callee
            // expects, which differs from this method's parameter order.
            LateralSectionModulus.Value = LateralSectionModulus_Zr(
                                            p,      //pressure
                                            s,      // stiffener spacing
                                            lbdg,   // primary support member girder span
                                            m_stiffenerIntermediate.Fbdg.Value,  // bending moment factor
                                            LScantlingInputs.Si.Value, // imperfection scaling factor
                                            LScantlingInputs.Cs.Value,
                                            reh,    // material factor
                                            LScantlingInputs.K3.Value,
                                            loadsetId,
                                            force);

            Report.LogInfo(string.Format("s : {0}, Lateral Section Modulus : {1}",
                                          s,
                                          LateralSectionModulus.Value));
        }

        /// <summary>
        ///  Estimates the stiffener section modulus in vertical direction of the symmetrical
        ///  bending axis, Hence calculates effective Net plastic modulus (Zpl)
        /// </summary>
        public override double CalcEffectiveNetPlasticModulus_Zpl(LSStiffener stiffenerOutput, double gamma, double stiffenrAngle)
        {
            double netPlasticSecModulus = 0.0;

            // FlangeArea, FlangeThicknessReduced and ColumnFactor_Fr are read from this instance.
            // They hold meaningful values only after PlasticSectionModulusOfferd has run with
            // m_stiffResr set.
            netPlasticSecModulus = NetVerticalPlasticSecModulus(OfferedWebThickness.Value,
                                                                OfferedWebHeight.Value,
                                                                stiffenerOutput.TwIn.Value,
                                                                gamma,
                                                                FlangeArea.Value,
                                                                FlangeThicknessReduced.Value,
                                                                ColumnFactor_Fr.Value,
                                                                stiffenrAngle);
            return netPlasticSecModulus;
        }

        #endregion
    }
}
