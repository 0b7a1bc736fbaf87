/*
 * Answers frame-spacing and section queries for the model manager. Web-frame spacing takes the web
 * frames of one frame type that lie on each side of a frame number and returns the rounded
 * difference of their distances from AE. Plain frame spacing looks up the spacing range that
 * contains the frame. The EPP helpers read a section's EPP list or its per-stiffener EPP map.
 * Compartment creation adds one new compartment to a section for each frame number given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Csrs.DataModel.Entities;

using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// DataModelManager class. Workhorse/Engine for modeling operations 
    /// which translates UI requests into appropriate actions (directly operating on Data model objects)
    /// and sends corresponding background response objects
    /// </summary>
    public partial class ModelManager : BaseDataModelManager, IDataQueryAPI
    {
        /// <summary>
        /// Finding Space distance as per Frame uploaded for a Web frame. 
        /// </summary>
        /// <param name="p_frameNo"> Frame uploaded</param>
        /// <param name="p_Spacing">Space distance between web joints</param>
        /// <param name="ft">Frame type</param>
        public static void GetWebFrameSpacing(int p_frameNo, out double p_Spacing, FrameType ft )
        {
            
            // The result stays 0 if the frame type has no entry, has no web frames, or has web
            // frames on only one side of p_frameNo.
            p_Spacing = 0;
            int _forPsm = 0, _aftPsm = 0;

            double _forPsm_out = 0, l_aftPsm_out = 0;
            WebFrameTableModel l_sectionWebFrameModel = GetWebFrameTableModel();
            EnumCompartmentRegion l_frameSpace_Fwd_REgion = EnumCompartmentRegion.REGION_NOT_ASSIGNED;
            EnumCompartmentRegion l_frameSpace_Aft_Region = EnumCompartmentRegion.REGION_NOT_ASSIGNED;
            if (l_sectionWebFrameModel != null && l_sectionWebFrameModel.WebFLCollection != null && l_sectionWebFrameModel.WebFLCollection.ContainsKey(ft))
            {
                if(l_sectionWebFrameModel.WebFLCollection[ft].Count == 0)
                {
                    return;
                }
                // The comparisons are strict, so a web frame whose number equals p_frameNo belongs
                // to neither side.
                var l_forPPSMFrameLst = l_sectionWebFrameModel.WebFLCollection[ft].Where(frames => frames.FrameNumber.Value < p_frameNo).Select(frames => frames.FrameNumber.Value);
                if (l_forPPSMFrameLst != null && l_forPPSMFrameLst.Count() > 0)
                {
                    // Despite its name, _aftPsm holds the largest web-frame number below
                    // p_frameNo, and _forPsm below holds the smallest one above it.
                    _aftPsm = l_sectionWebFrameModel.WebFLCollection[ft].Where(frames => frames.FrameNumber.Value < p_frameNo).Select(frames => frames.FrameNumber.Value).Max();
                }
                var l_aftPSMFrameLst = l_sectionWebFrameModel.WebFLCollection[ft].Where(frames => frames.FrameNumber.Value > p_frameNo).Select(frames => frames.FrameNumber.Value);
                if (l_aftPSMFrameLst != null && l_aftPSMFrameLst.Count() > 0)
                {
                    _forPsm = l_sectionWebFrameModel.WebFLCollection[ft].Where(frames => frames.FrameNumber.Value > p_frameNo).Select(frames => frames.FrameNumber.Value).Min();
                }
                // Both end distances are worked out only when web frames exist on both sides.
                // Otherwise both outputs stay 0 and the spacing is 0.
                if(l_forPPSMFrameLst!= null && l_forPPSMFrameLst.Count()>0 && l_aftPSMFrameLst!=null && l_aftPSMFrameLst.Count() >0)
                {
                    // The region of the next higher frame number goes into the "Aft" variable, and
                    // the region of the next lower one goes into the "Fwd" variable, exactly as
                    // the names stand.
                    l_frameSpace_Aft_Region = GetCurrentRegionForFrameNo(_forPsm);
                    l_frameSpace_Fwd_REgion = GetCurrentRegionForFrameNo(_aftPsm);

                    var l_forPSMFrameModel = l_sectionWebFrameModel.WebFLCollection[ft].Where(frames => frames.FrameNumber.Value > p_frameNo).ToList();
                    if(l_forPSMFrameModel != null && l_forPSMFrameModel.Count() > 0)
                    {
                        // The forward end is the nearest web frame above p_frameNo, the one with
                        // the smallest distance from AE.
                        double l_minFwd = l_forPSMFrameModel.Min(p => p.XDistanceFromAE.Value);
                        if(l_frameSpace_Fwd_REgion == l_frameSpace_Aft_Region)
                        {
                            // FirstOrDefault finds the frame at l_minFwd and reads the same
                            // distance back. The forward end comes from AE distances only when
                            // both neighbouring frame numbers lie in the same region.
                            _forPsm_out = l_forPSMFrameModel.FirstOrDefault(p => p.XDistanceFromAE.Value == l_minFwd).XDistanceFromAE.Value;
                        }
                        else
                        {
                            double l_forLift = 0.0, l_midRake = 0.0, l_aftLift = 0.0;
                            // The branch is chosen by the region of the next lower frame number.
                            // Each branch assigns one of the locals set to 0.0 just above.
                            if (l_frameSpace_Fwd_REgion == EnumCompartmentRegion.REGION_MID)
                            {
                                _forPsm_out = l_forLift;
                            }
                            else if (l_frameSpace_Fwd_REgion == EnumCompartmentRegion.REGION_FWD)
                            {
                                _forPsm_out = l_midRake;
                            }
                            else if (l_frameSpace_Fwd_REgion == EnumCompartmentRegion.REGION_AFT)
                            {
                                _forPsm_out = l_aftLift;
                            }
                        }
                    }
                    
                    var l_aftPSMFrameModel = l_sectionWebFrameModel.WebFLCollection[ft].Where(frames => frames.FrameNumber.Value < p_frameNo).ToList();
                    if( l_aftPSMFrameModel !=null && l_aftPSMFrameModel.Count() >0)
                    {
                        // The aft end is the nearest web frame below p_frameNo, the one with the
                        // largest distance from AE.
                        double l_maxAft = l_aftPSMFrameModel.Max(p => p.XDistanceFromAE.Value);
                        l_aftPsm_out = l_aftPSMFrameModel.FirstOrDefault(p => p.XDistanceFromAE.Value == l_maxAft).XDistanceFromAE.Value;

                    }
                }
                // Example: a frame 10 at 5.0 from AE and a frame 14 at 7.4, with p_frameNo 12 and
                // both frames in one region, give 7.4 - 5.0 = 2.4.
                p_Spacing = _forPsm_out - l_aftPsm_out;
                p_Spacing = Math.Round(p_Spacing, 3);
            }
            
        }

        /// <summary>
        /// Finding Space distance as per Frame uploaded.
        /// </summary>
        /// <param name="p_frameNo"> Frame uploaded</param>
        /// <param name="p_Spacing">Space distance between web joints</param>
        public static void GetFrameTableSpacing(int p_frameNo, out double p_Spacing)
        {

            p_Spacing = 0;

            FrameTableModel _framModel =  GetFrameTableModel();
            // Ranges are inclusive at both ends. If ranges overlap, the first matching entry in
            // FSCollection wins. If no range contains the frame, the spacing stays 0.
            FrameSpacing _framSpacing = _framModel.FSCollection.Where(frames => frames.StartFrame.Value <= p_frameNo && p_frameNo <= frames.EndFrame.Value).FirstOrDefault();
            if(_framSpacing !=null)
            {
                p_Spacing = _framSpacing.Spacing.Value;
                p_Spacing = Math.Round(p_Spacing, 3);
            }
            
        }

        /// <summary>
        /// Returns the section's EPPs whose RefGeomID equals geomID. FindAll builds a new list,
        /// which is empty when nothing matches.
        /// </summary>
        public static List<EPPModel> GetEPPList(int secID, int geomID)
        {
            var sectionModel = GetSectionModel(secID);
            return sectionModel.EppList.FindAll(p => p.RefGeomID.Value == geomID);
        }

        /// <summary>
        /// Returns the section's EppList as the property gives it, with no filtering by geometry.
        /// </summary>
        public static List<EPPModel> GetEPPList(int secID)
        {
            var sectionModel = GetSectionModel(secID);
            return sectionModel.EppList;
        }

        /// <summary>
        /// Returns the attached EPP for a stiffener
        /// </summary>
        /// <param name="secID">Section ID</param>
        /// <param name="stiffenerID">Stiffener ID</param>
        /// <returns>IDs of the attached EPPs</returns>
        public static List<int> GetAttachedEPP(int secID, int stiffenerID)
        {
            var sectionModel = GetSectionModel(secID);
            // The stiffener ID is used directly as the key into the section's per-stiffener EPP
            // map.
            return sectionModel.EppListForStiffenerID[stiffenerID];
        }

        /// <summary>
        /// Each entry in _comID is one frame number. Each entry becomes its own compartment holding
        /// only that frame.
        /// </summary>
        public static void CreateCompartment(int _sectID, List<int> _comID)
        {
            var sectionModel = GetSectionModel(_sectID);
            foreach (var item in _comID)
            {
                CompartmentModel cm = new CompartmentModel();
                cm.Parent = sectionModel;
                // A fresh ID is requested from the section on every pass, after the previous
                // compartment has been added.
                cm.CompartmentId.Value = MakeNewCompID(sectionModel);
                // Falls back to geometry 0 when the section has no current geometry model.
                cm.GeometryID.Value = sectionModel.CurrentGeometryModel?.GeometryID.Value ?? 0;
                cm.FrameNumbers.Add(item);
                sectionModel.CompartmentList.AddUniqueItem(cm);
            }
        }
    }
}
