using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Unity;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The steps the shear flow calculator calls and no file defines, and its entry points for the
    /// rule manager's intermediate calculation.
    /// </summary>
    partial class ShearFlowCalculator
    {
        /// <summary>
        /// A panel under intermediate calculation: its shear flow and assessment come out of the
        /// section's shear flow, so the panel is calculated with its section in DoAssessment.
        /// </summary>
        public void DoCalculation(EPPModel epp)
        {
        }

        /// <summary>The section's shear flow and hull girder shear assessment (Calculate).</summary>
        public void DoAssessment()
        {
            Calculate(m_currentSection);
        }
    }

    public partial class ShearFlowProcedure
    {
        /// <summary>The section's shear flow (CalculateShearFlow).</summary>
        public void CalculateShearFlowResult() => CalculateShearFlow();

        /// <summary>
        /// The largest shear flow (N/mm, by size) the panel carries, as the section's shear flow
        /// gives it (none when the panel has no result).
        /// </summary>
        public void GetCriticalShearFlowAppliedAtShearForceTank(out DataAttribute<double> criticalShearFlow, EPPModel epp)
        {
            ShearInformation flow = null;
            if (m_sectionHGResultModel?.ShearForceBendingMomentResult != null && m_sectionHGResultModel.ShearForceBendingMomentResult.TryGetValue(ShearDistributionType.ShearFlow, out var flows))
                flow = flows.FirstOrDefault(p => p.EPPID.Value == epp.EPPId.Value);
            criticalShearFlow = flow == null ? null : new DataAttribute<double>(Math.Abs(flow.MaxShearFlow.Value), "Critical shear flow applied at the shear force tank, qv", "N/mm");
        }
    }

    public partial class HullGirderShearAssessment
    {
        /// <summary>
        /// The assessment of a design load scenario: its still water and wave shear forces
        /// (CalcLoadsDependent), then the calculators hung on the section (the longitudinal
        /// bulkhead shear forces) and those hung on each strake, over the strake's panels.
        /// </summary>
        public void Calculate(EnumDesignLoadScenario designLoadScenario)
        {
            CalcLoadsDependent(designLoadScenario);
            foreach (ADataModelRuleCalculator calculator in m_currentSection.Calculators.ToList())
                m_currentSection.Accept(calculator);
            foreach (StrakeModel strake in m_currentSection.StrakeList ?? new List<StrakeModel>())
            {
                List<EPPModel> panels = strake.EppList ?? (m_currentSection.EppList ?? new List<EPPModel>()).Where(p => p.StrakeIdList.Contains(strake.StrakeID.Value)).ToList();
                foreach (ADataModelRuleCalculator calculator in strake.Calculators.ToList())
                    foreach (EPPModel epp in panels)
                        epp.Accept(calculator);
            }
        }

        /// <summary>The name of a design load scenario's condition in the report.</summary>
        public string GetCndStr(EnumDesignLoadScenario designLoadScenario) => designLoadScenario.ToString();

        /// <summary>
        /// The calculation of the load-case shear capacity of a sign of the wave shear force:
        /// QLCs = Qr-min - |Qwv|, with the still water shear force it is set against.
        /// </summary>
        public string GetCalculationFactorForm(EnumDesignLoadScenario designLoadScenario, double qsw, double qrMin, double qwv)
        {
            return string.Format("{0}: QLCs = Qr-min - |Qwv| = {1:0.##} - {2:0.##} = {3:0.##} kN, Qsw = {4:0.##} kN",
                GetCndStr(designLoadScenario), qrMin, Math.Abs(qwv), qrMin - Math.Abs(qwv), qsw);
        }
    }

    partial class HullGirderShearAssesmentEppCalculator
    {
        /// <summary>The least shear capacity of the panels calculated (the section's Qr-min).</summary>
        public DataAttribute<double> QrMin => ShearCapacity;
    }

    /// <summary>The vessel's information as the shear flow calculator reads it: the project's ship type.</summary>
    internal class VesselInformationModel
    {
        public static VesselInformationModel Instance { get; } = new VesselInformationModel();
        public DataAttribute<ShipType?> ShipType => CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").ProjectModel.ShipType;
    }

    /// <summary>The settings of the rule module: the rule version services are registered under, and the project's ship type.</summary>
    internal class ModuleSettings
    {
        public static ModuleSettings Instance { get; } = new ModuleSettings();
        public string RuleSetName => Csrs.Common.AppContext.Instance.RuleVersion.ToString();
        public ShipType? ShipType => VesselInformationModel.Instance.ShipType.Value;
    }

    /// <summary>The application's container.</summary>
    internal class ContainerFactory
    {
        public static ContainerFactory Instance { get; } = new ContainerFactory();
        public IUnityContainer Container => ContainerConfiguration.Container;
    }

    /// <summary>The data model's query interface.</summary>
    internal class DataModuleFactory
    {
        public static DataModuleFactory Instance { get; } = new DataModuleFactory();
        public IDataQueryAPI GetAPI() => new ModelManager();
    }

    internal static class ShearFlowCalculatorNames
    {
        /// <summary>The compartments attached to the strakes of the panel of the given id in the section.</summary>
        public static List<int> GetAttachedCompIdWithCommonEndsForCompId(this IDataQueryAPI api, int sectionId, int eppId)
        {
            return api.GetStrakeIdsForSectionId(sectionId, eppId).SelectMany(strakeId => api.GetAttachedComparmentByStrakeID(sectionId, strakeId) ?? new List<int>()).Distinct().ToList();
        }

        /// <summary>The shear forces of a design load scenario.</summary>
        public static TotalSFItem Item(this Csrs.Common.StructuralObjects.ObservableDictionary<EnumDesignLoadScenario, TotalSFItem> items, EnumDesignLoadScenario designLoadScenario) => items[designLoadScenario];

        extension(EnumClassNotation notation)
        {
            public EnumClassNotation Value => notation;
        }

        extension(ShearForce shearForce)
        {
            /// <summary>The still water and wave shear forces at the section's X (m).</summary>
            public TotalSFOutput EvaluateShearForces(double x) => shearForce.CalculateShearForceAtXLocation(x);
        }
    }
}
