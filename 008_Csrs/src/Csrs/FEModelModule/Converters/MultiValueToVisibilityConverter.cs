/*
 * Decides whether a context menu option is shown for a group tree node. values[0] is a dictionary
 * from group name to the operation names allowed on that group, values[1] is the node, and the
 * ConverterParameter names the option being checked. The node's own GroupName is looked up first.
 * When it has no entry, folders fall back to the "User Defined Folder" list and other nodes to the
 * "User Defined Group" list.
 */
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;

namespace Csrs.FEModelModule.Converters
{
    // Converter used in checking availability of context menu options.
    public class MultiValueToVisibilityConverter : IMultiValueConverter
    {
        /// <summary>
        /// store operations for a given node
        /// </summary>
        private List<string> lstOperations;

        /// <summary>
        /// Converts multi value to visibility
        /// </summary>
        public object Convert(object[] values, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {

            // Null inputs hide the option. Unset inputs are checked second and show it.
            if (values[0] == null || values[1] == null)
            {
                return Visibility.Collapsed;
            }

            if (values[0] == DependencyProperty.UnsetValue || values[1] == DependencyProperty.UnsetValue)
            {
                return Visibility.Visible;
            }

            Dictionary<string, List<string>> d_Operations = values[0] as Dictionary<string, List<string>>;
            GroupNodeModel groupNode = values[1] as GroupNodeModel;

            // A disabled node hides every option before any lookup is done.
            if (!groupNode.IsNodeEnabled.Value) return Visibility.Collapsed;

            if (d_Operations == null || groupNode == null)
            {
                return Visibility.Collapsed;
            }

            // lstOperations is an instance field overwritten on every call. TryGetValue replaces
            // the list created here and sets it to null when the key is absent, so nothing carries
            // over between calls.
            lstOperations = new List<string>();
            // Matching is exact and case-sensitive for both the key and the operation. For
            // example, with {"Default": ["Rename"]} and node "Default", parameter "Rename" gives
            // Visible and parameter "Delete" gives Collapsed.
            if (d_Operations.TryGetValue(groupNode.GroupName, out lstOperations))
            {
                if (lstOperations.Any(x => x.Equals(parameter.ToString())))
                {
                    //IF YES - allow to enable the context menu icon
                    return Visibility.Visible;
                }
                else
                {
                    return Visibility.Collapsed;
                }
            }
            
            else
            {
                try
                {
                    if (groupNode is FolderModel)
                    {
                        //User defined folder   
                        lstOperations = d_Operations["User Defined Folder"];

                        if (lstOperations.Any(x => x.Equals(parameter.ToString())))
                        {
                            //IF YES - allow to enable the context menu icon
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                    else
                    {
                        //User defined subgroup
                        lstOperations = d_Operations["User Defined Group"];

                        if (lstOperations.Any(x => x.Equals(parameter.ToString())))
                        {
                            //IF YES - allow to enable the context menu icon
                            return Visibility.Visible;
                        }
                        else
                        {
                            return Visibility.Collapsed;
                        }
                    }
                }
                catch (KeyNotFoundException knfex)
                {
                    // Reached when a fallback key is missing from the dictionary. The error is
                    // reported with code "GGT0004" and the option is hidden.
                    Csrs.Common.ExceptionHandler.ProcessExceptions(new Csrs.Common.CsrsException(knfex, "Context menu operations for group tree(user defined context)" +
                        " are not defined", "GGT0004"));
                    return Visibility.Collapsed;
                }
            }
        }

        /// <summary>
        /// Convert back
        /// </summary>
        /// <param name="value">value to convert back</param>
        /// <param name="targetTypes">target type</param>
        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
