namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// What the open ratio rows ask about the compartment data of the project, written from their
    /// calls.
    /// </summary>
    internal static class UtilityMethods
    {
        /// <summary>
        /// The compartment input data of the project (null when there is none).
        /// </summary>
        public static CompartmentInformationModel CsrsInputDataObj(Root root)
        {
            return root?.CompartmentInformationModel;
        }

        /// <summary>
        /// The name of the compartment (null for none).
        /// </summary>
        public static string GetCompnNameFromID(CompartmentInformation compartment)
        {
            return compartment?.CompartmentName?.Value;
        }

        /// <summary>
        /// True when the computational option asks for the open ratios to be entered.
        /// </summary>
        public static bool IsValidCsrsInputData(bool computationalOption)
        {
            return computationalOption;
        }
    }
}
