namespace Torneno.UserInterface.Views
{
    /// <summary>
    /// The window ShowMessage opens when IsConfirmation is set: the notification window, whose
    /// ConfirmationTemplate property is registered under this type.
    /// </summary>
    public class ConfirmationWindow : CommonNotificationWindow
    {
    }
}
