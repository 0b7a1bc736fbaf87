// Stand-in for Prism 4 Microsoft.Practices.Prism.Regions: regions, their views and the region manager.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using CommonServiceLocator;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>A read-only, observable list of views.</summary>
    public interface IViewsCollection : IEnumerable<object>, INotifyCollectionChanged
    {
        bool Contains(object value);
    }

    /// <summary>A named place in the UI that holds views, some of them active.</summary>
    public interface IRegion : INavigateAsync
    {
        string Name { get; set; }

        IViewsCollection Views { get; }

        IViewsCollection ActiveViews { get; }

        IRegionManager RegionManager { get; set; }

        IRegionNavigationService NavigationService { get; set; }

        IRegionManager Add(object view);

        IRegionManager Add(object view, string viewName);

        IRegionManager Add(object view, string viewName, bool createRegionManagerScope);

        void Remove(object view);

        void Activate(object view);

        void Deactivate(object view);

        object GetView(string viewName);
    }

    public interface IRegionCollection : IEnumerable<IRegion>
    {
        IRegion this[string regionName] { get; }

        void Add(IRegion region);

        bool Remove(string regionName);

        bool ContainsRegionWithName(string regionName);
    }

    public interface IRegionManager
    {
        IRegionCollection Regions { get; }

        IRegionManager CreateRegionManager();
    }

    /// <summary>Lets a view (or its data context) say whether it stays in the region once deactivated.</summary>
    public interface IRegionMemberLifetime
    {
        bool KeepAlive { get; }
    }

    /// <summary>Observable list of views, filled by its region.</summary>
    public class ViewsCollection : IViewsCollection
    {
        private readonly List<object> items = new List<object>();

        public event NotifyCollectionChangedEventHandler CollectionChanged;

        public bool Contains(object value)
        {
            return items.Contains(value);
        }

        public IEnumerator<object> GetEnumerator()
        {
            return items.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        internal void Add(object view)
        {
            items.Add(view);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Add, view, items.Count - 1));
        }

        internal void Remove(object view)
        {
            int index = items.IndexOf(view);
            if (index < 0) return;
            items.RemoveAt(index);
            OnCollectionChanged(new NotifyCollectionChangedEventArgs(NotifyCollectionChangedAction.Remove, view, index));
        }

        private void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            var handler = CollectionChanged;
            if (handler != null) handler(this, e);
        }
    }

    /// <summary>A region in which any number of views may be active.</summary>
    public class Region : IRegion
    {
        private readonly ViewsCollection views = new ViewsCollection();
        private readonly ViewsCollection activeViews = new ViewsCollection();
        private readonly Dictionary<object, string> viewNames = new Dictionary<object, string>();
        private IRegionNavigationService navigationService;

        public string Name { get; set; }

        public IViewsCollection Views
        {
            get { return views; }
        }

        public IViewsCollection ActiveViews
        {
            get { return activeViews; }
        }

        public IRegionManager RegionManager { get; set; }

        public IRegionNavigationService NavigationService
        {
            get
            {
                // The lazy default here is a RegionNavigationService built directly, unlike Prism,
                // whose Region resolves IRegionNavigationService from ServiceLocator.Current the
                // first time the property is read.
                if (navigationService == null)
                    navigationService = new RegionNavigationService { Region = this };
                return navigationService;
            }
            set { navigationService = value; }
        }

        public IRegionManager Add(object view)
        {
            return Add(view, null, false);
        }

        public IRegionManager Add(object view, string viewName)
        {
            if (string.IsNullOrEmpty(viewName))
                throw new ArgumentException("The provided String argument viewName must not be null or empty.", "viewName");
            return Add(view, viewName, false);
        }

        public virtual IRegionManager Add(object view, string viewName, bool createRegionManagerScope)
        {
            if (view == null) throw new ArgumentNullException("view");
            if (views.Contains(view))
                throw new InvalidOperationException("View already exists in region.");
            if (viewName != null && viewNames.ContainsValue(viewName))
                throw new InvalidOperationException("View with name '" + viewName + "' already exists in the region.");

            IRegionManager manager = createRegionManagerScope && RegionManager != null ? RegionManager.CreateRegionManager() : RegionManager;
            if (viewName != null) viewNames[view] = viewName;
            var element = view as DependencyObject;
            if (element != null && manager != null)
                Regions.RegionManager.SetRegionManager(element, manager);
            views.Add(view);
            return manager;
        }

        public virtual void Remove(object view)
        {
            if (!views.Contains(view))
                throw new ArgumentException("The region does not contain the specified view.", "view");
            activeViews.Remove(view);
            views.Remove(view);
            viewNames.Remove(view);
            var element = view as DependencyObject;
            if (element != null && ReferenceEquals(Regions.RegionManager.GetRegionManager(element), RegionManager))
                element.ClearValue(Regions.RegionManager.RegionManagerProperty);
        }

        public virtual void Activate(object view)
        {
            if (!views.Contains(view))
                throw new ArgumentException("The region does not contain the specified view.", "view");
            if (!activeViews.Contains(view))
                activeViews.Add(view);
        }

        /// <summary>
        /// Deactivates the view; a view (or data context) whose IRegionMemberLifetime.KeepAlive is
        /// false then leaves the region, as Prism's RegionMemberLifetimeBehavior does.
        /// </summary>
        public virtual void Deactivate(object view)
        {
            if (!views.Contains(view))
                throw new ArgumentException("The region does not contain the specified view.", "view");
            if (!activeViews.Contains(view)) return;
            activeViews.Remove(view);
            if (!KeepAlive(view))
                Remove(view);
        }

        public object GetView(string viewName)
        {
            if (string.IsNullOrEmpty(viewName))
                throw new ArgumentException("The provided String argument viewName must not be null or empty.", "viewName");
            return viewNames.Where(p => p.Value == viewName).Select(p => p.Key).FirstOrDefault();
        }

        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback)
        {
            NavigationService.RequestNavigate(target, navigationCallback);
        }

        private static bool KeepAlive(object view)
        {
            var lifetime = view as IRegionMemberLifetime;
            if (lifetime == null)
            {
                var element = view as FrameworkElement;
                lifetime = element == null ? null : element.DataContext as IRegionMemberLifetime;
            }
            return lifetime == null || lifetime.KeepAlive;
        }
    }

    /// <summary>A region in which at most one view is active.</summary>
    public class SingleActiveRegion : Region
    {
        public override void Activate(object view)
        {
            object current = ActiveViews.FirstOrDefault();
            if (current != null && current != view)
                Deactivate(current);
            base.Activate(view);
        }
    }

    /// <summary>A region in which every view is active.</summary>
    public class AllActiveRegion : Region
    {
        public override IRegionManager Add(object view, string viewName, bool createRegionManagerScope)
        {
            var manager = base.Add(view, viewName, createRegionManagerScope);
            Activate(view);
            return manager;
        }

        public override void Deactivate(object view)
        {
            throw new InvalidOperationException("Deactivation is not possible in this type of region.");
        }
    }

    /// <summary>The regions of one region manager; adding a region fills it with the views registered for its name.</summary>
    internal class RegionCollection : IRegionCollection
    {
        private readonly IRegionManager owner;
        private readonly List<IRegion> regions = new List<IRegion>();

        public RegionCollection(IRegionManager owner)
        {
            this.owner = owner;
        }

        public IRegion this[string regionName]
        {
            get
            {
                var region = regions.FirstOrDefault(r => r.Name == regionName);
                if (region == null)
                    throw new KeyNotFoundException("The region manager does not contain the " + regionName + " region.");
                return region;
            }
        }

        public void Add(IRegion region)
        {
            if (region == null) throw new ArgumentNullException("region");
            if (region.Name == null)
                throw new InvalidOperationException("The Region Name property cannot be null when adding a region to a region manager.");
            if (ContainsRegionWithName(region.Name))
                throw new ArgumentException("Region with the given name is already registered: " + region.Name);
            regions.Add(region);
            region.RegionManager = owner;
            // Every region added to a collection is filled from the view registry here, including
            // regions made and added in code. In Prism, RegionCollection.Add only registers the
            // region and sets its RegionManager, and filling comes from the auto-populate
            // behaviour that region adapters attach.
            RegionViewRegistry.Populate(region);
        }

        public bool Remove(string regionName)
        {
            var region = regions.FirstOrDefault(r => r.Name == regionName);
            if (region == null) return false;
            regions.Remove(region);
            region.RegionManager = null;
            return true;
        }

        public bool ContainsRegionWithName(string regionName)
        {
            return regions.Any(r => r.Name == regionName);
        }

        public IEnumerator<IRegion> GetEnumerator()
        {
            return regions.ToList().GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }

    /// <summary>
    /// Holds the regions; its attached properties RegionName and RegionManager mark controls in
    /// XAML as regions. A marked control becomes a region (through the adapter mapped to its type)
    /// as soon as a region manager is found on it or an ancestor.
    /// </summary>
    public class RegionManager : IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty =
            DependencyProperty.RegisterAttached("RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(OnRegionNameChanged));

        public static readonly DependencyProperty RegionManagerProperty =
            DependencyProperty.RegisterAttached("RegionManager", typeof(IRegionManager), typeof(RegionManager), new PropertyMetadata(OnRegionManagerChanged));

        private static readonly DependencyProperty CreatedRegionProperty =
            DependencyProperty.RegisterAttached("CreatedRegion", typeof(IRegion), typeof(RegionManager), null);

        private static readonly List<WeakReference> pendingTargets = new List<WeakReference>();

        private readonly RegionCollection regions;

        public RegionManager()
        {
            regions = new RegionCollection(this);
        }

        public IRegionCollection Regions
        {
            get { return regions; }
        }

        public IRegionManager CreateRegionManager()
        {
            return new RegionManager();
        }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            if (regionTarget == null) throw new ArgumentNullException("regionTarget");
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        public static string GetRegionName(DependencyObject regionTarget)
        {
            if (regionTarget == null) throw new ArgumentNullException("regionTarget");
            return regionTarget.GetValue(RegionNameProperty) as string;
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager value)
        {
            if (target == null) throw new ArgumentNullException("target");
            target.SetValue(RegionManagerProperty, value);
        }

        public static IRegionManager GetRegionManager(DependencyObject target)
        {
            if (target == null) throw new ArgumentNullException("target");
            return (IRegionManager)target.GetValue(RegionManagerProperty);
        }

        /// <summary>Creates the regions of marked controls that can now find their region manager.</summary>
        public static void UpdateRegions()
        {
            List<DependencyObject> targets;
            lock (pendingTargets)
            {
                pendingTargets.RemoveAll(w => !w.IsAlive);
                targets = pendingTargets.Select(w => w.Target as DependencyObject).Where(t => t != null).ToList();
            }
            foreach (var target in targets)
                TryCreateRegion(target);
        }

        private static void OnRegionNameChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            if (System.ComponentModel.DesignerProperties.GetIsInDesignMode(d)) return;
            lock (pendingTargets)
            {
                pendingTargets.Add(new WeakReference(d));
            }
            var element = d as FrameworkElement;
            if (element != null)
            {
                element.Loaded += (s, a) => TryCreateRegion(element);
                element.Unloaded += (s, a) => UnregisterRegion(element);
            }
            TryCreateRegion(d);
        }

        private static void OnRegionManagerChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            // Setting a region manager at once creates the regions still waiting for one. In Prism
            // this attached property has no change callback; waiting regions are created by the
            // delayed region creation behaviour when the control loads or when UpdateRegions runs.
            if (e.NewValue != null) UpdateRegions();
        }

        private static void TryCreateRegion(DependencyObject target)
        {
            string name = GetRegionName(target);
            IRegionManager manager = FindRegionManager(target);
            // Without a location provider this stub skips region creation and leaves no trace. In
            // Prism, region creation goes through ServiceLocator.Current, so it fails there
            // instead.
            if (name == null || manager == null || !ServiceLocator.IsLocationProviderSet) return;

            var region = (IRegion)target.GetValue(CreatedRegionProperty);
            if (region == null)
            {
                var mappings = ServiceLocator.Current.GetInstance<RegionAdapterMappings>();
                region = mappings.GetMapping(target.GetType()).Initialize(target, name);
                target.SetValue(CreatedRegionProperty, region);
            }
            if (region.RegionManager == null)
                manager.Regions.Add(region);
        }

        private static void UnregisterRegion(DependencyObject target)
        {
            var region = (IRegion)target.GetValue(CreatedRegionProperty);
            if (region != null && region.RegionManager != null && region.RegionManager.Regions.Contains(region))
                region.RegionManager.Regions.Remove(region.Name);
        }

        private static IRegionManager FindRegionManager(DependencyObject target)
        {
            for (DependencyObject current = target; current != null; current = Parent(current))
            {
                var manager = GetRegionManager(current);
                if (manager != null) return manager;
            }
            return null;
        }

        private static DependencyObject Parent(DependencyObject current)
        {
            return LogicalTreeHelper.GetParent(current) ?? (current is Visual ? VisualTreeHelper.GetParent(current) : null);
        }
    }

    /// <summary>The RegisterViewWithRegion and navigation short-cuts on a region manager.</summary>
    public static class RegionManagerExtensions
    {
        public static IRegionManager RegisterViewWithRegion(this IRegionManager regionManager, string regionName, Type viewType)
        {
            ServiceLocator.Current.GetInstance<IRegionViewRegistry>().RegisterViewWithRegion(regionName, viewType);
            return regionManager;
        }

        public static IRegionManager RegisterViewWithRegion(this IRegionManager regionManager, string regionName, Func<object> getContentDelegate)
        {
            ServiceLocator.Current.GetInstance<IRegionViewRegistry>().RegisterViewWithRegion(regionName, getContentDelegate);
            return regionManager;
        }

        public static IRegionManager AddToRegion(this IRegionManager regionManager, string regionName, object view)
        {
            return regionManager.Regions[regionName].Add(view);
        }

        /// <summary>Navigates the named region; an unknown region gives a failed result.</summary>
        public static void RequestNavigate(this IRegionManager regionManager, string regionName, Uri source, Action<NavigationResult> navigationCallback)
        {
            if (regionManager == null) throw new ArgumentNullException("regionManager");
            if (navigationCallback == null) throw new ArgumentNullException("navigationCallback");
            if (regionManager.Regions.ContainsRegionWithName(regionName))
                regionManager.Regions[regionName].RequestNavigate(source, navigationCallback);
            else
                navigationCallback(new NavigationResult(new NavigationContext(null, source), false));
        }

        public static void RequestNavigate(this IRegionManager regionManager, string regionName, Uri source)
        {
            RequestNavigate(regionManager, regionName, source, r => { });
        }

        public static void RequestNavigate(this IRegionManager regionManager, string regionName, string source, Action<NavigationResult> navigationCallback)
        {
            if (source == null) throw new ArgumentNullException("source");
            RequestNavigate(regionManager, regionName, new Uri(source, UriKind.RelativeOrAbsolute), navigationCallback);
        }

        public static void RequestNavigate(this IRegionManager regionManager, string regionName, string source)
        {
            RequestNavigate(regionManager, regionName, source, r => { });
        }
    }

    internal static class RegionCollectionExtensions
    {
        public static bool Contains(this IRegionCollection regions, IRegion region)
        {
            return regions.Any(r => ReferenceEquals(r, region));
        }
    }

    /// <summary>Views registered for region names; a region gets them when it is created.</summary>
    public interface IRegionViewRegistry
    {
        event EventHandler<ViewRegisteredEventArgs> ContentRegistered;

        IEnumerable<object> GetContents(string regionName);

        void RegisterViewWithRegion(string regionName, Type viewType);

        void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate);
    }

    public class ViewRegisteredEventArgs : EventArgs
    {
        public ViewRegisteredEventArgs(string regionName, Func<object> getViewDelegate)
        {
            RegionName = regionName;
            GetView = getViewDelegate;
        }

        public string RegionName { get; private set; }

        public Func<object> GetView { get; private set; }
    }

    public class RegionViewRegistry : IRegionViewRegistry
    {
        private static readonly System.Runtime.CompilerServices.ConditionalWeakTable<IRegion, object> Hooked = new System.Runtime.CompilerServices.ConditionalWeakTable<IRegion, object>();
        private readonly IServiceLocator locator;
        private readonly List<KeyValuePair<string, Func<object>>> registered = new List<KeyValuePair<string, Func<object>>>();

        public RegionViewRegistry(IServiceLocator locator)
        {
            this.locator = locator;
        }

        /// <summary>
        /// This is a plain event, so the registry holds each subscriber, including the handler that
        /// Populate adds for every region it fills. Prism's RegionViewRegistry keeps its
        /// ContentRegistered handlers as weak delegates.
        /// </summary>
        public event EventHandler<ViewRegisteredEventArgs> ContentRegistered;

        public IEnumerable<object> GetContents(string regionName)
        {
            return registered.Where(p => p.Key == regionName).Select(p => p.Value()).ToList();
        }

        public void RegisterViewWithRegion(string regionName, Type viewType)
        {
            RegisterViewWithRegion(regionName, () => locator.GetInstance(viewType));
        }

        public void RegisterViewWithRegion(string regionName, Func<object> getContentDelegate)
        {
            registered.Add(new KeyValuePair<string, Func<object>>(regionName, getContentDelegate));
            var handler = ContentRegistered;
            if (handler != null) handler(this, new ViewRegisteredEventArgs(regionName, getContentDelegate));
        }

        /// <summary>Adds the views registered for the region's name now and whenever more are registered (Prism's auto-populate behaviour).</summary>
        internal static void Populate(IRegion region)
        {
            // With no location provider the region simply stays empty. Prism's auto-populate
            // behaviour is given its registry and does not go through this check.
            if (!ServiceLocator.IsLocationProviderSet) return;
            var registry = ServiceLocator.Current.GetInstance<IRegionViewRegistry>();
            foreach (var view in registry.GetContents(region.Name))
                AddIfMissing(region, view);
            object mark;
            if (Hooked.TryGetValue(region, out mark)) return;
            Hooked.Add(region, new object());
            registry.ContentRegistered += (s, e) =>
            {
                if (e.RegionName == region.Name && region.RegionManager != null)
                    AddIfMissing(region, e.GetView());
            };
        }

        private static void AddIfMissing(IRegion region, object view)
        {
            if (!region.Views.Contains(view))
                region.Add(view);
        }
    }
}
