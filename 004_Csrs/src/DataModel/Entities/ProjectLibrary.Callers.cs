using System;
using Csrs.Common.Base;

namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Root's ProjectLibrary, as a model of Root. (ProjectLibrary.cs belongs to another version of the program: it rests
    /// on SetLibraryModelParent, Root.ProjectLibrarySummary, ConcurrencyController, known nowhere in this program, and is not built.)
    /// </summary>
    [Serializable]
    public class ProjectLibrary : BaseItem
    {
        public Csrs.Common.StructuralObjects.ObservableCollectionExtention<MaterialModel> MaterialList { get; set; }
        public Csrs.Common.StructuralObjects.ObservableCollectionExtention<BracketModel> BracketsList { get; set; }
        public Csrs.Common.StructuralObjects.ObservableCollectionExtention<EndConnectionModel> ECList { get; set; }
        public Csrs.Common.StructuralObjects.ObservableCollectionExtention<StiffenersModel> StiffenersList { get; set; }
    }
}
