namespace Csrs.Stage2.Common
{
    /// <summary>
    /// Names the strength assessment reports and plots use.
    /// </summary>
    public static class CsrsReport
    {
        /// <summary>The results of panel buckling a plot or a report shows.</summary>
        public enum Components
        {
            Max_Utilization_Factor,
            Overall_Utilization_Factor,
            Plate_Utilization_Factor,
            Stiffener_Utilization_Factor_1,
            Stiffener_Utilization_Factor_2,
            Sigma_X,
            Sigma_Y,
            Tau
        }
    }
}
