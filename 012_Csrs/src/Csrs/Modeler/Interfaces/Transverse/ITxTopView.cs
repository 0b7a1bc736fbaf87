namespace Csrs.Modeler.Interfaces.Transverse
{
    /// <summary>
    /// The reference between the store to the parents
    /// </summary>
    public interface ITxTopView
    {
        /// <summary>
        /// The variable to denote the parent horizontal stringer
        /// </summary>
        ITxHorizontalStringer Parent { get; set; }
        /// <summary>
        /// The variable to denote the x-coordinates
        /// </summary>
        double X { get; set; }
    }
}
