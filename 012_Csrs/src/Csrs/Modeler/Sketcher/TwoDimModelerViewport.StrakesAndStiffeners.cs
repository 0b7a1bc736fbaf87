/*
 * Implements the sketcher operations for strakes, stiffeners, stiffener labels, regions and EPP
 * generation on the 2D viewport. Nearly every operation forwards to the shared m_section object,
 * which holds the geometry list, the strake and stiffener groups keyed by geometry id and group
 * id, and the label managers. Most operations then call UpdateSketcher to redraw, passing true or
 * false depending on the operation. Strake removals first clear the pick list and switch selection
 * to strake mode before changing the section. Several methods index m_geomList directly with the
 * given geometry id, so callers need to pass an id that is present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;


using Csrs.Common.CommonEntities;
using Csrs.DataModel.Entities;
using System.Windows.Input;
using Csrs.Modeler.Ruler;
using System.Windows;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Legend;
using Csrs.Common.CommonEntities.Enumeration;
using System.Drawing;
using Color = System.Drawing.Color;
using System.Windows.Interop;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// This class will create section model and display it in CSRS application
    /// </summary>
    public partial class TwoDimModelerViewport : UserControl, IKernel, ILongAssessmentGraphics,ISketcher,IRulerHost
    {
        #region ISketcher

        /// <summary>
        /// Set the current visibility mode of 2D Model
        /// </summary>
        void ISketcher.SetVisibility(DisplayModeType displayType)
        {
            // This flag is always true here and is passed unchanged to whichever display delegate
            // is invoked below.
            bool bisUiRetaing = true;

            // When edge selection is active and the requested display is not edge mode, the pick
            // analyser runs its mouse-up handling with the target display type before the mode
            // changes.
            if (m_modeler2dView.SelectionMode == SelectionModeType.EdgeMode && displayType != DisplayModeType.EdgeMode)
                m_pickAnalyser.GeometryMouseUp(displayType);

            // In EPP display and EPP selection, every selected EPP in EPPList is deselected;
            // ToList takes a snapshot so the ForEach sets flags on a fixed set.
            if (m_modeler2dView.DisplayModeType == DisplayModeType.EppMode && m_modeler2dView.SelectionMode == SelectionModeType.EppMode)
            {
                m_section.EPPList.Where(p => p.Value.Selected == true).ToList().ForEach(p => p.Value.Selected = false);
            }

            // Only display types registered in m_displayDeletgate are applied; for any other type
            // the delegate step is skipped, but the colour reset and intersection calculation
            // below still run.
            if (m_displayDeletgate.ContainsKey(displayType))
            {
                // Selection is cleared only when the display type actually changes, so re-applying
                // the current mode keeps the picks.
                if (m_modeler2dView.DisplayModeType != displayType)
                    m_pickAnalyser.ClearSelection();
                
                m_displayDeletgate[displayType].Invoke(bisUiRetaing);
            }

            // For every mode except input validation, entity and EPP colours are reset to black by
            // entity with width 1, and then a full redraw follows.
            if (displayType != DisplayModeType.InputValidationMode && _ColorLengend != null)
            {
                _ColorLengend.SetDefaultColorForEntity(colorMethodType.byEntity, Color.Black, true, true, 1);
                _ColorLengend.SetDefaultColorForEpps(colorMethodType.byEntity, Color.Black, 1);
                ((ISketcher)this).UpdateSketcher(true);
            }
            // Curve intersections are recalculated on every call, whatever display type was
            // requested.
            m_section.CalculateCurveIntersections();

        }

        /// <summary>
        /// To add stiffener label into 2D model
        /// </summary>
        /// <param name="_stiffenerPropList">list of stiffeners</param>
        void ISketcher.AddLabelsToStiffener(List<StiffenerProperty> _stiffenerPropList)
        {
            // Without a stiffener label manager the call does nothing, not even a redraw.
            if (m_section.m_StiffenerLabelManager == null)
                return;

            // Each property gets its own label, and one redraw with false follows after the loop.
            foreach (StiffenerProperty stiffProp in _stiffenerPropList)
                m_section.m_StiffenerLabelManager.AddStiffenerLabel(stiffProp);

            ((ISketcher)this).UpdateSketcher(false);
        }

        /// <summary>
        /// To Remove stiffenerProperty objects from <see cref="StiffenerLabelManager"/>.
        /// </summary>
        /// <param name="_stiffPropList"><see cref="StiffenerProperty"/> objects which to be removed.</param>
        void ISketcher.RemoveLabelsforStiffener(List<StiffenerProperty> _stiffPropList)
        {
            // Same guard as adding labels: with no label manager, nothing is removed and nothing
            // is redrawn.
            if (m_section.m_StiffenerLabelManager == null)
                return;

            foreach (StiffenerProperty stiffenerProperty in _stiffPropList)
                m_section.m_StiffenerLabelManager.RemoveStiffenerLabel(stiffenerProperty);

            ((ISketcher)this).UpdateSketcher(false);
        }


        /// <summary>
        /// To Delete the strakes in model 
        /// </summary>
        /// <param name="geomId">geometry id</param>
        /// <param name="strakeId">strake id</param>
        void ISketcher.RemoveStrake(int geomId, int strakeId, bool bRegen)
        {
            // Clears the current picks and switches selection to strake mode before the strake is
            // removed.
            m_pickAnalyser.ClearPickList();
            m_selectionModeType = SelectionModeType.StrakeMode;
            m_pickAnalyser.SwitchSelection();

            // With bRegen, the labels of strakes matching strakeId are removed first, while those
            // strakes can still be found in LongStrakeList[geomId]; the later removal takes them
            // out of the section.
            if (bRegen)
            {
                m_section.LongStrakeList[geomId].Where(p => p.StrakeId == strakeId).ToList().ForEach(p => m_section.m_StrakeLabelManager?.RemoveStrakeLabel(p));
                m_section.RemoveStrakeByStrakeId(geomId, strakeId, out List<LongStrake> _strakeListN, out int strakeCountAfterRemoval);
            }
            else
            {
                // Without bRegen only the strake data is removed and the strake labels are not
                // touched.
                m_section.RemoveStrakeByStrakeId(geomId, strakeId, out _, out _);
            }
            // The section is regenerated in both branches, and bRegen decides the argument passed
            // to UpdateSketcher.
            m_section.RegenSection(SectionModification.StrakeModified);
            ((ISketcher)this).UpdateSketcher(bRegen);
        }

        /// <summary>
        /// to delete all strakes in a geom
        /// </summary>
        void ISketcher.RemoveStrakes(int geomId)
        {
            // Uses the same pick-list reset as removing a single strake, then removes every strake
            // of the geometry and redraws with true.
            m_pickAnalyser.ClearPickList();
            m_selectionModeType = SelectionModeType.StrakeMode;
            m_pickAnalyser.SwitchSelection();
            m_section.RemoveStrakes(geomId);
            ((ISketcher)this).UpdateSketcher(true);
        }

        /// <summary>
        /// To create stiffener in model
        /// </summary>
        void ISketcher.CreateStiffener(int geomId, int stiffGrpId, OrientationType stiffOrientation,
            EnumFlangeDirection flangeOrientation, EnumWebDirection webOrientation,
            List<double[]> stiffenerPosition, List<int> stiffIDList,SectionModel pSectionModel)
        {
            // Adds the stiffeners at the given positions with the given ids, then redraws with
            // false.
            m_section.AddStiffeners(geomId, stiffGrpId, stiffOrientation, flangeOrientation,
                webOrientation, stiffenerPosition, stiffIDList, pSectionModel);

            ((ISketcher)this).UpdateSketcher(false);
        }


        /// <summary>
        /// To check wheterh selected stiffener is intersected or not
        /// </summary>
        /// <param name="prestiffid">previous stiffener id</param>
        /// <param name="currentstiffid">currentstiffener id</param>
        /// <param name="count">count</param>
        bool ISketcher.ISIntersectionGeometry(int prestiffid, int currentstiffid, out int count)
        {
            // The out count comes from GetIntersectionGeometry; the result is true only when that
            // count is greater than zero.
            bool stiffIntersection = false;
            count = 0;
            m_section.GetIntersectionGeometry(prestiffid, currentstiffid, out count);
            if (count > 0)
                stiffIntersection = true;

            return stiffIntersection;
        }

       /// <summary>
       /// To check wheterh geometry is created at same location means node and geometry are coinciding or not
       /// </summary>
        bool ISketcher.IsNodeExistInGeometry(int nodeid, int geomid)
        {
            // Returns false when the geometry id is unknown, when the node id is absent, or when
            // NodeList is null or empty; otherwise the node position is tested with
            // ContainsPoint(position, true, false).
            bool geomNodeInterSection = false;
            if (m_section.m_geomList.ContainsKey(geomid))
            {
                CsrsPoint pnode = m_section.NodeList != null && m_section.NodeList.ContainsKey(nodeid) ?
                    m_section.NodeList[nodeid] : null;

                if (pnode != null && m_section.NodeList != null && m_section.NodeList.Count > 0)
                {
                    Point3D pcenter = pnode.Position;
                    geomNodeInterSection = m_section.m_geomList[geomid].ContainsPoint(pcenter, true, false);

                }
            }
            return geomNodeInterSection;
        }

        /// <summary>
        /// To Draw region in 2D viewer
        /// </summary>
        void ISketcher.DrawRegion()
        {
            // Regions are drawn first, and then the web framing region is computed for each
            // geometry and each key of its LongStiffList; no redraw is triggered here.
            m_section.DrawRegions();

            // The loop variable named strakeId holds the LongStiffList keys, which are the
            // stiffener group ids.
            foreach (var geomId in m_section.m_geomList.Keys)
                foreach (var strakeId in m_section.m_geomList[geomId].LongStiffList.Keys)
                    m_section.CalculateStiffenerWebFramingRegion(geomId, strakeId);
        }

        /// <summary>
        /// Splits the original strakes into substrakes for corrosion
        /// </summary>
        void ISketcher.SplitStrakesIntoSubStrakeForCorrosion()
        {
            // Delegates entirely to the section model.
            m_section.SplitStrakesIntoSubStrakeForCorrosion();
        }

        /// <summary>
        /// To Update stiffener location
        /// </summary>
        void ISketcher.UpdateStiffenerLocation(int geomId, int stiffGrpId, OrientationType stiffOrientation,
            EnumFlangeDirection flangeOrientation, EnumWebDirection webOrientation,
            List<double[]> stiffenerPosition, List<int> stiffIDList)
        {

            // The stiffener group is updated first so that the web framing region is recalculated
            // from the new positions and orientations before the full redraw.
            m_section.UpdateStiffener(geomId, stiffGrpId, stiffOrientation, flangeOrientation,
                webOrientation, stiffenerPosition, stiffIDList);

            m_section.CalculateStiffenerWebFramingRegion(geomId, stiffGrpId);

            ((ISketcher)this).UpdateSketcher(true);
        }

        /// <summary>
        /// To update Stiffener Profile
        /// </summary>
        void ISketcher.UpdateProfileOfStiffener(StiffenersModel _profModel, int _grpid, int _geomid, int _stiffid)
        {

            // UpdateStiffenerProfile returns the stiffener point, and the matching
            // StiffenerProperty is looked up by StiffenerID in SelectedSection; when no id
            // matches, the properties are left alone but the view is still redrawn.
            int stiffId = _stiffid;
            Point3D pStiffPoint = m_section.m_geomList[_geomid].UpdateStiffenerProfile(_grpid, stiffId, _profModel);
            StiffenerProperty pStiffProp = SelectedSection.StiffenersList.Where(stiff => stiff.StiffenerID.Value == stiffId).FirstOrDefault();

            if (pStiffProp != null)
            {
                // For physically measured input the dimension is added with the StiffenerY value
                // held before it is overwritten with the point's Y below, so this call must stay
                // ahead of that assignment.
                if (pStiffProp.StiffenerY.InputType == EnumInputType.PhysicalMeasured)
                    m_section.AddDimension(_geomid, _grpid, pStiffProp.StiffenerY.Value, stiffId);

                // An empty StiffenerProfile is created when none exists, so the property always
                // carries a profile object afterwards.
                if (pStiffProp.StiffenerProfile == null)
                    pStiffProp.StiffenerProfile = new StiffenerProfile();

                // Y and Z are copied from the point returned by the geometry update.
                pStiffProp.StiffenerY.Value = pStiffPoint.Y;
                pStiffProp.StiffenerZ.Value = pStiffPoint.Z;
            }
            ((ISketcher)this).UpdateSketcher(true);
        }

        /// <summary>
        /// To Update stiffener profile for assessment
        /// </summary>
        void ISketcher.UpdateProfileOfStiffenerAssessment(StiffenersModel _profModel, int _grpid, int _geomid, int _stiffid, SectionModel SelectedSection)
        {
            // Runs the same steps as UpdateProfileOfStiffener, but on the section model passed in,
            // which hides the SelectedSection property, and it does not redraw.
            int stiffId = _stiffid;
            Point3D pStiffPoint = m_section.m_geomList[_geomid].UpdateStiffenerProfile(_grpid, stiffId, _profModel);
            StiffenerProperty pStiffProp = SelectedSection.StiffenersList.Where(stiff => stiff.StiffenerID.Value == stiffId).FirstOrDefault();

            if (pStiffProp != null)
            {
                if (pStiffProp.StiffenerY.InputType == EnumInputType.PhysicalMeasured)
                    m_section.AddDimension(_geomid, _grpid, pStiffProp.StiffenerY.Value, stiffId);

                if (pStiffProp.StiffenerProfile == null)
                    pStiffProp.StiffenerProfile = new StiffenerProfile();

                pStiffProp.StiffenerY.Value = pStiffPoint.Y;
                pStiffProp.StiffenerZ.Value = pStiffPoint.Z;
            }
        }

        /// <summary>
        /// To update stiffener flange data
        /// </summary>
        void ISketcher.UpdateStiffenerFlangeOrientation(int geomId, int strakeGrpId, EnumFlangeDirection flangeOrientation)
        {
            // Forwards the flange direction change for the group and redraws with true.
            m_section.UpdateStiffenerFlangeOrientation(geomId, strakeGrpId, flangeOrientation);
            ((ISketcher)this).UpdateSketcher(true);
        }

        /// <summary>
        /// To update stiffener orientation data
        /// </summary>
        void ISketcher.UpdateStiffenerOrientation(int geomId, int stiffenerGrpId, OrientationType stiffenerOrientation)
        {
            // Here the redraw comes before the web framing region recalculation, the reverse of
            // the order in UpdateStiffenerLocation.
            m_section.UpdateStiffenerOrientation(geomId, stiffenerGrpId, stiffenerOrientation);
            ((ISketcher)this).UpdateSketcher(true);
            m_section.CalculateStiffenerWebFramingRegion(geomId, stiffenerGrpId);
        }

        /// <summary>
        /// To update web orientation data
        /// </summary>
        void ISketcher.UpdateStiffenerWebOrientation(int geomId, int stiffenerGrpId, EnumWebDirection webOrientation)
        {
            // Forwards the web direction change for the group and redraws with true.
            m_section.UpdateStiffenerWebOrientation(geomId, stiffenerGrpId, webOrientation);
            ((ISketcher)this).UpdateSketcher(true);
        }

        /// <summary>
        /// To update angle
        /// </summary>
        void ISketcher.RecalculateStiffenerDisplayAngle(int geomId, int stiffenerGrpId, int stiffID, out double angle, out double attachedPlateAngle, out double displayAngle)
        {
            // All three angle values come from the section's recalculation; the redraw runs after
            // they are set.
            m_section.RcalculateStiffenerDisplayAngle(geomId, stiffenerGrpId, stiffID, out angle, out attachedPlateAngle, out displayAngle);
            ((ISketcher)this).UpdateSketcher(true);
        }


        /// <summary>
        /// To Remove stiffner information from model
        /// </summary>
        void ISketcher.RemoveStiffenerGroup(int geomID, int stiffGroupID)
        {
            // With no section model, nothing is removed and nothing is redrawn.
            if (m_section == null)
                return;

            m_section.RemoveStiffenerGroup(geomID, stiffGroupID);
            ((ISketcher)this).UpdateSketcher(true);
        }

        /// <summary>
        /// To update angle
        /// </summary>
        void ISketcher.UpdateAngle(int geomID, int stiffGroupID, double attachedPlateAngle, int stiffId)
        {
            // With no section model, the angle is not updated and nothing is redrawn.
            if (m_section == null)
                return;

            m_section.UpdateAngle(geomID, stiffGroupID, attachedPlateAngle, stiffId);
            ((ISketcher)this).UpdateSketcher(true);
        }


        /// <summary>
        /// To update strake map
        /// </summary>
        void ISketcher.SetStrakeStiffenerMap()
        {
            // The map is rebuilt from scratch; if SelectedSection or its map is null, the existing
            // state is left unchanged.
            if (SelectedSection == null || SelectedSection.StiffenerIDListForStrakeID == null)
                return;

            SelectedSection.StiffenerIDListForStrakeID.Clear();
            foreach (int geomId in m_section.m_geomList.Keys)
            {
                // The stiffeners of every group of the geometry are flattened into one list, and
                // each is mapped together with its geometry id.
                List<LongStiffener> stiffenerList = m_section.m_geomList[geomId].LongStiffList.Values.SelectMany(p => p).ToList();
                if (stiffenerList.Count > 0)
                    stiffenerList.ForEach(p =>
                        m_section.SetStrakeStiffenerMap(p, geomId));
            }
        }

        /// <summary>
        /// To select stiffener group
        /// </summary>
        void ISketcher.SelectStiffenerGroup(int geomId, int stiffenerGroupId)
        {
            // Returns early when the geometry has no stiffener groups or lacks the requested
            // group; the m_geomList indexer itself still needs a valid geomId.
            if (m_section.m_geomList[geomId].LongStiffList.Count == 0 || !m_section.m_geomList[geomId].LongStiffList.ContainsKey(stiffenerGroupId))
                return;

            // Selects every stiffener of the chosen group and deselects those of all other groups
            // on the same geometry; groups on other geometries are not changed.
            foreach (var item in m_section.m_geomList[geomId].LongStiffList)
            {
                if (stiffenerGroupId == item.Key)
                    SetStiffenerSelection(item.Value);
                else
                    SetStiffenerSelection(item.Value, false);
            }
            ((ISketcher)this).UpdateSketcher(false);
        }

        /// <summary>
        /// Sets the Selected flag on each stiffener and puts selection into stiffener mode, which
        /// is reassigned on each iteration with the same value. Because it redraws on every call,
        /// SelectStiffenerGroup redraws once per group and once more at its end.
        /// </summary>
        private void SetStiffenerSelection(List<LongStiffener> _stiffener, bool bSelected = true)
        {
            foreach (LongStiffener stiffenerInfo in _stiffener)
            {
                m_selectionModeType = SelectionModeType.StiffenerMode;
                SelectionModeType = m_selectionModeType;
                stiffenerInfo.Selected = bSelected;
            }
            ((ISketcher)this).UpdateSketcher(false);
        }

        /// <summary>
        /// This method will be use for removing all entities present into the displayer
        /// </summary>
        void ISketcher.ClearSection()
        {
            // Clears the section data only; no redraw is requested here.
            m_section.ClearSectionData();
        }

        /// <summary>
        /// To Generate EPP
        /// </summary>
        Dictionary<int, bool> ISketcher.GenerateEPP()
        {
            // Collects the integer-to-bool results filled in by CalculateEPPForStiffener for each
            // stiffener entry, and returns them to the caller.
            var _EPPwithLCBinformation = new Dictionary<int, bool>();

            // The EPP layer is made visible and strake mode is switched on for the calculation,
            // then strake mode and geometry mode are switched off afterwards.
            m_eppLayer.Visible = true;
            SetVisibility(DisplayModeType.StrakeMode, true);
            // Each entry returned for the longitudinal modeling module is passed to
            // CalculateEPPForStiffener with the same shared dictionary.
            m_section.GetStiffenersAvailabilityInGeom(EnumModules.LongitudinalModeling).ForEach(p => CalculateEPPForStiffener(p, _EPPwithLCBinformation));
            
            SetVisibility(DisplayModeType.StrakeMode, false);

            SetVisibility(DisplayModeType.GeometryMode, false);

            return _EPPwithLCBinformation;
        }
        #endregion ISketcher
    }
}
