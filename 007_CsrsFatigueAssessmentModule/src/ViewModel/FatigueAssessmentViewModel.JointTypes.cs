/*
 * Builds the option lists that the fatigue assessment view model offers for joint (detail) type,
 * weld type and weld joint category. PrepareJointType picks list contents from the applied rule
 * version, the ship type reported by the socket service, the default slicing direction and the
 * current plot slice's plate arrangement. It also switches off one of two enable flags.
 * GetFilteredJointTypeList reads FatigueDetailTypeList, so PrepareJointType must have filled that
 * list first. PrepareWeldJointCategory fills WeldJointCategoryList with a fixed set of eight
 * categories and their display labels.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Helpers;
using Csrs.CustomControls;
using Csrs.DataModel.Entities;
using Csrs.DataModel.Entities.Enums;
using Csrs.Interfaces;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.Enumerations;
using Csrs.Stage2.Common.ViewInterfaces;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.FatigueAssessmentModule.ViewModel
{
    public partial class FatigueAssessmentViewModel : BaseViewModel, IFatigueAsmentGTinteractions
    {
        /// <summary>
        /// Each branch replaces FatigueDetailTypeList and WeldTypeList with new lists rather than
        /// editing the old ones. Each branch sets one enable flag to false and never sets either
        /// flag to true, so a flag cleared by an earlier call stays cleared here.
        /// </summary>
        private void PrepareJointType()
        {

            var shiptype = m_socketService.IsPatranShipType();

            var shipmodel = CurrentProject();

            // The rule version value goes through Convert.ToInt32 before comparing. For example, a
            // version of 10 takes this block, giving only Welded and Non Welded in both lists.
            if (Convert.ToInt32(shipmodel.RuleVersionApplied.Value) < 11)
            {
                IsEnableNonWeldedFatigueDetailTypeList = false;
                FatigueDetailTypeList = new List<KeyValuePair<FatigueJointType, string>>();
                FatigueDetailTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.Welded, "Welded"));
                FatigueDetailTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.NonWelded, "Non Welded"));

                WeldTypeList = new List<KeyValuePair<FatigueJointType, string>>();
                WeldTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.Welded, "Welded"));
                WeldTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.NonWelded, "Non Welded"));
            }

            // This test is the exact complement of the one above, so exactly one of the two blocks
            // runs on each call. For example, a version of 11 lands here.
            if (Convert.ToInt32(shipmodel.RuleVersionApplied.Value) >= 11)
            {
                if (shiptype == Csrs.Stage2.Common.Enumerations.PatranShipTypes.ORDW || shiptype == Csrs.Stage2.Common.Enumerations.PatranShipTypes.USV)
                {
                    // Only the Forward result is tested; any other direction value falls to the
                    // else block, which builds the same lists as the pre-11 rules.
                    var isForward = ShipHelper.GetDefaultDirectionForSlicingOptions(shipmodel);
                    if (isForward == Csrs.Common.CommonEntities.Enumeration.ShipType.Forward)
                    {
                        IsEnableBentFatigueDetailTypeList = false;
                        FatigueDetailTypeList = new List<KeyValuePair<FatigueJointType, string>>();
                        FatigueDetailTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.Welded, "Welded"));
                        FatigueDetailTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.Bent, "Bent"));

                        // With no current slice, the extra entry is skipped. The list was just
                        // rebuilt with only Welded and Bent, so the Any check cannot find
                        // NonWelded here. Non Welded is therefore added whenever the slice has the
                        // Structual2DBuckling arrangement.
                        if (CurrentPlotSliceModel != null && CurrentPlotSliceModel.PlateArrangement == FatigueStructureDetails.Structual2DBuckling)
                        {
                            if (!FatigueDetailTypeList.Any(x => x.Key == FatigueJointType.NonWelded))
                            {
                                FatigueDetailTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.NonWelded, "Non Welded"));
                            }
                        }

                        // Unlike the detail list, the weld type list holds all three types
                        // whatever the plate arrangement is.
                        WeldTypeList = new List<KeyValuePair<FatigueJointType, string>>();
                        WeldTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.Welded, "Welded"));
                        WeldTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.Bent, "Bent"));
                        WeldTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.NonWelded, "Non Welded"));
                    }
                    else
                    {
                        IsEnableNonWeldedFatigueDetailTypeList = false;
                        FatigueDetailTypeList = new List<KeyValuePair<FatigueJointType, string>>();
                        FatigueDetailTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.Welded, "Welded"));
                        FatigueDetailTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.NonWelded, "Non Welded"));

                        WeldTypeList = new List<KeyValuePair<FatigueJointType, string>>();
                        WeldTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.Welded, "Welded"));
                        WeldTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.NonWelded, "Non Welded"));
                    }
                }
                else
                {
                    // Ship types other than ORDW and USV under rule 11 or later get the same lists
                    // as the forward ORDW/USV case, with no direction check.
                    IsEnableBentFatigueDetailTypeList = false;
                    FatigueDetailTypeList = new List<KeyValuePair<FatigueJointType, string>>();
                    FatigueDetailTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.Welded, "Welded"));
                    FatigueDetailTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.Bent, "Bent"));

                    if (CurrentPlotSliceModel != null && CurrentPlotSliceModel.PlateArrangement == FatigueStructureDetails.Structual2DBuckling)
                    {
                        if (!FatigueDetailTypeList.Any(x => x.Key == FatigueJointType.NonWelded))
                        {
                            FatigueDetailTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.NonWelded, "Non Welded"));
                        }
                    }

                    WeldTypeList = new List<KeyValuePair<FatigueJointType, string>>();
                    WeldTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.Welded, "Welded"));
                    WeldTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.Bent, "Bent"));
                    WeldTypeList.Add(new KeyValuePair<FatigueJointType, string>(FatigueJointType.NonWelded, "Non Welded"));
                }
            }
        }

        /// <summary>
        /// In every branch of PrepareJointType, the first two entries are Welded plus either Non
        /// Welded or Bent. Taking two therefore drops only a third, buckling-only Non Welded entry.
        /// For example, [Welded, Bent, Non Welded] gives [Welded, Bent], and [Welded, Non Welded]
        /// comes back unchanged as a new list.
        /// </summary>
        private List<KeyValuePair<FatigueJointType, string>> GetFilteredJointTypeList()
        {
            return FatigueDetailTypeList.Take(2).ToList();
        }

        /// <summary>
        /// Replaces any earlier list on each call. The entries keep the order they are added in,
        /// which pairs each category with its display label.
        /// </summary>
        private void PrepareWeldJointCategory()
        {
            WeldJointCategoryList = new List<KeyValuePair<WeldJointCategory, string>>();
            WeldJointCategoryList.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.Cruciform, "Cruciform"));
            WeldJointCategoryList.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.TJoint, "T-Joint"));
            WeldJointCategoryList.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.TransverseAttachment, "Trans.Attachment"));
            WeldJointCategoryList.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.TransverseButtWelds, "Transverse Butt welds"));
            WeldJointCategoryList.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.LogitudinalWelds, "Longitudinal welds or attachments to plate edges"));
            WeldJointCategoryList.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.LogitudinalAttachmentsOnFlatBarOrBulbProfile, "Longitudinal attachments on the flat bar or bulb profile"));
            WeldJointCategoryList.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.LogitudinalAttachmentsAndDoublingPlates, "Longitudinal attachments and doubling plates"));
            WeldJointCategoryList.Add(new KeyValuePair<WeldJointCategory, string>(WeldJointCategory.LogitudinalAttachmentsAndDoublingPlatesSupportedLongitudinally, "Longitudinal attachments and doubling plates supported longitudinally"));
        }
    }
}
