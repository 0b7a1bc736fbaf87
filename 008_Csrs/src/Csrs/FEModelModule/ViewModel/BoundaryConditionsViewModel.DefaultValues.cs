/*
 * Fills in the default fore and aft boundary constraints of a finite element model by taking the
 * model's end web frames and the properties of those frames. It tells the user through the dialog
 * service when an end has no web frame or when a nearer web frame was used. It then marks each
 * constraint value as default or overridden by comparing it with a saved reset state. It also
 * builds the Nastran file name and path from the model folder and case data. On navigation it runs
 * the setup steps in a fixed order.
 */
namespace Csrs.FEModelModule.ViewModel
{
    using Csrs.Common;
    using Csrs.Common.Base;
    using Csrs.Common.CommonEntities;
    using Csrs.Common.CommonEntities.Enumeration;
    using Csrs.DataModel.Entities;
    using Csrs.Interfaces;
    using Microsoft.Practices.Prism.Regions;
    using Microsoft.Practices.Unity;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows;

    public partial class BoundaryConditionsViewModel : BaseViewModel
    {
        /// <summary>
        /// Gets default boundary condition values
        /// </summary>
        /// <param name="boundaryConditionsDataModel"></param>
        private void GetDefaultBoundaryConditionValues(BoundaryConditionsDataModel boundaryConditionsDataModel)
        {
            // The passed model replaces the current one, so every later assignment in this method
            // writes into it.
            this.BoundaryConditionsDataModel = boundaryConditionsDataModel;

            //Get new web frames.
            IEnumerable<int> newWebFrames = ModelWebFrames;

            //these are the minimum and maximum web frames in the model.
            IEnumerable<int> allWebFrames = AllWebFrames;

            //First frame of the active model that is a web frame.
            int aftCsrWebFrame = ModelFrameNumbers.First(x => newWebFrames.Contains(x));
            // The LINQ First call throws InvalidOperationException when no model frame is in
            // ModelWebFrames, so the model must hold at least one web frame.
            FramePropertyDataModel aftWeb = null;
            bool isAftWebFound = false;
            // The aft end counts as found only when the first model web frame is at or below the
            // lowest overall web frame: with all web frames {10, 20} and model web frames 10, 15
            // and 20, frame 10 passes.
            if (aftCsrWebFrame <= allWebFrames.Min())
            {
                isAftWebFound = true;
                BoundaryConditionsDataModel.AftConstraints.FrameNumber.Value = aftCsrWebFrame;
                // The aft properties come from FrameProperties, while the forward ones come from
                // FrameProperties.
                aftWeb = FrameProperties.Where(x => x.FrameNumber == BoundaryConditionsDataModel.AftConstraints.FrameNumber)?.FirstOrDefault();
            }

            // A frame that passed the bound check but has no FrameProperties entry falls to the
            // else branch, yet isAftWebFound stays true.
            if (aftWeb != null)
            {
                BoundaryConditionsDataModel.AftConstraints.NodeId.Value = DefaultAftNodeId;
                // Aft uses a single vertical constraint and forward uses multiple; only one end is
                // rotation-fixed, and which end depends on IsForeMost.
                BoundaryConditionsDataModel.AftConstraints.IsEnd.Value = true;
                BoundaryConditionsDataModel.AftConstraints.DistanceFromAP.Value = FrameProperties.First(x => x.FrameNumber == BoundaryConditionsDataModel.AftConstraints.FrameNumber.Value).FrameDistance;
                // The aft end takes IsForeMost here and the forward end takes its negation, so
                // exactly one end gets the longitudinal constraint.
                BoundaryConditionsDataModel.AftConstraints.IsLongitudinalConstraint.Value = IsForeMost;
                BoundaryConditionsDataModel.AftConstraints.NeutralAxisHeight.Value = aftWeb.FWEBTHICK;
                // Shear area is 4% of the web height and moment of inertia is 1.25% of the flange
                // width: a web height of 500 gives 20, and a flange width of 200 gives 2.5.
                BoundaryConditionsDataModel.AftConstraints.ShearArea.Value = aftWeb.FWEBHT * 0.04;
                BoundaryConditionsDataModel.AftConstraints.MomentOfInertia.Value = aftWeb.FFLANGEWIDTH * 0.0125;
            }
            else
            {
                // FrameNumber, NodeId, IsEnd and IsLongitudinalConstraint are not reset here, so
                // they keep whatever values they held before.
                BoundaryConditionsDataModel.AftConstraints.DistanceFromAP.Value = 0;
                // The neutral axis height is cleared through Nvalue, not set to zero like the
                // other values.
                BoundaryConditionsDataModel.AftConstraints.NeutralAxisHeight.Nvalue = null;
                BoundaryConditionsDataModel.AftConstraints.ShearArea.Value = 0;
                BoundaryConditionsDataModel.AftConstraints.MomentOfInertia.Value = 0;
            }

            //Last frame of the active model that is a web frame.
            int forwardCSRWebFrames = ModelFrameNumbers.Last(x => newWebFrames.Contains(x));
            FramePropertyDataModel forwardWeb = null;
            bool isfwdWebFound = false;
            // This mirrors the aft test: the last model web frame must be at or above the highest
            // overall web frame.
            if (forwardCSRWebFrames >= allWebFrames.Max())
            {
                isfwdWebFound = true;
                BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Value = forwardCSRWebFrames;
                forwardWeb = FrameProperties.Where(x => x.FrameNumber == BoundaryConditionsDataModel.ForeConstraints.FrameNumber)?.FirstOrDefault();
            }

            if (forwardWeb != null)
            {
                BoundaryConditionsDataModel.ForeConstraints.NodeId.Value = DefaultFwdNodeId;
                BoundaryConditionsDataModel.ForeConstraints.IsEnd.Value = true;
                BoundaryConditionsDataModel.ForeConstraints.DistanceFromAP.Value = FrameProperties.First(x => x.FrameNumber == BoundaryConditionsDataModel.ForeConstraints.FrameNumber.Value).FrameDistance;
                // Negating IsForeMost keeps this flag the opposite of the aft one.
                BoundaryConditionsDataModel.ForeConstraints.IsLongitudinalConstraint.Value = !IsForeMost;
                BoundaryConditionsDataModel.ForeConstraints.NeutralAxisHeight.Value = forwardWeb.FWEBTHICK;
                BoundaryConditionsDataModel.ForeConstraints.ShearArea.Value = forwardWeb.FWEBHT * 0.04;
                BoundaryConditionsDataModel.ForeConstraints.MomentOfInertia.Value = forwardWeb.FFLANGEWIDTH * 0.0125;
            }
            else
            {
                // As on the aft side, frame number, node id and the end flags stay unchanged when
                // no forward web properties are found.
                BoundaryConditionsDataModel.ForeConstraints.DistanceFromAP.Value = 0;
                BoundaryConditionsDataModel.ForeConstraints.NeutralAxisHeight.Nvalue = null;
                BoundaryConditionsDataModel.ForeConstraints.ShearArea.Value = 0;
                BoundaryConditionsDataModel.ForeConstraints.MomentOfInertia.Value = 0;
            }

            string dispMessage = string.Empty;
            if (!isAftWebFound || !isfwdWebFound)
            {
                // With an end missing, one of these three branches always matches, so the error
                // dialog never shows an empty message.
                if (!isAftWebFound && !isfwdWebFound)
                {
                    dispMessage = "No web frames found at active model ends to constrain. Please check frames table.";
                }
                else if (!isAftWebFound)
                {
                    dispMessage = "No web frame found at aft end of active model to constrain. Please check frames table.";
                }
                else if (!isfwdWebFound)
                {
                    dispMessage = "No web frames found at fwd end of active model to constrain. Please check frames table.";
                }

                m_dialogService.ShowMessage("CSR FEA", dispMessage, MessageBoxButton.OK, MessageBoxImage.Hand);
            }
            else
            {
                // When both ends are found, the chosen web frame lies inside the model rather than
                // at its edge if it differs from the model's first frame: with model frames 8 to
                // 25 and the aft web at 10, 10 > 8, so the aft warning is shown.
                bool isAftCsrWebFrameFoundInModel = aftCsrWebFrame > ModelFrameNumbers.First();
                bool isForwardCSRWebFrameFoundInModel = forwardCSRWebFrames < ModelFrameNumbers.Last();
                if ((isAftCsrWebFrameFoundInModel) && (isForwardCSRWebFrameFoundInModel))
                {
                    dispMessage = "No web frames found at active model ends. Next immediate web/bulkhead frames are choosen as constraints.";
                }
                else if (isAftCsrWebFrameFoundInModel)
                {
                    dispMessage = "No web frame found at aft end of active model. Next immediate web/bulkhead frame is choosen as aft constraint.";
                }
                else if (isForwardCSRWebFrameFoundInModel)
                {
                    dispMessage = "No web frame found at fwd end of active model. Next immediate web/bulkhead frame is choosen as fwd constraint.";
                }

                // The warning appears only when an end had to move inward; when both web frames
                // sit on the model's first and last frames, no dialog is shown.
                if (!string.IsNullOrEmpty(dispMessage))
                {
                    m_dialogService.ShowMessage("CSR FEA", dispMessage, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }

            // Each end gets a six-entry list, and the end given the longitudinal constraint above
            // also gets 1 in the fourth entry.
            if (IsForeMost)
            {
                BoundaryConditionsDataModel.AftConstraints.LstDOF = new List<int> { 0, 1, 1, 1, 0, 0 };
                BoundaryConditionsDataModel.ForeConstraints.LstDOF = new List<int> { 0, 1, 1, 0, 0, 0 };
            }
            else
            {
                BoundaryConditionsDataModel.AftConstraints.LstDOF = new List<int> { 0, 1, 1, 0, 0, 0 };
                BoundaryConditionsDataModel.ForeConstraints.LstDOF = new List<int> { 0, 1, 1, 1, 0, 0 };
            }
        }

        /// <summary>
        /// Refreshes the input type of the aft and fwd boundary constraints
        /// </summary>
        public void RefreshInputType()
        {
            // Each end is compared with its own saved reset state.
            SetInputType(BoundaryConditionsDataModel.AftConstraints, AftResetState);
            SetInputType(BoundaryConditionsDataModel.ForeConstraints, FwdResetState);
        }

        /// <summary>
        /// Marks each constraint value as recommended or non recommended
        /// by comparing it with the reset state
        /// </summary>
        /// <param name="bc"></param>
        /// <param name="resetState"></param>
        private void SetInputType(BoundaryConstraints bc, BoundaryConditionsState resetState)
        {
            // With no reset state, the existing input types are left untouched.
            if (resetState != null)
            {
                // Frame number and node id must match exactly, while the three real values below
                // are rounded to 6 decimals first, so 2.5000000001 and 2.5 both count as Default.
                bc.FrameNumber.InputType = bc.FrameNumber.Value.Equals(resetState.FrameNumber) ? EnumInputType.Default : EnumInputType.Overriden;
                bc.NodeId.InputType = bc.NodeId.Value.Equals(resetState.NodeId) ? EnumInputType.Default : EnumInputType.Overriden;
                bc.NeutralAxisHeight.InputType = Math.Round(bc.NeutralAxisHeight.Value, 6).Equals(Math.Round(resetState.NeutralAxisHeight, 6)) ? EnumInputType.Default : EnumInputType.Overriden;
                bc.ShearArea.InputType = Math.Round(bc.ShearArea.Value, 6).Equals(Math.Round(resetState.ShearArea, 6)) ? EnumInputType.Default : EnumInputType.Overriden;
                bc.MomentOfInertia.InputType = Math.Round(bc.MomentOfInertia.Value, 6).Equals(Math.Round(resetState.MomentOfInertia, 6)) ? EnumInputType.Default : EnumInputType.Overriden;
            }
        }

        /// <summary>
        /// Gets the shared file name for the model
        /// </summary>
        /// <returns></returns>
        private string GetSharedFileName()
        {
            // Returns the fixed text "5" whatever the model.
            return 5.ToString();
        }

        /// <summary>
        /// Gets the file path for nastran file read
        /// </summary>
        /// <returns></returns>
        private string GetNastranFilePath()
        {
            // Only the folder is returned, with no file name or separator.
            return ModelFolderPath;
        }

        /// <summary>
        /// Gets the nastran file name with path
        /// </summary>
        /// <returns></returns>
        private string GetNastranFileNameWithPath()
        {
            // The folder, a backslash, the current case's model name and NastranFileExtension are
            // joined, so folder "D:\M" and model "Hull" give "D:\M\Hull" followed by the
            // extension.
            return this.ModelFolderPath + "\\" + CaseData.GetCaseData.FEDataModel.ModelName.Value + NastranFileExtension;
        }

        /// <summary>
        /// gets the nastran file name
        /// </summary>
        /// <returns></returns>
        private string GetNastranFileName()
        {
            // Same name as the full-path version, without the folder.
            return CaseData.GetCaseData.FEDataModel.ModelName.Value + NastranFileExtension;
        }

        /// <summary>
        /// view navigation event
        /// </summary>
        /// <param name="navigationContext"></param>
        public override void OnNavigatedTo(NavigationContext navigationContext)
        {
            // These steps run in this fixed order on every navigation to the view.
            InitializeDataContext();
            InitializeFEModel();
            GetViewData();
            InitializeBoundaryConditions();
            UpdateViewState(true);
            // The apply flag is cleared on each navigation before the boundary constraint command
            // is defined.
            m_IsApplyInProgress = false;
            DefineBoundaryConstraintsCommand();
            SetRegionToBeDeconginatedInProgressWindowText(navigationContext);
        }
    }
}
