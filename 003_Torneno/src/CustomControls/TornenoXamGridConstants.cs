namespace Torneno.CustomControls
{
    /// <summary>
    /// Names of grid operations, kept in one place so callers compare against the same strings.
    /// </summary>
    public class TornenoXamGridConstants
    {
        public const string DeleteOperation = "Delete";
        public const string PasteOperation = "Paste";
    }
}
