using System;
using System.Linq;
using System.Collections.Generic;
using Csrs.Common.Base;
using Csrs.DataModel.Entities;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// This is the entry point for all operations on Strakes and Stiffener Objects.
    /// All CRUD operations for updating or deleting stiffeners from StiffenerModel must
    /// be done through ModelManger.
    /// </summary>
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        #region Formatting Methods

        /// <summary>
        /// Translates the strake input into sub strakes of unique intersection points
        /// so that the stiffeners can subdivide into finer models.
        /// </summary>
        /// <param name="_secid">Id of the section of the strakes of interest</param>
        public static void CreateSubStrakes(int _secid)
        {
            SectionModel _section = GetSection(_secid);
            List<StrakeModel> lstrks = new List<StrakeModel>();
            // Top-level strakes carry ParentID -2; only they are split into sub-strakes here.
            lstrks = _section.StrakeList
                .FindAll(p => p.GeometryID.Value == -2);
            foreach (StrakeModel _strk in lstrks)
            {
                // Children are rebuilt from scratch on every call, so earlier sub-strakes are
                // dropped from the parent's list. Sub-strakes created by earlier calls are not
                // removed from StrakeList.
                _strk.SubStrake = new List<StrakeModel>();
                //get all the intersections with the sections
                List<Point3D> Ptslist = _section.StrakeListToSplit[_strk.StrakeID.Value].Keys.ToList();
                // Boundary points pack two values into Y and Z: p1 holds the circular start and
                // end, p2 the U start and end. X is 0 so they match the boundary test below.
                Point3D p1 = new Point3D();
                p1.X.Value = 0.0;
                p1.Y.Value = _strk.StartY.Value;
                p1.Z.Value = _strk.StartZ.Value;
                Point3D p2 = new Point3D();
                p2.X.Value = 0.0;
                p2.Y.Value = _strk.EndY.Value;
                p2.Z.Value = _strk.EndZ.Value;
                // The boundary point is added only when no point with X at 0 already sits at the
                // circular start or end position, so it is not added twice.
                if (!Ptslist.Any(p => (p.Y.Value == _strk.StartY.Value || p.Y.Value == _strk.StartZ.Value) ? Math.Abs(p.X.Value - 0.0) < 0.001 : false))
                {
                    Ptslist.Insert(0, p1);
                }
                // This test is the same as the one above, so after p1 is inserted it finds p1 and
                // p2 is never appended.
                if (!Ptslist.Any(p => (p.Y.Value == _strk.StartY.Value || p.Y.Value == _strk.StartZ.Value) ? Math.Abs(p.X.Value - 0.0) < 0.001 : false))
                {
                    Ptslist.Add(p2);
                }
                // Each adjacent pair of points becomes one sub-strake, so n points give n-1
                // children; a list with fewer than two points yields none. Example: 4 points give
                // 3 sub-strakes.
                for (int i = 1; i < Ptslist.Count; i++)
                {
                    _strk.SubStrake.Add(CreateSubStrakeBasedUponPrentStrake
                        (_section, Ptslist[i - 1], Ptslist[i], _strk));
                }
            }
            // All other strakes, including the sub-strakes just added, list themselves as their
            // only child so that every non-top-level entry has a non-empty Children list.
            lstrks = _section.StrakeList
                .FindAll(p => p.GeometryID.Value != -2);
            lstrks.ForEach(delegate(StrakeModel p)
            {
                // An existing Children list is kept and the strake is appended to it, so repeated
                // calls add the same strake more than once.
                p.SubStrake = p.SubStrake != null ? p.SubStrake : (p.SubStrake = new List<StrakeModel>());
                p.SubStrake.Add(p);
            });
        }
        /// <summary>
        /// Creates the sub strake based upon prent strake.
        /// </summary>
        /// <param name="_section">The _section.</param>
        /// <param name="_startpt">The _startpt.</param>
        /// <param name="_endpt">The _endpt.</param>
        /// <param name="_parentstrk">The _parentstrk.</param>
        /// <returns></returns>
        public static StrakeModel CreateSubStrakeBasedUponPrentStrake
            (SectionModel _section, Point3D _startpt, Point3D _endpt, StrakeModel _parentstrk)
        {
            StrakeModel substrk = new StrakeModel();
            substrk.GeometryID.Value = _parentstrk.GeometryID.Value;
            substrk.SubStrake = new List<StrakeModel>();
            // An empty StrakeList gives ID 1. A null StrakeList skips this branch and fails in the
            // else branch.
            if (_section.StrakeList != null && _section.StrakeList.Count == 0)
            {
                substrk.StrakeID.Value = _section.StrakeList.Count + 1;
            }
            else
            {
                //Get the max of the existing strake ids and return maxstrakeid+1
                var lsttemp = _section.StrakeList.Where(p => p.SubStrake != null ? p.SubStrake.Count > 0 : false).ToList();
                var lsttemp_ = lsttemp.SelectMany(tmp => tmp.SubStrake, (tmp, tmp1) => tmp1).ToList();
                substrk.StrakeID.Value = lsttemp_.Count != 0 ? lsttemp_.Max(p => p.StrakeID.Value) + 1
                    : _section.StrakeList.Max(p => p.StrakeID.Value) + 1;
            }
            // The start point supplies the circular start and end, and the end point supplies the
            // U start and end, matching how p1 and p2 pack them.
            substrk.StartY.Value = _startpt.Y.Value;
            substrk.StartZ.Value = _startpt.Z.Value;

            substrk.EndY.Value = _endpt.Y.Value;
            substrk.EndZ.Value = _endpt.Z.Value;

            substrk.MemberType.Value = _parentstrk.MemberType.Value;
            substrk.Material.Value = _parentstrk.Material.Value;
            substrk.Thickness.Value = _parentstrk.Thickness.Value;
            substrk.MemberType.Value = _parentstrk.MemberType.Value;
            substrk.CorrosionAddition.Value = _parentstrk.CorrosionAddition.Value;

            ELineType startpttyp;
            ELineType endpttyp;
            // The start and end points are looked up separately in the parent's line map; a point
            // absent from it counts as Undefined, which covers the inserted boundary points.
            if (_section.StrakeListToSplit[_parentstrk.StrakeID.Value].ContainsKey(_startpt))
            {
                startpttyp = _section.StrakeListToSplit[_parentstrk.StrakeID.Value][_startpt];
            }
            else
            {
                startpttyp = ELineType.Undefined;
            }
            if (_section.StrakeListToSplit[_parentstrk.StrakeID.Value].ContainsKey(_endpt))
            {
                endpttyp = _section.StrakeListToSplit[_parentstrk.StrakeID.Value][_endpt];
            }
            else
            {
                endpttyp = ELineType.Undefined;
            }

            // The region comes from the ordered pair (start type, end type), so swapping a
            // sub-strake's ends can change its mapping. A pair not listed leaves StrakeMapping at
            // its default value.
            if (startpttyp == ELineType.Undefined && endpttyp == ELineType.Outer)
                substrk.StrakeRegion.Value = StrakeRegions.OUTER;
            else if (startpttyp == ELineType.Inner && endpttyp == ELineType.Inner)
                substrk.StrakeRegion.Value = StrakeRegions.INNER;
            else if (startpttyp == ELineType.Undefined && endpttyp == ELineType.Inner)
                substrk.StrakeRegion.Value = StrakeRegions.INNER_END;
            else if (startpttyp == ELineType.Undefined && endpttyp == ELineType.Outer1st)
                substrk.StrakeRegion.Value = StrakeRegions.OUTER;
            else if (startpttyp == ELineType.Outer && endpttyp == ELineType.Inner1st)
                substrk.StrakeRegion.Value = StrakeRegions.OUTER_END;

            else if (startpttyp == ELineType.Inner1st && endpttyp == ELineType.Inner)
                substrk.StrakeRegion.Value = StrakeRegions.OUTER;
            else if (startpttyp == ELineType.Inner1st && endpttyp == ELineType.Outer1st)
                substrk.StrakeRegion.Value = StrakeRegions.OUTER;
            else if (startpttyp == ELineType.Inner && endpttyp == ELineType.Outer1st)
                substrk.StrakeRegion.Value = StrakeRegions.INNER;


            else if (startpttyp == ELineType.Outer1st && endpttyp == ELineType.Inner)
                substrk.StrakeRegion.Value = StrakeRegions.INNER_END;
            else if (startpttyp == ELineType.Outer1st && endpttyp == ELineType.Undefined)
                substrk.StrakeRegion.Value = StrakeRegions.INNER_END;

            else if (startpttyp == ELineType.Inner && endpttyp == ELineType.Undefined)
                substrk.StrakeRegion.Value = StrakeRegions.BOTHRILLS;


            else if (startpttyp == ELineType.Undefined && endpttyp == ELineType.Undefined)
                substrk.StrakeRegion.Value = StrakeRegions.OUTER;
            else if (startpttyp == ELineType.Outer && endpttyp == ELineType.Undefined)
                substrk.StrakeRegion.Value = StrakeRegions.OUTER_END;

            // The sub-strake is added to the section's StrakeList, so it counts toward the ID of
            // the next sub-strake.
            _section.StrakeList.Add(substrk);
            return substrk;
        }


        /// <summary>
        /// Delete all strake.
        /// </summary>
        /// <param name="secID">The sec ID.</param>
        /// <param name="geomID">The geom ID.</param>
        /// <returns></returns>
        public static bool DeleteAllStrake(int secID, int geomID)
        {
            bool success = false;
            var section = GetSection(secID);
            // Every strake of this geometry is removed, sub-strakes included. The method returns
            // false even when strakes were removed.
            section.StrakeList.RemoveAll(p => p.GeometryID.Value == geomID);
            return success;
        }

        /// <summary>
        /// Delete strake.
        /// </summary>
        /// <param name="secID">The sec ID.</param>
        /// <param name="geomID">The geom ID.</param>
        /// <param name="strakeID">The strake ID.</param>
        /// <returns></returns>
        public static bool DeleteStrake(int secID, int geomID, int strakeID)
        {
            bool success = false;

            var section = GetSection(secID);
            // Only strakes matching both the geometry and Index are removed. The result is always
            // false.
            section.StrakeList.RemoveAll(p => p.GeometryID.Value == geomID && p.StrakeID.Value == strakeID);

            if (section.StrakeList != null)
            {
                var count = section.StrakeList.Count;
            }
            return success;
        }
        /// <summary>
        /// Retrieves the StrakeModel list for a specific Section.
        /// </summary>
        /// <param name="secID">Section ID for which the StrakeModel is to e retrieved.</param>
        /// <param name="geomID">Geometry ID for which the StrakeModel is to e retrieved.</param>
        /// <returns>List of StrakeModel for specific Section and Geometry</returns>
        public static List<StrakeModel> GetStrakeList(int secID, int geomID)
        {
            var section = GetSection(secID);

            List<StrakeModel> strakeList = section.StrakeList.FindAll(p => p.GeometryID.Value == geomID).ToList();
            Comparison<StrakeModel> comparison = delegate(StrakeModel p, StrakeModel q)
            {
                // Strakes are ordered by ascending ParentID only, so top-level strakes (-2) come
                // before sub-strakes. List.Sort is not stable, so the order within one ParentID is
                // not fixed.
                return p.GeometryID.Value != q.GeometryID.Value ? p.GeometryID.Value > q.GeometryID.Value ? 1 : -1 : 0;
            };
            strakeList.Sort(comparison);
            return strakeList;
        }


        /// <summary>
        /// Determines whether [is strake defined for geometry].
        /// </summary>
        /// <param name="secID">The sec ID.</param>
        /// <param name="geomID">The geom ID.</param>
        /// <returns>
        ///   <c>true</c> if [is strake defined for geometry] [the specified sec ID]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsStrakeDefinedForGeometry(int secID, int geomID)
        {
            return GetStrakeList(secID, geomID).Count() > 0;
        }
        /// <summary>
        /// Determines whether [is existing stiffener group] [the specified sec ID].
        /// </summary>
        /// <param name="secID">The sec ID.</param>
        /// <param name="geomID">The geom ID.</param>
        /// <param name="stiffModel">The stiff model.</param>
        /// <returns>
        ///   <c>true</c> if [is existing stiffener group] [the specified sec ID]; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsExistingStiffenerGroup(int secID, int geomID, StiffenerModel stiffModel)
        {
            bool success = false;
            var geom = GetGeometryModel(secID, geomID);
            var section = GetSection(secID);
            // Membership is tested with Contains, so the result depends on StiffenerModel's
            // equality, by reference unless Equals is overridden.
            if (GetStiffenerGroupList(secID, geomID).Contains(stiffModel))
                success = true;
            return success;
        }

        #endregion Formatting Methods
    }
}
