/*
 * Traces how the hull girder's bending moment grows as its curvature is stepped down, by summing
 * force and moment over ordinary stiffener, stiffened plate and hard corner elements at a trial
 * neutral axis height. At each curvature the trial height is changed until tension and compression
 * balance. The search state lives in fields (m_iteration, m_force0/1/2, m_zNeutralAxis0/1/2,
 * m_itn1/m_itn2), so its value on one pass of the loop drives the next. Balanced results go into
 * m_ultimateResidual.curvatureUMD, keyed by curvature. A second method walks the same three
 * element collections with per-type detail methods.
 */
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using System;
using System.Linq;
using Csrs.RuleEngine;
using System.Collections.Generic;
using Csrs.Common;

namespace Csrs.RuleEngine
{
    public partial class HullGirderUltimateStrength
    {
        #region Non - Public methods

        /// <summary>
        /// On entry m_iteration must already pick a phase and m_zNeutralAxis1 must hold the start
        /// height, because phase 1 steps from m_zNeutralAxis1 and not from zncur. The method
        /// returns once curvatureK falls below deltaX in magnitude, or after 50 failed tries in
        /// either search phase. maxCurvatureF is not read here.
        /// </summary>
        void LoopElementsOfCurvature(double maxCurvatureF, double curvatureK, 
            double deltaX, double zncur, int HS, double D)
        {
            // Each pass is one force-balance trial at the current curvatureK and zncur. curvatureK
            // only falls, by deltaX, after a balanced trial. So from 3e-4 with deltaX 1e-4, the
            // curvatures 3e-4 and 2e-4 are solved, and then 1e-4 unless floating-point rounding
            // leaves it just under deltaX.
            while (Math.Abs(curvatureK) >= Math.Abs(deltaX))
            {
                // Elements are sorted into these two sums by the sign of their stress: negative
                // counts as tension, zero or positive as compression.
                double ultymateForceInTension = 0.0;
                double ultymateForceInCompression = 0.0;

                // The shared totals are cleared at the start of every trial, since each trial uses
                // a new curvature or a new neutral axis height.
                m_totalUltimateMoment = 0;
                m_totalForce = 0;

                double curStress = 0.0;
                double ElementForce = 0.0;
                double plateForce = 0.0;
                double elementMomentOfInertia = 0.0;

                double flangeForceU = 0.0;
                double flangeForceL = 0.0;
                double flangeMomentOfInertiaL = 0.0;
                
                double webMomentOfInertia = 0.0;
                double webForce = 0.0;
                bool isPositivePlate = true;

                // The three-slot list is replaced by the result of CalcStressForHardCornerElement
                // for each hard corner.
                List<double> forces = new List<double>(3);

                foreach (var stiffEle in m_ultimateResidual.ordStiffElementModel)
                {
                    // The flag and stress are reset for each element so that one element's values
                    // never carry into the next.
                    isPositivePlate = true;
                    curStress = 0.0;
                    ElementForce = 0.0;

                    // compressive force above N.A. is negative
                    if (stiffEle.z_btm == 0.0)
                    {
                        isPositivePlate = false;
                    }

                    // The stress depends on both the trial curvature and the trial neutral axis
                    // height, so it is recomputed on every pass.
                    curStress = CalcStressForStiffener(stiffEle, curvatureK, zncur);

                    double maxElementZTop = 0.0; // Replaces Z_MAX_STIFKNTEL

                    maxElementZTop = stiffEle.z_top;
                    // The first stiffener property whose code matches the element's propertyID is
                    // used. With no match, the top z stays at z_top.
                    StiffenerProperty iS1 = m_sectionModel.stiffenerPropertyList.FirstOrDefault(property => property.code == stiffEle.propertyID);
                    // if Intermediate orthogonal stiffener element is associated with extrusion property
                    if (iS1 != null)
                    {
                        // Zero web thickness, or a -1 marker on either top web link, lowers the
                        // top z by extrusion_dim. Example: z_top 12.0 and extrusion_dim 0.3 give
                        // 11.7.
                        if (iS1.web_thick == 0.0 ||
                            (iS1.toweb_lefttop != null && iS1.toweb_lefttop.Value == -1) ||
                            (iS1.toweb_righttop != null && iS1.toweb_righttop.Value == -1))
                            {
                            maxElementZTop = stiffEle.z_top - stiffEle.extrusion_dim;
                        }
                    }

                    // This adjusted top z, not the element's own z_top, goes to both the force
                    // helper and the moment helper.
                    ElementForce = CommonCalculations.CalculateForceOnPlate
                        (curStress, maxElementZTop, isPositivePlate);

                    elementMomentOfInertia =
                        CommonCalculations.CalculateMomentOfInertiaofPlate(curStress, maxElementZTop, stiffEle.eff_plate_thick, zncur, isPositivePlate);

                    // Zero stress counts as compression, so an element lying on the neutral axis
                    // adds to the compression sum.
                    if (curStress < 0)
                    {
                        ultymateForceInTension += ElementForce;
                    }
                    else
                    {
                        ultymateForceInCompression += ElementForce;
                    }

                    LogHelper.Log(string.Format("Stiffener: {0}, Sigma: {1}, Force: {2}, MU: {3}",
                        stiffEle.hullGirderElements.seqID, curStress, ElementForce, elementMomentOfInertia), EnumCategory.System, EnumPriority.Medium);
                    // Every element's moment is added whatever the sign of its stress.
                    m_totalUltimateMoment += elementMomentOfInertia;
                }

                foreach (var item in m_ultimateResidual.stiffPlateElementModel)
                {
                    // flat plating of top plate (501) or bottom plate (500)
                    // flat plating of side at secondary stiffener/void girder (502), side at primary stiffener/void girder (301) or inner side (201)
                    // flat plating of inner hull longitudinal bulkhead  (201) or struts of WT and void (101)
                    // stiffened plating of void girder plate (601), void transverse bulkhead plate (701)
                    // or void transverse web frame plate (801)
                    isPositivePlate = true;
                    curStress = 0.0;
                    ElementForce = 0.0;

                    // compressive force above N.A. is negative
                    if (item.z_top == 0.0 &&
                        item.z_btm == 0.0)
                    {
                        isPositivePlate = false;
                    }

                    curStress = CalcStressForStiffenedPanel(item, curvatureK, zncur);
                    // Stiffened plates use their effective thickness and their centroid z_cg,
                    // where stiffeners use the adjusted top z.
                    plateForce = CommonCalculations.CalculateForceOnPlate(curStress, item.effPlateThick, isPositivePlate);
                    elementMomentOfInertia = CommonCalculations.CalculateMomentOfInertiaofPlate(curStress, item.effPlateThick,
                        item.z_cg, zncur, isPositivePlate);
                    if (curStress < 0)
                    {
                        ultymateForceInTension += plateForce;
                    }
                    else
                    {
                        ultymateForceInCompression += plateForce;
                    }

                    LogHelper.Log(string.Format("Stiffened Plate: {0}, Sigma: {1}, Force: {2}, MU: {3}, curvatureK: {4}",
                        item.hullGirderElements.seqID, curStress, plateForce, elementMomentOfInertia, curvatureK), EnumCategory.System,
                        EnumPriority.Medium);
                    m_totalUltimateMoment += elementMomentOfInertia;
                }

                foreach (var item in m_ultimateResidual.hardCorner)
                {
                    isPositivePlate = true;
                    curStress = 0.0;
                    ElementForce = 0.0;
                    // The web moment is cleared for each corner because the third part is
                    // optional. Without this, a two-part corner would add the previous corner's
                    // web moment in the total below.
                    webMomentOfInertia = 0.0;
                    // The returned values are used as the stresses of up to three plate parts of
                    // the corner, in the order the force and moment calls below read them.
                    forces = CalcStressForHardCornerElement(item, curvatureK, zncur);

                    if (item.z_top == 0.0 && item.z_btm == 0.0)
                    {
                        isPositivePlate = false;
                    }

                    // Part one pairs the first value with thickness t2 and centroid z1_cg.
                    flangeForceU = CommonCalculations.CalculateForceOnPlate(forces[0], item.t2, isPositivePlate);
                    elementMomentOfInertia = CommonCalculations.CalculateMomentOfInertiaofPlate(forces[0], item.t2, item.z1_cg,
                        zncur, isPositivePlate);

                    // The sign flag is worked out again for each part from its own z test: z_top
                    // with z_btm, z2_top or z3_top.
                    isPositivePlate = true;
                    if (item.z_top == 0.0 && item.z2_top == 0.0)
                    {
                        isPositivePlate = false;
                    }

                    // Part two pairs the second value with thickness t1 and centroid z2_cg.
                    flangeForceL = CommonCalculations.CalculateForceOnPlate(forces[1], item.t1, isPositivePlate);
                    flangeMomentOfInertiaL = CommonCalculations.CalculateMomentOfInertiaofPlate(forces[1], item.t1, item.z2_cg,
                        zncur, isPositivePlate);

                    // Each part goes into the tension or compression sum by the sign of its own
                    // stress, not that of the corner as a whole.
                    if (forces[0] < 0)
                    {
                        ultymateForceInTension += flangeForceU;
                    }
                    else
                    {
                        ultymateForceInCompression += flangeForceU;
                    }
                    if (forces[1] < 0)
                    {
                        ultymateForceInTension += flangeForceL;
                    }
                    else
                    {
                        ultymateForceInCompression += flangeForceL;
                    }

                    LogHelper.Log(string.Format("Hard corner Plate 1: {0}, Sigma: {1}, Force: {2}, MU: {3}",
                        item.hullGirderElements.seqID, forces[0], flangeForceU, elementMomentOfInertia), EnumCategory.System,
                        EnumPriority.Medium);
                    LogHelper.Log(string.Format("Hard Corner Plate 2: {0}, Sigma: {1}, Force: {2}, MU: {3}",
                        item.hullGirderElements.seqID, forces[1], flangeForceL, flangeMomentOfInertiaL), EnumCategory.System,
                        EnumPriority.Medium);

                    // A third part counts only when the helper returned three values and t3 is
                    // nonzero. Otherwise it adds no force, and its moment stays at the zero set
                    // above.
                    if (forces.Count == 3 && item.t3 != 0.0)
                    {
                        isPositivePlate = true;
                        if (item.z_top == 0.0 && item.z3_top == 0.0)
                        {
                            isPositivePlate = false;
                        }

                        webForce = CommonCalculations.CalculateForceOnPlate(forces[2], item.t3, isPositivePlate);
                        webMomentOfInertia = CommonCalculations.CalculateMomentOfInertiaofPlate(forces[2], item.t3,
                            item.z3_cg, zncur, isPositivePlate);
                        if (forces[2] < 0)
                        {
                            ultymateForceInTension += webForce;
                        }
                        else
                        {
                            ultymateForceInCompression += webForce;
                        }
                        LogHelper.Log(string.Format("Hard Corner Plate 3: {0}, Sigma: {1}, Force: {2}, MU: {3}",
                            item.hullGirderElements.seqID, forces[2], webForce, webMomentOfInertia), EnumCategory.System,
                            EnumPriority.Medium);
                    }
                    // Both flange moments and the web moment are added in one step; the web term
                    // is zero for two-part corners.
                    m_totalUltimateMoment = m_totalUltimateMoment + elementMomentOfInertia + flangeMomentOfInertiaL + webMomentOfInertia;
                }
               // Tension forces carry a negative sign, so this sum is the net axial force, and it
               // nears zero when the neutral axis is right.
               m_totalForce = ultymateForceInCompression + ultymateForceInTension; 

                // m_iteration is a small state machine. Phase 1 is the first trial at a curvature,
                // phase 2 steps the height until the net force changes sign, and phase 0 refines
                // between two heights whose forces have opposite signs.
                if (m_iteration == 1)               //for curvatureK > 0
                {
                    m_force1 = m_totalForce;

                    // The imbalance is judged relative to the smaller of the two sums. Example:
                    // tension -5000 and compression 5000.4 give 0.4/5000 = 8e-5, which passes
                    // 1e-4.
                    if (Math.Abs(m_force1) / Math.Min(Math.Abs(ultymateForceInTension), ultymateForceInCompression) <= 1.0e-4)
                    {
                        // When a curvature key is already present, the first stored moment is kept
                        // and this trial's moment is dropped.
                        if (!m_ultimateResidual.curvatureUMD.ContainsKey(curvatureK))
                        {
                            m_ultimateResidual.curvatureUMD.Add(curvatureK, -1.0 * m_totalUltimateMoment); //Multiply to get sagging curvature
                            LogHelper.Log(string.Format("curvatureK: {0}, deltaX: {1}, zncur: {2},  HS: {3}, D: {4}",
                                curvatureK, deltaX, zncur, HS, D), EnumCategory.System, EnumPriority.Medium);
                            LogHelper.Log(
                                string.Format("Total Ten Force: {0}, Comp Force: {1}, MU: {2}", ultymateForceInTension, ultymateForceInCompression,
                                    m_totalUltimateMoment), EnumCategory.System, EnumPriority.Medium);
                        }

                        if (Math.Abs(curvatureK) < Math.Abs(deltaX))
                        {
                            LogHelper.Log("HG Ultimate Curvature Complete ", EnumCategory.AppError, EnumPriority.Medium);
                            return;
                        }
                        else
                        {
                            // Each new curvature starts its search again from m_zNeutralAxis and
                            // not from the height just found.
                            m_zNeutralAxis1 = m_zNeutralAxis;
                            zncur = m_zNeutralAxis1;
                            curvatureK -= deltaX;
                            m_iteration = 1; // new curvature, go back to the first iteration
                        }
                    }
                    else
                    {
                        // The bracketing counter restarts because a new search at this curvature
                        // begins here.
                        m_itn1 = 0;

                        // The second trial height is m_zNeutralAxis1 minus HS*D/20 when the net
                        // force is positive, and plus it otherwise. Example: HS 1 and D 20 give a
                        // step of 1.0, so 10.0 becomes 9.0.
                        if (m_force1 > 0) //Compression. Neutral Axis must come up a bit
                        {
                            m_zNeutralAxis2 = m_zNeutralAxis1 - HS * D / 20;
                        }
                        else
                        {
                            m_zNeutralAxis2 = m_zNeutralAxis1 + HS * D / 20;
                        }
                        zncur = m_zNeutralAxis2;
                        m_iteration = 2; // new fore estimate zncur2, go for iteration 2
                    }
                }
                else if (m_iteration == 2) // from here on input forces are for curvatureK
                {
                    // This phase only keeps stepping or passes to interpolation; neither height is
                    // stored as the answer unless this trial itself balances.
                    m_force2 = m_totalForce;
                    if (Math.Abs(m_force2) / Math.Min(Math.Abs(ultymateForceInTension), ultymateForceInCompression) <= 1.0e-4)
                    {
                        if (!m_ultimateResidual.curvatureUMD.ContainsKey(curvatureK))
                        {
                            m_ultimateResidual.curvatureUMD.Add(curvatureK, -1.0 * m_totalUltimateMoment); //Multiply to get sagging curvature
                            LogHelper.Log(string.Format("curvatureK: {0}, deltaX: {1}, zncur: {2},  HS: {3}, D: {4}",
                            curvatureK, deltaX, zncur, HS, D), EnumCategory.System, EnumPriority.Medium);
                            LogHelper.Log(
                                 string.Format("Total Ten Force: {0}, Comp Force: {1}, MU: {2}", ultymateForceInTension, ultymateForceInCompression,
                                     m_totalUltimateMoment), EnumCategory.System, EnumPriority.Medium);
                        }

                        if (Math.Abs(curvatureK) < Math.Abs(deltaX))
                        {
                            LogHelper.Log("HG Ultimate Curvature Complete ", EnumCategory.AppError, EnumPriority.Medium);
                            return;
                        }
                        else
                        {
                            m_zNeutralAxis1 = m_zNeutralAxis;
                            zncur = m_zNeutralAxis1;
                            curvatureK -= deltaX;
                            m_iteration = 1;
                        }
                    }
                    else if ((m_force1 > 0 && m_force2 > 0) ||
                             (m_force1 < 0 && m_force2 < 0)) //raise the neutral line in a further trial
                    {
                        // Both trials have the same sign, so no root has been bracketed yet. The
                        // window slides one step, and after 50 such steps the method gives up.
                        m_itn1++;

                        if (m_itn1 < 50)
                        {
                            // The second trial becomes the new first point, so the next step
                            // starts from the latest height and its force.
                            m_zNeutralAxis1 = m_zNeutralAxis2;
                            m_force1 = m_force2;
                        }
                        else
                        {
                            LogHelper.Log("HG Ultimate Iteration limit reached - Stopped ", EnumCategory.AppError, EnumPriority.Medium);
                            return;
                        }

                        //search upwards
                        if (m_force1 > 0)
                        {
                            // The step direction is checked again against the sign of the shifted
                            // force, as in phase 1.
                            m_zNeutralAxis2 = m_zNeutralAxis1 - (HS * D / 20);
                        }
                        else
                        {
                            m_zNeutralAxis2 = m_zNeutralAxis1 + (HS * D / 20);
                        }
                        zncur = m_zNeutralAxis2;
                        m_iteration = 2; // new fore estimate zncur2, go for iteration 2
                    }
                    else
                    {
                        // The signs differ, so a root lies between the two heights. Linear
                        // interpolation gives the next height: z1 10, f1 +200, z2 9, f2 -100 give
                        // 10 - (-1)(200)/(-300) ≈ 9.333.
                        m_itn2 = 0;
                        m_zNeutralAxis0 = m_zNeutralAxis1 - (m_zNeutralAxis2 - m_zNeutralAxis1) * m_force1 /
                                          (m_force2 - m_force1);

                        zncur = m_zNeutralAxis0;
                        m_iteration = 0; // new zncur0 estimate go for iteration 0
                    }
                } // iteration == 2 ends here
                else if (m_iteration == 0) // from here on input forces are for curvatureF
                {
                    // In phase 0 the interpolated height is tested. If it does not balance, it
                    // replaces one end of the bracket for the next interpolation.
                    m_force0 = m_totalForce;
                    if (Math.Abs(m_force0) / Math.Min(Math.Abs(ultymateForceInTension), ultymateForceInCompression) <= 1.0e-4)
                    {
                        if (!m_ultimateResidual.curvatureUMD.ContainsKey(curvatureK))
                        {
                            m_ultimateResidual.curvatureUMD.Add(curvatureK, -1.0 * m_totalUltimateMoment); //Multiply to get sagging curvature
                            LogHelper.Log(string.Format("curvatureK: {0}, deltaX: {1}, zncur: {2},  HS: {3}, D: {4}",
                                curvatureK, deltaX, zncur, HS, D), EnumCategory.System, EnumPriority.Medium);
                            LogHelper.Log(
                                string.Format("Total Ten Force: {0}, Comp Force: {1}, MU: {2}", ultymateForceInTension, ultymateForceInCompression,
                                    m_totalUltimateMoment), EnumCategory.System, EnumPriority.Medium);
                        }


                        if (Math.Abs(curvatureK) < Math.Abs(deltaX))
                        {
                            LogHelper.Log("HG Ultimate Curvature Complete ", EnumCategory.AppError, EnumPriority.Medium);
                            return;
                        }
                        else
                        {
                            m_zNeutralAxis1 = m_zNeutralAxis;
                            zncur = m_zNeutralAxis1;
                            curvatureK -= deltaX;
                            m_iteration = 1;
                        }
                    }
                    else
                    {
                        // The refinement has its own cap of 50, separate from the bracketing
                        // count.
                        m_itn2++;
                        if (m_itn2 < 50)
                        {
                            // The end whose force has the same sign as the new trial is replaced.
                            // This keeps one positive and one negative force, so the next
                            // interpolation stays inside the bracket.
                            if ((m_force0 > 0 && m_force1 > 0) ||
                                (m_force0 < 0 && m_force1 < 0))
                            {
                                m_zNeutralAxis1 = m_zNeutralAxis0;
                                m_force1 = m_force0;
                            }
                            else
                            {
                                m_zNeutralAxis2 = m_zNeutralAxis0;
                                m_force2 = m_force0;
                            }
                            // The denominator stays nonzero while f1 and f2 keep opposite signs,
                            // which the replacement above keeps true.
                            m_zNeutralAxis0 = m_zNeutralAxis1 - (m_zNeutralAxis2 - m_zNeutralAxis1) * m_force1 / (m_force2 - m_force1);
                            zncur = m_zNeutralAxis0;
                            m_iteration = 0;
                        }
                        else
                        {
                            LogHelper.Log("HG Ultimate Iteration limit reached - Stopped ", EnumCategory.AppError, EnumPriority.Medium);
                            return;
                        }
                    }
                }

            }
        }

        /// <summary>
        /// Runs the per-type detail step over every ordinary stiffener, stiffened plate and hard
        /// corner, walking the collections in the same order as the curvature loop.
        /// </summary>
        void PlateDetailsForAllElements()
        {
            foreach (OrdStiffElementModel stiffEle in m_ultimateResidual.ordStiffElementModel)
            {
                PlateDetailsforStiffener(stiffEle);
            }

            foreach (StiffPlateElementModel stiffPlate in m_ultimateResidual.stiffPlateElementModel)
            {
                PlateDetailsforStiffPlate(stiffPlate);
            }

            foreach (HardCornerElement hCorner in m_ultimateResidual.hardCorner)
            {
                PlateDetailsForHardCorner(hCorner);
            }
        }

        #endregion
    }
}
