/*
 * Prepares accelerations for a partially filled hold and looks up hold dimensions per loading
 * condition for the internal dry bulk cargo pressure calculations. AccCOGAtPartialFilled gives the
 * cargo centre of gravity a local X measured from the current hold's mid X, passes that point to
 * the acceleration object, then runs the four fill-acceleration routines with the hold's HHPL,
 * hold COG X and aft boundary X. GetHoldInformation reads three values keyed by loading condition
 * from a section. Both methods log exceptions instead of rethrowing them.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities;
using Csrs.Modeler;
using Csrs.NonRuleCalculationsModule;
using System;
using System.Linq;



namespace Csrs.RuleEngine
{
    /// <summary>
    /// A class for internal dry bulk cargo pressure Calculations
    /// </summary>
    public partial class InternalPressure
    {
        protected void AccCOGAtPartialFilled(Acceleration acceleration,
            IntermediatePressure intermediatePressure, EnumLoadCase loadCase,
            LoadCombinationFactor lcf, Point3D COG)
        {
            try
            {
                double holdCOGX = intermediatePressure.HoldCOG.X.Value;
                double holdAftX = InternalPressureHelper.CurrentHoldBoundary.AftX.Value;
                // Local X is measured from the hold's mid point: for example, X = 120 and MidX =
                // 100 give a local X of 20. It is set before the COG setters receive the point.
                COG.LocalX.Value = COG.X.Value - InternalPressureHelper.CurrentHoldBoundary.MidX.Value;
                acceleration.SetCOGLongitudinal(COG);
                acceleration.SetCOGTransverseHorizontal(COG);
                acceleration.SetCOGTransverseVertical(COG);
                acceleration.SetCOGVertical(COG);
                acceleration.AccelerationTransverseHorizontalGxForFill(intermediatePressure.Hold.HHPL, loadCase, lcf, holdCOGX, holdAftX);
                acceleration.AccelerationTransverseVerticalGzForFill(intermediatePressure.Hold.HHPL, loadCase, lcf, holdCOGX, holdAftX);
                acceleration.AccelerationLongitudinalGxForFill(intermediatePressure.Hold.HHPL, loadCase, lcf, holdCOGX, holdAftX);
                acceleration.AccelerationVerticalGzForFill(intermediatePressure.Hold.HHPL, loadCase, lcf, intermediatePressure.HoldCOG.X.Value, InternalPressureHelper.CurrentHoldBoundary.AftX.Value);
            }
            catch (Exception ex)
            {
                // Accelerations already set before a failure stay as they are, and the caller is
                // not told that the step failed.
                CsrsLogger.WriteLog("Dry bulk cargo pressure - acceleration for partially filled hold calculation error", ex, EnumCategory.Defect, EnumPriority.High);
            }

        }

        /// <summary>
        /// Returns current hold information
        /// </summary>
        /// <param name="sectionId"></param>
        /// <param name="loadingCondition"></param>
        /// <param name="bh"></param>
        /// <param name="bIB"></param>
        /// <param name="hHPL"></param>
        private void GetHoldInformation(int sectionId, EnumLoadingCondition loadingCondition, out double bh,
            out double bIB, out double hHPL)
        {
            // The out parameters start at zero, so a value that is missing or not reached because
            // of an exception comes back as 0.
            bh = 0;
            bIB = 0;
            hHPL = 0;

            try
            {
                SectionModel section = InternalPressureHelper.GetSectionFromKey(sectionId);

                // Each value is read only when its dictionary exists and holds an entry for this
                // loading condition; otherwise it keeps its zero.
                if (section.BHs != null && section.BHs.Count > 0 && section.BHs.ContainsKey(loadingCondition))
                {
                    bh = section.BHs[loadingCondition];
                }

                if (section.HHPLs != null && section.HHPLs.Count > 0 && section.HHPLs.ContainsKey(loadingCondition))
                {
                    hHPL = section.HHPLs[loadingCondition];
                }

                if (section.BIBs != null && section.BIBs.Count > 0 && section.BIBs.ContainsKey(loadingCondition))
                {
                    bIB = section.BIBs[loadingCondition];
                }
            }
            catch (Exception ex)
            {
                // Values read before the failure are kept, and the rest stay 0.
                CsrsLogger.WriteLog("Dry bulk cargo pressure - getting mid hold information calculation error", ex, EnumCategory.Defect, EnumPriority.High);
            }
        }
    }
}
