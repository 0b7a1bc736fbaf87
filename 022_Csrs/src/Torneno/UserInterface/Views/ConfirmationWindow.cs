namespace Torneno.UserInterface.Views
{
    /// <summary>
    /// The window ShowMessage opens when IsConfirmation is set: the notification window, with
    /// its ConfirmationTemplate property.
    /// </summary>
    public class ConfirmationWindow : CommonNotificationWindow
    {
    }
}
