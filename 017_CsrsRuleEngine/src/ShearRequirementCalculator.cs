/*
 * Computes a required shear thickness for one strake of a hull section and writes it into an
 * LSStrake result object supplied at construction. The constructor resolves shared calculation
 * objects from the framework container once. Calculate then reuses and mutates those same
 * instances for every strake, load set and load case, so their state carries between steps and
 * each evaluation pass re-primes them before use. Calculate takes the larger of two results: a
 * slamming result, gathered for compartments when the strake's Pin load point lies at or beyond
 * 0.7 of the rule length, and grider results over the applicable load sets and load cases, each
 * evaluated first at the Pin point and then at the Pex point. The combined maximum is copied to
 * the intermediate results and the strake result, and a failure inside the main loops is written
 * to the error log and flags the result invalid.
 */
using System;
using System.Collections.Generic;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Interfaces;
using Csrs.Common.Base;
using MemberType = Csrs.Common.CommonEntities.Enumeration.StrakeTypes;

namespace Csrs.RuleEngine
{
    public partial class ShearRequirementCalculator : ADataModelRuleCalculator
    {
        /// <summary>
        /// Shared calculation objects resolved once by key in the constructor and mutated by each
        /// Calculate call. They are not recreated per strake or per load set, so each evaluation
        /// pass re-sets them through SetAttributeValue and SetLcp before use.
        /// </summary>
        private Acceleration m_acceleration;
        private LoadCombinationFactor m_lcf;
        private HullGirderLoads m_hgLoads;
        private PlateLocalScantling m_currentLocalScantling;
        private IDataQueryAPI m_queryAPI;
        private LoadSetApplicability m_currentLoadSetApplicability;
        private Pressure m_pressure;
        private IntermediatePressure m_intermediatePressure;
        /// <summary>
        /// Replaced with a new instance for each grider evaluation and handed to the local
        /// scantling object, so it holds only the last load set and load case evaluated.
        /// </summary>
        private LocalScantlingGridersCalculator m_localScantlingGriderCalculator;
        private SectionModel m_sectionModel;
        /// <summary>
        /// Load points from LongitudinalCentroidPinBasedOnAppliedLoadCase with the flag false and
        /// true respectively, recomputed at the start of every Calculate call. The Pin point's X
        /// also decides whether slamming is checked.
        /// </summary>
        private Point3D m_LCP_Pin;
        private Point3D m_LCP_Pex;
        /// <summary>
        /// The Lloyd default is overwritten in the constructor from the load-case section's class
        /// notation.
        /// </summary>
        private EnumClassNotation m_classNotation = EnumClassNotation.Lloyd;
        private int m_sectionID;
        /// <summary>
        /// Divisor for the slamming position check. With a zero rule length, a positive X gives
        /// infinity, which passes the 0.7 test, and an X of zero gives NaN, which fails it.
        /// </summary>
        private double m_rulelength;
        /// <summary>
        /// Result object owned by the caller. Calculate resets its TShear, raises TShear and WS to
        /// the computed maxima, and sets InvalidCalculation on failure.
        /// </summary>
        private LSStrake _lsStrakeResult = null;
        /// <summary>
        /// Resolves the shared objects by their attribute-type keys and asserts that pressure, hull
        /// girder loads and the local scantling object exist. The section model is fetched before
        /// SetSectionData2 because that call takes it. The strake result is stored as given.
        /// </summary>
        public ShearRequirementCalculator(int sectionId, LSStrake lsstrake)
        {
            m_sectionID = sectionId;
            m_rulelength = SectionDataModel.GetLoadCaseSection().RuleLength.Value;
            m_acceleration = CsrsFrameworkHelper.Container.Resolve<Acceleration>(SectionAttributeTypes.Acceleration.ToString());
            m_lcf = CsrsFrameworkHelper.Container.Resolve<LoadCombinationFactor>(LCFAttributeTypes.LoadCombinationFactor.ToString());
            m_hgLoads = CsrsFrameworkHelper.Container.Resolve<HullGirderLoads>(SectionAttributeTypes.HullGirderLoads.ToString());
            m_currentLocalScantling = CsrsFrameworkHelper.Container.Resolve<PlateLocalScantling>(LocalScantlingAttributeTypes.NetPlateLocalScantlingAtTopPanel.ToString());
            m_currentLoadSetApplicability = CsrsFrameworkHelper.Container.Resolve<LoadSetApplicability>(LoadSetApplicabilityAttributeTypes.LoadSetApplicability.ToString());
            m_pressure = CsrsFrameworkHelper.Container.Resolve<Pressure>(StrakeAttributeTypes.Pressure.ToString());
            m_intermediatePressure = CsrsFrameworkHelper.Container.Resolve<Csrs.DataModel.Entities.IntermediatePressure>(StrakeAttributeTypes.IntermediatePressure.ToString());
            m_sectionModel = DataQueryAPIHelper.GetSectionModel(m_sectionID);            
            Csrs.Common.CommonEntities.AssertionHelper.NotNull(m_pressure);
            Csrs.Common.CommonEntities.AssertionHelper.NotNull(m_hgLoads);
            m_hgLoads.SetSectionData2(m_hgLoads.VesselLength, m_sectionModel);
            Csrs.Common.CommonEntities.AssertionHelper.NotNull(m_currentLocalScantling);
            m_classNotation = SectionDataModel.GetClassNotationEnum(SectionDataModel.GetLoadCaseSection().ClassNotation);
            m_queryAPI = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            _lsStrakeResult = lsstrake;
        }

        /// <summary>
        /// Runs the whole shear check for one strake. The flange material must resolve to a
        /// MaterialModel and both load points must be computable; otherwise the method stops and
        /// TShear stays at 0. Exceptions raised before the main try block propagate to the caller,
        /// while those inside it are logged and flag the result invalid.
        /// </summary>
        public override void Calculate(StrakeModel strake)
        {
            double shearThickness = 0;
            Logger.Log(string.Format(
                           "\r\n Shear Thickness - Calculation for Strake ID:{0}, Member Type :{1} Start ",
                           strake.Id.Value, strake.MemberType.Value), Csrs.Common.CommonEntities.Enumeration.EnumCategory.Normal);

            // Reset first so that a strake producing no result ends with 0, not with a value left
            // from an earlier call on the same result object.
            _lsStrakeResult.TShear.Value = 0.0;
            MaterialModel mm = CsrsFrameworkHelper.Container.Resolve<MaterialModel>(strake.FlangeMaterial.Value.ToString());
            // Primes the local scantling object with the vessel length and the flange material's
            // yield stress before any load point or scantling result is computed from it.
            m_currentLocalScantling.ComputeAt4RuleLength(m_hgLoads.VesselLength.Value, mm.YieldStress.Value);
            IStructureType type = CreateIStructureTyp(strake);
            // Both load points come from the same local scantling object and section model and
            // differ only in the final flag. Either one may come back null.
            m_LCP_Pin = strake.LongitudinalCentroidPinBasedOnAppliedLoadCase(m_currentLocalScantling, m_sectionModel, false);
            m_LCP_Pex = strake.LongitudinalCentroidPinBasedOnAppliedLoadCase(m_currentLocalScantling, m_sectionModel, true);
            // The method stops when either load point is missing, since both are used below.
            if ((m_LCP_Pex == null) || (m_LCP_Pin == null))
            {
                Logger.Log(string.Format("\r\n Shear Calculator LCP is Empty"), Csrs.Common.CommonEntities.Enumeration.EnumCategory.Normal);
                return;
            }
            Logger.Log(string.Format("\r\n Pin LCP X: {0}, Y: {1}, Z: {2}", m_LCP_Pin.X.Value, m_LCP_Pin.Y.Value, m_LCP_Pin.Z.Value), Csrs.Common.CommonEntities.Enumeration.EnumCategory.Normal, Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);
            Logger.Log(string.Format("\r\n Pex LCP X: {0}, Y: {1}, Z: {2}", m_LCP_Pex.X.Value, m_LCP_Pex.Y.Value, m_LCP_Pex.Z.Value), Csrs.Common.CommonEntities.Enumeration.EnumCategory.Normal, Csrs.Common.CommonEntities.Enumeration.EnumPriority.Medium);

            // Prepares the shared intermediate pressure object for this section and strake before
            // the compartment loops. IsCalcResultsAssigned starts false on every call.
            m_intermediatePressure.SetAttributeValue(this.m_sectionID);
            m_intermediatePressure.StrakeName.Value = (StrakeTypes)strake.MemberType.Value;
            m_intermediatePressure.AssessmentType.Value = Csrs.Common.CommonEntities.Enumeration.AssessmentType.Normal;
            m_intermediatePressure.IsCalcResultsAssigned.Value = false;
            if (_lsStrakeResult != null)
            {
                if (strake.MemberType.Value != null)
                {
                    try
                    {
                        // Compartment ids for the slamming check. A null list skips slamming
                        // entirely.
                        List<int> attrcomp = m_queryAPI.GetCompartmentDataModelIds(m_sectionID,
                            strake.Id.Value);

                        if (strake != null && attrcomp != null)
                        {
                            foreach (int index in attrcomp)
                            {
                                CompartmentInformation compartmentInformation =
                                    DataQueryAPIHelper.GetIndexedEntityAttribute<CompartmentInformation>(index);
                                if (compartmentInformation != null)
                                {
                                    // Slamming is checked only near the forward end. With a rule
                                    // length of 200, a Pin X of 150 gives 0.75 and runs the check,
                                    // while 130 gives 0.65 and skips it. The condition does not
                                    // depend on the compartment, so either every found compartment
                                    // is evaluated or none is.
                                    if (m_LCP_Pin.X.Value / m_rulelength >= 0.7)
                                    {
                                        //Slamming
                                        Logger.Log(
                                            string.Format(
                                                "\r\n Shear Thickness - Slamming Calculation for Strake ID:{0} Start ",
                                                strake.Id.Value), Csrs.Common.CommonEntities.Enumeration.EnumCategory.Normal);

                                        // The inner call builds a result for this compartment from
                                        // the section, the strake and the members per frame
                                        // spacing, and the outer call turns it into the slamming
                                        // thickness. TShear keeps the largest value over all
                                        // compartments.
                                        _lsStrakeResult.TShear.Value = Math.Max(_lsStrakeResult.TShear.Value, m_currentLocalScantling.ComputeLocalScantlingResult(m_currentLocalScantling.ComputeLocalScantlingResult(m_sectionModel, strake, index, m_currentLocalScantling.LongPSMembersPerFrameSpacing), "Shear Thickness - Slamming"));
                                        // Seeds the running maximum with the slamming result, so
                                        // later grider results can only raise it.
                                        shearThickness = _lsStrakeResult.TShear.Value;

                                        Logger.Log(
                              string.Format(
                            "\r\n Shear Thickness - Slamming Calculation for Strake ID:{0} End ",
                        strake.Id.Value), Csrs.Common.CommonEntities.Enumeration.EnumCategory.Normal);

                                    }

                                }
                            }
                        }

                        // Second pass, over the stiffener ids. Each id is still looked up as
                        // CompartmentInformation, and ids that yield null are skipped.
                        List<int> attrind = m_queryAPI.GetStiffenerDataModelIds(m_sectionID,
                            strake.Id.Value);

                        if (strake != null && attrind != null)
                        {
                            foreach (int index in attrind)
                            {
                                CompartmentInformation compartment =
                                    DataQueryAPIHelper.GetIndexedEntityAttribute<CompartmentInformation>(index);
                                if (compartment != null)
                                {
                                    // The applicable load sets depend on ship type, compartment,
                                    // class notation, member type and rule length. A null list
                                    // skips the compartment.
                                    List<EnumLoadSetId> loadSetIds = m_currentLoadSetApplicability.GetApplicableLoadSetList(
                                        SectionDataModel.ShipType, compartment,
                                        m_classNotation, (StrakeTypes)strake.MemberType.Value, m_rulelength);
                                    if (loadSetIds != null)
                                    {
                                    foreach (EnumLoadSetId loadsetId in loadSetIds)
                                    {
                                        LoadSet lspin = m_currentLoadSetApplicability.GetLoadSet(
                                            SectionDataModel.ShipType, (StrakeTypes)strake.MemberType.Value,
                                            loadsetId, m_classNotation);
                                        LoadSet lsex = null;
                                        if (lspin != null)
                                        {
                                            // The calculations below receive this shallow copy
                                            // rather than lspin, and the same copy is carried
                                            // through the Pin pass and then the Pex pass.
                                            lsex = lspin.ShallowCopy();
                                            // Pin pass: the intermediate pressure, load
                                            // combination factor, hull girder loads and local
                                            // scantling objects are re-primed for this structure
                                            // type and load point before the load set attributes
                                            // and pressures are computed.
                                            m_intermediatePressure.SetAttributeValue(type);
                                            m_intermediatePressure.SetLcp(m_LCP_Pin);
                                            // The load combination factor's load set id comes from
                                            // the load case data at the load point's X position,
                                            // not from the loadsetId of this loop.
                                            m_lcf.LoadSetID.Value = (EnumLoadSetId)SectionDataModel.GetLoadCaseData(m_LCP_Pin.X.Value).LoadSetIDRef;
                                            m_hgLoads.SetAttributeValue(type);
                                            m_currentLocalScantling.SetAttributeValue(type);
                                            m_currentLoadSetApplicability.CalculateAttributeValue(type, compartment,
                                                m_acceleration, lsex, m_hgLoads,
                                                m_currentLocalScantling);
                                            m_pressure.UpdateLoadSetPressure(lsex, compartment,
                                                m_intermediatePressure);
                                            // Pex pass: the same preparation repeated with the Pex
                                            // load point, run after the Pin pass on the same copy.
                                            m_intermediatePressure.SetAttributeValue(type);
                                            m_intermediatePressure.SetLcp(m_LCP_Pex);
                                            m_lcf.LoadSetID.Value = (EnumLoadSetId)SectionDataModel.GetLoadCaseData(m_LCP_Pex.X.Value).LoadSetIDRef;
                                            m_hgLoads.SetAttributeValue(type);
                                            m_currentLocalScantling.SetAttributeValue(type);
                                            m_currentLoadSetApplicability.CalculateAttributeValue(type, compartment,
                                                m_acceleration, lsex, m_hgLoads,
                                                m_currentLocalScantling);
                                            m_pressure.UpdateLoadSetPressure(lsex, compartment,
                                                m_intermediatePressure);

                                            // An Extreme_Sagging load set gets a single
                                            // evaluation; every other load type is evaluated once
                                            // per load case.
                                            if (lsex.LoadType == LoadType.Extreme_Sagging)
                                            {

                                                Logger.Log(
                                                    string.Format(
                                                        "\r\n Shear Thickness Calculation - Static Laod for Strake ID:{0}, Load Set ID :{1}, Member Type:{2} Start ",
                                                        strake.Id.Value, loadsetId, strake.MemberType.Value), Csrs.Common.CommonEntities.Enumeration.EnumCategory.Normal);


                                                // The grider calculator is built from the load set
                                                // copy as both passes left it, and it is assigned to
                                                // the local scantling object before the result is
                                                // computed.
                                                m_localScantlingGriderCalculator =
                                                    new LocalScantlingGridersCalculator(lsex, strake,
                                                        m_currentLocalScantling);
                                                m_currentLocalScantling.TopPanelLocalScantlingGrider =
                                                    m_localScantlingGriderCalculator;

                                                // This raises only the local maximum. The Tshrn50
                                                // result does not reach TShear on the result object
                                                // until after the loops.
                                                shearThickness = Math.Max(shearThickness, m_currentLocalScantling.ComputeLocalScantlingResult(m_currentLocalScantling.TopPanelLocalScantligGrider, " Shear Thickness - Tshrn50")); ;

                                                Logger.Log(
                                                    string.Format(
                                                        "\r\n Shear Thickness Calculation - Static Laod for Strake ID:{0}, Load Set ID :{1} End ",
                                                        strake.Id.Value, loadsetId), Csrs.Common.CommonEntities.Enumeration.EnumCategory.Normal);
                                            }
                                            else
                                            {
                                                // Iterates every declared EnumLoadCase value except
                                                // None, so each value added to the enum adds one
                                                // more evaluation here.
                                                foreach (EnumLoadCase loadcase in Enum.GetValues(typeof(EnumLoadCase)))
                                                {
                                                    if (loadcase == EnumLoadCase.None)
                                                        continue;

                                                    // For each load case, the Pin pass and then the Pex
                                                    // pass recompute dynamic and static pressures, and
                                                    // torsional moments and warping stress, for that
                                                    // load case before the pressures are updated.
                                                    m_intermediatePressure.SetAttributeValue(type);
                                                    m_intermediatePressure.SetLcp(m_LCP_Pin);
                                                    m_lcf.LoadSetID.Value = (EnumLoadSetId)SectionDataModel.GetLoadCaseData(m_LCP_Pin.X.Value).LoadSetIDRef;
                                                    m_hgLoads.SetAttributeValue(type);
                                                    m_currentLocalScantling.SetAttributeValue(type);
                                                    m_currentLoadSetApplicability.CalculateDynamicAndStaticPressureAttributeValue(
                                                        type, m_lcf,
                                                        m_acceleration, lsex, m_pressure);

                                                    m_currentLoadSetApplicability
                                                        .CalculateTorsionalMomentsAndWarpingStressAttributeValue(type,
                                                            lsex, loadcase, m_hgLoads);

                                                    m_pressure.UpdateLoadSetPressure(lsex, compartment,
                                                        m_intermediatePressure, m_acceleration, m_hgLoads, m_lcf,
                                                        loadcase);

                                                    m_intermediatePressure.SetAttributeValue(type);
                                                    m_intermediatePressure.SetLcp(m_LCP_Pex);
                                                    m_lcf.LoadSetID.Value = (EnumLoadSetId)SectionDataModel.GetLoadCaseData(m_LCP_Pex.X.Value).LoadSetIDRef;
                                                    m_hgLoads.SetAttributeValue(type);
                                                    m_currentLocalScantling.SetAttributeValue(type);
                                                    m_currentLoadSetApplicability.CalculateDynamicAndStaticPressureAttributeValue(
                                                        type, m_lcf,
                                                        m_acceleration, lsex, m_pressure);
                                                    m_currentLoadSetApplicability
                                                        .CalculateTorsionalMomentsAndWarpingStressAttributeValue(type,
                                                            lsex, loadcase, m_hgLoads);
                                                    m_pressure.UpdateLoadSetPressure(lsex, compartment,
                                                        m_intermediatePressure, m_acceleration, m_hgLoads, m_lcf,
                                                        loadcase);
                                                    Logger.Log(
                                                        string.Format(
                                                            "\r\n Shear Thickness Calculation - Dynamic Load for Strake Member:{0}, Load Set ID :{1}, Load Case:{2} Start ", strake.MemberType.Value, loadsetId, loadcase), Csrs.Common.CommonEntities.Enumeration.EnumCategory.Normal);

                                                    // As in the sagging branch, a fresh grider
                                                    // calculator reflects the load set copy after both
                                                    // passes for this load case.
                                                    m_localScantlingGriderCalculator =
                                                        new LocalScantlingGridersCalculator(lsex, strake,
                                                            m_currentLocalScantling);
                                                    m_currentLocalScantling.TopPanelLocalScantlingGrider =
                                                        m_localScantlingGriderCalculator;

                                                    shearThickness = Math.Max(shearThickness,  m_currentLocalScantling.ComputeLocalScantlingResult(m_currentLocalScantling.TopPanelLocalScantligGrider, "Shear Thickness - Tshrn50"));

                                                    Logger.Log(
                                                            string.Format(
                                                                "\r\n Shear Thickness Calculation - Dynamic Laod for Strake ID:{0}, Load Set ID :{1}, Load Case:{2} End ",
                                                            strake.Id.Value, loadsetId, loadcase), Csrs.Common.CommonEntities.Enumeration.EnumCategory.Normal);

                                                }
                                            }

                                        }
                                    }
                                    }
                                }
                            }
                        }

                        // A zero result, for example when the slamming position test fails and no
                        // load sets apply, leaves TShear at 0 and the intermediate results
                        // untouched.
                        if (shearThickness > 0)
                        {

                            // Each intermediate result gets the combined maximum as TShear. Its WS
                            // gets the result object's current TShear, which holds the slamming
                            // value or 0. The order matters because TShear is raised just after
                            // this loop.
                            foreach (StrakeIntermediate lspc in _lsStrakeResult.CalculationResultsCollection)
                            {
                                lspc.TShear.Value = shearThickness;
                                lspc.WS.Value = _lsStrakeResult.TShear.Value;

                                // Binary results from the local scantling object are attached only
                                // when intermediate calculation output is enabled. Each non-null
                                // set is added to every intermediate result.
                                if (Composite.IntermediateCalc)
                                {
                                    if (m_currentLocalScantling.BinaryResults != null)
                                    {
                                        lspc.BinaryResults.Add(m_currentLocalScantling.BinaryResults);
                                    }
                                    if (m_currentLocalScantling.ShearBinaryResults != null)
                                    {
                                        lspc.BinaryResults.Add(m_currentLocalScantling.ShearBinaryResults);
                                    }
                                }
                            }

                            // Example: slamming gives 8.0 and the grider results reach 10.5, so
                            // shearThickness is 10.5. The intermediates get TShear 10.5 and WS
                            // 8.0, TShear becomes 10.5, and WS becomes the larger of its previous
                            // value and 10.5.
                            _lsStrakeResult.TShear.Value = Math.Max(_lsStrakeResult.TShear.Value, shearThickness);
                            _lsStrakeResult.WS.Value = Math.Max(_lsStrakeResult.WS.Value, _lsStrakeResult.TShear.Value);
                        }

                        Logger.Log(
                              string.Format(
                            "\r\n Shear Thickness End  - Calculation for Strake ID:{0} , Final ShearThickness: {1}", strake.Id.Value, _lsStrakeResult.TShear.Value),
                        Csrs.Common.CommonEntities.Enumeration.EnumCategory.Normal);
                    }
                    catch (Exception ex)
                    {
                        // Any exception inside the block marks the result invalid and writes a
                        // database error keyed by the section number, RE-LSSTRAKE- and the strake
                        // number. A slamming thickness already written to TShear is left in place.
                        _lsStrakeResult.InvalidCalculation.Value = true;
                        string structureName = "Longitudinal Assessment - " +
                                               DataQueryAPIHelper.GetSectionModel(m_sectionID).SectionName;
                        string message = string.Format("Strake {0} {1} assessment calculation failed.", strake.ActualStrakeNumber.Value, strake.StrakeName.EnumName);
                        string messageDetail = string.Format("SectionName:{0},Strake Name:{1}",
                            structureName, strake.StrakeName.EnumName);
                        Csrs.Common.ErrorLog.LogToDatabaseOnCategory
                            (ErrorLog.CreatePropertyErrorLog
                            (messageDetail, string.Empty, message,
                            _lsStrakeResult.GetType().Name, structureName,true,
                            EnumErrorType.Error, EnumErrorCategory.ModelGenerator, string.Empty,
                            m_sectionModel.ActualSectionNumber.Value.ToString() + "RE-LSSTRAKE-" + strake.ActualStrakeNumber.Value.ToString(),
                        string.Empty, 0, 0));
                        Csrs.Common.Logger.Log(message, ex, EnumCategory.Exception, EnumPriority.High);
                    }
                    // Both the completed path and the exception path return here, so the error log
                    // below runs only when one of the two checks above fails.
                    return;
                }
            }
            // Logs the failure without an error key. The entity name passed is the type name of
            // the load case data at the Pin load point.
            string structureName1 = "Longitudinal Assessment - " +
            DataQueryAPIHelper.GetSectionModel(m_sectionID).SectionName;
            string message1 = string.Format("Strake {0} {1} assessment calculation failed.", strake.ActualStrakeNumber.Value, strake.StrakeName.EnumName);
            string messageDetail1 = string.Format("SectionName:{0},Strake Name:{1}",
                structureName1, strake.StrakeName.EnumName);
            Csrs.Common.ErrorLog.LogToDatabaseOnCategory
                (ErrorLog.CreatePropertyErrorLog
                (messageDetail1, string.Empty, message1,
                SectionDataModel.GetLoadCaseData(m_LCP_Pin.X.Value).GetType().Name, structureName1, true,
                EnumErrorType.Error, EnumErrorCategory.ModelGenerator, null, null, null, 0, 0));
        }

        /// <summary>
        /// Builds the structure type used to prime the shared objects in each pass. Any exception
        /// while filling it is only logged, and the type is still returned, possibly only partly
        /// set, so Calculate continues with it.
        /// </summary>
        public IStructureType CreateIStructureTyp(StrakeModel strakeModel)
        {

            IStructureType type = CsrsFrameworkHelper.Container.Resolve<IStructureType>();
            try
            {
                type.SetAttributeValue(StrakeModelAttributeDataModel.GetStrakeData(strakeModel.StrakeName.Value).StrakeID);
                type.MemberType.Value = (MemberType)strakeModel.MemberType.Value;
                type.AssessmentType.Value = Csrs.Common.CommonEntities.Enumeration.AssessmentType.Normal;
            }
            catch (Exception ex)
            {
                Logger.Log("Shear Requirement Calculator", ex);
            }
            return type;
        }


    }
}
