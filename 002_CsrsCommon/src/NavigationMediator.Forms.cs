/*
 * Adds navigation entry points and read-only views of the current location to NavigationMediator.
 * Every navigate method and the setters of ActiveView_EventId and Selection go through SelectTask.
 * The getters build fresh objects from m_prevModule and GetPreviousTaskID and return null whenever
 * m_prevModule is null. Breadcrumb is a separate list that this navigation never touches.
 */
using System.Collections.Generic;
using System.Collections.Specialized;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Constants;
using Csrs.Common.Interfaces;

namespace Csrs.Common
{
    /// <summary>
    /// The forms the module navigation views call; SelectTask does the work, and the current module
    /// and task (m_prevModule and its task navigation's TaskID) are what they read.
    /// </summary>
    public partial class NavigationMediator
    {
        /// <summary>
        /// Being getter-only, the property keeps one list for the mediator's lifetime, though
        /// callers can still add or remove entries on it directly.
        /// </summary>
        public List<Selection> Breadcrumb { get; } = new List<Selection>();

        public void AddBreadcrumb(string moduleName, string viewName, object args)
        {
            // Entries are appended in call order with no duplicate check, so visiting one view
            // twice leaves two entries; args is stored untyped as EntityKey.
            Breadcrumb.Add(new Selection { ModuleName = moduleName, ViewName = viewName, EntityKey = args });
        }

        public void ClearBreadcrumb()
        {
            Breadcrumb.Clear();
        }

        public void ClearHistory()
        {
            // Only the stored context is dropped and m_prevModule stays, so QueryParams then
            // returns a collection holding just the menu binding key.
            m_prevContext = null;
        }

        public string PreviousModuleName
        {
            get { return m_prevModule; }
        }

        /// <summary>
        /// Discards SelectTask's result; NavigateToView is the form to use when the caller needs
        /// it.
        /// </summary>
        public void NavigateTo(string moduleName, string viewName)
        {
            SelectTask(moduleName, viewName);
        }

        public bool NavigateToView(string moduleName, string viewName)
        {
            return SelectTask(moduleName, viewName);
        }

        public bool Navigate(string moduleName, string viewName, object args)
        {
            // An args object that is not a CsrsNavigationContext becomes null through the as cast
            // instead of throwing, so SelectTask receives a null context.
            return SelectTask(moduleName, viewName, args as CsrsNavigationContext);
        }

        public ViewRegionInfo ActiveView_EventId
        {
            // A new ViewRegionInfo is built on every read, so two reads are never the same
            // reference; the task ID fills the Region slot that the setter passes back as the view
            // name.
            get { return m_prevModule == null ? null : new ViewRegionInfo(m_prevModule, GetPreviousTaskID()); }
            set
            {
                // Assigning null is ignored rather than clearing the current location; the same
                // holds for Selection.
                if (value != null)
                {
                    SelectTask(value.Module, value.Region);
                }
            }
        }

        public Selection Selection
        {
            get { return m_prevModule == null ? null : new Selection { ModuleName = m_prevModule, ViewName = GetPreviousTaskID() }; }
            set
            {
                if (value != null)
                {
                    SelectTask(value.ModuleName, value.ViewName);
                }
            }
        }

        public Selection CurrentTask
        {
            get { return Selection; }
        }

        public bool NavigateToTask(CsrsModule module, CsrsTask task, object args)
        {
            // The enum values pass as their ToString member names, so SelectTask receives
            // identifier text as the module and view names.
            return Navigate(module.ToString(), task.ToString(), args);
        }

        public object ReferenceElementName
        {
            get { return m_prevModule; }
        }

        public NameValueCollection QueryParams
        {
            get
            {
                if (m_prevModule == null)
                {
                    return null;
                }
                var query = new NameValueCollection();
                // Each query value is converted with ToString, a null value is stored as null, and
                // a repeated key overwrites the earlier one.
                if (m_prevContext != null && m_prevContext.Query != null)
                {
                    foreach (KeyValuePair<string, object> item in m_prevContext.Query)
                    {
                        query[item.Key] = item.Value == null ? null : item.Value.ToString();
                    }
                }
                // Set last, so any query entry under the menu binding key is replaced by the
                // current module name.
                query[QueryNames.MenuBindingKey] = m_prevModule;
                return query;
            }
        }
    }
}
