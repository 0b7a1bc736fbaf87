/*
 * Computes static and dynamic, internal and external pressures for a load set and writes each
 * component, the combined internal and external pressures and the total pressure back into that
 * load set. The external and internal calculators are resolved once from the Unity container under
 * the current rule version's name, so the rule version must be set before construction.
 * CalculateIntermediateStaticPressure fills the first internal and external components, and
 * GetPressureCalculation, run per load case, fills the second. Each step recombines the totals
 * from both stored components, so the totals are complete only after both steps have run on the
 * same load set.
 */
using System;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Unity;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Static and dynamic pressures are calculated and set to loadset
    /// </summary>
	public class Pressure
	{
        /// <summary>
        /// Using RuleVersion.ToString() as the registration name selects the ExternalPressure and
        /// InternalPressure implementations registered for that rule version.
        /// </summary>
        public Pressure()
        {
            m_extPressure = UnityInitializer.Resolver.Resolve<ExternalPressure>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
            m_intPressure = UnityInitializer.Resolver.Resolve<InternalPressure>(Csrs.Common.AppContext.Instance.RuleVersion.ToString());
            IntermediatePressure = new IntermediatePressure();
            m_rulelength = PrincipleParticularsModel.Instance.RuleLength.Value;

        }
        private readonly ExternalPressure m_extPressure;

        public ExternalPressure ExtPressure
        {
            get { return m_extPressure; }
        }
        private readonly InternalPressure m_intPressure;

        public InternalPressure IntPressure
        {
            get { return m_intPressure; }
        }

        private double m_rulelength;
        /// <summary>
        /// m_d0 is passed into the internal pressure combination, and within this class it is only
        /// ever assigned 0.
        /// </summary>
        private double m_d0;

        public IntermediatePressure IntermediatePressure { get; set; }


        /// <summary>
        /// Sets ExtPressure1 and recombines Pex and the total. If the load set's flag lacks Static,
        /// the static component is stored as 0 rather than left unchanged.
        /// </summary>
        public void CalculateStaticPressureExternal(LoadSet loadSet, CompartmentInformation compartment, IntermediatePressure intermediatePressure)
        {
            double externalStaticPS = 0;
            m_d0 = 0;
            // HasFlag lets a load set carry both the Static and Dynamic bits; each external method
            // checks only its own.
            if (loadSet.ExtPressureFlag.HasFlag(ExternalPressureType.Static))
            {
                // apply external pressure if applicable for this load-set
                externalStaticPS = m_extPressure.CalculateExternalPressureByType(ExternalPressureType.Static, intermediatePressure, loadSet.FillLevel.Value);
            }
            //Assign staticPS;
            loadSet.ExtPressure1.Value = externalStaticPS;

            //Assign total external pressure
            loadSet.ExternalPressure.Value = loadSet.m_externalPressureDelegate(loadSet.ExtPressure1.Value, loadSet.ExtPressure2.Value);

            //Assign total pressure
            loadSet.TotalPressure.Value = loadSet.m_totalPressureDelegate(loadSet.InternalPressure.Value, loadSet.ExternalPressure.Value);

            Logging.Log("*** Static-S scenario started****", EnumCategory.General, EnumPriority.Normal);
            Logging.Log(string.Format("Static external pressure,Ps:{0}", loadSet.ExtPressure1), EnumCategory.General, EnumPriority.Normal);
            Logging.Log(string.Format("Total external pressure,Pex:{0}", loadSet.ExternalPressure), EnumCategory.General, EnumPriority.Normal);
            Logging.Log(string.Format("Total pressure,P:{0}", loadSet.TotalPressure.Value), EnumCategory.General, EnumPriority.Normal);
            Logging.Log("*** Static-S scenario ended ****", EnumCategory.General, EnumPriority.Normal);
        }


        /// <summary>
        /// Mirrors the static method for ExtPressure2. The dynamic calculator also returns the
        /// roll, surge and yaw pendulum parts, the two crest parts and an additional part through
        /// out parameters, and all of these stay 0 when the Dynamic flag is absent.
        /// </summary>
        public void CalculateDynamicPressureExternal(LoadSet loadSet, CompartmentInformation compartment, IntermediatePressure intermediatePressure, Acceleration acceleration, HullGirderLoads hullGirderLoads, LoadCombinationFactor lcf, EnumLoadCase loadCase)
        {
            double externalDynamicPW = 0;
            double rollPendulumDynamicPR = 0;
            double surgePendulumDynamicPX = 0;
            double yawPendulumDynamicPT = 0;
            double crestPW1 = 0;
            double crestPW2 = 0;
            double additionalDynamicPW = 0;


            m_d0 = 0;

            if (loadSet.ExtPressureFlag.HasFlag(ExternalPressureType.Dynamic))
            {
                externalDynamicPW = m_extPressure.CalculateExternalPressureByType(ExternalPressureType.Dynamic, intermediatePressure, loadSet, acceleration, lcf, loadCase, hullGirderLoads, out rollPendulumDynamicPR, out surgePendulumDynamicPX, out yawPendulumDynamicPT, out crestPW1, out crestPW2, out additionalDynamicPW);
            }

            //Assign DynamicPw
            loadSet.ExtPressure2.Value = externalDynamicPW;

            //Assign total external pressure
            loadSet.ExternalPressure.Value = loadSet.m_externalPressureDelegate(loadSet.ExtPressure1.Value, loadSet.ExtPressure2.Value);

            //Assign total pressure
            loadSet.TotalPressure.Value = loadSet.m_totalPressureDelegate(loadSet.InternalPressure.Value, loadSet.ExternalPressure.Value);

            //Assign dynamic components

            loadSet.GridElementData.Pr.Value = rollPendulumDynamicPR;
            loadSet.GridElementData.Px.Value = surgePendulumDynamicPX;
            loadSet.GridElementData.Pt.Value = yawPendulumDynamicPT;
            loadSet.GridElementData.Pw1Crest.Value = crestPW1;
            loadSet.GridElementData.Pw2Crest.Value = crestPW2;
            // These three values are read from the external calculator's own state rather than
            // from out values. When the Dynamic flag is absent, they carry whatever that
            // calculator currently holds.
            loadSet.GridElementData.ActiveCrestPW1 = m_extPressure.PW1_Crest.Value;
            loadSet.GridElementData.ExternalLpf1.Value = m_extPressure.ExternalLpf1;
            loadSet.GridElementData.ExternalLpf2.Value = m_extPressure.ExternalLpf2;
            loadSet.GridElementData.AdditionalPw.Value = additionalDynamicPW;


            Logging.Log(string.Format("Static external pressure,Ps:{0}", loadSet.ExtPressure1), EnumCategory.General, EnumPriority.Normal);
            Logging.Log(string.Format("Dynamic external pressure,Pw:{0}", loadSet.ExtPressure2), EnumCategory.General, EnumPriority.Normal);
            Logging.Log(string.Format("Total external pressure,Pex:{0}", loadSet.ExternalPressure), EnumCategory.General, EnumPriority.Normal);
            Logging.Log(string.Format("Total pressure,P:{0}", loadSet.TotalPressure.Value), EnumCategory.General, EnumPriority.Normal);
            Logging.Log(string.Format("\r\n*** For LoadCase:{0} pressure calculation ended ***\r\n", loadCase), EnumCategory.General, EnumPriority.Normal);
        }

        /// <summary>
        /// The static step of a load set (StaticPressureCalculator): the internal static pressure
        /// of the load set's static type, combined into P_in, then the static external pressure,
        /// which recomputes Pex and the total pressure.
        /// </summary>
        public void CalculateIntermediateStaticPressure(LoadSet loadSet, CompartmentInformation compartment, IntermediatePressure intermediatePressure)
        {
            double internalStatic = 0;
            // The cast from InternalStaticPressureType to InternalPressureType goes by underlying
            // numeric value, so members of the two enums must share numbers for the intended
            // pressure to be computed. None skips the call and stores 0.
            if (loadSet.IntPressureFlag1.Value != InternalStaticPressureType.None)
            {
                internalStatic = m_intPressure.CalculatePressure((InternalPressureType)loadSet.IntPressureFlag1.Value, intermediatePressure, loadSet, compartment);
            }
            loadSet.IntPressure1.Value = internalStatic;
            // This must come before the external call, because that call reads InternalPressure
            // when it forms the total pressure.
            loadSet.InternalPressure.Value = loadSet.m_internalPressureDelegate(loadSet.IntPressure1.Value, loadSet.IntPressure2.Value, m_d0);
            CalculateStaticPressureExternal(loadSet, compartment, intermediatePressure);
        }

        /// <summary>
        /// The dynamic step of a load set for one load case (DynamicPressureCalculator): the
        /// internal dynamic pressure of the load set's dynamic type, combined into P_in, then the
        /// dynamic external pressure, which recomputes Pex and the total pressure.
        /// </summary>
        public void GetPressureCalculation(HullGirderLoads hullGirderLoads, CompartmentInformation compartment, LoadCombinationFactor lcf, IntermediatePressure intermediatePressure, Acceleration acceleration, LoadSet loadSet, EnumLoadCase loadCase)
        {
            double internalDynamic = 0;
            // Uses the same numeric-value cast as the static step, here from
            // InternalDynamicPressureType. The dynamic calculation additionally takes the
            // acceleration, load case, combination factors and hull girder loads.
            if (loadSet.IntPressureFlag2.Value != InternalDynamicPressureType.None)
            {
                internalDynamic = m_intPressure.CalculatePressure((InternalPressureType)loadSet.IntPressureFlag2.Value, intermediatePressure, loadSet, compartment, acceleration, loadCase, lcf, hullGirderLoads);
            }
            loadSet.IntPressure2.Value = internalDynamic;
            // Combines with the static part stored by the static step; if that step has not run on
            // this load set, IntPressure1 holds whatever value it had before.
            loadSet.InternalPressure.Value = loadSet.m_internalPressureDelegate(loadSet.IntPressure1.Value, loadSet.IntPressure2.Value, m_d0);
            CalculateDynamicPressureExternal(loadSet, compartment, intermediatePressure, acceleration, hullGirderLoads, lcf, loadCase);
        }


    }

}
