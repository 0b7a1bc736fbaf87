// Stand-in for Prism 4 region navigation (Microsoft.Practices.Prism.Regions): navigation service, journal and navigation-aware views.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using CommonServiceLocator;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>Something that can be navigated to a URI.</summary>
    public interface INavigateAsync
    {
        void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback);
    }

    public static class NavigationAsyncExtensions
    {
        public static void RequestNavigate(this INavigateAsync navigation, string target)
        {
            RequestNavigate(navigation, target, r => { });
        }

        public static void RequestNavigate(this INavigateAsync navigation, string target, Action<NavigationResult> navigationCallback)
        {
            if (target == null) throw new ArgumentNullException("target");
            navigation.RequestNavigate(new Uri(target, UriKind.RelativeOrAbsolute), navigationCallback);
        }

        public static void RequestNavigate(this INavigateAsync navigation, Uri target)
        {
            navigation.RequestNavigate(target, r => { });
        }
    }

    /// <summary>Lets a view or view model take part in navigation.</summary>
    public interface INavigationAware
    {
        bool IsNavigationTarget(NavigationContext navigationContext);

        void OnNavigatedTo(NavigationContext navigationContext);

        void OnNavigatedFrom(NavigationContext navigationContext);
    }

    /// <summary>Lets the active view or view model refuse to be navigated away from.</summary>
    public interface IConfirmNavigationRequest : INavigationAware
    {
        void ConfirmNavigationRequest(NavigationContext navigationContext, Action<bool> continuationCallback);
    }

    public class NavigationContext
    {
        public NavigationContext(IRegionNavigationService navigationService, Uri uri)
        {
            NavigationService = navigationService;
            Uri = uri;
        }

        public IRegionNavigationService NavigationService { get; private set; }

        public Uri Uri { get; private set; }
    }

    public class NavigationResult
    {
        public NavigationResult(NavigationContext context, bool? result)
        {
            Context = context;
            Result = result;
        }

        public NavigationResult(NavigationContext context, Exception error)
        {
            Context = context;
            Error = error;
            Result = false;
        }

        public NavigationContext Context { get; private set; }

        public bool? Result { get; private set; }

        public Exception Error { get; private set; }
    }

    public interface IRegionNavigationJournalEntry
    {
        Uri Uri { get; set; }
    }

    public class RegionNavigationJournalEntry : IRegionNavigationJournalEntry
    {
        public Uri Uri { get; set; }

        public override string ToString()
        {
            return Uri != null ? Uri.ToString() : base.ToString();
        }
    }

    /// <summary>Back and forward history of a region's navigation.</summary>
    public interface IRegionNavigationJournal
    {
        bool CanGoBack { get; }

        bool CanGoForward { get; }

        IRegionNavigationJournalEntry CurrentEntry { get; }

        INavigateAsync NavigationTarget { get; set; }

        void GoBack();

        void GoForward();

        void RecordNavigation(IRegionNavigationJournalEntry entry);

        void Clear();
    }

    public class RegionNavigationJournal : IRegionNavigationJournal
    {
        private readonly Stack<IRegionNavigationJournalEntry> backStack = new Stack<IRegionNavigationJournalEntry>();
        private readonly Stack<IRegionNavigationJournalEntry> forwardStack = new Stack<IRegionNavigationJournalEntry>();
        private bool isNavigatingInternal;

        public INavigateAsync NavigationTarget { get; set; }

        public IRegionNavigationJournalEntry CurrentEntry { get; private set; }

        public bool CanGoBack
        {
            get { return backStack.Count > 0; }
        }

        public bool CanGoForward
        {
            get { return forwardStack.Count > 0; }
        }

        public void GoBack()
        {
            if (!CanGoBack) return;
            var entry = backStack.Peek();
            InternalNavigate(entry, () =>
            {
                if (CurrentEntry != null) forwardStack.Push(CurrentEntry);
                backStack.Pop();
                CurrentEntry = entry;
            });
        }

        public void GoForward()
        {
            if (!CanGoForward) return;
            var entry = forwardStack.Peek();
            InternalNavigate(entry, () =>
            {
                if (CurrentEntry != null) backStack.Push(CurrentEntry);
                forwardStack.Pop();
                CurrentEntry = entry;
            });
        }

        public void RecordNavigation(IRegionNavigationJournalEntry entry)
        {
            if (isNavigatingInternal) return;
            if (CurrentEntry != null) backStack.Push(CurrentEntry);
            forwardStack.Clear();
            CurrentEntry = entry;
        }

        public void Clear()
        {
            CurrentEntry = null;
            backStack.Clear();
            forwardStack.Clear();
        }

        private void InternalNavigate(IRegionNavigationJournalEntry entry, Action onSuccess)
        {
            isNavigatingInternal = true;
            try
            {
                NavigationTarget.RequestNavigate(entry.Uri, result =>
                {
                    if (result.Result == true) onSuccess();
                });
            }
            finally
            {
                // The flag is cleared as soon as RequestNavigate returns. Prism clears it inside
                // the navigation callback instead. When a confirmation is answered later,
                // RecordNavigation then records a back or forward move here, but not in Prism.
                isNavigatingInternal = false;
            }
        }
    }

    public interface IRegionNavigationService : INavigateAsync
    {
        IRegion Region { get; set; }

        IRegionNavigationJournal Journal { get; }
    }

    /// <summary>
    /// Navigates a region to a view named by a URI: asks the active views to confirm, tells them
    /// they are left, reuses a view of that name that accepts the request or resolves a new one
    /// from the container (registered for object under the view's name), activates it, records
    /// the journal entry and tells the view it was navigated to.
    /// </summary>
    public class RegionNavigationService : IRegionNavigationService
    {
        private readonly RegionNavigationJournal journal = new RegionNavigationJournal();

        public RegionNavigationService()
        {
            journal.NavigationTarget = this;
        }

        public IRegion Region { get; set; }

        public IRegionNavigationJournal Journal
        {
            get { return journal; }
        }

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback)
        {
            if (navigationCallback == null) throw new ArgumentNullException("navigationCallback");
            var context = new NavigationContext(this, target);
            try
            {
                var activeViews = Region.ActiveViews.ToList();
                Confirm(activeViews, 0, context, confirmed =>
                {
                    if (confirmed)
                        ExecuteNavigation(context, activeViews, navigationCallback);
                    else
                        navigationCallback(new NavigationResult(context, false));
                });
            }
            catch (Exception e)
            {
                navigationCallback(new NavigationResult(context, e));
            }
        }

        private void Confirm(List<object> views, int index, NavigationContext context, Action<bool> done)
        {
            if (index == views.Count)
            {
                done(true);
                return;
            }
            var confirmers = NavigationParticipants<IConfirmNavigationRequest>(views[index]);
            ConfirmEach(confirmers, 0, context, ok =>
            {
                if (ok) Confirm(views, index + 1, context, done);
                else done(false);
            });
        }

        private static void ConfirmEach(List<IConfirmNavigationRequest> confirmers, int index, NavigationContext context, Action<bool> done)
        {
            if (index == confirmers.Count)
            {
                done(true);
                return;
            }
            confirmers[index].ConfirmNavigationRequest(context, ok =>
            {
                if (ok) ConfirmEach(confirmers, index + 1, context, done);
                else done(false);
            });
        }

        private void ExecuteNavigation(NavigationContext context, List<object> activeViews, Action<NavigationResult> navigationCallback)
        {
            try
            {
                foreach (var active in activeViews)
                    foreach (var aware in NavigationParticipants<INavigationAware>(active))
                        aware.OnNavigatedFrom(context);

                object view = LoadContent(context);
                Region.Activate(view);
                journal.RecordNavigation(new RegionNavigationJournalEntry { Uri = context.Uri });
                foreach (var aware in NavigationParticipants<INavigationAware>(view))
                    aware.OnNavigatedTo(context);
                navigationCallback(new NavigationResult(context, true));
            }
            catch (Exception e)
            {
                navigationCallback(new NavigationResult(context, e));
            }
        }

        private object LoadContent(NavigationContext context)
        {
            string contract = ContractName(context.Uri);
            var candidates = Region.Views.Where(v => v.GetType().Name == contract || v.GetType().FullName == contract).ToList();
            var accepting = candidates.FirstOrDefault(v => NavigationParticipants<INavigationAware>(v).All(n => n.IsNavigationTarget(context)));
            if (accepting != null) return accepting;

            object view;
            try
            {
                view = ServiceLocator.Current.GetInstance<object>(contract);
            }
            catch (ActivationException e)
            {
                throw new InvalidOperationException("Cannot create navigation target '" + contract + "'.", e);
            }
            // An unregistered name that the container turns into a bare object throws here. Prism
            // returns whatever the service locator gives and adds it to the region.
            if (view == null || view.GetType() == typeof(object))
                throw new InvalidOperationException("Cannot create navigation target '" + contract + "': no view is registered under that name.");
            if (!Region.Views.Contains(view))
                Region.Add(view);
            return view;
        }

        /// <summary>The URI's path without query: the view's name.</summary>
        private static string ContractName(Uri uri)
        {
            string text = uri.IsAbsoluteUri ? uri.AbsolutePath : uri.OriginalString;
            int query = text.IndexOf('?');
            if (query >= 0) text = text.Substring(0, query);
            // Slashes are trimmed at both ends here, while Prism trims only the leading ones. So a
            // target such as "View/" is looked up as "View" here, but as "View/" in Prism.
            return text.Trim('/');
        }

        /// <summary>The view and its data context, where they implement T.</summary>
        private static List<T> NavigationParticipants<T>(object view) where T : class
        {
            var result = new List<T>();
            var own = view as T;
            if (own != null) result.Add(own);
            var element = view as FrameworkElement;
            var context = element == null ? null : element.DataContext as T;
            if (context != null && !ReferenceEquals(context, own)) result.Add(context);
            return result;
        }
    }
}
