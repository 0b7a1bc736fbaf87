/*
 * Picks the context menu for the node selected in the group tree: values[0] is the selected node
 * and values[1] is the ModelTreeViewModel whose Get…ContextMenu methods build each menu. Node
 * types are tested in a fixed order and the first match wins, so where one type derives from
 * another, moving a test changes which menu that node gets. Some branches also check the node's
 * GroupName, its parent's GroupName and IsEdit. Returning null leaves the node without a menu,
 * while a null or unset selection returns Binding.DoNothing and keeps the current target value.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Csrs.FEModelModule.ViewModel;


namespace Csrs.FEModelModule.Converters
{
    // Converter used for context menu interactions on group tree.
    public class GroupTreeContextMenuOperationsConverter : IMultiValueConverter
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

            // These are the names of the two top-level screening folders. A ScreeningFolderModel
            // with either name skips the screening-folder branch and falls through to the later
            // tests.
            List<string> screeningOperationList = new List<string>() { "Fine Mesh Screening", "Fatigue Screening" };

            GroupNodeModel selectedNode = values[0] as GroupNodeModel;
            ModelTreeViewModel modelTreeViewModel = values[1] as ModelTreeViewModel;
            if (selectedNode is ColumnBucklingFolderModel)
            {
                return modelTreeViewModel.GetColumnBuckilingContextMenu();
            }
            else if (selectedNode is ColumnBucklingNodeModel)
            {
                return modelTreeViewModel.GetColumnBucklingAllContextMenu();
            }
            else if (selectedNode is FrameGroupNodeModel)
            {
                return modelTreeViewModel.GetFrameGrpUpdatePropContextMenu();
            }
            else if (selectedNode is ScreeningNodeModel || selectedNode is FatigueFMSubStructure)
            {
                return modelTreeViewModel.GetScreeningSubNodeContextMenu();
            }
            else if ((selectedNode is ScreeningFolderModel) && !screeningOperationList.Contains(selectedNode.GroupName))
            {
                // Sub-folders under "Fine Mesh Screening" get the screening folder menu, except
                // "Small Opening", which gets the fine-mesh folder menu. Sub-folders under any
                // other parent, such as "Fatigue Screening", get the fatigue fine-mesh folder
                // menu. The parent is cast directly to GroupNodeModel, so it must be one.
                if (((GroupNodeModel)selectedNode.Parent).GroupName.Equals("Fine Mesh Screening")) //Fine Mesh screening
                {
                    if (!selectedNode.GroupName.Equals("Small Opening"))
                    {
                        return modelTreeViewModel.GetScreeningFolderSubNodeContextMenu();
                    }
                    else
                    {
                        return modelTreeViewModel.GetScreeningFMFolderSubNodeContextMenu();
                    }
                }
                else
                {
                    return modelTreeViewModel.GetFatigueFMFolderSubNodeContextMenu();
                }
            }
            else if (selectedNode is FatigueAssessmentRootFolderDefinition)
            {
                return modelTreeViewModel.GetCreateFatigueRootFolderContextMenu();
            }
            else if (selectedNode is FatigueAssessmentFolderDefinition)
            {
                return modelTreeViewModel.GetFatigueFolderContextMenu();
            }
            else if (selectedNode is FatigueHotSpotDefinition)
            {
                return modelTreeViewModel.GetFatigueHotspotContextMenu();
            }
            else if (selectedNode is RelDispRootFolderDefinition)
            {
                return modelTreeViewModel.GetRelDispRootFolderContextMenu();
            }
            else if (selectedNode is RelDispFolderDefinition)
            {
                return modelTreeViewModel.GetRelDispFolderContextMenu();
            }
            else if (selectedNode is RelDispGroup)
            {
                return modelTreeViewModel.GetRelDispGroupContextMenu();
            }
            else if (selectedNode is FolderModel)
            {
                // An edited folder other than "Structure Sections" returns nothing in this branch
                // and reaches the final return null, so it shows no menu.
                if (selectedNode.GroupName.Equals("Structure Sections"))
                {
                    return modelTreeViewModel.GetStructureSectionContextMenu();
                }
                else if (!selectedNode.IsEdit)
                {
                    return modelTreeViewModel.GetUserDefinedContextMenu();
                }
            }
            else if (selectedNode is UserDefinedGroup)
            {
                return modelTreeViewModel.GetGroupMenuToolTip();
            }

            else if (selectedNode is GroupModel)
            {
                // The "Default" group gets the load-condition menu only when IsEdit is set. The
                // INB group name gets its own menu whatever IsEdit is. Other groups get the
                // tooltip menu when IsEdit is false and the group menu otherwise. Group names are
                // matched exactly and case-sensitively.
                if (selectedNode.IsEdit && selectedNode.GroupName.Equals("Default"))
                {
                    return modelTreeViewModel.GetLoadConditionGroupContextMenu();
                }
                else if(selectedNode.GroupName.Equals("INB & HSP/Lower STP"))
                {
                    return modelTreeViewModel.GetINBgrpUpdatePropContextMenu();
                }
                else if (!selectedNode.IsEdit)
                {
                    return modelTreeViewModel.GetGroupMenuToolTip();
                }
                else
                {
                    return modelTreeViewModel.GetGroupContextMenu();
                }

            }
            //Analysis results
            else if (ModelTreeViewHelper.IsAnalysisResultNode(selectedNode))
            {
                // This check is reached last, so a node whose type matched an earlier test never
                // gets the analysis-result menu.
                return modelTreeViewModel.GetAnalysisResultContextMenu();
            }
          
            //return null so not to show context menu
            return null;
        }

        /// <summary>
        /// Overriden method of IMultiValueConverter.ConvertBack
        /// </summary>
        public object[] ConvertBack(object value, Type[] targetType, object parameter, CultureInfo culture)
        {
            // Converting back throws, so bindings using this converter must be one-way.
            throw new NotSupportedException();
        }
    }    
}
