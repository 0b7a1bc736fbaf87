using System;
using Csrs.Common.CommonEntities.Enumeration;

namespace Csrs.Common.Interfaces
{
    /// <summary>
    /// One navigable task; ID parameters default to null.
    /// </summary>
    public interface INavigation
    {
        /// <summary>
        /// Gets the ID of the navigation task
        /// </summary>
        string TaskID { get; }

        /// <summary>
        /// Selects the task represented by task ID 
        /// and returns true if the task was successfully navigated to
        /// </summary>
        /// <param name="ID">The ID.</param>
        /// <returns>System.Boolean</returns>
        bool Navigate(string ID = null);

        /// <summary>
        /// Determines whether this items navigation is currently selected
        /// </summary>
        /// <param name="ID">The id.</param>
        /// <returns>System.Boolean</returns>
        bool IsSelected(string ID = null);

        /// <summary>
        /// Unselects this navigation.
        /// </summary>
        void UnSelect();

        /// <summary>
        /// Determines if this item is valid
        /// </summary>
        /// <param name="ID">The id.</param>
        /// <returns>System.Boolean</returns>
        bool IsValid(string ID = null);

    }

    /// <summary>
    /// Routes module and task selection, and keeps the current and previous context.
    /// </summary>
    public interface INavigationMediator
    {
         /// <summary>
        /// Selects the module based on given module ID and navigation context
        /// Context is nothing but user defined data that needs to passed to the module
        /// e.g Open top of tree view
        /// Forces all semantic navigation link to select their first task
        /// </summary>
        /// <param name="moduleID">The module ID.</param>
        /// <param name="context">Navigation context - User defined data that needs to be passed to the module.</param>
        /// <returns>True on success or false if failed</returns>
        bool SelectModule(string moduleID, CsrsNavigationContext context = null);

        /// <summary>
        /// Navigates to the task represented by task ID 
        /// </summary>
        /// <param name="moduleID">The module ID.</param>
        /// <param name="taskID">The task id.</param>
        /// <param name="context">Navigation context - User defined data that needs to be passed to the module.</param>
        /// <returns>True on success or false if failed</returns>
        bool SelectTask(string moduleID, string taskID, CsrsNavigationContext context = null);

        /// <summary>
        /// Get the context for the current navigation module
        /// This gets over written if it is a valid task navigation
        /// </summary>
        CsrsNavigationContext Context { get; }

        /// <summary>
        /// Resets navigation mediator
        /// </summary>
        void Reset();

        /// <summary>
        /// Gets the context of the previous navigation.
        /// </summary>
        /// <returns></returns>
        CsrsNavigationContext GetPreviousContext();

        /// <summary>
        /// With moduleId null the check runs on the current module.
        /// </summary>
        bool IsValid(string moduleId = null);

        /// <summary>
        /// Checks one task inside the given module.
        /// </summary>
        bool IsValid(string moduleId, string taskID);

        // Forms the module navigation views use; each reaches SelectTask on the current module and task.

        /// <summary>Module of the task selected last; null or empty before the first selection.</summary>
        string PreviousModuleName { get; }

        void NavigateTo(string moduleName, string viewName);

        bool NavigateToView(string moduleName, string viewName);

        /// <summary>args, when a CsrsNavigationContext, is passed on as the navigation context.</summary>
        bool Navigate(string moduleName, string viewName, object args);

        /// <summary>Current module and task; setting it selects that task.</summary>
        ViewRegionInfo ActiveView_EventId { get; set; }

        /// <summary>Current module and task; setting it selects that task.</summary>
        Selection Selection { get; set; }

        /// <summary>Name of the current module; null before the first selection.</summary>
        object ReferenceElementName { get; }

        /// <summary>
        /// Query of the current navigation, with QueryNames.MenuBindingKey holding the current module;
        /// null before the first selection.
        /// </summary>
        System.Collections.Specialized.NameValueCollection QueryParams { get; }

        /// <summary>The current module and task (Selection).</summary>
        Selection CurrentTask { get; }

        bool NavigateToTask(CsrsModule module, CsrsTask task, object args);

        /// <summary>The trail of module and view the shell navigated through.</summary>
        System.Collections.Generic.List<Selection> Breadcrumb { get; }

        void AddBreadcrumb(string moduleName, string viewName, object args);

        void ClearBreadcrumb();

        /// <summary>Forgets the previous module and task.</summary>
        void ClearHistory();
    }

    /// <summary>
    /// A module and a task (view) in it, as ActiveView_EventId gives and takes it.
    /// </summary>
    public class ViewRegionInfo
    {
        public ViewRegionInfo(string module, string region)
        {
            Module = module;
            Region = region;
        }

        public string Module { get; private set; }
        public string Region { get; private set; }
    }

    /// <summary>
    /// A module and a task (view) in it, as INavigationMediator.Selection gives and takes it.
    /// </summary>
    public class Selection
    {
        public string ModuleName { get; set; }
        public string ViewName { get; set; }
        public object EntityKey { get; set; }

        /// <summary>The task: ViewName.</summary>
        public string TaskName
        {
            get { return ViewName; }
        }
    }
}
