/*
 * Keeps one chosen stiffener and checks whether another stiffener matches it by comparing text
 * derived from each.
 */
using Csrs.DataModel.Entities;
using Holders;
using System.ComponentModel;
using System.Windows;

namespace Csrs.StrengthAssessmentModule.Views
{
    /// <summary>
    /// Interaction logic for SinglePanelBucklingView.xaml
    /// </summary>
    public partial class SinglePanelBucklingView : Window, INotifyPropertyChanged
    {
        internal sealed class SelectedStiffenerFilter
        {
            public StiffenersModel m_SelectedStiffener;

            internal bool IsSelectedStiffener(StiffenersModel item)
            {
                // Matching is by string equality of the converted values, so distinct stiffener
                // objects with equal text count as selected.
                return ColumnNameGetter.ToText(InstanceHolder0372.GetValue(item)) == ColumnNameGetter.ToText(InstanceHolder0372.GetValue(m_SelectedStiffener));
            }
        }
    }
}
