using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.StructuralObjects;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows;

namespace Csrs.Common.Validation
{
    /// <summary>
    /// Validation Manager for collecting error and showing on Error window
    /// </summary>
    public partial class ValidationManager
    {
        #region Declarations
        /// <summary>
        /// Delegate for Error Collection changed
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="data"></param>
        public delegate void ErrorListChangeHandler(object sender,
            System.Collections.ObjectModel.ObservableCollection<CsrsValidationError> data);

        /// <summary>
        /// Error collection change event
        /// </summary>
        public static event ErrorListChangeHandler ErrorListChangedEvent;

        /// <summary>
        /// Errors are keyed by the text of their item path, so one field holds at most one error at
        /// a time.
        /// </summary>
        private static ObservableDictionary<string, CsrsValidationError> _uIValidationErrorDictionary = new ObservableDictionary<string, CsrsValidationError>(new System.Collections.Generic.Dictionary<string, CsrsValidationError>());
        /// <summary>
        /// Weak references keep this static map from holding closed screens alive. A target can be
        /// collected, so lookups can yield null.
        /// </summary>
        private static IDictionary<string, WeakReference> _mappedUIElements = new Dictionary<string, WeakReference>();
        /// <summary>
        /// Only stored here and read back through isLoading. Callers use it to turn off
        /// property-change validation during reloads.
        /// </summary>
        private static bool _loading = false;

        private static bool _inError = false;
        #endregion

        /// <summary>
        /// Adds error to the ErrorList
        /// </summary>
        /// <param name="e"></param>
        public static void AddError(CsrsValidationError e)
        {
            // add new error to collection
            if (_uIValidationErrorDictionary.ContainsKey(e.ItemPath.ToString()))
            {
                // The old error for a path is removed before the new one is added, so a repeated
                // error replaces the old one and never throws a duplicate-key exception.
                _uIValidationErrorDictionary.Remove(e.ItemPath.ToString());
            }

            _uIValidationErrorDictionary.Add(e.ItemPath.ToString(), e);
            
            // ErrorList builds a fresh sorted copy on each read, so listeners get a snapshot and
            // never the live dictionary.
            if (ErrorListChangedEvent != null && ErrorList != null)
                ErrorListChangedEvent(null, ErrorList);
        }
        
        /// <summary>
        /// Maps Error with the UI Element
        /// </summary>
        /// <param name="key"></param>
        /// <param name="element"></param>
        public static void MapErrorWithUIElement(string key, FrameworkElement element)
        {
            // Remapping a key reuses the existing weak reference and points it at the new element,
            // so one key always tracks the latest control.
            if (!_mappedUIElements.ContainsKey(key))
                _mappedUIElements.Add(key, new WeakReference(element));
            else
            {
                _mappedUIElements[key].Target = element;
            }
        }
        /// <summary>
        /// Returns the UI element with the key
        /// </summary>
        /// <param name="key"></param>
        /// <returns></returns>
        public static FrameworkElement GetUIElement(string key)
        {
            // Returns null for an unknown key, and also for a known key whose element has been
            // garbage collected.
            if (_mappedUIElements.ContainsKey(key))
                return _mappedUIElements[key].Target as FrameworkElement;
            return null;
        }

        /// <summary>
        /// Returns the list of error elements
        /// </summary>
        /// <returns></returns>
        public static IEnumerable<FrameworkElement> GetUIErrorElements()
        {
            // Entries are never removed, so this can yield nulls for collected elements. Callers
            // must skip them.
            return from W in _mappedUIElements.Values
                   select W.Target as FrameworkElement;

        }
        
        /// <summary>
        /// Removes error from the ErrorList
        /// </summary>
        /// <param name="e"></param>
        public static void RemoveError(CsrsValidationError e)
        {
            // Only the item path of the given error is used, so any error object with the same
            // path removes the stored entry.
            if (_uIValidationErrorDictionary.ContainsKey(e.ItemPath.ToString()))
            {
                _uIValidationErrorDictionary.Remove(e.ItemPath.ToString());
            }

            // Listeners are notified even when nothing was removed.
            if (ErrorListChangedEvent != null && ErrorList != null)
                ErrorListChangedEvent(null, ErrorList);
        }

        /// <summary>
        /// Removes error from the ErrorList
        /// </summary>
        /// <param name="e"></param>
        public static void RemoveError(IEnumerable<CsrsValidationError> e)
        {
            // Each path is removed independently, and listeners are notified once after the whole
            // batch, not per item.
            foreach (CsrsValidationError csrsValidationErrorItem in e)
            {
                if (_uIValidationErrorDictionary.ContainsKey(csrsValidationErrorItem.ItemPath.ToString()))
                {
                    _uIValidationErrorDictionary.Remove(csrsValidationErrorItem.ItemPath.ToString());
                }
            }

            if (ErrorListChangedEvent != null && ErrorList != null)
                ErrorListChangedEvent(null, ErrorList);
        }

        /// <summary>
        /// Removes error from the ErrorList
        /// </summary>
        /// <param name="Key"></param>
        public static void RemoveError(string Key)
        {
            // Unknown keys are ignored, but listeners are still notified.
            if (_uIValidationErrorDictionary.ContainsKey(Key))
            {
                _uIValidationErrorDictionary.Remove(Key);
            }
            if (ErrorListChangedEvent != null && ErrorList != null)
                ErrorListChangedEvent(null, ErrorList);
        }


        /// <summary>
        /// Clears the Error list
        /// </summary>
        public static void ClearError()
        {
            // Listeners receive an empty collection after clearing.
            _uIValidationErrorDictionary.Clear();
            if (ErrorListChangedEvent != null && ErrorList != null)
                ErrorListChangedEvent(null, ErrorList);
        }

        // Turns off validation on property change while tank data reloads; also used for screen
        // validation while tank validation runs with document validation.
        public static void setLoading(bool loading = true)
        {
            _loading = loading;
        }

        public static bool isLoading()
        {
            return _loading;
        }

        public static bool InError
        {
            get
            {
                return _inError;
            }
            set
            {
                _inError = value;
            }
        }

        /// <summary>
        /// Gets the count of the Errors
        /// </summary>
        public static int ErrorCount
        {
            //Return the count of errors in the Collection 
            get
            {
                // This is the number of distinct item paths that have an error, not the number of
                // AddError calls.
                return _uIValidationErrorDictionary.Count();

            }
        }

        public static CsrsValidationError GetError(string Key)
        {
            CsrsValidationError tmp = null;
            // Returns null when no error is stored under the key.
            _uIValidationErrorDictionary.TryGetValue(Key, out tmp);
            return tmp;
        }

        /// <summary>
        /// Gets the error list as an enumeration of CSRSValidationError
        /// </summary>
        public static System.Collections.ObjectModel.ObservableCollection<CsrsValidationError> ErrorList
        {
            //Return the entire error collection 
            get
            {
                // Newest first, ordered by ErrorTime. Every read allocates a new collection, so
                // repeated reads cost a copy each time.
                return new System.Collections.ObjectModel.ObservableCollection<CsrsValidationError>((from p in _uIValidationErrorDictionary select p.Value).OrderByDescending(V => V.ErrorTime));

            }
        }
        
    }
}
