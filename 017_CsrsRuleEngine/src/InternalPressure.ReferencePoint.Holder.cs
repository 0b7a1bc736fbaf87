/*
 * Works out the dry bulk cargo terms of one load set and writes them into loadSet.AssessmentResult
 * rather than returning them. The load condition picks the angle of repose and the homogeneous or
 * partial branch. The hold's volumes and masses give VFull, Mfull and the cargo height. Density
 * and the pressure factor are worked out only when that height is non-zero. When
 * Composite.IntermediateCalc is set, each result also gets a tree of its input symbols. Any
 * exception is traced and swallowed.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.RuleEngine
{
    public partial class InternalPressure
    {
        /// <summary>
        /// DryBulkCargoPressure calculation
        /// </summary>
        protected void DryBulkCargoPressure(CHRuleDefine cargoHoldRuleDefine, IntermediatePressure intermediatePressure, LoadSet loadSet, CompartmentInformation compartment)
        {
            // Bh, BIb and Hhpl start from the hold's rule values and may be overwritten by GetBh
            // or GetHopperDimensions. The trace at the end shows whichever values were last set.
            double alpha = 0, Bh = 0, vHC = 0, vH = 0, Hhpl = 0, BIb = 0, vFull = 0, Mfull = 0, lH = 0, hC = 0, density = 0, mH = 0, BL = 0, cargoDensity = 0;
            try
            {
                // The load condition name becomes an EnumLoadingCondition, which selects the
                // cargo-type delegate and the homogeneous or partial branches below.
                var eLoadCondition = Eca2eCrmHelper.getLoadingCondition(loadSet.LoadConditionName);
                var assessmentType = CommonHelper.IsIACS(intermediatePressure.LocationType);
                var designLoadScenario = VeryConvert.StrToDesignLoadScenario(loadSet.LoadScenario);
                var classNotation = VeryConvert.AssesstypeToClassNotation(VeryServer.GetContext().PrincipleProperties);
                VESSEL_DATA[] intactVesselData = VeryServer.ItemList;
                STRUCTURAL_WORK[] intactPArrayArray = VeryServer.pArray;
                STRUCTURAL_GUI[] intactGuiTypeReferance = VeryServer.ItemList_Guitype;

                // cargoDensity comes from the compartment looked up by name and feeds the stored
                // density. density comes from the compartment passed in and feeds the cargo
                // height.
                cargoDensity = CompartmentHelper.GetCompartmentInformation(intermediatePressure.Compartment.Name).CargoDensity.Value;
                density = compartment.Density.Value;
                // The normalised pressure angle is folded once: above 90 it loses 90, so 120
                // becomes 30 before the factor uses it.
                alpha = MathHelper.AdjustGrZeroDegrees(intermediatePressure.PressureAngle);
                if (alpha > 90)
                {
                    alpha -= 90;
                }

                vHC = cargoHoldRuleDefine.HatchCoamingVolume.Value;
                mH = cargoHoldRuleDefine.HomogeneousCargoMass.Value;
                vH = cargoHoldRuleDefine.HoldVolume.Value;
                lH = cargoHoldRuleDefine.HoldLength.Value;
                BL = cargoHoldRuleDefine.Holdhatchlength.Value;
                Bh = cargoHoldRuleDefine.Bh.Value;
                Hhpl = cargoHoldRuleDefine.Hhpl.Value;
                BIb = cargoHoldRuleDefine.Bi.Value;

                // The angle of repose is set only when the condition has a cargo-type delegate and
                // that cargo type is in the decision table. Otherwise AngleOfRepose keeps its
                // earlier value, which the factor still reads.
                if (sm_cargoTypedelegate.ContainsKey(eLoadCondition))
                {
                    CargoType cargoType = sm_cargoTypedelegate[eLoadCondition](cargoHoldRuleDefine);

                    if (sm_angleOfReposeDecTable.ContainsKey(cargoType))
                    {
                        loadSet.AssessmentResult.AngleOfRepose.Value = sm_angleOfReposeDecTable[cargoType];
                    }
                }

                vFull = PressureHelper.CalculateVFull(vH, vHC);
                // Mfull is the larger of VFull's mass at 1 t/m3 and MH. For example, VFull 12000
                // m3 and MH 15000 t give Mfull 15000 t.
                Mfull = Math.Max(1d * vFull, mH);
                loadSet.AssessmentResult.CargoHeight = PressureHelper.CalculateCargoHeight(density, mH, vFull, Mfull, lH, assessmentType, designLoadScenario, eLoadCondition, classNotation);

                // A zero cargo height skips the density, factor and surface steps and leaves those
                // results as they were.
                if (loadSet.AssessmentResult.CargoHeight.Value != 0)
                {
                    if (eLoadCondition == EnumLoadingCondition.Homogeneous || eLoadCondition == EnumLoadingCondition.HomogeneousHeavy)
                    {
                        // For homogeneous conditions, GetBh replaces the rule Bh.
                        GetBh(loadSet, out Bh);
                    }
                    if (eLoadCondition == EnumLoadingCondition.Partial || eLoadCondition == EnumLoadingCondition.PartialHeavy)
                    {
                        loadSet.AssessmentResult.FillingRatio.Value = GetFillingRatio(intermediatePressure.Compartment.Name);
                        // A non-empty IsFlexibleTank string makes the hopper dimensions replace
                        // the rule Bh, BIb and Hhpl before the cargo surface is computed.
                        if (!string.IsNullOrEmpty(cargoHoldRuleDefine.IsFlexibleTank))
                        {
                            GetHopperDimensions(intermediatePressure.Compartment.Name, eLoadCondition, out Bh, out BIb, out Hhpl);
                        }
                        // The cargo level hC and the load point's Y set the cargo surface on
                        // loadSet.
                        hC = PressureHelper.CalculateCargoLevel(lH, mH, assessmentType, designLoadScenario, eLoadCondition, classNotation);
                        CalculateCargoSurface(hC, Bh, Hhpl, BIb, BL, intermediatePressure.LoadPoint.Y.Value, loadSet);
                    }

                    // The stored density is built from the cargo density and the density factor
                    // already on the result.
                    loadSet.AssessmentResult.Density.Value = PressureHelper.CalculateDensity(cargoDensity, loadSet.AssessmentResult.DensityFactor.Value);
                    // The density factor is recorded under a different rule reference for
                    // homogeneous and partial conditions.
                    if (Composite.IntermediateCalc)
                    {
                        loadSet.AssessmentResult.Density.Add(CompartmentHelper.GetCompartmentInformation(intermediatePressure.Compartment.Name).CargoDensity, "1-4-6/Symbols", "");
                        if (eLoadCondition == EnumLoadingCondition.Homogeneous || eLoadCondition == EnumLoadingCondition.HomogeneousHeavy)
                        {
                            loadSet.AssessmentResult.Density.Add(loadSet.AssessmentResult.DensityFactor, "1-4-6/2.3.1", "");
                        }
                        if (eLoadCondition == EnumLoadingCondition.Partial || eLoadCondition == EnumLoadingCondition.PartialHeavy)
                        {
                            loadSet.AssessmentResult.Density.Add(loadSet.AssessmentResult.DensityFactor, "1-4-6/2.3.2", "");
                        }
                    }

                    // Strakes classed as No1Cargo or No1DbCargo get a factor of 0. All others get
                    // one from alpha and the angle of repose.
                    if (CommonHelper.StrTypeappToeca(intermediatePressure.Strake) == StrakeTypes.No1Cargo || CommonHelper.StrTypeappToeca(intermediatePressure.Strake) == StrakeTypes.No1DbCargo)
                    {
                        loadSet.AssessmentResult.Factor.Value = 0;
                    }
                    else
                    {
                        loadSet.AssessmentResult.Factor.Value = PressureHelper.CalculateFactor(alpha, loadSet.AssessmentResult.AngleOfRepose.Value);
                        if (Composite.IntermediateCalc)
                        {
                            DataAttribute<double> alphaAttribute = new DataAttribute<double>(alpha, "Angle between panel considered and the horizontal plane, alpha", "deg");
                            DataAttribute<double> mFullAttribute = new DataAttribute<double>(Mfull, "Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull", "t");
                            DataAttribute<double> mHAttribute = new DataAttribute<double>(cargoHoldRuleDefine.HomogeneousCargoMass.Value, "Cargo mass in a cargo hold that corresponds to the homogeneously loaded condition, MH", "t");
                            DataAttribute<double> vHAttribute = new DataAttribute<double>(cargoHoldRuleDefine.HoldVolume.Value, "Volume of cargo hold up to level of the intersection of the main deck with the hatch coaming, VH", "m3");
                            DataAttribute<double> vHCAttribute = new DataAttribute<double>(cargoHoldRuleDefine.HatchCoamingVolume.Value, "Volume of the hatch coaming, VHC", "m3");
                            DataAttribute<double> vFullAttribute = new DataAttribute<double>(vFull, "Volume of cargo hold up to top of the hatch coaming, VFull", "m3");
                            loadSet.AssessmentResult.Factor.Add(loadSet.AssessmentResult.AngleOfRepose, "1-4-6/Symbols", "");
                            loadSet.AssessmentResult.Factor.Add(alphaAttribute, "1-4-6/Symbols", "");
                            // The input symbols are hung under the child nodes that the cargo
                            // height record already holds, so nothing is attached when that record
                            // has no children.
                            if (loadSet.AssessmentResult.CargoHeight.Children != null)
                            {
                                // Child nodes are found by their description text, so these
                                // strings must match the labels the cargo height record was built
                                // with.
                                Composite vFullNode = loadSet.AssessmentResult.CargoHeight.FindChild("Volume of cargo hold up to top of the hatch coaming, VFull");
                                if (vFullNode != null)
                                {
                                    vFullNode.Add(vHAttribute, "1-4-6/Symbols", "");
                                    vFullNode.Add(vHCAttribute, "1-4-6/Symbols", "");
                                }
                                Composite mFullNode = loadSet.AssessmentResult.CargoHeight.FindChild("Cargo mass in a cargo hold corresponding to the volume up to the top of the hatch coaming, Mfull");
                                if (mFullNode != null)
                                {
                                    mFullNode.Add(mHAttribute, "1-4-6/Symbols", "");
                                    // The VFull node found above is nested under Mfull as well,
                                    // since Mfull depends on VFull.
                                    mFullNode.Add(vFullNode, "1-4-6/Symbols", "");
                                }
                            }
                        }
                    }
                }

                // Traces the angle and hopper values in effect after any branch replaced them.
                VeryServer.trC_out.ToTrace(string.Format("\r\n Alpha : {0}, Bh : {1}, BIb : {2}, Hhpl : {3} \r\n", alpha, Bh, BIb, Hhpl), EnumCategory.INFO, EnumPriority.NORMAL);
            }
            catch (Exception ex)
            {
                // Failures are only traced, so loadSet keeps whatever values were written before
                // the exception.
                VeryServer.trC_out.ToTrace("Dry bulk cargo pressure calculation error", ex, EnumCategory.ERROR, EnumPriority.HIGH);
            }
        }
    }
}
