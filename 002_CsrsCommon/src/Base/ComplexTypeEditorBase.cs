namespace Csrs.Common.Base
{
    /// <summary>
    /// Base of the design-time dialogs that edit a complex property in a property grid.
    /// </summary>
    public class ComplexTypeEditorBase : System.Windows.Forms.Form
    {
    }
}
