using System.Collections.Generic;
using System.Windows;
using Microsoft.Practices.Unity;
using Infragistics.Windows.Editors;
using Csrs.Common;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Common
{
    /// <summary>
    /// Class for the definition of setting the focus to the previous active view
    /// </summary>
    public class CsrsFocusManager
    {
        /// <summary>
        /// hold the set of last time focused element
        /// </summary>
        private static IDictionary<string, FrameworkElement> m_lastfocusedElement;

        /// <summary>
        /// Variable holds the boolean true when focus manager is raising events
        /// </summary>
        private static bool m_IsFocusManagerRaising = false;

        /// <summary>
        /// hold the view that most recently recorded a focused element
        /// </summary>
        private static string m_lastFocusedView;


        /// <summary>
        /// constructor of class CsrsFocusManager
        /// </summary>
        private CsrsFocusManager()
        { }

        /// <summary>
        /// Sets the last focused element.
        /// </summary>
        /// <param name="view">The view.</param>
        /// <param name="element">The element.</param>
        public static void SetLastFocusedElement(string view, FrameworkElement element)
        {
            // The map is created on first use and shared by every view, keyed by view name.
            m_lastfocusedElement = m_lastfocusedElement ?? new Dictionary<string, FrameworkElement>();

            // A view keeps only its most recent focused element; later entries overwrite the
            // earlier one.
            if (m_lastfocusedElement.ContainsKey(view))
            {
                m_lastfocusedElement[view] = element;
            }
            else
            {
                m_lastfocusedElement.Add(view, element);
            }

            m_lastFocusedView = view;
        }

        /// <summary>
        /// Raises the value change event for the last focused element
        /// </summary>
        public static void RaiseValueChange()
        {
            if (m_lastfocusedElement != null && m_lastfocusedElement.Count > 0)
            {
                // Uses the view that recorded a focused element most recently.
                RaiseValueChange(m_lastFocusedView);
            }
        }

        /// <summary>
        /// Raises the value change event for the last focused element on the view.
        /// </summary>
        /// <param name="viewname">The viewname.</param>
        public static void RaiseValueChange(string viewname)
        {
            if (m_lastfocusedElement != null && !string.IsNullOrEmpty(viewname) && m_lastfocusedElement.ContainsKey(viewname))
            {
                m_lastfocusedElement[viewname].RaiseValueChange();
            }
        }

        /// <summary>
        /// Looks up the active view in the main content region and uses its type name as the key,
        /// so keys passed to SetLastFocusedElement must be view type names for this to match.
        /// </summary>
        public static void RaiseValueChangeforActiveView()
        {
            var view = CsrsFrameworkHelper.GetActiveViewInRegion("MainContentRegion");
            if (view != null)
            {
                RaiseValueChange(view.GetType().Name);
            }
        }

        /// <summary>
        /// Raises the lost focus event.
        /// </summary>
        /// <param name="element">The element.</param>
        public static void RaiseLostFocus(FrameworkElement element)
        {
            if (element != null)
            {
                // The flag lets focus handlers tell synthetic events from real focus changes
                // through GetIsRaisingLostorGotFocus. It is not reset if a handler throws.
                m_IsFocusManagerRaising = true;
                element.RaiseEvent(new RoutedEventArgs(UIElement.LostFocusEvent));
                m_IsFocusManagerRaising = false;
            }
        }

        /// <summary>
        /// Raises the got focus event.
        /// </summary>
        /// <param name="element">The element.</param>
        public static void RaiseGotFocus(FrameworkElement element)
        {
            if (element != null)
            {
                m_IsFocusManagerRaising = true;
                element.RaiseEvent(new RoutedEventArgs(UIElement.GotFocusEvent));
                m_IsFocusManagerRaising = false;
            }
        }

        /// <summary>
        /// Resets the state of the CsrsFocusManager on close tracking.
        /// </summary>
        /// <param name="args">The state of the selected view.</param>
        public static void Reset(ShipModeTypes args)
        {
            // The argument is ignored; every view's remembered element is cleared regardless of
            // ship mode.
            if (m_lastfocusedElement != null)
            {
                m_lastfocusedElement.Clear();
            }
        }

        /// <summary>
        /// Gets the raising state of lost or got focus event.
        /// </summary>
        /// <returns>boolean true or false</returns>
        public static bool GetIsRaisingLostorGotFocus()
        {
            return m_IsFocusManagerRaising;
        }
    }
}
