namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum ShipModeTypes
    {
        /// <summary>
        /// New is explicitly 0, so an unset mode reads as New.
        /// </summary>
        New = 0,

        Existing,

        // A revision of an existing project, and a new ship started from a template.
        REV,
        TEMPLATE_SHIP,

        // No project (the open project was closed).
        None,

        // The weight and buoyancy data changed (the basic data navigation is rebuilt).
        WBChanged,

        // Other names the data-model module uses for the two modes.
        Create = New,
        NEW = New,
        NEW_SHIP = New,
        Open = Existing
    }
}
