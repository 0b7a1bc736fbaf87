namespace Csrs.UserInterface
{
    /// <summary>
    /// Checks the active user's right to use the application. No implementation is registered in
    /// this build, so resolving it fails and the start falls back to the welcome page.
    /// </summary>
    public interface IFeatureService
    {
        bool AuthenticateActiveUser();
    }
}
