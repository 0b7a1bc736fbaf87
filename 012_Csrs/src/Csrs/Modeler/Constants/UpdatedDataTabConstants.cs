namespace Csrs.Modeler.Constants
{
    /// <summary>
    /// Numeric ids for updated data tabs, starting at 1, so 0 is left free.
    /// </summary>
    public class UpdatedDataTabConstants
    {
        /// <summary>
        /// StiffenerTab = 1
        /// </summary>
        public const int StiffenerTab = 1;
        /// <summary>
        /// EPP = 2
        /// </summary>
        public const int EPP = 2;
        /// <summary>
        /// Compartment = 3
        /// </summary>
        public const int Compartment = 3;
    }
}
