/*
 * Chooses the data template for each group tree row from the type of the node model held in the
 * XamDataTreeNodeDataContext's Data. Types are tested one after another, and the first match
 * returns the template with that resource key, found by FindResource from the container upward. A
 * node that matches none of the tests gets "RootTemplate".
 */
using Csrs.DataModel.Entities;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;
using Infragistics.Controls.Menus;
using System.Windows;
using System.Windows.Controls;


namespace Csrs.FEModelModule.Converters
{
    /* -Template Selector added to group tree, to enable rendering image in groups*/
    public class NodeTemplateSelector : DataTemplateSelector
    {
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            // The item is the row's data context, and its Data holds the node model that the tests
            // below inspect.
            XamDataTreeNodeDataContext x = item as XamDataTreeNodeDataContext;


            if (element != null && item != null && (x.Data is ColumnBucklingNodeModel))
                return element.FindResource("ColBklingGroupTemplate") as DataTemplate;

            if (element != null && item != null && x.Data is FrameGroupNodeModel)
                return element.FindResource("FrameGroupTemplate") as DataTemplate;

            if (element != null && item != null && x.Data is ScreeningNodeModel)
                return element.FindResource("ScreeningGroupTemplate") as DataTemplate;

            if (element != null && item != null && x.Data is ScreeningFolderModel)
                return element.FindResource("ScreeningFolderTemplate") as DataTemplate;

            // FatigueFMSubStructure rows reuse the screening group template instead of a template
            // of their own.
            if (element != null && item != null && x.Data is FatigueFMSubStructure)
                return element.FindResource("ScreeningGroupTemplate") as DataTemplate;

            if (element != null && item != null && x.Data is FatigueAssessmentRootFolderDefinition)
                return element.FindResource("FatigueAssessmentRootFolderTemplate") as DataTemplate;

            if (element != null && item != null && x.Data is FatigueAssessmentFolderDefinition)
                return element.FindResource("FatigueAssessmentFolderTemplate") as DataTemplate;

            if (element != null && item != null && x.Data is FatigueHotSpotDefinition)
                return element.FindResource("FatigueAssessmentGroupTemplate") as DataTemplate;

            if (element != null && item != null && x.Data is RelDispRootFolderDefinition)
                return element.FindResource("RelDispRootFolderTemplate") as DataTemplate;

            if (element != null && item != null && x.Data is RelDispFolderDefinition)
                return element.FindResource("RelDispFolderTemplate") as DataTemplate;

            if (element != null && item != null && x.Data is RelDispGroup)
                return element.FindResource("RelDispGroupTemplate") as DataTemplate;

            // FolderModel, UserDefinedGroup and GroupModel are tested after the specialised types,
            // so a subclass tested earlier keeps its own template. ColumnBucklingFolderModel is
            // tested last, so it reaches its template only if it derives from none of the
            // earlier-tested types.
            if (element != null && item != null && x.Data is FolderModel)
                return element.FindResource("FolderTemplate") as DataTemplate;

            if (element != null && item != null && x.Data is UserDefinedGroup)
            {
                return element.FindResource("UserDefinedTemplate") as DataTemplate;
            }

            if (element != null && item != null && x.Data is GroupModel)
            {
                return element.FindResource("GroupTemplate") as DataTemplate;
            }

            if (element != null && item != null && x.Data is ColumnBucklingFolderModel)
                return element.FindResource("ColBklingFolderTemplate") as DataTemplate;

            // This fallback runs when no type test matched. FindResource throws when a key is not
            // in scope, so every key named here must be defined in the tree's resources.
            return element.FindResource("RootTemplate") as DataTemplate;
        }
    }
}
