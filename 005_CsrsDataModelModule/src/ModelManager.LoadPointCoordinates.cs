/*
 * Computes the LCP Y and Z coordinates for an EPP from EPP and strake endpoints, picks a frame
 * type and longitudinal span length for an EPP, and reads section geometry: the smallest non-zero
 * Y of the centerline girders, the B1/B2 hopper point and whether a duct keel is present. The
 * three coordinate methods write only index 1 (Y) and index 2 (Z) of a caller-supplied array. That
 * array therefore needs at least three slots, and index 0 keeps whatever the caller put there.
 * Strakes belonging to an EPP are found with GetStrakesId by section and EPP id. They are then
 * matched in section.StrakeList through small matcher objects whose fields are set before the
 * Where call.
 */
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
using Newtonsoft.Json;
using Csrs.Common.Base;
using MicrosoftRegistry = Microsoft.Win32.Registry;
using System.Data.SQLite;
using Csrs.StiffenerLibrary;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// This will implement data model level APIs that are solely responsible for defining the expose the data from
    /// the data model for external consumption.
    /// </summary>
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Takes the LCP point of a longitudinal group from its first and last EPP, with the rule
        /// chosen by the alignment.
        /// </summary>
        public static void CalculateLCPYAndZCoordinateForLongitudinal(EPPModel _firstEPP, EPPModel _lastEPP, EnumEppAllignment allignment, ref double[] _coord)
        {
            if (allignment == EnumEppAllignment.InboardOutBoard)
            {
                // Inboard-outboard uses the larger of the first EPP's start Y and the last EPP's
                // end Y, with Z at the first EPP's end.
                _coord[1] = Math.Max(_firstEPP.StartY.Value, _lastEPP.EndY.Value);
                _coord[2] = _firstEPP.EndZ.Value;
            }
            else if (allignment == EnumEppAllignment.Outboardinboard)
            {
                _coord[1] = _firstEPP.StartY.Value;
                _coord[2] = Math.Min(_firstEPP.EndZ.Value, _lastEPP.StartZ.Value);
            }
            else
            {
                // For any other alignment, Z is the lower of the first EPP's end Z and the last
                // EPP's start Z, and Y comes from the endpoint that supplied that Z. On a tie the
                // first EPP wins; for example, end Z 2 and start Z 2 give Y = first.StartY.
                _coord[2] = Math.Min(_firstEPP.EndZ.Value, _lastEPP.StartZ.Value);
                if (_firstEPP.EndZ.Value == _coord[2])
                {
                    _coord[1] = _firstEPP.StartY.Value;
                }
                else if (_lastEPP.StartZ.Value == _coord[2])
                {
                    _coord[1] = _lastEPP.EndY.Value;
                }
            }
        }

        /// <summary>
        /// Takes the LCP point of a transverse EPP. A bilge group uses the start of its first EPP
        /// that has a Y value; otherwise the point is derived from the EPP and its first attached
        /// strake.
        /// </summary>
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
            // FirstOrDefault yields 0 when the EPP has no strakes, and then MatchesStrakeId works
            // with an id of 0.
            db._strkid = GetStrakesId(section.SectionID.Value, epp.EPPId.Value).FirstOrDefault();
            strk = section.StrakeList.Where(db.MatchesStrakeId).FirstOrDefault();
            if (_eppsFallinSameGrp != null)
            {
                // The bilge flag is read only after the whole group has gone through DetectBilge;
                // a null group leaves it false.
                _eppsFallinSameGrp.ForEach(db.DetectBilge);
            }
            if (db._isbilge == true)
            {
                // The early return skips the strake-based rules; if no EPP in the group has a
                // start Y, the code falls through to them.
                EPPModel firstepp = _eppsFallinSameGrp.Where((EPPModel _eppmodel) => { return _eppmodel.StartY != null; }).FirstOrDefault();
                if (firstepp != null)
                {
                    _coord[1] = firstepp.StartY.Value;
                    _coord[2] = firstepp.StartZ.Value;
                    return;
                }
            }

            if (epp != null && strk != null)
            {
                if (allignment == EnumEppAllignment.InboardOutBoard)
                {
                    // Inboard-outboard: Y is the smaller of the strake's outermost Y and the EPP's
                    // outermost Y. For example, strake Y 0–4 and EPP Y 1–3 give max 4 and 3, so Y
                    // = 3.
                    _x1 = Math.Max(strk.StartY.Value, strk.EndY.Value);
                    _x2 = Math.Max(epp.StartY.Value, epp.EndY.Value);

                    _coord[1] = Math.Min(_x1, _x2);
                    _coord[2] = epp.EndZ.Value;
                }
                else if (allignment == EnumEppAllignment.Outboardinboard)
                {
                    _coord[1] = epp.StartY.Value;
                    _x1 = Math.Min(strk.StartZ.Value, strk.EndZ.Value);
                    _x2 = Math.Min(epp.EndZ.Value, epp.StartZ.Value);
                    _coord[2] = Math.Max(_x1, _x2);
                }
                else
                {
                    // Otherwise Z is the higher of the strake's lowest Z and the EPP's lowest Z.
                    // For example, strake Z 2/5 and EPP end Z 3, start Z 4 give 2 and 3, so Z = 3.
                    // The strake is checked first, so on equal values Y comes from the strake.
                    _x1 = Math.Min(strk.StartZ.Value, strk.EndZ.Value);
                    _x2 = Math.Min(epp.EndZ.Value, epp.StartZ.Value);
                    _coord[2] = Math.Max(_x1, _x2);
                    if (_x1 == _coord[2])
                    {
                        _coord[1] = strk.StartZ.Value == _x1 ? strk.StartY.Value : strk.EndY.Value;
                    }
                    else if (_x2 == _coord[2])
                    {
                        // When the EPP's end Z is the lowest, Y is taken from the EPP's start Y,
                        // otherwise from its end Y.
                        _coord[1] = epp.EndZ.Value == _x2 ? epp.StartY.Value : epp.EndY.Value;
                    }
                }
            }
        }

        /// <summary>
        /// Puts the point at Y = 0 and at the lower Z of the first attached strake. When the EPP
        /// has no strakes or none matches, the array is left unchanged.
        /// </summary>
        public static void CalculateLCPYAndZCoordinateForLCBEPP(EPPModel epp, SectionModel section, ref double[] coord)
        {
            AttachedStrakeMatcher db = new AttachedStrakeMatcher();
            db._attachedStrkid = GetStrakesId(section.SectionID.Value, epp.EPPId.Value);
            if (db._attachedStrkid.Count > 0)
            {
                StrakeModel strk = section.StrakeList.Where(db.MatchesFirstAttachedStrake).FirstOrDefault();
                if (strk != null)
                {
                    coord[1] = 0;
                    // When both Z values are equal, EndZ is used.
                    coord[2] = strk.EndZ.Value > strk.StartZ.Value ? strk.StartZ.Value : strk.EndZ.Value;
                }
            }
        }

        /// <summary>
        /// Sets the EPP's Lepp span. This only happens for longitudinally framed EPPs that have at
        /// least one strake; other EPPs keep their current Lepp.
        /// </summary>
        public static void SetEPPTotalSpan(int sectionid, EPPModel epp, List<FrameType> identifiedframes)
        {
            if (epp == null) return;
            SectionModel section = ModelManager.GetSection(sectionid);
            // Kept when no frame was identified and the section is not port-only or centre.
            FrameType _frametype = FrameType.GenericPlateFramme;
            List<int> _strkid = ModelManager.GetStrakesId(sectionid, epp.EPPId.Value);
            double strakLength = 0;
            if (_strkid.Count > 0 && epp.EPPFrameSystem.Value == StiffenerPlatingTypes.Longitudinal)
            {
                if (identifiedframes.Count > 1)
                {
                    // With two or more identified frames, only the first two are compared against
                    // the section's frame number.
                    _frametype = GetNearestFrameType(section.FrameNo.Value, identifiedframes[0], identifiedframes[1]);
                }
                else if (identifiedframes.Count == 1)
                {
                    _frametype = identifiedframes[0];
                }
                if ((section.CurrentSectionRegionList.Contains(EnumCompartmentRegion.Port) && !section.CurrentSectionRegionList.Contains(EnumCompartmentRegion.Starboard)) || section.CurrentSectionRegionList.Contains(EnumCompartmentRegion.Center))
                {
                    // Port-only or centre sections with no identified frame ask LongitudinalLength
                    // for FrameType.None instead of the generic default.
                    if (identifiedframes.Count == 0)
                    {
                        _frametype = FrameType.None;
                    }
                    LongitudinalLength(section, out strakLength, _frametype);
                }
                else
                {
                    LongitudinalLength(section, out strakLength, _frametype);
                }
                // The first frame type recorded for an EPP id is kept; later calls do not
                // overwrite it, though Lepp is still updated.
                if (!section.EPPFrameType.ContainsKey(epp.EPPId.Value))
                {
                    section.EPPFrameType.Add(epp.EPPId.Value, _frametype);
                }
                epp.Lepp.Value = strakLength;
                CsrsFrameworkHelper.Log($"Epplength(m):{strakLength},EppBreadth(mm):{epp.EPPBreadth.Value} ", EnumCategory.Debug, EnumPriority.Low);
            }
        }

        /// <summary>
        /// Returns the smallest non-zero Y among the centerline girder and platform strakes, or 0
        /// when there are none.
        /// </summary>
        public static double GetMinYForFirstGirder(SectionModel _section)
        {
            double _Miny = 0;
            List<StrakeModel> _strklistNonZero = new List<StrakeModel>();
            _strklistNonZero = _section.StrakeList.FindAll(p => p.MemberType == StrakeTypes.CenterlineGirder || p.MemberType == StrakeTypes.CenterlinePlatform);
            if (_strklistNonZero.Count > 0)
            {
                bool _isAllZeroStrk = _strklistNonZero.Any(p => p.StartY.Value == 0 && p.EndY.Value == 0);
                if (_isAllZeroStrk)
                {
                    // Strakes lying wholly on Y = 0 are dropped; if that removes all of them, the
                    // count check below fails and 0 is returned.
                    _strklistNonZero.RemoveAll(p => p.StartY.Value == 0 && p.EndY.Value == 0);
                }
                var _t1 = _strklistNonZero.Select(strkList => strkList.StartY.Value);
                var _t2 = _strklistNonZero.Select(strkList => strkList.EndY.Value);
                // Start and end Y values are merged without duplicates and zeros are filtered out
                // before Min. For example, 0–1.2 and 0.8–0 give {1.2, 0.8}, so the result is 0.8.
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
            // Returns {0, 0} when the section is null or has no strakes.
            double[] _Rpoint = new double[2];
            if (_section != null && _section.StrakeList != null && _section.StrakeList.Count > 0)
            {
                _Rpoint = GetConnectedCorrd(_section.StrakeList.FindAll(p => p.MemberType == StrakeTypes.B1), _section.StrakeList.FindAll(p => p.MemberType == StrakeTypes.B2));
            }
            return _Rpoint;
        }
        /// <summary>
        /// This method is used to check whether the +ve y axes region of the section is DK or not
        /// </summary>
        public static bool IsDuctKeel()
        {
            WebFrameTableModel table = GetWebFrameTableModel();
            // True only when a web frame table exists and its DuctKeel entry holds at least one
            // item.
            if (table != null && table.WebFLCollection.ContainsKey(FrameType.DuctKeel) && table.WebFLCollection[FrameType.DuctKeel].Count > 0)
            {
                return true;
            }
            return false;
        }
    }
}
