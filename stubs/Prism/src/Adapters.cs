// Stand-in for Prism 4 region adapters (Microsoft.Practices.Prism.Regions): they turn WPF controls into regions.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// Factory of region behaviours that adapters attach. The behaviours this program needs
    /// (filling regions with registered views, removing views that are not kept alive) are built
    /// into Region and RegionCollection, so the factory has none to give.
    /// </summary>
    public interface IRegionBehaviorFactory
    {
    }

    public class RegionBehaviorFactory : IRegionBehaviorFactory
    {
    }

    public interface IRegionAdapter
    {
        IRegion Initialize(object regionTarget, string regionName);
    }

    public abstract class RegionAdapterBase<T> : IRegionAdapter where T : class
    {
        protected RegionAdapterBase(IRegionBehaviorFactory regionBehaviorFactory)
        {
            RegionBehaviorFactory = regionBehaviorFactory;
        }

        public IRegionBehaviorFactory RegionBehaviorFactory { get; set; }

        public IRegion Initialize(T regionTarget, string regionName)
        {
            if (regionTarget == null) throw new ArgumentNullException("regionTarget");
            IRegion region = CreateRegion();
            region.Name = regionName;
            Adapt(region, regionTarget);
            return region;
        }

        IRegion IRegionAdapter.Initialize(object regionTarget, string regionName)
        {
            var target = regionTarget as T;
            if (target == null)
                throw new InvalidOperationException("Adapter " + GetType().Name + " can only adapt objects of type " + typeof(T).Name + ".");
            return Initialize(target, regionName);
        }

        protected abstract void Adapt(IRegion region, T regionTarget);

        protected abstract IRegion CreateRegion();
    }

    /// <summary>Which adapter makes a region of which control type (the nearest base type counts).</summary>
    public class RegionAdapterMappings
    {
        private readonly Dictionary<Type, IRegionAdapter> mappings = new Dictionary<Type, IRegionAdapter>();

        public void RegisterMapping(Type controlType, IRegionAdapter adapter)
        {
            if (controlType == null) throw new ArgumentNullException("controlType");
            if (adapter == null) throw new ArgumentNullException("adapter");
            if (mappings.ContainsKey(controlType))
                throw new InvalidOperationException("Mapping with the given type is already registered: " + controlType.Name);
            mappings.Add(controlType, adapter);
        }

        public IRegionAdapter GetMapping(Type controlType)
        {
            for (Type type = controlType; type != null; type = type.BaseType)
            {
                IRegionAdapter adapter;
                if (mappings.TryGetValue(type, out adapter)) return adapter;
            }
            throw new KeyNotFoundException("No region adapter is registered for type " + controlType.Name + ".");
        }
    }

    /// <summary>A ContentControl shows the region's one active view; an added view is activated when none is.</summary>
    public class ContentControlRegionAdapter : RegionAdapterBase<ContentControl>
    {
        public ContentControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, ContentControl regionTarget)
        {
            if (regionTarget.Content != null || BindingOperations.GetBinding(regionTarget, ContentControl.ContentProperty) != null)
                throw new InvalidOperationException("ContentControl's Content property is not empty. This control is being associated with a region, but the control is already bound to something else.");
            region.ActiveViews.CollectionChanged += (s, e) => regionTarget.Content = region.ActiveViews.FirstOrDefault();
            region.Views.CollectionChanged += (s, e) =>
            {
                if (e.Action == NotifyCollectionChangedAction.Add && !region.ActiveViews.Any())
                    region.Activate(e.NewItems[0]);
            };
        }

        protected override IRegion CreateRegion()
        {
            return new SingleActiveRegion();
        }
    }

    /// <summary>An ItemsControl shows all views of the region.</summary>
    public class ItemsControlRegionAdapter : RegionAdapterBase<ItemsControl>
    {
        public ItemsControlRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, ItemsControl regionTarget)
        {
            // Any items already in the control make this stub throw. Prism throws only when
            // ItemsSource is set, and otherwise adds the existing items to the region as views and
            // clears them from the control.
            if (regionTarget.Items.Count > 0 || regionTarget.ItemsSource != null)
                throw new InvalidOperationException("ItemsControl's ItemsSource property is not empty. This control is being associated with a region, but the control is already bound to something else.");
            regionTarget.ItemsSource = region.Views;
        }

        protected override IRegion CreateRegion()
        {
            return new AllActiveRegion();
        }
    }

    /// <summary>A Selector shows all views; its selection and the region's active views follow each other.</summary>
    public class SelectorRegionAdapter : RegionAdapterBase<Selector>
    {
        public SelectorRegionAdapter(IRegionBehaviorFactory regionBehaviorFactory)
            : base(regionBehaviorFactory)
        {
        }

        protected override void Adapt(IRegion region, Selector regionTarget)
        {
            // As with the ItemsControl adapter, existing items throw here, whereas Prism moves
            // them into the region.
            if (regionTarget.Items.Count > 0 || regionTarget.ItemsSource != null)
                throw new InvalidOperationException("Selector's ItemsSource property is not empty. This control is being associated with a region, but the control is already bound to something else.");
            regionTarget.ItemsSource = region.Views;
            bool updating = false;
            regionTarget.SelectionChanged += (s, e) =>
            {
                if (updating || !ReferenceEquals(e.OriginalSource, regionTarget)) return;
                updating = true;
                try
                {
                    foreach (var removed in e.RemovedItems.Cast<object>().Where(region.Views.Contains))
                        region.Deactivate(removed);
                    foreach (var added in e.AddedItems.Cast<object>().Where(region.Views.Contains))
                        region.Activate(added);
                }
                finally
                {
                    updating = false;
                }
            };
            region.ActiveViews.CollectionChanged += (s, e) =>
            {
                if (updating) return;
                updating = true;
                try
                {
                    regionTarget.SelectedItem = region.ActiveViews.LastOrDefault();
                }
                finally
                {
                    updating = false;
                }
            };
        }

        protected override IRegion CreateRegion()
        {
            return new Region();
        }
    }
}
