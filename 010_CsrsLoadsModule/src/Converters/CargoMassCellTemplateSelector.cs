/*
 * Chooses a cell template per item: a PreLoadedCargoLoad gets ReadOnlyTemplate when its IsReadOnly
 * is true and ComboBoxTemplate otherwise.
 */
using System.Windows.Controls;
using System.Windows;
using Csrs.Common.CommonEntities.Enumeration;


namespace Csrs.LoadsModule.Converters
{
    public class CargoMassCellTemplateSelector : DataTemplateSelector
    {
        public CargoMassCellTemplateSelector()
        {
        }

        #region Properties

        /// <summary>
        /// Both template properties must be assigned before use; an unassigned one makes
        /// SelectTemplate return null for that case.
        /// </summary>
        public System.Windows.DataTemplate ReadOnlyTemplate { get; set; }

        public System.Windows.DataTemplate ComboBoxTemplate { get; set; }

        #endregion

        public override DataTemplate SelectTemplate(object item, DependencyObject container)
        {
            PreLoadedCargoLoad preLoadedCargoLoad = item as PreLoadedCargoLoad;

            if (preLoadedCargoLoad != null)
            {
                return preLoadedCargoLoad.IsReadOnly ?
                    ReadOnlyTemplate : ComboBoxTemplate;
            }
            // Any other item, including null, gets no template from this selector.
            return null;
        }
    }
}
