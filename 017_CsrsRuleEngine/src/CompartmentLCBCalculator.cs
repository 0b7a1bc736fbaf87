/*
 * Computes required net thicknesses for one corrugated longitudinal bulkhead member. It checks the
 * member against every load set that applies to a compartment and, for some content types, against
 * liquid sloshing. The constructor binds the section, acceleration, local scantling and member
 * inputs, and resolves the design-load-set pressure, applicability and bending-moment objects from
 * the calculator container. Calculate runs each applicable load set through an
 * LCBLoadSetCalculator, then computes sloshing thickness for the web and both flanges where the
 * content calls for it. Each sloshing run also appends a snapshot of the compartment and its
 * sloshing pressures to an instance list, which CompartmentTreeCreation later looks up by
 * compartment type to build the display tree of intermediate values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.RuleEngine
{
    public partial class CompartmentLCBCalculator : ADataModelRuleCalculator
    {
        /// <summary>
        ///Private variable Member for the Pressure Model
        /// </summary>
        private Pressure m_currentPressure = null;

        /// <summary>
        ///Private variable Member for the LoadSetApplicability
        /// </summary>
        private LoadSetApplicability m_currentLoadSetApplicability = null;

        /// <summary>
        ///Private variable Member for the Acceleration Model
        /// </summary>
        private Acceleration m_currentAcceleration = null;

        /// <summary>
        ///Private variable Member for the LocalScantling Model
        /// </summary>
        private LocalScantling m_currentLocalScantling = null;

        /// <summary>
        ///Private variable Member for the LCB Model
        /// </summary>
        private StrakeMemberTypeModel m_currentLCB = null;

        /// <summary>
        ///Private variable Member for the Loadset Calculator
        /// </summary> 
        private ADataModelRuleCalculator m_loadsetCalulator = null;

        /// <summary>
        ///Private variable Member for the SectionModel
        /// </summary>
        private SectionModel m_currentsectionModel = null;

        /// <summary>
        ///Private variable Member for the Bending Moment
        /// </summary>
        private BendingMomentInfo m_bendingMoment = null;

        /// <summary>
        ///Private variable Member for the Principle Particulars Model
        /// </summary>
        private PrincipleParticularsModel m_ppModel = null;

        /// <summary>
        ///Private variable Member for the LCBIntermediate Model
        /// </summary>
        private LongCorrBHDIntermediate m_lcbInterm = null;

        /// <summary>
        ///Private variable Member for the LCB local scantling
        /// </summary>
        private LCBLocalScantling m_lcbLocalScantling = null;

        /// <summary>
        ///Private variable Member for the Corrugation length
        /// </summary> 
        private double m_lcg;

        /// <summary>
        ///Private variable Member for the IntermediateCompartmentInformation
        /// </summary>
        private List<IntermediateCompartmentInformation> m_interCompartment;

        #region Constructor
        /// <summary>
        /// Binds the inputs for one member. The lcb member supplies the location, member type and
        /// corrugation flag that are stamped onto the pressure content, so one calculator instance
        /// serves one member.
        /// </summary>
        public CompartmentLCBCalculator(SectionModel section,  Acceleration acceleration, LocalScantling localScantling,
                                        StrakeMemberTypeModel lcb, LongCorrBHDIntermediate lcbInterm, 
                                        LCBLocalScantling lcbLocalScantling)  
        {
            //initializing the parameters
            m_currentsectionModel = section;
            // The applicability, pressure and bending-moment objects are all resolved under the
            // same design-load-set key. Calculate uses them for load set selection, loading and
            // the remote bending z coordinate.
            m_currentLoadSetApplicability = CGD.iocContainerForCalculator.Resolve<LoadSetApplicability>(Csrs.ModelerID.DesignLoadSet.ToString());
            m_currentPressure = CGD.iocContainerForCalculator.Resolve<Pressure>(Csrs.ModelerID.DesignLoadSet.ToString());
            // Before any load set reads the pressure content, these four lines overwrite it with
            // this member's identity: structure type from the section, and location, member type
            // and corrugation flag from the member.
            m_currentPressure.Content.TypeOfStructure.Value = section.TypeOfStructure.Value;
            m_currentPressure.Content.Location.Value = lcb.Location.Value;
            m_currentPressure.Content.StrakeMemberType.Value = lcb.StrakeMemberType.Value;
            m_currentPressure.Content.IsCorrugated.Value = lcb.IsCorrugated.Value;
            m_lcbInterm = lcbInterm;
            m_currentAcceleration = acceleration;
            m_currentLocalScantling = localScantling;
            m_currentLCB = lcb;
            // MinDesignHead is reset once per calculator here, not once per Calculate call, so
            // repeated Calculate calls on the same instance start from whatever the previous call
            // left.
            m_currentPressure.MinDesignHead.Reset();
            m_bendingMoment = CGD.iocContainerForCalculator.Resolve<BendingMomentInfo>(Csrs.ModelerID.DesignLoadSet.ToString());
            m_ppModel = CGD.PrincipalParameter;
            m_lcbLocalScantling = lcbLocalScantling;
            // The corrugation length lcg is read once from the section's user-defined attribute.
            // Every sloshing run reuses it for the web and both flanges.
            m_lcg = section.UserDefinedAttribute.Lcg.Value;
            // Starts empty. Each sloshing run in Calculate appends one snapshot, and the list
            // lives as long as this calculator.
            m_interCompartment = new List<IntermediateCompartmentInformation>();
        }
        #endregion

        #region Calculate
        /// <summary>
        ///Method to Calculate LCB
        /// </summary>
        public override void Calculate(CompartmentInformation compartment )
        {
            #region Comment
            //Declarartion Part
            PlateLocalScantling plateScantling = (PlateLocalScantling)m_currentLocalScantling;
            //calculating the load set applicability
            m_currentLoadSetApplicability.Calculate(compartment, m_currentLCB, m_currentAcceleration, m_currentPressure);
            //creating a loadset calculator for LCB
            m_loadsetCalulator = new LCBLoadSetCalculator(m_currentAcceleration, m_currentLocalScantling, m_currentLCB, m_currentPressure, compartment,
                m_currentLoadSetApplicability, m_lcbInterm, m_lcbLocalScantling);
            //fetching the class notation
            EnumClassNotation notation = CGD.CheckClassNotation(m_ppModel.BCNotation);
            //initializing the list
            compartment.AssociatedLoadsetIds = new List<EnumLoadSetId>();
            // Ids are chosen from the global load id, the class notation, the member type and the
            // section's structure type. The two zeros and false are fixed arguments for this
            // member, and the list is filled fresh, so ids from an earlier call are gone.
            compartment.AssociatedLoadsetIds.AddRange(
                                m_currentLoadSetApplicability.FindAssociatedLoadsetIds(CGD.sm_LoadId, compartment, notation, 
                                                                                        m_currentLCB.StrakeMemberType.Value, 0, 0, 
                                                                                        m_currentsectionModel.TypeOfStructure.Value, false));
            //log intermediate values for all Loadsets
            DebugWriter.WriteLogData("**** LoadSet calculation  started ****", EnumCategory.ILDESIGN);
            // Each id is resolved to a LoadSet for the same load id and notation. An id with no
            // matching LoadSet is skipped without any log entry.
            foreach (EnumLoadSetId loadset in compartment.AssociatedLoadsetIds)
            {
                //Calculate the various loadsets
                LoadSet loadSet = null;
                LoadSet Loadset = m_currentLoadSetApplicability.FindLoadSet(CGD.sm_LoadId, loadset, notation);
                if (Loadset != null)
                {
                    // The calculation runs on a clone, so the LoadSet returned by FindLoadSet is
                    // not itself passed to Calculate. The clone is discarded at the end of the
                    // iteration.
                    loadSet = Loadset.Clone();
                    DebugWriter.WriteLogData(string.Format("\r\n*** Intermediate calculations logging started for LoadSetId : {0}, LoadType : {1}, LoadCondition : {2}, Load scenario : {3} ***\r\n",
                        loadSet.Id.ToString(), loadSet.ContentType, loadSet.LoadCondition.Value, loadSet.LoadScenario.Value), EnumCategory.ILDESIGN);
                    // The clone is calculated with the LCBLoadSetCalculator built above for this
                    // compartment, which holds the shared pressure, applicability and intermediate
                    // objects.
                    loadSet.Calculate(m_loadsetCalulator);
                    DebugWriter.WriteLogData(string.Format("\r\n*** Intermediate calculations logging Ended for LoadSetId : {0}, LoadType : {1}, LoadCondition : {2}, Load scenario : {3} ***\r\n",
                        loadSet.Id.ToString(), loadSet.ContentType, loadSet.LoadCondition.Value, loadSet.LoadScenario.Value), EnumCategory.ILDESIGN);
                }
            }
            DebugWriter.WriteLogData("**** Design LoadSet calculation  ended. ****", EnumCategory.ILDESIGN);

            #region Sloshing - Ch 4, Sec 6; Ch 1, Sec 10, 4.6
            // Sloshing is considered only for a compartment that has content. ContentType.None
            // skips the whole block.
            if (compartment.ContentType.Value != ContentType.None)
            {
                // Zero serves as a marker that no sloshing loading condition applies. For example,
                // OIL maps to FullLoadCondition, lpg to BallastCondition, and any type other than
                // the three named below keeps zero and skips sloshing.
                EnumLoadingCondition loadingCondition = 0;
                if (compartment.ContentType.Value == ContentType.OIL)
                {
                    loadingCondition = EnumLoadingCondition.FullLoadCondition;
                }
                else if (compartment.ContentType.Value == ContentType.lngNoSloshingMidTankPresent ||
                    compartment.ContentType.Value == ContentType.lpg)
                {
                    loadingCondition = EnumLoadingCondition.BallastCondition;
                }

                if (loadingCondition != 0)
                {
                    // The three thicknesses start at zero. The Math.Max at the end of the block
                    // means a thickness call that returns less than the stored value leaves the
                    // stored value unchanged.
                    double thicknessMin = 0.0;      // web
                    double thicknessFlange1 = 0.0;
                    double thicknessFlange2 = 0.0;
                    // These outputs are overwritten by each of the three thickness calls below.
                    // The values that reach the snapshot are the ones from the last call, for
                    // flange 2.
                    double sloshingPressureLng = 0.0;
                    double sloshingPressureT = 0.0;
                    double sloshingCoefficient = 0.0;
                    double sloshingPressure = 0.0;

                    DebugWriter.WriteLogData("\r\n**** Sloshing thickness calculation started ****", EnumCategory.ILDESIGN);

                    DebugWriter.WriteLogData(string.Format("\r\nLoadingCondition:{0}", loadingCondition), EnumCategory.ILDESIGN);

                    // The material model is built from the member's material factor. Its
                    // MaterialFactor is both passed to every thickness call and shown as an
                    // intermediate.
                    MaterialModel material = MaterialFactory.CreateMaterialModel(m_currentLCB.MaterialFactor.Value);
                    // Only the first stored position is used, so the list must hold at least one
                    // point. An empty list makes this indexing throw out of Calculate before any
                    // thickness is computed.
                    Point3D remoteBendingMSMPt = m_lcbInterm.PositionOfRemoteBendingMSM[0]; //assuming only one postion co-ordinate here - its a list as LWT

                    // Alpha and beta are set on the plate scantling before it is passed to the
                    // thickness calls. The intermediates block below reads Alpha, Beta and
                    // BetaDash back from it.
                    CGD.SetCoefficientBending_Alpha(plateScantling, m_currentsectionModel.WebDetail,
                        m_currentLCB.NetThickness.Value, m_currentsectionModel.PropDetailsUpDk.Value);
                    CGD.SetCoefficientBending_Beta(plateScantling, m_currentsectionModel.WebDetail,
                        m_currentLCB.NetThickness.Value);

                    // The pressure head receives the z coordinate that the bending-moment object
                    // returns for the remote point, computed from the section's neutral axis
                    // height, Iyy and frame position.
                    CGD.SetPressureHead(plateScantling, m_bendingMoment.ZCoordinateForBendingMoment(remoteBendingMSMPt.Z.Value,
                        m_currentsectionModel.SectionProperties.m_NAz, m_currentsectionModel.SectionProperties.m_Iyy, m_currentsectionModel.FramePosition.Value));

                    // SigmaHgSloshing is read from the plate scantling as it stands after the
                    // pressure head step, together with the material factor.
                    CGD.SetPressureUnit(plateScantling, plateScantling.SigmaHgSloshing.Value, material.MaterialFactor.Value);

                    // Display intermediates are built only while the global IntermediateCalc flag
                    // is set. The same flag gates every display block in this method.
                    if (Csrs.Common.Base.Composite.IntermediateCalc)
                    {
                        // Both branches end with the same five entries on the web display text.
                        // The else branch clears first, so repeated calls do not stack duplicates.
                        if (plateScantling.WebLSDisplayText.Intermediates == null)
                        {
                            plateScantling.WebLSDisplayText.AddIntermediate(plateScantling.CoefficientBending_Alpha, "1-10-4/Table 1");
                            plateScantling.WebLSDisplayText.AddIntermediate(plateScantling.CoefficientBending_Beta, "1-10-4/Table 1");
                            plateScantling.WebLSDisplayText.AddIntermediate(plateScantling.CoefficientBending_BetaDash, "1-10-4/Table 1");
                            plateScantling.WebLSDisplayText.AddIntermediate(plateScantling.SigmaHgSloshing, "1-10-4/Symbols");
                            plateScantling.WebLSDisplayText.AddIntermediate(material.MaterialFactor, "1-1-4/Table 3");
                        }
                        else
                        {
                            plateScantling.WebLSDisplayText.Intermediates.Clear();
                            plateScantling.WebLSDisplayText.AddIntermediate(plateScantling.CoefficientBending_Alpha, "1-10-4/Table 1");
                            plateScantling.WebLSDisplayText.AddIntermediate(plateScantling.CoefficientBending_Beta, "1-10-4/Table 1");
                            plateScantling.WebLSDisplayText.AddIntermediate(plateScantling.CoefficientBending_BetaDash, "1-10-4/Table 1");
                            plateScantling.WebLSDisplayText.AddIntermediate(plateScantling.SigmaHgSloshing, "1-10-4/Symbols");
                            plateScantling.WebLSDisplayText.AddIntermediate(material.MaterialFactor, "1-1-4/Table 3");
                        }
                    }

                    // Of these outputs, only the four sloshing pressure values declared above are
                    // used after the thickness calls.
                    bool useContentDensityLng, useContentDensityT;
                    double thicknessNet;
                    double DFactor;
                    double InternalSP = 0.0;
                    // oilTank refers to the same compartment object. The thickness calls and the
                    // snapshot below read the compartment through this name.
                    CompartmentInformation oilTank = compartment;
                    DebugWriter.WriteLogData("\r\n**** Sloshing thickness calculation for Web ****", EnumCategory.ILDESIGN);
                    // The corrugation length is set from the breadth of the plate about to be
                    // checked and the same lcg. Web, flange 1 and flange 2 each repeat this step
                    // right before their own thickness call.
                    CGD.SetCorrugationLength(plateScantling, m_lcbInterm.Web.Breadth.Value, m_lcg);
                    // Returns the required sloshing thickness for the web breadth as a corrugated
                    // longitudinal bulkhead, under the loading condition chosen above.
                    thicknessMin = CGD.ThicknessForLiquidSloshLC(plateScantling, FrameType.Corrugated, BulkheadType.Longitudinal,
                        oilTank, m_currentLCB.StrakeMemberType.Value,
                        loadingCondition, m_currentsectionModel.TypeOfStructure.Value, m_lcbInterm.Web.Breadth.Value, 
                        material.MaterialFactor.Value,
                        remoteBendingMSMPt,
                        out sloshingPressureLng,
                        out sloshingPressureT,
                        out sloshingCoefficient,
                        out sloshingPressure,
                        out useContentDensityLng,
                        out useContentDensityT,
                        out thicknessNet,
                        out DFactor,
                        out InternalSP);

                    // The Alpha_p display coefficient is read from the corrugation detail right
                    // after the web call. It therefore reflects the web breadth just set, and the
                    // same pattern repeats after each flange call.
                    if (Csrs.Common.Base.Composite.IntermediateCalc)
                    {
                        Csrs.Common.Base.DataAttribute<double> webLCBPlate_Alpha_p = CGD.CreateDummyCoefficient(plateScantling.CorrugationDetail.Alpha_p.Value, "Correction factor for the panel aspect ratio, Alpha_p", "-");
                        webLCBPlate_Alpha_p.AddIntermediate(m_lcbInterm.Web.Breadth, "1-10-4/Symbols");
                        webLCBPlate_Alpha_p.AddIntermediate(CGD.CreateDummyCoefficient(m_lcg, "Length of corrugation, lcg", "m"), "1-10-4/Symbols");
                        // Web results hang off m_lcbInterm.Thickness directly, while flange
                        // results go to the Flange1 and Flange2 thickness attributes.
                        m_lcbInterm.Thickness.AddIntermediate(webLCBPlate_Alpha_p, "1-10-4/Symbols");

                        // The web display text built earlier is attached here, and the same object
                        // is attached again under both flange thicknesses.
                        m_lcbInterm.Thickness.AddIntermediate(plateScantling.WebLSDisplayText, "1-10-4/Table 1");
                        m_lcbInterm.Thickness.AddIntermediate(material.MaterialFactor, "1-1-4/2.2.1");
                    }

                    DebugWriter.WriteLogData("\r\n**** Sloshing thickness calculation for flange1 ****", EnumCategory.ILDESIGN);
                    // Flange 1 gets its own corrugation length from its breadth before its
                    // thickness call.
                    CGD.SetCorrugationLength(plateScantling, m_lcbInterm.Flange1.Breadth.Value, m_lcg);
                    thicknessFlange1 = CGD.ThicknessForLiquidSloshLC(plateScantling, FrameType.Corrugated, BulkheadType.Longitudinal,
                        oilTank, m_currentLCB.StrakeMemberType.Value,
                        loadingCondition, m_currentsectionModel.TypeOfStructure.Value, m_lcbInterm.Flange1.Breadth.Value,
                        material.MaterialFactor.Value,
                        remoteBendingMSMPt,
                        out sloshingPressureLng,
                        out sloshingPressureT,
                        out sloshingCoefficient,
                        out sloshingPressure,
                        out useContentDensityLng,
                        out useContentDensityT,
                        out thicknessNet,
                        out DFactor,
                        out InternalSP);

                    if (Csrs.Common.Base.Composite.IntermediateCalc)
                    {
                        Csrs.Common.Base.DataAttribute<double> webLCBPlate_Alpha_p = CGD.CreateDummyCoefficient(plateScantling.CorrugationDetail.Alpha_p.Value, "Correction factor for the panel aspect ratio, Alpha_p", "-");
                        webLCBPlate_Alpha_p.AddIntermediate(m_lcbInterm.Flange1.Breadth, "1-10-4/Symbols");
                        webLCBPlate_Alpha_p.AddIntermediate(CGD.CreateDummyCoefficient(m_lcg, "Length of corrugation, lcg", "m"), "1-10-4/Symbols");
                        // Flange descriptions are rewritten on every call while the flag is set.
                        // The web thickness keeps its own description.
                        m_lcbInterm.Flange1.Thickness.Description = "Required net flange-1 thickness, due to sloshing pressure.";
                        m_lcbInterm.Flange1.Thickness.AddIntermediate(webLCBPlate_Alpha_p, "1-10-4/Symbols");
                        m_lcbInterm.Flange1.Thickness.AddIntermediate(plateScantling.WebLSDisplayText, "1-10-4/Table 1");
                        m_lcbInterm.Flange1.Thickness.AddIntermediate(material.MaterialFactor, "1-1-4/2.2.1");

                    }

                    DebugWriter.WriteLogData("\r\n**** Sloshing thickness calculation for flange2 ****", EnumCategory.ILDESIGN);
                    // Flange 2 repeats the same steps with its own breadth.
                    CGD.SetCorrugationLength(plateScantling, m_lcbInterm.Flange2.Breadth.Value, m_lcg);
                    thicknessFlange2 = CGD.ThicknessForLiquidSloshLC(plateScantling, FrameType.Corrugated, BulkheadType.Longitudinal,
                        oilTank, m_currentLCB.StrakeMemberType.Value,
                         loadingCondition, m_currentsectionModel.TypeOfStructure.Value, m_lcbInterm.Flange2.Breadth.Value,
                         material.MaterialFactor.Value,
                         remoteBendingMSMPt,
                         out sloshingPressureLng,
                         out sloshingPressureT,
                         out sloshingCoefficient,
                         out sloshingPressure,
                         out useContentDensityLng,
                         out useContentDensityT,
                         out thicknessNet,
                         out DFactor,
                         out InternalSP);

                    if (Csrs.Common.Base.Composite.IntermediateCalc)
                    {
                        Csrs.Common.Base.DataAttribute<double> webLCBPlate_Alpha_p = CGD.CreateDummyCoefficient(plateScantling.CorrugationDetail.Alpha_p.Value, "Correction factor for the panel aspect ratio, Alpha_p", "-");
                        webLCBPlate_Alpha_p.AddIntermediate(m_lcbInterm.Flange2.Breadth, "1-10-4/Symbols");
                        webLCBPlate_Alpha_p.AddIntermediate(CGD.CreateDummyCoefficient(m_lcg, "Length of corrugation, lcg", "m"), "1-10-4/Symbols");
                        m_lcbInterm.Flange2.Thickness.Description = "Required net flange-2 thickness, due to sloshing pressure.";
                        m_lcbInterm.Flange2.Thickness.AddIntermediate(webLCBPlate_Alpha_p, "1-10-4/Symbols");
                        m_lcbInterm.Flange2.Thickness.AddIntermediate(plateScantling.WebLSDisplayText, "1-10-4/Table 1");
                        m_lcbInterm.Flange2.Thickness.AddIntermediate(material.MaterialFactor, "1-1-4/2.2.1");
                    }
                    // The snapshot combines the compartment's settings with the sloshing outputs
                    // of the last thickness call. CompartmentTreeCreation later finds it by
                    // compartment type.
                    if (oilTank != null)
                    {
                        // store sloshing pressure
                        IntermediateCompartmentInformation iComp = new IntermediateCompartmentInformation();
                        iComp.CompartmentType = oilTank.CompartmentType;
                        iComp.OpeningRatioCollection = oilTank.OpeningRatioCollection;
                        iComp.InternalPressureDesignHead = oilTank.InternalPressureDesignHead;
                        iComp.LoadingCondition = oilTank.LoadingCondition;
                        iComp.ContentType = oilTank.ContentType;
                        iComp.NoSwashBhdOrSignleAlignedSwashBhd = oilTank.NoSwashBhdOrSignleAlignedSwashBhd;
                        iComp.NoOfLongWashBhd = oilTank.NoOfLongWashBhd;
                        // The filling level and the four sloshing numbers are written into the
                        // snapshot's own attributes. The other members are assigned directly from
                        // the compartment.
                        iComp.FillingLevel.Value = oilTank.FillingLevel;
                        iComp.MaxBreadth = oilTank.MaxBreadth;
                        iComp.SloshingPressureLng.Value = sloshingPressureLng;
                        iComp.SloshingPressureT.Value = sloshingPressureT;
                        iComp.SloshingPressure.Value = sloshingPressure;
                        iComp.SloshingCoefficient.Value = sloshingCoefficient;
                        // The snapshot is appended even if one for the same compartment type
                        // already exists. CompartmentTreeCreation expects at most one match per
                        // type.
                        m_interCompartment.Add(iComp);

                        if (Csrs.Common.Base.Composite.IntermediateCalc)
                        {
                            // Called with this calculator and the compartment first. The loop then
                            // attaches every intermediate found on the snapshot's
                            // InternalPressureDesignHead to the web thickness.
                            CGD.UpdatePressureHeadFinalForIntermediate(this, compartment);
                            foreach (Csrs.Interfaces.IDataAttribute compInfo in iComp.InternalPressureDesignHead.Intermediates)
                            {
                                m_lcbInterm.Thickness.AddIntermediate(compInfo, "1-4-7/Symbols");
                            }
                        }
                    }

                    // Each thickness keeps the larger of the sloshing result and the value already
                    // stored. For example, a stored 12.5 and a sloshing 11.0 leave 12.5, while a
                    // sloshing 13.2 raises it to 13.2; the flanges follow the same rule.
                    m_lcbInterm.Thickness.Value = Math.Max(thicknessMin, m_lcbInterm.Thickness.Value);
                    m_lcbInterm.Flange1.Thickness.Value = Math.Max(thicknessFlange1, m_lcbInterm.Flange1.Thickness.Value);
                    m_lcbInterm.Flange2.Thickness.Value = Math.Max(thicknessFlange2, m_lcbInterm.Flange2.Thickness.Value);
                    // Logs the SigmaHgSloshing value that the plate scantling holds at the end of
                    // the sloshing run.
                    DebugWriter.WriteLogData(string.Format(" \r\nSigmaHgSloshing:{0}",
                       plateScantling.SigmaHgSloshing.Value),
                       EnumCategory.ILDESIGN);

                    DebugWriter.WriteLogData("\r\n**** Sloshing thickness calculation ended ****", EnumCategory.ILDESIGN);
                }
            }
            #endregion
            #endregion
        }

        /// <summary>
        /// Builds the display tree for one compartment's sloshing pressure from the snapshot
        /// Calculate stored for its type. A non-LNG compartment gets only the top-level Pslh node,
        /// set to the stored pressure. An LNG compartment also gets longitudinal and transverse
        /// branches for each opening ratio. Any exception is logged and swallowed, leaving the tree
        /// as far as it got.
        /// </summary>
        private void CompartmentTreeCreation(CompartmentInformation compInfo)
        {
            try
            {
                // SingleOrDefault returns null when no snapshot has this type, and then nothing is
                // built. It throws when two snapshots share the type, and the catch turns that
                // into a log entry.
                IntermediateCompartmentInformation interiCompTank = m_interCompartment.SingleOrDefault(a => a.CompartmentType.Value == compInfo.CompartmentType.Value);
                if (interiCompTank != null)
                {
                    // Existing intermediates on the compartment's design head are cleared only
                    // when there are any. A null or empty list is left alone.
                    if (compInfo.InternalPressureDesignHead.Intermediates != null && compInfo.InternalPressureDesignHead.Intermediates.Count > 0)
                    {
                        compInfo.InternalPressureDesignHead.Intermediates.Clear();
                    }

                    #region
                    // Pslh starts as the larger of the longitudinal and transverse sloshing
                    // pressures; for example, 30.0 and 45.0 kN/m2 give 45.0. The non-LNG branch
                    // below replaces that value.
                    DataAttribute<double> pslh = CGD.CreateDummyCoefficient(Math.Max(interiCompTank.SloshingPressureLng.Value, interiCompTank.SloshingPressureT.Value), @"Sloshing pressure, Pslh ("
                        + CGD.GetWatterInBallastContentTypeAsString(interiCompTank.ContentType) + @")", @"kN/m2");
                    interiCompTank.InternalPressureDesignHead.AddIntermediate(pslh, @"1-4-7/Symbols");
                    pslh.AddIntermediate(interiCompTank.SloshingPressure, @"1-4-6/6.2.1");

                    // Wave-induced data is attached only while the sloshing pressure has no
                    // intermediates yet, so it is added at most once.
                    if (interiCompTank.SloshingPressure.Intermediates == null)
                    {
                        interiCompTank.SloshingPressure.AddIntermediate(compInfo.WaveInduced, @"1-1-1/3.8.1");
                    }

                    // For a non-LNG compartment, Pslh is overwritten with the stored sloshing
                    // pressure and the method returns, so the per-opening branches are built only
                    // for LNG.
                    if (!compInfo.IsLng.Value)
                    {// other than LNG
                        pslh.Value = interiCompTank.SloshingPressure.Value;
                        return;
                    }

                    // for LNG
                    pslh.AddIntermediate(interiCompTank.SloshingPressureLng, @"1-4-6/6.3.1");
                    pslh.AddIntermediate(interiCompTank.SloshingPressureT, @"1-4-6/6.4.1");

                    // b_slh is the largest opening breadth over all of the compartment's opening
                    // ratios. An empty collection makes Max throw, and the catch logs it.
                    DataAttribute<double> bslh = CGD.CreateDummyCoefficient(compInfo.OpeningRatioCollection.Select(x => x.OpeningBreadth.Value).Max(), 
                        @"Maximum sloshing breadth, b_slh", @"m");
                    interiCompTank.SloshingPressureT.AddIntermediate(bslh, @"1-4-6/6.4.2");

                    // filling numbers the opening ratios from 1 in collection order for the
                    // descriptions. It is incremented only in the transverse description, so both
                    // pressures of one opening share a number: 1 and 1, then 2 and 2.
                    int filling = 1;
                    foreach (OpenRatio openingRtio in compInfo.OpeningRatioCollection)
                    {
                        openingRtio.PslhLng.Description = " Sloshing pressure, Pslh-lng at filling level " + filling.ToString();

                        DataAttribute<double> pslhRho = null;
                        DataAttribute<double> fsrh = null;
                        // With UseContentDensityLng false, the sea density and the plain Fslh and
                        // PslhLng values are used. When it is true, the snapshot's liquid density
                        // and the content variants take their place.
                        if (!interiCompTank.UseContentDensityLng.Value)
                        {
                            interiCompTank.SloshingPressureLng.AddIntermediate(openingRtio.PslhLng, @"1-4-6/6.1.3");
                            pslhRho = CGD.CreateDummyCoefficient(Csrs.NonRuleCalculationsModule.CGD.sm_seaDensity, "Liquid density, Rho_slh", "t/m3");
                            fsrh = CGD.CreateDummyCoefficient(openingRtio.Fslh, "Coefficient, fslh", "-");
                            // fsrh is created just above. The null check adds FslhRatio and the
                            // sloshing coefficient only if the new coefficient has no
                            // intermediates.
                            if (fsrh.Intermediates == null)
                            {
                                fsrh.AddIntermediate(openingRtio.FslhRatio, @"1-4-6/6.3.4");
                                fsrh.AddIntermediate(interiCompTank.SloshingCoefficient, @"1-4-6/6.3.3");
                            }
                        }
                        else
                        {
                            interiCompTank.SloshingPressureLng.AddIntermediate(openingRtio.PslhLngContent, @"1-4-6/6.1.3");
                            pslhRho = CGD.CreateDummyCoefficient(interiCompTank.LiquidDensity.Value, "Liquid density, Rho_slh", "t/m3");
                            fsrh = CGD.CreateDummyCoefficient(openingRtio.FslhContent, "Coefficient, fslh", "-");
                            if (fsrh.Intermediates == null)
                            {
                                fsrh.AddIntermediate(openingRtio.FslhRatio, @"1-4-6/6.3.4");
                                fsrh.AddIntermediate(interiCompTank.SloshingCoefficient, @"1-4-6/6.3.3");
                            }
                        }

                        // Under Rho_slh, the Rho_L child is always given the sea density,
                        // whichever branch chose Rho_slh.
                        if (pslhRho.Intermediates == null)
                        {
                            pslhRho.AddIntermediate(CGD.CreateDummyCoefficient(Csrs.NonRuleCalculationsModule.CGD.sm_seaDensity, "Density of the lquid,Rho_L", "t/m3"), @"1-4-6/Symbols");
                        }

                        // Like the other null checks in this loop, this guard adds children only
                        // to a node that has none, so a node reached a second time is not filled
                        // twice.
                        if (openingRtio.PslhLng.Intermediates == null)
                        {
                            openingRtio.PslhLng.AddIntermediate(pslhRho, @"1-4-6/Symbols");
                            openingRtio.PslhLng.AddIntermediate(CGD.CreateDummyCoefficient(Csrs.NonRuleCalculationsModule.CGD.sm_g, "Gravity acceleration, g", "m/s2"), @"1-1-4/Table 1");
                            openingRtio.PslhLng.AddIntermediate(openingRtio.PresNet, @"1-4-6/6.3.2");
                            openingRtio.PslhLng.AddIntermediate(fsrh, @"1-4-6/6.3.3");
                            openingRtio.PslhLng.AddIntermediate(
                                CGD.CreateDummyCoefficient(m_ppModel.LengthBetweenPerpendiculars.Value, "Length of the ship, L", "m"), @"1-1-4/Table 2");
                        }

                        // PresNet, shown under PslhLng, gets the filling level, the two
                        // coefficients, the third filling level and the rounded GM-or-M maximum as
                        // children.
                        if (openingRtio.PresNet.Intermediates == null)
                        {
                            openingRtio.PresNet.AddIntermediate(CGD.CreateDummyCoefficient(compInfo.FillingLevel, "Filling level, hfill", "m"), @"1-4-6/6.3.2");
                            openingRtio.PresNet.AddIntermediate(openingRtio.Coefficient2, @"1-4-6/6.3.2");
                            openingRtio.PresNet.AddIntermediate(openingRtio.Coefficient3, @"1-4-6/6.3.2");
                            openingRtio.PresNet.AddIntermediate(openingRtio.FillingLevel3, @"1-4-6/6.3.2");
                            openingRtio.PresNet.AddIntermediate(openingRtio.MaximumOfRoundedGorM, @"1-4-6/6.3.2");
                        }

                        // The third filling level is shown with the filling level and the
                        // compartment's maximum breadth.
                        if (openingRtio.FillingLevel3.Intermediates == null)
                        {
                            openingRtio.FillingLevel3.AddIntermediate(CGD.CreateDummyCoefficient(compInfo.FillingLevel, "Filling level, hfill", "m"), @"1-4-6/6.3.2");
                            openingRtio.FillingLevel3.AddIntermediate(compInfo.MaxBreadth, @"1-4-6/6.3.2");
                        }

                        DataAttribute<double> pslhRhoT = null;
                        DataAttribute<double> fsrhT = null;
                        // The post-increment happens here, after the longitudinal description for
                        // the same opening already used the current number.
                        openingRtio.PslhT.Description = "Sloshing pressure, Pslh-t at filling level " + (filling++).ToString();
                        // The transverse branch mirrors the longitudinal one. Its pressure node
                        // hangs under b_slh instead of under the longitudinal pressure, and the
                        // density choice follows UseContentDensityT.
                        if (!interiCompTank.UseContentDensityT.Value)
                        {
                            bslh.AddIntermediate(openingRtio.PslhT, @"1-4-6/6.1.3");
                            pslhRhoT = CGD.CreateDummyCoefficient(Csrs.NonRuleCalculationsModule.CGD.sm_seaDensity, "Liquid density, Rho_slh", "t/m3");
                            fsrhT = CGD.CreateDummyCoefficient(openingRtio.Fslh, "Coefficient, fslh", "-");
                            if (fsrhT.Intermediates == null)
                            {
                                fsrhT.AddIntermediate(openingRtio.FslhRatio, @"1-4-6/6.3.4");
                                fsrhT.AddIntermediate(interiCompTank.SloshingCoefficient, @"1-4-6/6.3.3");
                            }
                        }
                        else
                        {
                            bslh.AddIntermediate(openingRtio.PslhTContent, @"1-4-6/6.1.3");
                            pslhRhoT = CGD.CreateDummyCoefficient(interiCompTank.LiquidDensity.Value, "Liquid density, Rho_slh", "t/m3");
                            fsrhT = CGD.CreateDummyCoefficient(openingRtio.FslhContent, "Coefficient, fslh", "-");
                            if (fsrhT.Intermediates == null)
                            {
                                fsrhT.AddIntermediate(openingRtio.FslhRatio, @"1-4-6/6.3.4");
                                fsrhT.AddIntermediate(interiCompTank.SloshingCoefficient, @"1-4-6/6.3.3");
                            }
                        }

                        if (pslhRhoT.Intermediates == null)
                        {
                            pslhRhoT.AddIntermediate(CGD.CreateDummyCoefficient(Csrs.NonRuleCalculationsModule.CGD.sm_seaDensity, "Density of the lquid,Rho_L", "t/m3"), @"1-4-6/Symbols");
                        }

                        // Unlike PslhLng, PslhT takes the opening breadth, the ship breadth B and
                        // the metacentric height GM in place of PresNet and the length L.
                        if (openingRtio.PslhT.Intermediates == null)
                        {
                            openingRtio.PslhT.AddIntermediate(pslhRhoT, @"1-4-6/Symbols");
                            openingRtio.PslhT.AddIntermediate(CGD.CreateDummyCoefficient(Csrs.NonRuleCalculationsModule.CGD.sm_g, "Gravity acceleration, g", "m/s2"), @"1-1-4/Table 1");
                            openingRtio.PslhT.AddIntermediate(fsrhT, @"1-4-6/6.3.3");
                            openingRtio.PslhT.AddIntermediate(openingRtio.OpeningBreadth, @"1-4-6/6.4.2");
                            openingRtio.PslhT.AddIntermediate(
                                CGD.CreateDummyCoefficient(m_ppModel.MouldedBreadth.Value, "breadth of the ship, B", "m"), @"1-1-4/Table 2");
                            openingRtio.PslhT.AddIntermediate(
                                CGD.CreateDummyCoefficient(openingRtio.MetacentricHeight.Value, "Metacentric height, GM", "m"), @"1-4-3/2.1.1");
                        }

                        // Opening breadth lists the longitudinal wash-bulkhead count both as the
                        // attribute itself and as a numeric coefficient, alongside the breadth
                        // coefficients and the wash bulkhead coefficient.
                        if (openingRtio.OpeningBreadth.Intermediates == null)
                        {
                            openingRtio.OpeningBreadth.AddIntermediate(compInfo.NoOfLongWashBhd, @"1-4-6/6.4.2");
                            openingRtio.OpeningBreadth.AddIntermediate(openingRtio.BreadthCoefficient, @"1-4-6/6.4.2");
                            openingRtio.OpeningBreadth.AddIntermediate(openingRtio.Bslh, @"1-4-6/6.4.2");
                            openingRtio.OpeningBreadth.AddIntermediate(
                                CGD.CreateDummyCoefficient(compInfo.NoOfLongWashBhd.Value, "Number of longitudinal wash bulkheads, n_wl", "-"), @"1-4-6/6.4.2");
                            openingRtio.OpeningBreadth.AddIntermediate(
                                CGD.CreateDummyCoefficient(openingRtio.FillingBreadth.Value, "breadth of the filling level, b_tkh", "m"), @"1-4-6/6.4.2");
                            openingRtio.OpeningBreadth.AddIntermediate(openingRtio.WashBhdCoefficient, @"1-4-6/6.4.2");
                        }

                        // The wash bulkhead coefficient is shown with the longitudinal
                        // wash-bulkhead count and the swash-bulkhead setting of the compartment.
                        if (openingRtio.WashBhdCoefficient.Intermediates == null)
                        {
                            openingRtio.WashBhdCoefficient.AddIntermediate(compInfo.NoOfLongWashBhd, @"1-4-6/6.4.2");
                            openingRtio.WashBhdCoefficient.AddIntermediate(compInfo.NoSwashBhdOrSignleAlignedSwashBhd, @"1-4-6/6.4.2");
                        }
                    }
                    #endregion
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the tree ends here. It is logged under the exception
                // category and not rethrown, so the caller sees no error.
                DebugWriter.WriteLogData("EPP compartment tree formation error", ex, EnumCategory.EXCEPTION);
            }
        }
        #endregion
    }
}
