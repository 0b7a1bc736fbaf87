/*
 * Builds, stores and labels EPP records along section geometries. GenerateEPPForGeometry walks
 * consecutive positions of one geometry and cuts the curve portion between each pair from a
 * geometry that holds both points. It splits that portion at sharp corners and passes each piece
 * through GetBreadth and AddsingleEpp into AddEpp. LoadEpp rebuilds records from the section data
 * model instead, passing stored ids, breadths and labels straight to AddEpp. Both paths share
 * m_eppList, keyed by EPP id, where new ids are taken as its count plus one. The labelling methods
 * read those records, so they only show something after generation or loading.
 */
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;
using Microsoft.Practices.Prism.Logging;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.Serialization;
using System.Security.Permissions;
using System.Windows.Input;
using Point3D = devDept.Geometry.Point3D;
using Arc = devDept.Eyeshot.Entities.Arc;

namespace Csrs.Modeler
{
    /// <summary>
    /// Stores geometry and its entitypointproperty data together
    /// </summary>
    internal partial class SectionGeometry : ISerializable
    {
        internal void GenerateEPPForGeometry(int geomId, ref int eppdisplayid)
        {
            m_loggerFacade.Log("GenerateEppforGeometry Called ", Category.Debug, Priority.None);
            // bIsNeighbourEPPExist and interid carry GetBreadth's run state from one interval to
            // the next. The flag starts true, meaning no run of endpoints whose identifier ends in
            // 1 is pending, and interid counts the EPPs in such a run.
            bool bIsNeighbourEPPExist = true;
            int interid = 0;
            List<Point3D> _positionList;
            // Keys are positions in the dictionary's own order, and values are identifiers whose
            // last decimal digit (identifier % 10) selects the breadth and label rules used below.
            _positionList = m_globaleppPositionList[geomId].Keys.ToList();
            for (int i = 1; i < _positionList.Count; i++)//for all epp points
            {
                var _bufferlength = 0.0;
                List<EndPointPosition> newEPPs = new List<EndPointPosition>();
                // Any geometry whose position dictionary holds both ends of this interval can
                // supply its curve.
                List<int> intervalNeighbours = m_globaleppPositionList.Keys.ToList().Where(key => m_globaleppPositionList[key].ContainsKey(_positionList[i - 1]) && m_globaleppPositionList[key].ContainsKey(_positionList[i])).ToList();
                // geomId is preferred when several geometries share the interval. With no match,
                // FirstOrDefault yields 0, and the interval is skipped unless m_geomList has key
                // 0.
                int neighbourId = intervalNeighbours.Count > 1 && intervalNeighbours.Contains(geomId) ? geomId : intervalNeighbours.FirstOrDefault();
                if (m_geomList.ContainsKey(neighbourId))
                {
                    // _epp comes back null when no portion is found. Then no EPP is made, but an
                    // empty newEPPs list is still registered on the geometry below.
                    m_geomList[neighbourId].GetEPPPortion( _positionList[i - 1], _positionList[i],
                                      out ICurve _epp);
                    // The count is taken before anything is added. The single-piece branch uses
                    // _eppcount + 1 as the new id and reads the record back by that key.
                    int _eppcount = m_eppList.Count;
                    int _capid = 0;
                    if (_epp != null)
                    {
                        int currentidentifier = m_globaleppPositionList[geomId][_positionList[i]];
                        int previousidentifier = m_globaleppPositionList[geomId][_positionList[i - 1]];
                        //For making individual bufferlength
                        ICurve[] indEPP = _epp.GetIndividualCurves();
                        //EPP Merge Manually Start
                        if (indEPP.Count() > 1)
                        {
                            var _span = 0;
                            bool firstcall = true;
                            int identifier = m_globaleppPositionList[geomId][_positionList[i - 1]];

                            // Accumulates pieces that meet smoothly. The accumulation is emitted
                            // as one EPP when a sharp corner or the last piece is reached.
                            CompositeCurve _ccrv = new CompositeCurve();
                            for (int j = 0; j < indEPP.Count() - 1; j++)
                            {

                                ICurve crv = indEPP[j];
                                ICurve nextCurve = indEPP[j + 1];
                                // Uses exact Point3D equality. Pieces that do not meet exactly are
                                // neither merged nor emitted at this joint.
                                if (crv.EndPoint == nextCurve.StartPoint) // checking the tangents at joint
                                {
                                    //To handle composite curve adding the duplicates
                                    if (!_ccrv.CurveList.Contains(crv))
                                    {
                                        _ccrv.CurveList.Add(crv);
                                    }
                                    Vector3D t1 = crv.EndTangent;
                                    Vector3D t2 = nextCurve.StartTangent;
                                    // AngleBetween gives radians, converted to degrees and rounded
                                    // to two decimals. For example, perpendicular pieces give 90,
                                    // above the 30 degree threshold, so the joint counts as a
                                    // corner.
                                    var angle = Math.Round((Vector3D.AngleBetween(t1, t2) % Math.PI) * (180.0 / Math.PI), 2);
                                    if (angle > 30 && angle != 180)
                                    {
                                        // A corner between two arcs or general curves does not
                                        // split. The next piece is picked up by the next
                                        // iteration, and only the last piece closes the
                                        // accumulation and emits it.
                                        if (crv.GetType() == typeof(Arc) || crv.GetType() == typeof(Curve))
                                        {
                                            if (nextCurve.GetType() == typeof(Arc)
                                                || nextCurve.GetType() == typeof(Curve))
                                            {
                                                if (j + 1 == indEPP.Count() - 1)
                                                {
                                                    _ccrv.CurveList.Add(nextCurve);

                                                    if (firstcall)
                                                    {
                                                        // firstcall limits GetBreadth to one call per
                                                        // interval on this path, so its run state advances
                                                        // only once per interval.
                                                        _bufferlength = GetBreadth(ref bIsNeighbourEPPExist, ref interid, out _capid, ref eppdisplayid, currentidentifier, _positionList[i], _ccrv);
                                                        firstcall = false;
                                                    }
                                                    // Count + 1 is the next id when ids run from 1
                                                    // without gaps. After AddEpp inserts it,
                                                    // m_eppList.Count equals that id, which is why the
                                                    // next line reads m_eppList[m_eppList.Count].
                                                    AddsingleEpp(ref _capid, ref eppdisplayid, neighbourId, _ccrv, _bufferlength, m_eppList.Count + 1, currentidentifier, previousidentifier);
                                                    newEPPs.Add(m_eppList[m_eppList.Count]);
                                                    continue;
                                                }
                                                continue;
                                            }
                                        }

                                        var _length = 0.0;
                                        // Only the first corner of an interval that starts at a
                                        // digit-1 point goes through GetBreadth. The reset to 0
                                        // makes GetBreadth either close a pending run or measure
                                        // the piece from its start to its end.
                                        if (identifier % 10 == 1)//to correct the first bufferlength
                                        {
                                            identifier = 0;
                                            _length = GetBreadth(ref bIsNeighbourEPPExist, ref interid, out _capid, ref eppdisplayid, identifier, _ccrv.EndPoint, _ccrv);
                                        }
                                        else
                                        {
                                            // Chord length, the straight distance between the
                                            // accumulation's ends, not its arc length. For
                                            // example, a quarter arc of radius 10 gives about
                                            // 14.14.
                                            _length = Vector3D.Subtract(_ccrv.StartPoint, _ccrv.EndPoint).Length;
                                            _capid = 0;
                                        }
                                        // _span stays 0, so this EPP is stored with identifier 0
                                        // and cannot get a half-lap chain label, which needs a
                                        // digit 3.
                                        AddsingleEpp(ref _capid, ref eppdisplayid, neighbourId, _ccrv, _length, m_eppList.Count + 1, _span, previousidentifier);
                                        newEPPs.Add(m_eppList[m_eppList.Count]);
                                        // The piece after the corner starts a new accumulation.
                                        _ccrv = new CompositeCurve(nextCurve);
                                        // When the corner is at the last joint, that one-piece
                                        // accumulation is emitted at once with the interval end's
                                        // identifier.
                                        if (j + 1 == indEPP.Count() - 1)
                                        {
                                            if (currentidentifier % 10 != 1)
                                            {
                                                _capid = 0;
                                                _length = Vector3D.Subtract(_ccrv.StartPoint, _ccrv.EndPoint).Length;
                                            }
                                            else
                                            {
                                                _length = GetBreadth(ref bIsNeighbourEPPExist, ref interid, out _capid, ref eppdisplayid, currentidentifier, _ccrv.EndPoint, _ccrv);
                                            }
                                            AddsingleEpp(ref _capid, ref eppdisplayid, neighbourId, _ccrv, _length, m_eppList.Count + 1, currentidentifier, previousidentifier);
                                            newEPPs.Add(m_eppList[m_eppList.Count]);
                                        }

                                    }
                                    else if (!_ccrv.CurveList.Contains(nextCurve))
                                    {
                                        // Joints of 30 degrees or less are merged. Reaching the
                                        // last piece emits the whole accumulation with the breadth
                                        // for the interval's end position.
                                        _ccrv.CurveList.Add(nextCurve);

                                        if (_ccrv.CurveList.Count > 0 && j + 1 == indEPP.Count() - 1)
                                        {
                                            _bufferlength = GetBreadth(ref bIsNeighbourEPPExist, ref interid, out _capid, ref eppdisplayid, currentidentifier, _positionList[i], _ccrv);
                                            AddsingleEpp(ref _capid, ref eppdisplayid, neighbourId, _ccrv, _bufferlength, m_eppList.Count + 1, currentidentifier, previousidentifier);
                                            newEPPs.Add(m_eppList[m_eppList.Count]);
                                        }
                                    }
                                }
                            }
                        }
                        else
                        {
                            // A portion made of a single piece has no joints, so it becomes
                            // exactly one EPP.
                            _bufferlength = GetBreadth(ref bIsNeighbourEPPExist, ref interid, out _capid, ref eppdisplayid, currentidentifier, _positionList[i], _epp);
                            AddsingleEpp(ref _capid, ref eppdisplayid, neighbourId, _epp, _bufferlength, _eppcount + 1, currentidentifier, previousidentifier);
                            newEPPs.Add(m_eppList[_eppcount + 1]);

                        }
                        //EPP Merge Manually End
                    }
                    // EPPListOfGeometry on the owning geometry is keyed by that geometry's own id,
                    // and AddLabelsforEPP(int) reads it back by that key.
                    if (m_geomList[neighbourId].EPPListOfGeometry.ContainsKey(neighbourId))
                    {
                        m_geomList[neighbourId].EPPListOfGeometry[neighbourId].AddRange(newEPPs);
                    }
                    else
                    {
                        m_geomList[neighbourId].EPPListOfGeometry.Add(neighbourId, newEPPs);
                    }
                }
                // Runs inside the loop, so it is logged once per position pair.
                m_loggerFacade.Log("GenerateEppforGeometry completed ", Category.Debug, Priority.None);
            }
        }
        /// <summary>
        /// Adding single epp without label
        /// </summary>
        private void AddsingleEpp(ref int _interid, ref int eppdisplayid, int geomId, ICurve epp, double breadth,
                                    int eppid, int identifier, int preidentifier)
        {

            // The label comes from the running display number in three cases. With sub-index 0 and
            // a nonzero breadth, the number is advanced. With a nonzero sub-index, the label is
            // "number-sub" and the caller's sub-index is advanced. With both zero, the current
            // number is reused, as for members of a digit-1 run, which GetBreadth relabels later.
            var eppdisplayidInfo = eppdisplayid.ToString();
            var isHalfLapChain = false;
            if (_interid == 0 && breadth != 0.0)
            {

                eppdisplayid++;

                eppdisplayidInfo = eppdisplayid.ToString();

            }
            else if (_interid != 0)
            {
                eppdisplayidInfo = eppdisplayid.ToString() + "-" + _interid.ToString();
                _interid++;
            }
            // Both endpoints ending in 3 mark a half-lap chain, and the label becomes three parts.
            // For example, "7" becomes "7-F1,7-W,7-F2".
            if (identifier % 10 == 03 && preidentifier % 10 == 03)
            {
                isHalfLapChain = true;
                eppdisplayidInfo += "-F1," + eppdisplayidInfo + "-W," + eppdisplayidInfo + "-F2";
            }
            AddEpp(geomId, epp, eppid, breadth, eppdisplayidInfo, identifier, isHalfLapChain);
        }
        /// <summary>
        /// Finding breadth for epp
        /// </summary>
        private double GetBreadth(ref bool flag, ref int count, out int _interid, ref int eppdisplayid, int identifier,
                                Point3D _currentposition, ICurve _epp)
        {
            // flag and count track runs of consecutive endpoints whose identifier ends in 1. Such
            // endpoints get breadth 0 and lengthen the run, and the next endpoint ending in 0, 2
            // or 3 closes it.
            double _buffer = 0.0;
            _interid = 0;
            if (identifier % 10 == 1)
            {
                if (flag)
                {
                    flag = false;
                }
                count++;
                _buffer = 0.0;
            }
            else
            {
                // If a run is pending and the digit is not 0, 2 or 3, the breadth is 0 and the run
                // stays open.
                if (!flag && count > 0)
                {
                    if (identifier % 10 == 0 || identifier % 10 == 2 || identifier % 10 == 3)
                    {
                        int _cnt = count;
                        eppdisplayid = eppdisplayid + 1;

                        // The run's members are the last count EPPs by key, and the one with EppID
                        // count - cnt + 1 is the first of them. For example, with 10 EPPs and a
                        // run of 2, keys 9 and 10 are used and breadth is measured from EPP 9's
                        // start to the current position.
                        List<EndPointPosition> filteredEPPs = (m_eppList.Where(item => item.Key > m_eppList.Count - _cnt).Select(item => item.Value).ToList());
                        EndPointPosition _tempepp = filteredEPPs.Find(item => item.EppID == m_eppList.Count - _cnt + 1);
                        if (_tempepp != null)
                        {
                            _buffer = Vector3D.Subtract(_tempepp.StartPoint, _currentposition).Length;
                        }
                        _interid = 0;
                        // Every run member gets the shared breadth and labels "n-1", "n-2" and so
                        // on, in the dictionary's enumeration order.
                        while (_interid < filteredEPPs.Count)//correcting _interid for EPPlabels
                        {
                            filteredEPPs[_interid].Eppbreadth = _buffer;
                            filteredEPPs[_interid].EppLabel = (eppdisplayid.ToString() + "-" + (_interid + 1).ToString());
                            _interid++;
                        }
                        // The sub-index handed back is the member count plus one. After a run of 2
                        // labelled "5-1" and "5-2", the caller's current EPP becomes "5-3".
                        _interid = _interid + 1;
                        flag = true;
                        count = 0;
                    }
                }
                else if (flag && count == 0)
                {
                    if (identifier % 10 == 0 || identifier % 10 == 2 || identifier % 10 == 3)
                    {
                        // With no pending run, breadth is the chord from the piece's start to the
                        // current position. Digits other than 0 to 3 return 0.
                        _buffer = Vector3D.Subtract(_epp.StartPoint, _currentposition).Length;
                    }
                }
            }

            return _buffer;
        }
        /// <summary>
        /// To determine whether the epp curve already exists
        /// </summary>
        internal bool IsExistInEPPCurvelist(ICurve _curve)
        {
            // True as soon as any stored EPP's CurveList contains the curve.
            if (m_eppList.ToList().Where(item => item.Value.CurveList.Contains(_curve)).Select(item => item.Key).ToList().Count > 0)
                return true;
            return false;
        }
        internal void LoadEpp()
        {
            foreach (var section in m_sectionDataModel.EppList)
            {
                ICurve _eppcurve = null;
                // Stored start and end are rebuilt as points on the X = 0 plane from their Y and Z
                // values.
                m_geomList[section.RefGeomID.Value].GetEPPPortion(
                                        new Point3D(0, section.StartY.Value,
                                                        section.StartZ.Value),
                                        new Point3D(0, section.EndY.Value,
                                                        section.EndZ.Value),
                                        out _eppcurve);
                if (_eppcurve != null)
                {
                    // A missing breadth becomes 0, and identifier 0 is passed, so no half-lap
                    // chain label is derived here.
                    AddEpp(section.RefGeomID.Value, _eppcurve, section.EPPId.Value,
                            section.EPPBreadth.Value ?? 0, section.EPPLabel.Value, 0, section.IsLCBEPP);
                }
                else
                {
                    // The record is skipped and only logged by its id, so the later records still
                    // load.
                    Csrs.Common.Logger.LogMessage(string.Format("Section geometry exception- LoadEpp failed for {0}", section.EPPId.Value), EnumCategory.Exception, EnumPriority.High);
                }
            }
            // Entities are regenerated only outside shadow mode.
            if (!m_viewPort.ShadowMode)
            {
                m_viewPort.Entities.Regen();
            }

        }
        /// <summary>
        /// To Add Epp to the geoemtry
        /// </summary>
        internal void AddEpp(int geomId, ICurve _epp, int eppId, double breadth, string _epplabel, int identifier = 0, bool isLCB = false)
        {
            EndPointPosition _tempepp = new EndPointPosition(geomId,
                                    _epp.StartPoint, _epp.EndPoint, eppId, breadth, _epplabel, identifier, isLCB);
            // Fills the record's CurveList and puts it in the viewport before the arc search below
            // reads those pieces.
            AddEPPCurve(_tempepp, _epp);
            // The lowest arc endpoint by Z becomes ArcStartPoint. For example, arcs running from Z
            // 5 to 2 and from Z 3 to 4 give minima 3 and 2, so the first arc's end point is
            // chosen.
            var arcList = _tempepp.CurveList.FindAll(crv => (crv.GetType() == typeof(Arc))).ToList();
            if (arcList != null && arcList.Count > 0)
            {
                double _firstMinZ = arcList.Select(_item => _item.StartPoint.Z).ToList().Min();
                double _secondMinZ = arcList.Select(_item => _item.EndPoint.Z).ToList().Min();
                double _minZ = 0.0;
                if (_firstMinZ < _secondMinZ)
                {
                    _minZ = _firstMinZ;
                }
                else
                {
                    _minZ = _secondMinZ;
                }
                var arc = arcList.Find(item => item.StartPoint.Z == _minZ || item.EndPoint.Z == _minZ);
                if (arc != null && arc.StartPoint.Z == _minZ)
                {
                    _tempepp.ArcStartPoint = arc.StartPoint;
                }
                else if (arc != null && arc.EndPoint.Z == _minZ)
                {
                    _tempepp.ArcStartPoint = arc.EndPoint;
                }
            }

            if (!m_eppList.ContainsKey(eppId))
            {
                m_eppList.Add(eppId, _tempepp);
            }
        }

        /// <summary>
        /// Add curve and epp properties to viewport
        /// </summary>
        private void AddEPPCurve(EndPointPosition _epp, ICurve _curve)
        {
            // Each individual piece is appended, and the record is added under the "Epp" layer
            // name.
            foreach (ICurve crv in _curve.GetIndividualCurves())
            {
                _epp.CurveList.Add(crv);

            }
            m_viewPort.Entities.Add(_epp, "Epp");
        }
        internal void AddLabelsforEPP(int geomid)
        {
            if (m_eppList.Count > 0)
            {
                var eppList = new List<EndPointPosition>();
                // Uses the geometry's own list when it exists. Otherwise all EPPs are labelled
                // when geomid is 0, and any other id without a list labels nothing.
                if (m_geomList.ContainsKey(geomid) && m_geomList[geomid].EPPListOfGeometry.ContainsKey(geomid))
                {
                    eppList = m_geomList[geomid].EPPListOfGeometry[geomid];
                }
                else if (geomid == 0)
                {
                    eppList = m_eppList.Values.ToList();
                }
                if (eppList.Count > 0)
                {
                    foreach (var epp in eppList)
                    {
                        m_EPPLabelManager.AddLabelForEpp(epp, true, true);
                    }
                }
            }
        }

        /// <summary>
        /// Adding label for Epp without returning a label
        /// </summary>
        internal void AddLabelsforEPP(EndPointPosition _epp)
        {
            if (m_eppList.Count > 0)
            {
                // Places the EppLabel text at the midpoint by length. The guard checks only that
                // some EPP exists, not that _epp is among them.
                double _midLength = _epp.Length() / 2;
                _epp.GetParamFromLength(_midLength, out double param);
                LeaderAndText _llabel = new LeaderAndText(_epp.PointAt(param), _epp.EppLabel, m_eppLabelFont
                                                        , Color.MediumSeaGreen, new Vector2D());
                _llabel.Fill = false;
                _llabel.FillColor = Color.DeepSkyBlue;
                // The label always goes to the viewport, and to m_EppLabels only when that
                // collection exists.
                if (m_EppLabels != null)
                {
                    m_EppLabels.Add(_llabel);
                }
                m_viewPort.Labels.Add(_llabel);
            }
        }
        /// <summary>
        /// Adding length to epp
        /// </summary>
        internal void GetEppLength()
        {
            List<EndPointPosition> _epplist = new List<EndPointPosition>();
            // A null or empty m_eppList leaves the list empty, so nothing is drawn.
            if (m_eppList != null && m_eppList.Count > 0) { _epplist = m_eppList.Values.ToList(); };
            foreach (var epp in _epplist)
            {
                // Math.Round gives an integer with midpoints going to the even number. For
                // example, 12.5 shows 12 and 13.5 shows 14.
                var currentEppLength = Math.Round(epp.Length());//Reading the length of labels
                double _midlength = epp.Length() / 2;
                epp.GetParamFromLength(_midlength, out double param);
                LeaderAndText _llabel = new LeaderAndText(epp.PointAt(param), currentEppLength.ToString(),
                                        m_eppLabelFont, Color.RoyalBlue, new Vector2D());
                _llabel.Fill = false;
                _llabel.FillColor = Color.LightGreen;
                // The length label sits at the same midpoint that AddLabelsforEPP uses, and its
                // text is aligned to the right of that point.
                _llabel.TextAlign = ContentAlignment.MiddleRight;
                if (m_EppLabels != null)
                {
                    m_EppLabels.Add(_llabel);
                }
                m_viewPort.Labels.Add(_llabel);
            }
        }
    }
}
