using Csrs.Common;
using System.Collections.Generic;

namespace Csrs.DataModelEntities.Model {
    public class LoadingCaseInput {

        /// <summary>
        /// The constructor sets every member to a defined default, so the object is usable without
        /// further setup.
        /// </summary>
        public LoadingCaseInput() {

            this.Analysistype = ModelEnum.AnalysisType.ANULL;
            this.LoadingManual = new LoadingManual();
            // The loading manual starts as not allowed for bulk carriers and as not applicable for
            // oil tankers.
            this.LoadingManual.bcLoadingManual = ModelEnum.BcLoadingManual.NOTALLOW;
            this.LoadingManual.otLoadingManual = ModelEnum.OtLoadingManual.NAOTLMD;
            List<float> bal = new List<float>();
            List<float> balf = new List<float>();
            // MBLKMap is built by its field initializer before this constructor body runs, so
            // these Add calls succeed, and running them a second time would throw on the duplicate
            // key.
            MBLKMap.Add(ModelEnum.BcLoadingManual.BLA, bal);
            MBLKMap.Add(ModelEnum.BcLoadingManual.BLF, balf);
            this.OtCrosstie = ModelEnum.OtCrosstie.NAOTCROSS;

        }

        public ModelEnum.AnalysisType Analysistype { get; set; }

        /// <summary>
        /// Always holds the BLA and BLF keys, each with an empty list to begin with.
        /// </summary>
        public Dictionary<ModelEnum.BcLoadingManual, List<float>> MBLKMap = new Dictionary<ModelEnum.BcLoadingManual, List<float>>();
        public LoadingManual LoadingManual { get; set; }

        public ModelEnum.OtCrosstie OtCrosstie { get; set; }
    }
}
