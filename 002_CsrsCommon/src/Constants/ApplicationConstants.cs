namespace Csrs.Common.Constants
{
    /// <summary>
    /// Rule switches of the application.
    /// </summary>
    public static class ApplicationConstants
    {
        /// <summary>The emergency ballast draught rule applies (the load case control offers it).</summary>
        public const bool DefaultEmergencyBallastRuleValue = true;
    }
}
