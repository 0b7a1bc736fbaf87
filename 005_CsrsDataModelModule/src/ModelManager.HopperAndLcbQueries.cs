/*
 * Answers geometric and lookup queries on a ship section model for ModelManager's IDataQueryAPI.
 * Most queries fetch a section through GetSectionBySectionID, filter its StrakeList by
 * StrakeTypes, and pick a strake or value by comparing vertical offsets such as ZOffset,
 * BottomOffset, InnerOffset and OuterOffset. Several methods catch exceptions, log them through
 * CsrsFrameworkHelper, and return a neutral result such as 0, false or null. Two static GetValue
 * overloads do forward and reverse lookups in integer dictionaries, and DeletePressureFile removes
 * the pressure file from the active FE model folder.
 */
namespace Csrs.DataModelModule {
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;
    using Csrs.StiffenerLibrary;
    using System;
    using System.Collections.Generic;
    using System.Linq;

    /// <summary>
    /// This class holds methods for all the queries (impl of interfaces)
    /// </summary>
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI {
        #region IDataQueryAPI Implementations

        /// <summary>
        /// Gets the zintesection of hopper innerhull.
        /// </summary>
        /// <param name="sectionId">The section identifier.</param>
        /// <returns></returns>
        double IDataQueryAPI.GetZintesectionOfHopperInnerhull(Int32 sectionId) {
            // The running maximum starts at 0, so if there are no HopperInnerHull strakes, or all
            // their ZOffsets are negative, the method returns 0.
            Double zIntersectionValue = 0;
            List<StrakeModel> strakesList = new List<StrakeModel>();
            SectionModel sec = GetSectionBySectionID(sectionId);
            strakesList = sec.StrakeList;
            foreach (StrakeModel strake in strakesList) {
                if (strake.MemberType == StrakeTypes.HopperInnerHull) {
                    // When ZOffset is null, the lifted comparison is false and the current maximum
                    // is kept, so strakes without an offset are ignored.
                    zIntersectionValue = (strake.ZOffset > zIntersectionValue) ? (Double)strake.ZOffset : zIntersectionValue;
                }
            }

            return zIntersectionValue;
        }

        /// <summary>
        /// Gets the cargo hold identifier by section identifier.
        /// </summary>
        /// <param name="sectionId">The section identifier.</param>
        /// <returns></returns>
        Int32 IDataQueryAPI.GetCargoHoldIdBySectionId(Int32 sectionId) {
            // Stays 0 when the compartment model or its collection is missing, the same result as
            // a frame that falls in no hold.
            Int32 cHoldId = 0;
            CompartmentInformationModel bhFrameTableModel = GetCompartmentInformationModel();
            if ((null != bhFrameTableModel) && (null != bhFrameTableModel.CompInfoColl)) {
                SectionModel section = GetSectionBySectionID(sectionId);
                foreach (CompartmentInformation cargoHold in bhFrameTableModel.CompInfoColl) {
                    // A section is matched by its frame number. Ranges include both ends. When
                    // ranges overlap, the last matching hold wins. A result of 0 means no match.
                    if (section.FrameNo.Value >= cargoHold.StartFrame.Value && section.FrameNo.Value <= cargoHold.EndFrame.Value) {
                        cHoldId = cargoHold.CompartmentID.Value;
                    }
                }
            }

            return cHoldId;
        }

        /// <summary>
        /// Gets the attached strake angle with horizontal.
        /// </summary>
        /// <param name="rootPoint">The root point.</param>
        /// <param name="strakeCurvePointsList">The strake curve points list.</param>
        /// <returns></returns>
        Double IDataQueryAPI.GetAttachedStrakeAngleWithHorizontal(Double[] rootPoint, List<Double[]> strakeCurvePointsList) {
            double angle;
            try {
                // The angle is computed by the m_eyeshot helper and handed back through the out
                // parameter.
                m_eyeshot.GetAttachedStrakeHorizontalAngle(rootPoint, strakeCurvePointsList, out angle);
                return angle;
            }
            catch (Exception ex) {
                // On any failure the method logs and returns 0, so callers cannot tell a failure
                // from a truly horizontal strake.
                CsrsFrameworkHelper.Log("Exception - GetAttachedStrakeAngleWithHorizontal: ", ex, EnumCategory.Process, EnumPriority.High);
                return 0;
            }
        }

        /// <summary>
        /// Determines whether [is shear strake attached to MDK] [the specified section identifier].
        /// </summary>
        /// <param name="sectionId">The section identifier.</param>
        /// <param name="strakeId">The strake identifier.</param>
        /// <returns>
        ///   <c>true</c> if [is shear strake attached to mdk] [the specified section identifier]; otherwise, <c>false</c>.
        /// </returns>
        Boolean IDataQueryAPI.IsShearStrakeAttachedToMdk(Int32 sectionId, Int32 strakeId) {
            Boolean isShearStrakeAttachedToMdk = false;
            List<StrakeModel> hopperInnerHullStrakes = new List<StrakeModel>();
            List<StrakeModel> hopperOuterHullStrakes = new List<StrakeModel>();
            List<StrakeModel> deckStrakes = new List<StrakeModel>();
            StrakeModel lowestOuterHopperStrake = new StrakeModel();
            StrakeModel lowestInnerHopperStrake = new StrakeModel();
            SectionModel section = GetSectionBySectionID(sectionId);
            // These hold the highest deck offsets; all three stay 0 when the section has no Deck
            // strakes.
            Double BiggestOuterHopperZOffset = 0;
            Double BiggestInnerHopperZOffset = 0;
            Double BiggestHopperZOffset = 0;

            if ((null != section) && (null != section.StrakeList) && (section.StrakeList.Count > 0)) {
                try {
                    // Despite its name, this list holds SideShell strakes, and it is the one
                    // checked first.
                    hopperInnerHullStrakes = section.StrakeList.FindAll(
                        p => p.MemberType == StrakeTypes.SideShell);
                    hopperOuterHullStrakes = section.StrakeList.FindAll(
                        p => p.MemberType == StrakeTypes.HopperOuterHull);
                    deckStrakes = section.StrakeList.FindAll(
                        p => p.MemberType == StrakeTypes.Deck);
                    if (deckStrakes != null && deckStrakes.Count > 0) {
                        // Null offsets count as 0. BiggestHopperZOffset is the larger of the top
                        // outer and top inner offsets across all deck strakes, e.g. outer max
                        // 12000 and inner max 11800 give 12000.
                        BiggestOuterHopperZOffset = deckStrakes.Max(p => p.OuterOffset.GetValueOrDefault());
                        BiggestInnerHopperZOffset = deckStrakes.Max(p => p.InnerOffset.GetValueOrDefault());
                        BiggestHopperZOffset = Math.Max(BiggestOuterHopperZOffset, BiggestInnerHopperZOffset);
                    }
                    if (hopperInnerHullStrakes != null && hopperInnerHullStrakes.Count > 0) {
                        // Sorting descending and taking the first picks the side shell strake with
                        // the highest ZOffset, not the lowest.
                        lowestInnerHopperStrake = hopperInnerHullStrakes.OrderByDescending(x => x.ZOffset.GetValueOrDefault()).FirstOrDefault();
                        if (lowestInnerHopperStrake != null && lowestInnerHopperStrake.StrakeID.Value == strakeId) {
                            // Exact double equality is used: with a deck maximum of 12000, a
                            // strake with InnerOffset 12000 matches, but one with 11999.9 does
                            // not.
                            if (lowestInnerHopperStrake.OuterOffset.GetValueOrDefault() == BiggestHopperZOffset || lowestInnerHopperStrake.InnerOffset.GetValueOrDefault() == BiggestHopperZOffset) {
                                return true;
                            }
                        }
                    }
                    if (hopperOuterHullStrakes != null && hopperOuterHullStrakes.Count > 0) {
                        // Sorting descending and taking the last picks the hopper outer hull
                        // strake with the smallest BottomOffset.
                        lowestOuterHopperStrake = hopperOuterHullStrakes.OrderByDescending(x => x.BottomOffset.GetValueOrDefault()).LastOrDefault();
                        if (lowestOuterHopperStrake != null && lowestOuterHopperStrake.StrakeID.Value == strakeId) {
                            if (lowestOuterHopperStrake.OuterOffset.GetValueOrDefault() == BiggestHopperZOffset || lowestOuterHopperStrake.InnerOffset.GetValueOrDefault() == BiggestHopperZOffset) {
                                return true;
                            }
                        }
                    }
                }
                catch (Exception ex) {
                    // This also catches a null StrakeID, since reading .Value on an empty nullable
                    // throws inside the try.
                    CsrsFrameworkHelper.Log("Exception - IsShearStrakeAttachedToMdk: ", ex, EnumCategory.Process, EnumPriority.High);
                    return false;
                }
            }

            // This local is never set to true, so reaching this point always returns false.
            return isShearStrakeAttachedToMdk;
        }

        /// <summary>
        /// Gets the lower most strake of LCB.
        /// </summary>
        /// <param name="sectionId">The section identifier.</param>
        /// <returns></returns>
        StrakeModel IDataQueryAPI.GetLowerMostStrakeOfLcb(Int32 sectionId) {
            var section = GetSectionBySectionID(sectionId);
            List<StrakeModel> girderMidShipLongBhd = new List<StrakeModel>();
            StrakeModel girderMidShipLongBhdStrake1 = null;
            StrakeModel girderMidShipLongBhdStrake2 = null;
            StrakeModel strake = null;
            try {
                if ((null != section) && (null != section.StrakeList) && (section.StrakeList.Count > 0)) {
                    girderMidShipLongBhd = section.StrakeList.FindAll(
                      p => p.MemberType == StrakeTypes.GirderMidShipLongBhd);
                }
                if (girderMidShipLongBhd != null && girderMidShipLongBhd.Count > 0) {
                    // Two candidates are taken: the strake with the lowest bottom offset and the
                    // strake with the lowest top offset, with nulls read as 0.
                    girderMidShipLongBhdStrake1 = girderMidShipLongBhd.OrderBy(p => p.BottomOffset.GetValueOrDefault()).FirstOrDefault();
                    girderMidShipLongBhdStrake2 = girderMidShipLongBhd.OrderBy(p => p.ZOffset.GetValueOrDefault()).FirstOrDefault();
                }
                if (null != girderMidShipLongBhdStrake1 && null != girderMidShipLongBhdStrake2) {
                    // Example: A has bottom 2000 and Z 5000, B has bottom 6000 and Z 1500. Strake1
                    // is A and strake2 is B; 2000 < 1500 is false, so B is returned. Ties also go
                    // to strake2.
                    strake = girderMidShipLongBhdStrake1.BottomOffset.GetValueOrDefault() < girderMidShipLongBhdStrake2.ZOffset.GetValueOrDefault()
                        ? girderMidShipLongBhdStrake1 : girderMidShipLongBhdStrake2;
                }
            }
            catch (Exception ex) {
                // After logging, the result is null, the same as when the section has no
                // GirderMidShipLongBhd strakes.
                CsrsFrameworkHelper.Log("Exception - GetLowerMostStrakeOfLcb: ", ex, EnumCategory.Process, EnumPriority.High);
            }

            return strake;
        }

        /// <summary>
        /// Gets the middle strake of LCB.
        /// </summary>
        /// <param name="sectionId">The section identifier.</param>
        /// <param name="lengthofLcb">The lengthof LCB.</param>
        /// <param name="heightOfLowerStool">The height of lower stool.</param>
        /// <returns></returns>
        StrakeModel IDataQueryAPI.GetMiddleStrakeOfLcb(Int32 sectionId, Double lengthofLcb, Double heightOfLowerStool) {
            // The two inputs are scaled by 1000 and added to the EPP height. Example: EPP value
            // 1500, length 3.0 and stool 2.0 give 1500 + 1500 + 2000 = 5000. GetZUpValueOfEPP runs
            // outside the try, so its exceptions are not caught here.
            double _zOfLcbMid = GetZUpValueOfEPP(sectionId) + (lengthofLcb * 1000 / 2) + (heightOfLowerStool * 1000);
            var section = GetSectionBySectionID(sectionId);
            List<StrakeModel> longitudinalBhdAbaft6150Strakes = new List<StrakeModel>();
            StrakeModel StrakeModel = null;
            try {
                if ((null != section) && (null != section.StrakeList) && (section.StrakeList.Count > 0)) {
                    longitudinalBhdAbaft6150Strakes = section.StrakeList.FindAll(
                      p => p.MemberType == StrakeTypes.GirderMidShipLongBhd);
                }
                if (longitudinalBhdAbaft6150Strakes != null && longitudinalBhdAbaft6150Strakes.Count > 0) {
                    // A strake matches when the target height lies in its span above the lower of
                    // ZOffset and BottomOffset, up to and including the higher. Either field may
                    // be the top. The first match in StrakeList order wins.
                    StrakeModel = longitudinalBhdAbaft6150Strakes.
                        FirstOrDefault(p => _zOfLcbMid > Math.Min(p.ZOffset.GetValueOrDefault(), p.BottomOffset.GetValueOrDefault()) && _zOfLcbMid <= Math.Max(p.ZOffset.GetValueOrDefault(), p.BottomOffset.GetValueOrDefault()));

                }
            }
            catch (Exception ex) {
                // After logging, null is returned, the same as when no strake span contains the
                // height.
                CsrsFrameworkHelper.Log("Exception - GetMiddleStrakeOfLcb: ", ex, EnumCategory.Process, EnumPriority.High);
            }

            return StrakeModel;
        }

        /// <summary>
        /// Get attached strake curve points for mids ship analysis ,
        /// </summary>
        /// <param name="section">section</param>
        /// <param name="epp">epp</param>
        /// <returns>List of points</returns>
        List<Double[]> IDataQueryAPI.GetAttachedStrakeCurvePoints(SectionModel section, EPPModel epp) {
            EPPModel subEpp;
            StrakeModel strake = new StrakeModel();
            // Only section EPPs whose label contains a hyphen are kept as candidates for the
            // combined-label branch.
            var sectionEpps = section.EppList.FindAll(p => p.EPPLabel.Value.Contains("-"));
            string[] lbl = new string[2];
            List<double[]> strakeCurvePts = new List<double[]>();
            if (epp.EPPLabel.Value.Contains("-")) {
                // The combined label is split on each hyphen; candidate EPPs are then matched by
                // exact label, and the results follow section EppList order, not label order.
                lbl = epp.EPPLabel.Value.Split("-".ToCharArray());
                var allSubEpps = sectionEpps.FindAll(x => lbl.Contains(x.EPPLabel.Value));
                for (int i = 0; i < allSubEpps.Count; i++) {
                    subEpp = allSubEpps[i];
                    // The owning strake is found by EPP id, and only the first point of its
                    // boundaries is added, one point per matched sub-EPP.
                    strake = section.StrakeList.FirstOrDefault(p => p.EppList != null && p.EppList.Any(e => e.EPPId.Value == subEpp.EPPId.Value));
                    strakeCurvePts.Add(GetStrakeBoundaries(strake).FirstOrDefault());
                }
            }
            else {
                // For a plain label, the owning strake is matched by label instead of by id, and
                // the result holds a single point.
                strake = section.StrakeList.FirstOrDefault(p => p.EppList != null && p.EppList.Any(e => e.EPPLabel.Value == epp.EPPLabel.Value));
                strakeCurvePts.Add(GetStrakeBoundaries(strake).FirstOrDefault());
            }

            return strakeCurvePts;
        }

        /// <summary>
        /// Get value from dictionary
        /// </summary>
        /// <param name="isKey">IsKey</param>
        /// <param name="index">Index</param>
        /// <param name="dictionary">Dictionary</param> 
        /// <returns>List of integers</returns>
        public static List<int> GetValue(bool isKey, int index, Dictionary<int, List<int>> dictionary) {
            List<int> _values = new List<int>();
            try {
                // An empty dictionary yields an empty list in both modes.
                if (dictionary.Count > 0) {
                    if (isKey) {
                        if (dictionary.ContainsKey(index)) {
                            // Forward lookup returns the dictionary's own list instance, so
                            // changes made by the caller also change the dictionary. A missing key
                            // yields a new empty list.
                            _values = dictionary[index];
                        }
                    }
                    else {
                        // Reverse lookup collects every key whose list contains index. Example:
                        // {1:[4,5], 2:[5]} with index 5 gives [1,2].
                        var list = dictionary.Where(x => x.Value.Contains(index));
                        var dict = list.ToDictionary(x => x.Key, x => x.Value);
                        _values.AddRange(dict.Keys);
                    }
                }
            }
            catch (ArgumentNullException) {
            }

            return _values;
        }

        /// <summary>
        /// Get value from dictionary
        /// </summary>
        /// <param name="isKey">IsKey</param>
        /// <param name="index">Index</param>
        /// <param name="dictionary">Dictionary</param> 
        /// <returns>List of integers</returns>
        public static List<int> GetValue(bool isKey, int index, Dictionary<int, int> dictionary) {
            List<int> _values = new List<int>();
            try {
                if (isKey) {
                    // Forward lookup requires the key to exist; a missing key raises
                    // KeyNotFoundException, which this catch does not handle.
                    _values.Add(dictionary[index]);
                }
                else {
                    // Reverse lookup gathers all keys mapped to index. Example: {1:7, 2:7, 3:8}
                    // with index 7 gives [1,2].
                    var list = dictionary.Where(x => x.Value.Equals(index));
                    var dict = list.ToDictionary(x => x.Key, x => x.Value);
                    _values.AddRange(dict.Keys);
                }
            }
            catch (ArgumentNullException) {
            }

            return _values;
        }
        #endregion

        #region Privates\Utilities
        /// <summary>
        /// Deletes the pressure file.
        /// </summary>
        private static void DeletePressureFile() {
            string pressureFilePath = "";

            // The path is built only when an FE model is activated.
            var feData = GetActivatedFEModel();
            if (feData != null) {
                // The file lives directly in the model folder. Without FE data, the path
                // stays empty, File.Exists returns false, and nothing is deleted.
                pressureFilePath = System.IO.Path.Combine(GetAbsolutePath_ModelFolder(feData), "Pressure.h5");
            }

            try {
                // Deletion errors, such as an I/O or access exception, are caught below, so
                // callers continue regardless.
                if (System.IO.File.Exists(pressureFilePath))
                    System.IO.File.Delete(pressureFilePath);
            }
            catch (Exception) {
                // The exception itself is not passed to the log, only this fixed message.
                CsrsFrameworkHelper.Log("Pressure file could not be deleted", EnumCategory.Error, EnumPriority.High);
            }
        }
        #endregion Privates
    }
}
