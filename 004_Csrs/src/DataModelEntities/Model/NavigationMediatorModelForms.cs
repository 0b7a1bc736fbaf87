using System.Collections.Generic;
using System.Linq;
using Csrs.Common.Base;
using Csrs.Common.Interfaces;
using Csrs.Common.Validation;
using Csrs.DataModel.Entities;

namespace Csrs.DataModelEntities.Model
{
    /// <summary>
    /// What the navigation entries ask the navigation mediator about the project's models
    /// (written from the fatigue assessment navigation): the activated FE model, its load case
    /// control, and the items being edited in the views.
    /// </summary>
    public static class NavigationMediatorModelForms
    {
        private static readonly EditedItemCollection m_editedItems = new EditedItemCollection();

        /// <summary>Whether an FE model is activated.</summary>
        public static bool HasCurrentModel(this INavigationMediator mediator)
        {
            return FEDataModel.Instance != null;
        }

        /// <summary>Whether the activated model has its load case control.</summary>
        public static bool HasCaseControlModel(this INavigationMediator mediator)
        {
            return LoadCaseControlModel.GetLDCSUIModel() != null;
        }

        /// <summary>The activated FE model.</summary>
        public static FEDataModel GetCurrentModel(this INavigationMediator mediator)
        {
            return FEDataModel.Instance;
        }

        /// <summary>The text that tells the model's entries apart: the model's name.</summary>
        public static string GetFilterString(this INavigationMediator mediator, FEDataModel model)
        {
            return model?.ModelName.Value;
        }

        /// <summary>The items the views have under edit, by view name.</summary>
        public static EditedItemCollection GetEditedItemCollection(this INavigationMediator mediator)
        {
            return m_editedItems;
        }

        /// <summary>Drops the edited item and the errors recorded under the key.</summary>
        public static void UnRegisterControl(this INavigationMediator mediator, string key)
        {
            m_editedItems.Remove(key);
            ValidationManager.RemoveError(key);
        }
    }

    /// <summary>Items being edited in the views, by name.</summary>
    public class EditedItemCollection
    {
        private readonly Dictionary<string, BaseItem> m_items = new Dictionary<string, BaseItem>();

        public BaseItem GetItem(string name)
        {
            return m_items.TryGetValue(name, out BaseItem item) ? item : null;
        }

        public void Add(string name, BaseItem item)
        {
            m_items[name] = item;
        }

        public void Remove(string name)
        {
            m_items.Remove(name);
        }
    }
}
