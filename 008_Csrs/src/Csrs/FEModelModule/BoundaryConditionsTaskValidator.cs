/*
 * Checks that the current FE model has boundary constraints and that the constraints file on disk
 * matches them, reporting the outcome through the shared validation error list. IsValid finds the
 * boundary-conditions entry whose ModelId equals the case's FE model id. With no entry it records
 * an error and returns false without touching the file. Otherwise ValidateFixFile passes the fore
 * and aft constraints and the expected file path to the rule engine wrapper, which answers with an
 * integer code.
 */
using System;
using System.Linq;
using Csrs.Common.Interfaces;
using Csrs.Common;
using Csrs.Common.Validation;
using Microsoft.Practices.Prism.Events;
using Csrs.DataModel;
using Microsoft.Practices.ServiceLocation;
using Microsoft.Practices.Prism.Regions;
using Csrs.Common.Constants;
using Csrs.Stage2.Common.ViewInterfaces;
using Csrs.DataModel.Entities;
using System.IO;
using System.Collections.ObjectModel;
using Csrs.RuleEngine;
using TORNENO.RuleEngineWrapper.RuleEngineCommand;

namespace Csrs.FEModelModule
{
    public class BoundaryConditionsTaskValidator : ITaskValidator
    {

        #region Variables
        /// <summary>
        /// Suffix added to the model name to form the constraints file name, so model "Hull" maps
        /// to "Hull_FIX.nas" in the data model folder.
        /// </summary>
        private const string NastranFileExtension = "_FIX.nas";
        /// <summary>
        /// Return codes of IsConstraintsFileValid: 0 means the file matches and 1 means it is
        /// missing; any other value is treated as a mismatch.
        /// </summary>
        private const int ConstraintFileSuccess = 0;
        private const int ConstraintFileNotExist = 1;
        #endregion

        #region Constructors
        public BoundaryConditionsTaskValidator(IRegionManager regionManager,
                        IEventAggregator eventAggregator, IDialogService _dialogservice,
                        ISocketServices socketService)
        {
        }
        #endregion

        #region ITaskValidator Members

        public bool IsValid()
        {
            // Root is resolved from the container by name on each call; if several entries share
            // the model id, the first one is used.
            BoundaryConditionsDataModel boundaryConditionsModel = CsrsFrameworkHelper.ResolveContainerObject<Root>("Root").BoundaryConditionsModel
                .BoundaryConditionsDataModel.FirstOrDefault(x => x.ModelId == CaseData.GetCaseData.FEDataModel.ModelId.Value);
            // No entry means constraints were never applied, so the file check is skipped.
            if (boundaryConditionsModel == null)
            {
                string strLogMessage = "Model Constraints are not generated. Please apply constraints.";
                CsrsFrameworkHelper.AddValidationError(new CsrsValidationError("BoundaryConditionsModel_InvalidFixFile", string.Empty,
                    string.Format(strLogMessage), "BoundaryConditionsModel", true,
                    default(Csrs.Common.CommonEntities.Enumeration.EnumErrorType), default(Csrs.Common.CommonEntities.Enumeration.EnumErrorCategory),
                    string.Empty, string.Empty, CaseData.GetCaseData.FEDataModel.ModelId.Value));
                return false;
            }
            return ValidateFixFile(boundaryConditionsModel);
        }

        private bool ValidateFixFile(BoundaryConditionsDataModel bcModel)
        {
            // The checker receives the fore constraints first, then the aft ones.
            ObservableCollection<BoundaryConstraints> checkList = new ObservableCollection<BoundaryConstraints>();
            checkList.Add(bcModel.ForeConstraints);
            checkList.Add(bcModel.AftConstraints);
            string aftFixFilePath = CaseData.GetCaseData.FEDataModel.GetDataModelFolder();
            // The path is built by joining the data model folder, the platform separator, the
            // model name and the suffix.
            string fixFileFullPath = aftFixFilePath + System.IO.Path.DirectorySeparatorChar + CaseData.GetCaseData.FEDataModel.ModelName.Value + NastranFileExtension;

            int res = new TORNENO.RuleEngineWrapper.RuleEngineCommand.ManagedGlobalConstrain().IsConstraintsFileValid(checkList, fixFileFullPath);
            // Code 1 selects the "not generated" message; any other nonzero code, e.g. 2, keeps
            // the "not as per specified input" message.
            if (res != ConstraintFileSuccess)
            {
                string strLogMessage = "Model Constraints are not generated as per specified input. Please apply constraints.";
                if (res.Equals(ConstraintFileNotExist))
                {
                    strLogMessage = "Model Constraints are not generated. Please apply constraints.";
                }
                CsrsFrameworkHelper.AddValidationError(new CsrsValidationError("BoundaryConditionsModel_InvalidFixFile", string.Empty,
                    string.Format(strLogMessage), "BoundaryConditionsModel", true,
                    default(Csrs.Common.CommonEntities.Enumeration.EnumErrorType), default(Csrs.Common.CommonEntities.Enumeration.EnumErrorCategory),
                    string.Empty, string.Empty, CaseData.GetCaseData.FEDataModel.ModelId.Value));
            }
            else
            {
                // Removes the error added by either failure path, since both use the same key.
                ValidationManager.RemoveError("BoundaryConditionsModel_InvalidFixFile");
            }
            // True only for code 0.
            return (res.Equals(ConstraintFileSuccess));
        }
        #endregion
    }
}
