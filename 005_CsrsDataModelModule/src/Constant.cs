using System.Collections.Generic;
using Csrs.Common.StructuralObjects;
using Csrs.DataModelEntities.Model;

namespace Csrs.DataModelModule
{
    /// <summary>
    /// The load case and pattern sets a model takes over from the global model for its analysis
    /// type (ModelManager.GetLoadCaseModel); each call gives the model its own collection.
    /// </summary>
    public static class Constant
    {
        /// <summary>An empty pattern set, a model's start before it takes over any.</summary>
        public static ObservableCollectionExtention<LoadPattern> DefaultFiltersLongSpan
        {
            get { return new ObservableCollectionExtention<LoadPattern>(); }
        }

        public static ObservableCollectionExtention<LoadCase> FilterLoadCases(string analysisType, ObservableCollectionExtention<LoadCase> loadCases)
        {
            return new ObservableCollectionExtention<LoadCase>(loadCases);
        }

        public static ObservableCollectionExtention<LoadPattern> FilterAllLstLSDirectSplitLDCSLoadCaseFilters(string analysisType, ObservableCollectionExtention<LoadPattern> loadPatterns)
        {
            return new ObservableCollectionExtention<LoadPattern>(loadPatterns);
        }

        public static List<LoadCaseData> LstLSDirectSplitLDCSLoadCaseFilters(string analysisType, List<LoadCaseData> loadCaseData)
        {
            return new List<LoadCaseData>(loadCaseData);
        }
    }
}
