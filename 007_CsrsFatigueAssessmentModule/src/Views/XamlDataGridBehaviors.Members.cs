using System.Windows;
using Infragistics.Windows.DataPresenter;

namespace Csrs.FatigueAssessmentModule.Views
{
    public partial class XamlDataGridBehaviors
    {
        /// <summary>A grid whose IsEditable is set to false takes no edits; true or null allows them.</summary>
        private static void OnIsEditableChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            var grid = target as DataPresenterBase;
            if (grid != null)
            {
                grid.FieldSettings.AllowEdit = e.NewValue as bool?;
            }
        }
    }
}
