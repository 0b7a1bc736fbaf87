/*
 * Links an intermediate load set to group and load-set id objects already held by the current
 * intermediate stiffener, and builds the report tree behind P, the Psd definition and the internal
 * and external pressure models. TreeStructure swaps the load set's groups and ids for those of the
 * first matching entry in m_intermediateStiffener.IntermediateLoadSets, so matching sets end up
 * sharing those objects. PressureTree runs PLogCalc first, then adds report entries under P,
 * PsdDefinitionValue and each pressure model only where that node's Value is null. It also copies
 * the per-load pressure values and descriptions from the passed load set.
 */
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.DataModel;
using Csrs.DataModel.Entities;
using Enumeration = Csrs.Common.CommonEntities.Enumeration;


namespace Csrs.RuleEngine
{
    public partial class LoadSetStiffenerCalculator : ADataModelRuleCalculator, ILoadSetCalculator
    {
        private void TreeStructure(IntermediateLoadSet _intermediateLoadset)
        {
            // Matches are by group Id, and FirstOrDefault takes the earliest entry in the
            // collection when several share an Id.
            var tempLs = m_intermediateStiffener.IntermediateLoadSets.FirstOrDefault(a => a.LoadSet.FirstGroup.Id == _intermediateLoadset.LoadSet.FirstGroup.Id);
            var tempLs2 = m_intermediateStiffener.IntermediateLoadSets.FirstOrDefault(a => a.LoadSet.SecondGroup.Id == _intermediateLoadset.LoadSet.SecondGroup.Id);

            #region Pressure Tree Bifurcatioon
            if (tempLs != null)
            {
                _intermediateLoadset.LoadSet.FirstGroup = tempLs.LoadSet.FirstGroup;

                // SecondGroup is only replaced when FirstGroup also matched, so a SecondGroup
                // match alone leaves both groups unchanged.
                if (tempLs2 != null)
                {
                    _intermediateLoadset.LoadSet.SecondGroup = tempLs2.LoadSet.SecondGroup;
                }

            }
            #endregion

            #region Load Tree
            // The same pattern is reused for the load-set ids, matching on EnumLoadSetId values
            // rather than on the id objects themselves.
            tempLs = m_intermediateStiffener.IntermediateLoadSets.FirstOrDefault(a => a.LoadSet.LoadSetId.EnumLoadSetId == _intermediateLoadset.LoadSet.LoadSetId.EnumLoadSetId);
            tempLs2 = m_intermediateStiffener.IntermediateLoadSets.FirstOrDefault(a => a.LoadSet.OtherLoadSetId.EnumLoadSetId == _intermediateLoadset.LoadSet.OtherLoadSetId.EnumLoadSetId);
            if (tempLs != null)
            {
                _intermediateLoadset.LoadSet.LoadSetId = tempLs.LoadSet.LoadSetId;

                if (tempLs2 != null)
                {
                    // OtherLoadSetId is only replaced when LoadSetId also matched, in the same way
                    // as the groups above.
                    _intermediateLoadset.LoadSet.OtherLoadSetId = tempLs2.LoadSet.OtherLoadSetId;
                    return;
                }
            }
            else
            if (m_intermediateStiffener.Provides.Value != null && Composite.IntermediateCalc)
            {
                // Reached only when no entry matched LoadSetId, and only if Provides has a value
                // and Composite.IntermediateCalc is set. Each group then gets a D_IL101_LOAD_LOAD
                // report against its own load-set id, with empty text.
                _intermediateLoadset.LoadSet.FirstGroup.AddReport(_intermediateLoadset.LoadSet.LoadSetId, LOG.D_IL101_LOAD_LOAD, "");
                _intermediateLoadset.LoadSet.SecondGroup.AddReport(_intermediateLoadset.LoadSet.OtherLoadSetId, LOG.D_IL101_LOAD_LOAD, "");

            }
            #endregion

        }


        /// <summary>
        /// The loadSet argument supplies the pressure flags, load type, id and pressure values. The
        /// report nodes and copied values go to intermediateLoadset.LoadSet.
        /// </summary>
        private void PressureTree(IntermediateLoadSet intermediateLoadset, LoadSet loadSet)
        {
            //P calc
            PLogCalc(this, intermediateLoadset, loadSet, GetCurrentLocalScantling());

      
            // Report entries for P are added only when P has no value after PLogCalc.
            if (m_currentLocalScantling.P.Value == null)
            {
                var mInfo = CurrentStiffener.GetCriteriaMaterial();
                m_currentLocalScantling.P.AddReport(m_currentLocalScantling.GggP, "1-6-5/ 1.1.2", "");
                m_currentLocalScantling.P.AddReport(m_currentLocalScantling.PCoefficient, "1-6-5/ 1.1.2", "");

                // CsMax is attached through a labelled value string with unit "-", not as a report
                // node of its own.
                m_currentLocalScantling.P.AddReport(
                    m_currentLocalScantling.CsMax.Value.ValueString("Maximum permissible bending stress coefficient, Cs_max", "-"), "1-6-5/Table 2", "");
                m_currentLocalScantling.P.AddReport(mInfo.YieldStrength, "1-1-4/Table 3", "");
                m_currentLocalScantling.P.AddReport(intermediateLoadset.MaterialProperties.YieldStressFactor, "1-6-2/1.1.1", "");
            }

            //Psd calc
            if (intermediateLoadset.LoadSet.PsdDefinitionValue.Value == null)
            {
                // When both flags are set, both pressure models are listed under Psd; when neither
                // is set, Psd gets no entries.
                if (loadSet.IntPressureFlag != Enumeration.InternalPressureType.None)
                {
                    intermediateLoadset.LoadSet.PsdDefinitionValue.AddReport(intermediateLoadset.LoadSet.PressureModel, "1-4-7/Table 1", "");
                }
                if (loadSet.ExtPressureFlag != Enumeration.ExternalPressureType.None)
                { 
                    intermediateLoadset.LoadSet.PsdDefinitionValue.AddReport(intermediateLoadset.LoadSet.PressureModel_d, "1-4-7/Table 1", "");
                }
            }

            //Pdl src calc
            if (loadSet.IntPressureFlag != Enumeration.InternalPressureType.None && intermediateLoadset.LoadSet.PressureModel.Value == null)
            {
                intermediateLoadset.LoadSet.PressureModel.AddReport(intermediateLoadset.LoadSet.InternalPdl, "1-4-6/1.4.1", "");
                // The value and description are copied from loadSet, overwriting whatever the
                // intermediate copy held.
                intermediateLoadset.LoadSet.InternalPdl.Value = loadSet.InternalPdl.Value;
                intermediateLoadset.LoadSet.InternalPdl.Description = loadSet.InternalPdl.Description;

                // The dynamic part is added when a load type is set, or for the WATW, WATF, WATS
                // and WATB ids. For example, WATS with LoadType None still gets it.
                if (loadSet.LoadType != Enumeration.LoadType.None || loadSet.Id.EnumLoadSetId == Enumeration.EnumLoadSetId.WATW || loadSet.Id.EnumLoadSetId == Enumeration.EnumLoadSetId.WATF || loadSet.Id.EnumLoadSetId == Enumeration.EnumLoadSetId.WATS || loadSet.Id.EnumLoadSetId == Enumeration.EnumLoadSetId.WATB)
                {
                    intermediateLoadset.LoadSet.PressureModel.AddReport(intermediateLoadset.LoadSet.InternalDynamicPdl, "1-4-6/1.5.1", "");
                    intermediateLoadset.LoadSet.InternalDynamicPdl.Value = loadSet.InternalDynamicPdl.Value;
                    intermediateLoadset.LoadSet.InternalDynamicPdl.Description = loadSet.InternalDynamicPdl.Description;
                }
            }
            if (loadSet.ExtPressureFlag != Enumeration.ExternalPressureType.None && intermediateLoadset.LoadSet.PressureModel_d.Value == null)
            {
                intermediateLoadset.LoadSet.PressureModel_d.AddReport(intermediateLoadset.LoadSet.ExternalPdl, "1-4-6/1.2.1", "");
                intermediateLoadset.LoadSet.ExternalPdl.Value = loadSet.ExternalPdl.Value;
                intermediateLoadset.LoadSet.ExternalPdl.Description = loadSet.ExternalPdl.Description;


                // On the external side, WATF is the only id that adds the dynamic part without a
                // load type.
                if (loadSet.LoadType != Enumeration.LoadType.None || loadSet.Id.EnumLoadSetId == Enumeration.EnumLoadSetId.WATF)
                {
                    intermediateLoadset.LoadSet.PressureModel_d.AddReport(intermediateLoadset.LoadSet.ExternalDynamicPdl, "1-4-6/1.2.1", "");
                    intermediateLoadset.LoadSet.ExternalDynamicPdl.Value = loadSet.ExternalDynamicPdl.Value;
                    intermediateLoadset.LoadSet.ExternalDynamicPdl.Description = loadSet.ExternalDynamicPdl.Description;
                }
            }
        }
    }
}
