/*
 * Builds the viewport's layout and backs the report and shear-assessment operations of ISketcher.
 * A horizontal and a vertical ruler frame a grid that holds the Windows Forms host and a zoom
 * trackbar overlaid at its top right. Selecting an entity on the "Shear" layer through
 * SelectShearForAssessment sets selectedEntity and loads its stored slider value. Moving the
 * trackbar then scales that entity, and releasing the mouse stores the new value in
 * m_SlectedZoomList, so the three members must be used in that order. The report methods save a
 * JPEG, set the zoom and view, and pass stiffener and section labels to m_RView.
 */
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.DataModel.Entities;
using Csrs.Modeler.Geometry;
using Csrs.Modeler.Interfaces;
using Csrs.Modeler.Ruler;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Geometry;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using Line = devDept.Eyeshot.Entities.Line;

namespace Csrs.Modeler.Sketcher
{
    /// <summary>
    /// Interaction logic for TwoDimModelerViewport
    /// </summary>
    public partial class TwoDimModelerViewport : System.Windows.Controls.UserControl, IKernel, ILongAssessmentGraphics, ISketcher, IRulerHost
    {
        #region Layout
        /// <summary>
        /// The _contentLoaded guard means the layout is built only once, however often this is
        /// called. The root grid is two by two: the horizontal ruler sits across the top row over
        /// the viewport column, the vertical ruler sits down the left column, and the viewport grid
        /// fills the star-sized cell.
        /// </summary>
        public void InitializeComponent()
        {
            if (_contentLoaded)
                return;
            _contentLoaded = true;

            System.Windows.Controls.Grid root = new System.Windows.Controls.Grid();
            root.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = GridLength.Auto });
            root.RowDefinitions.Add(new System.Windows.Controls.RowDefinition { Height = new GridLength(1, GridUnitType.Star) });
            root.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition { Width = GridLength.Auto });
            root.ColumnDefinitions.Add(new System.Windows.Controls.ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });

            hruler = new TornenoRuler();
            System.Windows.Controls.Grid.SetRow(hruler, 0);
            System.Windows.Controls.Grid.SetColumn(hruler, 1);
            root.Children.Add(hruler);

            vruler = new TornenoRuler();
            System.Windows.Controls.Grid.SetRow(vruler, 1);
            System.Windows.Controls.Grid.SetColumn(vruler, 0);
            root.Children.Add(vruler);

            grd = new System.Windows.Controls.Grid();
            grd.SizeChanged += Grid_SizeChanged;
            System.Windows.Controls.Grid.SetRow(grd, 1);
            System.Windows.Controls.Grid.SetColumn(grd, 1);
            root.Children.Add(grd);

            winFormHost = new System.Windows.Forms.Integration.WindowsFormsHost();
            grd.Children.Add(winFormHost);

            trackbar_ZoomAllEpp = new System.Windows.Forms.TrackBar();
            trackbar_ZoomAllEpp.Scroll += SliderValueChanged;
            trackbar_ZoomAllEpp.MouseUp += SliderMouseUp;

            winForm_trackbar = new System.Windows.Forms.Integration.WindowsFormsHost
            {
                HorizontalAlignment = HorizontalAlignment.Right,
                VerticalAlignment = VerticalAlignment.Top,
                Child = trackbar_ZoomAllEpp
            };
            grd.Children.Add(winForm_trackbar);

            Content = root;
        }
        #endregion

        #region Convenience method
        /// <summary>
        /// Places the text at a point offset from the line's midpoint by DrawEppLabel, in a small
        /// white-filled Tahoma box centred on that point.
        /// </summary>
        private devDept.Eyeshot.Labels.LeaderAndText Createlabel(Line _lineEnt, String _labelText)
        {
            devDept.Geometry.Point3D insertionPoint = DrawEppLabel(_lineEnt.StartPoint, _lineEnt.EndPoint);
            devDept.Eyeshot.Labels.LeaderAndText label = new devDept.Eyeshot.Labels.LeaderAndText(insertionPoint, _labelText, new System.Drawing.Font("Tahoma", 5)
                , System.Drawing.Color.Black, new devDept.Geometry.Vector2D(0, 0)) { Fill = true, FillColor = System.Drawing.Color.White, TextAlign = System.Drawing.ContentAlignment.MiddleCenter };

            return label;
        }

        /// <summary>
        /// Takes the midpoint of the two points in Y and Z, with X fixed at 0, and shifts it 250
        /// units away from the line. For example, start (0,0,0) and end (0,100,400) give the
        /// midpoint (0,50,200). Because start Y is lower and start Z is not higher, Z is raised to
        /// give (0,50,450).
        /// </summary>
        private devDept.Geometry.Point3D DrawEppLabel(devDept.Geometry.Point3D startPt, devDept.Geometry.Point3D endPt)
        {
            devDept.Geometry.Point3D pt = new devDept.Geometry.Point3D();
            pt.X = 0;
            pt.Y = (startPt.Y + endPt.Y) / 2;
            pt.Z = (startPt.Z + endPt.Z) / 2;

            double dy = pt.Y - startPt.Y;
            double dz = pt.Z - startPt.Z;
            // The offset is a fixed 250 in both directions, whatever the line's length.
            dy = 250;
            dz = 250;

            // If start Y is at or above end Y, the label moves along Y. Otherwise start Y is lower
            // and every inner branch moves it along Z.
            if (startPt.Y >= endPt.Y)
            {
                pt.Y += dz;
            }
            else
            {
                if (startPt.Z <= endPt.Z)
                {
                    pt.Z += dy;
                }
                else
                {
                    if (startPt.Y < endPt.Y)
                    {
                        pt.Z += dy;
                    }
                    else if (startPt.Z > endPt.Z)
                    {
                        pt.Y += dz;
                    }
                }
            }

            return pt;
        }
        #endregion
        /// <summary>
        /// Tells the pick analyser which shear entity is selected. A flag of true with index -1
        /// clears that selection.
        /// </summary>
        private void selcted_entlist(bool _IsNotSelected, int _selectedent_index)
        {
            m_pickAnalyser.ResetSelectedIndex(_IsNotSelected, _selectedent_index);
        }

        #region Visible shear slider
        /// <summary>
        /// Works on every entity on the "Shear" layer. While Control is held, all of them are
        /// deselected. Otherwise each selected one becomes selectedEntity, and the trackbar shows
        /// its stored zoom, or 0 if none was stored.
        /// </summary>
        private void SelectShearForAssessment()
        {
            Layer _SherLayer = m_modeler2dView.Layers.Any(p => p.Name == "Shear") ?
                m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "Shear") : null;
            List<Entity> entitylist = m_modeler2dView.Entities.Where(p => p.LayerIndex == m_modeler2dView.Layers.IndexOf(_SherLayer)).ToList();
            foreach (Entity _ent in entitylist)
            {
                if (m_ControlKeyPressed)
                {
                    _ent.Selected = false;
                    continue;
                }

                if (!m_ControlKeyPressed && _ent.Selected)
                {
                    selectedEntity = _ent;
                    if (m_SlectedZoomList.Keys.Contains(selectedEntity))
                    {
                        double val = 0;
                        m_SlectedZoomList.TryGetValue(selectedEntity, out val);
                        m_zoomFactor = val;
                        trackbar_ZoomAllEpp.Value = (int)val;

                    }
                    else
                    {
                        m_zoomFactor = 0;
                        trackbar_ZoomAllEpp.Value = 0;
                    }
                    // The index is the entity's position among the shear-layer entities, not its
                    // position in the whole entity list.
                    int _selectedent_index = entitylist.IndexOf(_ent); ;
                    selcted_entlist(false, _selectedent_index);
                }
            }
            if (selectedEntity == null)
            {
                trackbar_ZoomAllEpp.Value = 0;
                return;
            }

            // If the remembered entity is no longer selected, the slider and the pick analyser's
            // selection are reset and selectedEntity is cleared, so later slider moves do nothing.
            if (selectedEntity.Selected)
            {
                foreach (KeyValuePair<Entity, double> entry in m_SlectedZoomList)
                {
                    if (entry.Key == selectedEntity)
                    {
                        trackbar_ZoomAllEpp.Value = (int)entry.Value;
                    }
                }
            }
            else
            {
                trackbar_ZoomAllEpp.Value = 0;
                selcted_entlist(true, -1);
                selectedEntity = null;

            }

            m_modeler2dView.Invalidate();
        }

        void ISketcher.SetSliderVisibility(bool _isVisible)
        {
            if (_isVisible)
            {
                _isshear = true;
                winForm_trackbar.Visibility = Visibility.Visible;
            }
            else
            {
                _isshear = false;
                winForm_trackbar.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Each scale call is relative to the current geometry, so the ratio (1+new)/(1+old) keeps
        /// the size at (1+value) times the original. Moving from 0 to 3 scales by 4, and moving
        /// back from 3 to 1 scales by 2/4 = 0.5.
        /// </summary>
        private void SliderValueChanged(object sender, EventArgs e)
        {
            if (selectedEntity == null)
                return;

            double newZoomFactor = trackbar_ZoomAllEpp.Value;
            double oldZoomFactor = m_zoomFactor;
            double _difference = (1 + newZoomFactor) / (1 + oldZoomFactor);
            // Scale receives the ratio between the sizes for the new and previous slider values,
            // where a slider value of 0 is the original size. The pivot is half of BoxMax in X and
            // Z, on the box's lowest Y.
            selectedEntity.Scale(new devDept.Geometry.Point3D(selectedEntity.BoxMax.X / 2, selectedEntity.BoxMin.Y, selectedEntity.BoxMax.Z / 2), _difference);
            m_zoomFactor = newZoomFactor;

        }
        /// <summary>
        /// Deletes every entity on the "Shear" layer from the viewport, then redraws it.
        /// </summary>
        void ISketcher.RemovePlanersurface()
        {
            Layer _SherLayer = m_modeler2dView.Layers.Any(p => p.Name == "Shear") ?
                m_modeler2dView.Layers.FirstOrDefault(p => p.Name == "Shear") : null;
            List<Entity> entitylist = m_modeler2dView.Entities.Where(p => p.LayerIndex == m_modeler2dView.Layers.IndexOf(_SherLayer)).ToList();
            entitylist.ForEach(_ent =>
            {
                m_modeler2dView.Entities.Remove(_ent);
            });
            m_modeler2dView.Invalidate();
        }

        /// <summary>
        /// Stores the slider value for the selected entity so that SelectShearForAssessment can
        /// restore it when the entity is selected again. An existing entry is overwritten.
        /// </summary>
        private void SliderMouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (selectedEntity == null)
                return;

            if (!m_SlectedZoomList.ContainsKey(selectedEntity))
            {
                m_SlectedZoomList.Add(selectedEntity, m_zoomFactor);
            }
            else
            {
                m_SlectedZoomList[selectedEntity] = m_zoomFactor;
            }

        }
        #endregion
        #region Save Jpg
        void ISketcher.SaveGraphicsImage(String fileName)
        {
            SaveReportImage(fileName);
        }

        /// <summary>
        /// Errors from the raster write are logged together with the file path and are not
        /// rethrown, so callers get no sign of failure.
        /// </summary>
        private void SaveReportImage(String filePath)
        {
            try
            {
                m_modeler2dView.UseWaitCursor = true;
                // Save image ,it will use for report image
                m_modeler2dView.WriteToFileRaster(5, filePath, System.Drawing.Imaging.ImageFormat.Jpeg, false, false);
            }
            catch (Exception ex)
            {
                Csrs.Common.Logger.Error(String.Format(filePath + "Exception has occured in WriteToFileRaster issue: {0}, due to {1}", ex.Message, ex.Source));
            }
        }
        #endregion

        /// <summary>
        /// The flag goes straight to Modeler2DView.HideCoordinates, and Refresh redraws at once so
        /// the change shows.
        /// </summary>
        void ISketcher.HideCoordinates(bool visible)
        {
            Modeler2DView.HideCoordinates = visible;
            m_modeler2dView.Refresh();
        }
        /// <summary>
        /// Clears the data of m_section whatever the id is, then removes the given id from
        /// m_sectionList.
        /// </summary>
        void ISketcher.ClearSection(int SectionId)
        {
            m_section.ClearSectionData();
            m_sectionList.Remove(SectionId);
        }
        /// <summary>
        /// An empty argument turns picking off. A cross-frame or long-frame node type switches to
        /// the intersection pick logic. Any other string leaves the active pick logic unchanged.
        /// </summary>
        void ISketcher.ResetForUndoRedo(string sIntersectionCmdArg)
        {
            if (sIntersectionCmdArg == string.Empty)
            {
                m_pickAnalyser.SetActivePickLogic("None");
            }
            else if (sIntersectionCmdArg == NodeType.CSCrossFrame.ToString() || sIntersectionCmdArg == NodeType.CSLongFrameNode.ToString())
            {
                m_pickAnalyser.SetActivePickLogic("IntersectionCommand");
            }
        }

        #region Stiffener Report
        /// <summary>
        /// The leader runs from the stiffener's top position to its own Y/Z position, with X left
        /// at 0.
        /// </summary>
        void ISketcher.DrawReportForStiffnerGraphics(double StiffenerTopPositionY, double StiffenerTopPositionZ,
            double StiffenerY, double StiffenerZ, string Profile, string Matrial, string StiffnerId,DisplayModeType displayMode)
        {
            string _stiffenerText = Matrial + "," + StiffnerId;
            devDept.Geometry.Point3D startPoint = new devDept.Geometry.Point3D();
            devDept.Geometry.Point3D endPoint = new devDept.Geometry.Point3D();
            startPoint.Y = StiffenerTopPositionY;
            startPoint.Z = StiffenerTopPositionZ;
            endPoint.Y = StiffenerY;
            endPoint.Z = StiffenerZ;
            // Stiffener mode shows the profile with "material,id". Assessment stiffener mode shows
            // only the id, with no profile and the last flag set to true. Any other mode draws
            // nothing.
            if (displayMode == DisplayModeType.StiffenerMode)
            {
                m_RView.DrawtextForReportStiffner(startPoint, endPoint, Profile, _stiffenerText, false);
            }
            if (displayMode == DisplayModeType.AssementStiffenerMode)
            {
                string _stiffenerName = StiffnerId;
                m_RView.DrawtextForReportStiffner(startPoint, endPoint, "", _stiffenerName, true);
            }
        }
        /// <summary>
        /// Fits the model, zooms in by 50 and pans right by 200 to frame the report image. Any
        /// exception is logged rather than passed on.
        /// </summary>
        void ISketcher.SetZoomLavelForReport()
        {
            try
            {
                m_modeler2dView.ZoomFit();
                m_modeler2dView.ZoomIn(50);
                m_modeler2dView.PanRight(200);
                m_modeler2dView.Invalidate();
            }
            catch (Exception ex)
            {
                Csrs.Common.Logger.Error(String.Format("_SetZoomLavelForReport issue: {0}, due to {1}", ex.Message, ex.Source));
            }
        }

        /// <summary>
        /// Switches to the Right view and redraws.
        /// </summary>
        void ISketcher.SetlandscapeMode()
        {
            m_modeler2dView.SetView(viewType.Right);
            m_modeler2dView.Invalidate();
        }
        void ISketcher.RemoveReportLabel(DisplayModeType displayMode)
        {
            m_RView.RemoveReportLabel(displayMode);
        }
        void ISketcher.ClearViewPort()
        {
            m_modeler2dView.InitSketcher();
        }
        /// <summary>
        /// Passes the current m_section along with the section model, the mode and both strake id
        /// lists to m_RView, which draws the labels.
        /// </summary>
        void ISketcher.DispalyReportLabel(SectionModel _modellingSectionModel, DisplayModeType displayMode,List<int> defStrakes,List<int> ErrorStrakes)
        {
            m_RView.DispalyReportLabel(m_section, _modellingSectionModel, displayMode, defStrakes, ErrorStrakes);

        }
        #endregion
    }
}
