/*
 * Builds dependency trees for EPP intermediate load set results by linking load sets, loading
 * conditions and quantities as parents or children. TreeStructure links one intermediate load set
 * to a sibling in m_strakeIntermediate, picking the sibling by ship type and loading scenario. It
 * then adds a parent taken from a sibling that holds a default load set. MwhForSigmaHgTreeCreation
 * rebuilds the inputs of SigmaHg_Mwh and hg_Mwh_y, and does so only when
 * Composite.IntermediateCalc is set. Both methods log exceptions instead of throwing, so links
 * added before a failure stay in place.
 */
#pragma warning disable S3776
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.Interfaces;
using System;
using System.Linq;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Rule calculator for Load Set for Epp server
    /// </summary>
    public partial class LoadSetEppCalculator : ADataModelRuleCalculator, ILoadSetCalculator
    {
        private void TreeStructure(IntermediateLoadSet _intermediateLoadset)
        {
            try
            {
                // By default, pick the first other intermediate load set that has a LoadSet; the
                // branches below may replace this choice.
                IntermediateLoadSet OptILSToConsider = m_strakeIntermediate.IntermediateLoadSets.FirstOrDefault(Q => Q != _intermediateLoadset && Q.LoadSet != null);
                if (GetVessel().ShipType == ShipType.Tanker)
                {
                    // For tankers under FullLoadDraftModerate with CYNotIntermediate, the choice
                    // switches to a sibling whose LoadSet is null.
                    if (_intermediateLoadset.LoadSet.LoadingCondition.Type == EnumLoadingCondition.FullLoadDraftModerate && _intermediateLoadset.LoadSet.DesignLoadScenario.Type == EnumDesignLoadScenario.CYNotIntermediate)
                    { OptILSToConsider = m_strakeIntermediate.IntermediateLoadSets.FirstOrDefault(Q => Q != _intermediateLoadset && Q.LoadSet == null); }
                }
                else if (_intermediateLoadset.LoadSet.LoadingCondition.Type == EnumLoadingCondition.FullLoadDraftAlternate && _intermediateLoadset.LoadSet.DesignLoadScenario.Type == EnumDesignLoadScenario.CYNotIntermediate)
                { OptILSToConsider = m_strakeIntermediate.IntermediateLoadSets.FirstOrDefault(Q => Q != _intermediateLoadset && Q.LoadSet == null); }
                // A child link is made only when the chosen sibling exists and has a LoadSet.
                if (OptILSToConsider != null && OptILSToConsider.LoadSet != null) { AddChild(_intermediateLoadset.LoadSet, OptILSToConsider.LoadSet.LoadingCondition); }
                // The same variable is reused to find a sibling holding a DefaultLoadSet, whose
                // LoadSetID becomes a parent of the current load set.
                OptILSToConsider = m_strakeIntermediate.IntermediateLoadSets.FirstOrDefault(Q => Q != _intermediateLoadset && Q.DefaultLoadSet != null);
                if (OptILSToConsider != null) { AddParent(_intermediateLoadset.LoadSet, OptILSToConsider.LoadSet.LoadSetID); }
                else if (m_strakeIntermediate.DefaultLoadSet.Parents != null && (Composite.IntermediateCalc))
                {
                    // When no sibling has a default, the current load set's own ID becomes a
                    // parent of its loading condition. This happens only if the strake's default
                    // load set already has parents and intermediate calculation is on.
                    AddParent(_intermediateLoadset.LoadSet.LoadingCondition, _intermediateLoadset.LoadSet.LoadSetID, "", "");
                }
            }
            catch (Exception ex)
            {
                // The error is logged and not rethrown, so the caller carries on with a partial
                // tree.
                LogError("EPP -Intermediate load set list optimization error - detail tree", ex, EnumCategory.CalculationModule, EnumPriority.High);
            }
        }

        private void MwhForSigmaHgTreeCreation(IntermediateLoadSet _intermediateLoadset, LoadSet loadSet)
        {
            try
            {
                PrincipleParticularsModel _particulars = GetPrincipleParticulars();
                // Nothing is built unless intermediate calculation is enabled.
                if (Composite.IntermediateCalc)
                {
                    double _ThumbGuideLimit = 0.9;
                    if (_intermediateLoadset.MulttuleIn.SigmaHg_Mwh.Parents != null)
                    {
                        // Clearing first keeps repeated calls from piling up duplicate parent
                        // links.
                        _intermediateLoadset.MulttuleIn.SigmaHg_Mwh.Parents.Clear();
                    }
                    // SigmaHg_Mwh gets seven parents in this order, each tagged with its rule
                    // reference.
                    AddParent(_intermediateLoadset.MulttuleIn.SigmaHg_Mwh, CreateQuantity(_ThumbGuideLimit, "Coefficient, fnl_h", "-"), "1-4-4/3.3.1", "");
                    AddParent(_intermediateLoadset.MulttuleIn.SigmaHg_Mwh, _intermediateLoadset.MulttuleIn.Mwh, "1-4-4/3.1.1", "");
                    AddParent(_intermediateLoadset.MulttuleIn.SigmaHg_Mwh, GetSWBottomLongAtFrame(_particulars), "1-1-4/Table 2", "");
                    AddParent(_intermediateLoadset.MulttuleIn.SigmaHg_Mwh, _intermediateLoadset.MulttuleIn.hg_Mwh_y, "1-4-4/3.1.1", "");
                    AddParent(_intermediateLoadset.MulttuleIn.SigmaHg_Mwh, _intermediateLoadset.MulttuleIn.SigmaHg_Mwh_kG, "1-4-4/Symbols", "");
                    AddParent(_intermediateLoadset.MulttuleIn.SigmaHg_Mwh, GetLongPostAndGirderSpacing(loadSet), "1-1-4/Table 2", "");
                    AddParent(_intermediateLoadset.MulttuleIn.SigmaHg_Mwh, GetSWBottomLongAdjacentToCenterline(_particulars), "1-1-4/Table 2", "");
                    if (_intermediateLoadset.MulttuleIn.hg_Mwh_y.Parents != null)
                    {
                        _intermediateLoadset.MulttuleIn.hg_Mwh_y.Parents.Clear();
                    }
                    // The x value comes from the reference point of the coordinate system's
                    // origin.
                    AddParent(_intermediateLoadset.MulttuleIn.hg_Mwh_y, CreateQuantity(GetCoordinateSystem(this).O.Ref.X, "x-coordinate of calculation point with respect to coordinate system", "m"), "1-4-4/2.2.2", "");
                    AddParent(_intermediateLoadset.MulttuleIn.hg_Mwh_y, GetSWBottomLongAtFrame(_particulars), "1-1-4/Table 2", "");
                    // Unlike the two quantities above, SigmaHg_Mwh_kG is not cleared; its parent
                    // is added only when it has none.
                    if (_intermediateLoadset.MulttuleIn.SigmaHg_Mwh_kG.Parents == null)
                    {
                        AddParent(_intermediateLoadset.MulttuleIn.SigmaHg_Mwh_kG, GetSWBottomLongAtFrame(_particulars), "1-1-4/Table 2", "");
                    }
                }
            }
            catch (Exception ex)
            {
                // The failure is logged and swallowed, so any parents added before the exception
                // remain.
                LogError("EPP Mwh for sigma hg tree formation error", ex, EnumCategory.CalculationModule, EnumPriority.High);
            }
        }
    }
}
