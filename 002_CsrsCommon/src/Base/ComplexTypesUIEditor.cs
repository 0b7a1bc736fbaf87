/*
 * Property-grid editor that shows a value in a modal dialog. It asks the provider for the Windows
 * Forms editor service and passes the value, cast to ComplexTypeEditorBase, to ShowDialog, then
 * returns the same object it was given.
 */
using System.Drawing.Design;
using System.ComponentModel;
using System;
using System.Windows.Forms.Design;

namespace Csrs.Common.Base
{
    internal class ComplexTypesUIEditor : UITypeEditor
    {
        public ComplexTypesUIEditor()
        {
        }
        public override UITypeEditorEditStyle GetEditStyle(ITypeDescriptorContext context)
        {
            return UITypeEditorEditStyle.Modal;
        }

        public override object EditValue(ITypeDescriptorContext context, IServiceProvider provider, object value)
        {
            IWindowsFormsEditorService editorService = null;
            if (value == null) return null;

            if (provider != null)
            {
                editorService = provider.GetService(typeof(IWindowsFormsEditorService)) as IWindowsFormsEditorService;
            }

            if (editorService != null)
            {
                // The dialog's result is not checked; the same reference comes back whichever way
                // the dialog closes.
                editorService.ShowDialog(value as ComplexTypeEditorBase);
            }
            return value;
        }
    }
}
