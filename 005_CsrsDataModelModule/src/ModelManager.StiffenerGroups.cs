/*
 * Creates, stores and looks up stiffener groups and single stiffeners inside a section, filtered
 * by geometry ID. CreateStiffenerGroup only builds a group with its IDs and defaults.
 * AddStiffenerGroup puts that group into the section's group list, where the later lookups find
 * it. CreateStiffeners needs the group to be stored already, because it fetches it through
 * GetStiffenerModel and reads its naming, orientation and web-direction settings. Group and
 * stiffener IDs come from the maximum over the whole section, not over one geometry.
 */
#region using...
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;

using Csrs.Common;
#endregion

namespace Csrs.DataModelModule
{
    public partial class ModelManager
    {
        #region Stiffener

        /// <summary>
        /// Returns the group without storing it. Example: the section's groups have IDs 1, 2 and 5,
        /// and none is on geomID. The new ID is 6, count becomes 0, and the display ID is 1. If one
        /// group were already on geomID, the display ID would be 6 (max 5 + 1). The display ID set
        /// first is later replaced.
        /// </summary>
        public static StiffenerModel CreateStiffenerGroup(int secID, int geomID, StrakeTypes? strType = StrakeTypes.Bottom)
        {
            GeometryModel geomModel = GetGeometryModel(secID, geomID);
            SectionModel section = GetSection(secID);
            StiffenerModel stiffModel = new StiffenerModel();
            stiffModel.Parent = section;
            stiffModel.SetDefaultValues();
            var count = section.StiffenerGroupList.Count;
            if (count > 0)
            {
                stiffModel.StiffenerGroupID.Value = section.StiffenerGroupList.Max(p => p.StiffenerGroupID.Value) + 1;
                // From here on, count is the number of groups on this geometry only. It decides
                // whether the display ID continues the section-wide numbering or starts at 1.
                count = section.StiffenerGroupList.Count(p => p.GeometryID.Value == geomID);
            }
            else { stiffModel.StiffenerGroupID.Value = count + 1; }
            stiffModel.StiffenerGroupDisplayID.Value = stiffModel.StiffenerGroupID.Value;
            stiffModel.GeometryID.Value = geomID;
            stiffModel.StiffenerOffset.Value = EnumOffset.OffsetMiddle;
            stiffModel.StiffenerOffset.InputType = EnumInputType.MakeDynamic;
            // Only these outer-bottom strake types force longitudinal orientation. Any other type,
            // including null, keeps the value from SetDefaultValues.
            if (strType == StrakeTypes.OuterBottomSeallates || strType == StrakeTypes.OuterBottomWithLongiWithoutLower
               || strType == StrakeTypes.OuterBottomWithLower ||
               strType == StrakeTypes.OuterBottomWithoutLongi)
            {
                stiffModel.StiffenerOrientation.Value = OrientationType.Longitudinal;
            }
            var max = count>0 ? section.StiffenerGroupList.Max(p => p.StiffenerGroupID.Value) : count;
            stiffModel.StiffenerGroupDisplayID.Value = max + 1;
            stiffModel.StiffenerGroupDisplayID.InputType = EnumInputType.Read;
            return stiffModel;
        }

        public static void AddStiffenerGroup(int secID, int geomID, StiffenerModel stiffModel)
        {
            var section = ModelManager.GetSection(secID);
            section.StiffenerGroupList.AddUniqueItem(stiffModel);
            var geomModel = GetGeometryModel(secID, geomID);
        }

        /// <summary>
        /// Filters groups by geometry ID. An empty list means the geometry has no groups, which
        /// IsStiffenerDefinedForGeometry relies on.
        /// </summary>
        public static List<StiffenerModel> GetStiffenerGroupList(int secID, int geomID)
        {
            SectionModel section = GetSection(secID);
            return section.StiffenerGroupList.FindAll(p => p.GeometryID.Value == geomID);
        }
        public static List<StiffenerProperty> GetAllStiffenersList(int secID, int geomID)
        {
            SectionModel section = GetSection(secID);
            return section.StiffenersList.FindAll(p => p.GeometryID.Value == geomID);
        }
        public static List<StiffenerProperty> GetStiffenersListInStiffGroup(int secID, int geomID, int stiffGrpID)
        {
            SectionModel section = GetSection(secID);
            return section.StiffenersList.FindAll(p => p.GeometryID.Value == geomID && p.StiffGroupID.Value == stiffGrpID);
        }

        public static bool IsStiffenerDefinedForGeometry(int secID, int geomID)
        {
            return GetStiffenerGroupList(secID, geomID).Count > 0;
        }
        /// <summary>
        /// Returns null when no group on this geometry has the given ID.
        /// </summary>
        public static StiffenerModel GetStiffenerModel(int secID, int geomID, int stiffGroupId)
        {
            SectionModel section = GetSection(secID);
            return section.StiffenerGroupList.FirstOrDefault(p => p.GeometryID.Value == geomID && p.StiffenerGroupID.Value == stiffGroupId);
        }
        /// <summary>
        /// Adds one stiffener per entry of posList. Each entry is read at indexes 1 and 2, so it
        /// needs at least three elements. The new IDs are appended to stiffID in the same order.
        /// </summary>
        public static void CreateStiffeners(int secId, int geomID, int stiffGroupId, List<double[]> posList,
            ref List<int> stiffID)
        {
            SectionModel section = GetSection(secId);
            GeometryModel geomModel = GetGeometryModel(secId, geomID);
            StiffenerModel stiff = GetStiffenerModel(secId, geomID, stiffGroupId);
            StiffenerProperty stiffener = null;
            var count1 = 1;
            string name = null;
            foreach (var values in posList)
            {
                // When a user ID is set and ordering is Yes, the name is the user ID plus the
                // running counter. Without a user ID, the name has the form St<groupID>_<counter>,
                // for example St6_1, St6_2.
                if (stiff.StiffenerUserID.Value != null)
                {
                    if (stiff.StiffenerOrder.Value == EnumIDOrder.Yes)
                    {
                        name = stiff.StiffenerUserID.Value + count1.ToString();
                    }
                }
                else
                {
                    name = "St" + stiff.StiffenerGroupID.Value.ToString() + "_" + count1.ToString();
                }
                stiffener = new StiffenerProperty(name, values[1], values[2]);
                stiffener.Parent = section;
                stiffener.SetDefaultValues(name, values[1], values[2]);
                // The ID is one more than the section's current maximum, or 1 when the list is
                // empty. Because each stiffener is added at the end of the loop, the next one gets
                // the following ID.
                stiffener.ID.Value = section.StiffenersList.Count > 0 ? section.StiffenersList.Max(p => p.ID.Value) + 1 : section.StiffenersList.Count + 1;
                stiffID.Add(stiffener.ID.Value);
                stiffener.StiffGroupID.Value = stiffGroupId;
                stiffener.GeometryID.Value = geomID;
                var stiffName = stiffener.StiffDisplayID;
                // Any display ID already set is kept. Otherwise it is the number of stiffeners
                // already on this geometry plus one, which grows as each stiffener is added.
                stiffName.Value = stiffName.Value ?? (section.StiffenersList.Count(p => p.GeometryID.Value == geomID) + 1).ToString();
                stiffener.StiffDisplayID.InputType = EnumInputType.Read;
                stiffener.StiffenerOrientation.Value = stiff.StiffenerOrientation.Value;
                // The angle is set only for dynamic input. Longitudinal gives 90, Symmetric gives
                // 0 and Transverse gives 180. Any other web direction leaves the default angle.
                if (stiffener.Angle.InputType == EnumInputType.MakeDynamic)
                {
                    if (stiff.StiffenerWebDir.Value == EnumWebDirection.Longitudinal)
                    {
                        stiffener.Angle.Value = 90;
                    }
                    else if (stiff.StiffenerWebDir.Value == EnumWebDirection.Symmetric)
                    {
                        stiffener.Angle.Value = 0;
                    }
                    else if (stiff.StiffenerWebDir.Value == EnumWebDirection.Transverse)
                    {
                        stiffener.Angle.Value = 180;
                    }
                }
                section.StiffenersList.AddUniqueItem(stiffener);
                count1++;
            }
        }
        #endregion
    }
}
