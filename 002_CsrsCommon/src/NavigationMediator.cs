/*
 * Tracks navigation between modules and their tasks, carrying a CsrsNavigationContext that records
 * where the user came from and where they are going. SelectTask opens the target module through
 * SelectModule and then opens the task. Each step uses an INavigation resolved from the container
 * under a key built from the module name. The mediator holds the current context only while a
 * select call runs. It also remembers the last completed context and the last module whose task
 * was opened, and it unselects that module's task when a task in a different module opens.
 */
using System;
using System.Collections.Generic;
using Csrs.Common.CommonEntities.Enumeration;
using Csrs.Common.Interfaces;

namespace Csrs.Common
{
    public class CsrsNavigationContext
    {
        /// <summary>
        /// AllowBack starts false and Query stays null with this constructor; the mediator fills in
        /// the To fields later.
        /// </summary>
        public CsrsNavigationContext(string fromModule, string fromTaskID)
        {
            FromModule = fromModule;
            FromTaskID = fromTaskID;
        }

        public CsrsNavigationContext(string fromModule, string fromTaskID, IDictionary<string, object> query)
        {
            FromModule = fromModule;
            FromTaskID = fromTaskID;
            Query = query;
        }

        public Boolean AllowBack { get; set; }
        /// <summary>Whether the screen reached may return (the stiffener library's name for AllowBack).</summary>
        public bool CanReturn => AllowBack;
        public string FromModule { get; set; }
        public string ToModule { get; set; }
        public string FromTaskID { get; set; }
        public string ToTaskID { get; set; }

        public IDictionary<string, object> Query { get; set; }
        // The query, and the module and task the screen was opened from (a return goes back to them).
        public IDictionary<string, object> Parameters => Query;
        /// <summary>
        /// Caller returns FromModule; RegionName and Target both return FromTaskID, the task
        /// navigated from.
        /// </summary>
        public string Caller => FromModule;
        public string RegionName => FromTaskID;
        /// <summary>The module and task to go back to, and the navigation to a module's view with its parameters.</summary>
        public string Source => FromModule;
        public string Target => FromTaskID;
        public bool HasReturnTarget => AllowBack;
        public IDictionary<string, object> NamedParameters => Query;
        /// <summary>
        /// Fills only the From fields: module becomes FromModule and view becomes FromTaskID.
        /// ToModule and ToTaskID stay null until SelectTask or SelectModule set them.
        /// </summary>
        public static CsrsNavigationContext GetNavigateUrl(string module, string view, IDictionary<string, object> parameters) => new CsrsNavigationContext(module, view, parameters);
    }

    public partial class NavigationMediator : INavigationMediator
    {
        /// <summary>
        /// Non-null only while a select call runs. Code invoked by Navigate during that call can
        /// read it through Context; afterwards Context returns null.
        /// </summary>
        private CsrsNavigationContext m_context;
        private CsrsNavigationContext m_prevContext;
        /// <summary>
        /// Set by SelectTask so that the nested SelectModule call leaves m_context in place instead
        /// of clearing it.
        /// </summary>
        private bool m_IsFromSelectTask;
        /// <summary>
        /// The module of the last task opened. It changes only when a task navigation succeeds in a
        /// different module.
        /// </summary>
        private string m_prevModule;

        public NavigationMediator()
        {
        }

        public CsrsNavigationContext Context
        {
            get { return m_context; }
        }

        public CsrsNavigationContext GetPreviousContext()
        {
            // ToTaskID is empty only when SelectTask was given no task ID. In that case the
            // previous module's current task is filled in on first read.
            if (m_prevContext != null && String.IsNullOrEmpty(m_prevContext.ToTaskID))
            {
                m_prevContext.ToTaskID = GetPreviousTaskID();
            }
            return m_prevContext;
        }

        /// <summary>
        /// Select the task by setting current module, opening the task and setting command context.
        /// </summary>
        /// <param name="module"></param>
        /// <param name="taskID"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public bool SelectTask(string module, string taskID, CsrsNavigationContext context = null)
        {
            bool result = false;
            try
            {
                // Set before navigating, and kept even if the navigation later fails.
                AppContext.Current.CurrentModule = module;

                m_context = context;
                if (m_context == null)
                {
                    // With no caller context, the origin is the previous module and the task that
                    // module currently has open.
                    m_context = new CsrsNavigationContext(m_prevModule, GetPreviousTaskID());
                }
                m_context.ToModule = module;
                m_context.ToTaskID = taskID;
                // The ribbon follows the module being left, not the one entered. Any other
                // previous module leaves the ribbon as it is.
                if (m_prevModule == "BasicDataModule")
                {
                    RibbonVisibility.Current.SelectBasicData(true);
                }
                else if (m_prevModule == "LongitudinalModelingModule")
                {
                    RibbonVisibility.Current.SelectBasicData(false);
                }

                m_IsFromSelectTask = true;
                // SelectModule reassigns m_context from the caller's context and builds a fresh
                // one when that context is null. The flag stops it from clearing m_context before
                // the task step.
                if (SelectModule(module, context))
                {
                    // For "BasicDataModule" this resolves "BasicDataModuleTaskNavigation". Because
                    // of ||, Navigate runs only when IsValid returns false.
                    string taskNavigationKey = module + "TaskNavigation";
                    var taskNavigation = CsrsFrameworkHelper.ResolveContainerObject<INavigation>(taskNavigationKey);
                    result = taskNavigation.IsValid(taskID) || taskNavigation.Navigate(taskID);
                    if (result)
                    {
                        // Only a successful navigation moves m_prevModule, so after a failed
                        // attempt the old module's task stays selected.
                        UnselectPreviousTask(module);
                    }
                }
                m_IsFromSelectTask = false;
                // A completed call, successful or not, becomes the previous context. An exception
                // skips this step and keeps the older one.
                m_prevContext = m_context;
                m_context = null;
                return result;
            }
            catch (Exception ex)
            {
                CsrsFrameworkHelper.Log(ex.Message, EnumCategory.Exception, EnumPriority.High);
                m_IsFromSelectTask = false;
                m_context = null;
            }
            return false;
        }

        /// <summary>
        /// Select the module by opening it and setting command context.
        /// </summary>
        /// <param name="module"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        public bool SelectModule(string module, CsrsNavigationContext context = null)
        {
            bool result = false;
            try
            {
                m_context = context;
                if (m_context == null)
                {
                    m_context = new CsrsNavigationContext(m_prevModule, GetPreviousTaskID());
                }
                m_context.ToModule = module;

                string moduleNavigationKey = module + "ModuleNavigation";
                var moduleNavigation = CsrsFrameworkHelper.ResolveContainerObject<INavigation>(moduleNavigationKey);
                // Modules are opened with a null task ID through their "<module>ModuleNavigation"
                // entry.
                result = moduleNavigation.IsValid(null) || moduleNavigation.Navigate(null);

                if (!m_IsFromSelectTask)
                {
                    m_context = null;
                }
                return result;
            }
            catch (Exception ex)
            {
                CsrsFrameworkHelper.Log(ex.Message, EnumCategory.Exception, EnumPriority.High);
                m_IsFromSelectTask = false;
                m_context = null;
            }
            return false;
        }

        public void Reset()
        {
            m_context = null;
            // Unselects the last module's task but keeps m_prevModule, so GetPreviousTaskID still
            // reads that module.
            UnselectModule();
        }

        private bool IsSelected(string moduleID, string taskID)
        {
            string moduleNavigationKey = moduleID + "ModuleNavigation";
            var moduleNavigation = CsrsFrameworkHelper.ResolveContainerObject<INavigation>(moduleNavigationKey);

            string taskNavigationKey = moduleID + "TaskNavigation";
            var taskNavigation = CsrsFrameworkHelper.ResolveContainerObject<INavigation>(taskNavigationKey);

            return moduleNavigation.IsValid(null) && taskNavigation.IsValid(taskID);
        }

        private string GetPreviousTaskID()
        {
            string taskID = null;
            // Before any task has opened there is no previous module, so the origin task is null.
            if (m_prevModule != null)
            {
                string taskNavigationKey = m_prevModule + "TaskNavigation";
                var taskNavigation = CsrsFrameworkHelper.ResolveContainerObject<INavigation>(taskNavigationKey);
                taskID = taskNavigation.TaskID;
            }
            return taskID;
        }

        private void UnselectPreviousTask(string currentModule)
        {
            // CompareOrdinal treats a null previous module as different, so the first successful
            // task records its module without unselecting anything.
            if (String.CompareOrdinal(m_prevModule, currentModule) != 0)
            {
                UnselectModule();
                m_prevModule = currentModule;
            }
        }

        private void UnselectModule()
        {
            if (!string.IsNullOrEmpty(m_prevModule))
            {
                string taskNavigationKey = m_prevModule + "TaskNavigation";
                var taskNavigation = CsrsFrameworkHelper.ResolveContainerObject<INavigation>(taskNavigationKey);
                taskNavigation.UnSelect();
            }
        }

        public bool IsValid(string moduleId)
        {
            string moduleNavigationKey = moduleId + "ModuleNavigation";
            var moduleNavigation = CsrsFrameworkHelper.ResolveContainerObject<INavigation>(moduleNavigationKey);
            return moduleNavigation.IsValid(null);
        }

        public bool IsValid(string moduleId, string taskID)
        {
            string taskNavigationKey = moduleId + "TaskNavigation";
            var taskNavigation = CsrsFrameworkHelper.ResolveContainerObject<INavigation>(taskNavigationKey);
            return taskNavigation.IsValid(taskID);
        }
    }

    /// <summary>Goes to a module's task, handing it the context.</summary>
    public static class NavigationUtil
    {
        public static bool NavigateToView(INavigationMediator navigationMediator, string moduleID, string taskID, CsrsNavigationContext context)
        {
            // Returns SelectTask's result, which is false both on a failed navigation and after a
            // logged exception.
            return navigationMediator.SelectTask(moduleID, taskID, context);
        }
    }
}
