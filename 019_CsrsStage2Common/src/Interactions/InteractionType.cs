namespace Csrs.Stage2.Common.Interactions
{
    /// <summary>
    /// Result of an interaction.
    /// </summary>
    public enum InteractionType
    {
        /// <summary>
        /// OK is the first member and so the default value; an unset result reads as OK rather than
        /// Cancel.
        /// </summary>
        OK,
        Cancel
    }
}
