/*
 * Validates the plate and corrosion inputs for a stiffener and draws its profile on the work area
 * canvas. PlateAndCorrosionInputs clears the canvas and appends a default row to StiffenerOutput.
 * ExecuteCalc reads the first row of StiffenerOutput and checks it against the profile of the last
 * entry in Stiffeners and the portions of SelectedStiffenersTab. If the checks pass, it redraws
 * the profile and refreshes the Z-axis view. RenderStiffenerGraphics reads the first row of
 * StiffenerDataGridOutput and passes the plate and web corrosion to the project grid view,
 * choosing the arguments by m_sender and SelectedRMPeriod.
 */
#region USING

using Infragistics.Controls.Grids;
using Infragistics.Controls.Menus;
using Infragistics.Windows.DataPresenter;
using Infragistics.Windows.DataPresenter.Events;
using Infragistics.Windows.Editors;
using Microsoft.Practices.Prism.Commands;
using System.Collections.Generic;
using System.Windows;
using Csrs.BasicDataModule.Views;
using Csrs.StiffenerLibrary;
using Microsoft.Practices.Prism;
using Csrs.Stage2.Common;
using Csrs.DataModelEntities;
using Infragistics.Windows.Controls;
using Microsoft.Practices.ServiceLocation;
using System.Linq;
using Csrs.Common.CommonEntities;
using StiffenerProfileType = Csrs.Common.CommonEntities.Enumeration.StiffenerProfileType;
using System.ComponentModel;
using Infragistics.Windows.Ribbon;
using Csrs.DataModel.Entities;
using Csrs.Common.Base;
using Csrs.Common.Constants;

#endregion

namespace Csrs.BasicDataModule.ViewModels
{
    public partial class StiffenersViewModel : BaseViewModel, INotifyPropertyChanged
    {
        #region Functional Methods

        /// <summary>
        /// Each drawing branch returns straight after the call, so at most one draw happens per
        /// call.
        /// </summary>
        private void RenderStiffenerGraphics(StiffenersModel m_SelectedStiffener, double[] _rootpoint, double _rotationangle, Dictionary<string, object> m_dictionary = null)
        {
            double _Width = StiffenerDataGridOutput[0].Width.Value;
            double _PlateThickness = StiffenerDataGridOutput[0].PlateThickness.Value;
            double _Plateangle = StiffenerDataGridOutput[0].PlateAngle.Value;
            double _FlangeCorrosion = StiffenerDataGridOutput[0].FlangeCorrosion.Value;
            double _WebCorrosion = StiffenerDataGridOutput[0].WebCorrosion.Value;
            double _PlateCorrosion = StiffenerDataGridOutput[0].PlateCorrosion.Value;

            // A "Project" sender draws only when the period is "Actual"; with any other period it
            // matches no branch and nothing is drawn. Any sender other than "Project", "Master" or
            // "UsrDefined" also draws nothing.
            if (SelectedRMPeriod == "Actual" && m_sender == "Project")
            {
                if (ProjectOuterGridView != null)
                {
                    ProjectOuterGridView.DrawStiffenerOnProjectGridView(InternalApplication.Work_Area_Canvas, m_SelectedStiffener.StiffenerProfile.Value, _PlateCorrosion, _WebCorrosion, true, _rootpoint, _rotationangle, m_dictionary);
                    return;
                }
            }
            else if (m_sender == "Master")
            {
                // Both flags are set before the null check, so they change even when
                // ProjectOuterGridView is null and nothing is drawn.
                ActualOuterGridView = true;
                MasterOuterGridView = true;
                if (ProjectOuterGridView != null)
                {
                    // Master differs from the other branches only in passing false for the boolean
                    // argument.
                    ProjectOuterGridView.DrawStiffenerOnProjectGridView(InternalApplication.Work_Area_Canvas, m_SelectedStiffener.StiffenerProfile.Value, _PlateCorrosion, _WebCorrosion, false, _rootpoint, _rotationangle, m_dictionary);
                    return;
                }
            }
            else if (m_sender == "UsrDefined")
            {
                if (ProjectOuterGridView != null)
                {
                    // A user-defined stiffener takes its profile from SelectedProfileType instead
                    // of the selected stiffener's StiffenerProfile.
                    ProjectOuterGridView.DrawStiffenerOnProjectGridView(InternalApplication.Work_Area_Canvas, SelectedProfileType, _PlateCorrosion, _WebCorrosion, true, _rootpoint, _rotationangle, m_dictionary);
                    return;
                }
            }
        }

        /// <summary>
        /// Each call appends a row, while ExecuteCalc reads only index zero. A row added after
        /// earlier ones is therefore not the one that is validated.
        /// </summary>
        private void PlateAndCorrosionInputs()
        {
            InternalApplication.ClearCanvas();
            PlateAndCorrosionVisible = false;
            // The defaults are zero width, thickness and corrosion with a 90 degree plate angle.
            // These values pass every check in ExecuteCalc.
            StiffenerOutput NewRow = new StiffenerOutput();
            NewRow.Width = 0;
            NewRow.PlateThickness = 0;
            // TotalPontoon holds the thickness as text, which is "0" at this point.
            NewRow.TotalPontoon = NewRow.PlateThickness.ToString();
            NewRow.PlateAngle = 90;
            NewRow.FlangeCorrosion = 0;
            NewRow.WebCorrosion = 0;
            NewRow.PlateCorrosion = 0;
            StiffenerOutput.Add(NewRow);
            InternalApplication.DrawGridViewBorderLine(0, 0);
        }

        private void ExecuteCalc()
        {
            // Last throws if Stiffeners is empty, so at least one stiffener must exist before this
            // runs.
            StiffenersModel NewRow = (StiffenersModel)Stiffeners.Last();
            double _Width = StiffenerOutput[0].Width.Value;
            double _PlateThickness = StiffenerOutput[0].PlateThickness.Value;
            double _Plateangle = StiffenerOutput[0].PlateAngle.Value;
            double _FlangeCorrosion = StiffenerOutput[0].FlangeCorrosion.Value;
            double _WebCorrosion = StiffenerOutput[0].WebCorrosion.Value;
            double _PlateCorrosion = StiffenerOutput[0].PlateCorrosion.Value;
            // The border is redrawn before validation, so it reflects the entered width and
            // thickness even when a later check rejects the input.
            InternalApplication.DrawGridViewBorderLine(_Width, _PlateThickness);
            // The checks run in order, and the first failure sets a warning key, resets only the
            // offending field and returns. That return skips the profile redraw and the Z-axis
            // update, so an angle of 400 becomes 90 and nothing else runs.
            if ((StiffenerOutput[0].PlateAngle > 360) || (StiffenerOutput[0].PlateAngle < 0))
            {
                this.WarningMessage = "Corrosion";
                StiffenerOutput[0].PlateAngle = 90;
                return;
            }
            else if ((StiffenerOutput[0].FlangeCorrosion > 0) || (StiffenerOutput[0].WebCorrosion > 0) || (StiffenerOutput[0].PlateCorrosion > 0))
            {
                if (StiffenerOutput[0].PlateCorrosion > 0)
                {
                    // Plate corrosion is refused when width or thickness is still zero.
                    if ((StiffenerOutput[0].Width == 0) || (StiffenerOutput[0].PlateThickness == 0))
                    {
                        this.WarningMessage = "PlateCorrosion";
                        StiffenerOutput[0].PlateCorrosion = 0;
                        return;
                    }
                }
                if (NewRow.StiffenerProfile.Value != StiffenerProfileType.FLAT)
                {
                    if (NewRow.StiffenerProfile.Value != StiffenerProfileType.FSection)
                    {
                        // For profiles other than FLAT and FSection, flange corrosion must stay
                        // below PortionOne.
                        if (StiffenerOutput[0].FlangeCorrosion >= SelectedStiffenersTab.PortionOne.Value)
                        {
                            this.WarningMessage = "Flange";
                            StiffenerOutput[0].FlangeCorrosion = 0;
                            return;
                        }
                    }
                    if (NewRow.StiffenerProfile.Value == StiffenerProfileType.FSection)
                    {
                        // For FSection the flange limit is twice PortionTwo. With PortionTwo at 6,
                        // a value of 11.9 passes and 12 is reset to 0.
                        if (StiffenerOutput[0].FlangeCorrosion >= (2 * SelectedStiffenersTab.PortionTwo.Value))
                        {
                            this.WarningMessage = "Flange";
                            StiffenerOutput[0].FlangeCorrosion = 0;
                            return;
                        }
                    }
                }
                if (NewRow.StiffenerProfile.Value == StiffenerProfileType.FLAT)
                {
                    // FLAT profiles get no flange corrosion, so any positive value is rejected.
                    if (StiffenerOutput[0].FlangeCorrosion > 0)
                    {
                        this.WarningMessage = "FlangeFLAT";
                        StiffenerOutput[0].FlangeCorrosion = 0;
                        return;
                    }

                }
                // Web corrosion must stay below PortionThree.
                if (StiffenerOutput[0].WebCorrosion >= SelectedStiffenersTab.PortionThree.Value)
                {
                    this.WarningMessage = "WebCorrosion";
                    StiffenerOutput[0].WebCorrosion = 0;
                    return;
                }
                else if ((StiffenerOutput[0].PlateCorrosion > 0) && (StiffenerOutput[0].PlateCorrosion >= StiffenerOutput[0].PlateThickness))
                {
                    this.WarningMessage = "PlateThickness";
                    StiffenerOutput[0].PlateCorrosion = 0;
                    return;
                }
            }
            // Each profile chooses its drawing routine. FLAT passes zero for the flange, while
            // AngleBar and Bulb clear the canvas and call dedicated routines that get no corrosion
            // arguments here.
            if (NewRow.StiffenerProfile.Value == StiffenerProfileType.FLAT)
            {
                InternalApplication.SheerBrdtThk(_WebCorrosion, 0, _PlateCorrosion);
            }
            else if (NewRow.StiffenerProfile.Value == StiffenerProfileType.AngleBar)
            {
                InternalApplication.ClearCanvas();
                SAngleBarlot();
            }
            else if (NewRow.StiffenerProfile.Value == StiffenerProfileType.Bulb)
            {
                InternalApplication.ClearCanvas();
                SBulbPlate();
            }
            else
            {
                InternalApplication.SheerBrdtThk(_WebCorrosion, _FlangeCorrosion, _PlateCorrosion);
            }
            // This is reached only when every check passes.
            this.ExecuteUpdateValuesOnZAxisView();
        }
        #endregion

    }
}
