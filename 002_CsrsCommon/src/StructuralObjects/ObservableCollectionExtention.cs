/*
 * Observable collection that also listens to each item's PropertyChanged and re-raises it as
 * ItemChanged, carrying the item's current index, the property name and the item itself. Items are
 * subscribed when they come in through the list constructor, InsertItem or SetItem. They are
 * unsubscribed when they leave through RemoveItem, ClearItems or the replaced side of SetItem, so
 * removed items stop raising events. SuppressCollectionChanged silences the base CollectionChanged
 * event but not ItemChanged.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace Csrs.Common.StructuralObjects
{
    /// <summary>
    /// Collection that re-raises PropertyChanged from its items as ItemChanged, together with the
    /// item's index.
    /// </summary>
    /// <summary>The collection under the name the compartment information screen gives it.</summary>
    public class ItemObservableCollection<T> : ObservableCollectionExtention<T> where T : class, INotifyPropertyChanged
    {
    }

    public class ObservableCollectionExtention<T> : ObservableCollection<T> where T : class,INotifyPropertyChanged
    {
        public ObservableCollectionExtention()
        {

        }
        public ObservableCollectionExtention(IEnumerable<T> collection)
            : base(collection)
        {
            // The base constructor copies items straight into Items without going through
            // InsertItem, so they must be subscribed here or the initial items would stay silent.
            foreach (T item in this.Items)
            {
                item.PropertyChanged += ItemPropertyChanged;
            }
        }
        public event EventHandler<NotifyCollectionChangeEventArgs> ItemChanged;
        /// <summary>The changes that can be undone and redone (the library screen empties both).</summary>
        public List<T> Undo_Cache { get; } = new List<T>();
        public List<T> Redo_Cache { get; } = new List<T>();
        /// <summary>While set, adds and removes raise no CollectionChanged.</summary>
        public bool SuppressCollectionChanged { get; set; }
        /// <summary>
        /// While the flag is set, every kind of CollectionChanged is dropped, clears and
        /// replacements included, so bound views see none of those changes.
        /// </summary>
        protected override void OnCollectionChanged(System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (!SuppressCollectionChanged)
                base.OnCollectionChanged(e);
        }
        protected override void ClearItems()
        {
            foreach (T item in this.Items)
            {
                item.PropertyChanged -= ItemPropertyChanged;
            }
            base.ClearItems();
        }
        protected override void SetItem(int index, T item)
        {
            // The old item is unhooked before replacement and the new one hooked after, so setting
            // the same instance back leaves it with exactly one subscription.
            this.Items[index].PropertyChanged -= ItemPropertyChanged;
            base.SetItem(index, item);
            this.Items[index].PropertyChanged += ItemPropertyChanged;
        }

        protected override void RemoveItem(int index)
        {
            // Unhooked before the base removal, while the index still points at the item.
            this.Items[index].PropertyChanged -= ItemPropertyChanged;
            base.RemoveItem(index);
        }

        protected override void InsertItem(int index, T item)
        {
            base.InsertItem(index, item);
            // Adding the same instance twice subscribes it twice, so one property change raises
            // ItemChanged twice, both times with the first index IndexOf finds.
            item.PropertyChanged += ItemPropertyChanged;
        }
        private void ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // The index is looked up at the moment of the change, so it reflects earlier moves and
            // removals; a sender that is not a T gives a null item and index -1.
            var changedItem = sender as T;
            if (ItemChanged != null)
                ItemChanged(this, new NotifyCollectionChangeEventArgs(this.IndexOf(changedItem), e.PropertyName) { Item = changedItem });
        }
        private void OnItemChanged(int index, string propertyName)
        {
            if (ItemChanged != null)
                ItemChanged(this, new NotifyCollectionChangeEventArgs(index, propertyName));
        }
    }
}
