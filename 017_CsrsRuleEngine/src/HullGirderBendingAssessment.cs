/*
 * Runs the hull girder longitudinal strength checks for one section, identified by the public
 * m_sectionID. CalculateXLRatio stores the section's position ratio in m_xlRatio, and most other
 * methods read it: to pick or bracket the bending moment outputs, to bound the range for required
 * inertia and section modulus, and to pass to the permissible stress calls. GetDesignBendingMoment
 * fills hullGirderBM with one TotalBMItem per design load scenario and, when
 * Composite.IntermediateCalc is on, builds the still water and vertical wave explanation trees.
 * CalculateZhts then reads those items by scenario to stack high tensile steel rows for deck or
 * bottom, with CalculateVerticalExtent_Zhts giving each row's extent. The required call order is
 * therefore: set m_sectionID, then CalculateXLRatio, then GetDesignBendingMoment, then
 * CalculateZhts.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.DataModelModule;
using Csrs.NonRuleCalculationsModule;
using Singletons;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Class for the Hull Girder longitudinal strength and bending material assesment,
    /// calculation of  bending stress, permissible stress, and related calculations.
    /// </summary>
    public partial class HullGirderBendingAssessment
    {
        private INonRuleManager m_nonRuleManager;
        /// <summary>
        /// Holds the bending moment values derived for this section when no output sits exactly at
        /// m_xlRatio. GetDesignBendingMoment fills it first and reads it back for every scenario
        /// item. It is an instance field, so it carries over between calls on the same object.
        /// </summary>
        private BendingMomentInfo m_bendingMoment;
        /// <summary>
        /// Stays 0.0 until CalculateXLRatio runs. Calling the dependent methods earlier gives
        /// results for position 0.0; CalculateIyR, for example, then returns 0 because 0.0 is below
        /// 0.3.
        /// </summary>
        private double m_xlRatio;
        /// <summary>
        /// Set by the caller. CalculateXLRatio, both tree builders and CalculateZhts load the
        /// section through this id, while GetDesignBendingMoment loads it from its own sectionID
        /// argument, so both must name the same section for the trees to match the numbers.
        /// </summary>
        public int m_sectionID;

        /// <summary>
        /// Non rule manager.
        /// </summary>
        public INonRuleManager NonRuleManager;

        /// <summary>
        /// Constructor.
        /// </summary>
        public HullGirderBendingAssessment()
        { 
            // Each assessment object gets its own NonRuleManager and BendingMomentInfo.
            // m_bendingMoment starts empty and is only filled inside GetDesignBendingMoment.
            m_nonRuleManager=new NonRuleManager();
            m_bendingMoment = new BendingMomentInfo();
        }

        /// <summary>
        /// Calculates the Longitudinal Position Ratio U.S.
        /// </summary>
        public void CalculateXLRatio()
        {
            // m_sectionID must already be set. The value SharedHolder073 returns for the section
            // is unwrapped through InstanceHolder0205.ReadValue and becomes the ratio that every
            // later lookup compares against.
            SectionModel section = StaticHolder1022.Invoke(m_sectionID);
            m_xlRatio = InstanceHolder0205.ReadValue(SharedHolder073.Invoke(section));
        }
        /// <summary>
        /// Retrieves the Design Bending Moment .
        /// </summary>
        /// <param name="hullGirderBM"></param>
        /// <param name="sectionID"></param>
        public void GetDesignBendingMoment(HullGirderBM hullGirderBM,int sectionID)
        {            
            // Fills hullGirderBM with one item per design load scenario. Values come from a stored
            // output at exactly m_xlRatio when one exists; otherwise they come from
            // m_bendingMoment and the two outputs that bracket m_xlRatio. These two root nodes are
            // handed to hullGirderBM before the try block, so they are set even if the calculation
            // below fails.
            SharedValueHolder108.Invoke(hullGirderBM, StaticHolder16.Invoke("Permissible vertical still water bending moment, Msw", "", ""));
            VerticalWaveRootAccessor.Invoke(hullGirderBM, StaticHolder16.Invoke("Vertical wave bending moment, Mwv", "", ""));
            // Fixed for every scenario and passed unchanged to Holder073.
            AssessmentType assessmentType = AssessmentType.CSRBC;
            PrincipleParticularsModel ppModel = ContextProvider.Invoke();
            // bmHigh and bmLow start as fresh outputs rather than null. When an exact match exists
            // they keep these initial objects and are still passed to StillWaterTreeCreation,
            // which reads them only when no exact match was found.
            TotalBMOutput bmHigh = SelfHolder035.Invoke();
            TotalBMOutput bmLow = SelfHolder035.Invoke();
            BendingMomentModel bendingMomentModel = BendingMomentModelProvider.Invoke();
            // Loaded from the sectionID argument, not from m_sectionID.
            SectionModel section = StaticHolder1022.Invoke(sectionID);
            try
            {
                // If the selector returns null for the model's data and input type, nothing is
                // added to hullGirderBM and nothing is logged.
                if (TotalBMOutputSelector.Invoke(InstanceHolder28.Invoke(bendingMomentModel), StaticHolder24.Invoke(bendingMomentModel)) != null)
                {
                    //Get user defined output(bending moment ) based on its value for U.S.
                    TotalBMOutput defaultOutput = TotalBMOutputSelector.Invoke(InstanceHolder28.Invoke(bendingMomentModel), StaticHolder24.Invoke(bendingMomentModel)).SingleOrDefault(_p => InstanceHolder0205.ReadValue(StaticHolder111.Invoke(_p)) == m_xlRatio);

                    // defaultOutput is the single output whose position equals m_xlRatio exactly.
                    // Because this is a double comparison, 0.5 matches only 0.5 and not 0.5000001.
                    // SingleOrDefault throws if two outputs share that position; the outer catch
                    // logs the exception and no scenario is filled.
                    if (defaultOutput == null)
                    {
                        // bmHigh is the nearest output strictly above m_xlRatio. For outputs at
                        // 0.4, 0.5 and 0.6 with m_xlRatio 0.55, bmHigh is the 0.6 output.
                        bmHigh = TotalBMOutputSelector.Invoke(InstanceHolder28.Invoke(bendingMomentModel), StaticHolder24.Invoke(bendingMomentModel)).Where(_bmTotal => InstanceHolder0205.ReadValue(StaticHolder111.Invoke(_bmTotal)) > m_xlRatio).OrderBy(_bmTotal => InstanceHolder0205.ReadValue(StaticHolder111.Invoke(_bmTotal))).FirstOrDefault();
                        // bmLow is the nearest output strictly below, which is 0.5 in the same
                        // example. With m_xlRatio 0.7, bmHigh comes back null and every scenario
                        // later takes the all-zero permissible branch.
                        bmLow = TotalBMOutputSelector.Invoke(InstanceHolder28.Invoke(bendingMomentModel), StaticHolder24.Invoke(bendingMomentModel)).Where(_bmTotal => InstanceHolder0205.ReadValue(StaticHolder111.Invoke(_bmTotal)) < m_xlRatio).OrderByDescending(_bmTotal => InstanceHolder0205.ReadValue(StaticHolder111.Invoke(_bmTotal))).FirstOrDefault();

                        // Both calls get the same section value (SingletonHolder0463) and
                        // principal particulars value (InstanceHolder0812) and fill
                        // m_bendingMoment. This must come before the scenario loop because
                        // Holder073 and the per-item copies read m_bendingMoment.
                        Holder069.Invoke(m_bendingMoment, InstanceHolder0205.ReadValue(SingletonHolder0463.Invoke(section)), InstanceHolder0205.ReadValue(InstanceHolder0812.Invoke(ppModel)));
                        BendingMomentPositionSetter.Invoke(m_bendingMoment, InstanceHolder0205.ReadValue(SingletonHolder0463.Invoke(section)), InstanceHolder0205.ReadValue(InstanceHolder0812.Invoke(ppModel)));
                        // Copies three m_bendingMoment values into fields of bendingMomentModel,
                        // and SelfHolder070 passes a fourth. The tree builders later hang
                        // InstanceHolder1337, InstanceHolder0587 and SingletonHolder0765 of this
                        // model under the items.
                        SingletonHolder1034.Assign(InstanceHolder1337.Invoke(bendingMomentModel), InstanceHolder0205.ReadValue(SelfHolder094.Invoke(m_bendingMoment)));
                        SingletonHolder1034.Assign(InstanceHolder0587.Invoke(bendingMomentModel), InstanceHolder0205.ReadValue(InstanceHolder1005.Invoke(m_bendingMoment)));
                        SingletonHolder1034.Assign(SingletonHolder0765.Invoke(bendingMomentModel), InstanceHolder0205.ReadValue(Kindle.Invoke(m_bendingMoment)));
                        SelfHolder070.Invoke(bendingMomentModel, SharedHolder137.Invoke(m_bendingMoment));
                        // These two hullGirderBM fields are what the tree builders record as
                        // sources whenever designBendingMoment is null.
                        SingletonHolder1034.Assign(InstanceHolder1415.Invoke(hullGirderBM), InstanceHolder0205.ReadValue(SingletonHolder0524.Invoke(m_bendingMoment)));
                        SingletonHolder1034.Assign(StaticHolder30.Invoke(hullGirderBM), InstanceHolder0205.ReadValue(StaticHolder1393.Invoke(m_bendingMoment)));
                    }
                    // Declared outside the loop. Only the two seagoing scenarios assign them and
                    // the all-zero branch resets them, so a flooding or harbour iteration that
                    // comes after a seagoing one passes the seagoing values to Holder073. The
                    // order GetDesignLoadScenarios returns therefore matters.
                    double permissibleSW = 0.0;
                    double permissibleVW = 0.0;
                    // Each scenario yields exactly one item, added after the inner try whatever
                    // happens inside it.
                    foreach (EnumDesignLoadScenario scenario in GetDesignLoadScenarios())
                    {
                        // This initial item is replaced through Holder073's out parameter in the
                        // no-match branch. If an exception is thrown before that call, this
                        // initial item is the one added to hullGirderBM.
                        TotalBMItem hullGirderItem = Slot1.Invoke();
                        try
                        {
                            // Exact-match branch: every field is copied from the same-scenario
                            // item of defaultOutput, reached through SingletonHolder0392 and then
                            // InstanceHolder0095 keyed by scenario.
                            if (defaultOutput != null)
                            {
                                // SingletonHolder0072 takes the source's Holder125 value and
                                // InstanceHolder1413 takes its SingletonHolder0725 value. The
                                // remaining fields copy like to like, and the no-match branch uses
                                // the same mapping, so both branches leave the item in one layout.
                                SingletonHolder1034.Assign(SingletonHolder0072.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(Holder125.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(defaultOutput), scenario))));
                                SingletonHolder1034.Assign(InstanceHolder1413.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(SingletonHolder0725.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(defaultOutput), scenario))));
                                SingletonHolder1034.Assign(MhAccessor.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(MhAccessor.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(defaultOutput), scenario))));
                                SingletonHolder1034.Assign(SharedValueHolder132.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(SharedValueHolder132.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(defaultOutput), scenario))));
                                // The two sums read fields assigned just above, so they must stay
                                // after those copies. InstanceHolder0403 adds the field the still
                                // water tree labels hogging to MhAccessor, and Sentinel058 adds
                                // the sagging field to SharedValueHolder132; for example 1,200,000
                                // plus 800,000 gives 2,000,000.
                                SingletonHolder1034.Assign(InstanceHolder0403.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(hullGirderItem)) + InstanceHolder0205.ReadValue(MhAccessor.Invoke(hullGirderItem)));
                                SingletonHolder1034.Assign(Sentinel058.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(hullGirderItem)) + InstanceHolder0205.ReadValue(SharedValueHolder132.Invoke(hullGirderItem)));
                                SingletonHolder1034.Assign(SharedValueHolder028.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(SharedValueHolder028.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(defaultOutput), scenario))));
                                SingletonHolder1034.Assign(SharedValueHolder042.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(SharedValueHolder042.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(defaultOutput), scenario))));
                                SingletonHolder1034.Assign(Sentinel013.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(Sentinel013.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(defaultOutput), scenario))));
                                SingletonHolder1034.Assign(TotalBMItemAccessor.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(TotalBMItemAccessor.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(defaultOutput), scenario))));
                            }
                            else
                            {
                                // A new PermissibleBM per scenario, seeded with two section
                                // values, is handed to Holder073 below.
                                PermissibleBM permissibleBM = SingletonHolder0842.Invoke();
                                SingletonHolder133.Invoke(Holder128.Invoke(permissibleBM), StaticHolder0462.Invoke(SingletonHolder023.Invoke(section)));
                                SingletonHolder133.Invoke(Nuthatch.Invoke(permissibleBM), DoubleConverter.Invoke(InstanceHolder1305.Invoke(section)).Value);
                                // Both bracketing outputs and their per-scenario collections must
                                // exist. Otherwise, for example at a section beyond the last
                                // output, all six permissible fields and the carried values are
                                // zero.
                                if (bmHigh != null && bmLow != null && SingletonHolder0392.Invoke(bmHigh) != null && SingletonHolder0392.Invoke(bmLow) != null)
                                {
                                    // Each call passes bmLow's position, bmHigh's position,
                                    // bmLow's value, bmHigh's value and m_xlRatio. With bmLow at
                                    // 0.5, bmHigh at 0.6 and m_xlRatio 0.55, the arguments are
                                    // (0.5, 0.6, low value, high value, 0.55). The first call uses
                                    // the SingletonHolder0072 field and the second the
                                    // InstanceHolder1413 field, and the results also feed
                                    // permissibleSW and permissibleVW.
                                    if (scenario == EnumDesignLoadScenario.SeagoingAtgea || scenario == EnumDesignLoadScenario.SeagoingNear_permit_BM)
                                    {
                                        SingletonHolder1034.Assign(StaticHolder1412.Invoke(permissibleBM), permissibleSW = Yellowhammer.Invoke(InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmLow)), InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmHigh)), InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmLow), scenario))), InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmHigh), scenario))), m_xlRatio));
                                        SingletonHolder1034.Assign(StaticHolder1103.Invoke(permissibleBM), permissibleVW = Yellowhammer.Invoke(InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmLow)), InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmHigh)), InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmLow), scenario))), InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmHigh), scenario))), m_xlRatio));
                                    }
                                    // Flooding fills its own pair of fields from the flooding
                                    // entries of both outputs and leaves permissibleSW and
                                    // permissibleVW as they were.
                                    if (scenario == EnumDesignLoadScenario.FloodingAtSea)
                                    {
                                        SingletonHolder1034.Assign(StaticHolder004.Invoke(permissibleBM), Yellowhammer.Invoke(InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmLow)), InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmHigh)), InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmLow), scenario))), InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmHigh), scenario))), m_xlRatio));
                                        SingletonHolder1034.Assign(Bramble.Invoke(permissibleBM), Yellowhammer.Invoke(InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmLow)), InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmHigh)), InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmLow), scenario))), InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmHigh), scenario))), m_xlRatio));
                                    }
                                    // Harbour and testing fills the third pair in the same way.
                                    // Any other scenario leaves all six fields as
                                    // SingletonHolder0842 created them.
                                    if (scenario == EnumDesignLoadScenario.HarborAndTesting)
                                    {
                                        SingletonHolder1034.Assign(StaticHolder143.Invoke(permissibleBM), Yellowhammer.Invoke(InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmLow)), InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmHigh)), InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmLow), scenario))), InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmHigh), scenario))), m_xlRatio));
                                        SingletonHolder1034.Assign(StaticHolder012.Invoke(permissibleBM), Yellowhammer.Invoke(InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmLow)), InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmHigh)), InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmLow), scenario))), InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmHigh), scenario))), m_xlRatio));
                                    }
                                }
                                else
                                {
                                    // Resets the carried values as well, so later scenarios in
                                    // this call do not reuse an earlier seagoing result.
                                    permissibleSW = 0.0;
                                    permissibleVW = 0.0;
                                    SingletonHolder1034.Assign(StaticHolder1412.Invoke(permissibleBM), 0.0);
                                    SingletonHolder1034.Assign(StaticHolder1103.Invoke(permissibleBM), 0.0);
                                    SingletonHolder1034.Assign(StaticHolder004.Invoke(permissibleBM), 0.0);
                                    SingletonHolder1034.Assign(Bramble.Invoke(permissibleBM), 0.0);
                                    SingletonHolder1034.Assign(StaticHolder143.Invoke(permissibleBM), 0.0);
                                    SingletonHolder1034.Assign(StaticHolder012.Invoke(permissibleBM), 0.0);
                                }
                                // Holder073 receives m_bendingMoment, false, 0.0, the scenario,
                                // this scenario's PermissibleBM, the assessment type and the
                                // carried permissible values, and returns the item through out.
                                Holder073.Invoke(m_bendingMoment, false, 0.0, scenario, permissibleBM, assessmentType, permissibleSW, permissibleVW, out hullGirderItem);
                                // Moves the item's Holder125 and SingletonHolder0725 results into
                                // the same fields the exact-match branch fills.
                                SingletonHolder1034.Assign(SingletonHolder0072.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(Holder125.Invoke(hullGirderItem)));
                                SingletonHolder1034.Assign(InstanceHolder1413.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(SingletonHolder0725.Invoke(hullGirderItem)));
                                SingletonHolder1034.Assign(MhAccessor.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(MhAccessor.Invoke(hullGirderItem)));
                                SingletonHolder1034.Assign(SharedValueHolder132.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(SharedValueHolder132.Invoke(hullGirderItem)));
                                // The same two sums as in the exact-match branch, computed after
                                // the fields they read are set.
                                SingletonHolder1034.Assign(InstanceHolder0403.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(hullGirderItem)) + InstanceHolder0205.ReadValue(MhAccessor.Invoke(hullGirderItem)));
                                SingletonHolder1034.Assign(Sentinel058.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(hullGirderItem)) + InstanceHolder0205.ReadValue(SharedValueHolder132.Invoke(hullGirderItem)));
                                // The last four fields come from m_bendingMoment after Holder073
                                // has run for this scenario.
                                SingletonHolder1034.Assign(SharedValueHolder028.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(Holder027.Invoke(m_bendingMoment)));
                                SingletonHolder1034.Assign(SharedValueHolder042.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(SingletonHolder0233.Invoke(m_bendingMoment)));
                                SingletonHolder1034.Assign(Sentinel013.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(SingletonHolder0182.Invoke(m_bendingMoment)));
                                SingletonHolder1034.Assign(TotalBMItemAccessor.Invoke(hullGirderItem), InstanceHolder0205.ReadValue(InstanceHolder0603.Invoke(m_bendingMoment)));
                            }
                        }
                        catch (Exception ex)
                        {
                            // Logs the message and stack trace, then continues. A scenario that
                            // fails still gets an entry, and the remaining scenarios are still
                            // computed.
                            SingletonHolder092.Write(string.Format("Exception: {0} \r\n StackTrace: {1} ", ex.Message, ex.StackTrace), EnumCategory.Error, EnumPriority.High);
                        }
                        // Keyed by scenario. Both tree builders and CalculateZhts read back by
                        // this key, so the entry must exist before they run.
                        TotalBMItemLookup.Invoke(hullGirderBM).Add(scenario, hullGirderItem);
                        // Trees are built only when Composite.IntermediateCalc is set, and never
                        // for SeagoingNear_permit_BM. Both builders read the entry added just
                        // above.
                        if (Composite.IntermediateCalc && scenario != EnumDesignLoadScenario.SeagoingNear_permit_BM)
                        {
                            StillWaterTreeCreation(scenario, bendingMomentModel, hullGirderBM, defaultOutput, bmHigh, bmLow);
                            VerticalWaveTreeCreation(scenario, bendingMomentModel, hullGirderBM, defaultOutput);
                        }
                    }
                }
            }
            catch(Exception ex)
            {
                // Scenarios added before the failure stay in hullGirderBM.
                SingletonHolder0675.Invoke("Hull Girder Bending Assessment Calculation Failed", ex, EnumCategory.Error, EnumPriority.High);
            }
            
        }
        /// <summary>
        /// Generation of Still Water Tree Structure
        /// </summary>
        /// <param name="loadScenario"></param>
        /// <param name="currentBendingMomentModel"></param>
        /// <param name="hullGirderBM"></param>
        /// <param name="designBendingMoment"></param>
        /// <param name="bmHigh"></param>
        /// <param name="bmLow"></param>
        private void StillWaterTreeCreation(EnumDesignLoadScenario loadScenario, BendingMomentModel currentBendingMomentModel, HullGirderBM hullGirderBM, TotalBMOutput designBendingMoment, TotalBMOutput bmHigh, TotalBMOutput bmLow)
        {
            // Builds the still water explanation for one scenario from the item
            // GetDesignBendingMoment stored under that key. When no exact output existed, the tree
            // also shows how values were derived from bmLow and bmHigh. Every step is inside one
            // try, so a failure logs and leaves whatever nodes were already attached.
            try
            {
                PrincipleParticularsModel _ppModel = ContextProvider.Invoke();
                SectionModel section = StaticHolder1022.Invoke(m_sectionID);
                // Both texts are looked up by the scenario's enum name. For FloodingAtSea the keys
                // are FloodingAtSea and FloodingAtSeaMsw, and the hog and sag symbols below use
                // the suffixes MswHog and MswSag.
                string conditionName = SelfHolder082.Invoke("Csrs.Resources.Enumerations", loadScenario.ToString(), true);
                string symbolName = SelfHolder082.Invoke("Csrs.Resources.RuleSymbols", loadScenario.ToString() + "Msw", false);
                TreeComponent mswLRoot = StaticHolder16.Invoke("Permissible vertical still water bending moment in " + conditionName + " condition, " + symbolName, "", "");
                // Relabels the item's hogging and sagging fields with their symbols, then hangs
                // both under the new root.
                InstanceHolder1186.SetDescription(SingletonHolder0072.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), "Permissible bending moment in Hogging conditions, " + SelfHolder082.Invoke("Csrs.Resources.RuleSymbols", loadScenario.ToString() + "MswHog", false));
                InstanceHolder1186.SetDescription(InstanceHolder1413.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), "Permissible bending moment in Sagging conditions, " + SelfHolder082.Invoke("Csrs.Resources.RuleSymbols", loadScenario.ToString() + "MswSag", false));
                SingletonHolder1075.Record(mswLRoot, SingletonHolder0072.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), "1-4-4/2.2.2", "");
                SingletonHolder1075.Record(mswLRoot, InstanceHolder1413.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), "1-4-4/2.2.2", "");
                // Hazel gives the field's current description and the symbol is appended to it.
                // Each field is then attached beneath the matching hogging or sagging field.
                InstanceHolder1186.SetDescription(SharedValueHolder028.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), Hazel.Invoke(SharedValueHolder028.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario])) + ", " + SelfHolder082.Invoke("Csrs.Resources.RuleSymbols", loadScenario.ToString() + "MswHogMin", false));
                InstanceHolder1186.SetDescription(SharedValueHolder042.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), Hazel.Invoke(SharedValueHolder042.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario])) + ", " + SelfHolder082.Invoke("Csrs.Resources.RuleSymbols", loadScenario.ToString() + "MswSagMin", false));
                SingletonHolder1075.Record(SingletonHolder0072.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), SharedValueHolder028.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), "1-4-4/2.2.2", "");
                SingletonHolder1075.Record(InstanceHolder1413.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), SharedValueHolder042.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), "1-4-4/2.2.2", "");

                // Both start at 0.0. Only the no-match branch assigns them values and attaches
                // them; with an exact match they keep 0.0 and the base description.
                DataAttribute<double> g = SharedHolder031.Format(0.0, "User defined still water bending moment", "kNm");
                DataAttribute<double> l = SharedHolder031.Format(0.0, "User defined still water bending moment", "kNm");
                // A null designBendingMoment means no exact output existed. bmHigh and bmLow are
                // then dereferenced without a check, so if either is null the catch at the end
                // logs the error and the rest of the tree is skipped.
                if (designBendingMoment == null)
                {
                    DataAttribute<double> m1 = SharedHolder031.Format(0.0, "User defined still water bending moment in seagoing condition", "kNm");
                    DataAttribute<double> mLsw = SharedHolder031.Format(0.0, "User defined still water bending moment in seagoing condition", "kNm");

                    // The else branch covers HarborAndTesting and any scenario not named here.
                    if (loadScenario == EnumDesignLoadScenario.SeagoingAtgea || loadScenario == EnumDesignLoadScenario.SeagoingNear_permit_BM)
                    {
                        InstanceHolder1186.SetDescription(g, Hazel.Invoke(g) + " in seagoing condition");
                        InstanceHolder1186.SetDescription(l, Hazel.Invoke(l) + " in seagoing condition");
                    }
                    else if (loadScenario == EnumDesignLoadScenario.FloodingAtSea)
                    {
                        InstanceHolder1186.SetDescription(g, Hazel.Invoke(g) + " for flooding at sea condition");
                        InstanceHolder1186.SetDescription(l, Hazel.Invoke(l) + " for flooding at sea condition");
                    }
                    else
                    {
                        InstanceHolder1186.SetDescription(g, Hazel.Invoke(g) + " in harbour & testing condition");
                        InstanceHolder1186.SetDescription(l, Hazel.Invoke(l) + " in harbour & testing condition");
                    }
                    // The X1 and X2 nodes show StaticHolder019 coordinates, while the values below
                    // use StaticHolder111 positions, the same inputs GetDesignBendingMoment gave
                    // Yellowhammer.
                    DataAttribute<double> uslocHigh = SharedHolder031.Format(InstanceHolder0205.ReadValue(StaticHolder019.Invoke(bmHigh)), "x-coordinate of calculation point with respect to coordinate system, X2", "m");
                    DataAttribute<double> uslocLow = SharedHolder031.Format(InstanceHolder0205.ReadValue(StaticHolder019.Invoke(bmLow)), "x-coordinate of calculation point with respect to coordinate system, X1", "m");
                    DataAttribute<double> mswhigh = SharedHolder031.Format(InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmHigh), loadScenario))), "User defined still water bending moment at location X2, Msw 2", "kNm");
                    DataAttribute<double> mswLow = SharedHolder031.Format(InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmLow), loadScenario))), "User defined still water bending moment at location X1, Msw 1", "kNm");
                    DataAttribute<double> mswhigh1 = SharedHolder031.Format(InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmHigh), loadScenario))), "User defined still water bending moment at location X2, Msw 2", "kNm");
                    DataAttribute<double> mswLow1 = SharedHolder031.Format(InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmLow), loadScenario))), "User defined still water bending moment at location X1, Msw 1", "kNm");
                    // g and l are recomputed with exactly the arguments used for this scenario's
                    // permissible fields, so the tree shows the same numbers the item was built
                    // from.
                    SingletonHolder1034.Assign(g, Yellowhammer.Invoke(InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmLow)), InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmHigh)), InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmLow), loadScenario))), InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmHigh), loadScenario))), m_xlRatio));
                    SingletonHolder1034.Assign(l, Yellowhammer.Invoke(InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmLow)), InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmHigh)), InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmLow), loadScenario))), InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmHigh), loadScenario))), m_xlRatio));
                    // Each derived value gets five children: X1, the value at X1, X2, the value at
                    // X2 and the principal particulars value. g and l then hang under the item's
                    // hogging and sagging fields.
                    SingletonHolder1075.Record(g, uslocLow, "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(g, mswLow, "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(g, uslocHigh, "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(g, mswhigh, "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(g, InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(l, uslocLow, "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(l, mswLow1, "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(l, uslocHigh, "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(l, mswhigh1, "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(l, InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(SingletonHolder0072.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), g, "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(InstanceHolder1413.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), l, "1-1-4/Table 2", "");
                    // For harbour or flooding, the seagoing entries of the same two outputs also
                    // feed m1 and mLsw. These hang under the same hogging and sagging fields next
                    // to g and l, so those fields show both the own-scenario and the seagoing
                    // derivation.
                    if (loadScenario == EnumDesignLoadScenario.HarborAndTesting || loadScenario == EnumDesignLoadScenario.FloodingAtSea)
                    {
                        DataAttribute<double> useworsthigh = SharedHolder031.Format(InstanceHolder0205.ReadValue(StaticHolder019.Invoke(bmHigh)), "x-coordinate of calculation point with respect to coordinate system, X2", "m");
                        DataAttribute<double> useworstlow = SharedHolder031.Format(InstanceHolder0205.ReadValue(StaticHolder019.Invoke(bmLow)), "x-coordinate of calculation point with respect to coordinate system, X1", "m");
                        DataAttribute<double> mswhightrizz = SharedHolder031.Format(InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmHigh), EnumDesignLoadScenario.SeagoingAtgea))), "User defined still water bending moment at location X2, Msw 2", "kNm");
                        DataAttribute<double> mswLowtrizz = SharedHolder031.Format(InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmLow), EnumDesignLoadScenario.SeagoingAtgea))), "User defined still water bending moment at location X1, Msw 1", "kNm");
                        DataAttribute<double> mswhightrizz1 = SharedHolder031.Format(InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmHigh), EnumDesignLoadScenario.SeagoingAtgea))), "User defined still water bending moment at location X2, Msw 2", "kNm");
                        DataAttribute<double> mswLowtrizz1 = SharedHolder031.Format(InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmLow), EnumDesignLoadScenario.SeagoingAtgea))), "User defined still water bending moment at location X1, Msw 1", "kNm");
                        SingletonHolder1034.Assign(m1, Yellowhammer.Invoke(InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmLow)), InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmHigh)), InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmLow), EnumDesignLoadScenario.SeagoingAtgea))), InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmHigh), EnumDesignLoadScenario.SeagoingAtgea))), m_xlRatio));
                        SingletonHolder1034.Assign(mLsw, Yellowhammer.Invoke(InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmLow)), InstanceHolder0205.ReadValue(StaticHolder111.Invoke(bmHigh)), InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmLow), EnumDesignLoadScenario.SeagoingAtgea))), InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(InstanceHolder0095.Invoke(SingletonHolder0392.Invoke(bmHigh), EnumDesignLoadScenario.SeagoingAtgea))), m_xlRatio));
                        SingletonHolder1075.Record(m1, useworstlow, "1-4-4/2.2.2", "");
                        SingletonHolder1075.Record(m1, mswLowtrizz, "1-4-4/2.2.2", "");
                        SingletonHolder1075.Record(m1, useworsthigh, "1-4-4/2.2.2", "");
                        SingletonHolder1075.Record(m1, mswhightrizz, "1-4-4/2.2.2", "");
                        SingletonHolder1075.Record(m1, InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                        SingletonHolder1075.Record(mLsw, useworstlow, "1-4-4/2.2.2", "");
                        SingletonHolder1075.Record(mLsw, mswLowtrizz1, "1-4-4/2.2.2", "");
                        SingletonHolder1075.Record(mLsw, useworsthigh, "1-4-4/2.2.2", "");
                        SingletonHolder1075.Record(mLsw, mswhightrizz1, "1-4-4/2.2.2", "");
                        SingletonHolder1075.Record(mLsw, InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                        SingletonHolder1075.Record(SingletonHolder0072.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), m1, "1-1-4/Table 2", "");
                        SingletonHolder1075.Record(InstanceHolder1413.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), mLsw, "1-1-4/Table 2", "");
                    }
                }
                // Only for manual input. m_Cw and m_Csag always take the same value, from
                // SelfHolder003 of the exact output or, without one, from StaticHolder30 of
                // hullGirderBM.
                if (StaticHolder24.Invoke(currentBendingMomentModel) == BMInputType.MANUALINPUT)
                {
                    DataAttribute<double> m_Cw = SharedHolder031.Format(0.0, "Distribution factor along the ship length, f_sw", "-");
                    DataAttribute<double> m_Csag = SharedHolder031.Format(0.0, "Distribution factor along the ship length, f_sw", "-");
                    if (designBendingMoment != null)
                    {
                        SingletonHolder1034.Assign(m_Cw, InstanceHolder0205.ReadValue(SelfHolder003.Invoke(designBendingMoment)));
                        SingletonHolder1034.Assign(m_Csag, InstanceHolder0205.ReadValue(SelfHolder003.Invoke(designBendingMoment)));
                    }
                    else
                    {
                        SingletonHolder1034.Assign(m_Cw, InstanceHolder0205.ReadValue(StaticHolder30.Invoke(hullGirderBM)));
                        SingletonHolder1034.Assign(m_Csag, InstanceHolder0205.ReadValue(StaticHolder30.Invoke(hullGirderBM)));
                    }
                    SingletonHolder1075.Record(m_Cw, SingletonHolder0463.Invoke(section), "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(m_Cw, InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(m_Csag, SingletonHolder0463.Invoke(section), "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(m_Csag, InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                    // The item's own hogging and sagging values are wrapped as separate attributes
                    // and recorded under g and l next to the factors.
                    DataAttribute<double> useConditionLimit = SharedHolder031.Format(InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario])), "User defined vertical still water bending moment at misdship", "kNm");
                    DataAttribute<double> useConditionLimit1 = SharedHolder031.Format(InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario])), "User defined vertical still water bending moment at misdship", "kNm");
                    SingletonHolder1075.Record(g, m_Cw, "1-4-4/2.2.1", "");
                    SingletonHolder1075.Record(g, useConditionLimit, "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(l, m_Csag, "1-4-4/2.2.1", "");
                    SingletonHolder1075.Record(l, useConditionLimit1, "1-4-4/2.2.2", "");
                }
                // Children are added only while SingletonHolder083.Get reports null for this
                // field. The first source is the exact output's SelfHolder003 or, failing that,
                // hullGirderBM's StaticHolder30, the same choice used for the factors above.
                if (SingletonHolder083.Get(SharedValueHolder028.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario])) == null)
                {
                    if (designBendingMoment != null)
                        SingletonHolder1075.Record(SharedValueHolder028.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), SelfHolder003.Invoke(designBendingMoment), "1-4-4/2.2.1", "");
                    else SingletonHolder1075.Record(SharedValueHolder028.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), StaticHolder30.Invoke(hullGirderBM), "1-4-4/2.2.1", "");
                    SingletonHolder1075.Record(SharedValueHolder028.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder1337.Invoke(currentBendingMomentModel), "1-4-4/Symbols", "");
                    SingletonHolder1075.Record(SharedValueHolder028.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(SharedValueHolder028.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), SharedHolder110.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(SharedValueHolder028.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder070.Invoke(_ppModel), "1-1-4/Table 2", "");
                    // Sentinel013 is recorded under SharedValueHolder028 and, below,
                    // TotalBMItemAccessor under SharedValueHolder042, so those two nodes appear
                    // inside the hogging and sagging chains.
                    SingletonHolder1075.Record(SharedValueHolder028.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), Sentinel013.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), "1-4-4/3.1", "");
                }
                if (SingletonHolder083.Get(SharedValueHolder042.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario])) == null)
                {
                    if (designBendingMoment != null)
                        SingletonHolder1075.Record(SharedValueHolder042.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), SelfHolder003.Invoke(designBendingMoment), "1-4-4/2.2.1", "");
                    else SingletonHolder1075.Record(SharedValueHolder042.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), StaticHolder30.Invoke(hullGirderBM), "1-4-4/2.2.1", "");
                    SingletonHolder1075.Record(SharedValueHolder042.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder1337.Invoke(currentBendingMomentModel), "1-4-4/Symbols", "");
                    SingletonHolder1075.Record(SharedValueHolder042.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(SharedValueHolder042.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), SharedHolder110.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(SharedValueHolder042.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder070.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(SharedValueHolder042.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), TotalBMItemAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), "1-4-4/3.1", "");
                }

                // These nodes belong to the output, hullGirderBM or the model rather than to one
                // scenario's item, so they are reached again for every scenario. The Get null
                // check gates their Record calls.
                if (designBendingMoment != null && SingletonHolder083.Get(SelfHolder003.Invoke(designBendingMoment)) == null)
                {
                    SingletonHolder1075.Record(SelfHolder003.Invoke(designBendingMoment), SingletonHolder0463.Invoke(section), "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(SelfHolder003.Invoke(designBendingMoment), InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                }
                if (SingletonHolder083.Get(StaticHolder30.Invoke(hullGirderBM)) == null)
                {
                    SingletonHolder1075.Record(StaticHolder30.Invoke(hullGirderBM), SingletonHolder0463.Invoke(section), "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(StaticHolder30.Invoke(hullGirderBM), InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                }
                if (SingletonHolder083.Get(InstanceHolder1337.Invoke(currentBendingMomentModel)) == null)
                {
                    SingletonHolder1075.Record(InstanceHolder1337.Invoke(currentBendingMomentModel), InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                }
                // A new f_p node is made on each call. It stays 0.0 when SharedHolder030's map has
                // no entry for this scenario.
                DataAttribute<double> _fp = SharedHolder031.Format(0.0, "Coefficient, f_p", "-");
                if (SharedHolder030.Invoke(currentBendingMomentModel).ContainsKey(loadScenario))
                    SingletonHolder1034.Assign(_fp, SharedHolder030.Invoke(currentBendingMomentModel)[loadScenario]);
   
                if (SingletonHolder083.Get(Sentinel013.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario])) == null)
                {
                    // Children are a model value, a fixed f_m node of 1.0 made on each call, f_p,
                    // and the same model and principal particulars values as the still water
                    // fields.
                    SingletonHolder1075.Record(Sentinel013.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder0587.Invoke(currentBendingMomentModel), "1-4-4/3.1.1", "");
                    SingletonHolder1075.Record(Sentinel013.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), SharedHolder031.Format(1.0, "Coefficient, f_m", "-"), "1-4-4/3.1.1", "");
                    SingletonHolder1075.Record(Sentinel013.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), _fp, "1-4-4/3.1.1", "");
                    SingletonHolder1075.Record(Sentinel013.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder1337.Invoke(currentBendingMomentModel), "1-4-4/Symbols", "");
                    SingletonHolder1075.Record(Sentinel013.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(Sentinel013.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), SharedHolder110.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(Sentinel013.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder070.Invoke(_ppModel), "1-1-4/Table 2", "");
                }
                if (SingletonHolder083.Get(TotalBMItemAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario])) == null)
                {
                    // Same pattern as the Sentinel013 field, with SingletonHolder0765 of the model
                    // as the first child.
                    SingletonHolder1075.Record(TotalBMItemAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), SingletonHolder0765.Invoke(currentBendingMomentModel), "1-4-4/3.1.1", "");
                    SingletonHolder1075.Record(TotalBMItemAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), SharedHolder031.Format(1.0, "Coefficient, f_m", "-"), "1-4-4/3.1.1", "");
                    SingletonHolder1075.Record(TotalBMItemAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), _fp, "1-4-4/3.1.1", "");
                    SingletonHolder1075.Record(TotalBMItemAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder1337.Invoke(currentBendingMomentModel), "1-4-4/Symbols", "");
                    SingletonHolder1075.Record(TotalBMItemAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(TotalBMItemAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), SharedHolder110.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(TotalBMItemAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder070.Invoke(_ppModel), "1-1-4/Table 2", "");
                }
                if(designBendingMoment!=null && SingletonHolder083.Get(InstanceHolder0775.Invoke(designBendingMoment)) == null)
                {
                    SingletonHolder1075.Record(InstanceHolder0775.Invoke(designBendingMoment), SingletonHolder0463.Invoke(section), "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(InstanceHolder0775.Invoke(designBendingMoment), InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                }
                if(SingletonHolder083.Get(InstanceHolder1415.Invoke(hullGirderBM)) == null)
                {
                    SingletonHolder1075.Record(InstanceHolder1415.Invoke(hullGirderBM), SingletonHolder0463.Invoke(section), "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(InstanceHolder1415.Invoke(hullGirderBM), InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                }
                // The root is attached last, after all its children are filled.
                SingletonHolder1075.Record(Sentinel104.Invoke(hullGirderBM), mswLRoot, "1-4-4/2.2.2", "");
            }
            catch (Exception ex)
            {
                SingletonHolder0675.Invoke("Hull girder - Still Water Bending Moment - Detail tree formation error", ex, EnumCategory.Error, EnumPriority.High);
            }
        }
        /// <summary>
        /// Generation of Vertical wave Still Water Tree Structure
        /// </summary>
        /// <param name="loadScenario"></param>
        /// <param name="currentBendingMomentModel"></param>
        /// <param name="hullGirderBM"></param>
        /// <param name="designBendingMoment"></param>
        private void VerticalWaveTreeCreation(EnumDesignLoadScenario loadScenario, BendingMomentModel currentBendingMomentModel, HullGirderBM hullGirderBM, TotalBMOutput designBendingMoment)
        {
            // Builds the vertical wave explanation for one scenario. Both wave fields of the item
            // always hang under the root, but their source children are skipped for
            // HarborAndTesting. Failures are logged and leave a partial tree.
            try
            {
                PrincipleParticularsModel _ppModel = ContextProvider.Invoke();
                SectionModel section = StaticHolder1022.Invoke(m_sectionID);
                // Uses the same enumeration resource text as the still water root. The unit
                // argument here is "-" where the still water root passes an empty string.
                TreeComponent vertWaveBMRoot = StaticHolder16.Invoke("Vertical wave Bending moment in " +
                  SelfHolder082.Invoke("Csrs.Resources.Enumerations", loadScenario.ToString(), true) + " condition, Mwv", "-", "");

                // Attached before the guarded blocks, so the root lists both wave fields even for
                // harbour and testing.
                SingletonHolder1075.Record(vertWaveBMRoot, MhAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), "1-4-4/3.1", "");
                SingletonHolder1075.Record(vertWaveBMRoot, SharedValueHolder132.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), "1-4-4/3.1", "");
                // Built the same way as in the still water tree: 0.0 unless SharedHolder030's map
                // has this scenario.
                DataAttribute<double> _fp = SharedHolder031.Format(0.0, "Coefficient, f_p", "-");
                if (SharedHolder030.Invoke(currentBendingMomentModel).ContainsKey(loadScenario))
                    SingletonHolder1034.Assign(_fp, SharedHolder030.Invoke(currentBendingMomentModel)[loadScenario]);
                // The guard combines the Get null check with excluding harbour and testing.
                if (SingletonHolder083.Get(MhAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario])) == null && loadScenario != EnumDesignLoadScenario.HarborAndTesting)
                {
                    SingletonHolder1075.Record(MhAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder0587.Invoke(currentBendingMomentModel), "1-4-4/3.1.1", "");
                    // The same fallback rule as in the still water tree: the exact output's
                    // InstanceHolder0775 when one exists, otherwise hullGirderBM's
                    // InstanceHolder1415.
                    if (designBendingMoment != null)
                        SingletonHolder1075.Record(MhAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder0775.Invoke(designBendingMoment), "1-4-4/3.1.1", "");
                    else
                        SingletonHolder1075.Record(MhAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder1415.Invoke(hullGirderBM), "1-4-4/3.1.1", "");
                    SingletonHolder1075.Record(MhAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), _fp, "1-4-4/3.1.1", "");
                    SingletonHolder1075.Record(MhAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder1337.Invoke(currentBendingMomentModel), "1-4-4/Symbols", "");
                    SingletonHolder1075.Record(MhAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(MhAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), SharedHolder110.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(MhAccessor.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder070.Invoke(_ppModel), "1-1-4/Table 2", "");
                }
                if (SingletonHolder083.Get(SharedValueHolder132.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario])) == null && loadScenario != EnumDesignLoadScenario.HarborAndTesting)
                {
                    SingletonHolder1075.Record(SharedValueHolder132.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), SingletonHolder0765.Invoke(currentBendingMomentModel), "1-4-4/3.1.1", "");
                    if (designBendingMoment != null)
                        SingletonHolder1075.Record(SharedValueHolder132.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder0775.Invoke(designBendingMoment), "1-4-4/3.1.1", "");
                    else
                        SingletonHolder1075.Record(SharedValueHolder132.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder1415.Invoke(hullGirderBM), "1-4-4/3.1.1", "");
                    SingletonHolder1075.Record(SharedValueHolder132.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), _fp, "1-4-4/3.1.1", "");
                    SingletonHolder1075.Record(SharedValueHolder132.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder1337.Invoke(currentBendingMomentModel), "1-1-4/Table4 ", "");
                    SingletonHolder1075.Record(SharedValueHolder132.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(SharedValueHolder132.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), SharedHolder110.Invoke(_ppModel), "1-1-4/Table 2", "");
                    SingletonHolder1075.Record(SharedValueHolder132.Invoke(TotalBMItemLookup.Invoke(hullGirderBM)[loadScenario]), InstanceHolder070.Invoke(_ppModel), "1-1-4/Table 2", "");
                }
                // Shared nodes: their Record calls are gated by the same Get null check as in the
                // still water tree.
                if (designBendingMoment != null && SingletonHolder083.Get(InstanceHolder0775.Invoke(designBendingMoment)) == null)
                {
                    SingletonHolder1075.Record(InstanceHolder0775.Invoke(designBendingMoment), SingletonHolder0463.Invoke(section), "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(InstanceHolder0775.Invoke(designBendingMoment), InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                }

                if (SingletonHolder083.Get(InstanceHolder1415.Invoke(hullGirderBM)) == null)
                {
                    SingletonHolder1075.Record(InstanceHolder1415.Invoke(hullGirderBM), SingletonHolder0463.Invoke(section), "1-4-4/2.2.2", "");
                    SingletonHolder1075.Record(InstanceHolder1415.Invoke(hullGirderBM), InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                }
                if (SingletonHolder083.Get(InstanceHolder1337.Invoke(currentBendingMomentModel)) == null)
                {
                    SingletonHolder1075.Record(InstanceHolder1337.Invoke(currentBendingMomentModel), InstanceHolder0812.Invoke(_ppModel), "1-1-4/Table 2", "");
                }
                // The root goes under SingletonHolder058 of hullGirderBM after its children are
                // set.
                SingletonHolder1075.Record(SingletonHolder058.Invoke(hullGirderBM), vertWaveBMRoot, "1-4-4/3.1", "");
            }
            catch (Exception ex)
            {
                SingletonHolder0675.Invoke("Hull girder - vertical wave Bending Moment - Detail tree formation error", ex, EnumCategory.Error, EnumPriority.High);
            }
        }
        /// <summary>
        /// Calculates the Hull Girder bending stress at deck and bottom (bottom stress positive, top stress negative).
        /// </summary>
        /// <param name="loadScenario">The load scenario.</param>
        /// <param name="Zn50Off">The zn50 off.</param>
        /// <param name="Msw">The MSW.</param>
        /// <param name="Mvw">The MVW.</param>
        /// <returns></returns>
        public double CalculateSigma_L(EnumDesignLoadScenario loadScenario, double Zn50Off, double Msw, double Mvw)
        {
            // Returns 0 only if the call below returns 0, and double.NaN on any exception. Callers
            // must test with double.IsNaN, because NaN compares false with every number.
            double _sigma = 0;
            try
            {
                // Each input is written at low priority before the calculation, so the log shows
                // the inputs even when the call throws.
                SingletonHolder092.Write(String.Format("\r loadScenario: {0}", loadScenario), EnumCategory.General, EnumPriority.Low);
                SingletonHolder092.Write(String.Format("\r Msw-Still Water Bending moment : {0}", Msw), EnumCategory.General, EnumPriority.Low);
                SingletonHolder092.Write(String.Format("\r Mvw-Vertical wave Bending moment : {0}", Mvw), EnumCategory.General, EnumPriority.Low);
                SingletonHolder092.Write(String.Format("\r Zn50Off : {0}", Zn50Off), EnumCategory.General, EnumPriority.Low);
                // StaticHolder70 receives InstanceHolder1376's result for the scenario, the two
                // moments and Zn50Off, together with the label " HullGrider: Sigma_L".
                _sigma = StaticHolder70.Invoke(InstanceHolder1376.Invoke(loadScenario, Msw, Mvw, Zn50Off), " HullGrider: Sigma_L");
            }
            catch
            {
                _sigma = double.NaN;
            }
            return _sigma;
        }
        /// <summary>
        /// Calculates the permissible hull girder stress for the   ships operating in unrestricted service and representational to use in the assessment of alternative strength criteria for ships, provided direct calculations are understaken.it is vaid for both fabrication standard and construction standards.
        /// </summary>
        /// <param name="loadScenario">The load scenario.</param>
        /// <param name="K">The factors to account forsteel grades with different yield stresses.</param>
        /// <returns></returns>
        public double CalculateSigmaPermstress(EnumDesignLoadScenario loadScenario, double K)
        {
            // Reads m_xlRatio, so CalculateXLRatio must run first. Any exception gives double.NaN.
            double _sigmaPerm = 0;
            try
            {
                SingletonHolder092.Write(String.Format("\r loadScenario: {0}", loadScenario), EnumCategory.General, EnumPriority.Low);
                SingletonHolder092.Write(String.Format("\r K Factor : {0}", K), EnumCategory.General, EnumPriority.Low);
                // CalculateVerticalExtent_Zhts makes the same InstanceHolder90 call, so for one
                // scenario and K both methods produce the same value.
                _sigmaPerm = InstanceHolder90.Invoke(loadScenario, m_xlRatio, K);
            }
            catch
            {
                _sigmaPerm = double.NaN;
            }
            return _sigmaPerm;
        }
        /// <summary>
        /// Calculates the value Cw using Wave Parameters of the ship based on IACS Rec 148.
        /// </summary>
        /// <param name="l"></param>
        /// <returns></returns>
        public double CalculateCw(double l)
        {
            // There is no try here, so exceptions reach the caller; inside CalculateIyR and
            // CalculateSectionModulusZR they turn into NaN.
            double Cw = 0;
            Cw = WaveCoefficientCalculator.Invoke(l);
            return Cw;
        }
        /// <summary>
        /// Calculates the required moment of inertia of the hull girder, IyR.
        /// </summary>
        public double CalculateIyR()
        {
            // Returns 0, not NaN, when the position is outside the range, and NaN only when an
            // exception is thrown.
            double _Iy = 0;
            try
            {
                // Both ends are inclusive: 0.3 and 0.7 are computed, while 0.29 or 0.71 return 0.
                if ((m_xlRatio >= 0.3) && (m_xlRatio <= 0.7))
                {
                    PrincipleParticularsModel ppModel = ContextProvider.Invoke();
                    // Arguments are the InstanceHolder070, SharedHolder110 and InstanceHolder0812
                    // values, then Cw computed from the InstanceHolder0812 value.
                    _Iy = SingletonHolder035.Invoke(InstanceHolder0205.ReadValue(InstanceHolder070.Invoke(ppModel)),
                                      InstanceHolder0205.ReadValue(SharedHolder110.Invoke(ppModel)),
                                      InstanceHolder0205.ReadValue(InstanceHolder0812.Invoke(ppModel)), CalculateCw(InstanceHolder0205.ReadValue(InstanceHolder0812.Invoke(ppModel))));
                   
                    // Cw is computed a second time only to log it.
                    SingletonHolder092.Write(String.Format("\r\nCw: {0}", CalculateCw(InstanceHolder0205.ReadValue(InstanceHolder0812.Invoke(ppModel)))), EnumCategory.General, EnumPriority.Low);
                }
            }
            catch
            {
                _Iy = double.NaN;
            }
            return _Iy;
        }
        /// <summary>
        /// Calculates the required section modulus of the hull girder, ZR.
        /// </summary>
        /// <param name="K">The material factor.</param>
        /// <returns></returns>
        public double CalculateSectionModulusZR(double K)
        {
            // The ppModel lookup and the K log run before the try, so a failure in them propagates
            // instead of returning NaN.
            double _zR = 0;
            PrincipleParticularsModel ppModel = ContextProvider.Invoke();
            SingletonHolder092.Write(String.Format("\r K Factor : {0}", K), EnumCategory.General, EnumPriority.Low);
            try
            {
                // Same inclusive 0.3 to 0.7 window as CalculateIyR; outside it the result is 0.
                if ((m_xlRatio >= 0.3) && (m_xlRatio <= 0.7))
                {
                    // Here Cw is third and the InstanceHolder0812 value fourth, an order unlike
                    // the SingletonHolder035 call in CalculateIyR, followed by K.
                    _zR = InstanceHolder0637.Invoke(InstanceHolder0205.ReadValue(InstanceHolder070.Invoke(ppModel)), InstanceHolder0205.ReadValue(SharedHolder110.Invoke(ppModel)), CalculateCw(InstanceHolder0205.ReadValue(InstanceHolder0812.Invoke(ppModel))), InstanceHolder0205.ReadValue(InstanceHolder0812.Invoke(ppModel)), K);
                }
            }
            catch
            {
                _zR = double.NaN;
            }
            return _zR;
        }
        /// <summary>
        /// Calculates the vertical extent of high tensile steel, Zhts.
        /// </summary>
        /// <param name="hullgriderBM">The hull girder final Output.</param>
        /// <param name="_structType">The structure type.</param>
        /// <param name="_matkFactor">The value of material K factor.</param>
        /// <param name="_materialname">The material name.</param>
        public void CalculateZhts(HullGirderBM hullgriderBM, StructureType _structType, double _matkFactor, string _materialname)
        {
            // Stacks high tensile steel rows for the deck or the bottom. Each candidate material
            // with the same grade letter and a higher K than the plate becomes a row, and its
            // extent is the largest vertical extent over the vertical extent scenarios. Deck rows
            // go into hullgriderBM directly; bottom rows are gathered first and then added in
            // reverse order. hullgriderBM must already hold items for every scenario
            // GetVerticalExtentLoadScenarios returns.
            double Zhts = 0; //section modulus
            // Never reset inside the material loop, so each row uses the largest non-negative
            // extent over all scenarios of its own material and every earlier one.
            double maxZhts = 0;
            int rowcount = 0;
            string materialSuffix = "";
            IDataQueryAPI modelManager = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");
            SectionModel section = StaticHolder1022.Invoke(m_sectionID);
            SectionalProperties sectionalProperties = StaticHolder1392.Invoke();
            sectionalProperties = InstanceHolder0655.Invoke(section);
            // Falls back to 0.0 when the section has no sectional properties.
            double NAz = sectionalProperties != null ? sectionalProperties.m_NAz : 0.0;

            // The z-coordinate is divided by 1000, and the result is labelled in m further down;
            // for example 20500 gives 20.5.
            double mouldedheight = InstanceHolder0205.ReadValue(SingletonHolder096.GetZCoordinate(InstanceHolder0093.Invoke(modelManager, m_sectionID, false))) / 1000;
            // Throws ArgumentOutOfRangeException on an empty material name. A name starting with F
            // is treated as A, so an F plate is matched against A candidates.
            string mat = _materialname.Substring(0, 1);
            if (mat == "F")
                mat = "A";
            double zExtent = 0;
            // With moulded height 20 and NAz 8, a deck gets zExtent 12 and a bottom gets 8.
            if (_structType == StructureType.Deck) zExtent = mouldedheight - NAz;
            else zExtent = NAz;
            HTSMaterials htsmat = null;

            // A separate holder with its own dictionary collects bottom rows, which are later
            // copied into hullgriderBM in reverse order.
            HullGirderBM vertExtentRowsHighTensileSteelsHull = Sentinel065.Invoke();
            SingletonHolder0413.Invoke(vertExtentRowsHighTensileSteelsHull, new Dictionary<Tuple<int, StructureType>, HTSMaterials>());
            // The deck position starts at moulded height and moves down row by row; the bottom
            // positions start at 0 and move up.
            double Zndks = mouldedheight;
            double Zndks_New = 0.0;
            double Zndks_NewAdjusted = 0.0;
            int rowcount1 = 0;
            bool isDeck = _structType == StructureType.Deck;

            // Only plate K below 1.0 produces rows. For 1.0 or more nothing is added, and the
            // bottom reversal receives zero rows.
            if (_matkFactor < 1.0)
            {
                // Candidates have strictly higher K, in ascending order. For a plate K of 0.72 and
                // a list with 0.72, 0.78 and 1.0, the candidates are 0.78 and then 1.0.
                var mats = MaterialListProvider.Invoke().FindAll(item => InstanceHolder0205.ReadValue(MaterialKFactorAccessor.Invoke(item)) > _matkFactor).OrderBy(item => InstanceHolder0205.ReadValue(MaterialKFactorAccessor.Invoke(item))).ToList();

                // First throws InvalidOperationException when no material has exactly the plate K,
                // and this method does not catch it.
                var mats1 = MaterialListProvider.Invoke().FindAll(item => InstanceHolder0205.ReadValue(MaterialKFactorAccessor.Invoke(item)) == _matkFactor);
                MaterialModel mat1 = mats1.First();
                string lastMaterial = InstanceHolder0964.Invoke(SelfHolder085.Invoke(mat1));
                string material1 = "";
                foreach (var material in mats)
                {
                    // Only candidates whose name starts with the same letter as the plate, after
                    // the F to A mapping, become rows.
                    if (InstanceHolder0964.Invoke(SelfHolder085.Invoke(material)).Substring(0, 1) == mat) /// Material must be same grade letter as the plate and higher than K.
                    {
                        // Each row starts with empty per-scenario maps and NaN numbers, so a
                        // skipped scenario leaves no entry rather than a stale value.
                        htsmat = InstanceHolder1395.Invoke();
                        SingletonHolder0802.Invoke(htsmat, new Dictionary<EnumDesignLoadScenario, double>());
                        SingletonHolder1034.Assign(InstanceHolder0914.Invoke(htsmat), double.NaN);
                        SingletonHolder1034.Assign(InstanceHolder0645.Invoke(htsmat), double.NaN);
                        InstanceHolder0133.Invoke(htsmat, new Dictionary<EnumDesignLoadScenario, double>());
                        InstanceHolder063.Invoke(htsmat, new Dictionary<EnumDesignLoadScenario, double>());
                        InstanceHolder86.Invoke(htsmat, new Dictionary<EnumDesignLoadScenario, double>());
                        InstanceHolder1434.Invoke(htsmat, new Dictionary<EnumDesignLoadScenario, double>());
                        material1 = material != null ? InstanceHolder0964.Invoke(SelfHolder085.Invoke(material)) : string.Empty;
                        // Each row is named from the previous material in the chain. A plate named
                        // AH36 gives the first row "HT36", then lastMaterial moves to that
                        // candidate's name for the next row. Remove throws if the name has fewer
                        // than two characters.
                        materialSuffix = lastMaterial.Remove(0, 2);
                        SelfHolder091.Invoke(SharedHolder094.Invoke(htsmat), "HT" + materialSuffix);
                        lastMaterial = material1;
                        EnumClassNotation classNotation = SharedValueHolder093.Invoke(PrinciplePropertiesAccessor.Invoke(ContextProvider.Invoke()));
                        // True for any class notation other than None and Standard.
                        bool _isClassNotation = classNotation != EnumClassNotation.None && classNotation != EnumClassNotation.Standard;
                        if (Composite.IntermediateCalc)
                        {
                            // Records zExtent, the neutral axis distance chosen above, under the
                            // row name.
                            DataAttribute<double> bl = SharedHolder031.Format(zExtent, "Distance from horizontal neutral axis to moulded deck line,Z1", "m");
                            SingletonHolder1075.Record(SharedHolder094.Invoke(htsmat), bl, "1-5-1/2.4.1", "");
                            // The material's K node gets its child only once across rows and
                            // calls.
                            if (SingletonHolder083.Get(MaterialKFactorAccessor.Invoke(material)) == null)
                            {
                                SingletonHolder1075.Record(MaterialKFactorAccessor.Invoke(material), SingletonHolder0642.Invoke(material), "1-3-1/Table 2", "");
                            }
                        }

                        foreach (EnumDesignLoadScenario scenario in GetVerticalExtentLoadScenarios())
                        {
                            string DesignLoadScenaioEnum = SelfHolder082.Invoke("Csrs.Resources.Enumerations", scenario.ToString(), true);

                            DataAttribute<double> vertExtent = SharedHolder031.Format(0.0, "Vertical extent of " + InstanceHolder0964.Invoke(SharedHolder094.Invoke(htsmat)) + " From for " + DesignLoadScenaioEnum + " condition", "m");

                            // continue skips everything below for this scenario: no map entry, no
                            // maximum update, no tree and no vertExtent value.
                            if ((scenario == EnumDesignLoadScenario.SeagoingNear_BM) && _isClassNotation)
                            {
                                Zhts = 0.0;
                                continue;
                            }
                            else
                            {
                                // Passes zExtent as the distance, the candidate's K,
                                // StaticHolder17 of Holder005 or 0 when it has no value, and the
                                // scenario item's hogging still water, hogging wave, sagging still
                                // water and sagging wave values. It runs outside any try, so an
                                // exception here leaves this method.
                                Zhts = CalculateVerticalExtent_Zhts(htsmat, scenario, zExtent, InstanceHolder0205.ReadValue(MaterialKFactorAccessor.Invoke(material)), StaticHolder17.Invoke(Holder005.Invoke(InstanceHolder1177.Invoke(hullgriderBM))).GetValueOrDefault(), m_sectionID, InstanceHolder0205.ReadValue(SingletonHolder0072.Invoke(TotalBMItemLookup.Invoke(hullgriderBM)[scenario])), InstanceHolder0205.ReadValue(MhAccessor.Invoke(TotalBMItemLookup.Invoke(hullgriderBM)[scenario])), InstanceHolder0205.ReadValue(InstanceHolder1413.Invoke(TotalBMItemLookup.Invoke(hullgriderBM)[scenario])), InstanceHolder0205.ReadValue(SharedValueHolder132.Invoke(TotalBMItemLookup.Invoke(hullgriderBM)[scenario])));
                                SingletonHolder092.Write(String.Format("\r Zhts: {0}\n", Zhts), EnumCategory.General, EnumPriority.Low);
                            }
                            // The raw value, even a negative one, is stored in both the node and
                            // the row's map; only the copy used for the maximum is clamped.
                            SingletonHolder1034.Assign(vertExtent, Zhts);
                            SingletonHolder125.Invoke(htsmat).Add(scenario, Zhts);
                            // An extent of -0.5 becomes 0 here, so it cannot raise maxZhts.
                            if (Zhts < 0.0)
                                Zhts = 0.0;
                            // With scenario extents 2.1, 3.4 and 1.0, maxZhts ends at 3.4 unless
                            // an earlier material already set a larger value.
                            if (Zhts > maxZhts) maxZhts = Zhts;
                            // Both row numbers are rewritten on every scenario, so after the loop
                            // they hold the final maximum and zExtent.
                            SingletonHolder101.Invoke(InstanceHolder0645.Invoke(htsmat), maxZhts);
                            SingletonHolder101.Invoke(InstanceHolder0914.Invoke(htsmat), zExtent);
                            // Tree errors for one scenario are logged and do not stop the row
                            // calculation.
                            try
                            {
                                if (Composite.IntermediateCalc)
                                {
                                    DataAttribute<double> hgbs = SharedHolder031.Format(0.0, "Hull girder bending stress, sigma_dk", "N/mm2");
                                    DataAttribute<double> hgbsh = SharedHolder031.Format(0.0, "Hull girder bending stress for hogging condition, sigma_dk", "N/mm2");
                                    DataAttribute<double> hgbss = SharedHolder031.Format(0.0, "Hull girder bending stress for sagging condition, sigma_dk", "N/mm2");
                                    DataAttribute<double> per = SharedHolder031.Format(0.0, "Permissible hull girder bending stress of the considered steel, Sigma_perm", "N/mm2");

                                    // These maps are filled by CalculateVerticalExtent_Zhts for
                                    // this scenario. The ContainsKey checks leave a node at 0.0
                                    // when its entry is missing.
                                    if (Quince.Invoke(htsmat).ContainsKey(scenario))
                                        SingletonHolder1034.Assign(hgbs, Quince.Invoke(htsmat)[scenario]);
                                    if (StaticHolder146.Invoke(htsmat).ContainsKey(scenario))
                                        SingletonHolder1034.Assign(hgbsh, StaticHolder146.Invoke(htsmat)[scenario]);
                                    if (InstanceHolder106.Invoke(htsmat).ContainsKey(scenario))
                                        SingletonHolder1034.Assign(hgbss, InstanceHolder106.Invoke(htsmat)[scenario]);
                                    if (Slot37.Invoke(htsmat).ContainsKey(scenario))
                                        SingletonHolder1034.Assign(per, Slot37.Invoke(htsmat)[scenario]);

                                    // Bottom rows relabel the stresses with the bottom symbol;
                                    // deck rows keep the deck labels.
                                    if (!isDeck)
                                    {
                                        InstanceHolder1186.SetDescription(hgbsh, "Hull girder bending stress for hogging condition, sigma_bl");
                                        InstanceHolder1186.SetDescription(hgbss, "Hull girder bending stress for sagging condition, sigma_bl");
                                        InstanceHolder1186.SetDescription(hgbs, "Hull girder bending stress, sigma_bl");
                                    }
                                    SingletonHolder1075.Record(hgbs, hgbsh, "1-5-1/Table 3", "");
                                    SingletonHolder1075.Record(hgbs, hgbss, "1-5-1/Table 3", "");
                                    // Zn shows NAz and Zdks shows the moulded height, and Zdks is
                                    // attached only for a deck.
                                    DataAttribute<double> coordinateXL_Zn = SharedHolder031.Format(NAz, "Z coordinate of the horizontal neutral axis, Zn", "m");
                                    DataAttribute<double> coordinateXL_Zhts = SharedHolder031.Format(mouldedheight, "Distance from baseline to moulded deck line at side, Zdks", "m");
                                    SingletonHolder1075.Record(hgbsh, SingletonHolder0072.Invoke(TotalBMItemLookup.Invoke(hullgriderBM)[scenario]), "1-4-4/2.2.2", "");
                                    SingletonHolder1075.Record(hgbsh, MhAccessor.Invoke(TotalBMItemLookup.Invoke(hullgriderBM)[scenario]), "1-4-4/3.1", "");
                                    SingletonHolder1075.Record(hgbsh, coordinateXL_Zn, "1-5-1/Table 3", "");
                                    if (_structType == StructureType.Deck)
                                        SingletonHolder1075.Record(hgbsh, coordinateXL_Zhts, "1-5-1/Table 3", "");
                                    SingletonHolder1075.Record(hgbsh, Holder005.Invoke(InstanceHolder1177.Invoke(hullgriderBM)), "1-5-1/1.4.3", "");

                                    SingletonHolder1075.Record(hgbss, InstanceHolder1413.Invoke(TotalBMItemLookup.Invoke(hullgriderBM)[scenario]), "1-4-4/2.2.2", "");
                                    SingletonHolder1075.Record(hgbss, SharedValueHolder132.Invoke(TotalBMItemLookup.Invoke(hullgriderBM)[scenario]), "1-4-4/3.1", "");
                                    SingletonHolder1075.Record(hgbss, coordinateXL_Zn, "1-5-1/Table 3", "");
                                    if (_structType == StructureType.Deck)
                                        SingletonHolder1075.Record(hgbss, coordinateXL_Zhts, "1-5-1/Table 3", "");
                                    SingletonHolder1075.Record(hgbss, Holder005.Invoke(InstanceHolder1177.Invoke(hullgriderBM)), "1-5-1/1.4.3", "");

                                    SingletonHolder1075.Record(per, MaterialKFactorAccessor.Invoke(material), "1-3-1/Table 2", "");
                                    SingletonHolder1075.Record(per, SingletonHolder0463.Invoke(StaticHolder1022.Invoke(m_sectionID)), "1-3-1/Table 2", "");
                                    SingletonHolder1075.Record(per, InstanceHolder0812.Invoke(ContextProvider.Invoke()), "1-1-4/Table 2", "");

                                    // vertExtent gets the permissible and bending stress nodes.
                                    // Its description switches from "From" to "To" only after it
                                    // is attached.
                                    SingletonHolder1075.Record(vertExtent, per, "1-5-1/Table 1", "");
                                    SingletonHolder1075.Record(vertExtent, hgbs, "1-5-1/Table 3", "");
                                    SingletonHolder1075.Record(SharedHolder094.Invoke(htsmat), vertExtent, "1-5-1/2.4.1", "");
                                    InstanceHolder1186.SetDescription(vertExtent, "Vertical extent of " + InstanceHolder0964.Invoke(SharedHolder094.Invoke(htsmat)) + " To for " + DesignLoadScenaioEnum + " condition");
                                }

                            }
                            catch (Exception e)
                            {
                                SingletonHolder0675.Invoke("Hull girder vertical extent tree formation error", e, EnumCategory.Error, EnumPriority.High);
                            }
                        }

                        // Deck example with moulded height 20: a first row with maxZhts 3 spans 20
                        // to 17, and a second with maxZhts 5 spans 17 to 12. The lower value is
                        // floored at 0.
                        if (isDeck == true)
                        {
                            try
                            {
                                SingletonHolder1034.Assign(InstanceHolder0386.Invoke(htsmat), Zndks);
                                SingletonHolder1034.Assign(InstanceHolder037.Invoke(htsmat), InstanceHolder0205.ReadValue(InstanceHolder0386.Invoke(htsmat)) - maxZhts < 0.0 ? 0.0 : InstanceHolder0205.ReadValue(InstanceHolder0386.Invoke(htsmat)) - maxZhts);
                                Zndks = InstanceHolder0205.ReadValue(InstanceHolder037.Invoke(htsmat));
                                // Incremented before the Add, so deck rows are keyed 1, 2, 3 and
                                // so on.
                                rowcount++;
                            }
                            catch
                            {
                                // On failure both positions become NaN and the row is still added.
                                SingletonHolder1034.Assign(InstanceHolder0386.Invoke(htsmat), double.NaN);
                                SingletonHolder1034.Assign(InstanceHolder037.Invoke(htsmat), double.NaN);
                            }
                            // Keys pair the row number with the structure type, so deck rows are
                            // kept apart from the bottom rows added later.
                            Slot97.Invoke(hullgriderBM).Add(Tuple.Create(rowcount, _structType), htsmat);

                        }
                        else if (isDeck == false)
                        {
                            // Bottom example: maxZhts 3 gives a row from 0 to 3, and a following
                            // maxZhts 5 gives 3 to 8, each lower value being the previous row's
                            // upper value.
                            SingletonHolder1034.Assign(InstanceHolder037.Invoke(htsmat), Zndks_New);
                            SingletonHolder1034.Assign(InstanceHolder0386.Invoke(htsmat), maxZhts + Zndks_NewAdjusted < 0.0 ? 0.0 : maxZhts + Zndks_NewAdjusted);
                            Zndks_NewAdjusted = InstanceHolder0205.ReadValue(InstanceHolder0386.Invoke(htsmat));
                            Zndks_New = InstanceHolder0205.ReadValue(InstanceHolder0386.Invoke(htsmat));
                            // Bottom rows go into the temporary holder keyed from 0.
                            Slot97.Invoke(vertExtentRowsHighTensileSteelsHull).Add(Tuple.Create(rowcount1, _structType), htsmat);
                            rowcount1++;
                        }

                    }
                }
                // Runs even when no rows were made; a count of zero adds nothing.
                if (!isDeck)
                {
                    //reversal for other half of the calculation
                    reverseforverticalextentbootom(vertExtentRowsHighTensileSteelsHull, rowcount1, ref hullgriderBM);
                }
            }
        }
        /// <summary>
        /// Adds the bottom rows of the high tensile steel vertical extent in reverse order.
        /// </summary>
        /// <param name="_bottomHullGirderBM"></param>
        /// <param name="_bottomrow"></param>
        /// <param name="hullgriderBM"></param>
        private void reverseforverticalextentbootom(HullGirderBM _bottomHullGirderBM, int _bottomrow, ref HullGirderBM hullgriderBM)
        {
            // Copies the bottom rows from last to first into hullgriderBM with keys 1 to n. Three
            // rows stored at positions 0, 1 and 2 are read at 2, 1 and 0 and keyed 1, 2 and 3 as
            // Bottom.
            int rowcount1 = 1;
            int decrementcount = _bottomrow;
            // ElementAt reads the temporary holder by position, from decrementcount - 1 down to 0.
            while (decrementcount > 0)
            {

                HTSMaterials htsmat = InstanceHolder1395.Invoke();
                InstanceHolder0133.Invoke(htsmat, new Dictionary<EnumDesignLoadScenario, double>());
                InstanceHolder063.Invoke(htsmat, new Dictionary<EnumDesignLoadScenario, double>());
                InstanceHolder86.Invoke(htsmat, new Dictionary<EnumDesignLoadScenario, double>());
                InstanceHolder1434.Invoke(htsmat, new Dictionary<EnumDesignLoadScenario, double>());
                // The name, the two positions and the InstanceHolder0645 value are taken from the
                // source row. The four stress maps are then handed over from the source row.
                SelfHolder091.Invoke(SharedHolder094.Invoke(htsmat), InstanceHolder0964.Invoke(SharedHolder094.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value)));
                SingletonHolder1034.Assign(InstanceHolder0386.Invoke(htsmat), InstanceHolder0205.ReadValue(InstanceHolder0386.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value)));
                SingletonHolder1034.Assign(InstanceHolder037.Invoke(htsmat), InstanceHolder0205.ReadValue(InstanceHolder037.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value)));
                SingletonHolder101.Invoke(InstanceHolder0645.Invoke(htsmat), StaticHolder17.Invoke(InstanceHolder0645.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value)));
                InstanceHolder0133.Invoke(htsmat, StaticHolder146.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value));
                InstanceHolder063.Invoke(htsmat, InstanceHolder106.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value));
                InstanceHolder86.Invoke(htsmat, Quince.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value));
                InstanceHolder1434.Invoke(htsmat, Slot37.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value));
                // With intermediate output on, StaticHolder66 receives what SingletonHolder083.Get
                // returns for each source node, so the copied name and positions keep their
                // explanation.
                if (Composite.IntermediateCalc)
                {
                    StaticHolder66.Invoke(SharedHolder094.Invoke(htsmat), SingletonHolder083.Get(SharedHolder094.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value)));
                    StaticHolder66.Invoke(InstanceHolder0386.Invoke(htsmat), SingletonHolder083.Get(InstanceHolder0386.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value)));
                    StaticHolder66.Invoke(InstanceHolder037.Invoke(htsmat), SingletonHolder083.Get(InstanceHolder037.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value)));
                }
                // Extent entries are copied only when the row name is not ";".
                if (InstanceHolder0964.Invoke(SharedHolder094.Invoke(htsmat)) != ";")
                {
                    // Only SeagoingAtgea, HarborAndTesting and FloodingAtSea are copied, and each
                    // only if the source row has it; other scenarios' extents are not carried
                    // over.
                    if (SingletonHolder125.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value).ContainsKey(EnumDesignLoadScenario.SeagoingAtgea))
                    {
                        SingletonHolder125.Invoke(htsmat).Add(EnumDesignLoadScenario.SeagoingAtgea, SingletonHolder125.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value)[EnumDesignLoadScenario.SeagoingAtgea]);
                    }
                    if (SingletonHolder125.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value).ContainsKey(EnumDesignLoadScenario.HarborAndTesting))
                    {
                        SingletonHolder125.Invoke(htsmat).Add(EnumDesignLoadScenario.HarborAndTesting, SingletonHolder125.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value)[EnumDesignLoadScenario.HarborAndTesting]);
                    }
                    if (SingletonHolder125.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value).ContainsKey(EnumDesignLoadScenario.FloodingAtSea))
                    {
                        SingletonHolder125.Invoke(htsmat).Add(EnumDesignLoadScenario.FloodingAtSea, SingletonHolder125.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value)[EnumDesignLoadScenario.FloodingAtSea]);
                    }
                }
                // The zExtent value is copied last, before the row is stored under its new key.
                SingletonHolder101.Invoke(InstanceHolder0914.Invoke(htsmat), StaticHolder17.Invoke(InstanceHolder0914.Invoke(Slot97.Invoke(_bottomHullGirderBM).ElementAt(decrementcount - 1).Value)));
                Slot97.Invoke(hullgriderBM).Add(Tuple.Create(rowcount1, StructureType.Bottom), htsmat);

                decrementcount = decrementcount - 1;

                rowcount1 = rowcount1 + 1;
            }
        }

        /// <summary>
        /// Calculates the vertical extent.
        /// </summary>
        /// <param name="htsmaterial">The HTS material.</param>
        /// <param name="loadScenario">The load scenario.</param>
        /// <param name="Zndks">The Zndks.</param>
        /// <param name="MaterialKFactor">The material K factor.</param>
        /// <param name="_Iyn50Off">The _ iyn50 off.</param>
        /// <param name="sectionID">The section ID.</param>
        /// <param name="MswHog">The MSW hog.</param>
        /// <param name="MwvHog">The Mwv hog.</param>
        /// <param name="MswSag">The MSW sag.</param>
        /// <param name="MwvSag">The Mwv sag.</param>
        /// <returns></returns>
        public double CalculateVerticalExtent_Zhts(HTSMaterials htsmaterial, EnumDesignLoadScenario loadScenario, double Zndks, double MaterialKFactor, double _Iyn50Off, int sectionID, double MswHog, double MwvHog, double MswSag, double MwvSag)
        {
            // Fills four per-scenario maps on htsmaterial and returns the extent from Jade. It has
            // no try, so exceptions reach CalculateZhts. CalculateZhts passes its zExtent distance
            // as Zndks.
            double Zhts = 0.0;
            // Same call as CalculateSigmaPermstress, so it also depends on m_xlRatio.
            double sigmaPerm = InstanceHolder90.Invoke(loadScenario, m_xlRatio, MaterialKFactor);
            Slot37.Invoke(htsmaterial).Add(loadScenario, sigmaPerm);
            // The hogging stress uses the hogging still water and wave moments, and the sagging
            // stress uses the sagging pair, both with the same inertia and distance.
            double sigma_bl1 = InstanceHolder0605.Invoke(loadScenario, MswHog, MwvHog, _Iyn50Off, Zndks);
            StaticHolder146.Invoke(htsmaterial).Add(loadScenario, sigma_bl1);
            double sigma_bl2 = InstanceHolder0605.Invoke(loadScenario, MswSag, MwvSag, _Iyn50Off, Zndks);
            InstanceHolder106.Invoke(htsmaterial).Add(loadScenario, sigma_bl2);
            // The larger of the two is kept: with hogging 150 and sagging 170, 170 is stored and
            // passed to Jade.
            Quince.Invoke(htsmaterial).Add(loadScenario, Math.Max(sigma_bl1, sigma_bl2));
            double sigmaBendng = Math.Max(sigma_bl1, sigma_bl2);
            // Jade receives the distance, the permissible stress and the governing bending stress;
            // CalculateZhts clamps a negative result to 0 only for its maximum.
            Zhts = Jade.Invoke(Zndks, sigmaPerm, sigmaBendng);
            SingletonHolder092.Write(string.Format("\rloadScenario: {0}", loadScenario), EnumCategory.General, EnumPriority.Low);
            SingletonHolder092.Write(string.Format("\r sigmaPerm: {0} ", sigmaPerm), EnumCategory.General, EnumPriority.Low);
            SingletonHolder092.Write(string.Format("\r SigmaBLHog: {0}", sigma_bl1), EnumCategory.General, EnumPriority.Low);
            SingletonHolder092.Write(string.Format("\r SigmaBLSag: {0}", sigma_bl2), EnumCategory.General, EnumPriority.Low);
            SingletonHolder092.Write(string.Format("\r Maximum of SigmaLHog,SigmaLSag: {0}", Math.Max(sigma_bl1, sigma_bl2)), EnumCategory.General, EnumPriority.Low);
            SingletonHolder092.Write(string.Format("\r Zhts: {0}", Zhts), EnumCategory.General, EnumPriority.Low);
            return Zhts;
        }
    }
}
