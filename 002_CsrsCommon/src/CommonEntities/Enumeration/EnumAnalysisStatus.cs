namespace Csrs.Common.CommonEntities.Enumeration
{
    public enum EnumAnalysisStatus
    {
        /// <summary>
        /// NoErrorWithoutSD is 0 and is the default, so an uninitialised status reads as
        /// error-free.
        /// </summary>
        NoErrorWithoutSD,

        NoErrorWithSD,

        CalculationError,

        // Not applicable
        NA,
        // Members the 022 status converter maps.
        OK,
        NOK,
        Marginal,
        NotAvailable
    }
}
