namespace Csrs.Modeler.Interfaces.Transverse
{
    /// <summary>
    /// Interface for tripping bracket contents
    /// </summary>
    public interface ITxTrippingBracket : ITxWire
    {
        /// <summary>
        /// Get and Set attached stiffener ID
        /// </summary>
        int AttachedStiffenerID { get; set; }
    }
}
