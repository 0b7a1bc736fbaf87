using System.Collections.Generic;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>The analysis of the activated model: its load cases.</summary>
    public static class Analysis
    {
        public static IEnumerable<LoadCase> GetLoadCases()
        {
            return Root.GetCurrent().GetLoadCases();
        }
    }
}
