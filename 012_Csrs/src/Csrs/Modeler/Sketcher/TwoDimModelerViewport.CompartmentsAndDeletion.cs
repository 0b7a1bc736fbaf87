/*
 * Implements the sketcher-interface members of the 2D modeler viewport: copying computed space
 * geometry into compartment records, adding up filling breadths per compartment, redrawing the
 * view, and passing grid and task-pane deletions to the pick analyser. Most members read the
 * shared section model m_section, and deletions and selections go through m_pickAnalyser.
 * UpdateSketcher draws nothing while m_bSuspended is set. SuspendLayout should therefore be paired
 * with ResumeLayout, which clears the flag and forces a regenerating redraw so changes made in
 * between become visible. MeasureStringWidth stores its result in WidthMinus and HeightMinus
 * rather than returning it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Interfaces;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModelEntities;
using windowsform = System.Windows.Forms;
using IOPath = System.IO.Path;
using System.Diagnostics;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using devDept.Graphics;
using System.Windows.Threading;
using System.Drawing;
using Csrs.Common;
using Csrs.Common.CommonEntities;
using Controls = System.Windows.Controls;
using Point3D = devDept.Geometry.Point3D;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Interaction logic for TwoDimModelerViewport.xaml
    /// </summary>
    public partial class TwoDimModelerViewport : UserControl,IKernel,ILongAssessmentGraphics,ISketcher
    {
        /// <summary>
        /// Copies extents, height and boundary points from each matching space into its compartment
        /// record. Compartments with no space of the same id are left untouched.
        /// </summary>
        void ISketcher.SetCompartmentProperties()
        {
            int[] strakeidswithzero = null;
            EnumInputType InputType = EnumInputType.Centre;
            // Collects the ids of every strake in the long strake lists that is not outboard.
            // ToArray never yields null, so later null checks on this array always pass.
            strakeidswithzero = m_section.LongStrakeList
                      .SelectMany(geomStrakes => geomStrakes.Value, (geomStrakes, strakes) => new { geomStrakes, strakes })
                      .Where(a => !a.strakes.IsOutboard())
                      .Select(a => a.strakes.StrakeId)
                      .ToArray();

            // Stays null when there is no selected section or it has no strake list. The
            // start-frame zeroing below then does not run. Otherwise the array is used only as
            // that gate; its contents are never read.
            int[] spaceboundariswithzero = null;
            if (m_selectedSection != null && m_selectedSection.StrakeList != null)
            {
                spaceboundariswithzero = m_selectedSection.StrakeList.Where(strakes => (strakes.MemberType.Value != null && strakes.MemberType.Value == StrakeTypes.Shell)).Select(strakes => strakes.StrakeID.Value).ToArray();
            }

            foreach (var _compartment in this.m_section.m_sectionDataModel.CompartmentList)
            {
                var space = m_section.m_spaceLst.Find(p => p.SpaceID == _compartment.CompartmentId.Value);
                if (space != null)
                {
                    var frameno = space.BoxMax.Y;
                    if (spaceboundariswithzero != null && strakeidswithzero != null)
                    {
                        // A space bounded by any non-outboard strake gets a start value of 0
                        // instead of its BoxMax.Y.
                        frameno = (space.StrakeList.Any(c => strakeidswithzero.Contains(c.StrakeId))) ? 0.0 : frameno;
                    }
                    // Values are divided by 1000, so a BoxMax.Y of 12500 gives 12.5. The end value
                    // comes from BoxMax.Z, not Y.
                    _compartment.StartFrameNumber.Value = frameno / 1000;
                    _compartment.EndFrameNumber.Value = space.BoxMax.Z / 1000;
                    _compartment.Height.Value = space.Height;
                    _compartment.Height.InputType = InputType;
                    _compartment.StartFrameNumber.InputType = InputType;
                    _compartment.EndFrameNumber.InputType = InputType;
                    // Each call builds a new list from the space's points, replacing any earlier
                    // boundary list on the compartment.
                    List<Csrs.DataModel.Entities.Point3D> points = new List<Csrs.DataModel.Entities.Point3D>();
                    foreach (var item in space.BoundedPoints)
                    {
                        var tempPoint = new Csrs.DataModel.Entities.Point3D();
                        tempPoint.X.Value = item.X;
                        tempPoint.Y.Value = item.Y;
                        tempPoint.Z.Value = item.Z;
                        points.Add(tempPoint);
                    }
                    _compartment.BoundedPointList = points;
                }
            }
        }

        /// <summary>
        /// Calculate Fillinglevel frames as per frame number
        /// </summary>
        /// <param name="_section"></param>
        /// <param name="_spaceid"></param>
        /// <param name="_fillinglevels"></param>
        /// <param name="_shipbredth"></param>
        void ISketcher.SetFillingBreadthBaseduponFillinglevels(SectionModel _section, int _spaceid, List<double> _fillinglevels, double _shipbredth)
        {
            int spaceid = _spaceid;
            // Does nothing unless the breadth dictionary exists and this space is mapped to a
            // compartment. Spaces are looked up in this viewport's m_section, while the mapping
            // and results are stored on the passed _section.
            if (_section.CompartmentBredthForFillinglevels != null && _section.CompartmentIDForSpaceID.ContainsKey(spaceid))
            {
                var spaceobj = m_section.m_spaceLst.FirstOrDefault(_spaceobj => (_spaceobj.SpaceID == spaceid));
                int spaceid2 = _section.CompartmentIDForSpaceID[spaceid];
                Dictionary<double, double> _fillingbredthforfillinglevels = null;
                double totalheight = 0.0, maxZ = 0.0, minZ = 0.0;
                // Finds every space mapped to the same compartment. The height then spans them
                // all, so breadths are measured against the full compartment rather than this one
                // space.
                var spaceids = _section.CompartmentIDForSpaceID.Where(item => item.Value == spaceid2).Select(item => item.Key).ToList();
                if (spaceids.Count > 1)
                {
                    var spacels = m_section.m_spaceLst.FindAll(p => spaceids.Contains(p.SpaceID));
                    // For example, spaces spanning Z 0–3000 and 3000–7000 give minZ 0, maxZ 7000
                    // and totalheight 7000.
                    maxZ = spacels.Max(p => p.BoxMax.Z);
                    minZ = spacels.Min(p => p.BoxMin.Z);
                    totalheight = maxZ - minZ;
                }
                else
                {
                    maxZ = spaceobj.BoxMax.Z;
                    minZ = spaceobj.BoxMin.Z;
                    totalheight = maxZ - minZ;
                }
                // A zero-height range is skipped, and no breadths are stored for it.
                if (totalheight != 0)
                {
                    m_section.GetFillingBredthForFillingHight(spaceobj, _fillinglevels, totalheight, _shipbredth, out _fillingbredthforfillinglevels, minZ);
                    // The first space processed for a compartment stores its breadth table
                    // directly.
                    if (_fillingbredthforfillinglevels != null && !_section.CompartmentBredthForFillinglevels.ContainsKey(spaceid2))
                    {
                        _section.CompartmentBredthForFillinglevels.Add(spaceid2, _fillingbredthforfillinglevels);
                    }
                    else if (_fillingbredthforfillinglevels != null)
                    {
                        Dictionary<double, double> finalfillingbredth = null;
                        // Later spaces are merged by joining on filling level and summing
                        // breadths. Existing {0.5:2.0, 1.0:3.0} plus new {0.5:1.5} gives
                        // {0.5:3.5}, and levels missing from either table are dropped.
                        finalfillingbredth = _section.CompartmentBredthForFillinglevels[spaceid2]
                            .SelectMany(_flevel1 =>
                            _fillingbredthforfillinglevels, (_flevel1, _flevel2) => new { _flevel1, _flevel2 })
                               .Where(a => a._flevel1.Key == a._flevel2.Key)
                               .Select(a => new { a._flevel1.Key, Value = a._flevel1.Value + a._flevel2.Value })
                               .ToDictionary(r => r.Key, s => s.Value);
                        _section.CompartmentBredthForFillinglevels[spaceid2] = finalfillingbredth;
                    }
                }
            }
        }

        /// <summary>
        /// Updates the sketcher view.
        /// </summary>
        /// <param name="bRegen">if set to <c>true</c> [b regen].</param>
        void ISketcher.UpdateSketcher(bool bRegen)
        {
            if (this.m_modeler2dView != null)
            {
                // Suspend refresh until the dialog box closees
                if (!m_bSuspended && m_modeler2dView.Height > 10)
                {
                    // Regeneration rebuilds the entities and their bounding box before repainting.
                    // Without it, only a repaint of the existing entities is requested.
                    if (bRegen)
                    {
                        m_modeler2dView.Entities.Regen();                        
                        m_modeler2dView.Entities.UpdateBoundingBox();
                    }
                    m_modeler2dView.Invalidate();
                }
            }
        }
        /// <summary>
        /// //Suspend the drawing
        /// </summary>
        void ISketcher.SuspendLayout()
        {
            m_bSuspended = true;
        }
        /// <summary>
        /// Set Restore Drawing
        /// </summary>
        void ISketcher.ResumeLayout()
        {
            // Clearing the flag first is required, because UpdateSketcher draws nothing while it
            // is set.
            m_bSuspended = false;
            ((ISketcher)this).UpdateSketcher(true);
        }
        double[] ISketcher.GetStrakeRenderPoints(int strakeId, int geomId)
        {
            // The section method takes the geometry id first, the reverse of this method's
            // parameter order.
            Point3D[] renderPoints = m_section.GetStrakeRenderPoints(geomId, strakeId);
            if (renderPoints != null)
            {
                // Flattens the points into X,Y,Z triples. Two points give a length-6 array, with
                // the second point at indices 3 to 5. Null is returned when the section has no
                // points.
                double[] sketchPoints = new double[renderPoints.Length * 3];
                for (int iIndex = 0; iIndex < renderPoints.Length; iIndex++)
                {
                    sketchPoints[iIndex * 3] = renderPoints[iIndex].X;
                    sketchPoints[iIndex * 3 + 1] = renderPoints[iIndex].Y;
                    sketchPoints[iIndex * 3 + 2] = renderPoints[iIndex].Z;
                }
                return sketchPoints;
            }
            return null;
        }

        bool ISketcher.IsNodeInGeometry(int geomId, int nodeId, bool bIncludeEnd)
        {
            if (m_section == null)
            {
                return false;
            }
            bool bNodeInGeom = false;
            // Returns false when the section, geometry or node is unknown. bIncludeEnd is passed
            // on to the geometry's containment test.
            if (m_section.m_geomList.ContainsKey(geomId) && m_section.NodeList.ContainsKey(nodeId))
            {
                ModelGeometry modelGeometry = m_section.GetGeometry(geomId);
                Point3D nodePt = m_section.NodeList[nodeId].ToPoint3D();
                bNodeInGeom =  modelGeometry.ContainsPoint(nodePt,bIncludeEnd, false);
            }
            return bNodeInGeom;
        }

        void ISketcher.SelectSegments( List<object> SelectedSegments)
        {
            var sw = new Stopwatch();
            sw.Start();
            // Selection is applied first, then colours are updated and the view repainted without
            // regeneration. The elapsed time is logged.
            m_pickAnalyser.SelectSegments(SelectedSegments); // passing selects segments
            this.UpdateSelectionColours();
            ((ISketcher)this).UpdateSketcher(false);
            sw.Stop();
            Csrs.Common.CsrsFrameworkHelper.Log($"{"Grid Row Selected"} time - {sw.Elapsed}", EnumCategory.Technical, EnumPriority.Low);
        }

        void ISketcher.ExecuteGeometryDelete(int _GeomID)
        {
            m_pickAnalyser.ExecuteDeleteFrmTaskPane(_GeomID);
        }

        void ISketcher.ExecuteDeleteFromGrid(List<int> EdgeLst,string strMode,List<object> SplineSegment)
        {
            var modifiedEdges = EdgeLst;
            // A missing section or an empty or null edge list makes this a no-op.
            if (this.m_section == null || modifiedEdges == null || modifiedEdges.Count <= 0)
                return;

            // The mode string selects how the ids are read. Any value other than "Geometry" or
            // "Stiffener" does nothing.
            if (strMode == "Geometry")
            {
                // In geometry mode the ids are keys of the section's segment list, and each one
                // maps to a drawable entity to delete.
                List<Entity> linesToDelete = m_section.SegmentsList.Where(item => modifiedEdges.Contains(item.Key)).Select(item => item.Value).ToList();
                m_pickAnalyser.ExecuteDeleteOperation(null, linesToDelete,null,null, SplineSegment);
            }
            else if (strMode == "Stiffener")
            {                
                // In stiffener mode the ids are keys of the selected geometry's stiffener lists,
                // and each key's stiffeners are flattened into one list. Nothing is deleted when
                // no geometry is selected (id 0).
                if (m_selectedGeomID != 0)
                {
                    List<LongStiffener> deletestiffs = m_section.m_geomList[m_selectedGeomID].LongStiffList.Where(item => modifiedEdges.Contains(item.Key)).SelectMany(item => item.Value, (pair, p) => p).ToList();
                    m_pickAnalyser.ExecuteDeleteOperation(null, null,null, deletestiffs, null);
                }
            }
        }

        bool ISketcher.DeleteDependencies(int geomID)
        { 
            // Returns true after deleting and regenerating the view. Any exception is logged and
            // reported as false rather than rethrown.
            try
            {

                m_pickAnalyser.DeleteEntityWithMessageBox(geomID, true);
                ((ISketcher)this).UpdateSketcher(true);            
                return true;
            }
            catch (Exception ex)
            {
                Csrs.Common.CsrsFrameworkHelper.Log(ex, EnumCategory.Business, EnumPriority.High);            
            }
            return false;
        }
        private void MeasureStringWidth(List<string> list)
        {
            // An empty list resets the width to DefaultWidth and leaves HeightMinus unchanged.
            if (list.Count == 0)
            {
                WidthMinus = DefaultWidth;
                return;
            }

            System.Drawing.Graphics g = m_modeler2dView.CreateGraphics();

            // Picks the string with the most characters; because OrderBy is stable, the last such
            // string in the list wins ties. Its measured size in the view's font is truncated to
            // whole units.
            string longestString = list.OrderBy(s => s.Length).ToList().ElementAt(list.Count - 1);
            System.Drawing.Font font = m_modeler2dView.Font;
            int maxStringLength = list.Max(s => s.Length);
            System.Drawing.SizeF size = new SizeF();
            size = g.MeasureString(longestString, font);
            WidthMinus = (int)size.Width;
            HeightMinus = (int)size.Height;
            
        }
    }
}
