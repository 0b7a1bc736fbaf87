/*
 * Answers section-level queries for IDataQueryAPI by loading a section model and reading the maps
 * it already holds between EPP IDs, 2D space IDs, compartment IDs, stiffener IDs and strake IDs.
 * Several queries chain these maps: an EPP ID gives space IDs through GetValue, a space ID gives a
 * compartment ID, and a compartment ID gives compartment information. The freeboard deck-at-side
 * point is instead computed from strake geometry. It is kept in static fields shared by all
 * instances until another section or deck is asked for, or until InitializeUniqueValuesForASection
 * clears it. Most queries return an empty list or a default point when the section or its map is
 * missing.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.StiffenerLibrary;
using System;
using Csrs.Common;
using System.Collections.Generic;
using System.Linq;

namespace Csrs.DataModelModule
{
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        #region IDataQueryAPI Methods

        /// <summary>
        /// Finds the deck-at-side point for a section. With a gunwale present, it is the gunwale to
        /// side-shell connection. Without one, it is taken from the deck strake with the largest
        /// StartY. The result carries Y in Y and Z in Z, and X is left at its default.
        /// </summary>
        Point3D IDataQueryAPI.GetZFreeboardDeckAtSideBySectionId(int sectionId, bool isForecastleDeck)
        {
            try
            {
                // The cached point is returned for later calls on the same section and deck;
                // another section or deck, or InitializeUniqueValuesForASection, recomputes it.
                if (m_deckPoint3d != null && m_deckPoint3dSectionId == sectionId && m_deckPoint3dIsForecastle == isForecastleDeck)
                {
                    return m_deckPoint3d;
                }

                // Only the gunwale branch uses this deck type, to find where the gunwale meets the
                // deck.
                StrakeTypes _deck;
                if (isForecastleDeck == true)
                {
                    _deck = StrakeTypes.ForecastleDeck;
                }
                else
                {
                    _deck = StrakeTypes.Deck;
                }

                // The cache key is written before the computation, so the next call with the same
                // key returns this same object.
                m_deckPoint3d = new Point3D();
                m_deckPoint3dSectionId = sectionId;
                m_deckPoint3dIsForecastle = isForecastleDeck;
                // Despite their names, minY ends up holding a Z value and maxY a Y value. Both
                // stay 0 when no branch below assigns them.
                double minY = 0;
                double maxY = 0;
                SectionModel sectionModel = GetSectionBySectionId(sectionId);
                // MemberType.Value is nullable, so strakes with no type are kept as null entries,
                // and only Continue strakes are dropped. The list serves only to test for
                // emptiness and for a gunwale.
                List<StrakeTypes?> strakeTypesList = sectionModel.StrakeList
                                                         .Where(x => !x.MemberType.Value.HasValue || x.MemberType.Value != StrakeTypes.Continue)
                                                         .Select(strakeMemList => strakeMemList.MemberType.Value).ToList();
                int isgunwaleDeck = 0;

                // A section whose strakes are all Continue, or that has no strakes, skips both
                // branches and returns Y 0, Z 0.
                if (strakeTypesList.Count > 0)
                {
                    if (!strakeTypesList.Contains(StrakeTypes.Gunwale))
                    {
                        isgunwaleDeck = 0;
                    }
                    else
                    {
                        isgunwaleDeck = 1;
                    }

                    StrakeModel strakeGuwale = sectionModel.StrakeList.FirstOrDefault(p => p.MemberType.Value == StrakeTypes.Gunwale);

                    if (isgunwaleDeck == 1)
                    {
                        Point3D _gunwldckconnectdcoor = null;

                        // A gunwale is known to exist here, so exactly one of the two calls below
                        // runs: the single-strake overload for one gunwale, or the list overload
                        // for several.
                        List<StrakeModel> listOfGunwales = sectionModel.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.Gunwale);
                        StrakeModel deck = null;

                        if (listOfGunwales != null && listOfGunwales.Count == 1)
                        {
                            _gunwldckconnectdcoor =
                            GunwaleAndDeckConnectDcoor(listOfGunwales[0], sectionModel.StrakeList.FindAll(p => p.MemberType.Value == _deck), out deck);
                        }
                        else if (listOfGunwales != null && listOfGunwales.Count > 1)
                        {
                            _gunwldckconnectdcoor =
                            GunwaleAndDeckConnectDcoor(listOfGunwales, sectionModel.StrakeList.FindAll(p => p.MemberType.Value == _deck));
                        }

                        // Sheer strakes count as shell here, so a gunwale that meets a sheer
                        // strake is handled the same way as one that meets the side shell.
                        Point3D _gunwlsideshlconnectdcoor =
                         GunwaleAndDeckConnectDcoor(sectionModel.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.Gunwale), 
                         sectionModel.StrakeList.FindAll(p => p.MemberType.Value == StrakeTypes.SideShell || p.MemberType.Value == StrakeTypes.SheerStrake));
                        // These lookups confirm that some strake actually lies at each connection
                        // point before the point is used.
                        StrakeModel gunwaleStrake = sectionModel.StrakeList.Find(p => IsStrakeAtConnection(p, _gunwldckconnectdcoor));
                        StrakeModel shellStrake = sectionModel.StrakeList.Find(p => IsStrakeAtConnection(p, _gunwlsideshlconnectdcoor));

                        // If any of the four lookups is null, minY and maxY stay 0 and the
                        // returned point is Y 0, Z 0.
                        if ((strakeGuwale != null) && (gunwaleStrake != null) && (_gunwlsideshlconnectdcoor != null) && (shellStrake != null))
                        {
                            #region Eyeshot Code
                            // The deck at side is where the gunwale meets the shell: minY takes its
                            // Z and maxY its Y.
                            minY = _gunwlsideshlconnectdcoor.Z.Value;
                            maxY = _gunwlsideshlconnectdcoor.Y.Value;
                            #endregion Eyeshot Code
                        }
                    }
                    else
                    {
                        List<StrakeModel> StrakeMemberList = sectionModel.StrakeList.FindAll
                                                             (p => p.MemberType.Value == StrakeTypes.Deck);

                        if (StrakeMemberList != null)
                        {
                            // Example: deck strakes A (StartY 2000, EndY 8000, Z 15000/15200) and
                            // B (StartY 8000, EndY 16000, Z 15200/15400). B has the larger StartY
                            // and is chosen, so minY = 15200 and maxY = 16000, giving Y 16000 and
                            // Z 15200.
                            StrakeModel UpperStakeMember = StrakeMemberList.OrderByDescending(p => p.StartY.Value)
                                                                           .FirstOrDefault();

                            if (UpperStakeMember != null)
                            {
                                minY = Math.Min(UpperStakeMember.StartZ.Value, UpperStakeMember.EndZ.Value);
                                maxY = Math.Max(UpperStakeMember.StartY.Value, UpperStakeMember.EndY.Value);
                            }
                        }
                    }
                }

                // Y receives the outboard value and Z the lower end height, matching the
                // assignments in both branches.
                m_deckPoint3d.Y.Value = maxY;
                m_deckPoint3d.Z.Value = minY;
                return m_deckPoint3d;
            }
            catch (Exception ex)
            {
                // Any failure is logged at high priority, and the caller gets a new Point3D
                // instead of an exception.
                CsrsFrameworkHelper.Log(ex, EnumCategory.Unhandle, EnumPriority.High);
                return new Point3D();
            }
        }

        /// <summary>
        /// InitializeUniqueValuesForASection
        /// </summary>
        public static void InitializeUniqueValuesForASection()
        {
            // Clears the deck point and the breadth-at-draft values; the queries also recompute
            // them when they are asked for another section.
            m_deckPoint3d = null;
            // Nulling the point is enough to force recomputation, because the cache check requires
            // a non-null point.
            m_BreadthAtTlcdraft.Clear();
        }

        List<int> IDataQueryAPI.GetAttachedStiffnerIdsByEppId(int sectionId, int eppId)
        {
            // The list stays empty when the section is missing or has no EPP-to-stiffener entries.
            List<int> stiffnerAttachedEppList = new List<int>();
            SectionModel section = GetSectionBySectionId(sectionId);
            if (section != null && section.EppListForStiffenerID != null && section.EppListForStiffenerID.Count > 0)
            {
                stiffnerAttachedEppList = GetValue(false, eppId, section.EppListForStiffenerID);
            }

            return stiffnerAttachedEppList;
        }

        List<int> IDataQueryAPI.GetAttachedStrakeIdsByEppId(int sectionId, int eppId)
        {
            List<int> strakeAttachedEppList = new List<int>();
            // Delegates to the static helper, so the same lookup can be reached without the
            // interface.
            strakeAttachedEppList = GetAttachedStrakeIdsByEppIdlocal(sectionId, eppId);

            return strakeAttachedEppList;
        }

        private static List<int> GetAttachedStrakeIdsByEppIdlocal(int sectionId, int eppId)
        {
            List<int> strakeAttachedEppList = new List<int>();
            SectionModel section = GetSectionBySectionId(sectionId);
            // The guard checks StrakeList, not the EPP map that is read. A section with no strakes
            // returns empty without consulting that map.
            if (section != null && section.StrakeList != null && section.StrakeList.Count > 0)
            {
                strakeAttachedEppList = GetValue(false, eppId, section.EppIDlistForStrakeID);
            }

            return strakeAttachedEppList;
        }

        List<int> IDataQueryAPI.GetAttached2DSpaceIdByEppId(int sectionId, int eppId)
        {
            List<int> space2DAttachedEppList = new List<int>();

            SectionModel section = GetSectionBySectionId(sectionId);
            List<int> ctypeList = new List<int>();
            // The space IDs are returned only when the section has at least one compartment, even
            // though they come from the EPP-to-space map.
            if (section != null && section.CompartmentList != null && section.CompartmentList.Count > 0)
            {
                ctypeList = GetValue(true, eppId, section.SpaceIdListForEppId);

                space2DAttachedEppList = ctypeList;
            }

            return space2DAttachedEppList;
        }

        //Returns the conttype of specified eppid of 2d space
        List<ContentType> IDataQueryAPI.GetContentTypeByEppId(int sectionId, int eppId)
        {
            List<ContentType> contentTypeLst = new List<ContentType>();

            SectionModel section = GetSectionBySectionId(sectionId);

            List<int> ctypeList = new List<int>();

            // Unlike the neighbouring queries, this one does not require a non-empty compartment
            // list before reading the maps.
            if (section != null)
            {
                ctypeList = GetValue(true, eppId, section.SpaceIdListForEppId);

                // Each space ID is mapped to its compartment ID, then to compartment information.
                // Spaces with no compartment entry or no information are skipped. Several spaces
                // in one compartment add its content type once per space.
                foreach (int cType in ctypeList)
                {
                    if (section.CompartmentIDForSpaceID.ContainsKey(cType))
                    {
                        int compinfoid = section.CompartmentIDForSpaceID[cType];
                        CompartmentInformation compInfo = GetLongMemberInformation(compinfoid);

                        if (compInfo != null)
                        {
                            contentTypeLst.Add(compInfo.ContentType.Value);
                        }
                    }
                }
            }

            return contentTypeLst;
        }

        List<int> IDataQueryAPI.GetAttached3DCompartmentIdEppId(int sectionId, int eppId)
        {
            SectionModel section = GetSectionBySectionId(sectionId);
            List<int> ctypeList = new List<int>();
            List<int> compartmentIdList = new List<int>();
            if (section != null && section.CompartmentList != null && section.CompartmentList.Count > 0)
            {
                ctypeList = GetValue(true, eppId, section.SpaceIdListForEppId);
                // Compartment IDs come out in the order of their space IDs, and repeats are kept.
                // For example, spaces 4 and 7 both in compartment 12 give [12, 12].
                foreach (int cType in ctypeList)
                {
                    if (section?.CompartmentIDForSpaceID != null && section.CompartmentIDForSpaceID.ContainsKey(cType))
                    {
                        compartmentIdList.Add(section.CompartmentIDForSpaceID[cType]);
                    }
                }
            }

            return compartmentIdList;
        }

        Point3D IDataQueryAPI.CalculateLcpByEppId(int sectionId, int Eppid)
        {
            Point3D lstLCP = new Point3D();
            SectionModel section = GetSectionBySectionId(sectionId);

            // The stored position is read only if it has exactly three values, taken as X, Y, Z in
            // millimetres. Any other length, or an unknown EPP ID, returns an unfilled Point3D.
            if (section != null && section.LCPForEPPID != null && section.LCPForEPPID.ContainsKey(Eppid))
            {
                double[] lstPositionData = section.LCPForEPPID[Eppid];
                if (lstPositionData != null && lstPositionData.Count() == 3)
                {
                    lstLCP.X.Value = lstPositionData[0];
                    lstLCP.Y.Value = lstPositionData[1];
                    lstLCP.Z.Value = lstPositionData[2];
                    lstLCP.X.Unit = "mm";
                    lstLCP.Y.Unit = "mm";
                    lstLCP.Z.Unit = "mm";
                }
            }

            return lstLCP;
        }

        //Returns the 2Dspaceid's of specified cid
        List<int> IDataQueryAPI.GetAttached2DSpaceIdByCompartmentId(int sectionId, int CompartmentId)
        {
            SectionModel section = GetSectionBySectionId(sectionId);
            List<int> space2DAttachedCompartmentList = new List<int>();
            // GetContentTypeByEppId indexes this same map by space ID. Here it is passed a
            // compartment ID together with the false flag.
            if (section != null && section.CompartmentIDForSpaceID != null && section.CompartmentIDForSpaceID.Count > 0)
            {
                space2DAttachedCompartmentList = GetValue(false, CompartmentId, section.CompartmentIDForSpaceID);
            }

            return space2DAttachedCompartmentList;
        }

        List<Point3D> IDataQueryAPI.GetCOG(int sectionId, int compartmentId)
        {
            List<Point3D> cogPointLst = new List<Point3D>();

            // Looked up by compartment ID alone, giving a list of one COG or an empty list.
            CompartmentInformation compInfoModel = GetLongMemberInformation(compartmentId);
            if (compInfoModel != null)
            {
                cogPointLst.Add(compInfoModel.COG);
            }

            return cogPointLst;
        }

        List<int> IDataQueryAPI.GetAttachedStiffnerIdsByCompartmentId(int sectionId, int compartmentId)
        {
            List<int> stiffnerAttachedCompartmentList = new List<int>();
            List<int> stiffEppIdList = new List<int>();
            SectionModel section = GetSectionBySectionId(sectionId);

            if (section != null && section.CompartmentIDForSpaceID != null && section.CompartmentIDForSpaceID.Count > 0)
            {
                // Despite its name, this list holds the space IDs attached to the compartment.
                // Stiffener IDs are then gathered from each of those spaces.
                stiffnerAttachedCompartmentList = GetValue(false, compartmentId, section.CompartmentIDForSpaceID);

                try
                {
                    foreach (int attachedEppidValue in stiffnerAttachedCompartmentList)
                    {
                        if (section.StiffenerListForSpaceID != null && section.StiffenerListForSpaceID.Count > 0 && section.StiffenerListForSpaceID.ContainsKey(attachedEppidValue))
                        {
                            // Stiffener lists from all spaces are concatenated, so a stiffener
                            // shared by two spaces appears twice.
                            stiffEppIdList.AddRange(section.StiffenerListForSpaceID[attachedEppidValue]);
                        }
                    }
                }
                catch
                {
                }
            }

            return stiffEppIdList;
        }

        List<int> IDataQueryAPI.GetAttachedStrakeIdsByCompartmentId(int sectionId, int compartmentId)
        {
            SectionModel section = GetSectionBySectionId(sectionId);
            List<int> ctypeList = new List<int>();
            List<int> strakeCompartmentList = new List<int>();

            if (section != null && section.CompartmentIDForSpaceID != null && section.CompartmentIDForSpaceID.Count > 0)
            {
                ctypeList = GetValue(false, compartmentId, section.CompartmentIDForSpaceID);

                // Only the first space ID of the compartment is used. Strakes attached to its
                // other spaces are not included.
                if (ctypeList != null && ctypeList.Count > 0)
                {
                    if (section.StrakeIDListForSpaceID != null && section.StrakeIDListForSpaceID.Count > 0 && section.StrakeIDListForSpaceID.ContainsKey(ctypeList[0]))
                    {
                        // The list stored in the section's map is returned itself, not a copy, so
                        // a caller that changes it changes the section data.
                        strakeCompartmentList = section.StrakeIDListForSpaceID[ctypeList[0]];
                    }
                }
            }

            return strakeCompartmentList;
        }

        #endregion
    }
}
