/*
 * Sets up the aft and fore frame-spacing rows of the web frame table. Their start and end frames
 * come from the first and last frames of the frame table and from the first and last bulkhead
 * frames. AddAftForeEntities reads those bounds through GetFTValues and GetBHDValues, rebuilds any
 * aft/fore or bulkhead collection that holds fewer than two rows, and then passes each row of a
 * two-row collection to AddAFtForeFrameSpacing. Other members add one default row to an empty
 * collection, refill the floor and hopper collections after a deletion empties them, and set
 * visibility strings by ship type.
 */
using System;
using System.Linq;
using Microsoft.Practices.Prism;
using Csrs.DataModel.Entities;
using Microsoft.Practices.Unity;
using Csrs.Common.CommonEntities.Enumeration;
using System.Windows.Threading;
using System.Windows.Controls;
using System.Windows;
using Csrs.Common;
using Csrs.Common.StructuralObjects;

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class WebFrameTableViewModel : Csrs.Common.Base.BaseViewModel, System.ComponentModel.INotifyPropertyChanged
    {

        /// <summary>
        /// The aft row (index 0) spans from the frame table start to the first bulkhead frame, and
        /// the fore row (index 1) spans from the last bulkhead frame to the frame table end. For
        /// example, with a frame table of 0–120 and bulkheads at 30 and 90, aft gets 0–30 and fore
        /// gets 90–120.
        /// </summary>
        private void AddAftForeEntities(ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection)
        {
            int? frametablestart;
            int? frametableend;
            int? bhdframetablestart;
            int? bhdframetableend;

            GetFTValues(out frametablestart, out frametableend);
            GetBHDValues(out bhdframetablestart, out bhdframetableend);

            // A collection with zero or one row is cleared and refilled with a new aft row and a
            // new fore row, both linked to the web frame table model.
            if (AftForeFrameSpacingColln != null && AftForeFrameSpacingColln.Count < 2)
            {
                AftForeFrameSpacingColln.Clear();
                var aftRow = new WebFrameSpacing();
                aftRow.WebFrameTable = m_webFrameTableModel;
                var foreRow = new WebFrameSpacing();
                foreRow.WebFrameTable = m_webFrameTableModel;
                AftForeFrameSpacingColln.Add(aftRow);
                AftForeFrameSpacingColln.Add(foreRow);

                AddAFtForeFrameSpacing(aftRow, frametablestart, bhdframetablestart);

                AddAFtForeFrameSpacing(foreRow, bhdframetableend, frametableend);
            }
            if (bulkHeadFrameSpacingColln != null && bulkHeadFrameSpacingColln.Count < 2)
            {
                bulkHeadFrameSpacingColln.Clear();
                var aftRow = new WebFrameSpacing();
                aftRow.WebFrameTable = m_webFrameTableModel;
                var foreRow = new WebFrameSpacing();
                foreRow.WebFrameTable = m_webFrameTableModel;
                bulkHeadFrameSpacingColln.Add(aftRow);
                bulkHeadFrameSpacingColln.Add(foreRow);

                AddAFtForeFrameSpacing(aftRow, frametablestart, bhdframetablestart);

                AddAFtForeFrameSpacing(foreRow, bhdframetableend, frametableend);
            }
            // Rows just created above also pass through this branch, so they are filled a second
            // time with the same bounds. A collection with more than two rows matches neither this
            // check nor the one above, so its rows are left unchanged.
            if (AftForeFrameSpacingColln.Count == 2)
            {
                var aftRow = AftForeFrameSpacingColln[0];
                var foreRow = AftForeFrameSpacingColln[1];

                AddAFtForeFrameSpacing(aftRow, frametablestart, bhdframetablestart);
                AddAFtForeFrameSpacing(foreRow, bhdframetableend, frametableend);
            }

            if (bulkHeadFrameSpacingColln.Count == 2)
            {
                var aftRow = bulkHeadFrameSpacingColln[0];
                var foreRow = bulkHeadFrameSpacingColln[1];
                AddAFtForeFrameSpacing(aftRow, frametablestart, bhdframetablestart);
                AddAFtForeFrameSpacing(foreRow, bhdframetableend, frametableend);
            }
        }
        /// <summary>
        /// The start and end frames are each overwritten when the web length is null or 0, or when
        /// that frame has no value. In that case the frame is marked Manual and the web length is
        /// reset to 0. A row whose start and end frames are both Manual is then always refreshed
        /// with the current bounds. A row with a nonzero web length, both frames set and any frame
        /// that is not Manual keeps its values.
        /// </summary>
        private void AddAFtForeFrameSpacing(WebFrameSpacing _fsgroup, int? _startframe, int? _endframe)
        {
            if (_fsgroup.WebLength.Value == null || _fsgroup.WebLength.Value == 0 || _fsgroup.StartFrame.Value == null)
            {
                _fsgroup.StartFrame.Nvalue = _startframe;
                _fsgroup.StartFrame.InputType = EnumInputType.Manual;
                _fsgroup.WebLength.Value = 0;
            }

            if (_fsgroup.WebLength.Value == null || _fsgroup.WebLength.Value == 0 || _fsgroup.EndFrame.Value == null)
            {
                _fsgroup.EndFrame.Nvalue = _endframe;
                _fsgroup.EndFrame.InputType = EnumInputType.Manual;
                _fsgroup.WebLength.Value = 0;
            }

            if (_fsgroup.WebLength.Value != null &&
                _fsgroup.StartFrame.InputType == EnumInputType.Manual && _fsgroup.EndFrame.InputType == EnumInputType.Manual)
            {
                _fsgroup.StartFrame.Nvalue = _startframe;
                _fsgroup.StartFrame.InputType = EnumInputType.Manual;
                _fsgroup.EndFrame.Nvalue = _endframe;
                _fsgroup.EndFrame.InputType = EnumInputType.Manual;
            }
        }
        /// <summary>
        /// Returns the first and the last frame numbers of the frame table.
        /// </summary>
        public void GetFTValues(out int? _frametablestart, out int? _frametableend)
        {
            // Both outputs stay null unless at least one spacing has an end frame. The start is
            // the first spacing's StartFrame, whether or not that spacing has an end frame, and
            // the end is the EndFrame of the last spacing that has one. For example, spacings
            // 1–10, 10–25 and 25–(none) give 1 and 25.
            _frametablestart = null;
            _frametableend = null;
            var ft = m_FrameTableModel.FrameSpacings.Where(p => p.EndFrame.Value != null).ToList();
            if (ft != null && ft.Count != 0)
            {
                if (m_FrameTableModel.FrameSpacings != null && m_FrameTableModel.FrameSpacings.Count > 0)
                {
                    _frametablestart = m_FrameTableModel.FrameSpacings[0].StartFrame.Value;
                    _frametableend = ft.Last().EndFrame.Value;
                }
            }
        }
        /// <summary>
        /// Returns the first and the last frame numbers of the bulkhead table.
        /// </summary>
        public void GetBHDValues(out int? _bhdframetablestart, out int? _bhdframetableend)
        {
            // Both outputs start as null and keep that value when the bulkhead list for the
            // current frame type is missing or empty.
            _bhdframetablestart = null;
            _bhdframetableend = null;
            bool isFound = false;
            bool isForeFound = false;
            if (m_bulkHeadTableModel.GirderData != null && m_bulkHeadTableModel.GirderData.BulkHead != null &&
                m_bulkHeadTableModel.GirderData.BulkHead.Bulkheads != null && m_bulkHeadTableModel.GirderData.BulkHead.Bulkheads.Count > 0)
            {
                isFound = true;
            }
            // Despite its name, isForeFound records whether the AftBulkHead list has entries.
            if (m_bulkHeadTableModel.AftBulkHead.Bulkheads != null && m_bulkHeadTableModel.AftBulkHead.Bulkheads.Count > 0)
            {
                isForeFound = true;
            }
            // The Girder frame type reads only the girder bulkhead list, and every other frame
            // type reads only the AftBulkHead list. If the frame type is Girder and there are no
            // girder bulkheads, the outputs stay null even when the aft list has entries.
            if (m_bulkHeadTableModel.FrameData.FrameType == BHDFrameType.Girder)
            {
                if (isFound)
                {
                    var bhd = m_bulkHeadTableModel.GirderData.BulkHead.Bulkheads;
                    var ct = bhd.Count - 1;
                    // The range runs from the first to the last bulkhead in list order. With
                    // bulkheads at 30, 45 and 60 it gives 30 and 60, and a single bulkhead gives
                    // the same frame for both start and end.
                    var starference = bhd[0].FrameNoToUse.Value;
                    var end = bhd[ct].FrameNoToUse.Value;
                    _bhdframetablestart = starference;
                    _bhdframetableend = end;
                }
            }
            else
            if (isForeFound)
            {
                var bhdAft = m_bulkHeadTableModel.AftBulkHead.Bulkheads;
                var  ct = bhdAft.Count - 1;
                _bhdframetablestart = bhdAft[0].FrameNoToUse.Value;
                _bhdframetableend = bhdAft[ct].FrameNoToUse.Value;

            }
        }
        /// <summary>
        /// The method does nothing when the collection is null or already holds rows. Otherwise it
        /// adds one Web-type row with a frame spacing of 0 and an Automatic start frame.
        /// </summary>
        private void AddDefaultEntity(ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection)
        {
            if (FrameSpacingCollection != null)
            {
                if (FrameSpacingCollection.Count == 0)
                {
                    var fs1 = new WebFrameSpacing();
                    fs1.WebFrameTable = m_webFrameTableModel;
                    FrameSpacingCollection.Add(fs1);
                    fs1.FrameSpacing.Value = 0;
                    fs1.StartFrame.InputType = EnumInputType.Automatic;
                    fs1.FrameType.Value = FrameType.Web;

                }
            }
        }
        /// <summary>
        /// The ship type name is compared ordinally with the Tanker and PaxRoRo names, and each of
        /// those cases returns early. Any other ship type gets the default set, in which only
        /// DoubleBottom, ContainerVisible and IsDataGridVisible are "Visible".
        /// </summary>
        private void LoadFrameBasedonShipType()
        {
            string shipType = Project.ProjectModel.ShipType.ToString();
            if (string.CompareOrdinal(shipType, ShipType.Tanker.ToString()) == 0)
            {
                DoubleBottom = IsDoubleBottom = ContainerVisible = IsBulkHead = IsDataGridVisible = "Visible";
                IsTankerVisibdle = IsGirderLWTUpToFrVisible = IsBulkHeadDataGridVisible = IsGirderLWTFwdOfAPVisible = "Collapsed";
                return;
            }
            if (string.CompareOrdinal(shipType, ShipType.PaxRoRo.ToString()) == 0)
            {
                IsDoubleBottom = IsTankerVisibdle = IsGirderLWTUpToFrVisible = "Collapsed";
                DoubleBottom = ContainerVisible = IsBulkHead = IsBulkHeadDataGridVisible = IsDataGridVisible = IsGirderLWTFwdOfAPVisible = "Visible";
                return;
            }
            else
            {
                DoubleBottom = ContainerVisible = IsDataGridVisible = "Visible";
                IsDoubleBottom = IsTankerVisibdle = IsBulkHead = IsBulkHeadDataGridVisible = IsGirderLWTFwdOfAPVisible = IsGirderLWTUpToFrVisible = "Collapsed";
            }
        }

        /// <summary>
        /// The method always returns false, whatever collection and frame type are passed in.
        /// </summary>
        public bool ValidateData<T>(ObservableCollectionExtention<WebFrameSpacing> FrameSpacingCollection, FrameType FrameType)
        {
            bool isValidationFailed = false;

            return isValidationFailed;
        }



        /// <summary>
        /// If the deletion leaves the floor collection empty, a blank row linked to the web frame
        /// table model is added, so this handler never leaves the collection with zero rows.
        /// </summary>
        private void ExecuteDeletedFloor(object p_objParam)
        {
            CsrsRowDeletingEventArgs deletedRow = p_objParam as CsrsRowDeletingEventArgs;
            WebFrameSpacing currentItem = deletedRow.Row as WebFrameSpacing;
            if (FloorFrameSpacingColln.Count == 0)
            {
                var fs1 = new WebFrameSpacing();
                fs1.WebFrameTable = m_webFrameTableModel;
                FloorFrameSpacingColln.Add(fs1);
            }

        }

        /// <summary>
        /// This is the hopper counterpart of the floor handler: it adds a blank row to
        /// FrameSpacingColln when the deletion leaves it empty.
        /// </summary>
        private void ExecuteDeletedHopper(object p_objParam)
        {
            CsrsRowDeletingEventArgs deletedRow = p_objParam as CsrsRowDeletingEventArgs;
            WebFrameSpacing currentItem = deletedRow.Row as WebFrameSpacing;
            if (FrameSpacingColln.Count == 0)
            {
                var fs1 = new WebFrameSpacing();
                fs1.WebFrameTable = m_webFrameTableModel;
                FrameSpacingColln.Add(fs1);
            }
        }
    }
}
