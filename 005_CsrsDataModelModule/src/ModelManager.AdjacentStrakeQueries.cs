/*
 * Answers geometric queries about the strakes of a hull section and saves the project's material
 * list to SQLite. Each query calls GetSection and then GetModelStrake for the section's strake
 * list, finds the given strake by StrakeID, and relates other strakes to it by shared points,
 * matching end coordinates, overlapping axial (Y) ranges, member type, or the chain returned by
 * FindNextStrake. A missing section or strake usually gives 0, 0.0 or an empty list rather than an
 * exception. The compartment query builds on the attached-strake query, which it reaches through a
 * ModelManager resolved from the container. The static save method resolves its SQLite manager and
 * model Root from the Unity container by name.
 */
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Interfaces;
using Microsoft.Practices.Unity;
using System;
using System.CodeDom;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.SqlClient;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Xml.Serialization;
using System.Xml.XPath;
using System.Runtime.CompilerServices;
using Csrs.Common;
using System.Linq.Expressions;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// This class provides the functionality to interact with the persistence layer.
    /// Can have other functionality.
    /// </summary>
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI

    {
        /// <summary>
        /// Returns the IDs of the other strakes that share at least one exact point with the given
        /// strake, each listed once in order of discovery, or an empty list if the strake is not
        /// found in the section.
        /// </summary>
        List<int> IDataQueryAPI.GetAttachedStrakeByStrakeID(int sectionID, int strakeID)
        {
            List<int> oAttachedStrakeByStrakeID = new List<int>();
            var section = GetSection(sectionID);
            var oGetAllStrakes = GetModelStrake(section);
            // The strake list is fetched a second time on the next line; both lookups take the
            // same section.
            var oStrake = oGetAllStrakes.Find(x => x.StrakeID.Value == strakeID);
            var oGetAllStrake = GetModelStrake(section);
            double[] oStrakePts = null;
            if (oStrake != null)
            {
                oStrakePts = oStrake.StrakePts.Value.ToArray<double>();
            }
            else
            {
                CsrsFrameworkHelper.Log("Strake Points not found for Internal strake ID" + strakeID.ToString(),
                    EnumCategory.Business, EnumPriority.Low);
            }
            if (oStrakePts != null)
            {
                // StrakePts is a flat sequence of X, Y, Z triples, so integer division gives the
                // point count; 7 values give 2 points and the extra value is ignored.
                int oDblPtsCount = ((oStrakePts.Count()) / 3);
                for (int i = 0; i < oDblPtsCount; i++)
                {
                    Point3D pt1 = new Point3D();
                    pt1.X.Value = oStrakePts[i * 3];
                    pt1.Y.Value = oStrakePts[i * 3 + 1];
                    pt1.Z.Value = oStrakePts[i * 3 + 2];
                    // Every point of the given strake is compared against every point of every
                    // strake in the section, so the cost grows with the product of the point
                    // counts.
                    for (int j = 0; j < oGetAllStrake.Count; j++)
                    {
                        // pt2 is created once per candidate strake and overwritten for each of its
                        // points, since only the current point is compared.
                        Point3D pt2 = new Point3D();
                        var oGAllStrakePts = oGetAllStrake[j].StrakePts.Value.ToArray<double>();
                        if (oGAllStrakePts == null)
                        {
                            CsrsFrameworkHelper.Log("Strake Points not Found in Ship Data for strake" + oGetAllStrake[j].StrakeName,
                                EnumCategory.Business, EnumPriority.Low);
                            continue;
                        }
                        for (int k = 0; k < oGAllStrakePts.Count() / 3; k++)
                        {
                            pt2.X.Value = oGAllStrakePts[k * 3];
                            pt2.Y.Value = oGAllStrakePts[k * 3 + 1];
                            pt2.Z.Value = oGAllStrakePts[k * 3 + 2];
                            // Coordinates are compared with exact double equality, with no
                            // tolerance. The Contains test removes duplicates and the ID test
                            // excludes the given strake, which always matches its own points.
                            if (pt2.X.Value == pt1.X.Value &&
                                pt2.Y.Value == pt1.Y.Value &&
                                pt2.Z.Value == pt1.Z.Value &&
                                !oAttachedStrakeByStrakeID.Contains(oGetAllStrake[j].StrakeID.Value) &&
                                oGetAllStrake[j].StrakeID.Value != strakeID)
                            {
                                oAttachedStrakeByStrakeID.Add(oGetAllStrake[j].StrakeID.Value);
                            }
                        }
                    }
                }
            }
            return oAttachedStrakeByStrakeID;
        }
        /// <summary>
        /// Returns the depth of openings of the first girder in the section whose Y range overlaps
        /// the given strake's range.
        /// </summary>
        double IDataQueryAPI.GetDepthOfOpeningByGriderStrakeID(int sectionID, int strakeID)
        {

            // Stays 0.0 when the strake is missing or no overlapping girder exists.
            double dbl = 0.0;
            var section = GetSection(sectionID);
            var _currentStrake = GetModelStrake(section).Find(x => x.StrakeID.Value == strakeID);
            // Only strakes whose MemberType equals StrakeTypes.GIRDER are candidates; List.FindAll
            // returns an empty list, not null, when none match.
            var allStrakes = GetModelStrake(section).FindAll(x => (int?)x.MemberType.Value == (int)StrakeTypes.GIRDER);
            if (_currentStrake != null && allStrakes != null)
            {
                // Keeps girders whose axial range overlaps the current strake's. && binds tighter
                // than ||, so the last condition applies only to the third alternative.
                allStrakes = allStrakes.FindAll(x => (x.EndY.Value <= _currentStrake.EndY.Value && x.EndY.Value >= _currentStrake.StartY.Value) || (x.StartY.Value <= _currentStrake.StartY.Value &&
                         x.EndY.Value >= _currentStrake.EndY.Value) || (x.StartY.Value >= _currentStrake.StartY.Value && x.EndY.Value <= _currentStrake.EndY.Value) && (x.StartY.Value <= _currentStrake.EndY.Value));
                if (allStrakes != null)
                {
                    // The first overlapping girder supplies the depth; if none overlaps, the method
                    // returns 0.0.
                    var oPriorityCheck = allStrakes.FirstOrDefault();
                    if (oPriorityCheck != null)
                    {
                        dbl = oPriorityCheck.DepthOfOpeningsInMillimeters;
                    }

                }

            }
            return dbl;
        }
        /// <summary>
        /// Returns the compartments of the strakes attached to the given strake, leaving out the
        /// given strake's own compartments; each ID appears once.
        /// </summary>
        List<int> IDataQueryAPI.GetAttachedComparmentByStrakeID(int sectionID, int strakeID)
        {
            IDataQueryAPI oModelManager = null;
            // GetAttachedStrakeByStrakeID is an explicit interface implementation, so it can only
            // be called through an IDataQueryAPI reference; the container-resolved ModelManager
            // provides one.
            oModelManager = CsrsFrameworkHelper.ResolveContainerObject<ModelManager>("ModelManager");

            List<int> oAttCompartmentIDs = new List<int>();
            //Get All post boundaries for the given strakeID
            var oAttachedBoundaryIDs = oModelManager.GetAttachedStrakeByStrakeID(sectionID, strakeID);
            if (oAttachedBoundaryIDs != null)
            {
                //Get list of attached compartments for the strake ID
                var oCompatIDs = GetCompartmentsByStrakeId(sectionID, strakeID);

                foreach (var attachedBoundariID in oAttachedBoundaryIDs)
                {
                    //Get All compartments for the given attachedBoundariID
                    var oAllAttCompatIDs = GetCompartmentsByStrakeId(sectionID, attachedBoundariID);
                    if (oAllAttCompatIDs != null)
                    {
                        //except can find tells the difference in lists
                        IEnumerable<int> diff = oAllAttCompatIDs.Except(oCompatIDs);
                        foreach (var oAllAttCompatID in diff)
                        {
                            if (!oAttCompartmentIDs.Contains(oAllAttCompatID))
                                oAttCompartmentIDs.Add(oAllAttCompatID);
                        }
                    }
                }
            }
            return oAttCompartmentIDs;
        }
        /// <summary>
        /// Returns the ID of the first strake whose start point (Y, Z) coincides with the given
        /// strake's end point, or 0 if the section, the strake or such a neighbour is missing.
        /// </summary>
        int IDataQueryAPI.GetPreceedingStrakeId(int sectionId, int strakeId)
        {
            List<StrakeModel> strakes = new List<StrakeModel>();
            StrakeModel _succeedingStrake = null;
            StrakeModel _strake = null;
            var section = GetSection(sectionId);
            //Get the all strakes model from the currentShip. 

            if (section != null)
            {
                strakes = GetModelStrake(section);
                if (strakes.Count > 0)
                {
                    _strake = strakes.FirstOrDefault(x => x.StrakeID.Value == strakeId);
                }

                if (_strake != null)
                {
                    // Coordinates are rounded to two decimals before comparing, so an end at
                    // (1.234, 5.678) matches a start at (1.23, 5.68). Math.Round uses
                    // round-half-to-even by default.
                    _succeedingStrake = strakes.FirstOrDefault(x => (Math.Round(x.StartY.Value, 2) == Math.Round(_strake.EndY.Value, 2) && Math.Round(x.StartZ.Value, 2) == Math.Round(_strake.EndZ.Value, 2)));
                }
            }
            return _succeedingStrake != null ? _succeedingStrake.StrakeID.Value : 0;
        }
        /// <summary>
        /// Mirror of GetPreceedingStrakeId: returns the ID of the first strake whose end point (Y,
        /// Z) coincides with the given strake's start point, or 0 if none is found.
        /// </summary>
        int IDataQueryAPI.GetSucceedingStrakeId(int sectionId, int strakeId)
        {

            List<StrakeModel> strakes = new List<StrakeModel>();
            StrakeModel _preceedingStrake = null;
            StrakeModel _strake = null;
            var section = GetSection(sectionId);
            //Get the all strakes model from the currentShip. 

            if (section != null)
            {
                strakes = GetModelStrake(section);
                // FirstOrDefault returns null on an empty list, so this lookup needs no count
                // check.
                _strake = strakes.FirstOrDefault(x => x.StrakeID.Value == strakeId);

                if (_strake != null)
                {
                    _preceedingStrake = strakes.FirstOrDefault(x => (Math.Round(x.EndY.Value, 2) == Math.Round(_strake.StartY.Value, 2) && Math.Round(x.EndZ.Value, 2) == Math.Round(_strake.StartZ.Value, 2)));
                }
            }
            return _preceedingStrake != null ? _preceedingStrake.StrakeID.Value : 0;
        }
        /// <summary>
        /// Collects strakes of the given member type, starting from the one FindNextStrake returns
        /// for the given strake and following the chain until their summed
        /// DepthOfOpeningsInMillimeters reaches distance or no further strake is found.
        /// </summary>
        List<int> IDataQueryAPI.GetAdjacentStrakeByMemberTypeInDistance(int sectionId, int strakeId, StrakeTypes
                                                                 adjacentStrakeType, double distance)
        {
            SectionModel section = GetSection(sectionId);

            List<int> lstAdjacentStrakeIds = new List<int>();
            StrakeModel oCurrentStrake = null;
            List<StrakeModel> allStrakes = new List<StrakeModel>();

            StrakeModel oNextStrake = null;
            List<StrakeModel> oStrakesOfAdjacentType = new List<StrakeModel>();
            try
            {
                if (section != null)
                {
                    allStrakes = GetModelStrake(section);
                    if (allStrakes != null && allStrakes.Count > 0)
                    {
                        oCurrentStrake = allStrakes.FirstOrDefault(strake => strake.StrakeID.Value == strakeId);
                        // Candidates are the strakes of the requested type; the given strake is
                        // taken out when it has that type, so it cannot be returned as its own
                        // neighbour.
                        oStrakesOfAdjacentType = allStrakes.FindAll(strake => (int?)strake.MemberType.Value == (int)adjacentStrakeType);
                        if (oStrakesOfAdjacentType.Any(strake => strake.StrakeID.Value == strakeId))
                        {
                            // Only the first entry with the given ID is removed, so any further
                            // entries sharing that ID stay as candidates.
                            oStrakesOfAdjacentType.Remove(oStrakesOfAdjacentType.FirstOrDefault(strake => strake.StrakeID.Value == strakeId));
                        }
                    }
                }
            }
            catch (ArgumentNullException oArgNullException)
            {
                throw oArgNullException;
            }

            // FindNextStrake is called only with a known current strake and a non-empty candidate
            // list; otherwise oNextStrake stays null and the result is empty.
            if (oStrakesOfAdjacentType != null && oStrakesOfAdjacentType.Count > 0 && oCurrentStrake != null)
            {
                FindNextStrake(oCurrentStrake, oStrakesOfAdjacentType, out oNextStrake);
            }

            if (oNextStrake != null)
            {
                StrakeModel _nextStrake = null;
                _nextStrake = oNextStrake;
                Double oRefAxialposn = 0.0;
                // A first neighbour whose depth already covers the distance is returned on its
                // own.
                if (_nextStrake.DepthOfOpeningsInMillimeters >= distance)
                {
                    lstAdjacentStrakeIds.Add(_nextStrake.StrakeID.Value);
                }
                else
                {
                    lstAdjacentStrakeIds.Add(_nextStrake.StrakeID.Value);
                    // The found strake is removed from the candidates so that later calls to
                    // FindNextStrake cannot return it again.
                    oStrakesOfAdjacentType.Remove(oStrakesOfAdjacentType.FirstOrDefault(strake => strake == _nextStrake));
                    Double dStrakeWebThickness = _nextStrake.DepthOfOpeningsInMillimeters;

                    // dStrakeWebThickness holds the running total of opening depths. Example with
                    // distance 1000 and depths 400, 350 and 300: after the first the total is 400,
                    // after the second 750, after the third 1050, and the loop stops with three
                    // IDs.
                    while (dStrakeWebThickness < distance)
                    {
                        if (_nextStrake != null && oStrakesOfAdjacentType != null && oStrakesOfAdjacentType.Count > 0)
                        {
                            FindNextStrake(_nextStrake, oStrakesOfAdjacentType, out oNextStrake);
                            _nextStrake = oNextStrake;
                        }
                        else
                        {
                            // When no candidates are left, the chain ends and the loop breaks even
                            // if the total is still short of distance.
                            _nextStrake = null;
                        }

                        if (_nextStrake == null)
                        {
                            break;
                        }

                        // Each strake found is added before its depth is counted, so the last ID
                        // in the list is the one whose depth brings the total to distance or
                        // beyond.
                        lstAdjacentStrakeIds.Add(_nextStrake.StrakeID.Value);
                        oRefAxialposn = _nextStrake.DepthOfOpeningsInMillimeters;
                        oStrakesOfAdjacentType.Remove(oStrakesOfAdjacentType.FirstOrDefault(strake => strake == _nextStrake));
                        dStrakeWebThickness = dStrakeWebThickness + oRefAxialposn;

                    }
                }
            }

            return lstAdjacentStrakeIds;
        }

        /// <summary>
        /// Single-step form of the distance query: returns the ID of the strake FindNextStrake
        /// picks among strakes of the given member type, excluding the current strake, or 0 if
        /// there is none.
        /// </summary>
        int IDataQueryAPI.GetAdjacentStrakesByMemberType(int sectionId, StrakeTypes adjacentStrakeType, int currentStrakeId)
        {
            int adjacentStrakeId = 0;
            List<StrakeModel> oGetAllStrakes = new List<StrakeModel>();
            StrakeModel _currentStrake = null;
            StrakeModel _resultStrake = null;
            var section = GetSection(sectionId);
            if (section != null)
            {
                oGetAllStrakes = GetModelStrake(section);
                if (oGetAllStrakes != null && oGetAllStrakes.Count > 0)
                {
                    _currentStrake = oGetAllStrakes.FirstOrDefault(x => x.StrakeID.Value == currentStrakeId);
                    if (_currentStrake != null)
                    {
                        var oAllAdjacentStrakes = oGetAllStrakes.FindAll(x => (int?)x.MemberType.Value == (int)adjacentStrakeType);
                        // The current strake is removed from the candidates when it has the
                        // requested type, so it cannot be its own result.
                        if (oAllAdjacentStrakes.Any(x => x.StrakeID.Value == currentStrakeId))
                            oAllAdjacentStrakes.Remove(oAllAdjacentStrakes.FirstOrDefault(x => x.StrakeID.Value == currentStrakeId));
                        if (oAllAdjacentStrakes != null && oAllAdjacentStrakes.Count > 0)
                            FindNextStrake(_currentStrake, oAllAdjacentStrakes, out _resultStrake);
                    }

                    if (_resultStrake != null)
                    {
                        adjacentStrakeId = _resultStrake.StrakeID.Value;
                    }
                }
            }

            return adjacentStrakeId;
        }

        /// <summary>
        /// Returns the largest Thickness among all strake records that share the given StrakeID, or
        /// 0.0 if the section or the strake is not found.
        /// </summary>
        double IDataQueryAPI.GetMaxThicknessOfAdjacentStrakesByStrakeId(int sectionId, int strakeId)
        {
            List<StrakeModel> oGetAllStrakes = new List<StrakeModel>();
            List<StrakeModel> oStrakesOfSameId = new List<StrakeModel>();
            double dblMaxThickness = 0.0;
            var section = GetSection(sectionId);
            if (section != null)
            {
                oGetAllStrakes = GetModelStrake(section);
                if (oGetAllStrakes != null && oGetAllStrakes.Count > 0)
                {
                    StrakeModel _strake = oGetAllStrakes.FirstOrDefault(x => x.StrakeID.Value == strakeId);
                    if (_strake != null)
                    {
                        //get all strakes with same id
                        oStrakesOfSameId = oGetAllStrakes.FindAll(p => p.StrakeID.Value == strakeId);
                        if (oStrakesOfSameId != null && oStrakesOfSameId.Count > 1)
                        {
                            //get maximum thickness among the above strakes
                            dblMaxThickness = (double)oStrakesOfSameId.Max(p => p.Thickness.Value).Value;
                        }
                        else if (oStrakesOfSameId != null && oStrakesOfSameId.Count == 1)
                        {
                            dblMaxThickness = (double)oStrakesOfSameId[0].Thickness.Value;
                        }
                    }
                }
            }
            return dblMaxThickness;
        }
        /// <summary>
        /// Returns the largest Thickness among the records that share currentStrakeId and also have
        /// the given member type, or 0.0 when no such record exists.
        /// </summary>
        double IDataQueryAPI.GetMaxThicknessOfAdjacentStrakesByStrakeMemberType(int sectionId, StrakeTypes adjacentStrakeType, int currentStrakeId, double distance)
        {
            double dblMaxThickness = 0.0;
            List<StrakeModel> oGetAllStrakes = null;
            List<StrakeModel> oAdjacentStrikesInDistance = null;
            StrakeModel oStrakeofgivenId = null;
            var section = GetSection(sectionId);
            List<StrakeModel> oAllStrakes = new List<StrakeModel>();
            if (section != null)
            {
                oAllStrakes = GetModelStrake(section);
                if (oAllStrakes != null && oAllStrakes.Count > 0)
                {
                    try
                    {
                        oStrakeofgivenId = oAllStrakes.FirstOrDefault(x => x.StrakeID.Value == currentStrakeId);
                        if (oStrakeofgivenId != null)
                        {
                            // Records are matched by the ID of the strake just found, which equals
                            // currentStrakeId, so each record with that ID is included.
                            oGetAllStrakes = oAllStrakes.FindAll(x => x.StrakeID.Value == oStrakeofgivenId.StrakeID.Value);
                        }
                        if (oGetAllStrakes != null)
                        {
                            // Only those records whose MemberType matches adjacentStrakeType take
                            // part in the maximum.
                            oAdjacentStrikesInDistance = oGetAllStrakes.FindAll(x => (int?)x.MemberType.Value == (int)adjacentStrakeType);
                        }
                    }
                    catch (ArgumentNullException)
                    {
                    }
                    // If an ArgumentNullException was caught above, oAdjacentStrikesInDistance is
                    // still null and the method returns 0.0.
                    if (oAdjacentStrikesInDistance != null && oAdjacentStrikesInDistance.Count > 1)
                    {
                        dblMaxThickness = (double)oAdjacentStrikesInDistance.Max(p => p.Thickness.Value).Value;
                    }
                    else if (oAdjacentStrikesInDistance != null && oAdjacentStrikesInDistance.Count == 1)
                    {
                        dblMaxThickness = (double)oAdjacentStrikesInDistance[0].Thickness.Value;
                    }
                }

            }
            return dblMaxThickness;
        }

        /// <summary>
        /// Method to save the materials to sqlite
        /// </summary>
        public static void SaveMaterialsToSqlite(string fileName)
        {
            // Both services are resolved from the shared Unity container by registration name, so
            // those names must match the registrations.
            var unityContainer = Container;
            ISqliteDbManager _sqliteDbManager = unityContainer.Resolve<ISqliteDbManager>("SqliteDBManager");
            Root model = unityContainer.Resolve<Root>("Root");
            var mMaterials = model.ProjectLibrary.MaterialList;
            var mModelStiffenerMaterials = model.ProjectLibrary.StiffenersList;
            // The model's LastUpdateTS is passed along with the materials and is stored with them
            // in the target file.
            var mModelUpdatedTime = model.LastUpdateTS;
            if (mMaterials != null)
            {
                // The materials are written under the "MaterialResource" key to the given SQLite
                // file; nothing is written when the project library has no material list.
                _sqliteDbManager.SaveMaterialsOrStiffenerMaterialsToSqlite("MaterialResource", mMaterials, fileName, mModelUpdatedTime);
            }
        }
    }
}
