/*
 * Builds the explanation tree behind the hull girder allowable-stress values of an intermediate
 * load set, attaching each quantity's inputs as child nodes with a reference label. The one method
 * first runs the intact bending moment tree step and then fills the H_P and WL_P allowable-stress
 * nodes. It finishes with the M_P node, which holds both as children. Extra wave-moment inputs are
 * attached only when the load set is not a full load. All the nodes live on the HullGirderStress
 * object of the intermediate load set, and errors are logged rather than thrown.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Microsoft.Practices.Unity;
using System;

namespace Csrs.RuleEngine
{
    public partial class LoadSetEppCalculator : ADataModelRuleCalculator, ILoadSetCalculator
    {
        #region Private Methods

        /// <summary>
        /// loadSet.LoadCondition selects the entry in hgloads.MaximumBendingMoments that supplies
        /// the hog or sag moment, Fdy and Swl. Any exception from these lookups or from the tree
        /// calls lands in the catch at the end, so callers see no error and may be left with a
        /// partly built tree.
        /// </summary>
        private void sigmaHgTreeCreation(IntermediateLoadSet _intermediateLoadset, LoadSet loadSet, HullGirderLoads hgloads)
        {
            try
            {
                intactBendingMomentTreeCreation(_intermediateLoadset, loadSet);

                // Standalone node carrying the current VerticalWaveBendingMoment_LC value in kNm,
                // explained by its inputs; it is attached to the H_P node further down.
                DataAttribute<double> m1Hg = new DataAttribute<double>
                    (_intermediateLoadset.HullGirderStress.VerticalWaveBendingMoment_LC.Value, "Vertical wave bending moment, Mwv-LC", "kNm");
                m1Hg.AddTreeNode(_intermediateLoadset.HullGirderStress.Symbols, "1-4-4/Symbols", "");
                m1Hg.AddTreeNode(_intermediateLoadset.HullGirderStress.MaxBMCommonSeaState_M1_LC, "1-4-4/3.5.2", "");
                // The sign of M1-LC picks the governing moment: zero or positive attaches the hog
                // moment, negative the sag moment. For example, an M1-LC of -2.5e5 attaches
                // SagMoment_M1HG.
                if (_intermediateLoadset.HullGirderStress.MaxBMCommonSeaState_M1_LC.Value >= 0)
                {
                    m1Hg.AddTreeNode(hgloads.MaximumBendingMoments[loadSet.LoadCondition.Value].HogMoment_M1HG, "1-4-4/3.1.1", "");
                }
                else
                {
                    m1Hg.AddTreeNode(hgloads.MaximumBendingMoments[loadSet.LoadCondition.Value].SagMoment_M1HG, "1-4-4/3.1.1", "");
                }

                // MaximumBendingMoments_HSQLS gains three children here and is later attached to
                // both H_P and WL_P, but only for load sets that are not full load.
                _intermediateLoadset.HullGirderStress.MaximumBendingMoments_HSQLS
                    .AddTreeNode(_intermediateLoadset.HullGirderStress.Symbols, "1-4-4/Symbols", "");
                _intermediateLoadset.HullGirderStress.MaximumBendingMoments_HSQLS
                    .AddTreeNode(_intermediateLoadset.HullGirderStress.BendingMomentFactor_LC, "1-4-4/3.5.4", "");
                _intermediateLoadset.HullGirderStress.MaximumBendingMoments_HSQLS
                    .AddTreeNode(_intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad, "1-4-4/3.3.1", "");

                // Children are cleared before refilling, so a repeated call for the same
                // intermediate load set rebuilds this node instead of stacking duplicate inputs.
                // The null check covers a node that has never had children.
                if (_intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_H_P.Children !=
                    null)
                    _intermediateLoadset.HullGirderStress
                        .Basic_sigma_HG_AllowableBendingStress_MRad_H_P
                        .Children.Clear();

                _intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_H_P
                    .AddTreeNode(_intermediateLoadset.HullGirderStress.Material_Factor_kHG, "1-6-2/1.1.1", "");
                _intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_H_P
                    .AddTreeNode(_intermediateLoadset.HullGirderStress.Vertical_MomentOfInertia, "1-6-2/1.1.1", "");
                _intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_H_P
                    .AddTreeNode(_intermediateLoadset.HullGirderStress.NeutralAxis_Height, "1-6-2/1.1.1", "");
                // Fdy from the selected load condition is the input specific to H_P. The three
                // children added before it are also added to WL_P.
                _intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_H_P
                    .AddTreeNode(hgloads.MaximumBendingMoments[loadSet.LoadCondition.Value].Fdy, "1-4-4/2.2.2", "");

                // Full load sets keep only the four basic inputs. Other load types also list the
                // wave bending moment node and the HSQLS moments.
                if (loadSet.LoadType != LoadType.FullLoad)
                {
                    _intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_H_P
                        .AddTreeNode(m1Hg, "1-6-2/1.1.1", "");
                    _intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_H_P
                        .AddTreeNode(_intermediateLoadset.HullGirderStress.MaximumBendingMoments_HSQLS, "1-6-2/1.1.1", "");
                }

                // A second node with the same value, children and hog/sag choice as m1Hg, built so
                // that the WL_P branch has its own node object.
                DataAttribute<double> vertWaveBendingMoment = new DataAttribute<double>
                    (_intermediateLoadset.HullGirderStress.VerticalWaveBendingMoment_LC.Value, "Vertical wave bending moment, Mwv-LC", "kNm");
                vertWaveBendingMoment.AddTreeNode(_intermediateLoadset.HullGirderStress.Symbols, "1-4-4/Symbols", "");
                vertWaveBendingMoment.AddTreeNode(_intermediateLoadset.HullGirderStress.MaxBMCommonSeaState_M1_LC, "1-4-4/3.5.2", "");
                if (_intermediateLoadset.HullGirderStress.MaxBMCommonSeaState_M1_LC.Value >= 0)
                {
                    vertWaveBendingMoment.AddTreeNode(hgloads.MaximumBendingMoments[loadSet.LoadCondition.Value].HogMoment_M1HG, "1-4-4/3.1.1", "");
                }
                else
                {
                    vertWaveBendingMoment.AddTreeNode(hgloads.MaximumBendingMoments[loadSet.LoadCondition.Value].SagMoment_M1HG, "1-4-4/3.1.1", "");
                }

                if (_intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_WL_P.Children !=
                    null)
                    _intermediateLoadset.HullGirderStress
                        .Basic_sigma_HG_AllowableBendingStress_MRad_WL_P
                        .Children.Clear();

                _intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_WL_P
                    .AddTreeNode(_intermediateLoadset.HullGirderStress.Material_Factor_kHG, "1-6-2/1.1.1", "");
                _intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_WL_P
                    .AddTreeNode(_intermediateLoadset.HullGirderStress.Vertical_MomentOfInertia, "1-6-2/1.1.1", "");
                _intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_WL_P
                    .AddTreeNode(_intermediateLoadset.HullGirderStress.NeutralAxis_Height, "1-6-2/1.1.1", "");
                // Swl from the same load condition takes the place that Fdy has in the H_P node.
                _intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_WL_P
                    .AddTreeNode(hgloads.MaximumBendingMoments[loadSet.LoadCondition.Value].Swl, "1-4-4/2.2.2", "");

                if (loadSet.LoadType != LoadType.FullLoad)
                {
                    _intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_WL_P
                        .AddTreeNode(vertWaveBendingMoment, "1-6-2/1.1.1", "");
                    _intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_WL_P
                        .AddTreeNode(_intermediateLoadset.HullGirderStress.MaximumBendingMoments_HSQLS, "1-6-2/1.1.1", "");
                }

                // M_P is filled last, after H_P and WL_P have their children, and lists those two
                // nodes as its inputs.
                if (_intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_M_P.Children !=
                    null)
                    _intermediateLoadset.HullGirderStress
                        .Basic_sigma_HG_AllowableBendingStress_MRad_M_P
                        .Children.Clear();

                _intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_M_P
                    .AddTreeNode(_intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_H_P, "1-6-2/1.1.1", "");
                _intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_M_P
                    .AddTreeNode(_intermediateLoadset.HullGirderStress.Basic_sigma_HG_AllowableBendingStress_MRad_WL_P, "1-6-2/1.1.1", "");
            }
            catch (Exception ex)
            {
                // Logged under RuleCalculation with high priority and not rethrown, so processing
                // continues with whatever nodes were attached before the failure.
                ExceptionManager.CaptureException("EPP - sigmahg tree nodes formation error", ex,
                    EnumCategory.RuleCalculation, EnumPriority.High);
            }
        }

        #endregion
    }
}
