/*
 * Chooses the group tree icon for a node from four icons passed in the same multi-binding, based
 * on whether the node counts as a folder and whether it is edited.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.FEModelModule.Converters
{
    // Converter used for group tree node image.
    public class GroupTreeImageSourceConverter : IMultiValueConverter
    {
        /// <summary>
        /// Overriden method of IMultiValueConverter.Convert
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            
            if (values[0] == null || values[0] == DependencyProperty.UnsetValue)
            {
                return Binding.DoNothing;
            }

            // The binding order is fixed: values[1] is the default group icon, values[2] the
            // edited group icon, values[3] the default folder icon and values[4] the edited folder
            // icon. Reordering the binding swaps icons.
            GroupNodeModel groupNode = values[0] as GroupNodeModel;
            object defaultFolderIcon = values[3];
            object defaultGroupIcon = values[1];
            object editedFolderIcon = values[4];
            object editedGroupIcon = values[2];
            List<Type> lstFolderType = new List<Type>()
                {
                    typeof(FolderModel),
                    typeof(ColumnBucklingFolderModel),
                    typeof(ScreeningFolderModel)
                };

            // IsAssignableFrom also matches subclasses, so any node deriving from FolderModel,
            // ColumnBucklingFolderModel or ScreeningFolderModel gets a folder icon. Every other
            // GroupNodeModel gets a group icon.
            if (lstFolderType.Any(t => t.IsAssignableFrom(groupNode.GetType())))
            {
                //let's show the node image with edited icon
                if (groupNode.IsEdit)
                    return editedFolderIcon;
                else
                    return defaultFolderIcon;
            }
            else
            {
                //let's show the node image with edited icon
                if (groupNode.IsEdit)
                    return editedGroupIcon;
                else
                    return defaultGroupIcon;
            }        
         
        }

        /// <summary>
        /// Overriden method of IMultiValueConverter.ConvertBack
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
