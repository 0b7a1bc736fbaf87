namespace Csrs.Common.CommonEntities.Enumeration
{
    /// <summary>
    /// Written from its callers (009 DACProcessMasterData): the load case control's own error
    /// codes beside the rule engine's (0 is no error): a result file held open by another program.
    /// </summary>
    public enum LDCSReturnCode
    {
        OPEN_FILE = 1
    }
}
