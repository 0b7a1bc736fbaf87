using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.NonRuleCalculationsModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The helpers that the pieces of InternalPressure left after their holder splits (ReferencePoint, HoldInformation, FloodedPressure) call,
    /// handing on to the formulas that hold those steps under their own names.
    /// </summary>
    public partial class InternalPressure
    {
        private static class MathHelper
        {
            /// <summary>V_j of a boundary point (1-4-6/1.3.1): the acceleration projected on the point's offset from the centre of gravity.</summary>
            public static double CalculateDistance3D(double ax, double ay, double az, double x, double y, double z, double xG, double yG, double zG) =>
                InternalLoadsFormula_July2012.ProjectAccelerationOnOffset(ax, ay, az, x, y, z, xG, yG, zG);
        }

        private static class UbeNaHelper
        {
            /// <summary>The density of a hold's content, not less than the rule's minimum (1-4-6/Symbols).</summary>
            public static double CalculateDensity(AssessmentType assessment, ContentType content, double density) =>
                InternalLoadsFormula_July2012.ValidateDensity(assessment, content, density);
        }

        /// <summary>The reference height of the flooded static pressure P_fs (InternalPressure.FloodedPressure: the compartment's top).</summary>
        private DataAttribute<double> CalculationUnitReference { get; set; } = new DataAttribute<double>(0.0, "Reference height of the static pressure in flooded condition", "m");

        private void SetCalcUnitReference(DataAttribute<double> reference) => CalculationUnitReference = reference;

        /// <summary>The static pressure in flooded condition, P_fs = rho g (z_ref - z) (1-4-6/1.4.1).</summary>
        private double CalculatePressureStatic(double z, double zReference) => StaticLiquidPressure_Pfs(z, zReference);

        /// <summary>The hold lookups of InternalPressure.HoldInformation: sections by id, and the bounds of the hold the active section lies in.</summary>
        internal static class InternalPressureHelper
        {
            internal static SectionModel GetSectionFromKey(int sectionId) => LongModelinglModel.Instance.GetSection(sectionId);

            internal static HoldBoundary CurrentHoldBoundary => new HoldBoundary(HoldOf(LongModelinglModel.Instance.ActiveSectionModel));

            /// <summary>The cargo hold of the bulkhead frame table a section lies in (as FrameSpaceCalculationInfo.GetHoldorCHBCRuleDefModel picks it).</summary>
            internal static CargoHold HoldOf(SectionModel section) => BulkheadFrameTableModel.Instance?.BHDInfo?.CHCollection?.FirstOrDefault(o =>
                o.StartFrameNumber.Value <= section.FrameNo.Value && o.EndFrameNumber.Value > section.FrameNo.Value);
        }

        /// <summary>The x (from the aft end) of a hold's aft and forward bulkheads (its start and end frames) and of its middle.</summary>
        internal sealed class HoldBoundary
        {
            internal HoldBoundary(CargoHold hold)
            {
                var frames = new FrameSpaceCalculationInfo();
                AftX = frames.GetXDistanceFromAE(new DataAttribute<int>(hold.StartFrameNumber.Value ?? 0), new DataAttribute<double>(0));
                ForeX = frames.GetXDistanceFromAE(new DataAttribute<int>(hold.EndFrameNumber.Value ?? 0), new DataAttribute<double>(0));
            }

            internal DataAttribute<double> AftX { get; }
            internal DataAttribute<double> ForeX { get; }
            internal DataAttribute<double> MidX => new DataAttribute<double>((AftX.Value + ForeX.Value) / 2);
        }
    }

    /// <summary>The names InternalPressure.HoldInformation and .FloodedPressure read on the intermediate pressure and the acceleration.</summary>
    internal static class InternalPressureModelNames
    {
        extension(IntermediatePressure pressure)
        {
            /// <summary>The load calculation point.</summary>
            internal Point3D LCP => pressure.Lcp;

            /// <summary>The rule definition of the cargo hold the load point's section lies in (B_H, B_IB, h_HPL).</summary>
            internal CHRuleDefine Hold => new NonRuleManager().FrameSpaceInfo.GetHoldorCHBCRuleDefModel(pressure.SectionId.Value, true) as CHRuleDefine;

            /// <summary>The centre of gravity of that hold: the COG of the compartment the hold stands for (its tank id).</summary>
            internal Point3D HoldCOG => CompartmentInformationModel.Instance.CompInfoColl.First(c =>
                c.CompartmentName.Value == InternalPressure.InternalPressureHelper.HoldOf(InternalPressure.InternalPressureHelper.GetSectionFromKey(pressure.SectionId.Value)).TankID.Value).COG;
        }

        extension(Acceleration acceleration)
        {
            /// <summary>The accelerations of the load case at the centre of gravity (a_x, a_y, a_z), as AccAtCOGCalc sets them.</summary>
            internal Point3D Evaluation => acceleration.AccCOG;
            internal AccelerationParameters Parameters => new AccelerationParameters(acceleration);
            // The vertical components of 1-4-3/2.2.3 (heave), 2.2.4 (pitch) and 2.2.5 (roll).
            internal DataAttribute<double> F4_3_2_2_3 => acceleration.Aheave;
            internal DataAttribute<double> F4_3_2_2_4 => acceleration.ApitchZ;
            internal DataAttribute<double> F4_3_2_2_5 => acceleration.ArollZ;

            // The motion components at the cargo's centre of gravity (1-4-3/2.2: pitch and roll parts at the point).
            internal void SetCOGLongitudinal(Point3D cog) => acceleration.LongAccPitch_Apitchx(cog);
            internal void SetCOGTransverseHorizontal(Point3D cog) => acceleration.TransAccRoll_Arolly(cog);
            internal void SetCOGTransverseVertical(Point3D cog) => acceleration.VertAccRoll_Arollz(cog);
            internal void SetCOGVertical(Point3D cog) => acceleration.VertAccPitch_Apitchz(cog);

            // The accelerations of a load case at the hold's centre of gravity (1-4-3/3.2: a_x, a_y, a_z at x of the hold COG, with the
            // load combination factors of the strength assessment); the rule's point accelerations take neither the hopper height nor the
            // hold's aft end, which these steps are also handed.
            internal double AccelerationTransverseHorizontalGxForFill(DataAttribute<double> hHPL, EnumLoadCase loadCase, LoadCombinationFactor lcf, double holdCOGX, double holdAftX) =>
                acceleration.Ay(AssessmentType.Strength, loadCase, lcf, holdCOGX, PrincipleParticularsModel.Instance.RuleLength.Value);
            internal double AccelerationTransverseVerticalGzForFill(DataAttribute<double> hHPL, EnumLoadCase loadCase, LoadCombinationFactor lcf, double holdCOGX, double holdAftX) =>
                acceleration.Az(AssessmentType.Strength, loadCase, lcf, holdCOGX, PrincipleParticularsModel.Instance.RuleLength.Value);
            internal double AccelerationLongitudinalGxForFill(DataAttribute<double> hHPL, EnumLoadCase loadCase, LoadCombinationFactor lcf, double holdCOGX, double holdAftX) =>
                acceleration.Ax(AssessmentType.Strength, loadCase, lcf, holdCOGX, PrincipleParticularsModel.Instance.RuleLength.Value);
            internal double AccelerationVerticalGzForFill(DataAttribute<double> hHPL, EnumLoadCase loadCase, LoadCombinationFactor lcf, double holdCOGX, double holdAftX) =>
                acceleration.Az(AssessmentType.Strength, loadCase, lcf, holdCOGX, PrincipleParticularsModel.Instance.RuleLength.Value);
        }
    }

    /// <summary>The acceleration parameters of 1-4-2/Symbols the vertical acceleration tree of InternalPressure.FloodedPressure records:
    /// the acceleration parameter a0, the envelope vertical acceleration and the factor f_ps of the dynamic load scenario.</summary>
    internal sealed class AccelerationParameters
    {
        private readonly Acceleration m_acceleration;
        internal AccelerationParameters(Acceleration acceleration) { m_acceleration = acceleration; }
        internal DataAttribute<double> A0 => m_acceleration.A0;
        internal DataAttribute<double> Az => m_acceleration.AzEnv;
        internal DataAttribute<double> Fdyn => m_acceleration.Fps;
    }

    /// <summary>The constants the rule steps of InternalPressure.FloodedPressure read: the gravity acceleration g (1-1-4/Table 2).</summary>
    internal sealed class CalculationContext
    {
        internal static CalculationContext Current { get; } = new CalculationContext();
        internal DataAttribute<double> g => new DataAttribute<double>(CGD.sm_g, "Gravity acceleration, g", "m/s2");
    }
}
