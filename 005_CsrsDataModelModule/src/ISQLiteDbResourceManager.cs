/*
 * Apart from InitializeResourceDatabase, which takes a file name, each member returns void and
 * takes the List or ObservableCollectionExtention it is named for, so its data reaches the caller
 * through that argument.
 */
using Csrs.Common.StructuralObjects;
using Csrs.DataModel.Entities;
using System.Collections.Generic;
using System.Data.SQLite;

namespace Csrs.DataModelModule
{
    public interface ISqliteDbResourceManager
    {
        void InitializeResourceDatabase(string fileName);
        void GetMaterialData(List<MaterialModel> _material);
        void GetStiffenersData(ObservableCollectionExtention<StiffenersModel> stiffeners);
        void GetProjectStiffenersData(ObservableCollectionExtention<StiffenersModel> stiffeners);
        void GetCutOutStub(ObservableCollectionExtention<CutoutModel> cutOuts);
        void GetBrackets(ObservableCollectionExtention<BracketModel> bracketModelList);
    }


}
