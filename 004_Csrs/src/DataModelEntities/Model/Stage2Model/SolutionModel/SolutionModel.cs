using Csrs.Common;
using Csrs.Common.Base;
using Csrs.Common.CommonEntities;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using Csrs.Common.Validation;
using Microsoft.Practices.Unity;
using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Xml.Serialization;

namespace Csrs.DataModelEntities.Model.Stage2Model.SolutionModel
{
    /// <summary>
    /// Validation model for the solver run of the current stage model; the dependent model is
    /// Solution for stage 4 and the FE model otherwise.
    /// </summary>
    public class SolutionModel : BaseItem
    {
        #region Local Variable
        /// <summary>
        /// Solution export settings
        /// </summary>
        private ObservableCollectionExtention<SolutionDataModel> m_SolutionDataModels;

        /// <summary>
        /// Last update time stamp to compare the coarse mesh change history
        /// </summary>
        private DateTime _lastUpdateTS;

        /// <summary>
        /// Nastran solver path.
        /// </summary>
        private string m_NastranSolverPathWithName;
        #endregion

        #region Constructor

        public SolutionModel()         
            : base()
        {
              m_SolutionDataModels = new ObservableCollectionExtention<SolutionDataModel>();
            
        }
        #endregion

        #region Properties
        /// <summary>
        /// Last update time stamp to compare the coarse mesh change history
        /// </summary>
        public override DateTime LastUpdateTS
        {
            get
            {
                return _lastUpdateTS;
            }
            // Any value earlier than now is replaced with the current time unless the time stamp
            // check is off (DisableTSDateCheck), so only then can a past timestamp be stored.
            set
            {
                _lastUpdateTS = value;
                //Keep default value set
                if ((DateTime.Compare(_lastUpdateTS, DateTime.Now) < 0) &&
                    (!CsrsFrameworkHelper.DisableTSDateCheck()))
                {
                    _lastUpdateTS = DateTime.Now;
                }
            }
        }
        
        public ObservableCollectionExtention<SolutionDataModel> SolutionDataModels
        {
            get { return m_SolutionDataModels; }
            set
            {
                m_SolutionDataModels = value;
                SetParent(value);
                NotifyPropertyChanged("SolutionDataModels");
            }
        }

        
        /// <summary>
        /// Gets or sets Nastran solver path.
        /// </summary>
        /// <value>
        /// Nastran solver path.
        /// </value>
        public string NastranSolverPathWithName
        {
            get { return m_NastranSolverPathWithName; }
            set
            {
                m_NastranSolverPathWithName = value;
            }
        }
        #endregion

        #region Methods
        /// <summary>
        /// Returns false and broadcasts a blocking error unless a solution entry exists for the
        /// current model and its output file is on disk. It also returns false, with no error
        /// raised, when the model is not an assessment model execution.
        /// </summary>
        public override bool IsValid()
        {
            // The current model of the stage is the activated FE model.
            Csrs.DataModel.Entities.FEDataModel currentModel = Csrs.DataModel.Entities.ValidationSupportAPI.GetActivatedFEModel();
            // Stage 4 models look for the solver result file (.xdb) under the solution entry's own
            // folder. Other stages look for Assessment.h5 under the working directory.
            if (currentModel != null && currentModel.FEModelType.Value == Csrs.Common.CommonEntities.Enumeration.ModelType.Stage4Model)
            {
                if (currentModel != null)
                {
                    // The error key is the type name plus this string, so the add and the
                    // RemoveError call below must build the same key or a stale error stays.
                    string modelName = currentModel.ModelId.Value.ToString() + currentModel.ModelName.Value;
                    // Finds the solution entry of the current model; only the first match is used.
                    SolutionDataModel solutionDataModel = this.SolutionDataModels.Where(x => x.ModelID == currentModel.ModelId.Value).FirstOrDefault();
                    if (solutionDataModel == null)
                    {
                        string message = "Please run the Solution to proceed further.";
                        CsrsValidationError error1 = CsrsValidationError.CreateValidationError(this.GetType().Name + modelName, null, message, "Solution Model", "Solution - Solution", false, Common.CommonEntities.Enumeration.EnumErrorType.BLOCKING, EnumErrorCategory.Error, null, "Solution", null, currentModel.ModelId.Value, 0);
                        ValidationManager.AddError(error1);
                        return false;
                    }
                    else
                    {
                        // Built as the solution folder + "\L" + model name + ".xdb", with a Windows
                        // separator hard-coded; a trailing separator in the folder gives a doubled one.
                        string xdbFilePath = solutionDataModel.NastranSolutionFolderPath + "\\L" + currentModel.ModelName.Value + ".xdb";
                        if (!File.Exists(xdbFilePath))
                        {
                            string message = "Please run the Solution to proceed further.";
                            CsrsValidationError error1 = CsrsValidationError.CreateValidationError(this.GetType().Name + modelName, null, message, "Solution Model", "Solution - Solution", false, Common.CommonEntities.Enumeration.EnumErrorType.BLOCKING, EnumErrorCategory.Error, null, "Solution", null, currentModel.ModelId.Value, 0);
                            ValidationManager.AddError(error1);
                            return false;
                        }
                        // The error is cleared only once the file exists, so it disappears after
                        // the next successful check.
                        ValidationManager.RemoveError(this.GetType().Name + modelName);
                        // With the results on disk the model is valid when its own input is
                        // (base.IsValid is true for valid input).
                        return base.IsValid();
                    }
                }
            }
            else
            {
                if (currentModel != null)
                {
                    string modelName = currentModel.ModelId.Value.ToString() + currentModel.ModelName.Value;
                    SolutionDataModel solutionDataModel = this.SolutionDataModels.Where(x => x.ModelID == currentModel.ModelId.Value).FirstOrDefault();
                    if (solutionDataModel == null)
                    {
                        string message = "Please run the Solution to proceed further.";
                        CsrsValidationError error1 = CsrsValidationError.CreateValidationError(this.GetType().Name + modelName, null, message, "Solution Model", "Solution - Solution", false, Common.CommonEntities.Enumeration.EnumErrorType.BLOCKING, EnumErrorCategory.Error, null, "Solution", null, currentModel.ModelId.Value, 0);
                        ValidationManager.AddError(error1);
                        return false;
                    }
                    else
                    {
                        // Root is resolved from the container by name; a missing registration
                        // fails here rather than returning null handling.
                        Csrs.DataModel.Entities.Root root = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Csrs.DataModel.Entities.Root>("Root");
                        // Folder is "<project folder>\<model id>-Assessment";
                        // only the working directory is trimmed.
                        string executionFilePath = root.ProjectModel.ProjectFolder.Value.Trim() + "\\" + currentModel.ModelId.Value.ToString() + "-" + "Assessment";
                        string h5FilePath = executionFilePath + "\\Assessment.h5";
                        if (!File.Exists(h5FilePath))
                        {
                            string message = "Please run the Solution to proceed further.";
                            CsrsValidationError error1 = CsrsValidationError.CreateValidationError(this.GetType().Name + modelName, null, message, "Solution Model", "Solution - Solution", false, Common.CommonEntities.Enumeration.EnumErrorType.BLOCKING, EnumErrorCategory.Error, null, "Solution", null, currentModel.ModelId.Value, 0);
                            ValidationManager.AddError(error1);
                            return false;
                        }
                        ValidationManager.RemoveError(this.GetType().Name + modelName);
                        return base.IsValid();
                    }
                }
            }
            // Reached only when the model is not an assessment execution.
            return false;            
        }

        /// <summary>
        /// Stage 4 depends on the root Solution; every other stage depends on the root FEModel.
        /// </summary>
        public override BaseItem GetDependentModel()
        {
            Csrs.DataModel.Entities.Root root = Csrs.Common.CsrsFrameworkHelper.ResolveContainerObject<Csrs.DataModel.Entities.Root>("Root");
            var currentModel = Csrs.DataModel.Entities.ValidationSupportAPI.GetActivatedFEModel();
            if (currentModel != null && currentModel.FEModelType.Value == Csrs.Common.CommonEntities.Enumeration.ModelType.Stage4Model)
            {
                return root.SolutionModel;
            }
            return root.FEModel;           
        }
        #endregion
    }
}
