/*
 * Holds BcLoadingManual and OtLoadingManual settings; LoadingCaseInput.Copy copies both fields.
 */
using Csrs.Common;

namespace Csrs.DataModelEntities.Model {
    public class LoadingManual {
        public ModelEnum.BcLoadingManual bcLoadingManual;
        public ModelEnum.OtLoadingManual otLoadingManual;
    }
}
