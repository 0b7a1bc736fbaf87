/*
 * Collects, for each loading condition, the largest required net thickness and the largest
 * required net section modulus of a stiffener, taken from the tag trees hung under its load sets,
 * and attaches them as tagged results on the stiffener intermediate. MaxThickness and
 * MaxSectionModulus both read the distinct load conditions from stiffenerIM.LoadSets and move the
 * condition with value 256 to the front. They then walk each condition's load-set tags and each
 * load set's child tags. A load set with several children is reduced by a helper, and a load set
 * with one matching child takes that child's ID as its value. Each condition's maximum becomes a
 * tag on RequiredNetThickness or RequiredSectionModulus, with a rule reference code chosen from
 * the loading condition and the strake type.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using Composite = Csrs.Interfaces.IDataAttribute;

namespace Csrs.RuleEngine
{
    /// <summary>
    /// Cargo Ship Structure Panel Calculator
    /// </summary>
    public partial class StiffenerCalculator : ADataModelRuleCalculator, IStructureCalculator
    {
        #region MaxThickness
        /// <summary>
        /// StiffenerCalculator.MaxThickness
        /// </summary>
        /// <param name="stiffenerIM"></param>
        private void MaxThickness(StiffenerIntermediate stiffenerIM,StiffenerProperty stiffenerProp)
        {
            // With LoadSets null the method returns without adding any tag to
            // stiffenerIM.RequiredNetThickness.
            if (stiffenerIM.LoadSets != null)
            {
                // Holds one value per load set of the current condition; it is recreated for each
                // condition that has tags, and its maximum becomes that condition's value.
                List<double> lstreqThickness = new List<double>();
                DataAttribute<double> LoadSetIDreqThickness = new DataAttribute<double>(0);
                // Result for one loading condition; it is rebuilt on each pass of the loop below
                // and attached to RequiredNetThickness only when it carries tags.
                DataAttribute<double> tmax = new DataAttribute<double>(0);
                // get the distinct loadingconditions from Loadset under Stiffenerintermediate
                List<DataAttribute<EnumLoadingCondition>> listOflc = stiffenerIM.LoadSets.Select(x => x.LoadCondition).Distinct().ToList();
                //if load scenario, rearranging the order in such a way the lc=FLS should be first in Iteration. 
                if (listOflc.Find(p => (long)p.Value == 256) != null)
                {
                    DataAttribute<EnumLoadingCondition> sLoad = new DataAttribute<EnumLoadingCondition>();
                    sLoad = listOflc.Find(p => (long)p.Value == 256);

                    if (sLoad != null)
                    {
                        // The condition with value 256 is moved to the front so it is handled
                        // first, while the other conditions keep their relative order.
                        int index = listOflc.FindIndex(p => (long)p.Value == 256);
                        listOflc.RemoveAt(index);
                        listOflc.Insert(0, sLoad);
                        //signal stress case moved to first iteration so get the id and add it again
                        //If LC=FLs there is not id 8 signal available
                        if (sLoad.Tags != null && sLoad.Tags.Count > 1)
                        {
                            if (sLoad.Tags.Where(q => q.ID == EnumLoadSetId.SIGNAL_STRESS.ToString()) != null)
                            {
                                Composite id = sLoad.Tags.Where(q => q.ID == EnumLoadSetId.SIGNAL_STRESS.ToString()).FirstOrDefault();
                                // The SIGNAL_STRESS load-set tag of that condition is taken out
                                // and added back with an empty code and description.
                                sLoad.RemoveTag(id);
                                sLoad.AddTag(id, "", "");
                            }
                        }
                    }
                }

                foreach (DataAttribute<EnumLoadingCondition> item in listOflc)
                {
                    // The display name of the enum value labels the condition result, giving
                    // "<name> condition required net thickness" in mm.
                    string testName = this.GetDisplayName(item.Value.ToString());
                    tmax = new DataAttribute<double>(0, "" + testName + " condition required net thickness", "mm");
                    if (item.Tags != null && item.Tags.Count() > 0)
                    {
                        lstreqThickness = new List<double>();

                        foreach (Composite id in item.Tags)
                        {
                            // One attribute per load set, labelled with the load set ID and
                            // starting at 0.
                            LoadSetIDreqThickness = new DataAttribute<double>(0, "Required net thickness for design load set " + id.ID, "mm");
                            if (id.Tags != null)
                            {
                                // More than one child tag marks a static plus dynamic load set:
                                // the helper adds every child as a tag and sets the value to the
                                // largest "Required net thickness in Load case" child, so children
                                // 11.2 and 12.8 give 12.8.
                                if (id.Tags.Count > 1)
                                {
                                    this.DynamicMaxThickness(id, ref LoadSetIDreqThickness, stiffenerProp);
                                    lstreqThickness.Add(LoadSetIDreqThickness.Value);
                                }
                                if (id.Tags.Count == 1 && id.Tags[0].DisplayName.StartsWith("Required net thickness"))
                                {
                                    LoadSetIDreqThickness.DisplayName = LoadSetIDreqThickness.DisplayName + " (S load scenario)";
                                    if (id.Tags[0].Tags != null)
                                    {
                                        LoadSetIDreqThickness.Tags = id.Tags[0].Tags;
                                    }
                                    LoadSetIDreqThickness.Value = Convert.ToDouble(id.Tags[0].ID);
                                    lstreqThickness.Add(Convert.ToDouble(id.Tags[0].ID));
                                }
                                // Only load sets that ended up with tags are attached to the
                                // condition, so a load set with no children, or with a single
                                // child of another name, is dropped.
                                if (LoadSetIDreqThickness.Tags != null && LoadSetIDreqThickness.Tags.Count > 0)
                                {
                                    // Default rule reference; for AC_LE_03L the strake type
                                    // switches it, with ShellandDeck or Bilge constituent strakes
                                    // getting 2-1-3/2.4.2 and Deck constituent strakes getting
                                    // 2-1-3/2.3.2.
                                    string code = "1-6-5/1.1.1";
                                    if (item.Value == EnumLoadingCondition.AC_LE_03L)  //SUP
                                    {
                                        if (stiffenerProp.StrakeType.Value == StrakeTypes.ShellandDeck_ConstituentStrake || stiffenerProp.StrakeType.Value == StrakeTypes.Bilge_ConstituentStrake)  //BIL, SHE
                                        {
                                            code = "2-1-3/2.4.2";
                                        }

                                    }
                                    if (item.Value == EnumLoadingCondition.AC_LE_03L && stiffenerProp.StrakeType.Value == StrakeTypes.Deck_ConstituentStrake)  //DK
                                    {
                                        code = "2-1-3/2.3.2";
                                    }

                                    tmax.AddTag(LoadSetIDreqThickness, code, "");
                                }
                            }
                        }
                    }

                    //Added this loop to check cases in case of LC=AC We will have FLS, MSL, SUP,.....

                    if (lstreqThickness.Count > 0)
                    {
                        // The condition takes the largest load-set value, so load sets of 12.5,
                        // 13.0 and 11.9 mm give 13.0.
                        tmax.Value = lstreqThickness.Max();
                    }
                    //Its because FLS case is not tagged.and tagged for other cases i.e.MSL, SUP.
                    if (tmax.Tags != null && tmax.Tags.Count > 0)
                    {
                        // Unlike the load-set step, this step does not switch Bilge strakes, so
                        // they keep 1-6-5/1.1.1 at condition level under AC_LE_03L.
                        string code = "1-6-5/1.1.1";
                        if (item.Value == EnumLoadingCondition.AC_LE_03L && stiffenerProp.StrakeType.Value == StrakeTypes.ShellandDeck_ConstituentStrake)  //SHE
                        {
                            code = "2-1-3/2.4.2";
                        }
                        else if (item.Value == EnumLoadingCondition.AC_LE_03L && stiffenerProp.StrakeType.Value == StrakeTypes.Deck_ConstituentStrake)  //DK
                        {
                            code = "2-1-3/2.3.2";
                        }

                        // Each tagged condition becomes one tag of RequiredNetThickness, which
                        // only grows here and is never cleared.
                        stiffenerIM.RequiredNetThickness.AddTag(tmax, code, "");
                    }
                }
            }
        }
        #endregion

        #region DynamicMaxThickness
        /// <summary>
        /// StiffenerCalculator.DynamicMaxThickness
        /// </summary>
        private void DynamicMaxThickness(Composite id, ref DataAttribute<double> LoadSetIDreqThickness, StiffenerProperty stiffenerProp)
        {
            List<double> lstreqThickness = new List<double>();
            // Renames the caller's attribute with the scenario suffix, so the caller sees the new
            // name together with the tags and value set below.
            LoadSetIDreqThickness.DisplayName = LoadSetIDreqThickness.DisplayName + " (S+D load scenario)";
            lstreqThickness = new List<double>();
            // get t tmax for each load set
            foreach (Composite tagVal in id.Tags)
            {
                // Every child becomes a tag of the load set, whatever its name.
                LoadSetIDreqThickness.AddTag(tagVal, "", "");
                // Only children labelled "Required net thickness in Load case…" count toward the
                // value, and their ID string is parsed as the thickness.
                if (tagVal.DisplayName.StartsWith("Required net thickness in Load case"))
                {
                    lstreqThickness.Add(Convert.ToDouble(tagVal.ID));
                }
                // For Maximum_Dynamic_Load or Maximum_Dynamic load sets, each child's Code is
                // overwritten according to strake type; other strakes and other load sets keep
                // their codes, and the continue skips the second check, which a Deck strake could
                // not match anyway.
                if ((id.ID == EnumLoadSetId.Maximum_Dynamic_Load.ToString()) || (id.ID == EnumLoadSetId.Maximum_Dynamic.ToString()))
                {
                    if (stiffenerProp.StrakeType.Value == StrakeTypes.Deck_ConstituentStrake)  //DK
                    {
                        tagVal.Code = "2-1-3/2.3.2";
                        continue;
                    }
                }
                if ((id.ID == EnumLoadSetId.Maximum_Dynamic_Load.ToString()) || (id.ID == EnumLoadSetId.Maximum_Dynamic.ToString()))
                {
                    if (stiffenerProp.StrakeType.Value == StrakeTypes.ShellandDeck_ConstituentStrake || stiffenerProp.StrakeType.Value == StrakeTypes.Bilge_ConstituentStrake)  //BIL, SHE
                    {
                        tagVal.Code = "2-1-3/2.4.2";
                    }
                }
            }
            // With no matching child the value stays as the caller created it, which is 0.
            if (lstreqThickness.Count > 0)
            {
                LoadSetIDreqThickness.Value = lstreqThickness.Max();
            }
        }
        #endregion

        #region MaxSectionModulus
        /// <summary>
        /// StiffenerCalculator.MaxSectionModulus
        /// </summary>
        /// <param name="stiffenerIM"></param>
        private void MaxSectionModulus(StiffenerIntermediate stiffenerIM)
        {
            // Mirrors MaxThickness for modulus in cm3, using the fixed code "1-6-5/ 1.1.2" at
            // every level with no strake-type switch.
            if (stiffenerIM.LoadSets != null)
            {
                List<double> lstreqThickness = new List<double>();
                DataAttribute<double> LoadSetIDreqThickness = new DataAttribute<double>(0);
                DataAttribute<double> tmax = new DataAttribute<double>(0);

                // get the distinct loadingconditions from Loadset under Stiffenerintermediate
                List<DataAttribute<EnumLoadingCondition>> listOflc = stiffenerIM.LoadSets.Select(x => x.LoadCondition).Distinct().ToList();
                //if load scenario, rearranging the order in such a way the lc=FLS should be first in Iteration. 
                if (listOflc.Find(p => (long)p.Value == 256) != null)
                {
                    DataAttribute<EnumLoadingCondition> sLoad = new DataAttribute<EnumLoadingCondition>();
                    sLoad = listOflc.Find(p => (long)p.Value == 256);

                    if (sLoad != null)
                    {
                        // Same reordering as in MaxThickness, so the condition with value 256 is
                        // handled first.
                        int index = listOflc.FindIndex(p => (long)p.Value == 256);
                        listOflc.RemoveAt(index);
                        listOflc.Insert(0, sLoad);
                        //signal stress case moved to first iteration so get the id and add it again
                        //If LC=FLs there is not id 8 signal available
                        if (sLoad.Tags != null && sLoad.Tags.Count > 1)
                        {
                            if (sLoad.Tags.Where(q => q.ID == EnumLoadSetId.SIGNAL_STRESS.ToString()) != null)
                            {
                                Composite id = sLoad.Tags.Where(q => q.ID == EnumLoadSetId.SIGNAL_STRESS.ToString()).FirstOrDefault();
                                sLoad.RemoveTag(id);
                                sLoad.AddTag(id, "", "");
                            }
                        }
                    }
                }

                foreach (DataAttribute<EnumLoadingCondition> item in listOflc)
                {
                    string testName = this.GetDisplayName(item.Value.ToString());

                    // Labels the condition result "<name> condition Required net modulus" in cm3.
                    tmax = new DataAttribute<double>(0, "" + testName + " condition Required net modulus", "cm3");

                    // The code is set on the condition result itself and is passed again when that
                    // result is tagged onto RequiredSectionModulus.
                    tmax.Code = "1-6-5/ 1.1.2";

                    if (item.Tags != null && item.Tags.Count() > 0)
                    {
                        lstreqThickness = new List<double>();

                        foreach (Composite id in item.Tags)
                        {
                            LoadSetIDreqThickness = new DataAttribute<double>(0, "Required net modulus for Design load set " + id.ID, "cm3");
                            if (id.Tags != null)
                            {
                                // The DesignLoadSet load set also carries
                                // stiffenerIM.DesignNetModulus as a tag, added before its children
                                // are processed; in the single-child case that tag list is
                                // replaced if the child has tags of its own.
                                if (id.ID == EnumLoadSetId.DesignLoadSet.ToString())
                                {
                                    LoadSetIDreqThickness.AddTag(stiffenerIM.DesignNetModulus, "1-6-5/ 1.1.2", "");
                                }

                                if (id.Tags.Count > 1)
                                {
                                    // The two-argument MaxSectionModulus overload reduces the
                                    // several children into LoadSetIDreqThickness, whose Value is
                                    // then collected.
                                    this.MaxSectionModulus(id, ref LoadSetIDreqThickness);

                                    lstreqThickness.Add(LoadSetIDreqThickness.Value);
                                }
                                // A single child named "Required net modulus…" gives a static load
                                // set whose value is that child's ID parsed as a number.
                                if (id.Tags.Count == 1 && id.Tags[0].DisplayName.StartsWith("Required net modulus"))
                                {
                                    LoadSetIDreqThickness.DisplayName = LoadSetIDreqThickness.DisplayName + " (S load scenario)";
                                    if (id.Tags[0].Tags != null)
                                    {
                                        LoadSetIDreqThickness.Tags = id.Tags[0].Tags;
                                    }
                                    LoadSetIDreqThickness.Value = Convert.ToDouble(id.Tags[0].ID);
                                    lstreqThickness.Add(Convert.ToDouble(id.Tags[0].ID));
                                }
                                if (LoadSetIDreqThickness.Tags != null && LoadSetIDreqThickness.Tags.Count > 0)
                                {
                                    tmax.AddTag(LoadSetIDreqThickness, "1-6-5/ 1.1.2", "");
                                }
                            }
                        }
                    }
                    //Added this loop to check cases in case of LC=AC We will have FLS, MSL, SUP,.....
                    if (lstreqThickness.Count > 0)
                    {
                        // The condition takes the largest load-set modulus, so 850 and 910 cm3
                        // give 910.
                        tmax.Value = lstreqThickness.Max();
                    }
                    if (tmax.Tags != null && tmax.Tags.Count > 0)
                    {
                        // Only conditions that gathered load-set tags are added to
                        // RequiredSectionModulus.
                        stiffenerIM.RequiredSectionModulus.AddTag(tmax, "1-6-5/ 1.1.2", "");
                    }
                }
            }
        }
        #endregion
    }
}
