/*
 * Wraps a generic dictionary and raises before and after events around adds, changes and removals
 * made through the indexer, Add(key, value) and Remove(key). Each before event shares one args
 * object with its after event. A handler that sets KeepChanges to false cancels the change, and
 * the after event is then not raised. The KeyValuePair members, Clear and every non-generic
 * IDictionary member go straight to the wrapped dictionary without events. The second constructor
 * wraps the caller's own dictionary, so changes made directly to it show here but raise nothing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections;

namespace Csrs.Common.StructuralObjects
{
    /// <summary>
    ///   Wraps any dictionary and adds support for observing the changes made to the key/value pairs in the dictionary.
    /// </summary>
    /// <typeparam name = "TKey">The generic type of the dictionary keys.</typeparam>
    /// <typeparam name = "TValue">The generic type of the dictionary values.</typeparam>
    [Serializable]
    public class ObservableDictionary<TKey, TValue> : IDictionary<TKey, TValue>, IDictionary
    {
        /// <summary>
        /// Receives all generic reads and writes; the wrapper keeps no copy of its own.
        /// </summary>
        readonly IDictionary<TKey, TValue> _internalDictionary;
        public ObservableDictionary()
        {
            _internalDictionary = new Dictionary<TKey, TValue>();
            // The same object viewed as non-generic IDictionary, used by the explicit IDictionary
            // members and the CopyTo and sync members at the end.
            m_dictionary = (IDictionary)_internalDictionary;
        }

        /// <summary>
        ///   Initializes a new instance of the <see cref = "ObservableDictionary{TKey,TValue}" /> class.
        /// </summary>
        /// <param name = "dictionary">The dictionary to wrap.</param>
        public ObservableDictionary(IDictionary<TKey, TValue> dictionary)
        {
            if (dictionary == null)
            {
                throw new ArgumentNullException("dictionary");
            }

            _internalDictionary = dictionary;
            // The as cast yields null when the wrapped dictionary does not implement IDictionary;
            // the non-generic members then throw NullReferenceException, while the generic ones
            // keep working.
            m_dictionary = dictionary as IDictionary;
        }

        /// <summary>
        ///   Occurs before an entry is added.
        /// </summary>
        public event EventHandler<ObservableDictionaryEventArgs<TKey, TValue>> AddingEntry;

        /// <summary>
        ///   Occurs after an entry is added.
        /// </summary>
        public event EventHandler<ObservableDictionaryEventArgs<TKey, TValue>> AddedEntry;

        /// <summary>
        ///   Occurs before an entry is changed.
        /// </summary>
        public event EventHandler<ObservableDictionaryEventArgs<TKey, TValue>> ChangingEntry;

        /// <summary>
        ///   Occurs after an entry was changed.
        /// </summary>
        public event EventHandler<ObservableDictionaryEventArgs<TKey, TValue>> ChangedEntry;

        /// <summary>
        ///   Occurs before an entry is removed.
        /// </summary>
        public event EventHandler<ObservableDictionaryEventArgs<TKey, TValue>> RemovingEntry;

        /// <summary>
        ///   Occurs after an entry is removed.
        /// </summary>
        public event EventHandler<ObservableDictionaryEventArgs<TKey, TValue>> RemovedEntry;

        /// <summary>
        ///   Raises an event before an entry is added.
        /// </summary>
        protected virtual bool OnAdding(ObservableDictionaryEventArgs<TKey, TValue> e)
        {
            // KeepChanges starts true, so with no handler, or with handlers that leave it alone,
            // the add goes ahead. All handlers share the same args object, so the value left by
            // the last one decides.
            if (AddingEntry != null)
            {
                AddingEntry(this, e);
                return e.KeepChanges;
            }

            return true;
        }

        /// <summary>
        ///   Raises an event after an entry is added.
        /// </summary>
        protected virtual void OnAdded(ObservableDictionaryEventArgs<TKey, TValue> e)
        {
            if (AddedEntry != null)
            {
                AddedEntry(this, e);
            }
        }

        /// <summary>
        ///   Raises an event before an entry is removed.
        /// </summary>
        protected virtual bool OnRemoving(ObservableDictionaryEventArgs<TKey, TValue> e)
        {
            // Same veto rule as OnAdding, applied to removals.
            if (RemovingEntry != null)
            {
                RemovingEntry(this, e);
                return e.KeepChanges;
            }

            return true;
        }

        /// <summary>
        ///   Raises an event after an entry is removed.
        /// </summary>
        protected virtual void OnRemoved(ObservableDictionaryEventArgs<TKey, TValue> e)
        {
            if (RemovedEntry != null)
            {
                RemovedEntry(this, e);
            }
        }

        /// <summary>
        ///   Raises an event before an entry is changed.
        /// </summary>
        protected virtual bool OnChanging(ObservableDictionaryEventArgs<TKey, TValue> e)
        {
            // Same veto rule as OnAdding, applied to changes of an existing key.
            if (ChangingEntry != null)
            {
                ChangingEntry(this, e);
                return e.KeepChanges;
            }

            return true;
        }

        /// <summary>
        ///   Raises an event after an entry is changed.
        /// </summary>
        protected virtual void OnChanged(ObservableDictionaryEventArgs<TKey, TValue> e)
        {
            if (ChangedEntry != null)
            {
                ChangedEntry(this, e);
            }
        }

        #region IDictionary<TKey,TValue> Members

        public ICollection<TValue> Values
        {
            get { return _internalDictionary.Values; }
        }

        public ICollection<TKey> Keys
        {
            get { return _internalDictionary.Keys; }
        }

        public TValue this[TKey key]
        {
            get
            {
                TValue value;
                // A missing key returns default(TValue) instead of throwing, so with int values a
                // missing key and a stored 0 both read as 0; use TryGetValue or ContainsKey to
                // tell them apart.
                if (_internalDictionary.TryGetValue(key, out value))
                {
                    return value;
                }

                return default(TValue);
            }
            set
            {
                // One args object serves the before and after event of whichever branch runs.
                var e = new ObservableDictionaryEventArgs<TKey, TValue>(key, value);

                // An existing key takes the Changing/Changed path and a new key the Adding/Added
                // path; a vetoed set leaves the dictionary untouched.
                if (_internalDictionary.ContainsKey(key))
                {
                    if (OnChanging(e))
                    {
                        _internalDictionary[key] = value;
                        OnChanged(e);
                    }
                }
                else
                {
                    if (OnAdding(e))
                    {
                        _internalDictionary.Add(key, value);
                        OnAdded(e);
                    }
                }
            }
        }

        public void Add(TKey key, TValue value)
        {
            var e = new ObservableDictionaryEventArgs<TKey, TValue>(key, value);
            if (OnAdding(e))
            {
                // Removing first lets Add overwrite an existing key instead of throwing, but the
                // overwrite is reported as Adding/Added, not Changing/Changed, and raises no
                // remove events. Example: with {k:1}, Add(k, 2) leaves {k:2} and raises
                // AddingEntry and AddedEntry with value 2.
                _internalDictionary.Remove(key); //Adding for the First time Needs to Add Again
                _internalDictionary.Add(key, value);
                OnAdded(e);
            }
        }

        public bool ContainsKey(TKey key)
        {
            return _internalDictionary.ContainsKey(key);
        }

        public bool Remove(TKey key)
        {
            bool result = false;
            // The current value is read before the event is raised. A missing key returns false.
            TValue current;
            if (!_internalDictionary.TryGetValue(key, out current))
            {
                return false;
            }

            // Handlers see the value that is about to be removed.
            var e = new ObservableDictionaryEventArgs<TKey, TValue>(key, current);
            if (OnRemoving(e))
            {
                result = _internalDictionary.Remove(key);
            }

            // RemovedEntry fires only when the removal happened, so a vetoed removal returns
            // false, just as a missing key does.
            if (result)
            {
                OnRemoved(e);
            }

            return result;
        }

        public bool TryGetValue(TKey key, out TValue value)
        {
            return _internalDictionary.TryGetValue(key, out value);
        }

        #endregion

        #region ICollection<KeyValuePair<TKey,TValue>> Members

        public void Add(KeyValuePair<TKey, TValue> item)
        {
            // Bypasses OnAdding and OnAdded, so there are no events and no veto; with a Dictionary
            // underneath, a duplicate key throws instead of overwriting as Add(key, value) does.
            _internalDictionary.Add(item.Key, item.Value);
        }

        public void Clear()
        {
            // Clears without events, so listeners that track entries through RemovedEntry are not
            // told.
            _internalDictionary.Clear();
        }

        public bool Contains(KeyValuePair<TKey, TValue> item)
        {
            return _internalDictionary.Contains(item);
        }

        public void CopyTo(KeyValuePair<TKey, TValue>[] array, int arrayIndex)
        {
            _internalDictionary.CopyTo(array, arrayIndex);
        }

        public int Count
        {
            get { return _internalDictionary.Count; }
        }

        public bool IsReadOnly
        {
            get { return _internalDictionary.IsReadOnly; }
        }

        public bool Remove(KeyValuePair<TKey, TValue> item)
        {
            // Removes without RemovingEntry or RemovedEntry; the pair must match both key and
            // value.
            return _internalDictionary.Remove(item);
        }

        #endregion

        #region IEnumerable<KeyValuePair<TKey,TValue>> Members

        public IEnumerator<KeyValuePair<TKey, TValue>> GetEnumerator()
        {
            return _internalDictionary.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _internalDictionary.GetEnumerator();
        }

        #endregion

        #region IDictionary Members

        /// <summary>
        /// The non-generic members act on the same underlying dictionary as the generic ones, so
        /// their changes show through both views but raise no events.
        /// </summary>
        private IDictionary m_dictionary;
        ICollection IDictionary.Keys
        {
            get { return m_dictionary.Keys; }
        }

        ICollection IDictionary.Values
        {
            get { return m_dictionary.Values; }
        }

        object IDictionary.this[object key]
        {
            get { return m_dictionary[key]; }
            // Setting through the non-generic indexer skips the change and add events that the
            // generic indexer raises.
            set { m_dictionary[key] = value; }
        }

        void IDictionary.Add(object key, object value)
        {
            m_dictionary.Add(key, value);
        }

        void IDictionary.Clear()
        {
            m_dictionary.Clear();
        }

        bool IDictionary.Contains(object key)
        {
            return m_dictionary.Contains(key);
        }

        IDictionaryEnumerator IDictionary.GetEnumerator()
        {
            return m_dictionary.GetEnumerator();
        }

        void IDictionary.Remove(object key)
        {
            m_dictionary.Remove(key);
        }

        bool IDictionary.IsFixedSize
        {
            get { return m_dictionary.IsFixedSize; }
        }

        #endregion
        public void CopyTo(Array array, int index)
        {
            m_dictionary.CopyTo(array, index);
        }
        public bool IsSynchronized
        {
            get { return m_dictionary.IsSynchronized; }
        }

        public object SyncRoot
        {
            get { return m_dictionary.SyncRoot; }
        }

    }

    public class ObservableDictionaryEventArgs<TKey, TValue> : EventArgs
    {
        private TKey _key;
        private TValue _value;
        public ObservableDictionaryEventArgs(TKey key, TValue value)
        {
            _key = key;
            _value = value;
            // KeepChanges defaults to true, so a before handler must set it to false to cancel;
            // the key and value are fixed at construction, and the after events ignore
            // KeepChanges.
            KeepChanges = true;
        } 
        public bool KeepChanges { get; set; }

        public TKey Key
        {
            get { return _key; }
        }

        public TValue Value
        {
            get { return _value; }
        }
    }
}
