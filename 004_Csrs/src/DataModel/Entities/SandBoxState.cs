namespace Csrs.DataModel.Entities
{
    /// <summary>
    /// Sandbox mode of the program: while it is on, a model keeps the time stamps set on it
    /// instead of taking the current time.
    /// </summary>
    public static class SandBoxState
    {
        public static bool SandBoxMode { get; set; }
    }
}
