/*
 * Chooses the WPF data template for each node of an Infragistics data tree by testing the runtime
 * type of the node's bound data object against a fixed list of model types. Templates are looked
 * up by resource key from the node's container, so each key must be defined in its resources or an
 * ancestor's.
 */
using Infragistics.Controls.Menus;
using System.Windows;
using System.Windows.Controls;
using Csrs.DataModelEntities.Model.Stage2Model.FEModel;

namespace Csrs.Stage2.Common.Converters
{
    public class NodeTemplateSelector : DataTemplateSelector
    {
        public NodeTemplateSelector()
        {
        }

        /// <summary>
        /// Checks run in order and the first matching type wins, so a data object matching two
        /// checks gets the earlier template.
        /// </summary>
        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            FrameworkElement element = container as FrameworkElement;
            var xdnDataContext = item as XamDataTreeNodeDataContext;

            if ((element != null) && (item != null) && xdnDataContext.Data is DataModel.Entities.ColumnBucklingNodeModel)
            {
                return element.FindResource("ColBklingGroupTemplate") as DataTemplate;
            }

            if ((element != null) && (item != null) && xdnDataContext.Data is ScreeningNodeModel)
            {
                return element.FindResource("ScreeningGroupTemplate") as DataTemplate;
            }

            if ((element != null) && (item != null) && xdnDataContext.Data is ScreeningFolderModel)
            {
                return element.FindResource("ScreeningFolderTemplate") as DataTemplate;
            }

            // Fatigue substructure nodes share the screening group template rather than having one
            // of their own.
            if ((element != null) && (item != null) && xdnDataContext.Data is DataModel.Entities.FatigueFMSubStructure)
            {
                return element.FindResource("ScreeningGroupTemplate") as DataTemplate;
            }

            if ((element != null) && (item != null) && xdnDataContext.Data is FolderModel)
            {
                return element.FindResource("FolderTemplate") as DataTemplate;
            }

            if ((element != null) && (item != null) && xdnDataContext.Data is GroupModel)
            {
                return element.FindResource("GroupTemplate") as DataTemplate;
            }

            if ((element != null) && (item != null) && xdnDataContext.Data is DataModel.Entities.ColumnBucklingFolderModel)
            {
                return element.FindResource("ColBklingFolderTemplate") as DataTemplate;
            }

            // Data of any other type falls back to the root template.
            return element.FindResource("RootTemplate") as DataTemplate;
        }
    }
}
