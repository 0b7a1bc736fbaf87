/*
 * Builds ID lookup tables in the section data model that link strakes to EPP shapes, spaces to
 * strakes and stiffeners to EPP shapes, and adds geometry helpers for tank filling breadth, strake
 * numbering, outer-shell filtering and screen sizing. CreateEppIDlistForStrakeID walks each
 * geometry's strakes and records the IDs of EPP shapes that lie in the positive X/Y quadrant.
 * CreateStrakeIDListForSpaceID maps each space to its attached geometry IDs and logs every
 * pairing. GetEPPForStiffener maps each stiffener to the EPPs its rectangle intersects. Each of
 * these three builders replaces or clears its dictionary on m_sectionDataModel before filling it.
 */
#region Using namespaces


using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;


using Csrs.DataModel.Entities;
using devDept.Eyeshot;
using devDept.Geometry;
using devDept.Eyeshot.Entities;
using Csrs.Common.CommonEntities.Enumeration;
using Microsoft.Practices.Prism.Logging;
using Point3D = devDept.Geometry.Point3D;
using Point = System.Drawing.Point;
using Line = devDept.Eyeshot.Entities.Line;


#endregion Using namespaces
namespace Csrs.Modeler
{
    internal partial class SectionGeometry : ISerializable
    {
        #region SectionalArea

        /// <summary>
        /// Keys the result by each strake's (int)EntityData. Every qualifying EPP of the strake's
        /// geometry is appended to that strake's list, and the same EPP ID can appear under many
        /// strakes. The returned dictionary is the same instance stored on m_sectionDataModel.
        /// </summary>
        internal Dictionary<int, List<int>> CreateEppIDlistForStrakeID()
        {
            double _startlength=0;double _endlength=0;
            
            m_sectionDataModel.EppIDlistForStrakeID = new Dictionary<int, List<int>>();
            int _geomId=0;
            // Both coordinates must be strictly positive, so a point lying on an axis, such as (0,
            // 5), fails the test.
            Predicate<Point3D> OutpointExpression = _point =>
            {
                return _point.X > 0 && _point.Y > 0;
            };
            foreach (var geomID in LongStrakeList.Keys)
            {
                _geomId = geomID;
                // A geometry is processed only when its own EPP dictionary holds an entry under
                // its own geomID.
                if (m_geomList[geomID].EPPListOfGeometry.ContainsKey(geomID))
                {
                    {
                        var _shpesInMatrix = m_geomList[geomID].EPPListOfGeometry[geomID];
                        foreach (LongStrake _strk in LongStrakeList[geomID])
                        {
                            m_geomList[geomID].DistanceAlongCurve(_strk.StartPoint, out _startlength);
                            _startlength = Math.Round(_startlength, 6);
                            m_geomList[geomID].DistanceAlongCurve(_strk.EndPoint, out _endlength);
                            _endlength = Math.Round(_endlength, 6);
                            foreach (var epp in _shpesInMatrix)
                            {
                                EndPointPosition _eppEnt = epp;
                                if (
                                    OutpointExpression(_eppEnt.StartPoint) == true &&
                                    OutpointExpression(_eppEnt.EndPoint) == true)
                                {
                                    {
                                        {
                                            // The first EPP creates the strake's list. Later EPPs
                                            // are appended without any duplicate check, so a
                                            // repeated EPP ID is stored again.
                                            if (!m_sectionDataModel.EppIDlistForStrakeID.ContainsKey((int)_strk.EntityData))
                                            {
                                                m_sectionDataModel.EppIDlistForStrakeID.Add((int)_strk.EntityData, new List<int>());
                                                m_sectionDataModel.EppIDlistForStrakeID[(int)_strk.EntityData].Add((int)_eppEnt.EntityData);
                                            }
                                            else
                                                m_sectionDataModel.EppIDlistForStrakeID[(int)_strk.EntityData].Add((int)_eppEnt.EntityData);
                                            // For these four EPP kinds, the strake ID is also
                                            // pushed into StrakeIdList on every EPPModel whose
                                            // EPPId matches. Those lists are not cleared here, so
                                            // repeated calls append the same strake ID again.
                                            if ((_eppEnt is LongTransverseBulkhead ||
                                                _eppEnt is LongInnerBulkHead ||
                                                _eppEnt is LongBottom_UShell ||
                                                _eppEnt is LongDiaphram) && m_sectionDataModel != null)
                                                m_sectionDataModel.EppList.Where(temp => temp.EPPId.Value == (int)_eppEnt.EntityData).ToList().ForEach(AddEppId);
                                        }
                                    }
                                }
                            }

                            // Local function that captures the current loop's _strk, so each
                            // EPPModel receives the ID of the strake being processed.
                            void AddEppId(EPPModel _eppModel)
                            {
                                _eppModel.StrakeIdList.Add((int)_strk.EntityData);
                            }
                        }
                    }
                }
            }
            return m_sectionDataModel.EppIDlistForStrakeID;
        }
        /// <summary>
        /// _count is a 1-based ordinal of the space in m_spaceLst and is used only in the log text.
        /// A space whose attached-geometry list is null is skipped entirely.
        /// </summary>
        internal void CreateStrakeIDListForSpaceID()
        {
            m_sectionDataModel.StrakeIDListForSpaceID = new Dictionary<int, List<int>>();
            int _count = 0;
            foreach (var _spc in m_spaceLst)
            {
                _count++;
                if(_spc.GetAttachedGeometries() != null)
                {
                    List<int> _strakList = _spc.GetAttachedGeometries().Select(temp => (int)temp.EntityData).ToList();
                    {
                        // For a duplicate space ID, the first list is kept, but the logging below
                        // still runs for the later duplicate.
                        if (!m_sectionDataModel.StrakeIDListForSpaceID.ContainsKey((int)_spc.EntityData))
                        {
                            m_sectionDataModel.StrakeIDListForSpaceID.Add((int)_spc.EntityData, _strakList);
                        }
                        {
                            m_loggerFacade.Log("Space and Strake Association", Category.Debug, Priority.Medium);
                            foreach (var _strkid in _strakList)
                            {
                              // Looks up the StrakeModel with the matching StrakeID so that its
                              // MemberType can be logged as a StrakeTypes name.
                              StrakeModel _strk =  m_sectionDataModel.StrakeList.Where(x=>x.StrakeID.Value== _strkid).FirstOrDefault();
                            
                                m_loggerFacade.Log("Space Id, " + _count.ToString() +", Associated with Strake , "+ ((StrakeTypes?)_strk.MemberType.Value).ToString() + ",", Category.Debug, Priority.Medium);
                            }


                        }


                    }
                }


            }
        }



        /// <summary>
        /// Filling levels are fractions of tank height. For example, level 0.456 rounds to the key
        /// 0.46. With a tank height of 20, a horizontal line is drawn at Z = minz + 9.2, running
        /// along Y from 0 to the ship breadth at X = 0, and is intersected with every boundary edge
        /// of the space. When two levels round to the same key, the first breadth is kept.
        /// </summary>
        internal void GetFillingBredthForFillingHight(LongSpace _space, List<double> _fillinglevels,
            double _tankhight,double _shipbredth,out Dictionary<double, double> _fillingBredthForFillingLevels,double minz=0)
        {
            _fillingBredthForFillingLevels = new Dictionary<double, double>();
            List<ICurve> _bndCurve = _space.ExtractEdges().ToList();
            foreach (var _vol in _fillinglevels)
            {
                double _volLevel = Math.Round(_vol, 2);
                double breath = 0;
                double _fllinghgt = _volLevel * _tankhight;
                Line __HeightPlanseSectionWire = new Line(new Point3D(0, 0, minz + _fllinghgt),
                    new Point3D(0, _shipbredth, minz + _fllinghgt));
                List<Point3D> _intpnt = new List<Point3D>();
                foreach (var _cur in _bndCurve)
                {
                    // The intersection tolerance is 0.01. A null or empty result adds no points.
                    Point3D[] _pntArray = Curve.Intersection(_cur, __HeightPlanseSectionWire, .01);
                    if (_pntArray != null && _pntArray.Count() > 0)
                    {
                        _intpnt.AddRange(_pntArray.ToList());
                    }
                }

                if (_intpnt.Count > 0)
                {
                    // Breadth is the Y span of all hits. For example, hits at Y = 2.3 and Y = 14.8
                    // give 12.5, which Math.Round stores as 12 because it rounds a midpoint to the
                    // even number. A level whose line misses every edge gets 0.
                    breath = _intpnt.Max(p => p.Y) -
                                  _intpnt.Min(p => p.Y);
                }
                else
                {
                    breath = 0;
                }

                if (!_fillingBredthForFillingLevels.ContainsKey(_volLevel))
                {
                    _fillingBredthForFillingLevels.Add(_volLevel, Math.Round(breath));
                }
            }
        }
        #endregion

        #region Stiffener
        /// <summary>
        /// Clears the existing map and then tests each stiffener's m_rectangle against every EPP in
        /// all entries of its own geometry's EPPListOfGeometry, using a tolerance of 1e-14. The
        /// matching EPP IDs become that stiffener's list, which may be empty. A stiffener ID that
        /// is already present keeps its first list.
        /// </summary>
        internal Dictionary<int,List<int>> GetEPPForStiffener()
        {
            m_sectionDataModel.EppListForStiffenerID.Clear();
            foreach (var _mdlgeom in m_geomList.Values)
            {
                foreach (var _stif in _mdlgeom.LongStiffList)
                {
                    foreach (var _stiffeners in _stif.Value)
                    {
                        LongStiffener _stiifener = _stiffeners;
                        var _intersectedSelectdEppList =   _mdlgeom.EPPListOfGeometry.SelectMany(itm => itm.Value, (itm, epp) => new { itm, epp }).Where(_lam => Intersection(_stiifener.m_rectangle, _lam.epp, 1e-14)).Select(_lam=>(int)_lam.epp.EntityData).ToList();

                        if (_intersectedSelectdEppList!= null && !m_sectionDataModel.EppListForStiffenerID.ContainsKey((int)_stiifener.EntityData))
                        {
                            m_sectionDataModel.EppListForStiffenerID.Add((int)_stiifener.EntityData, _intersectedSelectdEppList);
                        }

                    }
                }
            }
            return m_sectionDataModel.EppListForStiffenerID;
        }
        
        #endregion
      
        #region PrivateMethods    

        /// <summary>
        /// Returns one more than the highest StrakeID found across the top-level strakes and their
        /// direct substrakes. For example, IDs 1, 2 and 5 with a substrake of 7 give 8. An empty
        /// StrakeList gives 1. Deeper substrake levels are not searched.
        /// </summary>
        private int CreateStrakeID(SectionModel _section)
        {
            int _initStrakeId = 0;
            if (_section.StrakeList.Count > 0)
            {
                List<StrakeModel> _childStrake = _section.StrakeList.Where(x => x.SubStrake != null && x.SubStrake.Count > 0).SelectMany(x => x.SubStrake).ToList();
                _initStrakeId = _section.StrakeList.Concat(_childStrake).Max(p => p.StrakeID.Value) + 1;
            }
            else
            {
                _initStrakeId = _section.StrakeList.Count + 1;
            }
            return _initStrakeId;
        }


        /// <summary>
        /// Candidates are strakes with either end at Z = 0, plus strakes whose start and end Y are
        /// both at or beyond _maxYSS. The union is then filtered to drop the listed member types,
        /// leaving the remaining kinds.
        /// </summary>
        private List<StrakeModel> FindOuterShell(SectionModel _section, double _maxYSS)
        {
            var _conRigSide = _section.StrakeList.Where(p => p.StartZ.Value == 0 || p.EndZ.Value == 0).ToList();
            var _nonSideShell = _section.StrakeList.Where(x => x.StartY.Value >= _maxYSS && x.EndY.Value >= _maxYSS).ToList();
            return _conRigSide.Union(_nonSideShell).Where(p => (StrakeTypes?)p.MemberType.Value != StrakeTypes.Shell_Plating
                                                             && (StrakeTypes?)p.MemberType.Value != StrakeTypes.Bottom_Plating
                                                             && (StrakeTypes?)p.MemberType.Value != StrakeTypes.InnerBottom
                                                             && (StrakeTypes?)p.MemberType.Value != StrakeTypes.Girder
                                                             && (StrakeTypes?)p.MemberType.Value != StrakeTypes.Top_Side_Tank
                                                             && (StrakeTypes?)p.MemberType.Value != StrakeTypes.Upper_Deck
                                                             && (StrakeTypes?)p.MemberType.Value != StrakeTypes.NULL
                                                             && (StrakeTypes?)p.MemberType.Value != StrakeTypes.Longitudinal_Bulkhead
                                                             && (StrakeTypes?)p.MemberType.Value != StrakeTypes.Hopper_Plating)
                .ToList();
        }


        /// <summary>
        /// Projects both world points to screen space. p3 is p1's screen X together with its Y
        /// flipped against the viewport height. h and w are the absolute pixel differences between
        /// the two projections, truncated to int. For example, p1 at (100, 40), p2 at (160, 90) and
        /// a height of 600 give p3 = (100, 560), h = 50 and w = 60.
        /// </summary>
        private void Get2DSize(Point3D p1, Point3D p2, out Point p3, out int h, out int w)
        {
            h = 0; w = 0;
            var p2world = m_viewPort.WorldToScreen(p2);
            var p3world = m_viewPort.WorldToScreen(p1);
            p3 = new Point((int)p3world.X, m_viewPort.Height - (int)p3world.Y);

            h = Math.Abs((int)(p3world.Y - p2world.Y));
            w = Math.Abs((int)(p3world.X - p2world.X));


        }


        #endregion PrivateMethods


    }
}
