namespace Csrs.DataModelEntities
{
    /// <summary>
    /// The message codes the batch re-run notifies: relative displacement failed (BTR0011), fatigue
    /// screening failed (BRL0011), no structure in the screening folder (GFS0013).
    /// </summary>
    public enum EnumMessages
    {
        BTR0011,
        BRL0011,
        GFS0013
    }
}
