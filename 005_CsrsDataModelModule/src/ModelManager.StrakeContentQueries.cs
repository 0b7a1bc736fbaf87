/*
 * Answers geometric and classification queries about the strakes of one cross section: which
 * content types apply to a strake, whether any strake lies in a band below the section top, which
 * strakes lie between the scantling and ballast draughts, coaming width, side frame length, and
 * whether a strake is an uppermost longitudinal bulkhead. Each method fetches the section through
 * GetSectionModel and filters its StrakeList by member type or Z coordinates. Several methods fill
 * a small context object and pass its predicate methods to LINQ or List filters. Most methods fall
 * back to an empty list, 0.0 or false when the section, its strakes or a match is absent.
 */
using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.PubSubEvents;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        #region Synchronous Contents

        /// <summary>
        /// This method use to get content list by strakeId
        /// </summary>
        /// <param name="sectionId"></param>
        /// <param name="strake"></param>
        /// <returns></returns>
        List<ContentType> IDataQueryAPI.GetContentListByStrakeId(int sectionId, StrakeModel strake)
        {
            // Content types are appended in rule order and then in compartment order; nothing
            // removes duplicates, so the same type can appear more than once.
            List<ContentType> ltContents = new List<ContentType>();
            var section = GetSectionModel(sectionId);

            List<int> strakeIds = new List<int>();
            // The draught is used only by the Shell rule, where it is multiplied by 1000 before
            // comparison with strake Z values.
            double scantlingDraught = GetPrincipleParticularsModel().ScantlingDraught.Value;

            if (section != null && strake != null)
            {
                var strakeType = strake.MemberType.Value;

                // Keel, bottom and bilge strakes always receive Scantlings.
                if (strakeType == (StrakeTypes.Keel)  || strakeType == StrakeTypes.Bottom || strakeType == (StrakeTypes.Bilge))
                {
                    ltContents.Add(ContentType.Scantlings);
                }

                // Inner hull, cross deck, hatch coaming and inner deck strakes always receive
                // LoadingLimits.
                if (strakeType == StrakeTypes.InnerHull || strakeType == StrakeTypes.CROSS_DECK || strakeType == StrakeTypes.HatchCoaming || strakeType == StrakeTypes.INNER_DECK)
                {
                    ltContents.Add(ContentType.LoadingLimits);
                }

                if (strakeType == StrakeTypes.Deck)
                {
                    // Hatch coamings are excluded so that a coaming rising above the deck cannot
                    // become the section top.
                    var strakesWithoutCoaming = section.StrakeList.Where(p => p.MemberType != StrakeTypes.HatchCoaming).ToList();
                    double sectionzmax = strakesWithoutCoaming.OrderByDescending(p => p.EndZ.Value).First().EndZ.Value;
                    double sectionzmin = strakesWithoutCoaming.OrderByDescending(p => p.StartZ.Value).First().StartZ.Value;
                    // Taking the larger of the highest EndZ and the highest StartZ finds the top
                    // whichever end of a strake is stored upward; for example, ends at 15200 and
                    // 14800 give 15200.
                    double sectionTop = Math.Max(sectionzmax, sectionzmin);

                    // This test is on the section as a whole, not on the given strake, so when any
                    // deck strake reaches the section top, every deck strake in that section gets
                    // LoadingLimits.
                    double deckzmax = strakesWithoutCoaming.Where(p => p.MemberType == StrakeTypes.Deck).OrderByDescending(p => p.EndZ.Value).First().EndZ.Value;
                    double deckzmin = strakesWithoutCoaming.Where(p => p.MemberType == StrakeTypes.Deck).OrderByDescending(p => p.StartZ.Value).First().StartZ.Value;
                    double deckTop = Math.Max(deckzmax, deckzmin);

                    // Both tops are rounded to two decimals and then compared within 0.001, so
                    // 15200.004 and 15199.996 both become 15200.00 and count as equal.
                    if (Math.Abs(Math.Round(sectionTop, 2) - Math.Round(deckTop, 2)) <= 0.001)
                    {
                       ltContents.Add(ContentType.LoadingLimits);
                    }
                }

                if ( strakeType == StrakeTypes.Shell)
                {
                    // If either end lies below the scaled draught, the strake gets Scantlings.
                    // With a draught of 12.5, the limit is 12500, so a strake from 11000 to 14000
                    // gets Scantlings and one from 13000 to 16000 gets LoadingLimits.
                    if (strake.StartZ.Value < scantlingDraught * 1000 || strake.EndZ.Value < scantlingDraught * 1000)
                    {
                        ltContents.Add(ContentType.Scantlings);
                    }
                    else
                    {
                        ltContents.Add(ContentType.LoadingLimits);
                    }

                }
            }

            // The rest runs outside the null check above, so a missing section or strake returns
            // the empty list here.
            if (section == null || strake == null)
                return ltContents;
            // The helper is called with a false flag. Each returned strake id that has a
            // compartment assignment then adds that compartment's content type.
            strakeIds = GetStrakesBetweenMemberTypes(false, strake.StrakeID.Value, section.StrakeList);

            foreach (int id in strakeIds)
            {
              // The key is checked before indexing, so ids without an assignment are skipped
              // rather than throwing.
              if (section.ParentStrakeOfStiffenerToCompartmentMap.ContainsKey(id))
                {
                    int assignmentId = section.ParentStrakeOfStiffenerToCompartmentMap[id];
                    

                    CompartmentInformation longMember = GetLongMemberInformation(assignmentId);
                    // Assignments whose compartment information cannot be found add nothing.
                    if (longMember != null)
                    {
                        ltContents.Add((longMember.ContentType.Value));
                    }
                }
              
            }
            
            return ltContents;
        }

        /// <summary>
        /// This method use to check whether strakes are present within 3m below
        /// the highest strake of the cross section
        /// </summary>
        /// <param name="sectionId"></param>
        /// <returns></returns>
        bool IDataQueryAPI.GetStrakes3MeterBelowTankTopByStrakeId(int sectionId, StrakeTypes strakeType, int strakeId)
        {
            // The context carries the strake id and the Z band, and its IsWithinZRange predicate
            // decides which strakes count.
            ZRangeContext m = new ZRangeContext();
            m.strakeId = strakeId;
           
            SectionModel section = GetSectionModel(sectionId);

            // Only EndZ is used for the top here. For example, a highest EndZ of 20000 makes the
            // lower bound 17000.
            m._zMax = section.StrakeList.Select(_strk => _strk.EndZ.Value).Max();                                    
            m._z3Meter = m._zMax - 3000.0;

            // The method returns true as soon as at least one strake satisfies the predicate, and
            // false otherwise.
            var SelLt2StrakesBelowTurretDeck = section.StrakeList.Where(m.IsWithinZRange);
            if (SelLt2StrakesBelowTurretDeck.Count() == 0)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        /// <summary>
        /// This method gets the strake ids between given member strakes
        /// </summary>
        List<int> IDataQueryAPI.GetStrakesBetweenMemberTypes(int sectionId, StrakeTypes strakeType1, StrakeTypes strakeType2)
        {
            List<int> strakeIds = new List<int>();
            SectionModel section = GetSectionModel(sectionId);

            return strakeIds;
        }

        /// <summary>
        /// This method gets the strakes between scantling and ballast draft
        /// </summary>
        List<int> IDataQueryAPI.GetStrakesBetweenScantlingAndBallastDraught(int sectionId)
        {
            // The context holds the two draughts that its IsWithinScantlingBallast predicate
            // compares strakes against.
            ScantlingBallastContext context = new ScantlingBallastContext();
            List<int> intList = new List<int>();

            // Zero defaults mean the list stays empty unless both draughts are loaded.
            context._scantlingD = 0;
            context._ballastD = 0;
            SectionModel objCrossSection = GetSectionModel(sectionId);
            PrincipleParticularsModel deadWeightDetails = GetPrincipleParticularsModel();
            if (objCrossSection != null && deadWeightDetails != null && objCrossSection.StrakeList != null && objCrossSection.StrakeList.Count > 0)
            {
                context._scantlingD = deadWeightDetails.ScantlingDraught.Value;
                context._ballastD = deadWeightDetails.BallastDraught.Value;
                // Both draughts are scaled by 1000 to match strake Z values, so 12.5 becomes 12500
                // and 6.0 becomes 6000.
                context._scantlingD = context._scantlingD * 1000;
                context._ballastD = context._ballastD * 1000;

                try
                {
                    // A zero draught on either side skips filtering entirely and returns the empty
                    // list.
                    if (context._scantlingD != 0 && context._ballastD != 0 )
                    {
                        // The list is only replaced after ToList completes, so an
                        // ArgumentNullException caught below leaves it empty.
                        intList = objCrossSection.StrakeList.Where(context.IsWithinScantlingBallast)
                                                            .Select(item => item.StrakeID.Value).ToList();
                    }
                }

                catch (ArgumentNullException) { }
            }

            return intList;
        }

        /// <summary>
        /// This method get the coaming length using the given strake
        /// </summary>
        double IDataQueryAPI.GetCoamingLengthByStrakeId(int sectionId, int strakeId)
        {
            // The context carries the id that MatchesStrakeIdOnly looks for.
            CoamingContext m = new CoamingContext();
            m.strakeId = strakeId;
            double retvalue = 0.0;
            List<StrakeModel> coamingStrakeList = new List<StrakeModel>();
            StrakeModel coamingStrake = null;
            SectionModel objCrossSection = GetSectionModel(sectionId);
            if (objCrossSection != null && objCrossSection.StrakeList != null && objCrossSection.StrakeList.Count > 0)
            {
                try
                {
                    // Only hatch coaming strakes are searched, so an id belonging to any other
                    // member type yields 0.0.
                    coamingStrakeList = objCrossSection.StrakeList.FindAll(p => p.MemberType == StrakeTypes.HatchCoaming);

                    if (coamingStrakeList != null && coamingStrakeList.Count > 0)
                    {
                        coamingStrake = coamingStrakeList.FirstOrDefault(m.MatchesStrakeIdOnly);
                    }
                }
                catch (ArgumentNullException) { }
                if (coamingStrake != null)
                {
                    // The returned length is the coaming strake's StrakeWidth.
                    retvalue = coamingStrake.StrakeWidth.Value;
                }
            }
            return retvalue;
        }

        /// <summary>
        /// This method gets side strakes length in a compartment
        /// </summary>
        double IDataQueryAPI.GetSideFrameLengthByStrakeId(int sectionId, int strakeId)
        {
            // Index 0 and index 1 hold the two coordinates returned by GetConnectedCorrd; a zero
            // in index 1 is treated as having no usable point.
            double[] sideSPoints = new double[2] { 0, 0 };
            double[] sideEPoints = new double[2] { 0, 0 };
            double retvalue = 0.0;

            List<StrakeModel> objSideStrakelst = new List<StrakeModel>();
            List<StrakeModel> objInnerBottomStrakelst = new List<StrakeModel>();
            List<StrakeModel> objOuterBottomStrakelst = new List<StrakeModel>();

            SectionModel objCrossSection = GetSectionModel(sectionId);
            if (objCrossSection != null && objCrossSection.StrakeList != null && objCrossSection.StrakeList.Count > 0)
            {
                try
                {
                    objSideStrakelst = objCrossSection.StrakeList.FindAll(p => p.MemberType == StrakeTypes.Shell);

                    objInnerBottomStrakelst = objCrossSection.StrakeList.FindAll(p => p.MemberType == StrakeTypes.InnerBottom);

                    objOuterBottomStrakelst = objCrossSection.StrakeList.FindAll(p => p.MemberType == StrakeTypes.Bottom);

                }
                catch (ArgumentNullException) { }
                // All three lists must be non-empty; if the shell, inner bottom or bottom is
                // missing, the method returns 0.0.
                if (objSideStrakelst != null && objSideStrakelst.Count > 0 && objOuterBottomStrakelst != null && objOuterBottomStrakelst.Count > 0 && objInnerBottomStrakelst != null && objInnerBottomStrakelst.Count > 0)
                {

                    // The start point comes from the shell meeting the inner bottom, and the end
                    // point comes from the shell meeting the bottom.
                    sideSPoints = GetConnectedCorrd(objSideStrakelst, objInnerBottomStrakelst);

                    sideEPoints = GetConnectedCorrd(objSideStrakelst, objOuterBottomStrakelst);

                    // A length is produced only when both index-1 values are non-zero and the
                    // start's is greater. For example, a start of (8000, 5000) and an end of
                    // (11000, 1000) give sqrt(4000² + 3000²) = 5000.
                    if (((sideSPoints[1] != 0)) && ((sideEPoints[1] != 0)) && (sideSPoints[1] > sideEPoints[1]))
                    {
                        retvalue = Math.Sqrt(Math.Pow(sideSPoints[1] - sideEPoints[1], 2) + Math.Pow(sideSPoints[0] - sideEPoints[0], 2));
                    }
                }
            }
            return retvalue;
        }

        /// <summary>
        /// This method use to check whether the given strake is uppermost strake of long BLHD
        /// </summary>
        /// <param name="sectionId">cross section Id</param>
        /// <param name="strakeId">strake id</param>
        /// <param name="strakeType">strake type</param>
        /// <returns></returns>
        bool IDataQueryAPI.IsUppermostStrakeOfLongBLHD(int sectionId, int strakeId, StrakeTypes strakeType)
        {
            // The context holds the strake id and the bulkhead list used by its IsMaxBulkhead and
            // MatchesBulkheadId predicates.
            LongBulkheadContext m = new LongBulkheadContext();
            m.strakeId = strakeId;

            bool retValue = false;
            List<StrakeModel> _LonguitudinalBhdLst = new List<StrakeModel>();
            m._longitudinalBulkheadstrakelist = new List<StrakeModel>();
            StrakeModel _primaryNode = null;

            SectionModel objCrossSection = GetSectionModel(sectionId);
            if (objCrossSection != null && objCrossSection.StrakeList != null && objCrossSection.StrakeList.Count > 0)
            {
                try
                {
                    // Only longitudinal bulkhead strakes are considered; any other type yields
                    // false.
                    m._longitudinalBulkheadstrakelist = objCrossSection.StrakeList.FindAll(p => p.MemberType == StrakeTypes.LongitudinalBulkhead);
                    if (m._longitudinalBulkheadstrakelist != null && m._longitudinalBulkheadstrakelist.Count > 0)
                    {
                        // The check works in two stages: first keep the bulkheads that pass
                        // IsMaxBulkhead, then look for the given id among them.
                        _LonguitudinalBhdLst = m._longitudinalBulkheadstrakelist.FindAll(m.IsMaxBulkhead);
                    }

                    if (_LonguitudinalBhdLst != null && _LonguitudinalBhdLst.Count > 0)
                    {
                        _primaryNode = _LonguitudinalBhdLst.FirstOrDefault(m.MatchesBulkheadId);
                    }
                }
                catch (ArgumentNullException) { }
                catch (InvalidOperationException) { }

                // Any caught exception leaves _primaryNode null, so the result is false.
                if (_primaryNode != null)
                {
                    retValue = true;
                }
            }
            return retValue;
        }


        #endregion

      


    }
}
