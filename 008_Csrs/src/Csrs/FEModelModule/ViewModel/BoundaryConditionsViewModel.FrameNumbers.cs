/*
 * Keeps the aft and forward boundary constraints in step with a chosen frame number. For either
 * end, a public entry checks that a frame number is set and sends a pipe-delimited set command
 * over the socket service. It then looks the frame up in FrameProperties, copies the distance and
 * derived section values into that end's constraint, and reloads the grid. The reset helpers
 * instead pick the first or last model frame that is also a web frame, fill the constraint the
 * same way, pair it with the opposite end's frame and raise a change notification.
 */
using System;
using System.Linq;
using System.Text;
using Infragistics.Windows.DataPresenter;
using Csrs.DataModel.Entities;
using System.Runtime.InteropServices;
using System.Linq.Expressions;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.Common;
using System.Windows;

namespace Csrs.FEModelModule.ViewModel
{
    public partial class BoundaryConditionsViewModel : Csrs.Common.Base.BaseViewModel
    {

        public void GetAftFrameNumberData()
        {
            if (BoundaryConditionsDataModel.AftConstraints.FrameNumber.Nvalue.HasValue)
            {
                if (this.HasPermission)
                {
                    this.LockPermission();
                }

                // The command goes out before the lookup, so it is sent even when FrameProperties
                // has no row for the frame.
                this.SetAftFrameNumber();

                this.GetFramePropertiesData(BoundaryConditionsDataModel.AftConstraints, false);
            }
        }

        /// <summary>
        /// bc is the constraint to fill, and Isfwd says whether a missing row should also clear the
        /// forward pairing. Callers reach this only after checking that the frame number has a
        /// value.
        /// </summary>
        private void GetFramePropertiesData(BoundaryConstraints bc, bool Isfwd)
        {
            int frmNumber = bc.FrameNumber.Value;
            // FirstOrDefault keeps the first row if frame numbers repeat, and gives null when none
            // match.
            var aftBCRowData =
                           FrameProperties.Where(fp => fp.FrameNumber == frmNumber).FirstOrDefault();

            if (aftBCRowData != null)
            {
                bc.DistanceFromAP.Value = aftBCRowData.FrameDistance;
                bc.NeutralAxisHeight.Nvalue = aftBCRowData.FWEBTHICK;
                // A web height of 500 gives 500 × 0.04 = 20, and a flange width of 800 gives 800 ×
                // 0.0125 = 10; FWEBTHICK is copied unchanged.
                bc.ShearArea.Value = aftBCRowData.FWEBHT * 0.04;
                bc.MomentOfInertia.Value = aftBCRowData.FFLANGEWIDTH * 0.0125;
            }
            else
            {
                // Only the forward side drops its pairing on a miss, so an aft miss keeps its
                // existing pairing.
                if (Isfwd)
                {
                    BoundaryConditionsDataModel.ForeConstraints.PairedFrameNumber.Nvalue = 0;
                    bc.PairedFrameNumber.Nvalue = 0;
                }
                bc.DistanceFromAP.Value = 0d;
                bc.NeutralAxisHeight.Nvalue = null;
                bc.ShearArea.Value = 0d;
                bc.MomentOfInertia.Value = 0d;
            }
            // Runs on both paths, so the grid shows whichever values were just written.
            this.LoadDataGrid();
        }

        private void ResetLoadTheInitialAFTValues(BoundaryConstraints bc)
        {
            var newWebFrames = ModelWebFrames;
            int fwdfrmValue = 0;
            // First throws InvalidOperationException when no model frame is a web frame. With
            // frames 10, 20, 30 and web frames 20, 30 it picks 20.
            var aftFrmNo = ModelFrameNumbers.First(i => newWebFrames.Contains(i));

            var aftfmDefltData =
                    FrameProperties.Where(fp => fp.FrameNumber == aftFrmNo).FirstOrDefault();

            if (aftfmDefltData != null)
            {
                BoundaryConditionsDataModel.AftConstraints.PairedFrameNumber.Nvalue = this.FwdFrameNumber;
                fwdfrmValue=this.FwdFrameNumber;

                bc.DistanceFromAP.Value = aftfmDefltData.FrameDistance;
                bc.NeutralAxisHeight.Nvalue = aftfmDefltData.FWEBTHICK;
                bc.ShearArea.Value = aftfmDefltData.FWEBHT * 0.04;
                bc.MomentOfInertia.Value = aftfmDefltData.FFLANGEWIDTH * 0.0125;

                // The frame number is written on both branches, so the aft end moves even when the
                // frame has no property row.
                BoundaryConditionsDataModel.AftConstraints.FrameNumber.Value = aftFrmNo;
            }
            else
            {
                bc.DistanceFromAP.Value = 0d;
                bc.NeutralAxisHeight.Nvalue = null;
                fwdfrmValue = this.FwdFrameNumber;
                bc.ShearArea.Value = 0d;
                bc.MomentOfInertia.Value = 0d;

                BoundaryConditionsDataModel.AftConstraints.FrameNumber.Value = aftFrmNo;

                BoundaryConditionsDataModel.AftConstraints.PairedFrameNumber.Nvalue = this.FwdFrameNumber;
            }
            // Sends the aft frame, its forward pairing and the section values, which are zeroed
            // when no row was found.
            this.NotifyAftFrameChanged(new FrameBoundaryChange(aftFrmNo, fwdfrmValue, bc.NeutralAxisHeight.Value, bc.ShearArea.Value, bc.MomentOfInertia.Value));
        }

        private void ResetLoadTheInitialFWDValues(BoundaryConstraints bc)
        {
            var newWebFrames = ModelWebFrames;
            // Last picks the final match, so the same frames give 30 here; it also throws when
            // nothing matches.
            var AFWDFrmNo = ModelFrameNumbers.Last(i => newWebFrames.Contains(i));
            var AFTFrmValue = this.AftFrameNumber;
            var Fwdfmdefltdata =
                    FrameProperties.Where(fp => fp.FrameNumber == AFWDFrmNo).FirstOrDefault();
              if (Fwdfmdefltdata != null)
          {
                BoundaryConditionsDataModel.ForeConstraints.PairedFrameNumber.Nvalue = this.AftFrameNumber;

                bc.DistanceFromAP.Value = Fwdfmdefltdata.FrameDistance;
                bc.NeutralAxisHeight.Nvalue = Fwdfmdefltdata.FWEBTHICK;
                bc.ShearArea.Value = Fwdfmdefltdata.FWEBHT * 0.04;
                bc.MomentOfInertia.Value = Fwdfmdefltdata.FFLANGEWIDTH * 0.0125;

                BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Value = AFWDFrmNo;
            }
            else
            {
                bc.DistanceFromAP.Value = 0d;
                AFTFrmValue = this.AftFrameNumber;
                BoundaryConditionsDataModel.ForeConstraints.PairedFrameNumber.Nvalue = this.AftFrameNumber;
                bc.NeutralAxisHeight.Nvalue = null;
                bc.ShearArea.Value = 0d;
                bc.MomentOfInertia.Value = 0d;

                BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Value = AFWDFrmNo;
            }
            this.NotifyFwdFrameChanged(new FrameBoundaryChange(AFWDFrmNo, AFTFrmValue, bc.NeutralAxisHeight.Value, bc.ShearArea.Value, bc.MomentOfInertia.Value));
        }

        private void SetAftFrameNumber()
        {
            StringBuilder sqlCommandText = new StringBuilder();
            sqlCommandText.Append("csrs_global_constraints.set_aft_frame|");
            // Builds the operation name and the frame number, each followed by a pipe, such as
            // csrs_global_constraints.set_aft_frame|25| for frame 25.
            sqlCommandText.Append(BoundaryConditionsDataModel.AftConstraints.FrameNumber.Nvalue.ToString() + "|");

            m_socketService.SendCommand(sqlCommandText.ToString());
        }

        private void SetFwdFrameNumber()
        {
            StringBuilder sqlCommandText = new StringBuilder();
            sqlCommandText.Append("csrs_global_constraints.set_fwd_frame|");
            sqlCommandText.Append(BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Nvalue.ToString() + "|");

            m_socketService.SendCommand(sqlCommandText.ToString());
        }

        public void GetFwdFrameNumberData()
        {
            if (BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Nvalue.HasValue)
            {
                if (!this.HasPermission)
                {
                    this.LockPermission();
                }

                this.SetFwdFrameNumber();

                // Passing true lets a missing row clear the forward pairing.
                this.GetFramePropertiesData(BoundaryConditionsDataModel.ForeConstraints, true);
            }
        }
    }
}
