/*
 * Draws and maintains the bulkhead stool outline in the 2D frame viewport, but only for bulk
 * carriers and tankers. RetainStool redraws every stool. For each bulkhead it calls DrawMiddle
 * when all the heights and frame numbers it needs are set, and DrawUpperStool otherwise.
 * DrawMiddle builds extra lines from the bulkhead profile line stored in _dictBHlinesProfile.
 * AddLowerStoolEntity tags each line on bhdInfoLayer with a row index and a property name, and
 * DeleteStool finds lines by that same tag. Other helpers reset the colour and selection of labels
 * and entities, and move bulkhead lines between visible and hidden.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using devDept.Eyeshot;
using devDept.Eyeshot.Entities;
using devDept.Eyeshot.Labels;
using devDept.Geometry;

namespace Csrs.Modeler.Sketcher
{
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.Common.StructuralObjects;
    using Csrs.DataModel.Entities;
    using System.Drawing;
    using System.Linq;
    using System.Windows;
    using Label = devDept.Eyeshot.Labels.Label;

    /// <summary>
    /// Interaction logic for TwoDimFrameViewport.xaml
    /// </summary>
    public partial class TwoDimFrameViewport : UserControl, IFrameSketcher
    {
        #region /****     Bulkhead Stool Entity Drawing (Mehtods)     ****/

        /// <summary>
        /// Draws the upper stool for the row first, then adds a four-line stool outline built from
        /// the bulkhead profile line under key index + 1.
        /// </summary>
        private void DrawMiddle(int index, string propertyName)
        {
            var bEntity = this.BulkheadInfoCollection[index];
            if ((CurrentShipType() == ShipType.BulkCarrier ||
                        CurrentShipType() == ShipType.Tanker))
            {
                DrawUpperStool(index, propertyName);
                devDept.Eyeshot.Entities.Line line1 = null, line2 = null, line3 = null, line4 = null, line;
                double top = 0.0;
                double middle = 0.0;

                // A nullable comparison with a missing height is false both ways, so unequal
                // heights raise one side by 0.5 and equal or missing heights leave top and middle
                // at 0.
                if (bEntity.UpperStoolHeight > bEntity.MiddleHeight)
                {
                    top = 0.5;
                    middle = 0;
                }

                else if (bEntity.UpperStoolHeight < bEntity.MiddleHeight)
                {
                    top = 0;
                    middle = .5;
                }
                // The profile dictionary is keyed one above the row index; if that key is missing,
                // only the upper stool is drawn.
                if (_dictBHlinesProfile.ContainsKey(index + 1))
                {
                    line = _dictBHlinesProfile[index + 1];
                    // Line1 and line2 run 0.5 either side of the profile line, from its end point
                    // up to 2.5 × (_mouldedD / 10) above its start. For example, _mouldedD = 20
                    // gives a rise of 5, and line1 gains the extra 0.5 when the middle height is
                    // larger.
                    line1 = new devDept.Eyeshot.Entities.Line(line.EndPoint.X + .5, line.EndPoint.Y, line.StartPoint.X + .5, middle + line.StartPoint.Y + (2.5 * (_mouldedD / 10)));
                    DrawUpperStool(line1, index, propertyName);

                    line2 = new devDept.Eyeshot.Entities.Line(line.EndPoint.X - .5, line.EndPoint.Y, line.StartPoint.X - .5, top + line.StartPoint.Y + (2.5 * (_mouldedD / 10)));
                    DrawUpperStool(line2, index, propertyName);

                    // Line3 caps the two offset lines at their raised ends, so the cap slopes when
                    // top and middle differ.
                    line3 = new devDept.Eyeshot.Entities.Line(line.StartPoint.X + .5, middle + line.StartPoint.Y + (2.5 * (_mouldedD / 10)), line.StartPoint.X - .5, top + line.StartPoint.Y + (2.5 * (_mouldedD / 10)));
                    DrawUpperStool(line3, index, propertyName);

                    // Line4 repeats the profile line but ends at ReferenceY instead of the profile
                    // start height.
                    line4 = new devDept.Eyeshot.Entities.Line(line.EndPoint.X, line.EndPoint.Y, line.StartPoint.X, ReferenceY);
                    DrawUpperStool(line4, index, propertyName);
                }
            }
        }

        /// <summary>
        /// Method to draw bulkhead middle information in %EyeShotDrawing% viewport
        /// </summary>
        /// <param name="line"></param>
        /// <param name="index"></param>
        /// <param name="propertyName"></param>
        public void AddLowerStoolEntity(devDept.Eyeshot.Entities.Line line, int index, string propertyName)
        {
            m_frame2dView.Entities.Add(line, m_frame2dView.Layers.IndexOf(bhdInfoLayer));
            // The row index and property name set here are the keys that DeleteStool later matches
            // on to remove this line.
            line.EntityData = new EntityData().SetHoldingEntityIndex(index).SetEntityPropertyName(propertyName);
            line.Selectable = true;
            // While RetainStool is redrawing, _retainUSFlag is true, so rebuilt lines are added
            // without being selected.
            if (!_retainUSFlag)
            {
                line.Selected = true;
            }
        }
        /// <summary>
        /// Method to remove lines in Hold profile layer
        /// </summary>
        /// <param name="bhdLine"></param>
        private void RemoveBHDLine(devDept.Eyeshot.Entities.Line bhdLine)
        {
            // Hides the line by removing it, clearing Visible and adding it back on the profile
            // layer. Lines that are absent or already hidden are left alone, but label colours are
            // reset either way.
            if (m_frame2dView.Entities.Contains(bhdLine) && bhdLine.Visible)
            {
                m_frame2dView.Entities.Remove(bhdLine);
                bhdLine.Visible = false;
                m_frame2dView.Entities.Add(bhdLine, m_frame2dView.Layers.IndexOf(bhdLayerProfile));
            }
            ResetLabelColor();
        }
        /// <summary>
        /// Method to add lines in Hold profile layer
        /// </summary>
        /// <param name="bhdLine"></param>
        private void AddBHDLine(devDept.Eyeshot.Entities.Line bhdLine)
        {
            // Reverses RemoveBHDLine for a hidden line in the collection, re-adding it as visible
            // on the profile layer.
            if (m_frame2dView.Entities.Contains(bhdLine) && !bhdLine.Visible)
            {
                m_frame2dView.Entities.Remove(bhdLine);
                bhdLine.Visible = true;
                m_frame2dView.Entities.Add(bhdLine, m_frame2dView.Layers.IndexOf(bhdLayerProfile));
            }
        }
        /// <summary>
        /// Method to show Bulkhead middle informaion and do correcation.
        /// </summary>
        private void RetainStool()
        {
            _retainUSFlag = true;
            // Rettaining Stool information for  bulker or tanker specific
            if (CurrentShipType() == ShipType.BulkCarrier ||
                    CurrentShipType() == ShipType.Tanker)
            {
                if (BulkheadInfoCollection != null && BulkheadInfoCollection.Count > 0)
                {
                    DrawBHDStoolLayer(m_frame2dView.Layers.IndexOf(bhdInfoLayer));

                    // A bulkhead reaches DrawMiddle only when it is included, on the board line,
                    // and has lower stool, upper stool and middle heights plus after and forward
                    // frame numbers. Every other bulkhead gets only its upper stool.
                    foreach (var bEntity in BulkheadInfoCollection)
                    {
                        if (bEntity.LowerStoolHeight.HasValue &&
                            bEntity.IsIncludedInModel &&
                            bEntity.IsLocatedInBoardLine)
                        {
                            if (bEntity.AfterFN.Nvalue.HasValue)
                            {
                                if (bEntity.ForwardFN.Nvalue.HasValue)
                                {
                                    if (bEntity.UpperStoolHeight.HasValue)
                                    {
                                        if (bEntity.MiddleHeight.HasValue)
                                        {
                                            DrawMiddle(bEntity.RowIndex, m_strCorrDirection);
                                            continue;
                                        }
                                    }
                                }
                            }
                        }
                        DrawUpperStool(bEntity.RowIndex, m_strCorrDirection);
                    }
                }
            }
            // The flag is cleared before any zoom refresh, so lines drawn afterwards by user
            // actions are selected again.
            _retainUSFlag = false;
            if (!IsViewChanged())
            {
                ZoomChanged();
            }
        }
        /// <summary>
        /// Entities on the info layer that are red or selected go back to black and unselected.
        /// ColorMethod byLayer then lets the layer colour take over.
        /// </summary>
        private void RefreshLowerStool()
        {
            foreach (var entity in
                m_frame2dView.Entities.Where(p => p.LayerIndex == m_frame2dView.Layers.IndexOf(bhdInfoLayer)
                                               && (p.Color == Color.Red || p.Selected)))
            {
                entity.Color = Color.Black;
                entity.Selected = false;
                entity.ColorMethod = colorMethodType.byLayer;
            }
        }
        /// <summary>
        /// Method to delete lower  stool line
        /// </summary>
        /// <param name="index"></param>
        /// <param name="propertyName"></param>
        private void DeleteStool(int index, string propertyName)
        {
            // The query is lazy: FirstOrDefault runs it once, and ToList fixes the matches before
            // removal so the entity collection is not changed while it is being enumerated.
            // Property names match without regard to case.
            var lineRemove = from entity in m_frame2dView.Entities
                             where entity.LayerIndex == m_frame2dView.Layers.IndexOf(bhdInfoLayer) && entity is devDept.Eyeshot.Entities.Line
                             && entity.EntityData != null
                             && ((EntityData)entity.EntityData).GetHoldingEntityIndex() == index
                             && ((EntityData)entity.EntityData).GetEntityPropertyName().Equals(propertyName, StringComparison.InvariantCultureIgnoreCase)
                             select entity;

            if (lineRemove.FirstOrDefault() != null)
            {
                lineRemove.ToList().ForEach(p => m_frame2dView.Entities.Remove(p));
            }
        }
        /// <summary>
        /// Method to add upper stool textonly information in screen when mouse down
        /// </summary>
        public void UpperStoolText()
        {
            if (CurrentShipType() == ShipType.BulkCarrier ||
                CurrentShipType() == ShipType.Tanker)
            {
                string _strUpperStool = "";
                // Old punchout labels are cleared when any exist, and always when the current type
                // name is not BulkheadInformation.
                if (m_frame2dView.Labels.FirstOrDefault(p => (p is TextOnly) &&
                    (p as TextOnly).Text.Contains("Upper stool punchout :")) != null || (this.GetTypeName() != "BulkheadInformation"))
                {
                    List<Label> lineRemoveList = m_frame2dView.Labels.Where(p => (p is TextOnly) &&
                        (p as TextOnly).Text.Contains("Upper stool punchout :")).ToList<Label>();
                    if (lineRemoveList != null)
                    {
                        lineRemoveList.ToList()
                          .ForEach((Label p) =>
                          {
                              m_frame2dView.Labels.Remove(p);
                          });
                    }
                }

                if (this.GetTypeName() == "BulkheadInformation")
                {
                    if (CurrentShipType() == ShipType.BulkCarrier ||
                CurrentShipType() == ShipType.Tanker)
                    {
                        if (_dictBHlinesProfile.ContainsKey(1))
                        {
                            // The label is placed 13 left of the _proVAPLine end point and 28 +
                            // _offset below the start of the first profile line. It is turned red
                            // after it is added.
                            var previewUpperStoolText = new TextOnly(_proVAPLine.EndPoint.X - 13, _dictBHlinesProfile[1].StartPoint.Y - 28 - _offset, 0, _strUpperStool, _textonlyFont, Color.Black, ContentAlignment.MiddleLeft);
                            m_frame2dView.Labels.Add(previewUpperStoolText);
                            previewUpperStoolText.Color = Color.Red;
                        }
                    }
                }
            }
        }

        public void ResetLabelColor()
        {
           // Every label except the transverse-modeling note is picked when it is red, white or
           // selected.
           var labelCol = m_frame2dView.Labels.ToList().Where(p => (p as TextOnly).Text != "Note: Upper stool Configuration will be covered under transverse modeling" && (p.Color == Color.Red || p.Selected == true || p.Color == Color.White));
           labelCol.ToList().ForEach((Label p) =>
           {
               p.Color = Color.Black;
           });
           // ToList re-runs the lazy query here, after the recolouring. Labels that were only red
           // or white now fail the filter, and only those still selected are picked up and
           // deselected.
           labelCol.ToList().ForEach((Label p) =>
           {
               p.Selected = false;
           });
        }
        public void ResetWebFrameSelection()
        {
            // Web frame range layers are hidden only when _beVisible is false; otherwise their
            // visibility is left as it is.
            if (!_beVisible)
            {
                foreach (KeyValuePair<FrameType, WebFrameRange> _webRange in _WFrameRangeDict)
                {
                    _webRange.Value.Layer.Visible = false;
                }
            }
        }
        #endregion
    }
}
