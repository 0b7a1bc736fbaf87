namespace Csrs.Stage2.Common.Stage2Constants
{
    /// <summary>
    /// Keys used to filter the menu while a synchronisation is running.
    /// </summary>
    public class SelectionConstants
    {
        // Named SelectionConstant used as a Filter to Disallow Menu Tasks
        public const string GroupsTanksSync = "GroupsTanksSync";
    }
}
