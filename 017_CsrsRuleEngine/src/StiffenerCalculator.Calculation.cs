/*
 * Runs the assessment of one stiffener against the rule checks and writes the offered and required
 * scantlings onto the matching LSStiffener record. Calculate first resolves the record by
 * stiffener number, then the attached strake, the compartments on either side and a hull girder
 * intersection value. It then primes the shared LoadCalculator and GlobalHandler and runs load-set
 * processing. Each compartment is fed through one CompartmentStiffenerCalculator built for this
 * call, with a mirrored copy for centreline stiffeners and a virtual void compartment for vertical
 * or transverse members. The load-set results are then reduced to critical values and required
 * thicknesses. When Composite.IntermediateCalc is set, a tree of reference nodes labelled with
 * rule clauses is built for reporting; otherwise the tree and load sets are dropped.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Class for stiffener strength calculation
    /// </summary>
    public partial class StiffenerCalculator : ADataModelRuleCalculator, IStructureCalculator
    {
        /// <summary>
        /// Step order matters: the location, spacing and stiffener must be set on the shared
        /// handlers before LoadSetProcessStiffener and the compartment calculations run. The span
        /// calculation must run before Lshr and Lbdg are copied. The early returns for a missing
        /// strake or a zero strake angle leave the LSStiffener record and its IsErrorState
        /// untouched.
        /// </summary>
        public override void Calculate(StiffenerProperty stiffener)
        {
            //Validate hull girder point
            if (stiffener.HullGirderPoint == null)
                stiffener.HullGirderPoint = new Point3D();

            List<ContentType> webContentType = new List<ContentType>();
            List<StrakeModel> strakeModels = new List<StrakeModel>();
            // Holds positions in m_sectionModelingModel.CompartmentIds, not compartment IDs; the
            // loop that fills stiffener.CompartmentIds turns each position into an ID.
            List<int> compartments = new List<int>();
            // Compared with each compartment ID to set IsFwdStrong, and compared with -1 when the
            // virtual compartment is built.
            int strongCompartmentId = 0;
            // Reused for every compartment visited in the compartment loop.
            CompartmentInformation tempCompart = null;

            //clear content type
            webContentType.Clear();
            strakeModels.Clear();
            // The freshly created list is replaced by a reference to the section model's own
            // strake list, so the bottom girder and double bottom floor searches read the live
            // section data.
            strakeModels = m_sectionModelingModel.Strakes;
            // Stamps the section ID on the stiffener key so the results are tied to the section
            // being assessed.
            stiffener.StiffenerKeyInfo.SectionId = m_sectionModelingModel.ID.Value;

            // The stiffener number is converted to double because LSStiffener numbers are compared
            // as doubles; for example "12" matches a record numbered 12.0. SingleOrDefault throws
            // if two records share a number, and this line sits outside the try block, so that
            // exception is not turned into an error-state record here.
            LSStiffener match = m_ls.Stiffeners.SingleOrDefault(x => x.StiffenerNumber == (Convert.ToDouble(stiffener.StiffenerKeyInfo.StiffenerNumber)));

            if (match != null)
            {
                // Any exception from here to the end of the result and tree building is caught
                // below, which sets the record's IsErrorState to true and logs the failure.
                try
                {
                    int attachedSubStrakeId;
                    StrakeModel attachedStrake;
                    // The stiffener's own material supplies the yield strength used for allowable
                    // shear, web slenderness, flange slenderness and the yield stress criteria.
                    MaterialModel material = MaterialManager.GetMaterial(stiffener.MaterialId.Value);
                    if (material != null)
                    {
                        // Worked example: a yield strength of 355 N/mm2 divided by about 1.732
                        // gives an allowable shear stress of about 204.96 N/mm2.
                        material.AllowableShearStress.Value = material.YieldStrength.Value / Math.Sqrt(3); //To get factor 0.58
                    }
                    else
                    {
                        // Only a log entry is written for a missing material; control carries on
                        // to the steps below.
                        OutputLog.AddMessage("Material Missing for Stiffener " + stiffener.ID.Value.ToString(), EnumCategory.Error, EnumPriority.High);
                    }

                    // Stays null when no library is loaded or no library profile has this profile
                    // type. In that case the net web, flange and face thicknesses are not
                    // recomputed and the flange-width reference nodes are skipped.
                    StiffenersModel stiffenerModel = null;

                    if (m_library != null)
                    {
                        // FirstOrDefault takes the first library entry with a matching profile
                        // type, so duplicate entries in the library do not cause an error.
                        stiffenerModel = m_library.Stiffeners.FirstOrDefault(entity => entity.ProfileType == stiffener.ProfileType);
                    }

                    // The load calculator is positioned at the load calculation point's
                    // longitudinal coordinate before any load set or compartment pressure is
                    // worked out.
                    LoadCalculator.SetLocation(stiffener.LCPoint.X, m_pp.RuleLength);

                    // A return value of 0 means the query found no strake carrying this stiffener;
                    // that case is logged and the method returns without results.
                    attachedSubStrakeId = m_queryAPI.GetAttachedStrakeIdByStiffenerId(m_sectionModelingModel.ID.Value, stiffener.ID.Value);

                    if (attachedSubStrakeId == 0)
                    {
                        OutputLog.AddMessage("Model Error - No Attached strake for Stiffener ID: " + stiffener.ID.Value.ToString() + " Stiffener Member: " + stiffener.MemberType.Value.ToString(), EnumCategory.Error, EnumPriority.Normal);
                        return;
                    }

                    attachedStrake = null;

                    // The returned ID is tried first as a top-level strake ID.
                    attachedStrake = m_sectionModelingModel.Strakes.Where(p => p.ID.Value == attachedSubStrakeId).FirstOrDefault();

                    if (attachedStrake == null)
                    {
                        // If that fails, it is treated as a sub-strake ID and the parent strake
                        // whose SubStrakeIds contains it is used. For example, ID 42 that is not a
                        // strake ID but appears in strake 7's sub-strake list resolves to strake
                        // 7.
                        attachedStrake = m_sectionModelingModel.Strakes.Where(p => p.SubStrakeIds.Contains(attachedSubStrakeId)).FirstOrDefault();
                    }

                    if (attachedStrake == null)
                    {
                        OutputLog.AddMessage("Model Error- No Attached strake for Stiffener ID: " + stiffener.ID.Value.ToString() + " Stiffener Member: " + stiffener.MemberType.Value.ToString(), EnumCategory.Error, EnumPriority.Normal);
                        return;
                    }

                    // A strake without an Angle attribute skips this check entirely. A null angle
                    // value does not equal 0 and also falls through.
                    if (attachedStrake.Angle != null)
                    {
                        double? angle = attachedStrake.Angle.GetValue();
                        // A strake angle of exactly 0 ends the assessment of this stiffener
                        // without logging and without touching the result record.
                        if (angle == 0d) { return; }
                    }

                    // The strong compartment ID decides which compartment gets IsFwdStrong set in
                    // the compartment loop.
                    strongCompartmentId = m_queryAPI.GetStrongCompartmentId(m_sectionModelingModel.ID.Value, stiffener.ID.Value);

                    // The stiffener's transverse position is used with x fixed at 0, giving a
                    // point in the section plane.
                    double[] point = { 0, stiffener.PositionY.Value, stiffener.PositionZ.Value };
                    List<double[]> p1 = new List<double[]> { attachedStrake.StartPoint.ToArray() };
                    // The intersection value is computed from the stiffener point and the attached
                    // strake's start point, and is handed to the compartment calculator.
                    double hullGirderIntersection = m_queryAPI.GetHullGirderIntersection(point, p1);

                    // For a stiffener on a transverse stiffener strake, the compartments are taken
                    // from the bottom girder strake, or from the double bottom floor strake when
                    // no bottom girder exists, instead of from the attached strake.
                    if (attachedStrake.StrakeType.NullableValue == StrakeTypes.TransverseStiffener)
                    {
                        StrakeModel strakeModel = null;
                        List<int> memberIDs = null;

                        strakeModel = strakeModels.FirstOrDefault(p => p.StrakeType.NullableValue == StrakeTypes.BottomGirder);
                        if (strakeModel == null)
                        {
                            strakeModel = strakeModels.FirstOrDefault(p => p.StrakeType.NullableValue == StrakeTypes.DoubleBottomFloor);
                        }
                        memberIDs = m_queryAPI.GetCompartments(m_sectionModelingModel.ID.Value, strakeModel.ID.Value);
                        // Only the first position whose compartment holds ballast or oil is kept;
                        // the break stops the search. The transverse case therefore ends with at
                        // most one compartment, and with none if no ballast or oil compartment is
                        // found.
                        foreach (var item in memberIDs)
                        {
                            // Each entry of memberIDs is used as a position in the section's
                            // CompartmentIds array, which yields the compartment ID to look up.
                            CompartmentInformation compartmentInfo = CompartmentInformationManager.GetCompartment(m_sectionModelingModel.CompartmentIds[item]);
                            if (compartmentInfo != null)
                            {
                                if (compartmentInfo.ContentType.Value == ContentType.Ballast || compartmentInfo.ContentType.Value == ContentType.OIL)
                                {
                                    compartments.Add(item);
                                    break;
                                }
                            }
                        }
                    }
                    else
                    {
                        // For every other strake type, all compartments bounding the attached
                        // sub-strake are used, as positions into CompartmentIds.
                        compartments = m_queryAPI.GetCompartments(m_sectionModelingModel.ID.Value, attachedSubStrakeId);
                    }

                    // The vertical flag set here later disables the mixed load-set check and
                    // triggers the extra virtual compartment.
                    stiffener.IsVertical.Value = m_queryAPI.IsVerticalStrake(m_sectionModelingModel.ID.Value, attachedStrake.ID.Value);
                    OutputLog.AddMessage(string.Format("*** Calculation started for StiffenerID:{0}, MemberType : {1} ***\r\n", stiffener.Name.Value, stiffener.MemberType.Value), EnumCategory.Info, EnumPriority.High);
                    OutputLog.AddMessage(string.Format("*** Local Scantling : LCPX : {0}, LCPY : {1}, LCPZ : {2} ***\r\n", stiffener.LCPoint.X.Value, stiffener.LCPoint.Y.Value, stiffener.LCPoint.Z.Value), EnumCategory.Info, EnumPriority.High);
                    OutputLog.AddMessage(string.Format("*** Hull Girder : LCPX : {0}, LCPY : {1}, LCPZ : {2} ***\r\n", stiffener.HullGirderPoint.X.Value, stiffener.HullGirderPoint.Y.Value, stiffener.HullGirderPoint.Z.Value), EnumCategory.Info, EnumPriority.High);
                    //Create line intermediates
                    match.IntermediateResults = match.IntermediateResults ?? new StiffenerIntermediate();
                    // The intermediate object is kept on the LSStiffener record across runs and is
                    // shared with the current local scantling as its initial results.
                    StiffenerIntermediate intermediateResult = match.IntermediateResults;
                    ((StiffenerLocalScantling)m_currentLocalScantling).InitialResults = intermediateResult;
                    // The load-set list is replaced on every run so that load sets from an earlier
                    // run are not mixed into the critical load-set selection below.
                    intermediateResult.LoadSets = new List<IntermediateLoadSet>();

                    //Stiffener Secondary Spacing
                    OutputLog.AddMessage(string.Format("\r\n*** Stiffener Secondary Spacing : {0} ***\r\n", stiffener.SpacingToNearest.Value), EnumCategory.Info, EnumPriority.High);
                    // Spacing and the stiffener are stored on the shared global handler before any
                    // pressure or load-set work reads them.
                    GlobalHandler.SetSpacing(stiffener.Spacing.Value);
                    GlobalHandler.SetStiffener(stiffener);
                    MaterialModel plateMaterial = MaterialManager.GetMaterial(attachedStrake.MaterialId.Value);
                    // A missing plate material gives 0 here. This value is the fallback yield
                    // stress for the required moment of inertia when the offered inertia call does
                    // not supply its own plate yield stress.
                    intermediateResult.AttachedPlateYieldStress.Value = (plateMaterial != null) ? plateMaterial.YieldStrength.Value : 0;
                    // Runs before the span values are copied below, so those copies see whatever
                    // this call has set on the stiffener.
                    m_effectiveBendAndShearSpan.Calculate(stiffener);

                    // The default shear span comes from the length between supports, and the
                    // default bending span from the effective bending coefficient.
                    intermediateResult.LshrDefault.Value = stiffener.LengthBetweenSupports.Value;
                    intermediateResult.LbdgDefault.Value = stiffener.EffectiveLBDCoef.Value;
                    // The bending span keeps the stiffener attribute's reference nodes, so its
                    // report subtree comes with it.
                    intermediateResult.LbdgDefault.ReferenceNodes = stiffener.EffectiveLBDCoef.ReferenceNodes;
                    OutputLog.AddMessage(string.Format("\r Lshr : {0}, Lbdg : {1} \r\n", intermediateResult.LshrDefault.Value, intermediateResult.LbdgDefault.Value), EnumCategory.Info, EnumPriority.High);

                    // The LS strake record with the same ID as the attached strake supplies net
                    // thickness, block angle and effective breadth for the formulas below.
                    LSStrake strake = m_ls.Strakes.SingleOrDefault(p => p.ID.Value == attachedStrake.ID.Value);
                    // A new root tree is created on each run; the reporting section below hangs
                    // all top-level results under it.
                    intermediateResult.CalculationTree = new TreeComponent("Stiffener", "", "");

                    //LoadSetProcessStiffener
                    LoadSetProcessStiffener.Process(this, intermediateResult, stiffener, strake, m_currentLocalScantling, material);
                    // The block angle stored here is later multiplied by 0.40 to give the lower
                    // limit OffNetWebThk for the required web thickness.
                    intermediateResult.ConnectedStrakePanelAngle.Value = strake.BlockAngle.Value;
                    RuleFormulas.CalculateEffectiveShearArea(stiffener, strake.NetThickness.Value);
                    // The section properties returned here are passed to the plastic section
                    // modulus formula.
                    double[] sectionProperties = m_nonrulrmanager.StiffenerCalcs.GetSectionProperties(stiffener, match);

                    // Converts positions to compartment IDs. For example, positions {0, 2} with
                    // CompartmentIds [11, 12, 13] give stiffener.CompartmentIds {11, 13}.
                    stiffener.CompartmentIds = new int[compartments.Count];
                    for (int i = 0; i < compartments.Count; i++)
                    {
                        stiffener.CompartmentIds[i] = m_sectionModelingModel.CompartmentIds[compartments[i]];
                    }

                    bool mixedLoadSetApplicability = false;
                    // Vertical members never use the mixed load-set combination.
                    if (stiffener.IsVertical.Value || stiffener.MemberType.Value == StrakeTypes.VerticalStiffener)
                    {
                        mixedLoadSetApplicability = false;
                    }
                    else if (stiffener != null && stiffener.CompartmentIds != null && stiffener.CompartmentIds.Count() == 2)
                    {
                        // The mixed check needs exactly two compartments; their content types, for
                        // example ballast on one side and void on the other, decide whether
                        // FD1/FD2 applies.
                        CompartmentInformation comp1 = CompartmentInformationManager.GetCompartment(stiffener.CompartmentIds[0]);
                        CompartmentInformation comp2 = CompartmentInformationManager.GetCompartment(stiffener.CompartmentIds[1]);
                        mixedLoadSetApplicability = m_currentLoadSetApplicability.IsFD1FD2Applicable(comp1.ContentType.Value, comp2.ContentType.Value);
                    }

                    // Whether the attached strake is on the outer hull is passed to the
                    // compartment calculator along with the other flags.
                    bool externalStrake = m_queryAPI.IsExternalStrake(m_sectionModelingModel.ID.Value, attachedStrake.ID.Value);
                    bool isLateralPressureApplicable = true;
                    // A compartment listed twice, for example {5, 5}, means the same compartment
                    // is on both sides. In that case the lateral pressure requirement is skipped
                    // and isLateralPressureApplicable is false.
                    if (stiffener != null && stiffener.CompartmentIds != null && stiffener.CompartmentIds.Count() != stiffener.CompartmentIds.Distinct().Count())
                    {
                        isLateralPressureApplicable = false;
                        OutputLog.AddMessage("Lateral Pressure requirement skipped for Strake ID: " + stiffener.Name.Value + ", Member Type: " + stiffener.MemberType.Value.ToString(), EnumCategory.Info, EnumPriority.High);
                    }
                    // A single calculator is built per call and stored in the field. It carries
                    // the mixed-load, external, lateral-pressure and intersection flags into every
                    // compartment calculation below, including the mirrored and virtual ones.
                    m_compartmentCalculator = new CompartmentStiffenerCalculator(LoadCalculator, GlobalHandler, PressureHandler, RuleFormulas, stiffener, intermediateResult, mixedLoadSetApplicability, hullGirderIntersection, externalStrake, isLateralPressureApplicable);

                    foreach (int compart_id in stiffener.CompartmentIds)
                    {
                        tempCompart = CompartmentInformationManager.GetCompartment(compart_id);
                        if (tempCompart != null)
                        {
                            // Only the compartment whose ID equals the strong compartment ID is
                            // marked forward strong; all others are explicitly reset to false.
                            if (compart_id == strongCompartmentId)
                            {
                                tempCompart.IsFwdStrong.Value = true;
                            }
                            else
                            {
                                tempCompart.IsFwdStrong.Value = false;
                            }
                            // The compartment drives the calculator, which pushes its pressure
                            // results into the shared intermediate result.
                            tempCompart.Calculate(m_compartmentCalculator);
                            // A stiffener within 0.001 of the centreline (Y = 0) with a single
                            // compartment is also loaded from the mirror image of that compartment
                            // on the other side. For example, Y = 0.0004 is mirrored, while Y =
                            // 0.002 is not.
                            if (Math.Abs(stiffener.PositionY.Value - 0) <= 0.001 && compartments.Count == 1)
                            {
                                SqliteDBManager dBManager = SqliteDBManager.GetInstance();
                                // The serialize and deserialize round trip through the database
                                // manager gives the object that is mirrored, so the edits below
                                // are made on the deserialized copy rather than on tempCompart.
                                byte[] byteValue = dBManager.Serialize(tempCompart);
                                object deserialized = dBManager.Deserialize(byteValue, typeof(CompartmentInformation));
                                CompartmentInformation mirroredCompartment = deserialized as CompartmentInformation;
                                // Mirroring negates the centre point's Y and the Y of every tank
                                // data point.
                                mirroredCompartment.CentrePoint.Y.Value = -mirroredCompartment.CentrePoint.Y.Value;

                                foreach (Point3D point3D in mirroredCompartment.Lcp2TankData)
                                {
                                    point3D.Y.Value = -point3D.Y.Value;
                                }

                                // The mirrored copy takes the opposite forward-strong flag to the
                                // original compartment.
                                if (tempCompart.IsFwdStrong.Value)
                                {
                                    mirroredCompartment.IsFwdStrong.Value = false;
                                }
                                else
                                {
                                    mirroredCompartment.IsFwdStrong.Value = true;
                                }

                                mirroredCompartment.Calculate(m_compartmentCalculator);
                            }
                        }
                    }

                    // Vertical members and transverse stiffeners also get a virtual void
                    // compartment at the origin, with Lcpx set to 0, calculated through the same
                    // calculator.
                    if (stiffener.IsVertical.Value || stiffener.MemberType.Value == StrakeTypes.VerticalStiffener || stiffener.MemberType.Value == StrakeTypes.TransverseStiffener)
                    {
                        CompartmentInformation tmpCompartment = new CompartmentInformation();
                        tmpCompartment.ReferencePoint = new Point3D();
                        tmpCompartment.CompartmentType.Value = CompartmentType.VIRTUAL;
                        tmpCompartment.ContentType.Value = ContentType.Void;
                        tmpCompartment.Lcpx.Value = 0;
                        // The virtual compartment is forward strong only when the strong
                        // compartment query returned -1.
                        if (strongCompartmentId == -1)
                        {
                            tmpCompartment.IsFwdStrong.Value = true;
                        }
                        else
                        {
                            tmpCompartment.IsFwdStrong.Value = false;
                        }
                        tmpCompartment.Calculate(m_compartmentCalculator);
                        // The virtual compartment is only a local object used for this one
                        // calculation.
                        tmpCompartment = null;
                    }

                    // The load calculation point and identity fields are copied onto the LS record
                    // for reporting.
                    intermediateResult.LoadCalculationPoint = stiffener.LCPoint;
                    match.MemberType.Value = stiffener.MemberType.Value;
                    match.ProfileType = stiffener.ProfileType;
                    if (stiffenerModel != null)
                    {
                        // Net thicknesses are gross library thicknesses minus the corrosion
                        // addition; for example, a 12 mm web with 1.5 mm addition gives 10.5 mm.
                        match.NetWebThickness.Value = stiffenerModel.WebThickness.Value - match.CorrosionAddition.Value;
                        // A flange or face thickness of 0 marks a profile with no flange or face.
                        // It is stored as NaN, and NaN in the flange thickness switches off the
                        // flange requirements and the flange tree entries.
                        match.NetFlangeThickness.Value = stiffenerModel.FlangeThickness.Value == 0 ? double.NaN : stiffenerModel.FlangeThickness.Value - match.CorrosionAddition.Value;
                        match.NetFaceThickness.Value = stiffenerModel.FaceThickness.Value == 0 ? double.NaN : stiffenerModel.FaceThickness.Value - match.CorrosionAddition.Value;
                    }

                    // The offered plastic section modulus uses the default shear span, the
                    // strake's effective breadth and the section properties obtained earlier.
                    intermediateResult.OfferedPlasticSectionModulus.Value = RuleFormulas.CalculatePlasticSectionModulus(stiffener, match, intermediateResult.LshrDefault.Value, strake.EffectiveBreadth.Value, sectionProperties);
                    OutputLog.AddMessage(string.Format("\r\nStiffenerId : {0}, Offered Plastic section modulus : {1}", stiffener.Name.Value, intermediateResult.OfferedPlasticSectionModulus.Value), EnumCategory.Info, EnumPriority.High);

                    //offered moment of inertia
                    DataAttribute<double> plateYieldStress = null;
                    // plateYieldStress starts as null and may be set by this call. When it is set,
                    // it replaces the attached plate yield stress in the required inertia formula
                    // and its reference node.
                    m_nonrulrmanager.StiffenerCalcs.GetOfferedMomentOfInertia(stiffener, match, attachedStrake, ref plateYieldStress);
                    // Copied from the record after the offered inertia call, so the intermediate
                    // result shows the same offered net section modulus as the record.
                    intermediateResult.OfferedNetSectionModulus.Value = match.OfferedNetSectionModulus.Value;
                    // The required moment of inertia combines the stiffener moment of inertia held
                    // in the intermediate result, the bending span and the plate yield stress
                    // chosen above.
                    match.RequireMomentOfInertia.Value = RuleFormulas.CalculateRequiredMomentOfInertia(stiffener, intermediateResult.StiffenerMomentOfInertia.Value, intermediateResult.LbdgDefault.Value, (plateYieldStress != null) ? plateYieldStress.Value : intermediateResult.AttachedPlateYieldStress.Value);
                    OutputLog.AddMessage(string.Format("\r\nStiffenerId : {0}, Required Moment of inertia : {1}", stiffener.Name.Value, match.RequireMomentOfInertia.Value), EnumCategory.Info, EnumPriority.High);
                    OutputLog.AddMessage(string.Format("\r\nStiffenerId : {0}, Offered Moment of inertia : {1}", stiffener.Name.Value, match.OfferedMomentOfInertia.Value), EnumCategory.Info, EnumPriority.High);

                    //Offered net section modulus
                    OutputLog.AddMessage(string.Format("\r\nStiffenerId:{0}, Offered net section modulus : {1}", stiffener.Name.Value, match.OfferedNetSectionModulus.Value), EnumCategory.Info, EnumPriority.High);

                    //SelectCriticalLoadSCantling
                    if (intermediateResult.LoadSets.Count > 0)
                    {
                        // The lateral and shear criticals are picked separately and can come from
                        // different load sets. For example, A (Z 300, t 6) and B (Z 250, t 8) make
                        // A critical for section modulus and B critical for shear. Ties keep the
                        // earlier list entry.
                        IntermediateLoadSet criticalLoadSet = new IntermediateLoadSet();
                        // The load set with the largest required section modulus becomes the
                        // critical lateral load set; its pressure, load case, description and ID
                        // are copied.
                        criticalLoadSet = intermediateResult.LoadSets.OrderByDescending(p => p.Results.RequiredSectionModulus.Value).FirstOrDefault();
                        intermediateResult.RequireNetSectionModulusLateral.Value = criticalLoadSet.Results.RequiredSectionModulus.Value;
                        intermediateResult.CriticalLateralLoadSet.Pressure.Value = criticalLoadSet.LoadSet.Pressure.Value;
                        intermediateResult.CriticalLateralLoadSet.LoadCase.Name = criticalLoadSet.LoadCase.Name;
                        intermediateResult.CriticalLateralLoadSet.Description.Value = criticalLoadSet.LoadSet.Description.Value;
                        intermediateResult.CriticalLateralLoadSet.LoadSetId.Value = criticalLoadSet.LoadSet.LoadSetId.Value;
                        // A second ordering by required shear thickness selects the critical shear
                        // load set independently.
                        criticalLoadSet = intermediateResult.LoadSets.OrderByDescending(p => p.Results.RequiredShearThickness.Value).FirstOrDefault();
                        intermediateResult.RequiredShearWebThickness.Value = criticalLoadSet.Results.RequiredShearThickness.Value;
                        intermediateResult.CriticalShearLoadSet.Pressure.Value = criticalLoadSet.LoadSet.Pressure.Value;
                        intermediateResult.CriticalShearLoadSet.LoadSetId.Value = criticalLoadSet.LoadSet.LoadSetId.Value;
                        intermediateResult.CriticalShearLoadSet.Description.Value = criticalLoadSet.LoadSet.Description.Value;
                        intermediateResult.CriticalShearLoadSet.LoadCase.Name = criticalLoadSet.LoadCase.Name;
                    }

                    // The required net section modulus is the larger of the lateral and
                    // longitudinal demands. For example, 300 and 420 give 420.
                    match.RequireNetSectionModulus.Value = Math.Max(intermediateResult.RequireNetSectionModulusLateral.Value, intermediateResult.RequireNetSectionModulusLongy.Value);
                    OutputLog.AddMessage(string.Format("\rStiffenerId:{0}, Required Net Section Modulus : {1}", stiffener.Name.Value, match.RequireNetSectionModulus.Value), EnumCategory.Info, EnumPriority.High);

                    // Min thickness in web
                    intermediateResult.MinimumThicknessWeb.Value = RuleFormulas.CalculateReqMinThkWeb(stiffener.Location.Value, m_pp.RuleLength.Value, strake.NetThickness.Value);
                    // The minimum web thickness is computed from the stiffener location, the rule
                    // length and the attached plate net thickness.
                    OutputLog.AddMessage(string.Format("\rStiffenerId:{0}, Minimum Thickness of web : {1}", stiffener.Name.Value, intermediateResult.MinimumThicknessWeb.Value), EnumCategory.Info, EnumPriority.High);
                    // The slenderness requirement depends only on the stiffener yield strength. It
                    // is one of four candidates whose maximum becomes the net required web
                    // thickness. For example, shear 6.2, buckling 0, minimum 7.0 and slenderness
                    // 5.5 give 7.0.
                    intermediateResult.ReqSlenderWeb.Value = RuleFormulas.CalculateLSReqThkSlendernessWeb(material.YieldStrength.Value);
                    OutputLog.AddMessage(string.Format("\rStiffenerId:{0}, Slenderness Thickness of web : {1}", stiffener.Name.Value, intermediateResult.ReqSlenderWeb.Value), EnumCategory.Info, EnumPriority.High);

                    //Max Net Required Thickness
                    match.NetRequiredWebThickness.Value = Math.Max(intermediateResult.RequiredShearWebThickness.Value, Math.Max(intermediateResult.BucklingWebThickness.Value, Math.Max(intermediateResult.MinimumThicknessWeb.Value, intermediateResult.ReqSlenderWeb.Value)));

                    //Net required thickness of flange
                    if (double.IsNaN(match.NetFlangeThickness.Value))
                    {
                        // Profiles without a flange get NaN for all flange requirements, and the
                        // flange items are left out of the report tree.
                        intermediateResult.MinimumThicknessFlange.Value = double.NaN;
                        intermediateResult.ReqSlenderFlange.Value = double.NaN;
                        match.NetRequiredFlangeThickness.Value = double.NaN;
                    }
                    else
                    {
                        // The flange minimum thickness is taken to be the same as the web minimum.
                        intermediateResult.MinimumThicknessFlange.Value = intermediateResult.MinimumThicknessWeb.Value;
                        OutputLog.AddMessage(string.Format("\r\nStiffenerId:{0}, Minimum Thickness of flange : {1}", stiffener.Name.Value, intermediateResult.MinimumThicknessFlange.Value), EnumCategory.Info, EnumPriority.High);
                        intermediateResult.ReqSlenderFlange.Value = RuleFormulas.CalculateLSReqThkSlendernessFlange(material.YieldStrength.Value, match.CorrosionAddition.Value);
                        OutputLog.AddMessage(string.Format("\rStiffenerId:{0}, Slenderness Thickness of flange : {1}", stiffener.Name.Value, intermediateResult.ReqSlenderFlange.Value), EnumCategory.Info, EnumPriority.High);
                        // The flange requirement is the larger of slenderness and minimum
                        // thickness, rounded up by MathHelper.
                        match.NetRequiredFlangeThickness.Value = MathHelper.RoundUp(Math.Max(intermediateResult.ReqSlenderFlange.Value, intermediateResult.MinimumThicknessFlange.Value));
                        OutputLog.AddMessage(string.Format("\rStiffenerId:{0}, Net Req thickness of flange : {1}", stiffener.Name.Value, intermediateResult.ReqSlenderFlange.Value), EnumCategory.Info, EnumPriority.High);
                    }

                    // Twice the attached plate net thickness is the upper cap on the required web
                    // thickness.
                    intermediateResult.BoundaryCondition.Value = 2.00 * strake.NetThickness.Value;
                    // 0.40 times the connected panel angle value is the lower limit on the
                    // required web thickness.
                    intermediateResult.OffNetWebThk.Value = 0.40 * intermediateResult.ConnectedStrakePanelAngle.Value;
                    match.NetRequiredWebThickness.Value = match.NetRequiredWebThickness.Value < intermediateResult.OffNetWebThk.Value ? intermediateResult.OffNetWebThk.Value : match.NetRequiredWebThickness.Value;
                    // The lower limit is applied first and the cap second, so the cap wins when
                    // they conflict. For example, required 7.0, lower limit 8.0 and cap 18.0 give
                    // RoundUp(8.0). With a cap of 6.0, the result would be RoundUp(6.0).
                    match.NetRequiredWebThickness.Value = MathHelper.RoundUp(Math.Min(match.NetRequiredWebThickness.Value, intermediateResult.BoundaryCondition.Value));
                    OutputLog.AddMessage(string.Format("\rStiffenerId: {0}, Net Req thickness of web : {1}", stiffener.Name.Value, match.NetRequiredWebThickness.Value), EnumCategory.Info, EnumPriority.High);
                    OutputLog.AddMessage(string.Format("\r\n*** Calculation ended for StiffenerID:{0} ***\r\n", stiffener.Name.Value), EnumCategory.Info, EnumPriority.High);
                    // The error flag is cleared only once all numeric results are stored. An
                    // exception while building the report tree below still sets it back to true in
                    // the catch block.
                    match.IsErrorState.Value = false;

                    // The report tree below is built only when intermediate calculation output is
                    // switched on.
                    if (Composite.IntermediateCalc)
                    {
                        //Intermediate results
                        TreeComponent yieldStressCriteria;
                        DataAttribute<double> xCoordinate, yCoordinate, zCoordinate;
                        // Each block guarded by a null ReferenceNodes check adds its nodes only
                        // while the attribute has none yet. Attributes reused across runs or
                        // shared between stiffeners therefore do not collect duplicate children.
                        if (intermediateResult.MinimumThicknessWeb.ReferenceNodes == null)
                        {
                            intermediateResult.MinimumThicknessWeb.AddReferenceNode(Units.GetTreeComponentInstance(strake.NetThickness.Value, "Required net thickness of the attached plate, treq", "mm"), "1-6-4/1.1.1", "");
                            // The L2 node is created with 0 and then given the value from GetL2
                            // applied to the rule length.
                            DataAttribute<double> Lval = Units.GetTreeComponentInstance(0d, "Rule length, L,but not to taken greater than 300m, L2", "m");
                            Lval.Value = GeneralPurpose.GetL2(m_pp.RuleLength.Value);
                            intermediateResult.MinimumThicknessWeb.AddReferenceNode(Lval, "1-1-4/Table 2", "");
                            intermediateResult.MinimumThicknessWeb.AddReferenceNode(m_pp.RuleLength, "1-1-4/Table 2", "");
                        }

                        if (intermediateResult.MinimumThicknessFlange.ReferenceNodes == null)
                        {
                            DataAttribute<double> L2val = Units.GetTreeComponentInstance(0d, "Rule length, L,but not to taken greater than 300m, L2", "m");
                            L2val.Value = GeneralPurpose.GetL2(m_pp.RuleLength.Value);
                            intermediateResult.MinimumThicknessFlange.AddReferenceNode(L2val, "1-1-4/Table 2", "");
                            intermediateResult.MinimumThicknessFlange.AddReferenceNode(m_pp.RuleLength, "1-1-4/Table 2", "");
                        }
                        if (intermediateResult.BoundaryCondition.ReferenceNodes == null)
                        {
                            intermediateResult.BoundaryCondition.AddReferenceNode(Units.GetTreeComponentInstance(strake.NetThickness.Value, "Offered net thickness of the attached plate, t_off", "mm"), "1-1-4/Table 5", "");
                        }
                        if (match.RequireMomentOfInertia.ReferenceNodes == null)
                        {
                            match.RequireMomentOfInertia.AddReferenceNode(m_currentLocalScantling.RequiredInertiaFactor, "1-8-2/3.1.3", "");
                        }
                        // The inertia factor's inputs are the area ratio, bending span, plate
                        // yield stress and stiffener moment of inertia, with the yield stress
                        // chosen the same way as in the required inertia formula.
                        if (m_currentLocalScantling.RequiredInertiaFactor.ReferenceNodes == null)
                        {
                            m_currentLocalScantling.RequiredInertiaFactor.AddReferenceNode(intermediateResult.AreaRatio, "1-8-2/3.1.3", "");
                            m_currentLocalScantling.RequiredInertiaFactor.AddReferenceNode(Units.GetTreeComponentInstance(intermediateResult.LbdgDefault.Value, "Length of stiffeners between effective supports,l", "m"), "1-8-2/Symbols", "");
                            m_currentLocalScantling.RequiredInertiaFactor.AddReferenceNode(Units.GetTreeComponentInstance((plateYieldStress != null) ? plateYieldStress.Value : intermediateResult.AttachedPlateYieldStress.Value, "Specified minimum yield stress of the material of the attached plate,R_eH", "N/mm2"), "1-1-4/Table 3", "");
                            m_currentLocalScantling.RequiredInertiaFactor.AddReferenceNode(intermediateResult.StiffenerMomentOfInertia, "1-8-2/3.1.3", "");
                            // The stiffener moment of inertia and effective spacing subtrees are
                            // filled only inside this block, that is, when the inertia factor
                            // itself had no nodes.
                            if (intermediateResult.StiffenerMomentOfInertia.ReferenceNodes == null)
                            {
                                intermediateResult.StiffenerMomentOfInertia.AddReferenceNode(intermediateResult.SlendernessCoefficient, "1-8-2/3.1.3", "");
                                intermediateResult.StiffenerMomentOfInertia.AddReferenceNode(intermediateResult.EffectiveSpacing, "1-8-2/Symbols", "");
                            }
                            if (intermediateResult.EffectiveSpacing.ReferenceNodes == null)
                            {
                                intermediateResult.EffectiveSpacing.AddReferenceNode(stiffener.SpacingToNearest, "1-1-4/Table 5", "");
                            }
                        }
                        // Only when the plastic section modulus already has exactly two nodes are
                        // the six geometry inputs appended; any other count leaves it unchanged.
                        if (intermediateResult.OfferedPlasticSectionModulus.ReferenceNodes != null && intermediateResult.OfferedPlasticSectionModulus.ReferenceNodes.Count == 2)
                        {
                            intermediateResult.OfferedPlasticSectionModulus.AddReferenceNode(m_currentLocalScantling.WebArea, "1-3-7/1.4.6", "");
                            intermediateResult.OfferedPlasticSectionModulus.AddReferenceNode(m_currentLocalScantling.FFlangeNet, "1-3-7/1.4.6", "");
                            intermediateResult.OfferedPlasticSectionModulus.AddReferenceNode(match.NetWebThickness, "1-3-7/Symbols", "");
                            intermediateResult.OfferedPlasticSectionModulus.AddReferenceNode(m_currentLocalScantling.FlangeArea, "1-3-7/1.4.6", "");
                            intermediateResult.OfferedPlasticSectionModulus.AddReferenceNode(m_currentLocalScantling.WebHeight, "1-3-7/1.4.6", "");
                            intermediateResult.OfferedPlasticSectionModulus.AddReferenceNode(m_currentLocalScantling.FlangeWidth, "1-3-7/1.4.6", "");
                        }
                        // Flange area is explained through net flange thickness and net flange
                        // width.
                        if (m_currentLocalScantling.FlangeArea.ReferenceNodes == null)
                        {
                            m_currentLocalScantling.FlangeArea.AddReferenceNode(m_currentLocalScantling.TfflangeNet, "1-3-7/Symbols", "");
                            m_currentLocalScantling.FlangeArea.AddReferenceNode(m_currentLocalScantling.WFlangeNet, "1-3-7/Symbols", "");
                        }
                        // Flange-width references are skipped for bulb, flat-bar and dashed L/T
                        // profiles. They are also skipped when no library profile was found.
                        if (m_currentLocalScantling.FlangeWidth.ReferenceNodes == null && stiffenerModel != null && stiffenerModel.ProfileType.Value != StiffenerProfileType.HP_HULL && stiffenerModel.ProfileType.Value != StiffenerProfileType.HP_WELBD && stiffenerModel.ProfileType.Value != StiffenerProfileType.HP_LGROOVE && stiffenerModel.ProfileType.Value != StiffenerProfileType.FB && stiffenerModel.ProfileType.Value != StiffenerProfileType.L_DASH && stiffenerModel.ProfileType.Value != StiffenerProfileType.T_DASH)
                        {
                            m_currentLocalScantling.FlangeWidth.AddReferenceNode(m_currentLocalScantling.WFlangeNet, "1-3-7/Symbols", "");
                            m_currentLocalScantling.FlangeWidth.AddReferenceNode(stiffenerModel.WebThickness, "1-3-2/Fig-3", "");
                        }
                        if (m_currentLocalScantling.WebHeight.ReferenceNodes == null)
                        {
                            m_currentLocalScantling.WebHeight.AddReferenceNode(m_currentLocalScantling.TfflangeNet, "1-3-7/Symbols", "");
                        }
                        if (m_currentLocalScantling.FFlangeNet.ReferenceNodes == null)
                        {
                            // A new node carries the net flange thickness value under its own
                            // label, next to the flange eccentricity, as the inputs of the net
                            // flange factor.
                            DataAttribute<double> TempVal = Units.GetTreeComponentInstance(m_currentLocalScantling.TfflangeNet.Value, "Net flange thickness, tf-net", "mm");
                            m_currentLocalScantling.FFlangeNet.AddReferenceNode(match.IntermediateResults.FlangeEccentricity, "1-3-7/Symbols", "");
                            m_currentLocalScantling.FFlangeNet.AddReferenceNode(TempVal, "1-3-7/1.4.6", "");
                        }
                        // The top-level tree always gets minimum web thickness, the boundary cap
                        // and the required web area. Flange entries are added only when a flange
                        // exists.
                        match.IntermediateResults.CalculationTree.AddReferenceNode(intermediateResult.MinimumThicknessWeb, "1-6-3/2.1.1", "");
                        match.IntermediateResults.CalculationTree.AddReferenceNode(intermediateResult.BoundaryCondition, "1-6-3/2.1.1", "");
                        match.IntermediateResults.CalculationTree.AddReferenceNode(m_currentLocalScantling.ReqMinAktivWebArea, "1-8-2/3.1.1", "");
                        if (!double.IsNaN(match.NetRequiredFlangeThickness.Value))
                        {
                            match.IntermediateResults.CalculationTree.AddReferenceNode(intermediateResult.MinimumThicknessFlange, "1-6-3/2.1.1", "");
                            match.IntermediateResults.CalculationTree.AddReferenceNode(m_currentLocalScantling.ReqMinAktivFlangeArea, "1-8-2/3.1.1", "");
                        }
                        // Transverse stiffener members also get the symbol list under the root.
                        if (stiffener.MemberType.Value == StrakeTypes.TransverseStiffener)
                        {
                            match.IntermediateResults.CalculationTree.AddReferenceNode(m_currentLocalScantling.SymbolList, "2-1-5/6.3.1", "");
                        }
                        // Corrosion nodes are added for both web and flange, with the record
                        // passed by reference to the helper.
                        CorrosionHelper.AddCorrosionNode(this, strake, ref match, "tc_web", stiffener);
                        CorrosionHelper.AddCorrosionNode(this, strake, ref match, "tc_flange", stiffener);
                        // The lateral section modulus appears only when GetValueOrNull reports a
                        // value for it.
                        if (GeneralPurpose.GetValueOrNull(intermediateResult.RequireNetSectionModulusLateral).HasValue)
                        {
                            match.IntermediateResults.CalculationTree.AddReferenceNode(intermediateResult.RequireNetSectionModulusLateral, "1-6-5/1.1.2", "");
                        }
                        match.IntermediateResults.CalculationTree.AddReferenceNode(match.RequireMomentOfInertia, "1-8-2/3.1.3", "");
                        match.IntermediateResults.CalculationTree.AddReferenceNode(intermediateResult.OfferedPlasticSectionModulus, "1-3-7/1.4.6", "");
                        // The buckling entries are added only when the buckling factor is
                        // non-zero.
                        if (intermediateResult.BucklingFactor.Value != 0)
                        {
                            match.IntermediateResults.CalculationTree.AddReferenceNode(intermediateResult.BucklingFactor, "1-10-1/3.2.5", "");
                            match.IntermediateResults.CalculationTree.AddReferenceNode(intermediateResult.BucklingWebThickness, "1-10-1/3.2.5", "");
                        }
                        if (GeneralPurpose.GetValueOrNull(intermediateResult.OfferedNetSectionModulus).HasValue)
                        {
                            match.IntermediateResults.CalculationTree.AddReferenceNode(intermediateResult.OfferedNetSectionModulus, "1-3-7/1.4.4", "");
                            if (intermediateResult.OfferedNetSectionModulus.ReferenceNodes == null)
                            {
                                intermediateResult.OfferedNetSectionModulus.AddReferenceNode(Units.GetTreeComponentInstance(stiffener.WebAngle.Value, "Angle, PHI_w", "deg"), "1-3-7/1.4.3", "");
                            }
                        }

                        // A new criteria node is built on each run and is attached to the root
                        // only if it receives children.
                        yieldStressCriteria = new TreeComponent("Minimum specified yield stress criteria", "1-6-5/1.1.4", "");
                        OutputLog.AddMessage(string.Format(" MinYieldStressCriteria :: Reh_s : {0}, Reh_p : {1} \r\n", material.YieldStrength.Value, intermediateResult.AttachedPlateYieldStress.Value), EnumCategory.Info, EnumPriority.High);
                        // The warning fires when the stiffener yield is more than 1.35 times the
                        // plate yield. For example, 355 against a 235 plate exceeds 1.35 x 235 =
                        // 317.25.
                        if (material.YieldStrength.Value > 1.35 * intermediateResult.AttachedPlateYieldStress.Value)
                        {
                            RuleFormulas.StiffenerWarningLS(intermediateResult.AttachedPlateYieldStress.Value, GlobalHandler.MaxStressAll.Value, intermediateResult.SigmaAxial.Value, intermediateResult.SigmaBending.Value);
                        }
                        // The criteria subtree is filled only when RuleFormulas holds a non-zero
                        // yield stress criteria value.
                        if (yieldStressCriteria.ReferenceNodes == null && RuleFormulas.YieldStressCriteria.Value != 0)
                        {
                            DataAttribute<double> ReHP = Units.GetTreeComponentInstance(0d, "Minimum specified yield stress of the material of the attached plate,ReH-P", "N/mm2");
                            DataAttribute<double> hullGirderBendingStress = Units.GetTreeComponentInstance(0d, "Hull girder bending stress, Sigma_hg", "N/mm2");
                            yieldStressCriteria.AddReferenceNode(Units.GetTreeComponentInstance(material.YieldStrength.Value, "Minimum specified yield stress of the material of the stiffener,ReH-S", "N/mm2"), "1-6-5/1.1.4", "");
                            yieldStressCriteria.AddReferenceNode(RuleFormulas.YieldStressCriteria, "1-6-5/1.1.4", "");
                            ReHP.Value = material.YieldStrength.Value;
                            // The hull girder bending stress node is the larger of the maximum
                            // global stress and 0.4 times ReHP. For example, 120 and 0.4 x 355 =
                            // 142 give 142.
                            hullGirderBendingStress.Value = Math.Max(GlobalHandler.MaxStressAll.Value, 0.4 * ReHP.Value);
                            RuleFormulas.YieldStressCriteria.AddReferenceNode(ReHP, "1-6-5/1.1.4", "");
                            RuleFormulas.YieldStressCriteria.AddReferenceNode(RuleFormulas.StressResults.SigmaSB, "1-6-5/1.1.4", "");
                            RuleFormulas.YieldStressCriteria.AddReferenceNode(RuleFormulas.StressResults.SigmaSBS, "1-6-5/1.1.4", "");
                            RuleFormulas.YieldStressCriteria.AddReferenceNode(hullGirderBendingStress, "1-6-5/1.1.4", "");
                            RuleFormulas.YieldStressCriteria.AddReferenceNode(intermediateResult.SigmaAxial, "1-6-5/1.1.4", "");
                            RuleFormulas.YieldStressCriteria.AddReferenceNode(intermediateResult.SigmaBending, "1-6-5/1.1.4", "");
                            if (hullGirderBendingStress.ReferenceNodes == null)
                            {
                                hullGirderBendingStress.AddReferenceNode(GlobalHandler.MaxStressAll, "1-6-2/1.1", "");
                                hullGirderBendingStress.AddReferenceNode(ReHP, "1-6-5/1.1.4", "");
                            }
                        }
                        // An empty criteria node is not attached, so the report omits it when the
                        // criteria value was 0.
                        if (yieldStressCriteria.ReferenceNodes != null)
                        {
                            match.IntermediateResults.CalculationTree.AddReferenceNode(yieldStressCriteria, "1-6-5/1.1.4", "");
                        }
                        // The load calculation point coordinates are wrapped as nodes for the
                        // shear thickness subtree.
                        xCoordinate = Units.GetTreeComponentInstance(stiffener.LCPoint.X.Value, "x- coordinate of Load calculation point", "m");
                        yCoordinate = Units.GetTreeComponentInstance(stiffener.LCPoint.Y.Value, "y- coordinate of Load calculation point", "m");
                        zCoordinate = Units.GetTreeComponentInstance(stiffener.LCPoint.Z.Value, "z- coordinate of Load calculation point", "m");

                        // The lateral pressure subtrees are built only for member types other than
                        // the two LQD types, and only when lateral pressure applies, that is, when
                        // no compartment repeats.
                        if ((stiffener.MemberType.Value != StrakeTypes.LQD_VERT_FLAT_PLATE && !(stiffener.MemberType.Value == StrakeTypes.LQD_TRANSV_BLKHEAD_LINING)) & isLateralPressureApplicable)
                        {
                            if (intermediateResult.RequiredShearWebThickness.ReferenceNodes != null)
                            {
                                // The shear thickness node's existing children are cleared and
                                // rebuilt, so each run replaces them instead of adding to them.
                                intermediateResult.RequiredShearWebThickness.ReferenceNodes.Clear();
                                intermediateResult.RequiredShearWebThickness.AddReferenceNode(xCoordinate, "1-4-6/Symbols", "");
                                intermediateResult.RequiredShearWebThickness.AddReferenceNode(yCoordinate, "1-4-6/Symbols", "");
                                intermediateResult.RequiredShearWebThickness.AddReferenceNode(zCoordinate, "1-4-6/Symbols", "");
                                intermediateResult.RequiredShearWebThickness.AddReferenceNode(intermediateResult.PhiW, "1-6-5/ 1.1.1.", "");
                                intermediateResult.RequiredShearWebThickness.AddReferenceNode(stiffener.SpacingToNearest, "1-1-4/Table 5", "");
                                intermediateResult.RequiredShearWebThickness.AddReferenceNode(stiffener.LengthBetweenSupports, "1-6-5/Symbols", "");
                                intermediateResult.RequiredShearWebThickness.AddReferenceNode(intermediateResult.ShearCoefficient, "1-6-5/Symbols", "");
                                intermediateResult.RequiredShearWebThickness.AddReferenceNode(material.AllowableShearStress, "1-1-4/Table 3", "");
                                if (material.AllowableShearStress.ReferenceNodes == null)
                                {
                                    material.AllowableShearStress.AddReferenceNode(material.YieldStrength, "1-1-4/Table 3", "");
                                }
                                // The hull girder bending stresses are worked out only in this
                                // branch, after the shear subtree is rebuilt.
                                CalculateHullGirderBending.CalculateHullGirderBendingStresses(this, intermediateResult, stiffener);
                            }

                            if (intermediateResult.RequireNetSectionModulusLateral.ReferenceNodes == null)
                            {
                                intermediateResult.RequireNetSectionModulusLateral.AddReferenceNode(stiffener.SpacingToNearest, "1-6-5/ 1.1.2", "");
                                intermediateResult.RequireNetSectionModulusLateral.AddReferenceNode(intermediateResult.LbdgDefault, "1-6-5/Symbols", "");
                                intermediateResult.RequireNetSectionModulusLateral.AddReferenceNode(intermediateResult.PressureCoefficient, "1-6-5/ 1.1.2", "");
                                intermediateResult.RequireNetSectionModulusLateral.AddReferenceNode(RuleFormulas.AttachedPlateCoefficient, "1-6-4/Symbols", "");
                                intermediateResult.RequireNetSectionModulusLateral.AddReferenceNode(Units.GetTreeComponentInstance(material.YieldStrength.Value, "Specified minimum yield stress, R_eH", "N/mm2"), "1-1-4/Table 3", "");
                                // Load-set checks are added once, together with the first build of
                                // the lateral section modulus subtree.
                                NonRuleStiffenerCalcs.LoadSetCheckAgainst(this, intermediateResult);
                            }
                        }
                        else
                        {
                            // When lateral pressure does not apply, the shear thickness node loses
                            // its children and is removed from the root tree.
                            intermediateResult.RequiredShearWebThickness.ReferenceNodes = null;
                            intermediateResult.CalculationTree.RemoveReferenceNode(intermediateResult.RequiredShearWebThickness);
                        }

                        if (intermediateResult.RequireNetSectionModulusLongy.ReferenceNodes == null)
                        {
                            // The longitudinal yield stress calculation runs only while the
                            // longitudinal section modulus has no nodes.
                            LoadSetCalculator.CalculateMaxYieldStress(this, intermediateResult, match, stiffener, material, m_sectionModelingModel);
                        }
                        // The longitudinal section modulus is added to the root only when it has
                        // nodes and a non-zero value.
                        if (intermediateResult.RequireNetSectionModulusLongy.ReferenceNodes != null && intermediateResult.RequireNetSectionModulusLongy.Value != 0)
                        {
                            match.IntermediateResults.CalculationTree.AddReferenceNode(intermediateResult.RequireNetSectionModulusLongy, "1-10-4/2.2.1", "");
                        }
                    }
                    else
                    {
                        // Without intermediate output, the tree and load sets are released; the
                        // list is set to null, so readers of LoadSets see null until the next run
                        // creates a new one.
                        match.IntermediateResults.CalculationTree = null;
                        match.IntermediateResults.LoadSets.Clear();
                        match.IntermediateResults.LoadSets = null;
                    }
                }
                catch (Exception exc)
                {
                    // Any exception marks the record as failed. The log key has the form section
                    // ID + "RE-LSSTIFFENER-" + stiffener ID; for example, section 4 and stiffener
                    // 17 give "4RE-LSSTIFFENER-17".
                    match.IsErrorState.Value = true;
                    string strSection = "Longitudinal Stiffener Assessment - " + m_sectionModelingModel.SectionName.Value;
                    string strMessage = string.Format("Stiffener {0} {1} assessment calculation failed.", stiffener.Name.Value, stiffener.MemberType.Value);
                    string strSource = string.Format("SectionName:{0},Stiffener ID:{1}", strSection, stiffener.Name.Value);
                    OutputLog.AddError(OutputLog.CreateLuaLogMessage(strSource, string.Empty, strMessage, match.GetType().Name, strSection, true, EnumErrorType.ERROR, EnumErrorCategory.Standard, string.Empty, m_sectionModelingModel.ID.Value.ToString() + "RE-LSSTIFFENER-" + stiffener.ID.Value.ToString(), string.Empty, 0, 0));
                    // The exception itself goes to the UI log; the structured error entry above
                    // carries only the message text.
                    UI.Log(strMessage, exc, EnumCategory.Error, EnumPriority.Normal);
                }
            }
            else
            {
                // Without a matching LS record there is no record on which to set an error flag,
                // so only the error entry is logged, using the same key format and the LSStiffener
                // type name.
                string strSection = "Longitudinal Assessment - " + m_sectionModelingModel.SectionName.Value;
                string strMessage = string.Format("Stiffener {0} {1} assessment calculation failed.", stiffener.Name.Value, stiffener.MemberType.Value);
                string strSource = string.Format("SectionName:{0},", strSection);
                OutputLog.AddError(OutputLog.CreateLuaLogMessage(strSource, string.Empty, strMessage, new LSStiffener().GetType().Name, strSection, true, EnumErrorType.ERROR, EnumErrorCategory.Standard, string.Empty, m_sectionModelingModel.ID.Value.ToString() + "RE-LSSTIFFENER-" + stiffener.ID.Value.ToString(), string.Empty, 0, 0));
            }
        }
    }
}
