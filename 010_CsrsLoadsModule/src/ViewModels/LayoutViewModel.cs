namespace Csrs.LoadsModule.ViewModels
{
    /// <summary>
    /// The layout screen the OT load case control asks to add its level analysis when the
    /// strength load cases are shown. No part of the program creates a layout screen, so Instance
    /// stays null and the view's guarded call is skipped; no file tells what the level analysis
    /// holds, so adding it does nothing here.
    /// </summary>
    public class LayoutViewModel
    {
        public static LayoutViewModel Instance { get; private set; }

        public void AddLevelAnalysis()
        {
        }
    }
}
