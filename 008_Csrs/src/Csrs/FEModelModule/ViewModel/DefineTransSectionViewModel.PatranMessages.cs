/*
 * Builds pipe-delimited command strings, sends them through SendMessage, and handles the replies
 * the socket service raises. Replies arrive in socketServices_MessageReceived, are marshalled onto
 * the WPF dispatcher, and are routed by prefix to handlers that fill or update YZ wire points,
 * move the slice position, or replace the whole point list. A reference frame number is derived
 * from an X location by nearest match in the frame table, and PreserverRFN stores it after a sync
 * and after every incoming message. DTSCleanUp detaches both socket handlers, so no replies reach
 * this view model after it runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using Csrs.Common.Base;
using Csrs.Common;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Prism.Commands;
using Microsoft.Practices.Prism.Events;
using Microsoft.Practices.Prism.ViewModel;
using Microsoft.Practices.Prism.Regions;
using Microsoft.Practices.Unity;
using System.Windows;
using System.Windows.Threading;
using Csrs.Stage2.Common;
using Csrs.Stage2.Common.ViewInterfaces;
using System.Windows.Controls;


namespace Csrs.FEModelModule.ViewModel
{
    public partial class DefineTransSectionViewModel : BaseViewModel
    {

        private void CallPatranWithRFN(double xLoc)
        {
            // The reference frame is chosen from the frame table before sending, but the message
            // carries the raw xLoc, not the matched frame's location.
            SetRFNForXLoc(xLoc);
            StringBuilder sBuilder = new StringBuilder("csrs_shape.set_xloc|");
            // AppendFormat formats the double with the current culture, so the decimal separator
            // follows the machine's settings.
            sBuilder.AppendFormat("{0}", xLoc);
            SendMessage(sBuilder.ToString());
        }

        private void CallPatranResetGraphics()
        {
            StringBuilder sBuilder = new StringBuilder("csrs_shape.reset_graphics|");
            SendMessage(sBuilder.ToString());
        }

        private void CallPatranResetSlice()
        {
            StringBuilder sBuilder = new StringBuilder("csrs_shape.reset_graphics_slice|");
            SendMessage(sBuilder.ToString());
        }

        private void CallPatranSync()
        {
            try
            {
                // With no selected item or no reference frame number there is nothing to anchor
                // the points to, so nothing is sent and nothing is stored.
                if (SelectedDTSItem == null || !SelectedDTSItem.SelectedYZPoints.XPositionRefFrameNo.HasValue)
                    return;
                var sBuilder = new StringBuilder("csrs_shape.set_points|");
                var refNo = SelectedDTSItem.SelectedYZPoints.XPositionRefFrameNo.Value;
                // First throws when no frame has this number; the catch below then ends the call
                // silently, so neither the message is sent nor PreserverRFN runs.
                var frameLoc = m_FEModelModelData.FrameTableModelData.Where((FrameLocation Q) => Q.FrameNo == refNo).First();
                sBuilder.AppendFormat("{0}|", frameLoc.XLocation);
                // The message becomes "csrs_shape.set_points|<frame X>|y,z|y,z|...". Points
                // missing either Y or Z are left out, so for points (1,2), (null,5), (3,4) only
                // "1,2|3,4|" follows the X value.
                foreach (var item in SelectedDTSItem.YZPointWireCollection)
                {
                    if (item.WireY.HasValue && item.WireZ.HasValue)
                        sBuilder.AppendFormat("{0},{1}|", item.WireY, item.WireZ);
                }
                SendMessage(sBuilder.ToString());

                PreserverRFN();
            }
            catch (Exception)
            {

            }
        }

        private void CallPatranSyncViewPort()
        {
            StringBuilder sBuilder = new StringBuilder("csrs_shape.plot2D|");
            // Same point list as CallPatranSync, but headed by the shape's ViewportVersion instead
            // of a frame X location.
            sBuilder.AppendFormat("{0}|", SelectedDTSItem.SelectedShape.ViewportVersion);
            foreach (var item in SelectedDTSItem.YZPointWireCollection)
            {
                if (item.WireY.HasValue && item.WireZ.HasValue)
                    sBuilder.AppendFormat("{0},{1}|", item.WireY, item.WireZ);
            }
            SendMessage(sBuilder.ToString());
        }


        private void CallPatranShow3DModel()
        {
            SendActivateSystemMessage();
            SendShow3DModelMessage();
        }


        private void LoadInitalData()
        {
            var ss = this.m_ShapeDefinitionEditor.ShapeDefinitions.Count;
        }

        void HandleMessageFromPatron(MessageEventArgs args)
        {
            if (args.Message.StartsWith("2D_Shape_Point"))
            {
                // Dispatcher.Invoke runs the handler synchronously. This method is already invoked
                // on the dispatcher by socketServices_MessageReceived, so the handler runs in line
                // on the UI thread.
                Application.Current.Dispatcher.Invoke(new Action<string>(processYZResult), args.Message);
            }

            // The three prefixes can't match the same message, so at most one handler runs per
            // message.
            if (args.Message.StartsWith("2D_Shape_Slice"))
            {
                Application.Current.Dispatcher.Invoke(new Action<string>(processSliceIncoming), args.Message);
            }

            if (args.Message.StartsWith("2DShapeCombine"))
            {
                Application.Current.Dispatcher.Invoke(new Action<string>(processCombinedShapes), args.Message);
            }

            // Runs after every incoming message, including ones that match no tag. PreserverRFN
            // stores nothing when SelectedDTSItem is null.
            PreserverRFN();
        }

        private void PreserverRFN()
        {
            if (SelectedDTSItem != null && SelectedDTSItem.SelectedYZPoints.XPositionRefFrameNo.HasValue)
            {
                int refNo = SelectedDTSItem.SelectedYZPoints.XPositionRefFrameNo.Value;
                StoreRefFrameNo(refNo);
            }
        }

        private void processCombinedShapes(string result)
        {
            // When CanEditShape is false the list is left untouched and only a warning is shown.
            if (CanEditShape)
            {
                // The existing points are discarded first, so the reply replaces the whole list
                // rather than extending it.
                SelectedDTSItem.YZPointWireCollection.Clear();
                string[] resultArray = result.Split('|');
                // Fields 0 and 1 are skipped, as is the last field, which is empty when the
                // message ends with '|'. For "2DShapeCombine|a|1,2|3,4|" the split gives five
                // fields and indices 2 and 3 become points (1,2) and (3,4).
                for (int arrayIndex = 2; arrayIndex < resultArray.Length - 1; arrayIndex++)
                {
                    string[] resultData = resultArray[arrayIndex].Split(',');

                    YZPoint ptYZ = new YZPoint();
                    // Double.Parse uses the current culture and throws on text it can't read,
                    // which stops the loop part way through.
                    ptYZ.WireY = Double.Parse(resultData[0]);
                    ptYZ.WireZ = Double.Parse(resultData[1]);
                    ptYZ.XPositionRefFrameNo = SelectedDTSItem.XPositionRefFrameNo;
                    ptYZ.ViewportVersion = SelectedDTSItem.SelectedShape.ViewportVersion;
                    SelectedDTSItem.YZPointWireCollection.Add(ptYZ);

                    // Overlay and validation run after each added point, not once after the loop.
                    WireNumberOverlay();
                    ValidateWireData();
                }
            }
            else
            {
                m_dialogService.ShowMessage("Shape In Use!", "Modification of a used shape is not allowed.", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
            }
        }

        private void processSliceIncoming(string obj)
        {
            double slicePosition;
            // Only the last '|' field is read; if it isn't a number the slice position stays as it
            // was and nothing is redrawn.
            if (double.TryParse(obj.Split('|').Last(), out slicePosition))
            {
                SlicePosition = slicePosition;
                DrawSlicePosition();
            }
        }

        private void processYZResult(string message)
        {
            if (CanEditShape)
            {
                string[] result = message.Split('|');
                // Fields 2 and 3 carry Y and Z, so "2D_Shape_Point|a|1.5|2.5" gives Y 1.5 and Z
                // 2.5. The values are parsed before SelectedDTSItem is checked.
                double wireY = Double.Parse(result[2]);
                double wireZ = Double.Parse(result[3]);

                if (SelectedDTSItem != null)
                {

                    YZPoint ypoint1 = null;

                    // A selected row is overwritten in place with the incoming coordinates.
                    if (SelectedIndex > -1)
                    {
                        ypoint1 = SelectedDTSItem.YZPointWireCollection[SelectedIndex];
                        ypoint1.ViewportVersion = SelectedDTSItem.SelectedShape.ViewportVersion;
                    }
                    else
                    {
                        // With no row selected, the first point whose Y and Z are both empty is
                        // filled. If no such point exists, a new point is added to the
                        // collection.
                        ypoint1 = SelectedDTSItem.YZPointWireCollection.FirstOrDefault(p => p.WireY == null && p.WireZ == null);
                        if (ypoint1 != null)
                        {

                            SelectedIndex = SelectedDTSItem.YZPointWireCollection.IndexOf(ypoint1);
                        }
                        else
                        {
                            ypoint1 = new YZPoint();
                            ypoint1.XPositionRefFrameNo = SelectedDTSItem.XPositionRefFrameNo;
                            ypoint1.ViewportVersion = SelectedDTSItem.SelectedShape.ViewportVersion;
                            SelectedDTSItem.YZPointWireCollection.Add(ypoint1);
                        }
                    }
                    ypoint1.WireY = wireY;
                    ypoint1.WireZ = wireZ;
                    if (IsFromTable)
                    {
                        CalculateCrossSectionAreaOfAllShapes(SelectedDTSItem);
                    }
                    WireNumberOverlay();
                    ValidateWireData();
                    // After any update the selection moves to the last point, even when an earlier
                    // row or an empty slot was the one filled.
                    SelectedIndex = SelectedDTSItem.YZPointWireCollection.Count - 1;

                    // The selection data is cleared to null before the one-item list holding the
                    // last index is assigned.
                    SelectedYZPointsData = null;
                    SelectedYZPointsData = new List<object>() { SelectedDTSItem.YZPointWireCollection.Count - 1 };
                }
                else
                {
                    m_dialogService.ShowMessage("There is no Selected Shape", "Define Transfer Section", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
                }
            }
            else
            {
                m_dialogService.ShowMessage("Patran Communication", "Modification of a used shape is not allowed.", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Exclamation);
            }
        }

        private void SetRFNForXLoc(double xLocationPatran)
        {
            // The selected frame is cleared before the new reference frame number is worked out.
            ClearSelectedFrame();
            FrameLocation nearestVal = m_FEModelModelData.FrameTableModelData.Where(q => q.XLocation == xLocationPatran).FirstOrDefault();
            if (nearestVal == null)
            {
                // First and Last take the first frame above and the last frame below in table
                // order. These are the frames adjacent to x only when the table is sorted by
                // XLocation ascending. First throws when no frame lies above x, and Last throws
                // when none lies below.
                var higherLoc = m_FEModelModelData.FrameTableModelData.Where(q => q.XLocation > xLocationPatran).First();
                var lowerLoc = m_FEModelModelData.FrameTableModelData.Where(q => q.XLocation < xLocationPatran).Last();
                var lowerDelta = Math.Abs(xLocationPatran - lowerLoc.XLocation);
                var higherDelta = Math.Abs(xLocationPatran - higherLoc.XLocation);
                // The closer neighbour wins. With frames at 0, 10 and 20 and x = 13, the lower
                // delta is 3 and the higher delta is 7, so the frame at 10 is chosen.
                if (lowerDelta < higherDelta)
                {
                    nearestVal = lowerLoc;
                }
                else if (higherDelta < lowerDelta)
                {
                    nearestVal = higherLoc;
                }
                else if (higherDelta == lowerDelta)
                {
                    // On a tie each neighbour's X location is compared with half of
                    // SelectedMaterial.Length. With frames at 10 and 20, x = 15 and Length 40, the
                    // half is 20: 10 < 20 is true and 20 < 20 is false. The mixed result picks the
                    // higher frame; only when both lie below the half is the lower frame taken.
                    var differenceBetweenDelta = (double)SelectedMaterial.Length;
                    bool isLowerDeltaInRange = lowerLoc.XLocation < (differenceBetweenDelta / 2);
                    bool isHigherDeltaInRange = higherLoc.XLocation < (differenceBetweenDelta / 2);
                    if (isLowerDeltaInRange && isHigherDeltaInRange)
                    {
                        nearestVal = lowerLoc;
                    }
                    else if (!isHigherDeltaInRange && !isLowerDeltaInRange)
                    {
                        nearestVal = higherLoc;
                    }
                    else
                    {
                        nearestVal = higherLoc;
                    }
                }
            }
            // FrameNo is cast to int; if none of the branches set nearestVal, this line throws.
            SelectedDTSItem.SelectedYZPoints.XPositionRefFrameNo = (int)nearestVal.FrameNo;
        }

        private void DTSCleanUp()
        {
            ClearValidationError("DTSErrorOne");
            // Both handlers are detached, so later socket messages and errors no longer reach this
            // view model.
            m_SocketService.MessageReceived -= socketServices_MessageReceived;
            m_SocketService.ErrorDetected -= m_SocketService_ErrorDetected;
            SendCloseActiveSystemMessage();
            var dataModel = m_container.Resolve<Root>("Root");
            // The shape definitions are updated and saved through the Root resolved by name from
            // the container, passing null.
            dataModel.ShapeDefinitionEditor.UpdateAndSaveShapeDefinition(null);
            try
            {
                // Any exception here, such as when SelectedDTSItem is null, is ignored, so the
                // cleanup steps above still count as done.
                SelectedDTSItem.SelectedYZPoints.PropertyChanged -= RefFrameNo_PropertyChanged;
            }
            catch (Exception)
            {

            }
        }

        private FrameLocation CalculateFN_ForXLoc(double xValue)
        {
            FrameLocation nearestVal2 = null;
            double xLocation = xValue;
            // SetRFNForXLoc clears the selected frame and writes the selected item's reference
            // frame number. The block below repeats the same nearest-frame search and returns the
            // frame it finds.
            SetRFNForXLoc(xValue);
            {
                FrameLocation nearestVal = m_FEModelModelData.FrameTableModelData.Where(q => q.XLocation == xLocation).FirstOrDefault();
                if (nearestVal == null)
                {
                    var higherLoc = m_FEModelModelData.FrameTableModelData.Where(q => q.XLocation > xLocation).First();
                    var lowerLoc = m_FEModelModelData.FrameTableModelData.Where(q => q.XLocation < xLocation).Last();
                    var lowerDelta = Math.Abs(xLocation - lowerLoc.XLocation);
                    var higherDelta = Math.Abs(xLocation - higherLoc.XLocation);
                    if (lowerDelta < higherDelta)
                    {
                        nearestVal = lowerLoc;
                    }
                    else if (higherDelta < lowerDelta)
                    {
                        nearestVal = higherLoc;
                    }
                    else if (higherDelta == lowerDelta)
                    {
                        var differenceBetweenDelta = (double)SelectedMaterial.Length;
                        bool isLowerDeltaInRange = lowerLoc.XLocation < (differenceBetweenDelta / 2);
                        bool isHigherDeltaInRange = higherLoc.XLocation < (differenceBetweenDelta / 2);
                        if (isLowerDeltaInRange && isHigherDeltaInRange)
                        {
                            nearestVal = lowerLoc;
                        }
                        else if (!isHigherDeltaInRange && !isLowerDeltaInRange)
                        {
                            nearestVal = higherLoc;
                        }
                        else
                        {
                            nearestVal = higherLoc;
                        }
                    }
                }

                nearestVal2 = nearestVal;
            }
            return nearestVal2;
        }

        private void CallPatranDestruct()
        {
            StringBuilder sBuilder = new StringBuilder("csrs_shape.destruct|");
            SendMessage(sBuilder.ToString());
        }


        void socketServices_MessageReceived(object sender, MessageEventArgs e)
        {
            // When there is no current Application the message is dropped and not handled.
            if (Application.Current != null)
            {
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(HandleMessageFromPatron), e);
            }
        }

        void m_SocketService_ErrorDetected(object sender, MessageEventArgs e)
        {
            if (Application.Current != null)
            {
                // Errors are marshalled to the UI thread the same way as messages and go to
                // HandleErrorFromPatron.
                Application.Current.Dispatcher.Invoke(new Action<MessageEventArgs>(HandleErrorFromPatron), e);
            }
        }

    }
}
