using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;

using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.CommonEntities;
using Csrs.Modeler;
using Microsoft.Practices.Unity;

using Csrs.Common;
using Point = Csrs.DataModel.Entities.Point;
using Newtonsoft.Json;
using LoadModelDTO = Csrs.DataModel.Entities.LoadModelDTO;
using LightDisplacementCurve = Csrs.DataModel.Entities.LightDisplacementCurve;
using Force = Csrs.DataModel.Entities.Force;
using Displacement = Csrs.DataModel.Entities.Displacement;
using Csrs.Common.Base;
using MicrosoftRegistry = Microsoft.Win32.Registry;
using gprof = Csrs.DataModelEntities.GlobalPropertyDefinition;
using compId = Csrs.StructuralData.CompIdentificationMethodology;
using MTransManager = Csrs.StructuralData.MemberTransformerManager;
using System.Data.SQLite;
using s2Modec = Csrs.Stage2.Common.StiffenerIdentificationMethodology;
using s2frameApp = Csrs.Stage2.Common.FrameIdentificationApplication;
using Csrs.StiffenerLibrary;
using Model = Csrs.CsrModeler.Modeler;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// This will implement data model level APIs that are solely responsible for defining the expose the data from
    /// the data model for external consumption.
    /// </summary>
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Writes Y into _coord[1] and Z into _coord[2]. _coord[0] is never touched, so the caller
        /// must supply an array of at least three elements.
        /// </summary>
        public static void CalculateLCPYAndZCoordinateForLongitudinal(EPPModel _firstEPP, EPPModel _lastEPP, EnumEppAllignment allignment, ref double[] _coord)
        {
            if (allignment == EnumEppAllignment.InboardOutBoard)
            {
                _coord[1] = Math.Max(_firstEPP.UnFairedLRPPoints.MinEndPoint.X, _lastEPP.UnFairedLRPPoints.MaxEndPoint.X);
                _coord[2] = _firstEPP.UnFairedLRPPoints.MaxEndPoint.Z;
            }
            else if (allignment == EnumEppAllignment.Outboardinboard)
            {
                _coord[1] = _firstEPP.UnFairedLRPPoints.MinEndPoint.X;
                _coord[2] = Math.Min(_firstEPP.UnFairedLRPPoints.MaxEndPoint.Z, _lastEPP.UnFairedLRPPoints.MinEndPoint.Z);
            }
            else
            {
                _coord[2] = Math.Min(_firstEPP.UnFairedLRPPoints.MaxEndPoint.Z, _lastEPP.UnFairedLRPPoints.MinEndPoint.Z);
                // Exact double equality works here because _coord[2] was copied from one of these
                // two values by Math.Min. If neither branch matches, _coord[1] keeps its incoming
                // value.
                if (_firstEPP.UnFairedLRPPoints.MaxEndPoint.Z == _coord[2])
                {
                    _coord[1] = _firstEPP.UnFairedLRPPoints.MinEndPoint.X;
                }
                else if (_lastEPP.UnFairedLRPPoints.MinEndPoint.Z == _coord[2])
                {
                    _coord[1] = _lastEPP.UnFairedLRPPoints.MaxEndPoint.X;
                }
            }
        }

        public static void CalculateLCPYAndZCoordinateForTranseverse(SectionModel section, List<EPPModel> _eppsFallinSameGrp, EPPModel epp, EnumEppAllignment allignment, ref double[] _coord)
        {
            BilgeDetector db = new BilgeDetector();
            db.section = section;
            //check the transverse element is a bilge or not.
            db._isbilge = false;
            db._strkid = 0;
            double _x1 = 0;
            double _x2 = 0;
            StrakeModel strk = null;
            // Only the first attached strake id is used. If there is none, the id is 0 and strk is
            // normally null, which leaves _coord unchanged.
            db._strkid = section.GetStrakesId(ModelDiscritizer.LRPObject._bheads, false, epp.Epp_Id, section.Identifier).FirstOrDefault();
            strk = section.Strakes.Where(db.MatchesStrakeId).FirstOrDefault();
            if (_eppsFallinSameGrp != null)
            {
                _eppsFallinSameGrp.ForEach(db.DetectBilge);
            }
            // For a bilge, the lower end point of the first grouped element that has LRP points is
            // used, and the strake-based rules below are skipped. If no element in the group has
            // points, the code falls through to them.
            if (db._isbilge == true)
            {
                EPPModel firstepp = _eppsFallinSameGrp.Where((EPPModel _eppmodel) => { return _eppmodel.UnFairedLRPPoints != null; }).FirstOrDefault();
                if (firstepp != null)
                {
                    _coord[1] = firstepp.UnFairedLRPPoints.MinEndPoint.X;
                    _coord[2] = firstepp.UnFairedLRPPoints.MinEndPoint.Z;
                    return;
                }
            }

            // Without a matching strake or element, _coord keeps whatever the caller passed in.
            if (epp != null && strk != null)
            {
                if (allignment == EnumEppAllignment.InboardOutBoard)
                {
                    _x1 = Math.Max(strk.StrakeStartY, strk.StrakeEndY);
                    _x2 = Math.Max(epp.UnFairedLRPPoints.MinEndPoint.X, epp.UnFairedLRPPoints.MaxEndPoint.X);

                    // Y is clipped to the outboard extent of whichever of the strake or the
                    // element ends first. Example: strake max Y 5.0 and element max X 4.2 give
                    // 4.2.
                    _coord[1] = Math.Min(_x1, _x2);
                    _coord[2] = epp.UnFairedLRPPoints.MaxEndPoint.Z;
                }
                else if (allignment == EnumEppAllignment.Outboardinboard)
                {
                    _coord[1] = epp.UnFairedLRPPoints.MinEndPoint.X;
                    // The strake's StrakStartX/StrakEndX are compared against element Z values, so
                    // for strakes these fields carry the vertical coordinate.
                    _x1 = Math.Min(strk.StrakStartX, strk.StrakEndX);
                    _x2 = Math.Min(epp.UnFairedLRPPoints.MaxEndPoint.Z, epp.UnFairedLRPPoints.MinEndPoint.Z);
                    // The load point is placed no lower than the lower end of the strake or of the
                    // element. Example: a strake spanning 1.2..3.0 and an element spanning
                    // 0.8..2.0 give Z = 1.2.
                    _coord[2] = Math.Max(_x1, _x2);
                }
                else
                {
                    _x1 = Math.Min(strk.StrakStartX, strk.StrakEndX);
                    _x2 = Math.Min(epp.UnFairedLRPPoints.MaxEndPoint.Z, epp.UnFairedLRPPoints.MinEndPoint.Z);
                    _coord[2] = Math.Max(_x1, _x2);
                    // The Y coordinate follows whichever source supplied the chosen Z. For the
                    // strake, the Y is taken at the end whose X equals the minimum. For the
                    // element, the Y is taken at the opposite end point from the one whose Z
                    // equals _x2.
                    if (_x1 == _coord[2])
                    {
                        _coord[1] = strk.StrakStartX == _x1 ? strk.StrakeStartY : strk.StrakeEndY;
                    }
                    else if (_x2 == _coord[2])
                    {
                        _coord[1] = epp.UnFairedLRPPoints.MaxEndPoint.Z == _x2 ? epp.UnFairedLRPPoints.MinEndPoint.X : epp.UnFairedLRPPoints.MaxEndPoint.X;
                    }
                }
            }
        }

        /// <summary>
        /// The Y of the load point is fixed at 0, and Z is the smaller of the first attached
        /// strake's two X values. If no strake is attached, coord is unchanged.
        /// </summary>
        public static void CalculateLCPYAndZCoordinateForLCBEPP(EPPModel epp, SectionModel section, ref double[] coord)
        {
            AttachedStrakeMatcher db = new AttachedStrakeMatcher();
            db._attachedStrkid = section.GetStrakesId(ModelDiscritizer.LRPObject._bheads, false, epp.Epp_Id, section.Identifier);
            if (db._attachedStrkid.Count > 0)
            {
                StrakeModel strk = section.Strakes.Where(db.MatchesFirstAttachedStrake).FirstOrDefault();
                if (strk != null)
                {
                    coord[1] = 0;
                    coord[2] = strk.StrakEndX > strk.StrakStartX ? strk.StrakStartX : strk.StrakEndX;
                }
            }
        }

        public static void SetEPPTotalSpan(int sectionid, EPPModel epp, List<FrameType> identifiedframes)
        {
            if (epp.IsNull()) return;
            SectionModel section = ModelManager.GetSection(sectionid);
            FrameType _frametype = FrameType.GenericPlateFramme;
            List<int> _strkid = ModelManager.GetStrakesId(sectionid, epp.Epp_Id);
            double strakLength = 0;
            // Only longitudinal elements with at least one attached strake get a span and a frame
            // type. Any other element is left untouched.
            if (_strkid.Count > 0 && epp.EPPCharacteristics == StiffenerPlatingTypes.Longitudinal)
            {
                // With two or more identified frames, only the first two are weighed by the
                // compartment's priority rule.
                if (identifiedframes.Count > 1)
                {
                    _frametype = ModelHelper.GetPriorityFrameTypeforEpp(section.CompartmentLocation.FirstOrDefault(), identifiedframes[0], identifiedframes[1]);
                }
                else if (identifiedframes.Count == 1)
                {
                    _frametype = identifiedframes[0];
                }
                // Port-only and centre compartments measure the span from the port strakes.
                // Starboard compartments, and those that contain both port and starboard without
                // centre, use the starboard strakes. FrameType.None applies only in the
                // port/centre branch.
                if ((section.CompartmentLocation.Contains(EnumCompartmentRegion.Port) && !section.CompartmentLocation.Contains(EnumCompartmentRegion.Starboard)) || section.CompartmentLocation.Contains(EnumCompartmentRegion.Centre))
                {
                    if (identifiedframes.Count == 0)
                    {
                        _frametype = FrameType.None;
                    }
                    LongitudinalLength(section.GetStrakesId(EnumCompartmentRegion.Port, epp.Epp_Id, section.Identifier), out strakLength, _frametype);
                }
                else
                {
                    LongitudinalLength(section.GetStrakesId(EnumCompartmentRegion.Starboard, epp.Epp_Id, section.Identifier), out strakLength, _frametype);
                }
                // The first frame type recorded for an element is kept, and later calls do not
                // overwrite it.
                if (!section.EPPFrameType.ContainsKey(epp.Epp_Id))
                {
                    section.EPPFrameType.Add(epp.Epp_Id, _frametype);
                }
                epp.TotalSpan = strakLength;
                // This log line reads AList[0], so it throws if LRStiffenerProperties has no
                // entries.
                ApplicationLogger.LogDebug($"Epplength(m):{strakLength},EppBreadth(mm):{epp.LRStiffenerProperties.AList[0].Ts} ");
            }
        }

        public static double GetMinYForFirstGirder(SectionModel _section)
        {
            double _Miny = 0;
            List<StrakeModel> _strklistNonZero = new List<StrakeModel>();
            _strklistNonZero = _section.Strakes.FindAll(p => p.StrakeType == StrakeTypes.CenterlineGirder || p.StrakeType == StrakeTypes.CenterlinePlatform);
            if (_strklistNonZero.Count > 0)
            {
                // Strakes whose start and end Y are both 0 are dropped before the minimum is
                // taken, so that those strakes cannot pin the result to 0.
                bool _isAllZeroStrk = _strklistNonZero.Any(p => p.StrakeStartY == 0 && p.StrakeEndY == 0);
                if (_isAllZeroStrk)
                {
                    _strklistNonZero.RemoveAll(p => p.StrakeStartY == 0 && p.StrakeEndY == 0);
                }
                var _t1 = _strklistNonZero.Select(strkList => strkList.StrakeStartY);
                var _t2 = _strklistNonZero.Select(strkList => strkList.StrakeEndY);
                if (_t1 != null && _t2 != null && _t1.Count() > 0 && _t2.Count() > 0)
                    _Miny = _t1.Union(_t2).OrderByDescending(strakYval => strakYval).Where(p => p.ToString() != "0").ToList().Min();
            }
            return _Miny;
        }
        /// <summary>
        /// It finds the section plane and HB intersection using B1-B2 strake start/end points.
        /// </summary>
        public static double[] GetHopperInnerBottomIntersectionPoint(SectionModel _section)
        {
            // If the section has no strakes, the result is {0, 0}.
            double[] _Rpoint = new double[2];
            if (_section != null && _section.Strakes != null && _section.Strakes.Count > 0)
            {
                _Rpoint = StrakeLineSectionPlaneIntersect(_section.Strakes.FindAll(p => p.StrakeType == StrakeTypes.B1), _section.Strakes.FindAll(p => p.StrakeType == StrakeTypes.B2));
            }
            return _Rpoint;
        }
        /// <summary>
        /// This method is used to check whether the +ve y axes region of the section is DK or not
        /// </summary>
        public static bool IsDuctKeel()
        {
            WebFrameTableModel table = ModelManager.CurrentWebTable();
            // A duct keel is reported only when the current web table has a duct keel frame with
            // at least one Y location range.
            if (table != null && table.GetFrame(FrameType.DuctKeel) != null && table.GetFrame(FrameType.DuctKeel).GetWebFrameLocationYRange(FrameType.DuctKeel).Count > 0)
            {
                return true;
            }
            return false;
        }
    }
}
