/*
 * Answers per-section strake queries for IDataQueryAPI, with each method implemented explicitly so
 * it is reached only through that interface. Every method first fetches the section through
 * GetSectionById and only inspects it when its StrakeList is non-null and non-empty, otherwise it
 * returns false or 0. The answer then comes from filtering StrakeList by MemberType and, in some
 * methods, by comparing start and end coordinates. No state is kept between calls, so the methods
 * can be called in any order.
 */
using System;
using Csrs.Common;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using System.Windows;
using System.Windows.Media.Media3D;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Newtonsoft.Json;
using Csrs.Common.Base;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager,IDataQueryAPI
    {
        bool IDataQueryAPI.IsUppermostSlopedStrakeOfTopWingStrake(int sectionId, int strakeId)
        {
            // Stays false unless the strake is found among the level wing strakes or is the
            // highest sloped one, and whenever the section or its strake list is missing or empty.
            bool bRetVal = false;
            var strakeModel = new StrakeModel();
            List<StrakeModel> strkTypeDList = new List<StrakeModel>();
            StrakeModel objStrk = null;

            SectionModel sectionModel = GetSectionById(sectionId);
            if (sectionModel != null && sectionModel.StrakeList != null && sectionModel.StrakeList.Count > 0)
            {
                try
                {
                    // Level wing strakes: Z is constant from start to end while Y changes. A match
                    // here returns true at once, so the sloped check below is skipped.
                    strkTypeDList = sectionModel.StrakeList.FindAll(p => (p.MemberType == StrakeTypes.WingTankOrHolds) &&
                        (p.EndZ.Value == p.StartZ.Value) &&
                        !(p.EndY.Value == p.StartY.Value));

                    if (strkTypeDList != null && strkTypeDList.Count > 0)
                    {
                        objStrk = strkTypeDList.FirstOrDefault(a => a.StrakeID == strakeId);
                        if (objStrk != null)
                        {
                            return true;
                        }
                    }

                    // Sloped wing strakes: both Z and Y change between start and end.
                    strkTypeDList = sectionModel.StrakeList.FindAll(p => (p.MemberType == StrakeTypes.WingTankOrHolds) &&
                        (p.EndZ.Value != p.StartZ.Value) &&
                        !(p.EndY.Value == p.StartY.Value));

                    if (strkTypeDList != null && strkTypeDList.Count > 0)
                    {
                        // The sloped strake with the greatest StartY counts as uppermost; for
                        // example, with StartY values of 3.2 and 5.0, the strake starting at 5.0
                        // is picked.
                        strakeModel = strkTypeDList.OrderByDescending(x => x.StartY.Value).FirstOrDefault();
                    }
                    if (strakeModel != null && strakeModel.StrakeID == strakeId)
                    {
                        bRetVal = true;
                    }
                }
                catch (Exception ex)
                {
                    // Any exception raised while filtering or reading coordinate values is logged
                    // and turns into false, so callers never see it.
                    CsrsFrameworkHelper.Log("Exception - IsUppermostSlopedStrakeOfTopWingStrake: ", ex, EnumCategory.Error, EnumPriority.Medium);
                    return false;
                }
            }
            return bRetVal;
        }

        double IDataQueryAPI.GetRadiusByStrakeId(int sectionId, int strakeId)
        {
            double radi = 0.0d;
            SectionModel sectionModel = GetSectionById(sectionId);
            StrakeModel strakeModel = null;
            if (sectionModel != null && sectionModel.StrakeList != null && sectionModel.StrakeList.Count > 0)
            {
                try
                {
                    strakeModel = sectionModel.StrakeList.FirstOrDefault(p => p.StrakeID == strakeId);
                }
                catch (ArgumentNullException) { }

                // Only Bottom and Deck strakes report a radius; any other type, or a strake ID not
                // in the section, gives 0.
                if (strakeModel != null && (strakeModel.MemberType == StrakeTypes.Bottom || strakeModel.MemberType == StrakeTypes.Deck))
                {
                    radi = strakeModel.Radius.Value;
                }
            }
            return radi;
        }

        bool IDataQueryAPI.IsExposedDeck(int sectionId, int strakeId)
        {
            bool retVal = false;
            SectionModel sectionModel = GetSectionById(sectionId);
            StrakeModel strakeModel = null;
            if (sectionModel != null && sectionModel.StrakeList != null && sectionModel.StrakeList.Count > 0)
            {
                try
                {
                    strakeModel = sectionModel.StrakeList.FirstOrDefault(p => p.StrakeID == strakeId);
                }
                catch (ArgumentNullException) { }

                // Only the OpenDeck member type counts as exposed; other types and unknown IDs
                // give false.
                if (strakeModel != null && strakeModel.MemberType == StrakeTypes.OpenDeck)
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        bool IDataQueryAPI.IsOuterShell(int sectionId, int strakeId)
        {
            bool retVal = false;
            SectionModel sectionModel = GetSectionById(sectionId);
            StrakeModel strakeModel = null;
            if (sectionModel != null && sectionModel.StrakeList != null && sectionModel.StrakeList.Count > 0)
            {
                try
                {
                    strakeModel = sectionModel.StrakeList.FirstOrDefault(p => p.StrakeID == strakeId);
                }
                catch (ArgumentNullException) { }

                // True for SideShell, Bilge, Deck, Bottom and Tumblehome strakes; every other
                // member type, or a missing strake, gives false.
                if (strakeModel != null &&
                    (strakeModel.MemberType == StrakeTypes.SideShell
                       || strakeModel.MemberType == StrakeTypes.Bilge
                       || strakeModel.MemberType == StrakeTypes.Deck
                       || strakeModel.MemberType == StrakeTypes.Bottom
                       || strakeModel.MemberType == StrakeTypes.Tumblehome
                       || strakeModel.MemberType == StrakeTypes.Bottom))

                {
                    retVal = true;
                }
            }
            return retVal;
        }

        bool IDataQueryAPI.IsDoubleBottomOverFullBreadth(int sectionId, int strakeId)
        {
            bool retVal = false;
            // Starts as two zeros, so if either strake list below is empty, avg[1] stays 0 and the
            // result is false.
            double[] avg = new double[2];
            List<StrakeModel> strakeDBList = new List<StrakeModel>();
            List<StrakeModel> strakeInnerBottomList = new List<StrakeModel>();
            SectionModel sectionModel = GetSectionById(sectionId);
            if (sectionModel != null && sectionModel.StrakeList != null && sectionModel.StrakeList.Count > 0)
            {
                try
                {
                    // The two lists gathered here are the DoubleBottom strakes and the SideShell
                    // strakes; the strakeId argument is not used in the test.
                    strakeDBList = sectionModel.StrakeList.FindAll(p => (p.MemberType == StrakeTypes.DoubleBottom));

                    strakeInnerBottomList = sectionModel.StrakeList.FindAll(p => (p.MemberType == StrakeTypes.SideShell));

                }
                catch (ArgumentNullException) { }

                if ((strakeDBList != null && strakeDBList.Count > 0) && (strakeInnerBottomList != null && strakeInnerBottomList.Count > 0))
                {
                    // GetConnectedCorrd is only called when both lists have entries.
                    avg = GetConnectedCorrd(strakeDBList, strakeInnerBottomList);
                }

                // The result rests only on the second element returned by GetConnectedCorrd being
                // non-zero.
                if (avg.Count() > 1 && avg[1] != 0)
                {
                    retVal = true;
                }
            }
            return retVal;
        }

        bool IDataQueryAPI.IsSingleSkinBulkCarrier(int sectionId, int strakeId)
        {
            bool bRetVal = false;
            SectionModel sectionModel = GetSectionById(sectionId);
            List<StrakeModel> strkTypeDList = null;
            if (sectionModel != null && sectionModel.StrakeList != null && sectionModel.StrakeList.Count > 0)
            {
                try
                {
                    strkTypeDList = sectionModel.StrakeList.FindAll(p => (p.MemberType == StrakeTypes.InnerBottom));
                }
                catch (ArgumentNullException) { }

                // The section counts as single skin when it has no InnerBottom strakes at all. A
                // section that is missing or has no strakes returns false, not true.
                if (strkTypeDList.Count == 0)
                {
                    bRetVal = true;
                }
            }

            return bRetVal;
        }

        double IDataQueryAPI.GetExposedDeckHeightBySectionId(int sectionId)
        {
            double height = 0.0d;
            SectionModel sectionModel = GetSectionById(sectionId);
            if (sectionModel != null && sectionModel.StrakeList != null && sectionModel.StrakeList.Count > 0)
            {
                // Both the start and end Y values of every OpenDeck strake are collected; despite
                // the variable names, Z is not read.
                IEnumerable<double> stZvalCords = sectionModel.StrakeList.FindAll(p => (p.MemberType == StrakeTypes.OpenDeck)).Select(strkList => strkList.EndY.Value);
                IEnumerable<double> edZvalCords = sectionModel.StrakeList.FindAll(p => (p.MemberType == StrakeTypes.OpenDeck)).Select(strkList => strkList.StartY.Value);

                if (stZvalCords != null && edZvalCords != null && stZvalCords.Count() > 0 && edZvalCords.Count() > 0)
                {

                    // Union merges the two sets without duplicates and Max takes the largest
                    // value; for example, OpenDeck strakes spanning Y 10 to 12 and 12 to 15 give
                    // {12, 15, 10}, so the height is 15. The descending sort does not change the
                    // result of Max.
                    height = (stZvalCords.Union(edZvalCords)).OrderByDescending(strakZval => strakZval).Max();
                }

            }
            // Stays 0 when the section has no strakes or no OpenDeck strakes.
            return height;
        }
    }
}
