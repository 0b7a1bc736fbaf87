namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Readies a section model for the modeler (written from its caller, SectionGeometry.LoadSection):
    /// the lists the modeler walks exist even for a section that has none of them yet.
    /// </summary>
    public static class SectionEntity
    {
        public static void LoadSectionDataFromCSRS(SectionModel section)
        {
            section.GlobalNodeList = section.GlobalNodeList ?? new System.Collections.Generic.List<Node>();
            section.GlobalEdgeList = section.GlobalEdgeList ?? new System.Collections.Generic.List<Edge>();
            section.StrakeList = section.StrakeList ?? new System.Collections.Generic.List<StrakeModel>();
            section.StiffenersList = section.StiffenersList ?? new System.Collections.Generic.List<StiffenerProperty>();
            section.EppList = section.EppList ?? new System.Collections.Generic.List<EPPModel>();
        }
    }
}
