namespace Csrs.BasicDataModule.Views
{
    /// <summary>
    /// Layout constants of the basic-data views. The compartment information view splits its height
    /// between two equal star rows (the compartment grid and the tank-top details) and keeps each at no
    /// less than this share of the main region's view: half of its equal share, so the splitter can move.
    /// </summary>
    public static class ViewportConstants
    {
        public const double ViewportBaseRowMinHeightRatio = 0.25;
    }
}
