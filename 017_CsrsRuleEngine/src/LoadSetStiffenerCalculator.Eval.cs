/*
 * Builds calculation-trace trees for hull girder stress results of a load set by recording value
 * nodes, each with a rule clause label, under parent nodes taken from the intermediate load set.
 * sigmaHgTreeCreation first calls InstanceHolder1383.Run. It then builds two wave bending moment
 * nodes, fills the children of two result nodes, and links both into a third collection.
 * MwhForSigmaHgTreeCreation fills the inputs of the node that sigmaHgTreeCreation records at
 * 1-4-4/3.3.1, but only when Composite.IntermediateCalc is set. Both methods catch every
 * exception, log it and return, so entries recorded before a failure stay in place.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Singletons;
using System;

namespace Csrs.RuleEngine
{ 
    public partial class LoadSetStiffenerCalculator : ADataModelRuleCalculator, ILoadSetCalculator
    {
        /// <summary>
        /// mwv,mwh,sigma hg,shear force Fs
        /// </summary>
        /// <param name="_intermediateLoadset"></param>
        /// <param name="loadSet"></param>
        /// <param name="hgloads"></param>
        private void sigmaHgTreeCreation(IntermediateLoadSet _intermediateLoadset, LoadSet loadSet, HullGirderLoads hgloads)
        {
            // Any exception, including an out-of-range index into the collection returned by
            // InstanceHolder0152.Get(hgloads), is logged and swallowed. The caller gets no signal
            // that the tree is incomplete.
            try
            {
                // Runs before any node is read from the intermediate load set, so the values
                // formatted below are read after this call.
                InstanceHolder1383.Run(this, _intermediateLoadset, loadSet);

                // Creates a new node whose value is the current number read from
                // SingletonHolder129. The same value is shown under the label "Vertical wave
                // bending moment, Mwv-LC" in kNm.
                DataAttribute<double> firstMwvLCNode = SharedHolder031.Format(InstanceHolder0205.ReadValue(SingletonHolder129.Get(SingletonHolder0484.Get(_intermediateLoadset))), "Vertical wave bending moment, Mwv-LC", "kNm");
                SingletonHolder1075.Record(firstMwvLCNode, SingletonHolder075.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-4-4/Symbols", "");
                SingletonHolder1075.Record(firstMwvLCNode, ClauseReference352.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-4-4/3.5.2", "");
                // The sign of the value under ClauseReference352 picks which entry of the hull
                // girder loads is recorded. For example, 0 or 12.5 takes the MhAccessor entry,
                // while -12.5 takes the SharedValueHolder132 entry.
                if (InstanceHolder0205.ReadValue(ClauseReference352.Get(SingletonHolder0484.Get(_intermediateLoadset))) >= 0d)
                    SingletonHolder1075.Record(firstMwvLCNode, MhAccessor.Get(InstanceHolder0152.Get(hgloads)[InstanceHolder1184.Get(InstanceHolder0926.Get(loadSet))]), "1-4-4/3.1.1", "");
                else
                    SingletonHolder1075.Record(firstMwvLCNode, SharedValueHolder132.Get(InstanceHolder0152.Get(hgloads)[InstanceHolder1184.Get(InstanceHolder0926.Get(loadSet))]), "1-4-4/3.1.1", "");

                // Sentinel103's inputs are appended without clearing first, so each call adds
                // these three entries again.
                SingletonHolder1075.Record(Sentinel103.Get(SingletonHolder0484.Get(_intermediateLoadset)), SingletonHolder075.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-4-4/Symbols", "");
                SingletonHolder1075.Record(Sentinel103.Get(SingletonHolder0484.Get(_intermediateLoadset)), Dusk.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-4-4/3.5.4", "");
                SingletonHolder1075.Record(Sentinel103.Get(SingletonHolder0484.Get(_intermediateLoadset)), ClauseReference331.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-4-4/3.3.1", "");

                // Clearing first means earlier contents of this collection do not remain alongside
                // the entries recorded below. A null collection is left as it is.
                if (SingletonHolder083.Get(InstanceHolder093.Get(SingletonHolder0484.Get(_intermediateLoadset))) != null)
                {
                    SingletonHolder083.Get(InstanceHolder093.Get(SingletonHolder0484.Get(_intermediateLoadset))).Clear();
                }
                SingletonHolder1075.Record(InstanceHolder093.Get(SingletonHolder0484.Get(_intermediateLoadset)), Zinc.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-6-2/1.1.1", "");
                SingletonHolder1075.Record(InstanceHolder093.Get(SingletonHolder0484.Get(_intermediateLoadset)), StaticHolder015.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-6-2/1.1.1", "");
                SingletonHolder1075.Record(InstanceHolder093.Get(SingletonHolder0484.Get(_intermediateLoadset)), InstanceHolder0485.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-6-2/1.1.1", "");
                // The hull girder entry is picked by the load set's index, as in the Mwv-LC branch
                // above. This parent takes it through SingletonHolder0072.
                SingletonHolder1075.Record(InstanceHolder093.Get(SingletonHolder0484.Get(_intermediateLoadset)), SingletonHolder0072.Get(InstanceHolder0152.Get(hgloads)[InstanceHolder1184.Get(InstanceHolder0926.Get(loadSet))]), "1-4-4/2.2.2", "");
                // With LoadType.None, this parent gets only the four entries above. The Mwv-LC
                // node and Sentinel103 are left out.
                if (SingletonHolder1232.Get(loadSet) != LoadType.None)
                {
                    SingletonHolder1075.Record(InstanceHolder093.Get(SingletonHolder0484.Get(_intermediateLoadset)), firstMwvLCNode, "1-6-2/1.1.1", "");
                    SingletonHolder1075.Record(InstanceHolder093.Get(SingletonHolder0484.Get(_intermediateLoadset)), Sentinel103.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-6-2/1.1.1", "");
                }

                // A second node is formatted with the same value and the same three inputs rather
                // than reusing the first. Each result parent therefore holds its own Mwv-LC
                // instance.
                DataAttribute<double> secondMwvLCNode = SharedHolder031.Format(InstanceHolder0205.ReadValue(SingletonHolder129.Get(SingletonHolder0484.Get(_intermediateLoadset))), "Vertical wave bending moment, Mwv-LC", "kNm");
                SingletonHolder1075.Record(secondMwvLCNode, SingletonHolder075.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-4-4/Symbols", "");
                SingletonHolder1075.Record(secondMwvLCNode, ClauseReference352.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-4-4/3.5.2", "");
                // Same sign rule as for the first node: a value of zero or more selects
                // MhAccessor, and a negative value selects SharedValueHolder132.
                if (InstanceHolder0205.ReadValue(ClauseReference352.Get(SingletonHolder0484.Get(_intermediateLoadset))) >= 0d)
                    SingletonHolder1075.Record(secondMwvLCNode, MhAccessor.Get(InstanceHolder0152.Get(hgloads)[InstanceHolder1184.Get(InstanceHolder0926.Get(loadSet))]), "1-4-4/3.1.1", "");
                else
                    SingletonHolder1075.Record(secondMwvLCNode, SharedValueHolder132.Get(InstanceHolder0152.Get(hgloads)[InstanceHolder1184.Get(InstanceHolder0926.Get(loadSet))]), "1-4-4/3.1.1", "");

                // Mirrors the first parent's steps, using the same three shared inputs and the
                // same LoadType.None rule.
                if (SingletonHolder083.Get(StaticHolder109.Get(SingletonHolder0484.Get(_intermediateLoadset))) != null)
                {
                    SingletonHolder083.Get(StaticHolder109.Get(SingletonHolder0484.Get(_intermediateLoadset))).Clear();
                }
                SingletonHolder1075.Record(StaticHolder109.Get(SingletonHolder0484.Get(_intermediateLoadset)), Zinc.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-6-2/1.1.1", "");
                SingletonHolder1075.Record(StaticHolder109.Get(SingletonHolder0484.Get(_intermediateLoadset)), StaticHolder015.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-6-2/1.1.1", "");
                SingletonHolder1075.Record(StaticHolder109.Get(SingletonHolder0484.Get(_intermediateLoadset)), InstanceHolder0485.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-6-2/1.1.1", "");
                // Differs from the first parent only here, where the hull girder entry comes
                // through InstanceHolder1413 instead of SingletonHolder0072.
                SingletonHolder1075.Record(StaticHolder109.Get(SingletonHolder0484.Get(_intermediateLoadset)), InstanceHolder1413.Get(InstanceHolder0152.Get(hgloads)[InstanceHolder1184.Get(InstanceHolder0926.Get(loadSet))]), "1-4-4/2.2.2", "");
                if (SingletonHolder1232.Get(loadSet) != LoadType.None)
                {
                    SingletonHolder1075.Record(StaticHolder109.Get(SingletonHolder0484.Get(_intermediateLoadset)), secondMwvLCNode, "1-6-2/1.1.1", "");
                    SingletonHolder1075.Record(StaticHolder109.Get(SingletonHolder0484.Get(_intermediateLoadset)), Sentinel103.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-6-2/1.1.1", "");
                }

                // Recorded last so that both result nodes are fully filled before they become
                // children here. After the clear, this collection holds just the two result nodes.
                if (SingletonHolder083.Get(ThirdResultCollectionSelector.Get(SingletonHolder0484.Get(_intermediateLoadset))) != null)
                {
                    SingletonHolder083.Get(ThirdResultCollectionSelector.Get(SingletonHolder0484.Get(_intermediateLoadset))).Clear();
                }
                SingletonHolder1075.Record(ThirdResultCollectionSelector.Get(SingletonHolder0484.Get(_intermediateLoadset)), InstanceHolder093.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-4-7/Table 1", "");
                SingletonHolder1075.Record(ThirdResultCollectionSelector.Get(SingletonHolder0484.Get(_intermediateLoadset)), StaticHolder109.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-6-2/1.1.1", "");
            }
            catch (Exception ex)
            {
                // The error is logged with high priority, but no value is returned or rethrown.
                SingletonHolder0675.Log("EPP - sigmahg tree nodes formation error", ex, EnumCategory.Error, EnumPriority.High);
            }
        }


        /// <summary>
        /// Mwh for sigmaHg
        /// </summary>
        /// <param name="_intermediateLoadset"></param>
        /// <param name="loadSet"></param>
        private void MwhForSigmaHgTreeCreation(IntermediateLoadSet _intermediateLoadset, LoadSet loadSet)
        {
            // A failure in any step below is logged and the method returns, keeping whatever
            // entries were recorded up to that point.
            try
            {
                // The model is fetched even when the flag below is false. In that case it goes
                // unused and the method records nothing.
                PrincipleParticularsModel ppModel = ContextProvider.GetModel();
                if (Composite.IntermediateCalc)
                {
                    // Fixed at 0.9 and wrapped in a new node each call, so it is shown in the
                    // trace as a dimensionless coefficient.
                    double fnlh = 0.9;
                    // The node's entries are reset before its seven inputs are recorded, so a
                    // repeat call leaves one set of them.
                    if (SingletonHolder083.Get(ClauseReference331.Get(SingletonHolder0484.Get(_intermediateLoadset))) != null)
                    {
                        SingletonHolder083.Get(ClauseReference331.Get(SingletonHolder0484.Get(_intermediateLoadset))).Clear();
                    }
                    SingletonHolder1075.Record(ClauseReference331.Get(SingletonHolder0484.Get(_intermediateLoadset)), SharedHolder031.Format(fnlh, "Coefficient, fnl_h", "-"), "1-4-4/3.3.1", "");
                    // The node under SingletonHolder1073 is recorded as a child here and then has
                    // its own children rebuilt just below. Its contents therefore depend on this
                    // same call.
                    SingletonHolder1075.Record(ClauseReference331.Get(SingletonHolder0484.Get(_intermediateLoadset)), SingletonHolder1024.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-4-4/3.1.1", "");
                    SingletonHolder1075.Record(ClauseReference331.Get(SingletonHolder0484.Get(_intermediateLoadset)), InstanceHolder0812.Get(ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(ClauseReference331.Get(SingletonHolder0484.Get(_intermediateLoadset)), SingletonHolder1073.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-4-4/3.1.1", "");
                    SingletonHolder1075.Record(ClauseReference331.Get(SingletonHolder0484.Get(_intermediateLoadset)), SingletonHolder0294.Get(SingletonHolder0484.Get(_intermediateLoadset)), "1-4-4/Symbols", "");
                    SingletonHolder1075.Record(ClauseReference331.Get(SingletonHolder0484.Get(_intermediateLoadset)), InstanceHolder0444.Get(loadSet), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(ClauseReference331.Get(SingletonHolder0484.Get(_intermediateLoadset)), InstanceHolder070.Get(ppModel), "1-1-4/Table 2", "");

                    if (SingletonHolder083.Get(SingletonHolder1073.Get(SingletonHolder0484.Get(_intermediateLoadset))) != null)
                    {
                        SingletonHolder083.Get(SingletonHolder1073.Get(SingletonHolder0484.Get(_intermediateLoadset))).Clear();
                    }
                    // The x-coordinate is read through a chain starting from this calculator
                    // rather than from the load set. It becomes a fresh node in metres.
                    SingletonHolder1075.Record(SingletonHolder1073.Get(SingletonHolder0484.Get(_intermediateLoadset)), SharedHolder031.Format(InstanceHolder0205.ReadValue(InstanceHolder1296.Get(InstanceHolder0443.Get(StaticHolder0182.Get(this)))), "x-coordinate of calculation point with respect to coordinate system", "m"), "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(SingletonHolder1073.Get(SingletonHolder0484.Get(_intermediateLoadset)), InstanceHolder0812.Get(ppModel), "1-1-4/Table 2", "");

                    // Unlike the clears above, this collection is only filled when it is null. A
                    // non-null collection is kept as it is, and nothing is added to it.
                    if (SingletonHolder083.Get(SingletonHolder0294.Get(SingletonHolder0484.Get(_intermediateLoadset))) == null)
                    {
                        SingletonHolder1075.Record(SingletonHolder0294.Get(SingletonHolder0484.Get(_intermediateLoadset)), InstanceHolder0812.Get(ppModel), "1-1-4/Table 2", "");
                    }
                }
            }
            catch (Exception ex)
            {
                // The message differs from the one in sigmaHgTreeCreation, so the two failure
                // sources can be told apart in the log.
                SingletonHolder0675.Log("EPP Mwh for sigma hg tree formation error", ex, EnumCategory.Error, EnumPriority.High);
            }
        }

    }
}
