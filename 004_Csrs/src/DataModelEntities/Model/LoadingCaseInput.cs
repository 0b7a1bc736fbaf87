using Csrs.Common;
using System.Collections.Generic;
using System.Linq;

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

        /// <summary>The analysis type, as the load case control screens name it.</summary>
        public ModelEnum.AnalysisType AType { get { return Analysistype; } set { Analysistype = value; } }
        /// <summary>The analysis type of the input, as the OT local load case screen resets it (PrevLdcsInput.Value).</summary>
        public ModelEnum.AnalysisType Value { get { return Analysistype; } set { Analysistype = value; } }

        /// <summary>The analysis type the user ticked on the load case control screen.</summary>
        public Csrs.Common.CommonEntities.Enumeration.LDCSAnalysisType LDCSAnalysisType { get; set; }

        /// <summary>The class notation of the bulk carrier (the principal particulars' BC notation).</summary>
        public Csrs.Common.Base.DataAttribute<Csrs.Common.CommonEntities.Enumeration.EnumClassNotation> Notation { get; set; }
            = new Csrs.Common.Base.DataAttribute<Csrs.Common.CommonEntities.Enumeration.EnumClassNotation>(Csrs.Common.CommonEntities.Enumeration.EnumClassNotation.None);

        /// <summary>A copy of the input; the block-loading masses and the loading manual are copied too.</summary>
        public LoadingCaseInput Copy()
        {
            var copy = (LoadingCaseInput)MemberwiseClone();
            copy.LoadingManual = new LoadingManual { bcLoadingManual = LoadingManual.bcLoadingManual, otLoadingManual = LoadingManual.otLoadingManual };
            copy.MBLKMap = MBLKMap.ToDictionary(e => e.Key, e => new List<float>(e.Value));
            copy.Notation = new Csrs.Common.Base.DataAttribute<Csrs.Common.CommonEntities.Enumeration.EnumClassNotation>(Notation.Value);
            return copy;
        }
    }
}
