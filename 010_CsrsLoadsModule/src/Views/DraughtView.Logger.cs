namespace Csrs.LoadsModule.Views
{
    public partial class DraughtView
    {
        /// <summary>The program's log, as the view writes to it.</summary>
        private Csrs.Common.Logger Logger => Csrs.Common.Logger.Instance;
    }
}
