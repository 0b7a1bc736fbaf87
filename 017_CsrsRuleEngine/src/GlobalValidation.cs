/*
 * Sets the load calculation points of a section's panels and stiffeners by asking the ModelManager
 * query API, resolved from the container on each call, and storing the results on the model
 * objects in place.
 */
using System.Linq;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// The load calculation points (LCP) of a section's EPPs and stiffeners, which the rule
    /// manager works out before it assesses the section.
    /// </summary>
    public static class GlobalValidation
    {
        public static void CheckEppLCP(int sectionId)
        {
            IDataQueryAPI api = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            SectionModel section = LongModelinglModel.Instance.GetSection(sectionId);
            foreach (EPPModel epp in section.EppList)
            {
                // Overwrites any earlier Lcp of each panel.
                epp.Lcp = api.CalculateLcpByEppId(sectionId, epp.EPPId.Value);
            }
        }

        public static void CheckStiffenerLCP(int sectionId)
        {
            IDataQueryAPI api = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            SectionModel section = LongModelinglModel.Instance.GetSection(sectionId);
            foreach (StiffenerProperty stiffener in section.StiffenersList)
            {
                // Each stiffener gets two points, one for local scantlings and one for hull girder
                // checks, computed by separate queries.
                stiffener.Lcp = api.CalculateLocalScantlingLcpByStiffenerId(sectionId, stiffener.StiffenerID.Value);
                stiffener.HullGirderLcp = api.CalculateHullGriderLcpByStiffenerId(sectionId, stiffener.StiffenerID.Value);
            }
        }
    }
}
