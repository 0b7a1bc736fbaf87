namespace Csrs.DataModelEntities.Utilities
{
    /// <summary>Enumerations of the load case control's data model, named as the OT load case control view reads them.</summary>
    public static class DataModelEnums
    {
        /// <summary>The analysis a loading pattern or load case is taken for: strength (hydrostatic) or fatigue (hydrodynamic).</summary>
        public enum LoadCaseStage
        {
            Strength,
            Fatigue
        }
    }
}
