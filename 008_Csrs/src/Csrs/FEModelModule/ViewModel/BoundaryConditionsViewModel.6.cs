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
    public class BoundaryConditionsViewModel : Csrs.Common.Base.BaseViewModel
    {
        private ISocketServices m_socketService;

        public void GetAftFrameNumberData()
        {
            if (this.model.AftBoundaryConstraints.FrameNumber.NullableValue.HasValue)
            {
                // The permission is locked only when HasPermission is already true. The forward
                // version locks when it is false.
                if (this.HasPermission)
                {
                    this.LockPermission();
                }

                // The frame number is sent to the module before the grid values are refreshed from
                // the cache.
                this.SetAftFrameNumber();

                this.GetFramePropertiesData(this.model.AftBoundaryConstraints, false);
            }
        }

        private void GetFramePropertiesData(BoundaryConstraints bc, bool Isfwd)
        {
            // Callers reach this only when FrameNumber has a value, so reading Value here relies
            // on that check having been made first.
            int frmNumber = bc.FrameNumber.Value;
            var aftBCRowData =
                           FEModelCache.FrameProperties.Where(fp => fp.FrameNumber.Value == frmNumber).FirstOrDefault();

            if (aftBCRowData != null)
            {
                bc.FrameProperties.Value = aftBCRowData.FrameProperties.Value;
                bc.XSecArea.NullableValue = aftBCRowData.FramesLongMemberSecArea.Value;
                // Stored value is the cached plate exponent times 0.04, e.g. a cached 25 becomes
                // 1.0. The same 0.04 factor is used in both reset paths, so all three places must
                // change together.
                bc.PlateExponent.Value = aftBCRowData.PlateExponent.Value * 0.04;
                // Stored value is the cached load factor times 0.0125, e.g. a cached 80 becomes
                // 1.0. This factor is repeated in both reset paths as well.
                bc.EnvBoardLoadFactor.Value = aftBCRowData.EnvBoardLoadFactor.Value * 0.0125;
            }
            else
            {
                // With no cached properties, a forward frame also has its paired frame number
                // cleared to zero, both on the model's forward constraints and on the passed
                // constraints. An aft frame keeps its pairing.
                if (Isfwd)
                {
                    this.model.FwdBoundaryConstraints.PairedFrameNumber.NullableValue = 0;
                    bc.PairedFrameNumber.NullableValue = 0;
                }
                bc.FrameProperties.Value = 0d;
                // XSecArea is set to null rather than zero, so "no section area" stays distinct
                // from an area of zero.
                bc.XSecArea.NullableValue = null;
                bc.PlateExponent.Value = 0d;
                bc.EnvBoardLoadFactor.Value = 0d;
            }
            this.LoadDataGrid();
        }

        private void ResetLoadTheInitialAFTValues(BoundaryConstraints bc)
        {
            var newWebFrames = FEModelCache.DataModel.WebFrameLocations.GetByFrameType(FrameType.Web).Select(f => f.FrameNumber.Value);
            int fwdfrmValue = 0;
            // The default aft frame is the first listed frame that is also a web frame. First
            // throws if no listed frame is a web frame.
            var aftFrmNo = FEModelCache.Frames.FrameNumbers.First(i => newWebFrames.Contains(i));

            var aftfmDefltData =
                    FEModelCache.FrameProperties.Where(fp => fp.FrameNumber.Value == aftFrmNo).FirstOrDefault();

            if (aftfmDefltData != null)
            {
                // The pairing falls back to zero when no forward frame is chosen, the same as in
                // the else branch below.
                this.model.AftBoundaryConstraints.PairedFrameNumber.NullableValue = this.FwdFrameNumber != null ? this.FwdFrameNumber.Value : 0;
                fwdfrmValue=this.FwdFrameNumber!=null?this.FwdFrameNumber.Value:0;

                bc.FrameProperties.Value = aftfmDefltData.FrameProperties.Value;
                bc.XSecArea.NullableValue = aftfmDefltData.FramesLongMemberSecArea.Value;
                bc.PlateExponent.Value = aftfmDefltData.PlateExponent.Value * 0.04;
                bc.EnvBoardLoadFactor.Value = aftfmDefltData.EnvBoardLoadFactor.Value * 0.0125;

                this.model.AftBoundaryConstraints.FrameNumber.Value = aftFrmNo;
            }
            else
            {
                bc.FrameProperties.Value = 0d;
                bc.XSecArea.NullableValue = null;
                fwdfrmValue = this.FwdFrameNumber != null ? this.FwdFrameNumber.Value : 0;
                bc.PlateExponent.Value = 0d;
                bc.EnvBoardLoadFactor.Value = 0d;

                this.model.AftBoundaryConstraints.FrameNumber.Value = aftFrmNo;

                this.model.AftBoundaryConstraints.PairedFrameNumber.NullableValue = this.FwdFrameNumber != null ? this.FwdFrameNumber.Value : 0;
            }
            // The notification reads XSecArea.Value, which can be null when the frame had no
            // cached properties.
            this.NotifyAftFrameChanged(new FrameBoundaryChange(aftFrmNo, fwdfrmValue, bc.XSecArea.Value, bc.PlateExponent.Value, bc.EnvBoardLoadFactor.Value));
        }

        private void ResetLoadTheInitialFWDValues(BoundaryConstraints bc)
        {
            var newWebFrames = FEModelCache.DataModel.WebFrameLocations.GetByFrameType(FrameType.Web).Select(f => f.FrameNumber.Value);
            // The default forward frame is the last listed frame that is a web frame, which
            // mirrors the aft reset. Last throws if none match.
            var AFWDFrmNo = FEModelCache.Frames.FrameNumbers.Last(i => newWebFrames.Contains(i));
            var AFTFrmValue = this.AftFrameNumber != null ? this.AftFrameNumber.Value : 0;
            var Fwdfmdefltdata =
                    FEModelCache.FrameProperties.Where(fp => fp.FrameNumber.Value == AFWDFrmNo).FirstOrDefault();
              if (Fwdfmdefltdata != null)
          {
                this.model.FwdBoundaryConstraints.PairedFrameNumber.NullableValue = this.AftFrameNumber != null ? this.AftFrameNumber.Value : 0;

                bc.FrameProperties.Value = Fwdfmdefltdata.FrameProperties.Value;
                bc.XSecArea.NullableValue = Fwdfmdefltdata.FramesLongMemberSecArea.Value;
                bc.PlateExponent.Value = Fwdfmdefltdata.PlateExponent.Value * 0.04;
                bc.EnvBoardLoadFactor.Value = Fwdfmdefltdata.EnvBoardLoadFactor.Value * 0.0125;

                this.model.FwdBoundaryConstraints.FrameNumber.Value = AFWDFrmNo;
            }
            else
            {
                bc.FrameProperties.Value = 0d;
                AFTFrmValue = this.AftFrameNumber != null ? this.AftFrameNumber.Value : 0;
                this.model.FwdBoundaryConstraints.PairedFrameNumber.NullableValue = this.AftFrameNumber != null ? this.AftFrameNumber.Value : 0;
                bc.XSecArea.NullableValue = null;
                bc.PlateExponent.Value = 0d;
                bc.EnvBoardLoadFactor.Value = 0d;

                this.model.FwdBoundaryConstraints.FrameNumber.Value = AFWDFrmNo;
            }
            this.NotifyFwdFrameChanged(new FrameBoundaryChange(AFWDFrmNo, AFTFrmValue, bc.XSecArea.Value, bc.PlateExponent.Value, bc.EnvBoardLoadFactor.Value));
        }

        private void SetAftFrameNumber()
        {
            StringBuilder sqlCommandText = new StringBuilder();
            sqlCommandText.Append("csrs_global_constraints.set_aft_frame|");
            // The message is the command name and the frame number, each followed by "|". A null
            // frame number gives an empty field.
            sqlCommandText.Append(this.model.AftBoundaryConstraints.FrameNumber.NullableValue.ToString() + "|");

            // The result of sending the message is discarded, so a failed send is not reported
            // here.
            _ = SocketWrapperCmds.MessageToModule(m_socketService, sqlCommandText.ToString());
        }

        private void SetFwdFrameNumber()
        {
            StringBuilder sqlCommandText = new StringBuilder();
            sqlCommandText.Append("csrs_global_constraints.set_fwd_frame|");
            sqlCommandText.Append(this.model.FwdBoundaryConstraints.FrameNumber.NullableValue.ToString() + "|");

            _ = SocketWrapperCmds.MessageToModule(m_socketService,sqlCommandText.ToString());
        }

        public void GetFwdFrameNumberData()
        {
            if (this.model.FwdBoundaryConstraints.FrameNumber.NullableValue.HasValue)
            {
                // The check is the reverse of the aft version: the lock is taken only when
                // HasPermission is false.
                if (!this.HasPermission)
                {
                    this.LockPermission();
                }

                this.SetFwdFrameNumber();

                this.GetFramePropertiesData(this.model.FwdBoundaryConstraints, true);
            }
        }
    }
}
