namespace TORNENO.RuleEngineWrapper.RuleEngineCommand
{
    /// <summary>
    /// Enforced boundary conditions of a local FE model (written from the calls of 006): the
    /// local model analysis folder and the model name, then Execute (map the original model's
    /// nodal displacements onto the local model) and CreateLMBoundaryData (the local model's
    /// boundary data). That mapping is the native engine's work; over the engine stand-in the
    /// commands check their input only. Error 1: no folder or model name.
    /// </summary>
    public class ManagedEBC : ManagedRuleCommand
    {
        private string lmaFolderPath_;
        private string modelName_;
        private int errCode_;

        public void setLMAFolderPath(string folderPath)
        {
            lmaFolderPath_ = folderPath;
        }

        public void setModelName(string modelName)
        {
            modelName_ = modelName;
        }

        public override int Execute()
        {
            return errCode_ = string.IsNullOrEmpty(lmaFolderPath_) || string.IsNullOrEmpty(modelName_) ? 1 : 0;
        }

        public int CreateLMBoundaryData()
        {
            return Execute();
        }

        protected override int getErrCode()
        {
            return errCode_;
        }

        protected override string getAddErrMsg()
        {
            return modelName_;
        }

        protected override string getErrPrefix()
        {
            return "REB";
        }
    }
}
