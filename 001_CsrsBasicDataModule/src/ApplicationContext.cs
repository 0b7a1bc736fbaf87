namespace Csrs.BasicDataModule
{
    /// <summary>
    /// What the basic data screens read of the application's state: the screen shown before the
    /// current one (its place in the basic data order) and whether the project's data is loaded.
    /// </summary>
    public class ApplicationContext
    {
        public static ApplicationContext Instance { get; } = new ApplicationContext();

        public static bool IsLoadCountFinish { get; set; }

        public static bool IsCommonDataLoad { get; set; }

        public NavigationInfo NavigationInfo { get; } = new NavigationInfo();
    }

    /// <summary>
    /// The place of the screen navigated from.
    /// </summary>
    public class NavigationInfo
    {
        public int PrevNavigationToView { get; set; }
    }
}
