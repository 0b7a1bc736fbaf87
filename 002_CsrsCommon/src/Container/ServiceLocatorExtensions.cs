namespace CommonServiceLocator
{
    /// <summary>The container's Resolve form, as the program calls it on the service locator.</summary>
    public static class ServiceLocatorExtensions
    {
        public static T Resolve<T>(this IServiceLocator locator, string name = null) =>
            name == null ? locator.GetInstance<T>() : locator.GetInstance<T>(name);
    }
}
