/*
 * Prism region adapter that copies a region's views into a Ribbon as tabs. A tab whose header
 * matches the localized "View" string is inserted before the last existing tab, and every other
 * tab is appended. The constructor resolves the resource provider from the container and
 * initializes it with the application resource set before any lookup happens. Removals drop only
 * views present in Items, other actions are ignored, and the region is a SingleActiveRegion.
 */
using System;
using Csrs.Common;
using Csrs.Common.Interfaces;
using Microsoft.Practices.Prism.Regions;
using System.Collections.Specialized;
using Microsoft.Windows.Controls.Ribbon;

namespace Csrs.UserInterface.Utility
{
    using System.Windows;
    using System.Windows.Controls;

    /// <summary>
    ///  Class defining a Ribbon adapter.
    /// </summary>
    public class RibbonRegionAdapter : RegionAdapterBase<Ribbon>
    {
        #region Members

        /// <summary>
        /// Set in the constructor and read by the Add handler to get the localized "View" header
        /// text.
        /// </summary>
        private IResourceProvider m_resourceProvider;
        #endregion

        #region Cconstructor

        /// <summary>
        /// Initializes a new instance of the Ribbon...
        /// </summary>
        /// <param name="behaviorFactory"></param>
        public RibbonRegionAdapter(IRegionBehaviorFactory behaviorFactory)
            : base(behaviorFactory)
        {
            this.m_resourceProvider = CsrsFrameworkHelper.ResolveContainerObject<IResourceProvider>();
            // This must finish before the handler calls GetString, which happens only when a view
            // is added.
            this.m_resourceProvider.Initialize("Csrs.Resources.Application");
        }

        #endregion

        /// <summary>
        /// Adapt method.
        /// </summary>
        /// <param name="region"></param>
        /// <param name="regionTarget"></param>
        protected override void Adapt(IRegion region, Ribbon regionTarget)
        {
            try
            {
                region.Views.CollectionChanged += (sender, e) =>
                {
                    switch (e.Action)
                    {
                        case NotifyCollectionChangedAction.Add:
                            // An exception during the loop ends it and is caught, so later new
                            // items in the same event are not added. For example, an element that
                            // is not a RibbonTab gives a null reference at Header.
                            try
                            {
                                foreach (FrameworkElement element in e.NewItems)
                                {
                                    // Header is compared by its ToString text, so it must be
                                    // non-null.
                                    string headerName = (((element as RibbonTab).Header)).ToString();
                                    if (headerName.Equals(this.m_resourceProvider.GetString("View")))
                                    {
                                        // Count - 1 puts this tab before the current last tab:
                                        // with [A, B, C] it goes in at index 2, giving [A, B,
                                        // View, C]. On an empty ribbon the index is -1, which
                                        // throws and is caught above.
                                        regionTarget.Items.Insert(regionTarget.Items.Count - 1, element);
                                    }
                                    else
                                    {
                                        regionTarget.Items.Add(element);
                                    }
                                }
                            }
                            catch
                            {

                            }

                            break;
                        case NotifyCollectionChangedAction.Remove:
                            // Unlike Add, this loop has no inner try.
                            foreach (UIElement element in e.OldItems)
                            {
                                if (regionTarget.Items.Contains(element))
                                {
                                    regionTarget.Items.Remove(element);
                                }
                            }

                            break;
                    }
                };
            }
            catch
            {

            }
        }

        /// <summary>
        /// Creates rinbon region.
        /// </summary>
        /// <returns></returns>
        protected override IRegion CreateRegion()
        {
            // Only one ribbon view is active at a time in this region type.
            return new SingleActiveRegion();
        }
    }
}
