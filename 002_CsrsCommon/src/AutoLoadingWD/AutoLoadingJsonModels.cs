using System.Collections.Generic;

namespace Csrs.AutoLoadingWD.AutoLoadingJsonModels
{
    /// <summary>
    /// Written from its callers (022 FreeBoardTypeToIndex): the case details of the session, one
    /// entry per draft.
    /// </summary>
    public class CaseDetailJsonModel
    {
        public List<DraftJsonModel> drafts { get; set; } = new List<DraftJsonModel>();
    }

    public class DraftJsonModel
    {
        public ShipStructureJsonModel shipStructure { get; set; } = new ShipStructureJsonModel();
    }

    public class ShipStructureJsonModel
    {
        /// <summary>
        /// Name of the ship type, as the ShipType enum spells it.
        /// </summary>
        public string shipType { get; set; }
    }

    /// <summary>
    /// The draft being worked on, an index into CaseDetailJsonModel.drafts.
    /// </summary>
    public class DraftData
    {
        public int CurrentDraft { get; set; }
    }
}
