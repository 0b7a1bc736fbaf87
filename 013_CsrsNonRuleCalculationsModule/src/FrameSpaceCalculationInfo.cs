using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Csrs.Common.CommonEntities;


namespace Csrs.NonRuleCalculationsModule
{
    public class FrameSpaceCalculationInfo 
    {
        /// <summary>
        /// Holds the frame table.
        /// </summary>
        FrameTableModel m_frametablemodel;
        
        /// <summary>
        /// The principle particulars modal contains the general properties of the complete ship.
        /// </summary>
        PrincipleParticularsModel m_principleParticularsModel;

        /// <summary>
        /// calculates the frame locations i.e X/Length vs Length based on the framespace.
        /// </summary>
        public FrameSpaceCalculationInfo()
        {
            m_principleParticularsModel = PrincipleParticularsModel.Instance;
            m_frametablemodel = FrameTableModel.Instance;
        }

        /// <summary>
        /// Determines the frame locations i.e X/Length vs Length based on the framespace.
        /// </summary>
        public void CalculateFrameLocations()
        {
            // Timing covers the whole rebuild and is written to the log at the end; it has no
            // effect on the locations produced.
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();
            
            FrameLocation frameLocation = null;
            FrameLocation nearestFrameLocation = null;

            // The location list is rebuilt from scratch on every call, so locations entered
            // elsewhere in this collection are lost.
            if (m_frametablemodel.FLCollection != null)
            {
                m_frametablemodel.FLCollection.Clear();
            }
            else
            {
                m_frametablemodel.FLCollection = new ObservableCollectionExtention<FrameLocation>();
            }

            // Spacing rows are walked in collection order, and each new location is placed
            // relative to the previous one. The rows must therefore be ordered from aft to forward
            // and must follow on from each other without gaps.
            foreach (FrameSpacing _frameSpacing in m_frametablemodel.FSCollection)
            {
                // Rows with zero spacing add no frames. This keeps a degenerate row from stacking
                // several frame numbers at the same position.
                if(_frameSpacing.Spacing.Value != 0)
                {
                    for (int _frameIndex = _frameSpacing.StartFrame.Value; _frameIndex <= _frameSpacing.EndFrame.Value; _frameIndex++)
                    {
                        // SingleOrDefault expects frame numbers to be unique in the list. A frame
                        // number already placed by an earlier, overlapping row is skipped, so the
                        // first row that covers a frame decides its position.
                        frameLocation = m_frametablemodel.FLCollection.Where(searchItem => searchItem.FrameNumber.Value == _frameIndex).SingleOrDefault();

                        if (frameLocation == null)
                        {
                            frameLocation = new FrameLocation();
                            frameLocation.FrameSpacingID.AssignValue(_frameSpacing.ID.Value);

                            // Only the very first frame gets an absolute position. Every later
                            // frame, even in a later spacing row, is chained from the one before
                            // it.
                            if (nearestFrameLocation == null)
                            {
                                frameLocation.ByType.AssignValue(1);
                                frameLocation.FrameNumber.AssignValue(Convert.ToInt32(_frameSpacing.StartFrame.Value));
                                // When the first row ends at a negative frame number, the first
                                // frame lies aft of frame 0. Its distance is built from the length
                                // of this row plus the other negative rows lying forward of it.
                                if (Convert.ToInt32(_frameSpacing.EndFrame.Value) < 0)
                                {
                                    // Spacing is in millimetres and distance is in metres, hence
                                    // the division by 1000. For example, frames -5 to -1 at 700 mm
                                    // give (-5 - -1) * 700 / 1000 = -2.8 m.
                                    frameLocation.DistanceFromAP.AssignValue((Convert.ToInt32(_frameSpacing.StartFrame.Value) - Convert.ToInt32(_frameSpacing.EndFrame.Value)) * _frameSpacing.Spacing.Value / 1000);

                                    // Only rows that start at a negative frame number and lie
                                    // forward of the first row count here. Rows starting at or
                                    // above frame 0 do not contribute.
                                    var lstFrameSpace = m_frametablemodel.FSCollection.Where(x => x.StartFrame.Value < 0 &&
                                        x.StartFrame.Value != _frameSpacing.StartFrame.Value && x.StartFrame.Value > _frameSpacing.StartFrame.Value);

                                    if (lstFrameSpace != null)
                                    {
                                        foreach (var item in lstFrameSpace)
                                        {
                                            if (Convert.ToInt32(item.EndFrame.Value) < 0)
                                            {
                                                frameLocation.DistanceFromAP.AssignValue(frameLocation.DistanceFromAP.Value + ((Convert.ToInt32(item.StartFrame.Value) - Convert.ToInt32(item.EndFrame.Value)) * item.Spacing.Value / 1000));
                                            }
                                            else
                                            {
                                                // A negative row that ends at or beyond frame 0
                                                // contributes only its part aft of frame 0, which is
                                                // frameno * space.
                                                frameLocation.DistanceFromAP.AssignValue(frameLocation.DistanceFromAP.Value + (Convert.ToInt32(item.StartFrame.Value) * item.Spacing.Value / 1000));
                                            }
                                        }
                                    }
                                }
                                else
                                {
                                    // A first row starting at or forward of frame 0 is placed at
                                    // frameno * space. For example, frame 3 at 800 mm gives 2.4 m.
                                    frameLocation.DistanceFromAP.AssignValue(Convert.ToInt32(_frameSpacing.StartFrame.Value) * _frameSpacing.Spacing.Value / 1000);
                                }
                                // SumOfAdditional is in millimetres and shifts the whole chain,
                                // because later frames inherit this start.
                                frameLocation.DistanceFromAP.AssignValue(frameLocation.DistanceFromAP.Value + m_frametablemodel.APToFR0Dist.Value / 1000);

                                // X is measured from the aft end, so AftEndDistance is subtracted
                                // from the frame-table distance.
                                frameLocation.DistanceFromAE.AssignValue(frameLocation.DistanceFromAP.Value - m_principleParticularsModel.AEToAPDist.Value);
                            }
                            else
                            {
                                frameLocation.ByType.AssignValue(nearestFrameLocation.ByType.Value + 1);
                                frameLocation.FrameNumber.AssignValue(Convert.ToInt32(_frameIndex));

                                // Each following frame lies one spacing of its own row forward of
                                // the previous frame. For example, 12.0 m + 800 / 1000 gives 12.8
                                // m.
                                frameLocation.DistanceFromAP.AssignValue(nearestFrameLocation.DistanceFromAP.Value + (_frameSpacing.Spacing.Value / 1000));
                                frameLocation.DistanceFromAE.AssignValue(nearestFrameLocation.DistanceFromAE.Value + (_frameSpacing.Spacing.Value / 1000));
                            }

                            // XL is X as a fraction of LPP. For example, X 90 m with LPP 180 m
                            // gives 0.5. An LPP of zero gives infinity or NaN.
                            frameLocation.XL.AssignValue(frameLocation.DistanceFromAE.Value / m_principleParticularsModel.LengthBetweenPerpendiculars.Value);

                            // These values are marked as calculated, to tell them apart from
                            // values entered by the user.
                            frameLocation.FrameNumber.AssignValue(EnumInputType.Calculated);
                            frameLocation.DistanceFromAP.AssignValue(EnumInputType.Calculated);
                            frameLocation.XL.AssignValue(EnumInputType.Calculated);
                            frameLocation.DistanceFromAE.AssignValue(EnumInputType.Calculated);

                            nearestFrameLocation = frameLocation;
                            m_frametablemodel.FLCollection.Add(frameLocation);
                        }
                    }
                }
            }

            stopWatch.Stop();
            CsrsFrameworkHelper.Log(string.Format("Frame table, Frame locations calculation execution time - {0}",
                stopWatch.Elapsed), EnumCategory.Functional, EnumPriority.High);
        }


        /// <summary>
        /// For a given start frame and end frame, the associated frame locations will get deleted.
        /// </summary>
        /// <param name="startFrame">start frame location</param>
        /// <param name="endFrame">end frame location</param>
        public void DeleteFrameLocations(int startFrame, int endFrame)
        {
            FrameLocation frameLocation = null;

            for (int _frameNumberIndex = startFrame; 
                _frameNumberIndex <= endFrame; _frameNumberIndex++)
            {
                // Frames are matched by frame number, not by list position. Numbers in the range
                // that have no location are ignored.
                frameLocation = m_frametablemodel.FLCollection.Where(frameLocation1 => frameLocation1.FrameNumber.Value == _frameNumberIndex).FirstOrDefault();

                if (frameLocation != null)
                {
                    m_frametablemodel.FLCollection.Remove(frameLocation);
                }
            }
        }

        /// <summary>
        /// Gets the frame number depending on the distance provided.
        /// </summary>
        /// <param name="distance">aft end distance.</param>
        /// <param name="frameNumber">frame number.</param>
        /// <param name="offset">offset from the frame.</param>
        public void GetFrameNumber(DataAttribute<double> distance, ref int frameNumber, ref double offset)
        {
            // The frame taken is the one with the largest X at or aft of the distance, and the
            // offset is the millimetres forward of it. For example, X 12.4 m and distance 12.9 m
            // give an offset of 500. If no frame lies at or aft of the distance, both ref values
            // are left unchanged.
            FrameLocation frameLocation = (from item in m_frametablemodel.FLCollection
                                           where item.DistanceFromAE.Value <= distance.Value
                                           orderby item.DistanceFromAE.Value descending
                                           select item).FirstOrDefault();

            if (frameLocation != null)
            {
                frameNumber = frameLocation.FrameNumber.Value;
                offset = (distance.Value - frameLocation.DistanceFromAE.Value) * 1000;
            }
        }

        /// <summary>
        /// Gets the distance from the aft end for the frame number and offset provided.
        /// </summary>
        /// <param name="frameNumber">frame number.</param>
        /// <param name="offset">offset from the frame.</param>
        /// <returns>aft end distance.</returns>
        public DataAttribute<double> GetXDistanceFromAE(DataAttribute<int> frameNumber, DataAttribute<double> offset)
        {
            // Returns null when the frame number has no location, and callers rely on this to
            // supply their own default. The offset is in millimetres, so 500 adds 0.5 m.
            var dis = (from frameLocation in m_frametablemodel.FLCollection
                       where frameLocation.FrameNumber.Value == frameNumber.Value
                       select frameLocation.DistanceFromAE).FirstOrDefault();

            if (dis != null)
                return new DataAttribute<double>(dis.Value + offset.Value / 1000);
            
            return null;
        }

        /// <summary>
        /// Calculates the web frame locations depending on the Web frame Spacing specified in the web frame spacing collection.
        /// </summary>
        public void CalculateWebFrameLocations(Csrs.Common.CommonEntities.Enumeration.FrameType frameType)
        {
            Stopwatch stopWatch = new Stopwatch();
            stopWatch.Start();

            // Here spacing is counted in frames, and it can be fractional. totalSpace is the
            // running position in frame units, starting at the row's first frame.
            double totalSpace = 0;// This variable stores the running frame position during the calculation process.
            int webframePreviewMaxlocation = 0;// This variable stores the max frame location number.
            double framex = 0;// This variable stores the X value of the frame of the web frame.
            double nextFramex = 0;// This variable stores the X value of the following frame.
            WebFrameLocation webFrameFrameLocation = null;

            webFrameFrameLocation = null;

            if (WebFrameTableModel.Instance.WebFLCollection != null)
            {
                if (WebFrameTableModel.Instance.WebFLCollection.Keys.Contains(frameType))
                {
                    WebFrameTableModel.Instance.WebFLCollection[frameType].Clear();
                }
                else
                {
                    WebFrameTableModel.Instance.WebFLCollection.Add(frameType,
                        new ObservableCollectionExtention<WebFrameLocation>());
                }
            }
            else
            {
                WebFrameTableModel.Instance.WebFLCollection =
                    new ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameLocation>>();
                WebFrameTableModel.Instance.WebFLCollection.Add(frameType,
                    new ObservableCollectionExtention<WebFrameLocation>());
            }

            ObservableCollectionExtention<WebFrameLocation> webframeLocationList =
                WebFrameTableModel.Instance.WebFLCollection[frameType];

            // Only rows with a non-zero spacing are used. A zero spacing would never advance
            // totalSpace and the loop would not end. The frame type must already be a key in
            // CollWebFrameSpacing.
            IEnumerable<WebFrameSpacing> lstwebframeSpacing = WebFrameTableModel.Instance.WebFSCollection[frameType].
                Where((p) => p.NoOfFSBtwnWF.Value != 0);

            int count = lstwebframeSpacing.Count();
            int index = 0;


            foreach (WebFrameSpacing _webFrameSpace in lstwebframeSpacing)
            {
                int frameindex = 0;
                totalSpace = _webFrameSpace.StartFrame.Value;
                // Web frame numbers run on across rows, continuing from the count already in the
                // list.
                webframePreviewMaxlocation = webframeLocationList.Count;

                index++;
                frameindex = _webFrameSpace.EndFrame.Value;

                // Only the last row also places a web frame at its end frame, because there is no
                // following row to place it.
                if (count == index)
                {
                    frameindex = frameindex + 1;
                }

                int frameSpaceIndex = _webFrameSpace.StartFrame.Value;
                while (frameSpaceIndex <= frameindex)
                {

                    // At the end frame, a following row starts at that frame and will place it, so
                    // stopping here avoids placing that web frame twice.
                    if (frameSpaceIndex == frameindex)
                    {
                        WebFrameSpacing _webFrameSpace1 = lstwebframeSpacing.Where(item => item.StartFrame.Value == _webFrameSpace.EndFrame.Value).FirstOrDefault();
                        if (_webFrameSpace1 != null)
                        {
                            break;
                        }
                    }

                    webFrameFrameLocation = new WebFrameLocation();
                    webFrameFrameLocation.WebFrameSpaceID.AssignValue(_webFrameSpace.ID.Value);
                    webframePreviewMaxlocation = webframePreviewMaxlocation + 1;
                    webFrameFrameLocation.WebFrameNumber.AssignValue(webframePreviewMaxlocation);

                    webFrameFrameLocation.FrameNumber.AssignValue(frameSpaceIndex);

                    // The offset in the web frame table is interpolated between the frame and the following frame.
                    framex = m_frametablemodel.FLCollection.Where(item => item.FrameNumber.Value == webFrameFrameLocation.FrameNumber.Value).Select(i => i.DistanceFromAE.Value).FirstOrDefault();
                    nextFramex = m_frametablemodel.FLCollection.Where(item => item.FrameNumber.Value == webFrameFrameLocation.FrameNumber.Value + 1).Select(i => i.DistanceFromAE.Value).FirstOrDefault();

                    // The fractional frame position is interpolated over the length of that frame
                    // space. For example, totalSpace 10.5 with frame 10 at 8.0 m and frame 11 at
                    // 8.8 m gives an offset of 0.4 m and an X of 8.4 m.
                    webFrameFrameLocation.Offset.AssignValue((totalSpace - Math.Floor(totalSpace)) * (nextFramex - framex));
                    totalSpace += _webFrameSpace.NoOfFSBtwnWF.Value;
                    webFrameFrameLocation.XDistanceFromAE.AssignValue(Math.Round(framex + webFrameFrameLocation.Offset.Value, 3));

                    webframeLocationList.Add(webFrameFrameLocation);

                    // The cast truncates the position to the frame the next web frame falls in.
                    // For example, 13.5 gives frame 13.
                    frameSpaceIndex = (int)totalSpace;
                }
            }
            stopWatch.Stop();
            CsrsFrameworkHelper.Log(string.Format("For frame type {0}, Web frame table Web frame locations calculation execution time - {1}",
                              frameType.ToString(), stopWatch.Elapsed), EnumCategory.Functional, EnumPriority.High);
            // The logging reads the list just built for this frame type, so it has to run after
            // the calculation.
            DoWebFrameTableLogging(frameType);

        }

        /// <summary>
        /// Writes the web frame locations of the specified frame type to the log.
        /// </summary>
        /// <param name="frameType">frame type</param>
        private void DoWebFrameTableLogging(Csrs.Common.CommonEntities.Enumeration.FrameType frameType)
        {
            CsrsFrameworkHelper.Log(string.Format("\n Web Frame Table - frame locations Logging Started - Frame Type:{0}",
                frameType.ToString()), EnumCategory.General, EnumPriority.Medium);

            foreach (WebFrameLocation webFrameLocation in WebFrameTableModel.Instance.WebFLCollection[frameType])
            {
                CsrsFrameworkHelper.Log(string.Format("FrameNumber:{0}, \rOffset:{1}, \rWebFrameNumber:{2}, \rXDistanceFromAE:{3}",
                    webFrameLocation.FrameNumber.Value, webFrameLocation.Offset.Value,
                    webFrameLocation.WebFrameNumber.Value, webFrameLocation.XDistanceFromAE.Value), EnumCategory.General, EnumPriority.Medium);
            }

            CsrsFrameworkHelper.Log(string.Format("Web Frame Table - frame locations Logging Ended - Frame Type:{0}",
                frameType.ToString()), EnumCategory.General, EnumPriority.Medium);
        }


        /// <summary>
        /// For a give start, end locations and web frame type web frame locations will be deleted.
        /// </summary>
        /// <param name="startFrame">start frame location</param>
        /// <param name="endFrame">end frame location</param>
        /// <param name="webFrameType">frame type</param>
        public void DeleteWebFrameLocations(int startFrame, int endFrame, FrameType webFrameType)
        {
            WebFrameLocation webFrameFrameLocation = null;

            for (int _frameNumberIndex = startFrame;
                _frameNumberIndex <= endFrame; _frameNumberIndex++)
            {
                webFrameFrameLocation = WebFrameTableModel.Instance.WebFLCollection[webFrameType].Where
                    (frameLocation => frameLocation.WebFrameNumber.Value == _frameNumberIndex).FirstOrDefault();
                if (webFrameFrameLocation != null)
                {
                    WebFrameTableModel.Instance.WebFLCollection[webFrameType].Remove(webFrameFrameLocation);
                }
            }
        }

        /// <summary>
        /// Calculates the midship section frame number and its offset.
        /// </summary>
        /// <returns>mid ship section frame and frame offset.</returns>
        public void CalculateMidshipSectionFrame(ref int MidshipFrameNumber, ref int MidshipOffset)
        {
            FrameLocation tempFrameLocation = null;
            // The midship target is half of LPP, measured from the aft end.
            double xValue = m_principleParticularsModel.LengthBetweenPerpendiculars.Value * 0.50;
            int i = 1;

            if (m_frametablemodel.FLCollection != null)
            {
                foreach (FrameLocation frameLocation in m_frametablemodel.FLCollection)
                {
                    // Each location is paired with the next one in the list. The search therefore
                    // assumes the list is ordered by X, and the last location has no pair.
                    if (m_frametablemodel.FLCollection.Count != i)
                    {
                        tempFrameLocation = m_frametablemodel.FLCollection.ElementAt(i);

                        if (frameLocation.DistanceFromAE.Value <= xValue && tempFrameLocation.DistanceFromAE.Value >= xValue)
                        {
                            MidshipFrameNumber = frameLocation.FrameNumber.Value;
                            // The offset is in millimetres and is truncated to a whole number. For
                            // example, 0.4567 m gives 456. If no pair brackets the target, both
                            // ref values are left unchanged.
                            MidshipOffset = (int)((xValue - frameLocation.DistanceFromAE.Value) * 1000);
                            break;
                        }
                        i++;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the section x and XL value for the specified frme number and its offset.
        /// </summary>
        /// <param name="secXValue">section x value.</param>
        /// <param name="secXLValue">section xl value.</param>
        /// <param name="frameNumber">frame number.</param>
        /// <param name="offset">offset.</param>
        public void GetSectionXValue(ref double secXValue, ref double secXLValue, int frameNumber, double offset)
        {
            if (m_frametablemodel.FLCollection != null)
            {
                FrameLocation frameLocation = m_frametablemodel.FLCollection.Where
                    (frameLocation1 => frameLocation1.FrameNumber.Value == frameNumber).SingleOrDefault();

                if (frameLocation != null)
                {
                    secXValue = frameLocation.DistanceFromAE.Value + (offset / 1000);
                    secXLValue = secXValue / m_principleParticularsModel.LengthBetweenPerpendiculars.Value;
                }
            }
        }

        /// <summary>
        /// Validates the section where that should be between 30 and 70 of LPP.
        /// </summary>
        /// <param name="midshipFrame">Mid ship frame no.</param>
        /// <param name="midshipOffset">Mid ship frame offset.</param>
        /// <returns>true or false.</returns>
        public bool ValidateMidshipSection(int midshipFrame, int midshipOffset)
        {
            bool midShitSectionValidation = false;

            double frameValue = 0;

            if (m_frametablemodel.FLCollection != null)
            {
                foreach (FrameLocation frameLocation in m_frametablemodel.FLCollection)
                {
                    // If the frame is not found, frameValue stays 0 and is checked as a position
                    // at the aft end.
                    if (frameLocation.FrameNumber.Value == midshipFrame)
                    {
                        frameValue = frameLocation.DistanceFromAE.Value + Convert.ToDouble(midshipOffset) / 1000;
                        break;
                    }
                }
                // The bounds are inclusive: the section must lie from 0.3 LPP to 0.7 LPP.
                if ((frameValue >= (0.30 * m_principleParticularsModel.LengthBetweenPerpendiculars.Value)) &&
                    (frameValue <= (0.70 * m_principleParticularsModel.LengthBetweenPerpendiculars.Value)))
                {
                    midShitSectionValidation = true;
                }
                else
                {
                    midShitSectionValidation = false;
                }
            }

            return midShitSectionValidation;
        }

        /// <summary>
        ///  Gets the space between two web frame locations of a specified web frame type.
        /// </summary>
        /// <param name="section">section</param>
        /// <param name="webFrameType">web frame type</param>
        /// <returns>Space</returns>
        public double CalculateTotalSpan(SectionModel section, FrameType webFrameType)
        {
            // -1 is returned when no consecutive pair of web frames brackets the section, or when
            // the frame type has no locations.
            double span = -1;
            int i = 1;
            WebFrameLocation webFrameLocationBef = null;
            ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameLocation>> webFrameLocations =
                WebFrameTableModel.Instance.WebFLCollection;
            if (webFrameLocations != null && webFrameLocations.Count > 0 && webFrameLocations.Keys.Contains(webFrameType))
            {
                foreach (WebFrameLocation webFrameLocationAfter in WebFrameTableModel.Instance.WebFLCollection[webFrameType])
                {
                    if (WebFrameTableModel.Instance.WebFLCollection[webFrameType].Count == i)
                    {
                        break;
                    }
                    webFrameLocationBef = WebFrameTableModel.Instance.WebFLCollection[webFrameType].ElementAt(i);
                    // The section offset is compared with the X distances of the pair, and the
                    // span is the X difference of that pair.
                    if (webFrameLocationAfter.XDistanceFromAE.Value <= section.X.Value && webFrameLocationBef.XDistanceFromAE.Value > section.X.Value)
                    {
                        span = webFrameLocationBef.XDistanceFromAE.Value - webFrameLocationAfter.XDistanceFromAE.Value;
                        break;
                    }
                    i++;
                }
            }

            return span;
        }


        /// <summary>
        /// Gets the nearest bulkhead location.
        /// </summary>
        /// <param name="section">Section offset describes the start and end location.</param>
        /// <param name="isShear">Determines whether the calculation is concerned to shear calculation.</param>   
        /// <returns>nearest bulkhead location.</returns>
        public double GetNearestBulkheadLocation(SectionModel section, bool isShear)
        {
            double distanceTop = 0, distanceBottom = 0, dis1 = 0, dis2 = 0;
            BulkheadFrameTableModel bhFrameTableModel = BulkheadFrameTableModel.Instance;
            List<Bulkhead> lstBulkheadItems = new List<Bulkhead>();

            // With bulkheads on both sides, the right-side table is left out for shear, so shear
            // only looks at the left side.
            if (bhFrameTableModel.BHDFrameType.Value == BHDFrameType.Both)
            {
                lstBulkheadItems.AddRange(bhFrameTableModel.BHDDHOTInfo.SideTank.BHCollection.ToList());

                if (!isShear)
                {
                    lstBulkheadItems.AddRange(bhFrameTableModel.BHDDHOTInfo.CentreTank.BHCollection.ToList());
                }
            }
            // For the single-side and centreline layouts, the centreline table is used.
            if (bhFrameTableModel.BHDFrameType.Value == BHDFrameType.OnlyLeft || 
                bhFrameTableModel.BHDFrameType.Value == BHDFrameType.OnlyRight ||
                bhFrameTableModel.BHDFrameType.Value == BHDFrameType.Centreline)
            {
                lstBulkheadItems.AddRange(bhFrameTableModel.BHDInfo.BHCollection.ToList());
            }

            foreach (Bulkhead foreBh in lstBulkheadItems.OrderBy(item => item.FrameNumber.Value))
            {
                // A bulkhead frame with no location counts as X 0, so it never lies forward of a
                // positive section offset.
                dis1 = (GetXDistanceFromAE(foreBh.FrameNumber, new DataAttribute<double>(0.0)) ?? new DataAttribute<double>(0.0)).Value;

                // The forward search is strict (greater than) and the aft search is strict (less
                // than). A bulkhead exactly at the section offset is therefore in neither search.
                // If nothing is found on a side, that distance stays 0.
                if (dis1 > section.X.Value)
                {
                    distanceTop = dis1;
                    break;
                }
            }

            foreach (Bulkhead aftBh in lstBulkheadItems.OrderByDescending(item => item.FrameNumber.Value))
            {
                dis2 = (GetXDistanceFromAE(aftBh.FrameNumber, new DataAttribute<double>(0.0)) ?? new DataAttribute<double>(0.0)).Value;

                if (dis2 < section.X.Value)
                {
                    distanceBottom = dis2;
                    break;
                }
            }
            // On a tie, the aft bulkhead is chosen.
            dis1 = (distanceTop - section.X.Value) >= (section.X.Value - distanceBottom) ? distanceBottom : distanceTop;
            return dis1;
        }


        /// <summary>
        /// Gets the nearest web frame location.
        /// </summary>
        /// <param name="section">Section offset describes the start and end location.</param>
        /// <param name="fromaft">Describes whether the requirement is far aft to forward or far forward to aft (does not validate the LR and LL location).</param>        
        /// <returns>nearest web frame location</returns>
        public double GetNearestWebFrameLocation(SectionModel section, bool fromaft)
        {
            double distanceTop = 0, distanceBottom = 0, dis1 = 0;
            WebFrameTableModel bhFrameTableModel = WebFrameTableModel.Instance;
            List<WebFrameLocation> lstWebFrameItems = new List<WebFrameLocation>();

            // Web frames of every frame type are pooled. WebFrameLocations must not be null here.
            foreach (FrameType frameType in Enum.GetValues(typeof(FrameType)))
            {
                if (bhFrameTableModel.WebFLCollection.Keys.Contains(frameType))
                {
                    lstWebFrameItems.AddRange(bhFrameTableModel.WebFLCollection[frameType]);
                }
            }

            if (!fromaft)
            {
                foreach (WebFrameLocation foreWebFrame in lstWebFrameItems.OrderBy(item => item.FrameNumber.Value))
                {
                    // Forward means strictly forward of the section. Aft (below) includes a web
                    // frame exactly at the section. Either search returns 0 when nothing is found.
                    if (foreWebFrame.XDistanceFromAE.Value > section.X.Value)
                    {
                        distanceTop = foreWebFrame.XDistanceFromAE.Value;
                        break;
                    }
                }
                dis1 = distanceTop;
            }
            if (fromaft)
            {
                foreach (WebFrameLocation aftWebFrame in lstWebFrameItems.OrderByDescending(item => item.FrameNumber.Value))
                {
                    if (aftWebFrame.XDistanceFromAE.Value <= section.X.Value)
                    {
                        distanceBottom = aftWebFrame.XDistanceFromAE.Value;
                        break;
                    }
                }
                dis1 = distanceBottom;
            }
            return dis1;
        }

        /// <summary>
        /// Gets the nearest web frame location.
        /// </summary>
        /// <param name="distance">Section offset describes the start and end location.</param>
        /// <param name="aftdirection">Describes whether the requirement is far aft to forward or far forward to aft (does not validate the LR and LL location).</param>
        /// <param name="frame">Describes the frame type.<see cref="Csrs.Common.CommonEntities.Enumeration.FrameType"/></param>
        /// <returns>nearest web frame location</returns>
        public double GetNearestWFLocationFromDistance(double distance, bool aftdirection, FrameType frame)
        {
            double distanceTop = 0, distanceBottom = 0, dis1 = 0;
            WebFrameTableModel bhFrameTableModel = WebFrameTableModel.Instance;
            List<WebFrameLocation> lstWebFrameItems = new List<WebFrameLocation>();

            if (bhFrameTableModel.WebFLCollection.Keys.Contains(frame))
            {
                lstWebFrameItems.AddRange(bhFrameTableModel.WebFLCollection[frame]);
            }

            if (!aftdirection)
            {
                lstWebFrameItems = lstWebFrameItems.OrderBy(item => item.FrameNumber.Value).ToList();
                foreach (WebFrameLocation foreWebFrame in lstWebFrameItems.OrderBy(item => item.FrameNumber.Value))
                {
                    if (foreWebFrame.XDistanceFromAE.Value > distance)
                    {
                        distanceTop = foreWebFrame.XDistanceFromAE.Value;
                        break;
                    }
                }
                dis1 = distanceTop;
            }
            if (aftdirection)
            {
                lstWebFrameItems = lstWebFrameItems.OrderByDescending(item => item.FrameNumber.Value).ToList();
                foreach (WebFrameLocation aftWebFrame in lstWebFrameItems)
                {
                    // Both values are rounded to 3 decimals, so a web frame within 0.0005 m of the
                    // distance counts as being at it and is not taken as the aft one.
                    if (Math.Round(aftWebFrame.XDistanceFromAE.Value, 3) < Math.Round(distance, 3))
                    {
                        distanceBottom = aftWebFrame.XDistanceFromAE.Value;
                        break;
                    }
                }
                dis1 = distanceBottom;
            }
            return dis1;
        }

        /// <summary>
        /// method to get the X distance between two frame locations.
        /// </summary>
        /// <param name="startFrameNo">active frame no</param>
        /// <param name="endFrameNo">web frame no</param>
        /// <returns>the x distance between two frame locations</returns>
        public double GetXDistanceBetweenFrameLocations(int startFrameNo, int endFrameNo)
        {
            DataAttribute<double> sectionX = GetXDistanceFromAE(new DataAttribute<int>(startFrameNo),
                new DataAttribute<double>(0.0)) ?? new DataAttribute<double>(0.0);
            DataAttribute<double> sectionXWe = GetXDistanceFromAE(new DataAttribute<int>(endFrameNo),
                new DataAttribute<double>(0.0)) ?? new DataAttribute<double>(0.0);
            // A frame number without a location counts as X 0. The result is positive when the end
            // frame lies forward of the start frame.
            return (sectionXWe.Value - sectionX.Value);
        }

        /// <summary>
        /// method to calc the x distance between two web frames.
        /// </summary>
        /// <param name="sectionID">selected section</param>
        /// <param name="frameType">type of frame</param>
        /// <returns>the x distance</returns>
        public double GetXDistanceBetweenTwoWebFrameStructure(int sectionID, FrameType frameType)
        {
            double distanceTop = 0, distanceBottom = 0, result = 0;
            SectionModel section = LongModelinglModel.Instance.GetSection(sectionID);
            WebFrameTableModel bhFrameTableModel = WebFrameTableModel.Instance;
            List<WebFrameLocation> lstWebFrameItems = new List<WebFrameLocation>();

            if (bhFrameTableModel.WebFLCollection.Keys.Contains(frameType))
            {
                lstWebFrameItems.AddRange(bhFrameTableModel.WebFLCollection[frameType]);
            }

            foreach (WebFrameLocation foreWebFrame in lstWebFrameItems.OrderBy(item => item.FrameNumber.Value))
            {
                // The forward web frame is strictly forward of the section and the aft one is at
                // or aft of it. If either is missing it counts as 0, so the difference no longer
                // gives a span.
                if (foreWebFrame.XDistanceFromAE.Value > section.X.Value)
                {
                    distanceTop = foreWebFrame.XDistanceFromAE.Value;
                    break;
                }
            }

            foreach (WebFrameLocation aftWebFrame in lstWebFrameItems.OrderByDescending(item => item.FrameNumber.Value))
            {
                if (aftWebFrame.XDistanceFromAE.Value <= section.X.Value)
                {
                    distanceBottom = aftWebFrame.XDistanceFromAE.Value;
                    break;
                }
            }
            
            result = distanceTop - distanceBottom;
            return result;
        }

        /// <summary>
        /// Gets the nearest bulkhead.
        /// </summary>
        /// <param name="sectionId">section id</param>
        /// <param name="fromAft">is from aft</param>
        /// <param name="shear">is shear</param>
        /// <returns>nearest bulkhead</returns>
        public DataAttribute<int> GetNearestBulkheadFrameNumber(int sectionId, bool fromAft, bool shear)
        {
            SectionModel section = null;
            section = LongModelinglModel.Instance.GetSection(sectionId);
            
            BulkheadFrameTableModel bhFrameTableModel = BulkheadFrameTableModel.Instance;
            List<Bulkhead> lstBulkheadItems = new List<Bulkhead>();

            if (bhFrameTableModel.BHDFrameType.Value == BHDFrameType.Both)
            {
                lstBulkheadItems.AddRange(bhFrameTableModel.BHDDHOTInfo.SideTank.BHCollection.ToList());

                if (!shear)
                {
                    lstBulkheadItems.AddRange(bhFrameTableModel.BHDDHOTInfo.CentreTank.BHCollection.ToList());
                }
            }
            if (bhFrameTableModel.BHDFrameType.Value == BHDFrameType.OnlyLeft || 
                    bhFrameTableModel.BHDFrameType.Value == BHDFrameType.OnlyRight ||
                    bhFrameTableModel.BHDFrameType.Value == BHDFrameType.Centreline)
            {
                lstBulkheadItems.AddRange(bhFrameTableModel.BHDInfo.BHCollection.ToList());
            }
            
            // For this lookup, at least one bulkhead must lie on the requested side, because
            // .FrameNumber is read from the result. Aft includes a bulkhead at the section's frame, and
            // forward is strictly beyond it.
            if (!fromAft)
            {
                return lstBulkheadItems.OrderBy(item => item.FrameNumber.Value).FirstOrDefault(item => 
                    item.FrameNumber.Value > section.FrameNo.Value).FrameNumber;
            }
            if (fromAft)
            {
                return lstBulkheadItems.OrderByDescending(item => item.FrameNumber.Value).FirstOrDefault(item => 
                    item.FrameNumber.Value <= section.FrameNo.Value).FrameNumber;
            }

            return new DataAttribute<int>(0);
        }

        /// <summary>
        /// Gets the hold or CH bc object.
        /// </summary>
        /// <param name="sectionId">section id</param>
        /// <param name="isCHmodel">is CH model</param>
        /// <returns>object of type hold or CHBC</returns>
        public Object GetHoldorCHBCRuleDefModel(int sectionId, bool isCHmodel)
        {
            SectionModel section = null;
            BulkheadFrameTableModel bhFrameTableModel = BulkheadFrameTableModel.Instance;
            CargoHoldBC cargoholdBCDefine = CargoTankModel.Instance.CTBCColl;
            SteelCoilModel steelCoilModel = SteelCoilModel.Instance;
            section = LongModelinglModel.Instance.GetSection(sectionId);

            // The hold found is the one whose start bulkhead frame is at or aft of the section's
            // frame and whose end bulkhead frame is strictly forward of it. A section on an end
            // bulkhead belongs to the next hold.
            CargoHold _cargoHold = bhFrameTableModel.BHDInfo.CHCollection.FirstOrDefault(o =>
                    o.StartFrameNumber.Value <= section.FrameNo.Value && o.EndFrameNumber.Value > section.FrameNo.Value);

            // Pull back the default Cargo hold based on the current Cargo Hold
            if (isCHmodel && _cargoHold != null && cargoholdBCDefine != null)
            {
                // The caller receives either a cargo hold rule definition or a steel coil hold,
                // depending on isCHmodel, and must cast the result. The return is null when no
                // hold or match is found.
                return cargoholdBCDefine.CHRuleDefineColl.FirstOrDefault(o => o.HoldID.Value.Equals(_cargoHold.TankID.Value));
            }
            else if (!isCHmodel && _cargoHold != null && steelCoilModel != null && steelCoilModel.HoldColl != null && steelCoilModel.HoldColl.Count > 0)
            {
                return steelCoilModel.HoldColl.FirstOrDefault(o => o.HoldID.Value.Equals(_cargoHold.TankID.Value));
            }
            return null;
        }
        /// <summary>
        /// This Method is used to provide the X value from aft of the frame that lies the given frame space forward or aft of the given frame.
        /// </summary>
        /// <param name="section">section</param>
        /// <param name="frameNo">Frame Number</param>
        /// <param name="framespace">Number of frames between the frame numbers</param>
        /// <param name="aft">AFt true //FOrward false</param>
        /// <returns></returns>
        public double GetAftFwdFrameX_AEfromGiveFrame(SectionModel section, int frameNo, int framespace, bool aft)
        {
            FrameLocation frameLocation;
            double result = 0.0;
            if (!aft)
                frameLocation = (from p in m_frametablemodel.FLCollection where (p.FrameNumber.Value == frameNo + framespace) select p).FirstOrDefault();
            else
                frameLocation = (from p in m_frametablemodel.FLCollection where (p.FrameNumber.Value == frameNo - framespace) select p).FirstOrDefault();

            if (frameLocation != null)
            {
                // The frame was found just above, so GetXDistanceFromAE returns a value here. A
                // frame number missing from the list gives 0.
                result = GetXDistanceFromAE(new DataAttribute<int>(frameLocation.FrameNumber.Value), new DataAttribute<double>(0.0)).Value;
            }
            return result;
        }

        /// <summary>
        /// Gets the number of web floors to consider for coal calculation.
        /// </summary>
        /// <param name="sectioId">section id</param>
        /// <param name="strtFrame">start frame</param>
        /// <param name="endFrame">end frame</param>
        /// <returns>number of web floors</returns>
        public int CalcNumberOfFloorBtwFrames(int sectioId, int strtFrame, int endFrame)
        {
            int numberOfwebFrames = 0;
            ObservableCollectionExtention<WebFrameLocation> webFrameLocations = null;
            SectionModel section = LongModelinglModel.Instance.GetSection(sectioId);


            ObservableDictionary<FrameType, ObservableCollectionExtention<WebFrameLocation>> webFLocations =
                WebFrameTableModel.Instance.WebFLCollection;
            if (webFLocations == null)
            {
                return 0;
            }

            if (webFLocations.Keys.Contains(FrameType.Floor))
            {
                webFrameLocations = webFLocations[FrameType.Floor];
            }
            if (webFrameLocations != null)
            {
                // Only the floor web frames are counted. Both ends are excluded, so web frames on
                // strtFrame or endFrame do not count.
                numberOfwebFrames = webFrameLocations.Where(p => p.FrameNumber.Value > strtFrame && p.FrameNumber.Value < endFrame).Count();
            }
            return numberOfwebFrames;
        }
    
        /// <summary>
        /// Distance from AE of a frame and offset (mm); null when the frame has no location.
        /// </summary>
        public DataAttribute<double> GetFramePosition(int frameNumber, double offset)
        {
            return GetXDistanceFromAE(new DataAttribute<int>(frameNumber), new DataAttribute<double>(offset));
        }

        /// <summary>
        /// Longitudinal position (from AE) of a frame and offset (mm), where a vertical member stands.
        /// </summary>
        public DataAttribute<double> GetDistFromBaseLineVer(int frameNumber, double offset)
        {
            return GetFramePosition(frameNumber, offset);
        }

        /// <summary>
        /// Horizontal length between two frames.
        /// </summary>
        public double GetTotalLengthHz(int startFrameNo, int endFrameNo)
        {
            return GetXDistanceBetweenFrameLocations(startFrameNo, endFrameNo);
        }
    }
}
