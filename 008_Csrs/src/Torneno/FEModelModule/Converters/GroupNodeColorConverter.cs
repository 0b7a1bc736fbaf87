/*
 * Picks the brush for a group tree node from two bound values: the node and its status. Project,
 * partition and the three listed folder node types are always black whatever their status. Other
 * nodes are colored by status, with Detached and any unlisted status shown gray.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Data;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using System.Windows.Media;
using Csrs.DataModel.Entities;
using ProjectModel = Csrs.FEModelModule.ViewModel.ProjectModel;

namespace Csrs.FEModelModule.Converters
{
    public class GroupNodeColorConverter : IMultiValueConverter
    {         
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // When the node is missing or not yet resolved, the binding keeps its current value
            // instead of getting a brush.
            if (values[0] == null || values[0] == System.Windows.DependencyProperty.UnsetValue)
            {
                return Binding.DoNothing;
            }
            GroupNodeModel node = (GroupNodeModel)values[0];
            GroupTreeNodeStatus status = (GroupTreeNodeStatus)values[1];
            // IsAssignableFrom also matches subclasses of the three folder types, so derived
            // folders are drawn black too.
            bool isIgnoredFolders= new List<Type> { typeof(FolderModel), typeof(ColumnBucklingFolderModel), typeof(ScreeningFolderModel) }.Any(t => t.IsAssignableFrom(node.GetType()));
            if (node is ProjectModel||node is PartitionModel||isIgnoredFolders)
            {
                return new SolidColorBrush(Colors.Black);
            }
            switch (status)
            {
                case GroupTreeNodeStatus.Detached:
                    return new SolidColorBrush(Colors.Gray);
                case GroupTreeNodeStatus.Normal:
                    return new SolidColorBrush(Colors.Black);
                case GroupTreeNodeStatus.EvaluationFailed:
                    return new SolidColorBrush(Colors.Red);
                case GroupTreeNodeStatus.EvaluationPassed:
                    return new SolidColorBrush(Colors.Green);
                // Any status outside the four named cases falls back to gray, the same as
                // Detached.
                default:
                    return new SolidColorBrush(Colors.Gray);
            }
        }

        public object[] ConvertBack(object value, Type[] targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
