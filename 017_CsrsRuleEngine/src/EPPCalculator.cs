/*
 * Works out the required plate thickness results for each EPP of one strake and stores them in a
 * StrakeIntermediate kept in the strake's list. The constructor resolves shared load and scantling
 * calculators from the container for the current context and prepares them for the given section
 * and strake. Calculate updates these calculators for one EPP, finds its compartments and passes
 * each one, plus sometimes a synthetic boundary compartment, to a new CompartmentCalculator. It
 * then copies the load set with the largest required thickness and runs the slenderness and grab
 * checks. When Composite.IntermediateCalc is set, the private helpers build the explanatory node
 * trees, each catching and logging its own exceptions.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;


#endregion Using Directives

namespace Csrs.RuleEngine
{
    /// <summary>
    /// EPP rule implementation class
    /// </summary>
    public class EPPCalculator : ADataModelRuleCalculator
    {
        /// <summary>
        /// Load combination factors shared with every CompartmentCalculator built here; Calculate
        /// recomputes them at each EPP's LCP x before they are passed on.
        /// </summary>
        LoadCombinationFactor m_lcf;
        HullGirderLoads m_hGLoads;
        Acceleration m_currentAcceleration;
        LocalScantling m_currentLocalScantling;
        LSStrake m_currentStrake;
        /// <summary>
        /// Replaced on every Calculate call by a CompartmentCalculator built for that EPP; each
        /// compartment visited through Accept receives this instance.
        /// </summary>
        ADataModelRuleCalculator m_compartmentCalculator;
        LoadSetApplicability m_currentLoadSetApplicability;
        SectionModel m_sectionModel;
        /// <summary>
        /// Cached inner-bottom height, computed on the first bulk-carrier bottom-type EPP that
        /// finds an inner bottom strake and reused for later EPPs on this instance. It stays null,
        /// and is looked up again next time, while no inner bottom strake exists.
        /// EppParentNodesCreation also reads it.
        /// </summary>
        DataAttribute<double> zEPP_INB;
        IDataQueryAPI m_queryAPI;
        PrincipleParticularsModel m_pPModel;
        /// <summary>
        /// Passed as the third argument when the parent node is added under MaximumThickness in
        /// EppParentNodesCreation.
        /// </summary>
        string m_maxthicknessID = "10";

        /// <summary>
        /// Each shared calculator is resolved with the current context's root attribute name, so
        /// these objects are the ones registered for that context, not private copies made for this
        /// calculator.
        /// </summary>
        public EPPCalculator(LSStrake lstrake, SectionModel sectionModel)
        {
            m_currentAcceleration = CsrsContainer.Resolve<Acceleration>(Csrs.Common.Context.Current.RootAttributeName);
            m_lcf = CsrsContainer.Resolve<LoadCombinationFactor>(Csrs.Common.Context.Current.RootAttributeName);
            m_hGLoads = CsrsContainer.Resolve<HullGirderLoads>(Csrs.Common.Context.Current.RootAttributeName);
            // The plate variant of the local scantling calculator is resolved and kept through the
            // LocalScantling-typed field.
            m_currentLocalScantling = CsrsContainer.Resolve<PlateLocalScantling>(Csrs.Common.Context.Current.RootAttributeName);
            m_currentLoadSetApplicability = CsrsContainer.Resolve<LoadSetApplicability>(Csrs.Common.Context.Current.RootAttributeName);
            m_queryAPI = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            m_sectionModel = sectionModel;
            m_currentStrake = lstrake;
            // The section model is set on the hull girder loads before
            // GetAndSetGeneralModelParameters runs, and both happen once per calculator rather
            // than once per EPP.
            m_hGLoads.SetSectionModel(sectionModel);
            m_hGLoads.GetAndSetGeneralModelParameters();
            m_currentLocalScantling.CalculateAndSetOthorParameters();
            m_pPModel = CsrsContainer.Resolve<PrincipleParticularsModel>();
        }

        /// <summary>
        /// EPP rule calculation method
        /// </summary>
        /// <param name="epp">elementary plate panel to assess</param>
        public override void Calculate(EPPModel epp)
        {
            // The intermediate is reused when the strake already holds one with this EPP's id;
            // otherwise a new one is resolved and flagged so it is added to the strake only after
            // the run succeeds.
            StrakeIntermediate lsstrakeIM = null;
            bool newIMObject = false;
            double slendernessRatio = 0.0;

            // The list is searched only when it exists and has entries; otherwise a new
            // intermediate is created.
            if (m_currentStrake.ListOfStrakeIntermediates != null && m_currentStrake.ListOfStrakeIntermediates.Count > 0)
            {
                lsstrakeIM = m_currentStrake.ListOfStrakeIntermediates.FirstOrDefault(p => p.EppId.Value == epp.EPPModelId.Value);
            }

            if (lsstrakeIM == null)
            {
                lsstrakeIM = CsrsContainer.Resolve<StrakeIntermediate>();
                newIMObject = true;
            }

            try
            {
                // The strake model matching the current strake's id supplies the strake type, and
                // its entity id is used for the HL/LC, restriction and adjacent-content queries
                // below.
                StrakeModel strk = m_sectionModel.ListOfStrakes.FirstOrDefault(p => p.EntityId.Value == m_currentStrake.StrakeModelId.Value);
                lsstrakeIM.EppLabelId.Value = epp.EppLabelId.Value;
                lsstrakeIM.EppId.Value = epp.EPPModelId.Value;
                lsstrakeIM.StrakeId = m_currentStrake.StrakeModelId;
                lsstrakeIM.ShipSide = m_currentStrake.ShipSide;
                lsstrakeIM.EPPBreadth.Value = Convert.ToDouble(epp.EPPBreadth.Value);
                // Load sets are reset to an empty list, so a reused intermediate cannot carry over
                // load sets from an earlier run into the selection further down.
                lsstrakeIM.ListOfLoadSets = new List<IntermediateLoadSet>();
                // A fresh identifier is assigned on every run, including when an existing
                // intermediate is reused.
                lsstrakeIM.Identifier = IdentifierFactory.Create();
                // The EPP coordinates, which the tree below labels in metres, are stored
                // multiplied by 1000; for example an x of 12.5 is stored as 12500.
                lsstrakeIM.LCP.X.Value = epp.Lcp.X.Value * 1000;
                lsstrakeIM.LCP.Y.Value = epp.Lcp.Y.Value * 1000;
                lsstrakeIM.LCP.Z.Value = epp.Lcp.Z.Value * 1000;
                // The material found from the EPP's grade supplies the yield stress and material
                // factor used by the thickness checks and the trees.
                MaterialModel material = MaterialModel.GetSingleMaterial(epp.MaterialGrade.Value);

                // The shared calculators are updated for this EPP in this order, before any of
                // them reaches the CompartmentCalculator built further down.
                m_lcf.Calculate(epp.Lcp.X, m_pPModel.RuleLength);
                m_hGLoads.FrameSpace = epp.FrameSpace.Value.Value;
                m_hGLoads.SetEpp(epp);
                m_currentLocalScantling.Calculate(epp);
                // The strake type chooses how compartments are found, whether a boundary
                // compartment is visited and whether the grab check runs.
                StrakeTypes? strakeTypeId = strk.StrakeType.Value;
                // For a SampsonPost strake the compartments come from a reference strake instead
                // of the EPP. The first liquid-containing compartment of that strake, fuel
                // included, becomes the EPP's only compartment. If none qualifies, CompartmentIds
                // is left as it was.
                if (strakeTypeId == StrakeTypes.SampsonPost)
                {
                    StrakeModel longBulkheadStrk = null;
                    List<int> strakeId = null;
                    List<int> ids = null;

                    // The first longitudinal bulkhead strake is used as the reference, falling
                    // back to the first bottom strake when the section has none.
                    longBulkheadStrk = m_sectionModel.ListOfStrakes.FirstOrDefault(p => p.StrakeType.Value == StrakeTypes.LongitudinalBulkhead);
                    if (longBulkheadStrk == null)
                    {
                        longBulkheadStrk = m_sectionModel.ListOfStrakes.FirstOrDefault(p => p.StrakeType.Value == StrakeTypes.Bottom);
                    }

                    // Only the first strake id returned is used to look up compartments.
                    strakeId = m_queryAPI.GetStrakeId(m_sectionModel.DesignStructureEntityTypeID.Value, longBulkheadStrk.EntityId.Value);
                    ids = m_queryAPI.GetCompartmentIds(m_sectionModel.DesignStructureEntityTypeID.Value, strakeId.FirstOrDefault());

                    foreach (int id in ids)
                    {
                        CompartmentInformation comp = CompartmentInformation.GetCompartmentById(id);
                        if ((null != comp) && (comp.ContentType.Value == ContentType.LiquidContaining || comp.ContentType.Value == ContentType.LiquidContainingFuel))
                        {
                            epp.CompartmentIds = new int[] { id };
                            break;
                        }
                    }
                }
                else
                {
                    // For every other strake type, all compartments linked to the EPP model id are
                    // used as returned, duplicates included.
                    epp.CompartmentIds = m_queryAPI.GetCompartmentIds(m_sectionModel.DesignStructureEntityTypeID.Value, epp.EPPModelId.Value).ToArray();
                }
                // The dynamic net thickness is computed from the material yield stress for this
                // design structure entity type.
                epp.DynamicNetThickness.Value = m_currentLocalScantling.GetStrakeDynamicNetThickness(epp, material.YieldStress.Value, m_sectionModel.DesignStructureEntityTypeID.Value);

                // When intermediate calculation is on, the shell-expansion nodes are attached so
                // the dynamic thickness can be explained in the tree.
                if (Composite.IntermediateCalc)
                {
                    epp.DynamicNetThickness.AddChildren(m_currentLocalScantling.ShellExpansion.Children);
                }

                // IsLC stays false for strakes the query API reports as HL or LC. Otherwise it is
                // true only when the EPP has exactly two distinct compartments and
                // CheckMOC_CargoHoldIsSame accepts the content types found at indexes 0 and 1.
                bool IsLC = false;
                if (m_queryAPI.IsHL(m_sectionModel.DesignStructureEntityTypeID.Value, strk.EntityId.Value) || m_queryAPI.IsLC(m_sectionModel.DesignStructureEntityTypeID.Value, strk.EntityId.Value))
                {
                    IsLC = false;
                }
                else if (epp != null && epp.CompartmentIds != null && epp.CompartmentIds.Distinct().Count() == 2)
                {
                    CompartmentInformation port = CompartmentInformation.GetCompartmentById(epp.CompartmentIds[0]);
                    CompartmentInformation stbd = CompartmentInformation.GetCompartmentById(epp.CompartmentIds[1]);
                    IsLC = m_currentLoadSetApplicability.CheckMOC_CargoHoldIsSame(port.ContentType.Value, stbd.ContentType.Value);
                }

                // The restriction flag reported for the strake is passed to the compartment
                // calculator as isStrakeType.
                bool isStrakeType = m_queryAPI.IsRestricted(m_sectionModel.DesignStructureEntityTypeID.Value, strk.EntityId.Value);

                // Lateral pressure stays on unless the compartment list repeats an id; for example
                // {5, 5} has a count of 2 but only 1 distinct id, so it is switched off and a
                // warning is logged.
                bool isLoadCalcPoint = true;


                if (epp != null && epp.CompartmentIds != null && epp.CompartmentIds.Count() != epp.CompartmentIds.Distinct().Count())
                {
                    isLoadCalcPoint = false;
                    string message = "Lateral Pressure requirement skipped for EPP Label ID: " + epp.EppLabelId.Value + ", Member Type: " + epp.MemberType.Value.ToString();
                    Logger.LogWarning(message, EnumCategory.Calculationlog, EnumPriority.Medium);
                }

                // A new compartment calculator is built for each EPP, with the flags just derived
                // and the intermediate whose ListOfLoadSets is read after the compartment visits.
                m_compartmentCalculator = new CompartmentCalculator(m_sectionModel, strk.EntityId.Value, m_lcf, m_hGLoads, m_currentAcceleration, m_currentLocalScantling, epp, IsLC, isStrakeType, lsstrakeIM, m_pPModel, isLoadCalcPoint);
                Logger.LogWarning(string.Format("\r\n*** Pressure calculation started for EppID:{0}, EppMemberType:{1}, LCPX:{2}, LCPY:{3}, LCPZ:{4} ***\r\n", epp.EppLabelId.Value, epp.MemberType.Value, epp.Lcp.X.Value, epp.Lcp.Y.Value, epp.Lcp.Z.Value), EnumCategory.Calculationlog, EnumPriority.Medium);

                // The title shows "EPP " followed by the label id, and the label id also fills its
                // third argument.
                lsstrakeIM.Title = new DataAttribute<string>("EPP " + lsstrakeIM.EppLabelId.Value.ToString(), "", lsstrakeIM.EppLabelId.Value.ToString());

                // The required-thickness explanation tree is built before any compartment is
                // visited.
                if (Composite.IntermediateCalc)
                {
                    this.EppTreeCreation(lsstrakeIM, epp, material);
                }

                // Each distinct compartment id is visited once, and ids with no matching
                // compartment are skipped; for {5, 5} only compartment 5 is visited.
                if (epp != null && epp.CompartmentIds != null)
                {
                    foreach (int compId in epp.CompartmentIds.Distinct())
                    {
                        CompartmentInformation compInformation = CompartmentInformation.GetCompartmentById(compId);
                        if (compInformation != null)
                        {
                            compInformation.Accept(m_compartmentCalculator);
                        }
                    }
                    // For these strake types an extra synthetic compartment is visited. It gets a
                    // new id, Boundary type, Empty content and a draught of 0.0.
                    if ((strakeTypeId == StrakeTypes.Deck) ||
                        (strakeTypeId == StrakeTypes.LongitudinalBhdPort) ||
                        (strakeTypeId == StrakeTypes.LongitudinalBhdStbd) ||
                        (strakeTypeId == StrakeTypes.Bilge) ||
                        (strakeTypeId == StrakeTypes.SideShell) ||
                        (strakeTypeId == StrakeTypes.SideShell) ||
                        (strakeTypeId == StrakeTypes.Keel))
                    {
                        CompartmentInformation boundaryCompInformation = CsrsContainer.Resolve<CompartmentInformation>();
                        boundaryCompInformation.CompartmentID.Value = IdentifierFactory.Create();
                        boundaryCompInformation.CompartmentType.Value = CompartmentType.Boundary;
                        boundaryCompInformation.ContentType.Value = ContentType.Empty;
                        boundaryCompInformation.LL_DraughtCondition.Value = 0.0;
                        boundaryCompInformation.Accept(m_compartmentCalculator);
                    }
                }

                Logger.LogWarning(string.Format("\r\n*** Pressure calculation ended for EppID:{0}, EppMemberType:{1}, LCPX:{2}, LCPY:{3}, LCPZ:{4} ***\r\n", epp.EppLabelId.Value, epp.MemberType.Value, epp.Lcp.X.Value, epp.Lcp.Y.Value, epp.Lcp.Z.Value), EnumCategory.Calculationlog, EnumPriority.Medium);

                // The load set with the largest required thickness is selected; when several are
                // equal, OrderByDescending keeps their added order, so the first one added is
                // chosen. Its thickness, load set, loading condition and ID-only values are copied
                // onto the intermediate.
                if (lsstrakeIM.ListOfLoadSets != null && lsstrakeIM.ListOfLoadSets.Count() > 0)
                {
                    IntermediateLoadSet selectedLoadSet = null;
                    selectedLoadSet = lsstrakeIM.ListOfLoadSets.OrderByDescending(p => p.Result.RequiredThickness.Value).FirstOrDefault();

                    if (selectedLoadSet != null)
                    {
                        lsstrakeIM.MinimumRequiredThickness.Value = selectedLoadSet.LoadSet.MinimumRequiredThickness.Value;
                        lsstrakeIM.RequiredThickness.Value = selectedLoadSet.Result.RequiredThickness.Value;
                        lsstrakeIM.SelectedLoadSetId.Value = selectedLoadSet.LoadSet.LoadSetId.Value;
                        lsstrakeIM.SelectedLoadingCondition.Value = selectedLoadSet.LoadSet.LoadingCondition.Value;
                        lsstrakeIM.CalculateThicknessOnlyForID.Value = selectedLoadSet.OnlyIdResult.CalculateThicknessOnlyForID.Value;
                        lsstrakeIM.CalculatedReqThckForOnlyID_previous.Value = selectedLoadSet.Result.CalculatedReqThckForOnlyID_previous.Value;
                        lsstrakeIM.CalculateThicknessForID = selectedLoadSet.CalculateThicknessForID;
                    }
                }

                // The slenderness check runs only for EPPs without an attached stiffener, using
                // the adjacent content types of the strake.
                if (epp.AttachedStiffener == null)
                {
                    List<ContentType> contentTypes = m_queryAPI.GetAdjacentContentTypes(m_sectionModel.DesignStructureEntityTypeID.Value, strk);
                    lsstrakeIM.SlendernessThickness.Value = m_currentLocalScantling.GetSlendernessThickness(epp.MemberType.Value, contentTypes, Convert.ToDouble(epp.EPPBreadth.Value), material.YieldStress.Value, out slendernessRatio);
                    lsstrakeIM.SlendernessRatio.Value = slendernessRatio;
                    // The result is Pass when the strake's TnetOff is at least the slenderness
                    // thickness; for example 12.0 against 10.5 gives Pass, and 10.0 against 10.5
                    // gives Fail.
                    lsstrakeIM.SlendernessResult.Value = m_currentStrake.TnetOff.Value >= lsstrakeIM.SlendernessThickness.Value ? "Pass" : "Fail";
                    Logger.LogWarning(string.Format("\r\nEpp Id:{0}, Slenderness Thickness:{1}", epp.EppLabelId.Value, lsstrakeIM.SlendernessThickness.Value), EnumCategory.Calculationlog, EnumPriority.Medium);
                }

                // The grab check runs only for bulk carriers and only for bottom strake, inner
                // bottom or bottom strake types.
                if (Csrs.Common.Context.Current.ShipType == ShipType.BulkCarrier)
                {
                    if ((strakeTypeId == StrakeTypes.BottomStrake) || (strakeTypeId == StrakeTypes.InnerBottom)
                 || (strakeTypeId == StrakeTypes.Bottom))
                    {

                        // The lower of the EPP's two z values is compared with the inner-bottom
                        // height.
                        double zEPP_INB_actual = Math.Min(epp.ZStart.Value, epp.ZEnd.Value);

                        if (zEPP_INB == null)
                        {
                            // The inner-bottom height is the larger of the highest start height
                            // and the highest end height among inner bottom strakes; for example
                            // starts 1800 and 1750 with ends 1850 and 1700 give 1850.
                            StrakeModel innerbottomStart = m_sectionModel.ListOfStrakes.Where(p => (p.StrakeType.Value == StrakeTypes.InnerBottom))
                                                                                  .OrderByDescending(k => k.HeightFromKeel.Value).FirstOrDefault();

                            StrakeModel innerbottomEnd = m_sectionModel.ListOfStrakes.Where(p => (p.StrakeType.Value == StrakeTypes.InnerBottom))
                                                                                  .OrderByDescending(k => k.EndHeightFromKeel.Value).FirstOrDefault();

                            if (innerbottomStart != null && innerbottomEnd != null)
                            {
                                zEPP_INB = new DataAttribute<double>();
                                zEPP_INB.Value = Math.Max(innerbottomStart.HeightFromKeel.Value, innerbottomEnd.EndHeightFromKeel.Value);
                            }
                        }

                        if (zEPP_INB != null)
                        {
                            // The grab thickness depends on the member type, the EPP's lowest z,
                            // the inner-bottom height, the stiffener spacing and the material
                            // factor.
                            lsstrakeIM.GrabThickness.Value = m_currentLocalScantling.CheckDimensionsReqForBeingStrengthMember(epp.MemberType.Value, zEPP_INB_actual, zEPP_INB.Value, epp.StiffenerSpacing, material.MaterialFactor.Value);

                            Logger.LogWarning(string.Format("\r\n Epp ID:{0}, Grab Thickness: {1} ", epp.EppLabelId.Value, lsstrakeIM.GrabThickness.Value), EnumCategory.Calculationlog, EnumPriority.Low);

                            // The strength thickness takes the same value as the grab thickness.
                            lsstrakeIM.StrengthThickness.Value = lsstrakeIM.GrabThickness.Value;
                        }
                    }
                }

                // The dynamic net thickness is copied only when it is positive, and its
                // explanation nodes are copied too when intermediate calculation is on.
                if (epp.DynamicNetThickness != null && epp.DynamicNetThickness.Value > 0)
                {
                    lsstrakeIM.DynamicNetThickness.Value = epp.DynamicNetThickness.Value;
                    if (Composite.IntermediateCalc)
                    {
                        lsstrakeIM.DynamicNetThickness.AddChildren(epp.DynamicNetThickness.Children);
                    }
                }

                // The sloshing thickness is copied from the EPP on every run, whatever its value.
                lsstrakeIM.SloshingThickness.Value = epp.SloshingThickness.Value;

                // A newly created intermediate joins the strake's list only here, so one that
                // fails earlier in the run is not added.
                if (newIMObject)
                {
                    this.m_currentStrake.ListOfStrakeIntermediates.Add(lsstrakeIM);
                }

                // The failure flag is cleared on success, which also resets it on a reused
                // intermediate that failed on an earlier run.
                lsstrakeIM.CalculationFailed.Value = false;

                // The order of these tree steps matters: EppParentNodesCreation runs last because
                // it links the sloshing, corrosion and per-condition required-thickness nodes that
                // the earlier steps build.
                if (Composite.IntermediateCalc)
                {
                    if (lsstrakeIM.ListOfSelectedLC != null && lsstrakeIM.ListOfSelectedLC.Count > 0)
                    {
                        this.SloshingTreeCreation(lsstrakeIM, epp, material);
                    }
                    this.CorrosionTreeCreation(lsstrakeIM);
                    this.MaxThickness(lsstrakeIM, epp, material);
                    this.EppParentNodesCreation(lsstrakeIM, epp, material);
                }
            }
            catch (Exception ex)
            {
                // EPP error at EPP level
                lsstrakeIM.CalculationFailed.Value = true;
                // The section name, EPP label and design structure entity type with the EPP model
                // id form the keys of the error record. The intermediate keeps CalculationFailed
                // set to true and the exception is not rethrown.
                string loulineSegmentModelID = "Longitudinal Assessment - " + m_sectionModel.Name.Value;
                string eppLevelError = string.Format("Epp {0} assessment calculation failed.", epp.EppLabelId.Value);
                string dataKey = string.Format("SectionName:{0},EppID:{1}", loulineSegmentModelID, epp.EppLabelId.Value);
                Logger.UpdateError(EnumErrorHelper.GetError(dataKey, string.Empty, eppLevelError, lsstrakeIM.GetType().Name, loulineSegmentModelID, true, EnumErrorType.TypeA, EnumErrorCategory.ErrorInCalculation, string.Empty, m_sectionModel.DesignStructureEntityTypeID.Value.ToString() + "RE-EPP-" + epp.EPPModelId.Value.ToString(), string.Empty, 0, 0));
                Logger.LogError(eppLevelError, ex, EnumCategory.ExceptionSummary, EnumPriority.High);
            }
        }

        /// <summary>this function used to create the tree for Epp weightage calculation tooltip</summary>
        private void EppTreeCreation(StrakeIntermediate strakeIM, EPPModel epp, MaterialModel material)
        {
            // Any exception while building the tree is logged with high priority and not rethrown,
            // so Calculate goes on.
            try
            {
                // Required-thickness inputs are attached only when no compartment id repeats, the
                // same case in which lateral pressure is calculated.
                if (epp != null && epp.CompartmentIds != null && epp.CompartmentIds.Count() == epp.CompartmentIds.Distinct().Count())
                {
                    // Both branches add the same nodes; an existing child list is cleared first,
                    // so repeated runs do not stack duplicates.
                    if (strakeIM.RequiredThickness.Children == null)
                    {

                        strakeIM.RequiredThickness.Add(new DataAttribute<double>(epp.Lcp.X.Value, "x - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        strakeIM.RequiredThickness.Add(new DataAttribute<double>(epp.Lcp.Y.Value, "y - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        strakeIM.RequiredThickness.Add(new DataAttribute<double>(epp.Lcp.Z.Value, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        // The correction factor node carries the panel length a and the breadth b
                        // as its own children.
                        DataAttribute<double> cc = new DataAttribute<double>(m_currentLocalScantling.PanelAspectRatio.CorrectionFactor.Value, "Correction factor for the panel aspect ratio, Alpha_p", "-");
                        cc.Add(new DataAttribute<double>(epp.FrameSpace.Value.Value, "Length of plate panel, a", "m"), "1-6-4/Symbols", "");
                        cc.Add(new DataAttribute<double>(epp.EPPBreadth.Value.Value, "Breadth of EPP, b", "mm"), "1-6-4/Symbols", "");

                        strakeIM.RequiredThickness.Add(new DataAttribute<double>(epp.EPPBreadth.Value.Value, "Breadth of EPP, b", "mm"), "1-6-4/Symbols", "");
                        strakeIM.RequiredThickness.Add(cc, "1-6-4/Symbols", "");
                        strakeIM.RequiredThickness.Add(m_currentLocalScantling.PanelAspectRatio.AspectRatio, "1-6-4/Symbols", "");
                        strakeIM.RequiredThickness.Add(new DataAttribute<double>(material.YieldStress.Value, "Specified minimum yield stress for plate, R_eH", "N/mm2"), "1-1-4/Table 3", "");
                    }
                    else
                    {
                        strakeIM.RequiredThickness.Children.Clear();

                        strakeIM.RequiredThickness.Add(new DataAttribute<double>(epp.Lcp.X.Value, "x - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        strakeIM.RequiredThickness.Add(new DataAttribute<double>(epp.Lcp.Y.Value, "y - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        strakeIM.RequiredThickness.Add(new DataAttribute<double>(epp.Lcp.Z.Value, "z - coordinate of load calculation point", "m"), "1-4-6/Symbols", "");
                        DataAttribute<double> cc = new DataAttribute<double>(m_currentLocalScantling.PanelAspectRatio.CorrectionFactor.Value, "Correction factor for the panel aspect ratio, Alpha_p", "-");
                        cc.Add(new DataAttribute<double>(epp.FrameSpace.Value.Value, "Length of plate panel, a", "m"), "1-6-4/Symbols", "");
                        cc.Add(new DataAttribute<double>(epp.EPPBreadth.Value.Value, "Breadth of EPP, b", "mm"), "1-6-4/Symbols", "");

                        strakeIM.RequiredThickness.Add(new DataAttribute<double>(epp.EPPBreadth.Value.Value, "Breadth of EPP, b", "mm"), "1-6-4/Symbols", "");
                        strakeIM.RequiredThickness.Add(cc, "1-6-4/Symbols", "");
                        strakeIM.RequiredThickness.Add(m_currentLocalScantling.PanelAspectRatio.AspectRatio, "1-6-4/Symbols", "");
                        strakeIM.RequiredThickness.Add(new DataAttribute<double>(material.YieldStress.Value, "Specified minimum yield stress for plate, R_eH", "N/mm2"), "1-1-4/Table 3", "");
                    }
                }
                // Slenderness inputs are added only when the EPP has no attached stiffener and the
                // node has no children yet; an existing child list is cleared instead.
                if (epp.AttachedStiffener == null && strakeIM.SlendernessThickness.Children == null)
                {
                    strakeIM.SlendernessThickness.Add(epp.EPPBreadth, "1-8-5/Symbols", "");
                    strakeIM.SlendernessThickness.Add(strakeIM.SlendernessRatio, "1-8-2/2.1.1", "");
                    strakeIM.SlendernessThickness.Add(material.YieldStress, "1-1-4/2.2.1", "");
                }
                else if (strakeIM.SlendernessThickness.Children != null)
                {
                    strakeIM.SlendernessThickness.Children.Clear();
                }
                // The local scantling calculator is shared by every EPP, so its nodes get children
                // only the first time they are found empty.
                if (m_currentLocalScantling.PanelAspectRatio.CorrectionFactor.Children == null)
                {
                    m_currentLocalScantling.PanelAspectRatio.CorrectionFactor.Add(epp.FrameSpace, "1-6-4/Symbols", "");
                }
                if (m_currentLocalScantling.WebFrameNetThickness.Children == null)
                {
                    m_currentLocalScantling.WebFrameNetThickness.Add(m_currentLocalScantling.NetThicknessAccountedForTransverseFaceOfWebFrame, "1-10-4/Table 1", "");
                    m_currentLocalScantling.WebFrameNetThickness.Add(m_currentLocalScantling.NetThicknessAccountedForFlange, "1-10-4/Table 1", "");
                    m_currentLocalScantling.WebFrameNetThickness.Add(m_currentLocalScantling.NetThicknessAccountedForSideShellAndOrLongerWebFrame, "1-10-4/Table 1", "");
                    m_currentLocalScantling.WebFrameNetThickness.Add(m_currentLocalScantling.WebNetThicknessForTransverseWebFrame, "1-10-4/Symbols", "");
                }
            }

            catch (Exception e)
            {
                Logger.LogError("EPP Tree formation error", e, EnumCategory.ExceptionSummary, EnumPriority.High);
            }

        }

        /// <summary>this function used to create the third level (parent) nodes for Epp weightage calculation tooltip</summary>
        private void EppParentNodesCreation(StrakeIntermediate strakeIM, EPPModel epp, MaterialModel material)
        {
            // Any exception is logged and not rethrown, so later EPPs are still processed.
            try
            {
                // providing max thickness node
                strakeIM.ParentNodes_ReqThickness = new DataAttribute<double>(0.0, "Maximum net thickness, t", "mm");

                // The plate required-thickness node is linked only when no compartment id repeats
                // and the member is neither a stringer nor a stiffener.
                if (epp != null && epp.CompartmentIds != null && epp.CompartmentIds.Count() == epp.CompartmentIds.Distinct().Count() && epp.MemberType.Value != StrakeTypes.Stringer && epp.MemberType.Value != StrakeTypes.Stiffener)
                {
                    strakeIM.ParentNodes_ReqThickness.Add(strakeIM.RequiredThickness, "1-6-4/1.1.1", "");
                }

                // The stiffener node is linked for every EPP.
                strakeIM.ParentNodes_ReqThickness.Add(strakeIM.ParentNodes_Stiffener, "1-6-3/1.1.1", "");

                // The sloshing node is linked only when SloshingTreeCreation has given it
                // children.
                if (strakeIM.SloshingThickness.Children != null)
                {
                    strakeIM.ParentNodes_ReqThickness.Add(strakeIM.SloshingThickness, "1-10-4/2.1.1", "");
                }

                // Double bottom girders and stringers get extra shear nodes with a value of 0.0.
                if (epp.MemberType.Value == StrakeTypes.DoubleBottomGirder || epp.MemberType.Value == StrakeTypes.Stringer)
                {
                    // The slamming node is added when LCP x divided by rule length L is at least
                    // 0.7; for example x = 140 with L = 200 gives 0.7, so it is added.
                    if ((epp.Lcp.X.Value / CsrsContainer.Resolve<PrincipleParticularsModel>().L.Value) >= 0.7)
                    {
                        strakeIM.DoubleBottomGirder = new DataAttribute<double>(0.0, "mm");
                        strakeIM.DoubleBottomGirder.Description = "Shear requirement of double bottom girders in slamming, t-shrn50";
                        strakeIM.ParentNodes_ReqThickness.Add(strakeIM.DoubleBottomGirder, "-", "");
                    }
                    // The floor-shear node is added for CSR_BC when L is below 150, or for either
                    // oil tanker rule type, but never under the proposed bulk carrier rules.
                    if (Csrs.Common.Context.Current.RuleShipType != ShipType.Proposed_IACS_Common_Structural_Rules_for_Bulk_Carriers)
                    {
                        if (Csrs.Common.Context.Current.RuleShipType == ShipType.CSR_BC && CsrsContainer.Resolve<PrincipleParticularsModel>().L.Value < 150)
                        {
                            strakeIM.SingleBottomFloorShear = new DataAttribute<double>(0.0, "mm");
                            strakeIM.SingleBottomFloorShear.Description = "Maximum required net thickness, t-shear";
                            strakeIM.ParentNodes_ReqThickness.Add(strakeIM.SingleBottomFloorShear, "2-1-4/4.3.1", "");
                        }
                        else if ((Csrs.Common.Context.Current.RuleShipType == ShipType.IACS_Common_Structural_Rules_for_Oil_Tankers) || (Csrs.Common.Context.Current.RuleShipType == ShipType.CSR_OT))
                        {
                            strakeIM.SingleBottomFloorShear = new DataAttribute<double>(0.0, "mm");
                            strakeIM.SingleBottomFloorShear.Description = "Required net thickness due to shear requirement, t-shear";
                            strakeIM.ParentNodes_ReqThickness.Add(strakeIM.SingleBottomFloorShear, "2-2-3/1.4.2", "");
                        }
                    }
                }

                // The dynamic net thickness node is linked only when it has explanation children.
                if (strakeIM.DynamicNetThickness.Children != null)
                {
                    strakeIM.ParentNodes_ReqThickness.Add(strakeIM.DynamicNetThickness, "1-10-4/3.3.4", "");
                }

                // For bulk carriers, inner bottom EPPs always link the grab thickness node.
                if (Csrs.Common.Context.Current.ShipType == ShipType.BulkCarrier)
                {
                    if (epp.MemberType.Value == StrakeTypes.InnerBottom)
                    {
                        strakeIM.ParentNodes_ReqThickness.Add(strakeIM.GrabThickness, "2-1-6/2.1.2", "");
                    }

                    if (epp.MemberType.Value == StrakeTypes.Bottom || epp.MemberType.Value == StrakeTypes.BottomStrake)
                    {

                        // Bottom and bottom strake EPPs link it only when their lowest z is within
                        // 3000 above the cached inner-bottom height; for example 4000 against 1850
                        // passes, because 4000 is at most 4850.
                        double zEPP_INB_actual = Math.Min(epp.ZStart.Value, epp.ZEnd.Value);

                        if (zEPP_INB != null && zEPP_INB_actual <= (zEPP_INB.Value + 3000))
                        {
                            strakeIM.ParentNodes_ReqThickness.Add(strakeIM.GrabThickness, "2-1-6/2.1.2", "");
                        }
                    }

                    // The grab inputs are added only once, while the node still has no children.
                    if (strakeIM.GrabThickness.Children == null)
                    {
                        strakeIM.GrabThickness.Add(m_pPModel.GrabWeight, "2-1-6/2.1.2", "");
                        strakeIM.GrabThickness.Add(new DataAttribute<double>(epp.StiffenerSpacing.Value ?? 0, "Stiffener spacing, s", "mm"), "1-8-5/Symbols", "");
                        strakeIM.GrabThickness.Add(material.MaterialFactor, "1-3-1/Table 2", "");
                    }
                }

                if (epp.AttachedStiffener == null)
                {
                    strakeIM.ParentNodes_ReqThickness.Add(strakeIM.SlendernessThickness, "1-8-2/2.1.1", "");
                }
                // The corrosion node is linked for every EPP, and the whole parent node is then
                // attached under MaximumThickness.
                strakeIM.ParentNodes_ReqThickness.Add(strakeIM.CorrosionAddition, "1-3-3/Symbols", "");
                strakeIM.MaximumThickness.Add(strakeIM.ParentNodes_ReqThickness, "", m_maxthicknessID);
            }
            catch (Exception ex)
            {
                Logger.LogError("EPP parent node formation error", ex, EnumCategory.ExceptionSummary, EnumPriority.High);
            }
        }

        /// <summary>this function used to create the tree for Epp special thickness(loadsetId == CDLC) calculation tooltip</summary>
        private void SpecialThicknessTreeCreation(StrakeIntermediate strakeIM, EPPModel epp, MaterialModel material, DataAttribute<double> loadSetIDreqThickness, Composite id)
        {
            // Any exception, for example from a child whose shape does not match what is read
            // below, is logged and not rethrown.
            try
            {
                // The tree is built only for LongitudinalBhdStbd EPPs whose section panel aspect
                // ratio lies between 0.3 and 0.7 inclusive.
                if (epp.MemberType.Value == StrakeTypes.LongitudinalBhdStbd && m_sectionModel.PanelAspectRatio.Value >= 0.3 && m_sectionModel.PanelAspectRatio.Value <= 0.7)
                {
                    // The tree is built only for the CDLC load set when its required-thickness
                    // node has children.
                    if (id.Id == EnumLoadSetId.CDLC.ToString() && loadSetIDreqThickness.Children != null && loadSetIDreqThickness.Children.Count > 0)
                    {
                        DataAttribute<double> designSeaPressure = new DataAttribute<double>(0.0, "Design sea pressure for the design load set SEA-1,Pex", "kN/m2");
                        designSeaPressure.SetMetaData("1-6-4/2.2.2");
                        foreach (Composite passedLoadSetReqThicknessData in loadSetIDreqThickness.Children)
                        {
                            DataAttribute<double> pressure = new DataAttribute<double>(0.0, "", "kN/m2");
                            // The text after the first 22 characters of each child's name becomes
                            // the pressure's description. The value comes from the child's second
                            // child, which is read as DataAttribute<double> and also attached as
                            // the pressure's child.
                            pressure.Description = "Pressure" + passedLoadSetReqThicknessData.Name.Substring(22);
                            pressure.Value = (passedLoadSetReqThicknessData.Children[1] as DataAttribute<double>).Value;
                            pressure.Add(passedLoadSetReqThicknessData.Children[1], "", "");
                            designSeaPressure.Add(pressure, "", "");
                        }
                        // The design sea pressure takes the largest of the collected pressures;
                        // for example 120 and 135 give 135. The node is then added under the
                        // strength thickness.
                        double maxDesignSeaPressure = designSeaPressure.Children.ToList().Select(_lc => (_lc as DataAttribute<double>).Value).ToList().Max();
                        designSeaPressure.Value = maxDesignSeaPressure;
                        strakeIM.StrengthThickness.Add(designSeaPressure, "", "");
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError("EPP - special thickness Tree formation error", e, EnumCategory.ExceptionSummary, EnumPriority.High);
            }
        }

        /// <summary>this function used to create the tree for Epp sloshing load scenario(loadsetId == LSS) calculation tooltip(green nodes)</summary>
        private void SloshingTreeCreation(StrakeIntermediate strakeIM, EPPModel epp, MaterialModel _material)
        {
            // Any exception is logged and not rethrown.
            try
            {
                // The sloshing tree is built once per intermediate, while it still has no
                // children.
                if (strakeIM.SloshingThickness.Children == null)
                {
                    DataAttribute<double> cc = new DataAttribute<double>(m_currentLocalScantling.PanelAspectRatio.CorrectionFactor.Value, "Correction factor for the panel aspect ratio, Alpha_p", "-");
                    cc.Add(epp.PanelLength, "1-10-4/Symbols", "");
                    cc.Add(new DataAttribute<double>(epp.EPPBreadth.Value.Value, "Breadth of EPP, b", "mm"), "1-10-4/Symbols", "");
                    strakeIM.SloshingThickness.Add(new DataAttribute<double>(epp.EPPBreadth.Value.Value, "Breadth of EPP, b", "mm"), "1-10-4/Symbols", "");
                    strakeIM.SloshingThickness.Add(cc, "1-10-4/Symbols", "");
                    strakeIM.SloshingThickness.Add(m_currentLocalScantling.DesignShearForce, "1-10-4/Table 1", "");
                    strakeIM.SloshingThickness.Add(_material.YieldStress, "1-1-4/2.2.1", "");
                    // Every design sea load child of every selected load case is attached under
                    // the sloshing thickness.
                    foreach (IntermediateCompartmentInformation selectedLoadCase in strakeIM.ListOfSelectedLC)
                    {
                        foreach (Composite passedLoadSetReqThicknessData in selectedLoadCase.DesignSeaLoad.Children)
                        {
                            strakeIM.SloshingThickness.Add(passedLoadSetReqThicknessData, "1-4-7/Symbols", "");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError("EPP - sloshing Tree formation error", e, EnumCategory.ExceptionSummary, EnumPriority.High);
            }
        }

        /// <summary>this function used to create the tree for Epp corrosion addition calculation tooltip</summary>
        private void CorrosionTreeCreation(StrakeIntermediate strakeIM)
        {
            // Any exception is logged and not rethrown.
            try
            {
                strakeIM.CorrosionAddition.Description = "Corrosion addition";
                // A reserved thickness node of 0.5 mm is part of the corrosion addition tree.
                DataAttribute<double> reservedThickness = new DataAttribute<double>(0.5, "Reserved thickness", "mm");
                DataAttribute<double> deductionValue = new DataAttribute<double>(0.0, "Additional corrosion", "mm");

                // The children are built once per intermediate, while the node still has no
                // children.
                if (strakeIM.CorrosionAddition.Children == null)
                {

                    strakeIM.CorrosionAddition.Add(reservedThickness, "1-3-3/Symbols", "");
                    // These four checks fix both side contents differently, so at most one adds
                    // the extra node: 0.7 mm for Ballast against ToppSide, or 0.5 mm for Ballast
                    // against Bilge, in either side order.
                    if (m_currentStrake.FirstSideContent.Value == ContentType.Ballast && m_currentStrake.SecondSideContent.Value == ContentType.ToppSide)
                    {
                        deductionValue.Value = 0.7;
                        strakeIM.CorrosionAddition.Add(deductionValue, "1-3-3/Table 1", "");
                    }
                    if (m_currentStrake.SecondSideContent.Value == ContentType.Ballast && m_currentStrake.FirstSideContent.Value == ContentType.ToppSide)
                    {
                        deductionValue.Value = 0.7;
                        strakeIM.CorrosionAddition.Add(deductionValue, "1-3-3/Table 1", "");
                    }
                    if (m_currentStrake.FirstSideContent.Value == ContentType.Ballast && m_currentStrake.SecondSideContent.Value == ContentType.Bilge)
                    {
                        deductionValue.Value = 0.5;
                        strakeIM.CorrosionAddition.Add(deductionValue, "1-3-3/Table 1", "");
                    }
                    if (m_currentStrake.SecondSideContent.Value == ContentType.Ballast && m_currentStrake.FirstSideContent.Value == ContentType.Bilge)
                    {
                        deductionValue.Value = 0.5;
                        strakeIM.CorrosionAddition.Add(deductionValue, "1-3-3/Table 1", "");
                    }

                    // The strake's side corrosion nodes are shared by all EPPs of the strake, so
                    // their content label is added only when they have no children. Sea or Weather
                    // content is labelled External.
                    strakeIM.CorrosionAddition.Add(m_currentStrake.FirstSideCorrosionAddition, "1-3-3/Table 1", "");
                    if (m_currentStrake.FirstSideCorrosionAddition.Children == null)
                    {
                        if (m_currentStrake.FirstSideContent.Value == ContentType.Sea || m_currentStrake.FirstSideContent.Value == ContentType.Weather)
                        {
                            m_currentStrake.FirstSideCorrosionAddition.Add(new DataAttribute<string>("Content Type = External", "", ""), "", "");
                        }
                        else
                        {
                            m_currentStrake.FirstSideCorrosionAddition.Add(new DataAttribute<string>("Content Type = " + m_currentStrake.FirstSideContent.Value.ToString(), "", ""), "", "");
                        }
                    }

                    strakeIM.CorrosionAddition.Add(m_currentStrake.SecondSideCorrosionAddition, "1-3-3/Table 1", "");
                    if (m_currentStrake.SecondSideCorrosionAddition.Children == null)
                    {
                        if (m_currentStrake.SecondSideContent.Value == ContentType.Sea || m_currentStrake.SecondSideContent.Value == ContentType.Weather)
                        {
                            m_currentStrake.SecondSideCorrosionAddition.Add(new DataAttribute<string>("Content Type = External", "", ""), "", "");
                        }
                        else
                        {
                            m_currentStrake.SecondSideCorrosionAddition.Add(new DataAttribute<string>("Content Type = " + m_currentStrake.SecondSideContent.Value.ToString(), "", ""), "", "");
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError("Epp - corrosion Tree formation error", e, EnumCategory.ExceptionSummary, EnumPriority.High);
            }
        }

        /// <summary>this function used to convert the loadcondition enum to approprite string</summary>
        private string LoadConditionNaming(string loadCondition)
        {
            // Known loading condition names get a spaced form, for example FullLoad becomes "Full
            // load"; any other string is returned unchanged.
            switch (loadCondition)
            {
                case "HomogeneousFullyFilled":
                    return "Homogeneous fully filled";
                case "HomogeneousPartiallyFilled":
                    return "Homogeneous partially filled";
                case "AlternateFullyFilled":
                    return "Alternate fully filled";
                case "AlternatePartiallyFilled":
                    return "Alternate partially filled";
                case "SteelCoilLoading":
                    return "Steel coil loading";
                case "NormalBallast":
                    return "Normal ballast";
                case "HeavyBallast":
                    return "Heavy ballast";
                case "HarbourTesting":
                    return "Harbour testing";
                case "FullLoad":
                    return "Full load";
                case "PartialLoad":
                    return "Partial load";
                default:
                    return loadCondition;
            }
        }

        /// <summary>this function used to create max thickness tree</summary>
        private void MaxThickness(StrakeIntermediate strakeIM, EPPModel epp, MaterialModel material)
        {
            // Any exception is logged and not rethrown.
            try
            {
                // One node per loading condition is built and added under the required thickness
                // when it has children. Each node's value is the largest thickness found among its
                // load sets.
                if (strakeIM.ListOfLoadSets != null)
                {
                    List<double> maxList = new List<double>();
                    DataAttribute<double> requiredThickness = new DataAttribute<double>(0.0);
                    DataAttribute<double> ReqThk;

                    // Distinct loading condition attributes are gathered from every load set.
                    List<DataAttribute<EnumLoadingCondition>> list = strakeIM.ListOfLoadSets.Select(y => y.LoadSet.LoadingCondition).Distinct().ToList();
                    // The FullLoad condition is moved to the front of the list so its node is
                    // added first.
                    if (list.Find(p => p.Value == EnumLoadingCondition.FullLoad) != null)
                    {
                        DataAttribute<EnumLoadingCondition> fullLoadCondition = CsrsContainer.Resolve<DataAttribute<EnumLoadingCondition>>();
                        fullLoadCondition = list.Find(p => p.Value == EnumLoadingCondition.FullLoad);
                        if (fullLoadCondition != null)
                        {
                            int index = list.FindIndex(p => p.Value == EnumLoadingCondition.FullLoad);
                            list.RemoveAt(index);
                            list.Insert(0, fullLoadCondition);

                            // When FullLoad has more than one child and one has the ENEX_11_FHL
                            // id, that child is removed and added again, which moves it to the end
                            // of the children.
                            if (fullLoadCondition.Children.Count > 1)
                            {
                                if (fullLoadCondition.Children.Any(q => q.Id == EnumLoadSetId.ENEX_11_FHL.ToString()))
                                {
                                    Composite compositeData = (Composite)fullLoadCondition.Children.Where(q => q.Id == EnumLoadSetId.ENEX_11_FHL.ToString()).FirstOrDefault();
                                    fullLoadCondition.Remove(compositeData);
                                    fullLoadCondition.Add(compositeData, "", "");
                                }
                            }
                        }
                    }

                    foreach (DataAttribute<EnumLoadingCondition> passedLoadingCondition in list)
                    {
                        string loadingCondition;
                        // For symmetrically plated stiffeners the SteelCoilLoading condition is
                        // skipped completely.
                        if (epp.StiffenerPlating.Value == StiffenerPlatingTypes.Symmetrical)
                        {
                            if (passedLoadingCondition.Value.ToString().Equals("SteelCoilLoading"))
                            {
                                continue;
                            }
                        }

                        loadingCondition = LoadConditionNaming(passedLoadingCondition.Value.ToString());
                        ReqThk = new DataAttribute<double>(0.0, loadingCondition + " condition required net thickness", "mm", loadingCondition);
                        if ((passedLoadingCondition.Children != null && passedLoadingCondition.Children.Count > 0))
                        {
                            maxList = new List<double>();
                            foreach (Composite passedLoadSetReqThicknessData in passedLoadingCondition.Children)
                            {
                                // A SLOSH_14 load set changes the condition's description to the
                                // ballast water exchange wording.
                                if (passedLoadSetReqThicknessData.Id == EnumLoadSetId.SLOSH_14.ToString())
                                {
                                    ReqThk.Description = loadingCondition + " condition ballast water exchange required net thickness";
                                }
                                requiredThickness = new DataAttribute<double>(0.0, "Required net thickness for design load set " + passedLoadSetReqThicknessData.Id, "mm", passedLoadSetReqThicknessData.Id);

                                if (passedLoadSetReqThicknessData.Children != null)
                                {
                                    // A load set with more than 20 children is treated as S+D, and
                                    // its value comes from DynamicMaxThickness.
                                    if (passedLoadSetReqThicknessData.Children.Count > 20)
                                    {
                                        this.DynamicMaxThickness(passedLoadSetReqThicknessData, ref requiredThickness, epp);
                                        maxList.Add(requiredThickness.Value);
                                    }

                                    // A load set with fewer than 3 children whose first child is a
                                    // required-thickness node is treated as an S scenario. Its
                                    // value is parsed from that child's Id; for example an Id of
                                    // "14.2" gives 14.2.
                                    if (passedLoadSetReqThicknessData.Children.Count < 3 && passedLoadSetReqThicknessData.Children[0].Name.StartsWith("Required net thickness"))
                                    {
                                        requiredThickness.Description = requiredThickness.Description + " (S load scenario)";
                                        if (passedLoadSetReqThicknessData.Children[0].Children != null)
                                        {
                                            requiredThickness.AddChildren(passedLoadSetReqThicknessData.Children[0].Children);
                                        }

                                        requiredThickness.Value = Convert.ToDouble(passedLoadSetReqThicknessData.Children[0].Id);
                                        maxList.Add(Convert.ToDouble(passedLoadSetReqThicknessData.Children[0].Id));
                                    }

                                    // The load set's node is added under the condition only when
                                    // it has collected children.
                                    if (requiredThickness.Children != null && requiredThickness.Children.Count > 0)
                                    {
                                        ReqThk.Add(requiredThickness, "1-6-4/1.1.1", passedLoadSetReqThicknessData.Id);
                                    }
                                    // Every load set that has children is also offered to the CDLC
                                    // special tree.
                                    this.SpecialThicknessTreeCreation(strakeIM, epp, material, requiredThickness, passedLoadSetReqThicknessData);
                                }
                                // For steel coil loading, the rule reference depends on the member
                                // type; every other condition uses the general reference.
                                if (passedLoadingCondition.Value == EnumLoadingCondition.SteelCoilLoading)
                                {
                                    if (epp.MemberType.Value == StrakeTypes.InnerBottom)
                                    {
                                        ReqThk.SetMetaData("2-1-3/2.3.1");
                                        requiredThickness.SetMetaData("2-1-3/2.3.1");
                                    }
                                    else if (epp.MemberType.Value == StrakeTypes.BottomStrake || epp.MemberType.Value == StrakeTypes.Bottom)
                                    {
                                        ReqThk.SetMetaData("2-1-3/2.4.1");
                                        requiredThickness.SetMetaData("2-1-3/2.4.1");
                                    }
                                }
                                else
                                {
                                    ReqThk.SetMetaData("1-6-4/1.1.1");
                                }
                            }
                        }
                        if (maxList.Count > 0)
                        {
                            // The condition's value is the largest collected thickness; for
                            // example 11.8 and 13.1 give 13.1. With nothing collected it stays
                            // 0.0.
                            ReqThk.Value = maxList.Max();
                        }

                        if (ReqThk.Children != null && ReqThk.Children.Count > 0)
                        {
                            strakeIM.RequiredThickness.Add(ReqThk, "", loadingCondition);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Logger.LogError("Epp - max thickness calculation for Tree formation error", e, EnumCategory.ExceptionSummary, EnumPriority.High);
            }
        }

        /// <summary>this function used to create max thickness tree</summary>
        private void DynamicMaxThickness(Composite id, ref DataAttribute<double> LoadSetIDreqThickness, EPPModel epp)
        {
            // Any exception is logged and not rethrown, which leaves the caller's node as far as
            // it got.
            try
            {
                List<double> maxList = new List<double>();

                // The node is marked as an S+D scenario by extending its description.
                LoadSetIDreqThickness.Description = LoadSetIDreqThickness.Description + " (S+D load scenario)";

                maxList = new List<double>();
                // Every child of the load set is attached under the node. Values are parsed from
                // the Ids of children named as load-case required thicknesses.
                foreach (Composite passedLoadSetReqThicknessData in id.Children)
                {
                    LoadSetIDreqThickness.Add(passedLoadSetReqThicknessData, "", "");
                    if (passedLoadSetReqThicknessData.Name.StartsWith("Required net thickness in load case"))
                    {
                        maxList.Add(Convert.ToDouble(passedLoadSetReqThicknessData.Id));
                    }
                    if (id.Id == EnumLoadSetId.SLS_CB.ToString()
                        || id.Id == EnumLoadSetId.SLS_CC.ToString()
                        && (epp.MemberType.Value == StrakeTypes.BottomStrake || epp.MemberType.Value == StrakeTypes.Bottom))
                    {
                        passedLoadSetReqThicknessData.SetMetaData("2-1-3/2.4.1");
                    }
                    else if (id.Id == EnumLoadSetId.SLS_CB.ToString()
                            || id.Id == EnumLoadSetId.SLS_CC.ToString()
                            && epp.MemberType.Value == StrakeTypes.InnerBottom)
                    {
                        passedLoadSetReqThicknessData.SetMetaData("2-1-3/2.3.1");
                    }
                }
                // The node's value is the largest parsed thickness and is left unchanged when none
                // was found.
                if (maxList.Count > 0)
                {
                    LoadSetIDreqThickness.Value = maxList.Max();
                }
            }
            catch (Exception e)
            {
                Logger.LogError("EPP - Dynamic max thickness for Tree formation error", e, EnumCategory.ExceptionSummary, EnumPriority.High);
            }
        }
    }
}
